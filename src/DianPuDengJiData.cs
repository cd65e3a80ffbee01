/// <summary>
/// One shop level from DianPuDengJiDatas: what reaching it needs, and what it gives.
/// </summary>
public class DianPuDengJiData
{
    public int dengJi;
    public string dengJiString;
    public int needJieSuoCaiPinShuLiang;
    public int needMaxCaiPinDengJi;
    public int maxCaiPinDengJiShuLiang;
    public int dianPuZhuoZiShuLiang;
    public double riJunLiRun;
    public int lianSuoDianShuLiang;
    public int jiChuKeLiuLiang;
    public int jiChuYongCanXiaoLv;
    public int maxDianCanShuLiang;
    public int jiChuPaiDuiRenShuShangXian;
}
