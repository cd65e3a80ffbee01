/// <summary>
/// One franchise store's takings; the claimable income is its property's share of zongDianZhouLiRu
/// plus guDingShouYi, floored at 0: 1000 × 0.1 + 50 gives 150.
/// </summary>
public class LianSuoJiaMengData
{
    public int lianSuoId;       // 连锁id
    public double zongDianZhouLiRu;
    public double guDingShouYi;     // 固定收益
    public bool isKeLingQu;     // 是否可以领取
    // 获取该营业额的收益
    public double GetKeLingQuShouYi()
    {
        var table = RoleController.GetLianSuoToFangChan(lianSuoId);
        var shouYi = zongDianZhouLiRu * table.lianSuoDianShouYiBiLi + guDingShouYi;
        if (shouYi < 0)
        {
            shouYi = 0;
        }
        return shouYi;
    }
}
