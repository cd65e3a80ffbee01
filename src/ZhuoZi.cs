using System.Collections.Generic;

public class ZhuoZi
{
    public int zhuoZiId;
    public enZhuoZiStatus zhuoZiStatus;
    /// <summary>
    /// Whole seconds the current status has lasted.
    /// </summary>
    public int statusYiChiXuShiJian;
    public List<int> dianCanCaiPinList = new List<int>();

    public ZhuoZi(int zhuoZiId)
    {
        this.zhuoZiId = zhuoZiId;
    }
}
