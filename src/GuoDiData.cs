/// <summary>
/// Holds plain fields only, with no logic; other code fills and reads them.
/// </summary>
public class GuoDiData
{
    public int guoDiId;
    public string guoDiName;
    public int xiaoHaoRenQi;
    public int guoDiImageId;
    public int guoDiDengJi;
}
