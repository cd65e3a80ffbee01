/*
 * One cook. The star level follows yiChuCaiCiShu through GameDatas.XingJiChuCaiCiShus; the cook
 * only cooks dishes whose level is not above that star level. Cooking is booked on game time:
 * nextChuCaiDateTime is when the cook is free again.
 */
using System;
using System.Collections.Generic;

public class ChuShi
{
    public string chuShiName;
    /// <summary>
    /// Minutes per portion at 0 stars without technology.
    /// </summary>
    public double baseChuCaiSuDu;
    public int yiChuCaiCiShu;
    public int jinRiChuCai;
    public DateTime nextChuCaiDateTime;

    private int chuShiXingJi;

    private int JiSuanXingJi()
    {
        int xingJi = 0;
        while (xingJi < GameDatas.MaxXingJi && yiChuCaiCiShu >= GameDatas.XingJiChuCaiCiShus[xingJi + 1])
        {
            xingJi++;
        }
        return xingJi;
    }

    public void RefreshChuShiXingJi()
    {
        chuShiXingJi = JiSuanXingJi();
    }

    public int GetChuShiXingJi()
    {
        return chuShiXingJi;
    }

    /// <summary>
    /// 100 a day for each star plus one, read from the experience so a raised count shows the next wage.
    /// </summary>
    public int GetXinZi()
    {
        return 100 * (JiSuanXingJi() + 1);
    }

    /// <summary>
    /// Each star takes 10% off, and the ChuCan technology divides by 1 + its gain / 100.
    /// </summary>
    public double GetChuCaiSuDu()
    {
        return Math.Round(baseChuCaiSuDu * Math.Pow(0.9, JiSuanXingJi()) * 100 / (100 + CommonDefine.GetKeJiZengJiaXiaoLv(enKeJiType.ChuCan)), 2);
    }

    /// <summary>
    /// [experience gained within the current star, experience the next star needs in all].
    /// </summary>
    public List<int> GetShengJiJingYan()
    {
        int xingJi = GetChuShiXingJi();
        int next = xingJi < GameDatas.MaxXingJi ? GameDatas.XingJiChuCaiCiShus[xingJi + 1] : GameDatas.XingJiChuCaiCiShus[xingJi];
        return new List<int>() { yiChuCaiCiShu - GameDatas.XingJiChuCaiCiShus[xingJi], next - GameDatas.XingJiChuCaiCiShus[xingJi] };
    }

    /// <summary>
    /// Promotable when the shared pool covers the next star.
    /// </summary>
    public bool IsShowKeYong()
    {
        if (GetChuShiXingJi() >= GameDatas.MaxXingJi)
        {
            return false;
        }
        List<int> jingYans = GetShengJiJingYan();
        return GameDatas.roleJiaMiData.keFenPeiChuShiJingYan >= jingYans[1] - jingYans[0];
    }

    /// <summary>
    /// Minutes from now until this cook would have the dish ready; double.MaxValue when the dish
    /// level is above the cook's stars.
    /// </summary>
    public double GetCurrentChuCaiShiJian(int caiPinId)
    {
        if (GameDatas.caiPinDatas[caiPinId].caiPinJiBie > GetChuShiXingJi())
        {
            return double.MaxValue;
        }
        return CommonDefine.GetDengDaiShiJian(nextChuCaiDateTime) + GetChuCaiSuDu();
    }

    public void DoChuCai()
    {
        nextChuCaiDateTime = CommonDefine.GetKongXianShiJian(nextChuCaiDateTime).AddMinutes(GetChuCaiSuDu());
        jinRiChuCai++;
    }
}
