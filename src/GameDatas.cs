/*
 * Holds the game's fixed tables, tuning constants and the in-memory state of one save slot as
 * static members, and moves that state to and from Unity PlayerPrefs. LoadGameDatas fills the
 * fixed tables from CRLF-separated text assets under Resources. ReadGameDatas then selects a slot,
 * builds fresh SaveKeys and RoleJiaMiData instances for it and calls each Read method in turn;
 * several of those reset per-slot fields on the shared tables before applying saved values. The
 * Save methods flatten one piece of state into comma- and CRLF-separated text under its slot key,
 * and the collection-based ones delete the key when there is nothing to store. LoadGameDatas must
 * run before ReadGameDatas, and ReadGameDatas or DoDeleteCunDang must run before any Save method
 * that uses saveKeys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every member is static, so only one slot is loaded at a time and every caller reads and writes
/// the same tables and state; loading another slot means calling ReadGameDatas again, which
/// replaces or resets the per-slot members.
/// </summary>
public class GameDatas {

	/// <summary>
	/// Global key, not tied to a slot, holding the id last passed to SaveCurrentCunDangId.
	/// </summary>
	public const string currentCunDangIdKey = "currentCunDangIdKey";
	/// <summary>
	/// Shared by all slots, so the hash part of every slot's id from GetUserId is the same on one
	/// device.
	/// </summary>
	public const string UserIdKey = "UserIdKey";
	public const string Md5Key = "MD5_KEY_PLACEHOLDER";
	public const string webYanZhengMa = "WEB_VERIFY_CODE_PLACEHOLDER";

    public static bool isWebYanZhengMaYouXiao = true;

	public const string qqQunKey = "qqQunKey";
	public static string qqQun = "100000000";


    /// <summary>
    /// Global setting stored as the integer 1 or 0 by SaveIsSoundOpen.
    /// </summary>
    public const string SoundKey = "SoundKey";


    //存档版本
    public const int CunDangVersion = 2;
    /// <summary>
    /// CunDangVersion is both compared with the value stored under this key by CheckCunDangVersion
    /// and appended to every id returned by GetUserId, so raising it also changes the id of every
    /// slot.
    /// </summary>
    public const string CunDangVersionKey = "CunDangVersionKey";
    //菜品数据
    public static Dictionary<int, CaiPin> caiPinDatas = new Dictionary<int, CaiPin>();
    //食材数据
    public static Dictionary<int, ShiCai> shiCaiDatas = new Dictionary<int, ShiCai>();
    //宣传数据
    public static Dictionary<enXuanChuanType, XuanChuanData> xuanChuanDatas = new Dictionary<enXuanChuanType, XuanChuanData>();
    //店铺等级
    public static Dictionary<int, DianPuDengJiData> dianPuDengJiDatas = new Dictionary<int, DianPuDengJiData>();

    //开始日期
    public static DateTime StartDateTime = DateTime.Parse("2020/06/01");
    //星期对应关系
    public static Dictionary<DayOfWeek,string> weekStrings = new Dictionary<DayOfWeek,string>()
    {
        {DayOfWeek.Sunday,"周日"},
        {DayOfWeek.Monday,"周一"},
        {DayOfWeek.Tuesday,"周二"},
        {DayOfWeek.Wednesday,"周三"},
        {DayOfWeek.Thursday,"周四"},
        {DayOfWeek.Friday,"周五"},
        {DayOfWeek.Saturday,"周六"},
    };

    //新厨师初次出菜速度概率
    public static List<double> xinChuShiChuCaiSuDuGaiLvs = new List<double>()
    {
        0.0203f,0.0610f,0.1017f,0.1424f,0.1831f,0.2035f,0.1831f,0.0814f,0.0203f,0.0020f,0.0010f
    };
    //新客流量
    public static Dictionary<int, double> newGuKeTimesBase = new Dictionary<int, double>()
    {
        { 11, 50 },
        { 12, 100 },
        { 13, 80 },
        { 14, 40 },
        { 15, 20 },
        { 16, 30 },
        { 17, 70 },
        { 18, 150 },
        { 19, 100 },
        { 20, 50 },
        { 21, 10 },
        { 22, 5 },
    };

    //厨师星级出菜次数
    public static List<int> XingJiChuCaiCiShus = new List<int>()
    {
        0,4000,30000,150000,500000,1200000
    };

    //员工星级工作次数
    public static List<int> XingJiGongZuoCiShus = new List<int>()
    {
        0,1000,5000,20000,100000,400000
    };
    //百分百改良菜品销量
    public static Dictionary<int, int> baiFenBaiGaiLiangCaiPinXiaoLiangs = new Dictionary<int, int>()
    {
        {0,100},
        {1,800},
        {2,6400},
        {3,25600},
        {4,102400},
    };

    public const int ChuShiZiJinShengXing = 10;

    public const int XianShiMiao_YouXiFen = 5;
    public const int YongCanJiChuYongShi = 30;
    public const float YongCanXiaoLv_RenQi = 0.05f;
    public const int ZiDongJieZhangTime = 30;
    public const int GuDingZiDongJieZhangTimeZhuoZi = 12;
    public const int MinZiDongJieZhangTime = 1;
    public const int ChuShiZiJin = 20000;
    public const int WeiXinAddZiJin = 30000;
    public const int WeiXinAddKeLiuLiang = 2;
    /// <summary>
    /// ReadZhuoZiDatas creates this many tables, with ids 0 to 5, for a slot that has no saved
    /// table.
    /// </summary>
    public const int InitZhuoZiShuLiang = 6;
    public const int KuoJianZhuoZiPaiDuiRenShuShangXian = 3;
    public const int BasePaiDuiShiJianShangXian = 30;
    /// <summary>
    /// Divisor that turns an area into a table count, both in ReadZhuoZiDatas and in the key bound
    /// computed by DoDeleteCunDang.
    /// </summary>
    public const int ZhuoZiMianJi = 5;
    /// <summary>
    /// Equals the highest index of XingJiChuCaiCiShus and XingJiGongZuoCiShus, each of which has
    /// six entries for indices 0 to 5, and the highest key of chuShiXingJiStrings.
    /// </summary>
    public const int MaxXingJi = 5;

    
    /// <summary>
    /// Only AddZhuoZi and KuoZuMianJi have entries, so reading the value for any other
    /// enAddButtonStatus member, NULL included, through the indexer throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<enAddButtonStatus, int> addButtonZhuangTaiChiXuShiJians = new Dictionary<enAddButtonStatus, int>()
    {
        { enAddButtonStatus.AddZhuoZi, 2 },
        { enAddButtonStatus.KuoZuMianJi, 5 },
    };
    /// <summary>
    /// Multiplied by the fangChan count in DoDeleteCunDang to bound how many table keys a slot can
    /// hold.
    /// </summary>
    public const int KuoZuMianJi = 50;
    public const float WeiFuFeiYongBiLi = 0.003f;
    public const double ZhouMoGuKeBeiLv = 1.6f;

    /// <summary>
    /// Filled by LoadGameDatas with one integer per file line, so the entry at index n comes from
    /// line n, counting from 0.
    /// </summary>
    public static List<int> kuoJianZhuoZiHuaFei = new List<int>();
    
    /// <summary>
    /// Filled by LoadGameDatas with each line verbatim, empty lines included.
    /// </summary>
    public static List<string> lianSuoDianMingZis = new List<string>();

    /// <summary>
    /// Keyed by row order from 0, not by a value in the file; DoDeleteCunDang also relies on its
    /// Count, so it must be loaded before a slot is deleted.
    /// </summary>
    public static Dictionary<int, FangChanData> fangChanDatas = new Dictionary<int, FangChanData>();

    /// <summary>
    /// One entry per listed enAdZengYi member; a member added to the enum without an entry here
    /// throws KeyNotFoundException when looked up through the indexer.
    /// </summary>
    public static Dictionary<enAdZengYi, int> AdZengYiStatusChiXuShiJians = new Dictionary<enAdZengYi, int>()
    {
        { enAdZengYi.AddShouYi, 1},
        { enAdZengYi.AddYongCanXiaoLv, 1},
        { enAdZengYi.PaiDui, 1},
    };
    public static Dictionary<enAdZengYi, int> AdZengYiStatusJianGeShiJians = new Dictionary<enAdZengYi, int>()
    {
        { enAdZengYi.AddShouYi, 0},
        { enAdZengYi.AddYongCanXiaoLv, 0},
        { enAdZengYi.PaiDui, 0},
    };

    public const int DaiKuanQiXian = 7;
    public const double DaiKuanLiXi = 0.20f;

    public const double zhaoPinHuaFei = 1000;

    public const int RiLiRunTianShu = 30;

    /// <summary>
    /// Keys 0 to 5 line up with the six indices of the star threshold lists above and with
    /// MaxXingJi.
    /// </summary>
    public static Dictionary<int, string> chuShiXingJiStrings = new Dictionary<int, string>()
    {
        {0,"学徒"},
        {1,"初级"},
        {2,"中级"},
        {3,"高级"},
        {4,"技师"},
        {5,"高级技师"},
    };

    public const float kaiFaZheZiJinLiRunBiLi = 0.2f;
    public const DayOfWeek KaiFaZheZiJinShiJian = DayOfWeek.Wednesday;
    public const double KaiFaZheZiJinJiaBeiGaiLv = 0.10f;

    /// <summary>
    /// Each type lists four strings, matching the four keys 0 to 3 in the two chance tables below.
    /// </summary>
    public static Dictionary<enXuanChuanType, List<string>> xuanChuanJiBieStrings = new Dictionary<enXuanChuanType, List<string>>()
    {
        {enXuanChuanType.DiTeGuangGao, new List<string>(){ "月台灯箱广告", "车厢内部海报广告","大型墙贴广告","品牌专列广告"} },
        {enXuanChuanType.WangHongHeZuo, new List<string>(){ "50万粉丝网红", "200万粉丝网红","600万粉丝网红","2,000万粉丝网红"} },
        {enXuanChuanType.YingShiZhiRu, new List<string>(){ "新人网剧投放", "著名网剧投放","一线影视剧投放","超一线影视剧投放"} },
    };

    /// <summary>
    /// Four entries, keys 0 to 3, one for each string listed for WangHongHeZuo in
    /// xuanChuanJiBieStrings.
    /// </summary>
    public static Dictionary<int, float> WangHongHeZuoShuangBeiChuShiJingYanGaiLvs = new Dictionary<int, float>()
    {
        { 0,0.3f },
        { 1,0.5f },
        { 2,0.7f },
        { 3,1f },
    };
    /// <summary>
    /// Four entries, keys 0 to 3, one for each string listed for YingShiZhiRu in
    /// xuanChuanJiBieStrings.
    /// </summary>
    public static Dictionary<int, float> YingShiZhiRuShuangBeiRenQiGaiLvs = new Dictionary<int, float>()
    {
        { 0,0.3f },
        { 1,0.5f },
        { 2,0.7f },
        { 3,1f },
    };

    //科技数据
    public static Dictionary<int, KeJiData> keJiDatas = new Dictionary<int, KeJiData>();

    public const int KeJiItemDengJiCount = 10;


    public const int KaiFangGuoDiDianPuDengJi = 7;
    public const int KaiFangKeJiDianPuDengJi = 5;
    public const int ShuaiMaiDianPuDengJi = 2;


    /// <summary>
    /// Keyed by the guoDiId column of GuoDiDatas; ReadGuoDi resets and restores the per-slot
    /// guoDiDengJi on these shared objects.
    /// </summary>
    public static Dictionary<int,GuoDiData> guoDiDatas = new Dictionary<int, GuoDiData>();
    public const int MaxGuoDiDengJi = 10;

    /// <summary>
    /// Kept in file order; each date was parsed with the current culture by LoadGameDatas.
    /// </summary>
    public static List<JieJiaRiData> jieJiaRiDataList = new List<JieJiaRiData>();

    public const int KaiQiJieZhangJiaSuZhuoZiShuLiang = 15;

    /// <summary>
    /// Ten amounts in ascending order; the larger ones are written as constant products, so
    /// 100*10000 is 1,000,000 and 800*10000 is 8,000,000.
    /// </summary>
    public static List<int> guoQiShiCaiPeiChangJinE = new List<int>()
    {
        5000,20000,60000,150000,300000,600000,100*10000,200*10000,400*10000,800*10000
    };
    public static List<int> kaiFaZheZuiAiCaiPinIdList = new List<int>()
    {
        103200,103600,103700,103900,103300,100200,100700,102700,101100,102600
    };

    public static Dictionary<enDianPuBuff, int> dianPuBuffDatas = new Dictionary<enDianPuBuff, int>()
        {
            {enDianPuBuff.KeLiuLiangQuXiao, 3},
            {enDianPuBuff.ZhaoPinLiuLiang, 3},
        };

    public const string JiangLiDuiHuanMaCode = "HuoGuo1234";

    /// <summary>
    /// Filled by LoadGameDatas with every non-empty comma-separated piece of each line, followed by
    /// a single comma entry added last.
    /// </summary>
    public static List<string> pingBiCiList = new List<string>();

    public const string WuGuangGaoTiShiString =
        "哎呀妈呀，苦逼的程序员在去拉广告赞助的时候掉茅坑了！\r\n\r\n" +
        "<无赞助商广告可用，请确保手机网络通畅或稍后再试>";
    //------------------------------------------------------------------------------------------------

    //当前存档Id
    public static int cunDangId;
    /// <summary>
    /// Returns a per-slot id made of one hash, generated the first time any slot asks and reused by
    /// every slot after that, followed by the slot id and the save version. The hash input is the
    /// current time text, its milliseconds and a random integer, passed through
    /// CommonDefine.MD5Code and saved at once so later calls return the same hash. For slot 3 with
    /// CunDangVersion 2 the result is the stored hash followed by -3-2.
    /// </summary>
    public static string GetUserId(int cunDangId)
    {
        string md5String = string.Empty;
        if (!PlayerPrefs.HasKey(UserIdKey))
        {
            md5String = CommonDefine.MD5Code(DateTime.Now.ToString() + ":" + DateTime.Now.Millisecond + ":" + CommonDefine.RandomInt(1, 1000000));
            PlayerPrefs.SetString(UserIdKey, md5String);
            PlayerPrefs.Save();
        }
        else
        {
            md5String = PlayerPrefs.GetString(UserIdKey);
        }
        // Both suffixes use a char '-' joined to a string, which C# concatenates as text, not as a
        // numeric sum.
        md5String = md5String + '-' + cunDangId.ToString();
        md5String += '-' + CunDangVersion.ToString();

        return md5String;
    }

    /// <summary>
    /// Returns -1 while no slot id has ever been saved, so callers can tell a first launch from a
    /// chosen slot; otherwise returns the value last written by SaveCurrentCunDangId.
    /// </summary>
    public static int GetCurrentCunDangId()
    {
        if (!PlayerPrefs.HasKey(currentCunDangIdKey))
        {
            return -1;
        }
        return PlayerPrefs.GetInt(currentCunDangIdKey);
    }

    public static bool isSoundOpen;

    /// <summary>
    /// Defaults to sound on when the key has never been written; once it exists only a stored 1
    /// means on, so any other integer reads as off.
    /// </summary>
    public static void ReadIsSoundOpen()
    {
        isSoundOpen = true;
        if (!PlayerPrefs.HasKey(SoundKey))
        {
            return;
        }
        isSoundOpen = PlayerPrefs.GetInt(SoundKey)==1;
    }

    /// <summary>
    /// Writes the flag as 1 or 0, the encoding ReadIsSoundOpen tests for, and flushes immediately.
    /// </summary>
    public static void SaveIsSoundOpen()
    {
        PlayerPrefs.SetInt(SoundKey, isSoundOpen ? 1 :0);
        PlayerPrefs.Save();
    }

    public static void SaveCurrentCunDangId(int cunDangId)
    {
        PlayerPrefs.SetInt(currentCunDangIdKey, cunDangId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns true only when the stored version equals CunDangVersion. A missing key counts as
    /// version 0, so a fresh install also gets false once. On a mismatch the current version is
    /// written before returning false, so the very next call returns true: the false result is
    /// reported a single time per change, and whatever handles it must act on that first call.
    /// </summary>
    public static bool CheckCunDangVersion()
    {
        int cunDangVersion = 0;
        if(PlayerPrefs.HasKey(CunDangVersionKey))
        {
            cunDangVersion = PlayerPrefs.GetInt(CunDangVersionKey);
        }
        if(cunDangVersion!=CunDangVersion)
        {
            PlayerPrefs.SetInt(CunDangVersionKey, CunDangVersion);
            PlayerPrefs.Save();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Removes one slot's saved data from PlayerPrefs and leaves the shared cunDangId and saveKeys
    /// pointing at that slot. A Save method called afterwards, before ReadGameDatas selects another
    /// slot, would write keys for the deleted slot again.
    /// </summary>
    public static void DoDeleteCunDang(int cunDangId)
    {
        // The slot id is set before SaveKeys is constructed, in the same order as ReadGameDatas.
        GameDatas.cunDangId = cunDangId;
        saveKeys = new SaveKeys();
        // The name is stored under the static prefix plus the slot id, as ReadDianPuName builds
        // it, so it is removed explicitly here.
        PlayerPrefs.DeleteKey(SaveKeys.dianPuNameKey + GameDatas.cunDangId);
        // Table keys are not fields of SaveKeys, so they are deleted by index up to the largest
        // possible count: properties × KuoZuMianJi / ZhuoZiMianJi. For example, 4 properties give
        // 4 × 50 / 5 = 40 keys. fangChanDatas must already be loaded, otherwise the count is 0 and
        // no table key is removed.
        int zhuoZiCount = fangChanDatas.Count * KuoZuMianJi / ZhuoZiMianJi;
        for (int i =0;i< zhuoZiCount;++i)
        {
            // Same key format that SaveZhuoZiDatas writes: the table key, a comma, then the table
            // index.
            PlayerPrefs.DeleteKey(saveKeys.zhuoZiDatasKey + "," + i);
        }
        // Every public field of SaveKeys, static or instance, is treated as a key name and
        // deleted. A field holding null would throw at ToString.
        Type saveKeyType = typeof(SaveKeys);
        foreach (FieldInfo fieldInfo in saveKeyType.GetFields())
        {
            PlayerPrefs.DeleteKey(fieldInfo.GetValue(saveKeys).ToString());
        }
        // One flush after all deletions writes them to storage together.
        PlayerPrefs.Save();
    }

    //读取固定数据
    public static void LoadGameDatas()
    {
        //转换新客概率
        double sumNewGk = 0;
        // Turns the weights in newGuKeTimesBase into shares of their sum. The twelve weights add
        // up to 705, so key 18 becomes 150 / 705 ≈ 0.213 and key 22 becomes 5 / 705 ≈ 0.007, and
        // all shares together add up to 1. This method must run only once per process: a second
        // run would leave the shares unchanged, but the Dictionary.Add calls below throw
        // ArgumentException on ids already present in the static tables.
        foreach (KeyValuePair<int, double> keyValuePair in newGuKeTimesBase)
        {
            sumNewGk += keyValuePair.Value;
        }
        Dictionary<int, double> newGkGaiLvDatas =  new Dictionary<int, double>();
        foreach (KeyValuePair<int, double> keyValuePair in newGuKeTimesBase)
        {
            newGkGaiLvDatas.Add(keyValuePair.Key, keyValuePair.Value/sumNewGk);
        }
        // The field is replaced, so from here on it holds shares, not the weights written in its
        // initializer, and any code reading it gets probabilities.
        newGuKeTimesBase = newGkGaiLvDatas;

        //读取加载数据
        //菜品数据
        TextAsset txt = Resources.Load("GameDatas/CaiPinDatas") as TextAsset;
        // Every table file is split on CRLF with empty entries kept, so files must use CRLF line
        // endings and end without a final line break: an LF-only file becomes one long line, and a
        // trailing CRLF adds an empty last line whose int.Parse throws FormatException. A missing
        // asset makes the as-cast null, and txt.text then throws NullReferenceException.
        string[] strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            CaiPin cp = new CaiPin();
            // Six positional columns are read; a row with fewer throws IndexOutOfRangeException,
            // extra columns are ignored, and a repeated caiPinId throws at Add.
            cp.caiPinId = int.Parse(attributes[index++]);
            cp.caiPinName = attributes[index++];
            cp.jieSuoJinE = int.Parse(attributes[index++]);
            cp.jieSuoRenQi = int.Parse(attributes[index++]);
            // A cast from an integer accepts any value, including one that matches no enZengYiType
            // member.
            cp.zengYiType = (enZengYiType)(int.Parse(attributes[index++]));
            cp.zengYiValue = int.Parse(attributes[index++]);
            caiPinDatas.Add(cp.caiPinId, cp);
        }
        //食材数据
        txt = Resources.Load("GameDatas/ShiCaiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            ShiCai sc = new ShiCai();
            sc.shiCaiId = int.Parse(attributes[index++]);
            sc.shiCaiName = attributes[index++];
            // double.Parse uses the current culture, so decimal separators in the table files must
            // match the device's culture.
            sc.caiGouDanJia = double.Parse(attributes[index++]);
            sc.baoZhiQi = int.Parse(attributes[index++]);
            shiCaiDatas.Add(sc.shiCaiId, sc);
        }
        //菜品-食材对应
        txt = Resources.Load("GameDatas/CaiPin_ShiCaiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            int caiPinId = int.Parse(attributes[index++]);
            int shiCaiId = int.Parse(attributes[index++]);
            int needShuLiang = int.Parse(attributes[index++]);
            // Rows must refer to dishes already loaded from CaiPinDatas, because an unknown
            // caiPinId throws KeyNotFoundException. Each dish holds a single shiCaiId and
            // needShuLiang, so a second row for the same dish overwrites the first.
            caiPinDatas[caiPinId].shiCaiId = shiCaiId;
            caiPinDatas[caiPinId].needShuLiang = needShuLiang;
        }

        //店铺等级数据
        txt = Resources.Load("GameDatas/DianPuDengJiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            DianPuDengJiData data = new DianPuDengJiData();
            // Twelve positional columns; the dengJi read first becomes the dictionary key, so each
            // level may appear on one row only.
            data.dengJi = int.Parse(attributes[index++]);
            data.dengJiString = attributes[index++];
            data.needJieSuoCaiPinShuLiang = int.Parse(attributes[index++]);
            data.needMaxCaiPinDengJi = int.Parse(attributes[index++]);
            data.maxCaiPinDengJiShuLiang = int.Parse(attributes[index++]);
            data.dianPuZhuoZiShuLiang = int.Parse(attributes[index++]);
            data.riJunLiRun = double.Parse(attributes[index++]);
            data.lianSuoDianShuLiang = int.Parse(attributes[index++]);
            data.jiChuKeLiuLiang = int.Parse(attributes[index++]);
            data.jiChuYongCanXiaoLv = int.Parse(attributes[index++]);
            data.maxDianCanShuLiang = int.Parse(attributes[index++]);
            data.jiChuPaiDuiRenShuShangXian = int.Parse(attributes[index++]);
            dianPuDengJiDatas.Add(data.dengJi, data);
        }
        //宣传数据
        txt = Resources.Load("GameDatas/XuanChuanDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            XuanChuanData data = new XuanChuanData();
            // The first column is an integer cast to enXuanChuanType and used as the key, so each
            // type may appear on one row only.
            data.xuanChuanType = (enXuanChuanType)(int.Parse(attributes[index++]));
            data.jieSuoRenQi = int.Parse(attributes[index++]);
            data.huaFei = int.Parse(attributes[index++]);
            data.chiXuShiJian = int.Parse(attributes[index++]);
            data.jianGeShiJian = int.Parse(attributes[index++]);
            data.xinZengGuKeShu = int.Parse(attributes[index++]);
            data.sumXuanChuanJiBie = int.Parse(attributes[index++]);
            xuanChuanDatas.Add(data.xuanChuanType, data);
        }

        //扩建桌子花费数据
        txt = Resources.Load("GameDatas/KuoJianZhuoZiHuaFeiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            // One integer per line; list position equals line position, starting at 0.
            kuoJianZhuoZiHuaFei.Add(int.Parse(str));
        }

        //连锁店名字数据
        txt = Resources.Load("GameDatas/LianSuoDianMingZiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            // Lines are added verbatim, so an empty line becomes an empty name instead of an
            // error.
            lianSuoDianMingZis.Add(str);
        }

        //新建房产数据
        txt = Resources.Load("GameDatas/FangChanDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        int fangChanIndex = 0;
        foreach (string str in strs)
        {
            int index = 0;
            FangChanData data = new FangChanData();
            // Ids are assigned from row order, 0 for the first row, rather than read from the
            // file. ReadFangChanDatas and SaveFangChanDatas store states by id, so reordering rows
            // changes which saved state applies to which entry.
            data.fangChanId = fangChanIndex++;
            string[] attributes = str.Split(',');
            data.zhuangXiuHuaFei = double.Parse(attributes[index++]);
            data.riZuJin = double.Parse(attributes[index++]);
            data.guaPaiJiaGe = double.Parse(attributes[index++]);
            data.gouMaiHouAddLianSuoDian = int.Parse(attributes[index++]);
            // The fifth column is divided by 100, so a file value of 15 becomes 0.15.
            data.lianSuoDianShouYiBiLi = (double.Parse(attributes[index++]) )/ 100;
            fangChanDatas.Add(data.fangChanId, data);
        }

        //科技初始数据
        txt = Resources.Load("GameDatas/KeJiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            KeJiData data = new KeJiData();
            string[] attributes = str.Split(',');
            // Nine columns: the level, then four jiHuoHuaFei values and four jiHuoZengJiaXiaoLv
            // values, each group in the order ZhuCan, ChuCan, YongCan, QingJie.
            data.keJiDengJi = int.Parse(attributes[index++]);
            data.jiHuoHuaFei.Add(enKeJiType.ZhuCan, double.Parse(attributes[index++]));
            data.jiHuoHuaFei.Add(enKeJiType.ChuCan, double.Parse(attributes[index++]));
            data.jiHuoHuaFei.Add(enKeJiType.YongCan, double.Parse(attributes[index++]));
            data.jiHuoHuaFei.Add(enKeJiType.QingJie, double.Parse(attributes[index++]));
            data.jiHuoZengJiaXiaoLv.Add(enKeJiType.ZhuCan, int.Parse(attributes[index++]));
            data.jiHuoZengJiaXiaoLv.Add(enKeJiType.ChuCan, int.Parse(attributes[index++]));
            data.jiHuoZengJiaXiaoLv.Add(enKeJiType.YongCan, int.Parse(attributes[index++]));
            data.jiHuoZengJiaXiaoLv.Add(enKeJiType.QingJie, int.Parse(attributes[index++]));
            keJiDatas.Add(data.keJiDengJi, data);
        }

        //锅底初始数据
        txt = Resources.Load("GameDatas/GuoDiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            GuoDiData data = new GuoDiData();
            string[] attributes = str.Split(',');
            // Four columns; guoDiId is the key that ReadGuoDi and SaveGuoDi use for per-slot
            // levels.
            data.guoDiId = int.Parse(attributes[index++]);
            data.guoDiName = attributes[index++];
            data.xiaoHaoRenQi = int.Parse(attributes[index++]);
            data.guoDiImageId = int.Parse(attributes[index++]);
            guoDiDatas.Add(data.guoDiId, data);
        }

        //节假日数据
        txt = Resources.Load("GameDatas/JieJiaRiDatas") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            int index = 0;
            JieJiaRiData data = new JieJiaRiData();
            string[] attributes = str.Split(',');
            // The date column goes through DateTime.Parse with the current culture, so its format
            // must be one that culture accepts.
            data.jieJiaRiDateTime = DateTime.Parse(attributes[index++]);
            data.jieJiaRiName = attributes[index++];
            data.fangJiaTianShu  = int.Parse(attributes[index++]);
            jieJiaRiDataList.Add(data);
        }

        //屏蔽词库数据
        txt = Resources.Load("PingBiCiKu") as TextAsset;
        strs = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strs)
        {
            // A line may hold several comma-separated entries; empty pieces, such as those left by
            // a trailing comma, are skipped, so no empty entry reaches the list.
            string[] ws = str.Split(',');
            foreach (string s in ws)
            {
                if (s == string.Empty)
                {
                    continue;
                }
                pingBiCiList.Add(s);
            }
        }
        // The comma is added last, so GetPingBiCi returns "," for any text containing a comma when
        // no earlier entry matched; the comma is also the field separator of every save format in
        // this class.
        pingBiCiList.Add(",");

        return;

    }


    //读取游戏数据
    public static void ReadGameDatas(int cunDangId)
    {
        // The shared slot id, a fresh SaveKeys and a fresh RoleJiaMiData are set up before any
        // Read method, because those methods take their keys from saveKeys and store ziJin, renQi
        // and keFenPeiChuShiJingYan in roleJiaMiData. LoadGameDatas must already have run, since
        // several reads reset or index caiPinDatas, xuanChuanDatas, fangChanDatas and guoDiDatas.
        GameDatas.cunDangId = cunDangId;
        saveKeys = new SaveKeys();
        // A new instance drops the previous slot's values; when their keys are missing, ReadZiJin
        // and ReadRenQi leave it exactly as constructed.
        roleJiaMiData = new RoleJiaMiData();

        // The name is read by slot id rather than through saveKeys, and is an empty string for a
        // slot that has none.
        dianPuName =  ReadDianPuName(cunDangId);
        
        isPoChan = ReadIsPoChan();

        //读取店铺等级
        ReadDianPuDengJi();

        //读取资金
        ReadZiJin();

        //读取人气值
        ReadRenQi();

        //读取房产
        ReadFangChanDatas();

        //读取日期时间转换器
        ReadGameDateTime();

        //读取火锅店状态
        ReadHuoGuoDianStatus();

        //读取玩家菜品数据
        ReadCaiPinWanJiaDatas();

        //读取库存食材
        ReadKuCunShiCais();

        //读取桌子数据
        ReadZhuoZiDatas();

        //读取菜品销售记录
        ReadCaiPinXiaoShouJiLu();

        //读取今日营业数据
        ReadJinRiYingYeShuJu();

        //读取宣传
        ReadXuanChuanData();

        //读取排队数据
        ReadPaiDuiDatas();

        //读取厨师数据
        ReadChuShiDatas();

        //读取服务员数据
        ReadFuWuYuanDatas();

        //读取员工经验
        ReadYuanGongJingYan();

        //读取加号按钮状态
        ReadAddButtonStatus();

        //读取广告增益
        ReadAdZengYi();

        //读取广告增益上次时间
        ReadAdZengYiLastDateTime();

        //读取贷款数据
        ReadDaiKuanDatas();

        //读取连锁加盟店数据
        ReadLianSuoJiaMengDatas();

        //读取日利润列表
        ReadRiLiRun();

        //读取甩卖数据
        ReadShuaiMaiDatas();

        //读取绩效考核信息
        ReadJiXiaoKaoHeDatas();

        //读取玩家科技信息
        ReadKeJi();

        //读取锅底信息
        ReadGuoDi();

        //读取随机事件增加客流量数据
        ReadSuiJiShiJianAddKeLiuLiang();

        //读取店铺晋升记录
        ReadDianPuShengJiJiLu();

        //读取店铺营业记录
        ReadDianPuYingYeJiLu();

        //随机事件列表
        ReadSuiJiShiJian();

        //读取当前指导
        ReadZhiDao();

        //店铺buff
        ReadDianPuBuff();

        //随机事件上次发生时间
        ReadLastSuiJiShiJianDateTime();

        //新客流量
        ReadGuKeTimes();

        return;
    }

    //店铺名字
    public static string dianPuName;
    //店铺是否破产
    public static bool isPoChan;
    //当前时间
    public static DateTime currentDateTime;
    //火锅店状态
    public static enHuoGuoDianStatus huoGuoDianStatus;
    //店铺等级
    public static int dianPuDengJi;

    public static RoleJiaMiData roleJiaMiData;

    /// <summary>
    /// Stays null until ReadGameDatas or DoDeleteCunDang assigns it; every method that reads an
    /// instance key through it throws NullReferenceException before then.
    /// </summary>
    public static SaveKeys saveKeys = null;

    public static DateTime GetCurrentDateTime()
    {
        return currentDateTime;
    }

    public static DateTime GetCurrentDateDay()
    {
        return CommonDefine.InitDateTimeSFM(currentDateTime);
    }

    /// <summary>
    /// Builds the key from the static prefix and the given id, so any slot's name can be read
    /// without changing the loaded slot; an unset name comes back as an empty string.
    /// </summary>
    public static string ReadDianPuName(int cunDangId)
    {
        if (!PlayerPrefs.HasKey(SaveKeys.dianPuNameKey + cunDangId.ToString()))
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(SaveKeys.dianPuNameKey + cunDangId.ToString());
    }

    /// <summary>
    /// Writes under the same prefix-plus-id key that ReadDianPuName reads, independent of which
    /// slot is loaded.
    /// </summary>
    public static void SaveDianPuName(int cunDangId,string dianPuName)
    {
        PlayerPrefs.SetString(SaveKeys.dianPuNameKey + cunDangId.ToString(), dianPuName);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only the presence of the key matters: any stored value, including the empty string written
    /// by SaveIsPoChan, reads as true.
    /// </summary>
    public static bool ReadIsPoChan()
    {
        if (!PlayerPrefs.HasKey(saveKeys.isPoChanKey))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The stored value is never read; writing an empty string just creates the key that
    /// ReadIsPoChan tests for.
    /// </summary>
    public static void SaveIsPoChan()
    {
        PlayerPrefs.SetString(saveKeys.isPoChanKey, string.Empty);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Starts at level 1 when nothing has been saved; otherwise the stored integer is used as is.
    /// </summary>
    public static void ReadDianPuDengJi()
    {
        dianPuDengJi = 1;
        if (!PlayerPrefs.HasKey(saveKeys.dianPuDengJiKey))
        {
            return;
        }
        dianPuDengJi = PlayerPrefs.GetInt(saveKeys.dianPuDengJiKey);
    }

    public static void SaveDianPuDengJi()
    {
        PlayerPrefs.SetInt(saveKeys.dianPuDengJiKey, dianPuDengJi);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Hands the stored text to roleJiaMiData through InitZiJin; a missing key leaves the freshly
    /// constructed instance untouched. The text comes from GetZiJinString in SaveZiJin, so the two
    /// must agree on its format.
    /// </summary>
    private static void ReadZiJin()
    {
        if (!PlayerPrefs.HasKey(saveKeys.ziJinKey))
        {
            return;
        }
        roleJiaMiData.InitZiJin(PlayerPrefs.GetString(saveKeys.ziJinKey));
    }

    public static void SaveZiJin()
    {
        PlayerPrefs.SetString(saveKeys.ziJinKey,roleJiaMiData.GetZiJinString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same pattern as ReadZiJin, with InitRenQi and GetRenQiString agreeing on the stored text.
    /// </summary>
    private static void ReadRenQi()
    {
        if (!PlayerPrefs.HasKey(saveKeys.dianPuRenQiKey))
        {
            return;
        }
        roleJiaMiData.InitRenQi(PlayerPrefs.GetString(saveKeys.dianPuRenQiKey));
    }

    public static void SaveRenQi()
    {
        PlayerPrefs.SetString(saveKeys.dianPuRenQiKey, roleJiaMiData.GetRenQiString());
        PlayerPrefs.Save();
    }


    /// <summary>
    /// A slot without a saved time starts at StartDateTime and has it written at once, so the key
    /// exists from the first read on. Saved text is parsed with DateTime.Parse in the current
    /// culture, matching the default ToString used by SaveGameDateTime, so a save is read back
    /// correctly only under the culture that wrote it.
    /// </summary>
    public static void ReadGameDateTime()
    {
        if (!PlayerPrefs.HasKey(saveKeys.gameDateTimeKey))
        {
            currentDateTime = StartDateTime;
            SaveGameDateTime();
            return;
        }
        currentDateTime = DateTime.Parse(PlayerPrefs.GetString(saveKeys.gameDateTimeKey));
    }
    
    public static void SaveGameDateTime()
    {
        PlayerPrefs.SetString(saveKeys.gameDateTimeKey, currentDateTime.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stored by member name: a missing key starts at DaiYingYe and is saved immediately. A name
    /// that no longer exists in enHuoGuoDianStatus makes Enum.Parse throw ArgumentException, so
    /// renaming enum members breaks existing saves; the same holds for every enum stored by name in
    /// this class.
    /// </summary>
    private static void ReadHuoGuoDianStatus()
    {
        if (!PlayerPrefs.HasKey(saveKeys.huoGuoDianStatusKey))
        {
            huoGuoDianStatus = enHuoGuoDianStatus.DaiYingYe;
            SaveHuoGuoDianStatus();
            return;
        }
        huoGuoDianStatus = (enHuoGuoDianStatus)Enum.Parse(typeof(enHuoGuoDianStatus), PlayerPrefs.GetString(saveKeys.huoGuoDianStatusKey));
    }

    public static void SaveHuoGuoDianStatus()
    {
        PlayerPrefs.SetString(saveKeys.huoGuoDianStatusKey, huoGuoDianStatus.ToString());
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Resets the per-slot fields on every dish of the shared table first, so values from a
    /// previously loaded slot never survive a slot switch. Each saved line is a flat name,value
    /// list read two items at a time, so field order is free, unknown names are skipped and a field
    /// missing from the line stays 0. Every dish listed in the save is marked unlocked, whatever
    /// InitIsJieSuo set, which matches SaveCaiPinWanJiaDatas writing unlocked dishes only.
    /// </summary>
    private static void ReadCaiPinWanJiaDatas()
    {
        foreach(KeyValuePair<int, CaiPin> keyValuePair in caiPinDatas)
        {
            keyValuePair.Value.InitIsJieSuo();
            keyValuePair.Value.caiPinJiBie = 0;
            keyValuePair.Value.zongXiaoLiang = 0;
            keyValuePair.Value.gaiJinXiaoLiang = 0;
            keyValuePair.Value.lianXuGaiJinShiBaiCiShu = 0;
        }
        if(!PlayerPrefs.HasKey(saveKeys.caiPinWanJiaDatasKey))
        {
            return;
        }
        string[] caiPinWanJiaDatasStrings = PlayerPrefs.GetString(saveKeys.caiPinWanJiaDatasKey).Split(new string[] { "\r\n" }, StringSplitOptions.None);

        foreach (string str in caiPinWanJiaDatasStrings)
        {
            int caiPinId = 0;
            int caiPinJiBie = 0;
            int zongXiaoLiang = 0;
            int gaiJinXiaoLiang = 0;
            int lianXuGaiJinShiBaiCiShu = 0;

            string[] attributes = str.Split(',');

            // For the line
            // caiPinId,100200,caiPinJiBie,2,zongXiaoLiang,350,gaiJinXiaoLiang,40,lianXuGaiJinShiBaiCiShu,1
            // the loop visits i = 0, 2, 4, 6 and 8, and each pair sets one of the five locals.
            for (int i=0;i< attributes.Length;i+=2)
            {
                if(attributes[i]== "caiPinId")
                {
                    caiPinId = int.Parse(attributes[i+1]);
                }
                else if(attributes[i] == "caiPinJiBie")
                {
                    caiPinJiBie = int.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "zongXiaoLiang")
                {
                    zongXiaoLiang = int.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "gaiJinXiaoLiang")
                {
                    gaiJinXiaoLiang = int.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "lianXuGaiJinShiBaiCiShu")
                {
                    lianXuGaiJinShiBaiCiShu = int.Parse(attributes[i + 1]);
                }
            }
            // caiPinDatas is indexed directly, so a saved id missing from the loaded table throws
            // KeyNotFoundException.
            caiPinDatas[caiPinId].isJieSuo = true;
            caiPinDatas[caiPinId].caiPinJiBie = caiPinJiBie;
            caiPinDatas[caiPinId].zongXiaoLiang = zongXiaoLiang;
            caiPinDatas[caiPinId].gaiJinXiaoLiang = gaiJinXiaoLiang;
            caiPinDatas[caiPinId].lianXuGaiJinShiBaiCiShu = lianXuGaiJinShiBaiCiShu;
        }
    }

    /// <summary>
    /// Writes one CRLF-separated line per unlocked dish, as name,value pairs in the form
    /// ReadCaiPinWanJiaDatas expects. When no dish is unlocked the key is deleted rather than set
    /// to an empty string, which keeps the reader on its missing-key path instead of parsing an
    /// empty line.
    /// </summary>
    public static void SaveCaiPinWanJiaDatas()
    {
        string saveString = string.Empty;
        foreach(var pair in caiPinDatas)
        {
            if(pair.Value.isJieSuo != true)
            {
                continue;
            }

            if(saveString!=string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += "caiPinId," + pair.Key + "," + "caiPinJiBie," + pair.Value.caiPinJiBie + "," + "zongXiaoLiang," + pair.Value.zongXiaoLiang + "," + "gaiJinXiaoLiang," + pair.Value.gaiJinXiaoLiang + "," + "lianXuGaiJinShiBaiCiShu," + pair.Value.lianXuGaiJinShiBaiCiShu;
        }
        if(saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.caiPinWanJiaDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.caiPinWanJiaDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Stock per shiCaiId; each KuCunShiCai holds quantities keyed by the raw date text of each
    /// batch.
    /// </summary>
    public static Dictionary<int, KuCunShiCai> shiCaiKuCuns = new Dictionary<int, KuCunShiCai>();
    
    /// <summary>
    /// Each line is shiCaiId, date text and quantity; lines with the same shiCaiId are gathered
    /// into one KuCunShiCai with one entry per date. The date stays the saved string and is never
    /// parsed here, so it round-trips exactly whatever its format.
    /// </summary>
    private static void ReadKuCunShiCais()
    {
        shiCaiKuCuns.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.kuCunShiCaiKey))
        {
            return;
        }
        string[] kuCunShiCaiStrings = PlayerPrefs.GetString(saveKeys.kuCunShiCaiKey).Split(new string[] { "\r\n" }, StringSplitOptions.None);

        foreach(string str in kuCunShiCaiStrings)
        {
            int index = 0;
            string[] attributes = str.Split(',');
            int shiCaiId = int.Parse(attributes[index++]);
            string shengChanRiQi = attributes[index++];
            int shuLiang = int.Parse(attributes[index++]);
            if(shiCaiKuCuns.ContainsKey(shiCaiId))
            {
                shiCaiKuCuns[shiCaiId].shiCaiDatas.Add(shengChanRiQi, shuLiang);
            }
            else
            {
                KuCunShiCai kc = new KuCunShiCai(shiCaiId);
                kc.shiCaiDatas.Add(shengChanRiQi, shuLiang);
                shiCaiKuCuns.Add(shiCaiId, kc);
            }
        }
    }

    /// <summary>
    /// Writes one line per batch across all ids, the inverse of ReadKuCunShiCais. An empty stock
    /// deletes the key, because an empty string would be split into one empty line and int.Parse
    /// would throw on it; the other collection-based Save methods delete their keys on empty for
    /// the same kind of reason.
    /// </summary>
    public static void SaveKuCunShiCais()
    {
        string saveString = string.Empty;
        foreach(KeyValuePair<int,KuCunShiCai> keyValuePair in shiCaiKuCuns)
        {
            foreach(KeyValuePair<string,int> keyValuePair1 in keyValuePair.Value.shiCaiDatas)
            {
                if(saveString!=string.Empty)
                {
                    saveString += "\r\n";
                }
                saveString += keyValuePair.Key.ToString() + "," + keyValuePair1.Key + "," + keyValuePair1.Value;
            }
        }
        if(saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.kuCunShiCaiKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.kuCunShiCaiKey, saveString);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keyed by zhuoZiId; each table is stored under its own key, so single tables can be saved or
    /// removed without rewriting the others.
    /// </summary>
    public static Dictionary<int, ZhuoZi> zhuoZis = new Dictionary<int, ZhuoZi>();

    /// <summary>
    /// Loads tables from index 0 upward and stops at the first index without a key, so saved
    /// indices must be contiguous from 0. The upper bound is RoleController.GetDianPuMianJi()
    /// divided by ZhuoZiMianJi, so an area of 30 allows indices 0 to 5. A slot with no saved table
    /// gets InitZhuoZiShuLiang new tables, ids 0 to 5, which are saved at once so the next load
    /// finds them.
    /// </summary>
    private static void ReadZhuoZiDatas()
    {
        zhuoZis.Clear();
        int max = RoleController.GetDianPuMianJi() / ZhuoZiMianJi;
        for (int i = 0;i< max; ++i)
        {
            if (!PlayerPrefs.HasKey(saveKeys.zhuoZiDatasKey + "," + i))
            {
                break;
            }
            // Record layout: id, status member name, statusYiChiXuShiJian, then any number of
            // ordered dish ids. The key lookup uses the loop index, while the dictionary key is
            // the id read from the record, so the two must be equal for saves to line up.
            string[] attributes = PlayerPrefs.GetString(saveKeys.zhuoZiDatasKey + "," + i).Split(',');
            int index = 0;
            ZhuoZi zhuoZi = new ZhuoZi(int.Parse(attributes[index++]));
            zhuoZi.zhuoZiStatus = (enZhuoZiStatus)Enum.Parse(typeof(enZhuoZiStatus), attributes[index++]);
            zhuoZi.statusYiChiXuShiJian = int.Parse(attributes[index++]);
            for (int j = index; j < attributes.Length; j++)
            {
                zhuoZi.dianCanCaiPinList.Add(int.Parse(attributes[j]));
            }
            zhuoZis.Add(zhuoZi.zhuoZiId, zhuoZi);
        }
        if(zhuoZis.Count == 0)
        {
            List<int> initSaveZhuoZiIds = new List<int>();
            for (int i = 0; i < InitZhuoZiShuLiang; ++i)
            {
                zhuoZis.Add(i, new ZhuoZi(i));
                initSaveZhuoZiIds.Add(i);
            }
            SaveZhuoZiDatas(initSaveZhuoZiIds);
        }
    }

    //保存指定桌子数据
    public static void SaveZhuoZiDatas(List<int> saveZuoZiIdList)
    {
        // Rewrites only the listed tables, each under the key for its id, and flushes once after
        // the loop; every id must exist in zhuoZis or the indexer throws KeyNotFoundException. The
        // record layout matches what ReadZhuoZiDatas parses.
        foreach(int zhuoZiId in saveZuoZiIdList)
        {
            ZhuoZi zhuoZi = zhuoZis[zhuoZiId];
            string saveString = zhuoZi.zhuoZiId.ToString() + "," + zhuoZi.zhuoZiStatus.ToString() +"," +zhuoZi.statusYiChiXuShiJian.ToString();
            foreach (int data in zhuoZi.dianCanCaiPinList)
            {
                saveString += "," + data.ToString();
            }
            PlayerPrefs.SetString(saveKeys.zhuoZiDatasKey + "," + zhuoZiId, saveString);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes the listed table keys. ReadZhuoZiDatas stops at the first missing index, so removing
    /// an id below the highest saved one hides every higher table on the next load.
    /// </summary>
    public static void RemoveZhuoZIDatas(List<int> removeZuoZiIdList)
    {
        foreach(int zhuoZiId in removeZuoZiIdList)
        {
            PlayerPrefs.DeleteKey(saveKeys.zhuoZiDatasKey + "," + zhuoZiId);
        }
        PlayerPrefs.Save();
    }

    #region  经营数据

    public static int jinRiJieDaiGuKeShu = 0;
    public static int jinRiYongCanGuKeShu = 0;
    public static double jinRiCaiGouZhiChu = 0;

    /// <summary>
    /// Zeroes the three counters first, so a slot without saved data starts clean. Saved text is
    /// name,value pairs read two at a time; unknown names are ignored and missing ones stay 0.
    /// </summary>
    private static void ReadJinRiYingYeShuJu()
    {
        jinRiJieDaiGuKeShu = 0;
        jinRiCaiGouZhiChu = 0;
        jinRiYongCanGuKeShu = 0;

        if (!PlayerPrefs.HasKey(saveKeys.jinRiYingYeShuJuKey))
        {
            return;
        }
        string[] shuJuStrings = PlayerPrefs.GetString(saveKeys.jinRiYingYeShuJuKey).Split(',');

        for(int i=0;i< shuJuStrings.Length;i+=2)
        {
            if(shuJuStrings[i] == "jinRiJieDaiGuKeShu")
            {
                jinRiJieDaiGuKeShu = int.Parse(shuJuStrings[i + 1]);
            }
            else if(shuJuStrings[i] == "jinRiYongCanGuKeShu")
            {
                jinRiYongCanGuKeShu = int.Parse(shuJuStrings[i + 1]);
            }
            else if (shuJuStrings[i] == "jinRiCaiGouZhiChu")
            {
                jinRiCaiGouZhiChu = double.Parse(shuJuStrings[i + 1]);
            }
        }
    }

    /// <summary>
    /// Always writes all three pairs, so the key exists after the first save even when every
    /// counter is 0.
    /// </summary>
    public static void SaveJinRiYingYeShuJu()
    {
        string saveString = "jinRiJieDaiGuKeShu," + jinRiJieDaiGuKeShu.ToString() +
            ",jinRiYongCanGuKeShu," + jinRiYongCanGuKeShu.ToString() +
            ",jinRiCaiGouZhiChu," + jinRiCaiGouZhiChu.ToString();

        PlayerPrefs.SetString(saveKeys.jinRiYingYeShuJuKey, saveString);
        PlayerPrefs.Save();
    }
    #endregion

    #region 宣传

    /// <summary>
    /// Every type first gets DateTime.MinValue as its last date, then saved data is applied as flat
    /// triples of type name, date text and level. A saved type missing from xuanChuanDatas throws
    /// KeyNotFoundException, so the table must already be loaded.
    /// </summary>
    private static void ReadXuanChuanData()
    {
        foreach (KeyValuePair<enXuanChuanType, XuanChuanData> keyValuePair in xuanChuanDatas)
        {
            keyValuePair.Value.lastXuanChuanDateTime = DateTime.MinValue;
        }

        if (!PlayerPrefs.HasKey(saveKeys.xuanChuanDatasKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.xuanChuanDatasKey).Split(',');
        // With two types saved the string holds six items, read at i = 0 and i = 3.
        for (int i = 0; i < attributes.Length; i += 3)
        {
            enXuanChuanType xuanChuanType = (enXuanChuanType)Enum.Parse(typeof(enXuanChuanType), attributes[i]);
            DateTime dateTime = DateTime.Parse(attributes[i + 1]);
            xuanChuanDatas[xuanChuanType].lastXuanChuanDateTime = dateTime;
            xuanChuanDatas[xuanChuanType].lastXuanChuanJiBie = int.Parse(attributes[i + 2]);
        }
    }

    /// <summary>
    /// Writes a triple for every loaded type, including those never used, which are saved with
    /// DateTime.MinValue; the key is deleted only when the table itself is empty.
    /// </summary>
    public static void SaveXuanChuanData()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enXuanChuanType, XuanChuanData> keyValuePair in xuanChuanDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + ","
                + keyValuePair.Value.lastXuanChuanDateTime.ToString() + ","
                + keyValuePair.Value.lastXuanChuanJiBie;
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.xuanChuanDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.xuanChuanDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }
    #endregion

    #region 客流量

    /// <summary>
    /// Integer counts restored from the save or produced by RoleController.InitNewDayGuKe.
    /// </summary>
    public static Dictionary<int, int> newGuKeTimes = new Dictionary<int, int>();

    /// <summary>
    /// Clears the counts, then restores flat key,count pairs. With no saved data
    /// RoleController.InitNewDayGuKe is called instead, and because ReadGameDatas calls this method
    /// last, that call runs after every other part of the slot has been read.
    /// </summary>
    private static void ReadGuKeTimes()
    {
        newGuKeTimes.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.newGuKeTimesKey))
        {
            RoleController.InitNewDayGuKe();
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.newGuKeTimesKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            newGuKeTimes.Add(int.Parse(attributes[i]), int.Parse(attributes[i + 1]));
        }
    }

    /// <summary>
    /// Flat key,count pairs; an empty dictionary deletes the key, which sends the next
    /// ReadGuKeTimes down the InitNewDayGuKe path.
    /// </summary>
    public static void SaveGuKeTimes()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, int> value in newGuKeTimes)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += value.Key.ToString() + ","
                + value.Value;
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.newGuKeTimesKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.newGuKeTimesKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region 菜品销售记录

    //每日菜品销量
    public static Dictionary<string, Dictionary<int, int>> riCaiPinXiaoLiangs = new Dictionary<string, Dictionary<int, int>>();

    /// <summary>
    /// One CRLF line per key: the key text, then caiPinId,count pairs. The line k,100200,5,100700,3
    /// gives key k the entries 100200 → 5 and 100700 → 3. A repeated key, or a repeated id within
    /// one line, throws at Add, and a key containing a comma would be cut at that comma.
    /// </summary>
    private static void ReadCaiPinXiaoShouJiLu()
    {
        riCaiPinXiaoLiangs.Clear();

        if (!PlayerPrefs.HasKey(saveKeys.caiPinXiaoShouJiLuKey))
        {
            return;
        }

        string[] strings = PlayerPrefs.GetString(saveKeys.caiPinXiaoShouJiLuKey).Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in strings)
        {
            int index = 0;
            string[] attributes = str.Split(',');

            string key = attributes[index++];

            Dictionary<int, int> datas = new Dictionary<int, int>();
            for (int i = index; i < attributes.Length; i += 2)
            {
                int caiPinId = int.Parse(attributes[i]);
                int xiaoLiang = int.Parse(attributes[i + 1]);
                datas.Add(caiPinId, xiaoLiang);
            }
            riCaiPinXiaoLiangs.Add(key, datas);
        }
    }

    /// <summary>
    /// Inverse of ReadCaiPinXiaoShouJiLu; a key with no entries is still written as a line holding
    /// only the key, which the reader turns back into an empty dictionary.
    /// </summary>
    public static void SaveRiCaiPinXiaoLiangs()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<string, Dictionary<int, int>> keyValuePair in riCaiPinXiaoLiangs)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += keyValuePair.Key;
            foreach (KeyValuePair<int, int> idPaiXu in keyValuePair.Value)
            {
                saveString += "," + idPaiXu.Key.ToString() + "," + idPaiXu.Value.ToString();
            }
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.caiPinXiaoShouJiLuKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.caiPinXiaoShouJiLuKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion


    public static List<DateTime> paiDuiList = new List<DateTime>();

    /// <summary>
    /// Restores the list in saved order from one comma-separated string; each item goes through
    /// DateTime.Parse, so the date text must contain no comma.
    /// </summary>
    private static void ReadPaiDuiDatas()
    {
        paiDuiList.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.paiDuiDatasKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.paiDuiDatasKey).Split(','))
        {
            paiDuiList.Add(DateTime.Parse(str));
        }
    }

    /// <summary>
    /// An empty list deletes the key, so ReadPaiDuiDatas never tries to parse an empty string as a
    /// date.
    /// </summary>
    public static void SavePaiDuiDatas()
    {
        string saveString = string.Empty;
        foreach (DateTime data in paiDuiList)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += data.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.paiDuiDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.paiDuiDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #region  厨师

    public static List<ChuShi> chuShis = new List<ChuShi>();

    /// <summary>
    /// Five positional fields per CRLF line. RefreshChuShiXingJi is called only after yiChuCaiCiShu
    /// and the other fields are set, so it works from the restored values. A name containing a
    /// comma would shift every later field and break the parse.
    /// </summary>
    private static void ReadChuShiDatas()
    {
        chuShis.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.chuShiDatasKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.chuShiDatasKey).Split(new string[] { "\r\n" }, StringSplitOptions.None))
        {
            string[] attributes = str.Split(',');
            int index = 0;
            ChuShi data = new ChuShi();
            data.chuShiName = attributes[index++];
            data.baseChuCaiSuDu = double.Parse(attributes[index++]);
            data.yiChuCaiCiShu = int.Parse(attributes[index++]);
            data.jinRiChuCai = int.Parse(attributes[index++]);
            data.nextChuCaiDateTime = DateTime.Parse(attributes[index++]);
            data.RefreshChuShiXingJi();
            chuShis.Add(data);
        }
    }

    /// <summary>
    /// Field order must stay identical to ReadChuShiDatas, since the reader is purely positional.
    /// </summary>
    public static void SaveChuShiDatas()
    {
        string saveString = string.Empty;
        foreach (ChuShi data in chuShis)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += data.chuShiName + "," + data.baseChuCaiSuDu + "," + data.yiChuCaiCiShu + "," + data.jinRiChuCai + "," + data.nextChuCaiDateTime.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.chuShiDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.chuShiDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region  服务员

    public static List<FuWuYuan> fuWuYuans = new List<FuWuYuan>();

    /// <summary>
    /// Same scheme as ReadChuShiDatas with five positional fields, calling RefreshFuWuYuanXingJi
    /// once the fields are restored.
    /// </summary>
    private static void ReadFuWuYuanDatas()
    {
        fuWuYuans.Clear();

        if (!PlayerPrefs.HasKey(saveKeys.fuWuYuanDatasKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.fuWuYuanDatasKey).Split(new string[] { "\r\n" }, StringSplitOptions.None))
        {
            string[] attributes = str.Split(',');
            int index = 0;
            FuWuYuan data = new FuWuYuan();
            data.fuWuYuanName = attributes[index++];
            data.baseDianCanSuDu = double.Parse(attributes[index++]);
            data.baseQingJieSuDu = double.Parse(attributes[index++]);
            data.gongZuoCiShu = int.Parse(attributes[index++]);
            data.nextKongXianDateTime = DateTime.Parse(attributes[index++]);
            data.RefreshFuWuYuanXingJi();
            fuWuYuans.Add(data);
        }
    }

    /// <summary>
    /// Field order mirrors ReadFuWuYuanDatas, which reads by position.
    /// </summary>
    public static void SaveFuWuYuanDatas()
    {
        string saveString = string.Empty;
        foreach (FuWuYuan data in fuWuYuans)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += data.fuWuYuanName + "," + data.baseDianCanSuDu + "," + data.baseQingJieSuDu + "," + data.gongZuoCiShu + "," + data.nextKongXianDateTime.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.fuWuYuanDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.fuWuYuanDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets the value to 0, then parses the string written by SaveYuanGongJingYan; the value
    /// lives in roleJiaMiData, so ReadGameDatas must have created that instance first.
    /// </summary>
    public static void ReadYuanGongJingYan()
    {
        roleJiaMiData.keFenPeiChuShiJingYan = 0;
        if (!PlayerPrefs.HasKey(saveKeys.keFenPeiChuShiJingYanKey))
        {
            return;
        }
        roleJiaMiData.keFenPeiChuShiJingYan = int.Parse(PlayerPrefs.GetString(saveKeys.keFenPeiChuShiJingYanKey));
    }

    public static void SaveYuanGongJingYan()
    {
        string saveString = roleJiaMiData.keFenPeiChuShiJingYan.ToString();
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.keFenPeiChuShiJingYanKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.keFenPeiChuShiJingYanKey, saveString);
        }
        PlayerPrefs.Save();
    }


    #endregion

    public static enAddButtonStatus addButtonStatus;
    public static DateTime addButtonStatusStartShiJian;
    /// <summary>
    /// Defaults to NULL with DateTime.MinValue; saved data is the status member name and the start
    /// time, split on the first comma.
    /// </summary>
    private static void ReadAddButtonStatus()
    {
        addButtonStatus = enAddButtonStatus.NULL;
        addButtonStatusStartShiJian = DateTime.MinValue;

        if (!PlayerPrefs.HasKey(saveKeys.addButtonStatusKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.addButtonStatusKey).Split(',');
        addButtonStatus = (enAddButtonStatus)Enum.Parse(typeof(enAddButtonStatus), attributes[0]);
        addButtonStatusStartShiJian = DateTime.Parse(attributes[1]);
    }

    /// <summary>
    /// Always writes, even for NULL, so the key exists after the first save.
    /// </summary>
    public static void SaveAddButtonStatus()
    {
        string saveString = addButtonStatus.ToString() + ',' + addButtonStatusStartShiJian.ToString();
        PlayerPrefs.SetString(saveKeys.addButtonStatusKey, saveString);
        PlayerPrefs.Save();
    }


    public static Dictionary<enAdZengYi, DateTime> adZengYis = new Dictionary<enAdZengYi, DateTime>();
    /// <summary>
    /// Restores type name,date pairs; members never saved are absent from the dictionary, and a
    /// type appearing twice throws at Add.
    /// </summary>
    private static void ReadAdZengYi()
    {
        GameDatas.adZengYis.Clear();
        if(!PlayerPrefs.HasKey(saveKeys.adZengYiKey))
        {
            return;
        }
        string[] adZengYis = PlayerPrefs.GetString(saveKeys.adZengYiKey).Split(',');
        for (int i = 0; i < adZengYis.Length; i += 2)
        {
            GameDatas.adZengYis.Add((enAdZengYi)Enum.Parse(typeof(enAdZengYi), adZengYis[i]), DateTime.Parse(adZengYis[i + 1]));
        }
    }

    public static void SaveAdZengYi()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enAdZengYi, DateTime> data in adZengYis)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += data.Key.ToString() + "," + data.Value.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.adZengYiKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.adZengYiKey, saveString);
        }
        PlayerPrefs.Save();
    }

    //广告增益
    public static Dictionary<enAdZengYi, DateTime> adZengYiLastDateTimes = new Dictionary<enAdZengYi, DateTime>();

    /// <summary>
    /// Pre-fills every enAdZengYi member with DateTime.MinValue, then overwrites those present in
    /// the save through the indexer, so every member has an entry after reading and a type repeated
    /// in the save keeps its last date instead of throwing.
    /// </summary>
    private static void ReadAdZengYiLastDateTime()
    {
        GameDatas.adZengYiLastDateTimes.Clear();
        foreach (enAdZengYi value in Enum.GetValues(typeof(enAdZengYi)))
        {
            GameDatas.adZengYiLastDateTimes.Add(value, DateTime.MinValue);
        }

        if (!PlayerPrefs.HasKey(saveKeys.adZengYiLastDateTimeKey))
        {
            return;
        }
        string[] adZengYiLastDateTimes = PlayerPrefs.GetString(saveKeys.adZengYiLastDateTimeKey).Split(',');
        for (int i = 0; i < adZengYiLastDateTimes.Length; i += 2)
        {
            GameDatas.adZengYiLastDateTimes[(enAdZengYi)Enum.Parse(typeof(enAdZengYi), adZengYiLastDateTimes[i])] = DateTime.Parse(adZengYiLastDateTimes[i + 1]);
        }
    }

    /// <summary>
    /// Writes every entry, including members still at DateTime.MinValue, in the same type name,date
    /// format the reader expects.
    /// </summary>
    public static void SaveAdZengYiLastDateTime()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enAdZengYi, DateTime> data in adZengYiLastDateTimes)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += data.Key.ToString() + "," + data.Value.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.adZengYiLastDateTimeKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.adZengYiLastDateTimeKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #region 贷款

    /// <summary>
    /// Amounts keyed by DateTime; the key is written with its default ToString and parsed back with
    /// DateTime.Parse.
    /// </summary>
    public static Dictionary<DateTime, double> daiKuanDatas = new Dictionary<DateTime, double>();

    /// <summary>
    /// Flat date,amount pairs; two saved entries whose date text is identical throw at Add.
    /// </summary>
    private static void ReadDaiKuanDatas()
    {
        daiKuanDatas.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.daiKuanDatasKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.daiKuanDatasKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            daiKuanDatas.Add(DateTime.Parse(attributes[i]), double.Parse(attributes[i + 1]));
        }
    }

    public static void SaveDaiKuanDatas()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<DateTime, double> value in daiKuanDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += value.Key.ToString() + ","
                + value.Value.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.daiKuanDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.daiKuanDatasKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region  房产

    /// <summary>
    /// Resets every entry before applying the save: id 0 starts as ZuYong and all others as NULL,
    /// so a new slot begins with entry 0 in ZuYong. Saved data is flat id,state-name pairs applied
    /// on top; an id outside fangChanDatas throws KeyNotFoundException.
    /// </summary>
    private static void ReadFangChanDatas()
    {
        foreach (KeyValuePair<int, FangChanData> keyValuePair in fangChanDatas)
        {
            if (keyValuePair.Key == 0)
            {
                keyValuePair.Value.fangChanZhuangTai = enFangChanZhuangTai.ZuYong;
            }
            else
            {
                keyValuePair.Value.fangChanZhuangTai = enFangChanZhuangTai.NULL;
            }
        }
        if (!PlayerPrefs.HasKey(saveKeys.fangChanKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.fangChanKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            int fangChanId = int.Parse(attributes[i]);
            enFangChanZhuangTai zhuangTai = (enFangChanZhuangTai)Enum.Parse(typeof(enFangChanZhuangTai), attributes[i + 1]);
            fangChanDatas[fangChanId].fangChanZhuangTai = zhuangTai;
        }
    }

    /// <summary>
    /// Only states other than NULL are written, matching the reset in ReadFangChanDatas: an omitted
    /// id reads back as NULL, except id 0, which reads back as ZuYong even if it was NULL when
    /// saved.
    /// </summary>
    public static void SaveFangChanDatas()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, FangChanData> keyValuePair in fangChanDatas)
        {
            if (keyValuePair.Value.fangChanZhuangTai == enFangChanZhuangTai.NULL)
            {
                continue;
            }
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value.fangChanZhuangTai.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.fangChanKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.fangChanKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region  连锁加盟店数据

    public static Dictionary<int, LianSuoJiaMengData> lianSuoJiaMengDatas = new Dictionary<int, LianSuoJiaMengData>();

    /// <summary>
    /// Each CRLF line is name,value pairs for one entry, read in any order; the entry is keyed by
    /// its lianSuoId, which stays 0 if the line lacks it. bool.Parse accepts the True and False
    /// text that bool.ToString produces.
    /// </summary>
    private static void ReadLianSuoJiaMengDatas()
    {
        lianSuoJiaMengDatas.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.lianSuoJiaMengKey))
        {
            return;
        }
        string[] attributesStrings = PlayerPrefs.GetString(saveKeys.lianSuoJiaMengKey).Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string str in attributesStrings)
        {
            LianSuoJiaMengData data = new LianSuoJiaMengData();
            string[] attributes = str.Split(',');
            for (int i = 0; i < attributes.Length; i += 2)
            {
                if (attributes[i] == "lianSuoId")
                {
                    data.lianSuoId = int.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "zongDianZhouLiRu")
                {
                    data.zongDianZhouLiRu = double.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "guDingShouYi")
                {
                    data.guDingShouYi = double.Parse(attributes[i + 1]);
                }
                else if (attributes[i] == "isKeLingQu")
                {
                    data.isKeLingQu = bool.Parse(attributes[i + 1]);
                }
            }
            lianSuoJiaMengDatas.Add(data.lianSuoId, data);
        }
    }

    /// <summary>
    /// The field names written here must match those tested in ReadLianSuoJiaMengDatas; a misspelt
    /// name is skipped on read and its field keeps its default.
    /// </summary>
    public static void SaveLianSuoJiaMengDatas()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, LianSuoJiaMengData> keyValuePair in lianSuoJiaMengDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += "lianSuoId," + keyValuePair.Value.lianSuoId + "," + "zongDianZhouLiRu," + keyValuePair.Value.zongDianZhouLiRu + "," + "guDingShouYi," + keyValuePair.Value.guDingShouYi + "," + "isKeLingQu," + keyValuePair.Value.isKeLingQu.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.lianSuoJiaMengKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.lianSuoJiaMengKey, saveString);
        }
        PlayerPrefs.Save();
    }


    #endregion

    #region  日利润列表

    public static List<double> riLiRuns = new List<double>();

    /// <summary>
    /// Restores the doubles in saved order from one comma-separated string.
    /// </summary>
    private static void ReadRiLiRun()
    {
        riLiRuns.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.riLiRunKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.riLiRunKey).Split(','))
        {
            riLiRuns.Add(double.Parse(str));
        }
    }

    public static void SaveRiLiRun()
    {
        string saveString = string.Empty;
        foreach (double data in riLiRuns)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += data.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.riLiRunKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.riLiRunKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region  甩卖数据

    public static List<ShuaiMaiData> shuaiMaiDatas = new List<ShuaiMaiData>();

    /// <summary>
    /// Four positional fields per CRLF line, in the order SaveShuaiMaiDatas writes them; zheKou
    /// goes through float.Parse and the others through int.Parse.
    /// </summary>
    private static void ReadShuaiMaiDatas()
    {
        shuaiMaiDatas.Clear();

        if (!PlayerPrefs.HasKey(saveKeys.shuaiMaiDatasKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.shuaiMaiDatasKey).Split(new string[] { "\r\n" }, StringSplitOptions.None))
        {
            ShuaiMaiData data = new ShuaiMaiData();
            string[] attributes = str.Split(',');
            int index = 0;
            data.shiCaiId = int.Parse(attributes[index++]);
            data.shiCaiShuLiang = int.Parse(attributes[index++]);
            data.zheKou = float.Parse(attributes[index++]);
            data.shengYuBaoZhiQi = int.Parse(attributes[index++]);
            shuaiMaiDatas.Add(data);
        }
    }

    /// <summary>
    /// Mirrors ReadShuaiMaiDatas field for field; an empty list deletes the key.
    /// </summary>
    public static void SaveShuaiMaiDatas()
    {
        string saveString = string.Empty;
        foreach (ShuaiMaiData data in shuaiMaiDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += data.shiCaiId.ToString() + "," + data.shiCaiShuLiang + "," + data.zheKou + "," + data.shengYuBaoZhiQi;
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.shuaiMaiDatasKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.shuaiMaiDatasKey, saveString);
        }
    }

    #endregion

    /// <summary>
    /// Each value is a list whose first two items are read back and written out by the methods
    /// below.
    /// </summary>
    public static Dictionary<enJiXiaoKaoHe, List<double>> jiXiaoDatas = new Dictionary<enJiXiaoKaoHe, List<double>>();

    /// <summary>
    /// With no saved data every enJiXiaoKaoHe member starts at [0, 0], so the dictionary is
    /// complete. With saved data only the members present in the string are added, read as type
    /// name,value,value triples.
    /// </summary>
    private static void ReadJiXiaoKaoHeDatas()
    {
        jiXiaoDatas.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.jiXiaoKaoHeKey))
        {
            foreach (enJiXiaoKaoHe value in Enum.GetValues(typeof(enJiXiaoKaoHe)))
            {
                jiXiaoDatas.Add(value, new List<double>() { 0, 0 });
            }
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.jiXiaoKaoHeKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 3)
        {
            enJiXiaoKaoHe enJiXiaoKaoHe = (enJiXiaoKaoHe)Enum.Parse(typeof(enJiXiaoKaoHe), attributes[i]);
            jiXiaoDatas.Add(enJiXiaoKaoHe, new List<double>() { double.Parse(attributes[i + 1]), double.Parse(attributes[i + 2]) });
        }
    }

    /// <summary>
    /// Each list must hold at least two items, and only the first two are written.
    /// </summary>
    public static void SaveJiXiaoKaoHeDatas()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enJiXiaoKaoHe, List<double>> keyValuePair in jiXiaoDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value[0] + "," + keyValuePair.Value[1];
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.jiXiaoKaoHeKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.jiXiaoKaoHeKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #region  科技
    //玩家科技等级
    public static Dictionary<enKeJiType, int> keJis = new Dictionary<enKeJiType, int>();

    /// <summary>
    /// Restores type name,level pairs; a missing key leaves keJis empty rather than adding each
    /// enKeJiType with a level.
    /// </summary>
    private static void ReadKeJi()
    {
        keJis.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.keJiKey))
        {
            return;
        }
        string[] keJiAttributes = PlayerPrefs.GetString(saveKeys.keJiKey).Split(',');
        for (int i = 0; i < keJiAttributes.Length; i += 2)
        {
            keJis.Add((enKeJiType)Enum.Parse(typeof(enKeJiType), keJiAttributes[i]), int.Parse(keJiAttributes[i + 1]));
        }
    }

    public static void SaveKeJi()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enKeJiType, int> kj in keJis)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += kj.Key.ToString() + "," + kj.Value;
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.keJiKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.keJiKey, saveString);
        }
        PlayerPrefs.Save();
    }
    #endregion

    #region 锅底
    
    /// <summary>
    /// Sets every guoDiDengJi to 0 before applying id,level pairs, so a slot switch cannot carry
    /// levels over; an id missing from guoDiDatas throws KeyNotFoundException.
    /// </summary>
    private static void ReadGuoDi()
    {
        foreach (KeyValuePair<int, GuoDiData> keyValuePair in guoDiDatas)
        {
            keyValuePair.Value.guoDiDengJi = 0;
        }

        if (!PlayerPrefs.HasKey(saveKeys.guoDiDataKey))
        {
            return;
        }

        string[] attributes = PlayerPrefs.GetString(saveKeys.guoDiDataKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            int id = int.Parse(attributes[i]);
            guoDiDatas[id].guoDiDengJi = int.Parse(attributes[i+1]);
        }
    }

    /// <summary>
    /// Levels of 0 are skipped, which agrees with the reset in ReadGuoDi, so only raised levels
    /// take space in the save.
    /// </summary>
    public static void SaveGuoDi()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, GuoDiData> keyValuePair in guoDiDatas)
        {
            if(keyValuePair.Value.guoDiDengJi == 0)
            {
                continue;
            }
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value.guoDiDengJi;
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.guoDiDataKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.guoDiDataKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region 随机事件对应增加的客流量数据

    public static Dictionary<enSuiJiShiJianType, int> suiJiShiJianAddKeLiuLiangs = new Dictionary<enSuiJiShiJianType, int>();

    /// <summary>
    /// Restores type name,value pairs; a repeated type throws at Add.
    /// </summary>
    private static void ReadSuiJiShiJianAddKeLiuLiang()
    {
        suiJiShiJianAddKeLiuLiangs.Clear();

        if (!PlayerPrefs.HasKey(saveKeys.suiJiShiJianAddKeLiuLiangKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.suiJiShiJianAddKeLiuLiangKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            suiJiShiJianAddKeLiuLiangs.Add((enSuiJiShiJianType)Enum.Parse(typeof(enSuiJiShiJianType), attributes[i]), int.Parse(attributes[i + 1]));
        }
    }

    public static void SaveSuiJiShiJianAddKeLiuLiang()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enSuiJiShiJianType, int> keyValuePair in suiJiShiJianAddKeLiuLiangs)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value;
        }
        if(saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.suiJiShiJianAddKeLiuLiangKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.suiJiShiJianAddKeLiuLiangKey, saveString);
        }
        PlayerPrefs.Save();
    }


    #endregion

    #region  店铺晋升记录

    public static Dictionary<int, DianPuShengJiJiLuData> dianPuShengJiJiLuDatas = new Dictionary<int, DianPuShengJiJiLuData>();

    /// <summary>
    /// Each CRLF line starts with five positional fields; everything after them is joined back with
    /// commas and handed to PraseDataString, because the nested DianPuYingYeJiLuData text is itself
    /// comma-separated. Entries are keyed by dianPuDengJi, so each level may appear once.
    /// </summary>
    private static void ReadDianPuShengJiJiLu()
    {
        dianPuShengJiJiLuDatas.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.dianPuShengJiJiLuKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.dianPuShengJiJiLuKey).Split(new string[] { "\r\n" }, StringSplitOptions.None))
        {
            string[] attributes = str.Split(',');
            DianPuShengJiJiLuData data = new DianPuShengJiJiLuData();
            int index = 0;
            data.dianPuDengJi = int.Parse(attributes[index++]);
            data.jingShengShiJian = DateTime.Parse(attributes[index++]);
            data.currentDianPuZiJin = long.Parse(attributes[index++]);
            data.currentDianPuRenQi = long.Parse(attributes[index++]);
            data.isUpload = bool.Parse(attributes[index++]);
            // Rejoining restores the nested text exactly: items a, b and c after the fifth field
            // become a,b,c again.
            string dataString = string.Empty;
            for (int i = index; i < attributes.Length; i++)
            {
                if (dataString != string.Empty)
                {
                    dataString += ",";
                }
                dataString += attributes[i];
            }
            data.dianPuYingYeJiLuData.PraseDataString(dataString);
            dianPuShengJiJiLuDatas.Add(data.dianPuDengJi, data);
        }
    }

    /// <summary>
    /// The text from GetSaveString is appended as the sixth and later fields and must contain no
    /// CRLF, which separates the entries.
    /// </summary>
    public static void SaveDianPuShengJiJiLu()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<int, DianPuShengJiJiLuData> keyValuePair in dianPuShengJiJiLuDatas)
        {
            if (saveString != string.Empty)
            {
                saveString += "\r\n";
            }
            saveString += keyValuePair.Value.dianPuDengJi +
                "," + keyValuePair.Value.jingShengShiJian.ToString() +
                "," + keyValuePair.Value.currentDianPuZiJin +
                "," + keyValuePair.Value.currentDianPuRenQi +
                "," + keyValuePair.Value.isUpload.ToString() +
                "," + keyValuePair.Value.dianPuYingYeJiLuData.GetSaveString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.dianPuShengJiJiLuKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.dianPuShengJiJiLuKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region  店铺营业记录

    public static DianPuYingYeJiLuData dianPuYingYeJiLuData;

    /// <summary>
    /// A new DianPuYingYeJiLuData is created on every slot load, so nothing from a previous slot
    /// remains, then filled from the saved text if there is any.
    /// </summary>
    private static void ReadDianPuYingYeJiLu()
    {
        dianPuYingYeJiLuData = new DianPuYingYeJiLuData();
        if (!PlayerPrefs.HasKey(saveKeys.yingYeJiLuKey))
        {
            return;
        }
        dianPuYingYeJiLuData.PraseDataString(PlayerPrefs.GetString(saveKeys.yingYeJiLuKey));
    }

    /// <summary>
    /// Always writes, even a record that holds nothing yet.
    /// </summary>
    public static void SaveDianPuYingYeJiLu()
    {
        PlayerPrefs.SetString(saveKeys.yingYeJiLuKey, dianPuYingYeJiLuData.GetSaveString());
        PlayerPrefs.Save();
    }

    #endregion

    #region  指导


    public static enZhiDao currentZhiDao;
    
    /// <summary>
    /// Starts at DianJiGuanLi when nothing is saved; stored by enZhiDao member name.
    /// </summary>
    private static void ReadZhiDao()
    {
        currentZhiDao = enZhiDao.DianJiGuanLi;
        if (!PlayerPrefs.HasKey(saveKeys.zhiDaoKey))
        {
            return;
        }
        currentZhiDao = (enZhiDao)Enum.Parse(typeof(enZhiDao), PlayerPrefs.GetString(saveKeys.zhiDaoKey));
    }

    public static void SaveZhiDao()
    {
        PlayerPrefs.SetString(saveKeys.zhiDaoKey, currentZhiDao.ToString());
        PlayerPrefs.Save();
    }

    #endregion

    #region 隨机事件列表
    public static List<enSuiJiShiJianType> suiJiShiJianList = new List<enSuiJiShiJianType>();
    /// <summary>
    /// Restores enum names in saved order; a repeated name stays a repeated list item.
    /// </summary>
    private static void ReadSuiJiShiJian()
    {
        suiJiShiJianList.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.suiJiShiJianKey))
        {
            return;
        }
        foreach (string str in PlayerPrefs.GetString(saveKeys.suiJiShiJianKey).Split(','))
        {
            suiJiShiJianList.Add((enSuiJiShiJianType)Enum.Parse(typeof(enSuiJiShiJianType), str));
        }
    }

    public static void SaveSuiJiShiJian()
    {
        string saveString = string.Empty;
        foreach (enSuiJiShiJianType data in suiJiShiJianList)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += data.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.suiJiShiJianKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.suiJiShiJianKey, saveString);
        }
        PlayerPrefs.Save();
    }

    #endregion

    #region buff数据
    public static Dictionary<enDianPuBuff, DateTime> dianPuBuffs  = new Dictionary<enDianPuBuff, DateTime>();
    /// <summary>
    /// Restores type name,date pairs; a repeated type throws at Add.
    /// </summary>
    private static void ReadDianPuBuff()
    {
        dianPuBuffs.Clear();
        if(! PlayerPrefs.HasKey(saveKeys.huoGuoDianBuffKey))
        {
            return;
        }
        string[] dianPuBuffStrings = PlayerPrefs.GetString(saveKeys.huoGuoDianBuffKey).Split(',');
        for (int i = 0; i< dianPuBuffStrings.Length; i+=2)
        {
            enDianPuBuff type = (enDianPuBuff)Enum.Parse(typeof(enDianPuBuff), dianPuBuffStrings[i]);
            DateTime lastDateTime = DateTime.Parse(dianPuBuffStrings[i+1]);
            dianPuBuffs.Add(type, lastDateTime);
        }
    }

    /// <summary>
    /// Mirrors ReadDianPuBuff; an empty dictionary deletes the key.
    /// </summary>
    public static void SaveDianPuBuff()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enDianPuBuff, DateTime> keyValuePair in dianPuBuffs)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.huoGuoDianBuffKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.huoGuoDianBuffKey, saveString);
        }
    }
    #endregion

    #region 随机事件上次发生时间数据
    public static Dictionary<enSuiJiShiJianType, DateTime> lastSuiJiShiJianDateTimes = new Dictionary<enSuiJiShiJianType, DateTime>();

    /// <summary>
    /// Same type name,date pair format as ReadDianPuBuff, keyed by enSuiJiShiJianType.
    /// </summary>
    private static void ReadLastSuiJiShiJianDateTime()
    {
        lastSuiJiShiJianDateTimes.Clear();
        if (!PlayerPrefs.HasKey(saveKeys.lastSuiJiShiJianDateTimeKey))
        {
            return;
        }
        string[] attributes = PlayerPrefs.GetString(saveKeys.lastSuiJiShiJianDateTimeKey).Split(',');
        for (int i = 0; i < attributes.Length; i += 2)
        {
            enSuiJiShiJianType type = (enSuiJiShiJianType)Enum.Parse(typeof(enSuiJiShiJianType), attributes[i]);
            DateTime lastDateTime = DateTime.Parse(attributes[i + 1]);
            lastSuiJiShiJianDateTimes.Add(type, lastDateTime);
        }
    }

    public static void SaveLastSuiJiShiJianDateTime()
    {
        string saveString = string.Empty;
        foreach (KeyValuePair<enSuiJiShiJianType, DateTime> keyValuePair in lastSuiJiShiJianDateTimes)
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += keyValuePair.Key.ToString() + "," + keyValuePair.Value.ToString();
        }
        if (saveString == string.Empty)
        {
            PlayerPrefs.DeleteKey(saveKeys.lastSuiJiShiJianDateTimeKey);
        }
        else
        {
            PlayerPrefs.SetString(saveKeys.lastSuiJiShiJianDateTimeKey, saveString);
        }
        PlayerPrefs.Save();
    }
    #endregion


    //检测是否有屏蔽词
    public static string GetPingBiCi(string checkString)
    {

        // Returns the first entry of pingBiCiList, in list order, all of whose characters each
        // occur somewhere in checkString, or string.Empty when none does. Characters are tested
        // one at a time, so order and adjacency are not checked: an entry ab matches both xaby and
        // bxa. The comma added by LoadGameDatas comes last, so it decides only when no earlier
        // entry matched.
        foreach(string s in pingBiCiList)
        {
            bool isSame = true;
            foreach(char p in s.ToCharArray())
            {
                if (! checkString.Contains(p.ToString()))
                {
                    isSame = false;
                    break;
                }
            }
            if(isSame)
            {
                return s;
            }
        }
        
        return string.Empty;
    }

}
