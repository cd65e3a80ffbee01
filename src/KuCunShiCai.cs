/*
 * Tracks the stock of one ingredient as quantities grouped by production-date string, merging
 * additions that fall on the same date. Consumption draws from the oldest dates first, drops
 * emptied dates, and removes this entry from GameDatas.shiCaiKuCuns once nothing remains.
 * Remaining shelf life is looked up through RoleController for each date.
 */
using System;
using System.Collections.Generic;

public class KuCunShiCai
{
    public int shiCaiId;
    public Dictionary<string, int> shiCaiDatas = new Dictionary<string, int>(); // 剩余数据
    public KuCunShiCai(int shiCaiId)
    {
        this.shiCaiId = shiCaiId;
    }
    public void AddKuCun(int shuLiang, DateTime shengChanRiQi)
    {
        var riQi = RoleController.GetGameDateTimeString(shengChanRiQi);
        if (shiCaiDatas.ContainsKey(riQi))
        {
            shiCaiDatas[riQi] += shuLiang;
        }
        else
        {
            shiCaiDatas.Add(riQi, shuLiang);
        }
    }

    // 使用shiCaiId的食材数量，返回是否用掉保质期的食材
    public bool ShiYongShiCai(int shuLiang)
    {
        // This is computed before any stock is used, across all dates held. It reports whether any
        // expired stock existed, not whether the portion used was expired. With no stock the
        // minimum stays int.MaxValue, so the result is false.
        var yongGuoBaoZhiQiShiCai = GetMinBaoZhiQi()[0] <= 0;
        var xuYaoRemoveRiQiList = new List<string>();
        var sortRiQiLists = GetSortCaiGouRiQi();
        // Example: with 3 on the oldest date and 5 on the next, using 4 empties the oldest date
        // (4-3 leaves 1), then takes 1 from the next, leaving 4. A request larger than all stock
        // removes every date, and the excess is ignored.
        foreach (var riQi in sortRiQiLists)
        {
            // 剩余数量是否大于用掉量
            if (shiCaiDatas[riQi] >= shuLiang)
            {
                shiCaiDatas[riQi] -= shuLiang;
                // 本天的食材用完
                if (shiCaiDatas[riQi] == 0)
                {
                    xuYaoRemoveRiQiList.Add(riQi);
                }
                break;
            }
            else
            {
                xuYaoRemoveRiQiList.Add(riQi);
                shuLiang -= shiCaiDatas[riQi];
            }
        }
        // 删除字典的数据
        foreach (var riQi in xuYaoRemoveRiQiList)
        {
            shiCaiDatas.Remove(riQi);
        }
        // 是否库存已经为空
        if (GetKuCunShuLiang() <= 0)
        {
            GameDatas.shiCaiKuCuns.Remove(shiCaiId);
        }
        return yongGuoBaoZhiQiShiCai;
    }

    public List<string> GetSortCaiGouRiQi()
    {
        // 添加到list排序
        var riQis = new List<string>();
        foreach (var data in shiCaiDatas)
        {
            riQis.Add(data.Key);
        }
        // 按照该食材的生产日期排序
        riQis.Sort((rq1, rq2) =>
        {
            var dt1 = DateTime.Parse(rq1);
            var dt2 = DateTime.Parse(rq2);
            // Truncating TotalDays to int makes dates less than a whole day apart compare as
            // equal. The keys must be parseable by DateTime.Parse.
            return (int)(dt1 - dt2).TotalDays;
        });
        return riQis;
    }

    // 获取库存的该食材数量
    public int GetKuCunShuLiang()
    {
        int num = 0;
        foreach (var sc in shiCaiDatas)
        {
            num += sc.Value;
        }
        return num;
    }

    // 返回[最小的剩余保质期，已经过保质期的数量]
    public List<int> GetMinBaoZhiQi()
    {
        // 设置一个最大值
        var minShengYuBaoZhiQi = int.MaxValue;
        // 已经过期的数量
        var yiGuoQiShuLiang = 0;
        foreach (var riQi in shiCaiDatas)
        {
            // 获取还可以使用的剩余保质期日期
            var shengYuBaoZhiQi = RoleController.GetKuCunShiCaiShengYuBaoZhiQi(shiCaiId, riQi.Key);
            if (minShengYuBaoZhiQi > shengYuBaoZhiQi)
            {
                minShengYuBaoZhiQi = shengYuBaoZhiQi;
            }
            // 已经过保质期的数量
            if (shengYuBaoZhiQi <= 0)
            {
                yiGuoQiShuLiang += riQi.Value;
            }
        }
        // An empty stock yields [int.MaxValue, 0].
        var kunCunShuLiang = new List<int>();
        kunCunShuLiang.Add(minShengYuBaoZhiQi);
        kunCunShuLiang.Add(yiGuoQiShuLiang);
        return kunCunShuLiang;
    }
}
