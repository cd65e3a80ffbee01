/// <summary>
/// One clearance-sale offer: shiCaiShuLiang KG at zheKou of the purchase price.
/// </summary>
public class ShuaiMaiData
{
    public int shiCaiId;
    public int shiCaiShuLiang;
    public float zheKou;
    public int shengYuBaoZhiQi;
}
