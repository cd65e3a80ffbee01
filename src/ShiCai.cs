public class ShiCai
{
    public int shiCaiId;
    public string shiCaiName;
    /// <summary>
    /// 元/KG
    /// </summary>
    public double caiGouDanJia;
    /// <summary>
    /// Shelf life in days.
    /// </summary>
    public int baoZhiQi;
}
