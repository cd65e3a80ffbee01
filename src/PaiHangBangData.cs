/*
 * One ranking row; PaiHangPanel orders rows by higher dianPuDengJi, then earlier jingShengShiJian,
 * showing only that time's date.
 */
using System;

public class PaiHangBangData
{
    public string dianPuName;
    public int dianPuDengJi;
    public DateTime jingShengShiJian;
    public PaiHangBangData(string dianPuName, int dianPuDengJi, DateTime jingShengShiJian)
    {
        this.dianPuName = dianPuName;
        this.dianPuDengJi = dianPuDengJi;
        this.jingShengShiJian = jingShengShiJian;
    }
}
