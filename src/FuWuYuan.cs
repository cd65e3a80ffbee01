/*
 * One waiter: takes orders and cleans tables. Each job is one point of experience, and the star
 * level rises by itself along GameDatas.XingJiGongZuoCiShus.
 */
using System;
using System.Collections.Generic;

public class FuWuYuan
{
    public string fuWuYuanName;
    public double baseDianCanSuDu;
    public double baseQingJieSuDu;
    public int gongZuoCiShu;
    public DateTime nextKongXianDateTime;

    private int fuWuYuanXingJi;

    public void RefreshFuWuYuanXingJi()
    {
        fuWuYuanXingJi = 0;
        while (fuWuYuanXingJi < GameDatas.MaxXingJi && gongZuoCiShu >= GameDatas.XingJiGongZuoCiShus[fuWuYuanXingJi + 1])
        {
            fuWuYuanXingJi++;
        }
    }

    public int GetFuWuYuanXingJi()
    {
        return fuWuYuanXingJi;
    }

    public int GetXinZi()
    {
        return 80 * (fuWuYuanXingJi + 1);
    }

    /// <summary>
    /// Minutes per table; each star takes 10% off and the ZhuCan technology divides by 1 + gain / 100.
    /// </summary>
    public double GetDianCanXiaoLv()
    {
        return Math.Round(baseDianCanSuDu * Math.Pow(0.9, fuWuYuanXingJi) * 100 / (100 + CommonDefine.GetKeJiZengJiaXiaoLv(enKeJiType.ZhuCan)), 2);
    }

    public double GetQingJieXiaoLv()
    {
        return Math.Round(baseQingJieSuDu * Math.Pow(0.9, fuWuYuanXingJi) * 100 / (100 + CommonDefine.GetKeJiZengJiaXiaoLv(enKeJiType.QingJie)), 2);
    }

    /// <summary>
    /// [experience within the current star, experience the next star needs in all].
    /// </summary>
    public List<int> GetShengJiJingYan()
    {
        int next = fuWuYuanXingJi < GameDatas.MaxXingJi ? GameDatas.XingJiGongZuoCiShus[fuWuYuanXingJi + 1] : GameDatas.XingJiGongZuoCiShus[fuWuYuanXingJi];
        return new List<int>() { gongZuoCiShu - GameDatas.XingJiGongZuoCiShus[fuWuYuanXingJi], next - GameDatas.XingJiGongZuoCiShus[fuWuYuanXingJi] };
    }

    public double GetCurrentDianCanShiJian()
    {
        return CommonDefine.GetDengDaiShiJian(nextKongXianDateTime) + GetDianCanXiaoLv();
    }

    public double GetCurrentQingJieShiJian()
    {
        return CommonDefine.GetDengDaiShiJian(nextKongXianDateTime) + GetQingJieXiaoLv();
    }

    public void DoDianCan()
    {
        DoGongZuo(GetDianCanXiaoLv());
    }

    public void DoQingJie()
    {
        DoGongZuo(GetQingJieXiaoLv());
    }

    private void DoGongZuo(double fenZhong)
    {
        nextKongXianDateTime = CommonDefine.GetKongXianShiJian(nextKongXianDateTime).AddMinutes(fenZhong);
        gongZuoCiShu++;
        RefreshFuWuYuanXingJi();
    }
}
