/// <summary>
/// One shop property from FangChanDatas; its id is its row.
/// </summary>
public class FangChanData
{
    public int fangChanId;
    public double zhuangXiuHuaFei;
    public double riZuJin;
    public double guaPaiJiaGe;
    public int gouMaiHouAddLianSuoDian;
    public double lianSuoDianShouYiBiLi;
    public enFangChanZhuangTai fangChanZhuangTai;

    public string GetFangChanName()
    {
        return (fangChanId + 1) + "号商铺";
    }

    /// <summary>
    /// A franchise store on this property costs a tenth of its listed price.
    /// </summary>
    public double GetLianSuoJiaMengTouZiJinE()
    {
        return guaPaiJiaGe / 10;
    }

    /// <summary>
    /// The property is owned and the funds cover a franchise store on it.
    /// </summary>
    public bool IsShowTouZiLianSuoKeYong()
    {
        return fangChanZhuangTai == enFangChanZhuangTai.ZiYou && GameDatas.roleJiaMiData.ziJin >= GetLianSuoJiaMengTouZiJinE();
    }
}
