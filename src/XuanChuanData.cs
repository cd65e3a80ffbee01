/*
 * One kind of publicity from XuanChuanDatas. A campaign bought at level jiBie costs huaFei times
 * 3^jiBie, brings new customers every day for chiXuShiJian days, and the same kind can be bought
 * again jianGeShiJian days after the last one.
 */
using System;

public class XuanChuanData
{
    public enXuanChuanType xuanChuanType;
    public int jieSuoRenQi;
    public int huaFei;
    public int chiXuShiJian;
    public int jianGeShiJian;
    public int xinZengGuKeShu;
    public int sumXuanChuanJiBie;

    public DateTime lastXuanChuanDateTime;
    public int lastXuanChuanJiBie;

    public double GetXuanChuanFeiYong(int jiBie)
    {
        return huaFei * Math.Pow(3, jiBie);
    }

    /// <summary>
    /// New customers a day at this level: xinZengGuKeShu for each level step, or half the shop
    /// level's base flow for the video advert, raised by the popularity bonus. With
    /// isCheckShengXiao it is 0 while no campaign of this kind is running.
    /// </summary>
    public int GetXuanChuanXiaoGuo(int jiBie, bool isCheckShengXiao)
    {
        if (isCheckShengXiao && !IsXuanChuanShengXiao())
        {
            return 0;
        }
        double xiaoGuo = xinZengGuKeShu * (jiBie + 1);
        if (xuanChuanType == enXuanChuanType.ShiPinGuangGao)
        {
            xiaoGuo = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuKeLiuLiang / 2;
        }
        return (int)(xiaoGuo * (1 + RoleController.GetRenQiXuanChuanXiaoGuo(GameDatas.roleJiaMiData.renQi)));
    }

    /// <summary>
    /// A campaign is running from its day for chiXuShiJian days.
    /// </summary>
    public bool IsXuanChuanShengXiao()
    {
        if (lastXuanChuanDateTime == DateTime.MinValue)
        {
            return false;
        }
        int days = (GameDatas.GetCurrentDateDay() - lastXuanChuanDateTime).Days;
        return days >= 0 && days < chiXuShiJian;
    }

    /// <summary>
    /// Days left before this kind can be bought again; 0 or less when it can.
    /// </summary>
    public int GetShengYuJianGeShiJian()
    {
        if (lastXuanChuanDateTime == DateTime.MinValue)
        {
            return 0;
        }
        return jianGeShiJian - (GameDatas.GetCurrentDateDay() - lastXuanChuanDateTime).Days;
    }

    /// <summary>
    /// Unlocked by popularity, off cooldown and affordable at the first level.
    /// </summary>
    public bool IsShowKeYongFlg()
    {
        return GameDatas.roleJiaMiData.renQi >= jieSuoRenQi && GetShengYuJianGeShiJian() <= 0 && GameDatas.roleJiaMiData.ziJin >= GetXuanChuanFeiYong(0);
    }
}
