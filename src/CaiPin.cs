/*
 * One dish: table data from CaiPinDatas and CaiPin_ShiCaiDatas plus the player's progress. The
 * price comes from the ingredient cost per portion and rises with the dish level.
 */
using System.Collections.Generic;

public class CaiPin
{
    public int caiPinId;
    public string caiPinName;
    public int jieSuoJinE;
    public int jieSuoRenQi;
    public enZengYiType zengYiType;
    public int zengYiValue;
    public int shiCaiId;
    /// <summary>
    /// Grams of the ingredient used per portion.
    /// </summary>
    public int needShuLiang;

    public bool isJieSuo;
    public int caiPinJiBie;
    public int zongXiaoLiang;
    public int gaiJinXiaoLiang;
    public int lianXuGaiJinShiBaiCiShu;

    public void InitIsJieSuo()
    {
        isJieSuo = false;
    }

    /// <summary>
    /// 每份食材成本
    /// </summary>
    public double GetChengBen()
    {
        return GameDatas.shiCaiDatas[shiCaiId].caiGouDanJia * needShuLiang / 1000;
    }

    /// <summary>
    /// Twice the cost at level 0, plus 50% of the cost for each level; e.g. cost 3 at level 2 sells for 9.
    /// </summary>
    public double GetCaiPinShouJia()
    {
        return System.Math.Round(GetChengBen() * (2 + caiPinJiBie * 0.5), 2);
    }

    public double GetCaiPinLiRun()
    {
        return GetCaiPinShouJia() - GetChengBen();
    }

    /// <summary>
    /// Portions the stock can make.
    /// </summary>
    public int GetCaiPinKuCun()
    {
        if (!GameDatas.shiCaiKuCuns.ContainsKey(shiCaiId))
        {
            return 0;
        }
        return GameDatas.shiCaiKuCuns[shiCaiId].GetKuCunShuLiang() / needShuLiang;
    }

    /// <summary>
    /// Sales since the last improvement over the sales that make it certain, plus 10% for each
    /// failure in a row, at most 1.
    /// </summary>
    public double GetGaiJinChengGongLv()
    {
        if (caiPinJiBie >= GameDatas.MaxXingJi)
        {
            return 0;
        }
        double gaiLv = (double)gaiJinXiaoLiang / GameDatas.baiFenBaiGaiLiangCaiPinXiaoLiangs[caiPinJiBie] + lianXuGaiJinShiBaiCiShu * 0.1;
        return gaiLv > 1 ? 1 : gaiLv;
    }

    /// <summary>
    /// Half the takings of the sales that make the improvement certain.
    /// </summary>
    public int GetGaiJinHuaFei()
    {
        if (caiPinJiBie >= GameDatas.MaxXingJi)
        {
            return 0;
        }
        return (int)System.Math.Ceiling(GetCaiPinShouJia() * GameDatas.baiFenBaiGaiLiangCaiPinXiaoLiangs[caiPinJiBie] / 2);
    }

    public string GetJiBieName()
    {
        return caiPinJiBie + "星" + caiPinName;
    }

    public int GetJinRiXiaoShou()
    {
        return GetXiaoShou(GameDatas.GetCurrentDateDay());
    }

    public int GetZuoRiXiaoShou()
    {
        return GetXiaoShou(GameDatas.GetCurrentDateDay().AddDays(-1));
    }

    private int GetXiaoShou(System.DateTime dateTime)
    {
        Dictionary<int, int> xiaoLiangs;
        if (GameDatas.riCaiPinXiaoLiangs.TryGetValue(RoleController.GetGameDateTimeString(dateTime), out xiaoLiangs) && xiaoLiangs.ContainsKey(caiPinId))
        {
            return xiaoLiangs[caiPinId];
        }
        return 0;
    }

    /// <summary>
    /// A locked dish is marked when it is next in unlock order and both popularity and funds
    /// suffice; an unlocked one when a certain improvement is affordable.
    /// </summary>
    public bool IsShowKeYongFlg()
    {
        if (!isJieSuo)
        {
            List<CaiPin> showCaiPinList = RoleController.SortShowCaiPinList();
            CaiPin nextCaiPin = showCaiPinList.Find(cp => !cp.isJieSuo);
            return nextCaiPin == this && GameDatas.roleJiaMiData.renQi >= jieSuoRenQi && GameDatas.roleJiaMiData.ziJin >= jieSuoJinE;
        }
        return caiPinJiBie < GameDatas.MaxXingJi && GetGaiJinChengGongLv() >= 1 && GameDatas.roleJiaMiData.ziJin >= GetGaiJinHuaFei();
    }
}
