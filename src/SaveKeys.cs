/// <summary>
/// PlayerPrefs key names of one slot: each instance field is its name followed by the
/// GameDatas.cunDangId current when the instance is made. GameDatas.DoDeleteCunDang deletes
/// every public field's value as a key.
/// </summary>
public class SaveKeys
{
    /// <summary>
    /// Static and without a slot suffix, so every slot reads and writes the same shop-name key, and
    /// a SaveKeys instance does not hold it.
    /// </summary>
    public static string dianPuNameKey = "dianPuNameKey";

    /// <summary>
    /// Each name is built once, in its field initializer, from GameDatas.cunDangId at construction;
    /// with cunDangId 2 this gives "isPoChanKey2", and a later change of cunDangId does not update
    /// an existing instance, so another slot needs a new instance.
    /// </summary>
    public string isPoChanKey = "isPoChanKey" + GameDatas.cunDangId;
    public string dianPuDengJiKey = "dianPuDengJiKey" + GameDatas.cunDangId;
    public string ziJinKey = "ziJinKey" + GameDatas.cunDangId;
    public string dianPuRenQiKey = "dianPuRenQiKey" + GameDatas.cunDangId;
    public string fangChanKey = "fangChanKey" + GameDatas.cunDangId;
    public string gameDateTimeKey = "gameDateTimeKey" + GameDatas.cunDangId;
    public string huoGuoDianStatusKey = "huoGuoDianStatusKey" + GameDatas.cunDangId;
    public string caiPinWanJiaDatasKey = "caiPinWanJiaDatasKey" + GameDatas.cunDangId;
    public string kuCunShiCaiKey = "kuCunShiCaiKey" + GameDatas.cunDangId;
    public string zhuoZiDatasKey = "zhuoZiDatasKey" + GameDatas.cunDangId;
    public string caiPinXiaoShouJiLuKey = "caiPinXiaoShouJiLuKey" + GameDatas.cunDangId;
    public string jinRiYingYeShuJuKey = "jinRiYingYeShuJuKey" + GameDatas.cunDangId;
    public string xuanChuanDatasKey = "xuanChuanDatasKey" + GameDatas.cunDangId;
    public string paiDuiDatasKey = "paiDuiDatasKey" + GameDatas.cunDangId;
    public string chuShiDatasKey = "chuShiDatasKey" + GameDatas.cunDangId;
    public string fuWuYuanDatasKey = "fuWuYuanDatasKey" + GameDatas.cunDangId;
    public string keFenPeiChuShiJingYanKey = "keFenPeiChuShiJingYanKey" + GameDatas.cunDangId;
    public string addButtonStatusKey = "addButtonStatusKey" + GameDatas.cunDangId;
    public string adZengYiKey = "adZengYiKey" + GameDatas.cunDangId;
    public string adZengYiLastDateTimeKey = "adZengYiLastDateTimeKey" + GameDatas.cunDangId;
    public string daiKuanDatasKey = "daiKuanDatasKey" + GameDatas.cunDangId;
    public string lianSuoJiaMengKey = "lianSuoJiaMengKey" + GameDatas.cunDangId;
    public string riLiRunKey = "riLiRunKey" + GameDatas.cunDangId;
    public string shuaiMaiDatasKey = "shuaiMaiDatasKey" + GameDatas.cunDangId;
    public string jiXiaoKaoHeKey = "jiXiaoKaoHeKey" + GameDatas.cunDangId;
    public string keJiKey = "keJiKey" + GameDatas.cunDangId;
    public string guoDiDataKey = "guoDiDataKey" + GameDatas.cunDangId;
    /// <summary>
    /// The stored name is this literal, which ends in "Ke" before the slot id, not the field name;
    /// old saves are found only under the exact text, so editing any literal here leaves existing
    /// values unread.
    /// </summary>
    public string suiJiShiJianAddKeLiuLiangKey = "suiJiShiJianAddKeLiuLiangKe" + GameDatas.cunDangId;
    public string dianPuShengJiJiLuKey = "dianPuShengJiJiLuKey" + GameDatas.cunDangId;
    public string yingYeJiLuKey = "yingYeJiLuKey" + GameDatas.cunDangId;
    public string suiJiShiJianKey = "suiJiShiJianKey" + GameDatas.cunDangId;
    public string zhiDaoKey = "zhiDaoKey" + GameDatas.cunDangId;
    public string huoGuoDianBuffKey = "huoGuoDianBuffKey" + GameDatas.cunDangId;
    public string lastSuiJiShiJianDateTimeKey = "lastSuiJiShiJianDateTimeKey" + GameDatas.cunDangId;
    public string newGuKeTimesKey = "newGuKeTimesKey" + GameDatas.cunDangId;
}
