using System;

/// <summary>
/// The shop's state on the day it reached dianPuDengJi.
/// </summary>
public class DianPuShengJiJiLuData
{
    public int dianPuDengJi;
    public DateTime jingShengShiJian;
    public long currentDianPuZiJin;
    public long currentDianPuRenQi;
    public bool isUpload;
    public DianPuYingYeJiLuData dianPuYingYeJiLuData = new DianPuYingYeJiLuData();
}
