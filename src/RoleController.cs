/*
 * Runs the shop's day cycle from shared static state in GameDatas, using two coroutines on
 * GameManager.gameManagerInsta: a one-second clock that advances game time while the status is
 * YingYe, and a per-frame countdown for table timers. InitNewDayGuKe builds the day's arrival
 * schedule, keyed by minute of day, and DoKaiShiYingYe starts the clock. Each tick then seats or
 * queues the arrivals due at the current minute, drops queued guests who waited too long, and
 * refreshes the discounted stock offers. The pricing helpers work out ordering, cooking, eating
 * and cleaning times, and the remaining methods handle money, unlocks, upgrades, loans and
 * end-of-day processing. Most state changes are followed by the matching GameDatas Save call and a
 * UI refresh. DoOneDayOver moves the date to the next day, sets status DaiYingYe, runs the daily
 * checks and rebuilds the arrival schedule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static. The two coroutine handles below are the class's only state of its own;
/// all other reads and writes go to GameDatas.
/// </summary>
public class RoleController
{
    /// <summary>
    /// Handle of the running GameTimeManager coroutine, or null when none runs;
    /// StartGameTimeManager stops the old one first, so at most one clock advances time.
    /// </summary>
    private static Coroutine gameTimeManagerCoroutine;
    /// <summary>
    /// Handle of the running DoZhuoZiStatusTimerIe coroutine, kept on the same stop-then-start rule
    /// as the clock handle.
    /// </summary>
    private static Coroutine zhuoZiStatusTimerCoroutine;

    //开始营业
    public static void DoKaiShiYingYe(int yingYeShiJian)
    {
        // Sets the clock to yingYeShiJian hours after GetCurrentDateDay(), so whatever time the
        // clock held before is discarded.
        GameDatas.currentDateTime = GameDatas.GetCurrentDateDay().AddHours(yingYeShiJian);
        // The whole day's schedule is added to the shop record at opening, before anyone arrives;
        // the running count for today (jinRiJieDaiGuKeShu) grows separately in DoNewGuKe as
        // arrivals occur.
        foreach (var data in GameDatas.newGuKeTimes)
        {
            GameDatas.dianPuYingYeJiLuData.jieDaiGuKeShu += data.Value;
        }
        GameDatas.SaveDianPuYingYeJiLu();
        // Starting the clock is the last step, so the first tick already sees the new opening time
        // and the saved record.
        StartGameTimeManager();
    }

    public static void StartGameTimeManager()
    {
        // Stopping first matters: a second call without it would leave two clocks running, each
        // moving the game time forward every second.
        StopGameTimeManager();
        gameTimeManagerCoroutine = GameManager.gameManagerInsta.StartCoroutine(GameTimeManager());
    }

    public static void StopGameTimeManager()
    {
        if (gameTimeManagerCoroutine != null)
        {
            GameManager.gameManagerInsta.StopCoroutine(gameTimeManagerCoroutine);
        }
        // Cleared even when it was already null, so Stop can be called any number of times and
        // Start can always tell whether a clock exists.
        gameTimeManagerCoroutine = null;
    }

    public static void StartZhuoZiStatusTimerIe()
    {
        // Same stop-then-start pattern as the clock, so repeated calls keep one per-frame timer
        // loop.
        StopZhuoZiStatusTimer();
        zhuoZiStatusTimerCoroutine = GameManager.gameManagerInsta.StartCoroutine(DoZhuoZiStatusTimerIe());
    }

    public static void StopZhuoZiStatusTimer()
    {
        if (zhuoZiStatusTimerCoroutine != null)
        {
            GameManager.gameManagerInsta.StopCoroutine(zhuoZiStatusTimerCoroutine);
        }
        zhuoZiStatusTimerCoroutine = null;
    }

    /// <summary>
    /// Runs forever, once per frame, over every table item with an active zhuoZiZhuangTaiTimer.
    /// Elapsed time comes from Time.time minus startTime, so the countdown length does not depend
    /// on frame rate. When a timer reaches zero the item's timer is removed and its completion
    /// callback runs.
    /// </summary>
    public static IEnumerator DoZhuoZiStatusTimerIe()
    {
        while (true)
        {
            // Collected per frame so all changed tables are written in one SaveZhuoZiDatas call
            // after the loop instead of one save per table.
            List<int> saveZhuoZiIds = new List<int>();
            foreach (var item in GameManager.gameManagerInsta.mainUIPanel.zhuoZiItemList)
            {
                if (item.zhuoZiZhuangTaiTimer != null)
                {
                    item.timerGo.SetActive(true);
                    // Recomputed from the stored start time each frame rather than accumulated, so
                    // a skipped frame cannot drift the countdown.
                    item.zhuoZiZhuangTaiTimer.chiXuShiJian = Time.time - item.zhuoZiZhuangTaiTimer.startTime;

                    //保存
                    if (item.zhuoZi.statusYiChiXuShiJian != (int)item.zhuoZiZhuangTaiTimer.chiXuShiJian)
                    {
                        item.zhuoZi.statusYiChiXuShiJian = (int)item.zhuoZiZhuangTaiTimer.chiXuShiJian;
                        saveZhuoZiIds.Add(item.zhuoZi.zhuoZiId);
                    }

                    // Remaining time is total minus elapsed, clamped at zero below; for example
                    // sumTime 30 and 31.2 seconds elapsed gives -1.2, stored as 0.
                    item.zhuoZiZhuangTaiTimer.shengYuTime = item.zhuoZiZhuangTaiTimer.sumTime - item.zhuoZiZhuangTaiTimer.chiXuShiJian;
                    if (item.zhuoZiZhuangTaiTimer.shengYuTime <= 0)
                    {
                        item.zhuoZiZhuangTaiTimer.shengYuTime = 0;
                    }
                    // Rounded up for display, so 2.3 seconds left shows 3 and the text reads 0
                    // only once the timer has fully run out.
                    item.timerText.text = ((int)System.Math.Ceiling(item.zhuoZiZhuangTaiTimer.shengYuTime)).ToString();
                    // Fraction still remaining drives the fill: 15 of 30 seconds left draws half
                    // the bar.
                    item.timerBk.fillAmount = (float)(item.zhuoZiZhuangTaiTimer.shengYuTime / item.zhuoZiZhuangTaiTimer.sumTime);
                    if (item.zhuoZiZhuangTaiTimer.shengYuTime == 0)
                    {
                        item.timerGo.SetActive(false);
                        // The callback is copied out and the timer cleared before it runs; if the
                        // callback assigns a new timer to this item, clearing afterwards would
                        // wipe that new timer.
                        ZhuoZiZhuangTaiTimer.DoZhuoZiStatusOver doZhuoZiStatusOver = item.zhuoZiZhuangTaiTimer.doZhuoZiStatusOver;
                        item.zhuoZiZhuangTaiTimer = null;
                        if (doZhuoZiStatusOver != null)
                        {
                            doZhuoZiStatusOver();
                        }
                    }
                }
            }

            if (saveZhuoZiIds.Count != 0)
            {
                GameDatas.SaveZhuoZiDatas(saveZhuoZiIds);
            }

            // Yields at end of frame, so the loop body runs once per rendered frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 获取基础客流量
    /// </summary>
    /// <returns></returns>
    public static int GetJiChuKeLiuLiang()
    {
        int result = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuKeLiuLiang;
        foreach (var item in GameDatas.guoDiDatas)
        {
            result += item.Value.guoDiDengJi;
        }
        foreach (var item in GameDatas.suiJiShiJianAddKeLiuLiangs)
        {
            result += item.Value;
        }
        return result;
    }

    /// <summary>
    /// Rebuilds GameDatas.newGuKeTimes from scratch: a daily total is formed from base traffic and
    /// modifiers, then split over hours by the fractions in newGuKeTimesBase, and each guest gets a
    /// minute on a 5-minute step. Keys are hour * 60 + minute, the same form DoNewGuKe looks up.
    /// </summary>
    public static void InitNewDayGuKe()
    {
        GameDatas.newGuKeTimes.Clear();
        int jiChuKeLiuLiang = GetJiChuKeLiuLiang();
        // The holiday factor is applied before the flat bonuses below, and the product is
        // truncated, so only the base traffic is scaled.
        jiChuKeLiuLiang = (int)(jiChuKeLiuLiang * GetJiaRiGuKeBeiLv());

        // Only unlocked dishes whose bonus type is RiKeLiuLiang add flat traffic; unlocking such a
        // dish before opening calls this method again for that reason.
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                if (item.Value.zengYiType == enZengYiType.RiKeLiuLiang)
                {
                    jiChuKeLiuLiang += item.Value.zengYiValue;
                }
            }
        }

        foreach (var item in GameDatas.xuanChuanDatas)
        {
            jiChuKeLiuLiang += item.Value.GetXuanChuanXiaoGuo(item.Value.lastXuanChuanJiBie,true);
        }

        // The two buffs do not stack: KeLiuLiangQuXiao wins if both are present. Integer division
        // rounds down, so 45 becomes 22.
        if (GameDatas.dianPuBuffs.ContainsKey(enDianPuBuff.KeLiuLiangQuXiao))
        {
            jiChuKeLiuLiang /= 2;
        }
        else if (GameDatas.dianPuBuffs.ContainsKey(enDianPuBuff.ZhaoPinLiuLiang))
        {
            jiChuKeLiuLiang *= 2;
        }
        // Carries fractional guests from hour to hour so rounding does not lose guests. It can go
        // negative after a random extra guest, which lowers the next hour's share.
        double jingDu = 0;
        foreach (var item in GameDatas.newGuKeTimesBase)
        {
            // Example: a fraction of 0.25 of 10 guests gives 2.5, so count 2 and 0.5 carried; if
            // RandomHit(0.5) hits, count becomes 3 and the carry drops to -0.5.
            double time = item.Value * jiChuKeLiuLiang;
            int count = (int)time;
            jingDu += time - count;
            // A carry of a whole guest or more is paid out as one certain extra guest before the
            // random draw.
            if (jingDu >= 1)
            {
                count += 1;
                jingDu -= 1;
            }
            if(jingDu > 0)
            {
                if (CommonDefine.RandomHit(jingDu))
                {
                    count += 1;
                    jingDu -= 1;
                }
            }

            // For hour 11 the first guest gets a minute drawn by RandomInt(1, 2) * 5, which is
            // never 0; all later guests, and every guest in other hours, use RandomInt(0, 11) * 5.
            bool isFirstFen = item.Key == 11;
            for(int i=count;i>0;i--)
            {
                int fen = 0;
                if (isFirstFen)
                {
                    fen = CommonDefine.RandomInt(1, 2) * 5;
                    isFirstFen = false;
                }
                else
                {
                    fen = CommonDefine.RandomInt(0,11) * 5;
                }
                // Several guests may share a minute; the value counts them. For example 12:35 is
                // key 755.
                if (GameDatas.newGuKeTimes.ContainsKey(item.Key * 60 + fen))
                {
                    GameDatas.newGuKeTimes[item.Key * 60 + fen]++;
                }
                else
                {
                    GameDatas.newGuKeTimes.Add(item.Key * 60 + fen, 1);
                }
            }
        }

        // Saved once after the whole schedule is built, so the stored schedule is only ever
        // replaced as a whole.
        GameDatas.SaveGuKeTimes();
    }

    /// <summary>
    /// 是否法定节假日，返回名称
    /// </summary>
    /// <returns></returns>
    public static string IsFaDingJieJiaRi()
    {
        System.DateTime dateTime = GameDatas.GetCurrentDateDay();
        foreach (var item in GameDatas.jieJiaRiDataList)
        {
            if (item.jieJiaRiDateTime > dateTime)
            {
                break;
            }
            if (item.IsJieJiaRi(dateTime))
            {
                return item.jieJiaRiName;
            }
        }
        if (dateTime.DayOfWeek == System.DayOfWeek.Saturday || dateTime.DayOfWeek == System.DayOfWeek.Sunday)
        {
            return "周末";
        }
        return string.Empty;
    }

    /// <summary>
    /// Any non-empty label from IsFaDingJieJiaRi, holiday or weekend alike, selects the same
    /// multiplier; every other day uses 1.
    /// </summary>
    public static double GetJiaRiGuKeBeiLv()
    {
        double guKeBeiLv = 1;
        if (IsFaDingJieJiaRi() != string.Empty)
        {
            // ZhouMoGuKeBeiLv is about 1.6000000238, not exactly 1.6. A product that lands
            // exactly on a whole number still truncates to it, so 100 gives 160.
            guKeBeiLv = GameDatas.ZhouMoGuKeBeiLv;
        }
        return guKeBeiLv;
    }

    /// <summary>
    /// The one-second clock. Nothing happens unless huoGuoDianStatus is YingYe, so changing the
    /// status pauses the game day without stopping the coroutine.
    /// </summary>
    public static IEnumerator GameTimeManager()
    {
        while (true)
        {
            if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.YingYe)
            {
                GameManager.gameManagerInsta.mainUIPanel.RefreshGameTimeText();
                // Offers and arrivals are handled for the current minute before time advances, so
                // each minute is processed at the clock's current value.
                DoShuaiMai();
                DoNewGuKe();
                // Checks whether the next step would cross midnight. If it would, closing is
                // handed to yingYePanel.DoDaYang and the clock is not moved; for example a step of
                // 5 at 23:55 would reach the next day, so the time stays at 23:55.
                if (GameDatas.GetCurrentDateTime().Day != GameDatas.GetCurrentDateTime().AddMinutes(GameDatas.XianShiMiao_YouXiFen).Day)
                {
                    GameManager.gameManagerInsta.yingYePanel.DoDaYang();
                }
                else
                {
                    GameDatas.currentDateTime = GameDatas.GetCurrentDateTime().AddMinutes(GameDatas.XianShiMiao_YouXiFen);
                    GameDatas.SaveGameDateTime();
                }
                // Runs after the clock moves, so queue waiting times are measured against the new
                // time.
                DoPaiDuiTime();
            }
            // WaitForSeconds uses scaled game time, so changing Time.timeScale changes the tick
            // rate as well.
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 处理新顾客
    /// </summary>
    private static void DoNewGuKe()
    {
        // Minute of day, in the same hour * 60 + minute form as the schedule keys. Arrivals are
        // only found when the clock lands exactly on their minute; a step that skips a minute
        // never picks up that minute's guests.
        int hmm = GameDatas.GetCurrentDateTime().Hour * 60 + GameDatas.GetCurrentDateTime().Minute;
        if (GameDatas.newGuKeTimes.ContainsKey(hmm))
        {
            int newGuKes = GameDatas.newGuKeTimes[hmm];
            // Counts every guest due at this minute, including any turned away below because the
            // queue is full.
            GameDatas.jinRiJieDaiGuKeShu += newGuKes;
            GameDatas.SaveJinRiYingYeShuJu();
            if (newGuKes > 0)
            {
                GameManager.gameManagerInsta.RefreshKeYongFlg();
            }
            // Each guest takes the first table with status Null in zhuoZiItemList order; without
            // one the guest joins the queue, or leaves when the queue is full.
            while (newGuKes > 0)
            {
                bool zuo = false;
                foreach (var item in GameManager.gameManagerInsta.mainUIPanel.zhuoZiItemList)
                {
                    if (item.zhuoZi.zhuoZiStatus == enZhuoZiStatus.Null)
                    {
                        item.DoGuKeRuZuo();
                        zuo = true;
                        break;
                    }
                }
                if (!zuo)
                {
                    // A full queue means the count has reached the limit; each guest turned away
                    // costs GetJianShaoRenQi, with renQi kept at 0 or above.
                    if (GameDatas.paiDuiList.Count >= GetPaiDuiRenShuShangXian())
                    {
                        GameDatas.roleJiaMiData.renQi -= GetJianShaoRenQi();
                        if (GameDatas.roleJiaMiData.renQi < 0)
                        {
                            GameDatas.roleJiaMiData.renQi = 0;
                        }
                        GameDatas.SaveRenQi();
                        GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
                        GameManager.gameManagerInsta.mainUIPanel.ShowPaiDuiDuiHuaKuang("排队的人太多了，走了，走了(人气-" + GetJianShaoRenQi() + ")");
                    }
                    else
                    {
                        // Arrival time is appended at the end, so paiDuiList stays oldest first;
                        // DoPaiDuiTime and DoPaiDuiRuZuo both rely on that order.
                        GameDatas.paiDuiList.Add(GameDatas.currentDateTime);
                        GameDatas.SavePaiDuiDatas();
                        GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
                    }
                }
                newGuKes--;
            }
        }
    }

    /// <summary>
    /// 处理排队顾客时间
    /// </summary>
    private static void DoPaiDuiTime()
    {
        int shangXian = GetPaiDuiShiJianShangXian();
        int paiDuiCount = 0;
        foreach (var item in GameDatas.paiDuiList)
        {
            // Since the list is oldest first, the scan stops at the first guest still within the
            // limit; later guests waited even less.
            if ((GameDatas.currentDateTime - item).TotalMinutes >= shangXian)
            {
                paiDuiCount++;
            }
            else
            {
                break;
            }
        }
        if (paiDuiCount > 0)
        {
            // All expired guests leave together but renQi drops by one step per tick. Example:
            // limit 30, arrivals at 11:00, 11:05 and 11:40, clock at 11:35: the first two waited
            // 35 and 30 minutes and leave together, for one deduction.
            GameDatas.paiDuiList.RemoveRange(0, paiDuiCount);
            GameDatas.SavePaiDuiDatas();
            GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
            GameDatas.roleJiaMiData.renQi -= GetJianShaoRenQi();
            if (GameDatas.roleJiaMiData.renQi < 0)
            {
                GameDatas.roleJiaMiData.renQi = 0;
            }
            GameDatas.SaveRenQi();
            GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
            GameManager.gameManagerInsta.mainUIPanel.ShowPaiDuiDuiHuaKuang("排了" + shangXian + "分钟了，不吃了(人气-" + GetJianShaoRenQi() + ")");
        }
    }

    /// <summary>
    /// Keeps the discounted stock offers tied to the clock: from 14:00 up to 16:59 a set is created
    /// when none exists, and outside those hours any set is removed.
    /// </summary>
    private static void DoShuaiMai()
    {
        if (GameDatas.GetCurrentDateTime().Hour >= 14 && GameDatas.GetCurrentDateTime().Hour < 17)
        {
            // Generated only when the list is empty, so the set created at the first tick of the
            // window stays in place while it still holds entries.
            if (GameDatas.shuaiMaiDatas.Count == 0)
            {
                List<int> canShuaiMaiCaiPins = new List<int>();
                foreach (var item in GameDatas.caiPinDatas)
                {
                    if (item.Value.isJieSuo)
                    {
                        canShuaiMaiCaiPins.Add(item.Key);
                    }
                }

                // Number of offers grows with level: level 2 gives 3, level 3 gives 5, level 1
                // gives 1. The loop also stops early if it runs out of unlocked dishes.
                int setNums = 3 + (GameDatas.dianPuDengJi - 2) * 2;
                int maxCanShuLiang = GetMeiCaiPinDianCanShu();
                while (setNums > 0)
                {
                    if (canShuaiMaiCaiPins.Count == 0)
                    {
                        break;
                    }
                    // The picked dish is removed from the candidates below, so no dish appears
                    // twice in one set.
                    int index = CommonDefine.RandomInt(0, canShuaiMaiCaiPins.Count - 1);
                    ShuaiMaiData shuaiMaiData = new ShuaiMaiData();
                    shuaiMaiData.shiCaiId = GameDatas.caiPinDatas[canShuaiMaiCaiPins[index]].shiCaiId;
                    // Upper bound on the offered amount: for example 40 portions times
                    // needShuLiang 250 gives 10 after division by 1000, and times 5 gives 50. The
                    // bound is never below 10.
                    int shengYuLiang = (int)(maxCanShuLiang * GameDatas.caiPinDatas[canShuaiMaiCaiPins[index]].needShuLiang / 1000f) * 5;
                    if(shengYuLiang<10)
                    {
                        shengYuLiang = 10;
                    }
                    shuaiMaiData.shiCaiShuLiang = CommonDefine.RandomInt(1, shengYuLiang);
                    // Discount in tenths, drawn from RandomInt(1, 8), for example 0.3.
                    shuaiMaiData.zheKou = CommonDefine.RandomInt(1, 8) / 10f;
                    int baoZhiQi = GameDatas.shiCaiDatas[shuaiMaiData.shiCaiId].baoZhiQi;
                    // Remaining shelf life scales with the same discount and is truncated:
                    // baoZhiQi 7 at 0.3 gives 2.1, stored as 2; the floor below keeps it at least
                    // 2.
                    shuaiMaiData.shengYuBaoZhiQi = (int)(baoZhiQi * shuaiMaiData.zheKou);
                    if(shuaiMaiData.shengYuBaoZhiQi < 2)
                    {
                        shuaiMaiData.shengYuBaoZhiQi = 2;
                    }
                    
                    canShuaiMaiCaiPins.RemoveAt(index);
                    GameDatas.shuaiMaiDatas.Add(shuaiMaiData);
                    setNums--;
                }
                GameDatas.SaveShuaiMaiDatas();
                GameManager.gameManagerInsta.mainUIPanel.RefreshShuaiMaiButton();
            }
        }
        else
        {
            if (GameDatas.shuaiMaiDatas.Count != 0)
            {
                GameDatas.shuaiMaiDatas.Clear();
                GameDatas.SaveShuaiMaiDatas();
                GameManager.gameManagerInsta.mainUIPanel.RefreshShuaiMaiButton();
            }
        }
    }

    public static void DoGetWeiXinZiJin()
    {
        // The bonus counts into liBaoZiJinShouRu here and also into zongShouRu through
        // DoZiJinBianHua, so it appears in both totals.
        GameDatas.dianPuYingYeJiLuData.liBaoZiJinShouRu += GameDatas.WeiXinAddZiJin;
        GameDatas.SaveDianPuYingYeJiLu();
        DoZiJinBianHua(GameDatas.WeiXinAddZiJin);
        // Dictionary.Add throws if WeiXinZiJin is already present, so this expects the bonus not to
        // have been granted yet.
        GameDatas.suiJiShiJianAddKeLiuLiangs.Add(enSuiJiShiJianType.WeiXinZiJin, GameDatas.WeiXinAddKeLiuLiang);
        GameDatas.SaveSuiJiShiJianAddKeLiuLiang();

        GameManager.gameManagerInsta.mainUIPanel.RefreshWeiXinZiJinButton();
        // Before opening, the schedule is rebuilt so the traffic bonus just added to
        // suiJiShiJianAddKeLiuLiangs, which GetJiChuKeLiuLiang sums, already applies today. Once
        // the shop is open the bonus first counts in the next schedule.
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
        {
            InitNewDayGuKe();
        }
    }

    /// <summary>
    /// 获取每个菜品点餐数量
    /// </summary>
    /// <returns></returns>
    public static int GetMeiCaiPinDianCanShu()
    {
        int kaiFangCaiPinCount = 0;
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                kaiFangCaiPinCount++;
            }
        }

        int maxDianCanCaiPinCount = (int)(GetMaxDianCanShuLiang() * 1.3f);
        if (maxDianCanCaiPinCount > kaiFangCaiPinCount)
        {
            maxDianCanCaiPinCount = kaiFangCaiPinCount;
        }
        int guKeCount = 0;
        foreach (var item in GameDatas.newGuKeTimes)
        {
            guKeCount += item.Value;
        }
        // jinRiJieDaiGuKeShu grows in DoNewGuKe as guests arrive, so this counts only guests still
        // to come today.
        guKeCount -= GameDatas.jinRiJieDaiGuKeShu;
        return (int)System.Math.Ceiling((double)guKeCount * maxDianCanCaiPinCount / kaiFangCaiPinCount);
    }

    /// <summary>
    /// Minutes a queued guest waits before leaving: the base plus the PaiDuiShiJianShangXian bonus
    /// of each unlocked dish, then times 1.3 under the PaiDui ad boost and truncated; 30 becomes
    /// 39.
    /// </summary>
    public static int GetPaiDuiShiJianShangXian()
    {
        int paiDuiShiJian = GameDatas.BasePaiDuiShiJianShangXian;
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                if (item.Value.zengYiType == enZengYiType.PaiDuiShiJianShangXian)
                {
                    paiDuiShiJian += item.Value.zengYiValue;
                }
            }
        }
        if (GameDatas.adZengYis.ContainsKey(enAdZengYi.PaiDui))
        {
            paiDuiShiJian = (int)(paiDuiShiJian * 1.3f);
        }
        return paiDuiShiJian;
    }

    /// <summary>
    /// 排队人数上限
    /// </summary>
    /// <returns></returns>
    public static int GetPaiDuiRenShuShangXian()
    {
        int paiDuiRenShuShangXian = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuPaiDuiRenShuShangXian;

        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                if (item.Value.zengYiType == enZengYiType.PaiDuiRenShuShangXian)
                {
                    paiDuiRenShuShangXian += item.Value.zengYiValue;
                }
            }
        }

        // Integer division counts only full groups of added tables: 7 extra tables with a divisor
        // of 3 add 2 places.
        paiDuiRenShuShangXian += (GameDatas.zhuoZis.Count - GameDatas.InitZhuoZiShuLiang) / GameDatas.KuoJianZhuoZiPaiDuiRenShuShangXian;

        if (GameDatas.adZengYis.ContainsKey(enAdZengYi.PaiDui))
        {
            paiDuiRenShuShangXian = (int)(paiDuiRenShuShangXian * 1.3f);
        }

        return paiDuiRenShuShangXian;
    }

    /// <summary>
    /// 客人点菜
    /// </summary>
    /// <param name="dianCanCaiPinList"></param>
    /// <returns></returns>
    public static string DoDianCan(List<int> dianCanCaiPinList)
    {
        List<int> kaiFangCaiPins = new List<int>();
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                kaiFangCaiPins.Add(item.Key);
            }
        }
        //点菜最大量随机浮动0%-20%
        int maxDianCanCaiPinCount = (int)(GetMaxDianCanShuLiang() * CommonDefine.RandomInt(80, 100) / 100f);
        // The loop compares against the list's own count, so entries already in the passed list
        // count toward the target.
        while (dianCanCaiPinList.Count < maxDianCanCaiPinCount)
        {
            if (kaiFangCaiPins.Count == 0)
            {
                break;
            }
            int index = CommonDefine.RandomInt(0, kaiFangCaiPins.Count - 1);
            // One picked dish with zero stock makes the guest leave: the list is emptied, renQi
            // drops and nothing is consumed or recorded.
            if(GameDatas.caiPinDatas[kaiFangCaiPins[index]].GetCaiPinKuCun() == 0)
            {
                dianCanCaiPinList.Clear();
                GameDatas.roleJiaMiData.renQi -= GetJianShaoRenQi();
                if (GameDatas.roleJiaMiData.renQi < 0)
                {
                    GameDatas.roleJiaMiData.renQi = 0;
                }
                GameDatas.SaveRenQi();
                GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
                return GameDatas.caiPinDatas[kaiFangCaiPins[index]].caiPinName + "都没，不吃了(人气-" + GetJianShaoRenQi() + ")";
            }
            dianCanCaiPinList.Add(kaiFangCaiPins[index]);
            kaiFangCaiPins.RemoveAt(index);
        }

        string result = string.Empty;
        // Empty here when no dish is unlocked or when the scaled target truncated to 0; for
        // example a maximum of 1 with a roll below 100 gives 0.
        if (dianCanCaiPinList.Count == 0)
        {
            GameDatas.roleJiaMiData.renQi -= GetJianShaoRenQi();
            if (GameDatas.roleJiaMiData.renQi < 0)
            {
                GameDatas.roleJiaMiData.renQi = 0;
            }
            GameDatas.SaveRenQi();
            GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
            result = "一个菜都没有，开啥火锅店？(人气-" + GetJianShaoRenQi() + ")";
        }
        else
        {
            foreach (var item in dianCanCaiPinList)
            {
                // ShiYongShiCai is the left operand, so stock is consumed for every ordered dish
                // whatever the event check decides. When it returns true, GuoQiShiCai is raised at
                // most once per game day.
                if (GameDatas.shiCaiKuCuns[GameDatas.caiPinDatas[item].shiCaiId].ShiYongShiCai(GameDatas.caiPinDatas[item].needShuLiang) && !GameDatas.suiJiShiJianList.Contains(enSuiJiShiJianType.GuoQiShiCai))
                {
                    if (!GameDatas.lastSuiJiShiJianDateTimes.ContainsKey(enSuiJiShiJianType.GuoQiShiCai) || GameDatas.lastSuiJiShiJianDateTimes[enSuiJiShiJianType.GuoQiShiCai] != GameDatas.GetCurrentDateDay())
                    {
                        GameDatas.suiJiShiJianList.Add(enSuiJiShiJianType.GuoQiShiCai);
                        GameDatas.SaveSuiJiShiJian();
                        GameManager.gameManagerInsta.mainUIPanel.RefreshSuiJiShiJian();
                        GameDatas.lastSuiJiShiJianDateTimes.Remove(enSuiJiShiJianType.GuoQiShiCai);
                        GameDatas.lastSuiJiShiJianDateTimes.Add(enSuiJiShiJianType.GuoQiShiCai, GameDatas.GetCurrentDateDay());
                        GameDatas.SaveLastSuiJiShiJianDateTime();
                    }
                }
                // Sales are kept per game day, keyed by GetGameDateTimeString of the current day;
                // DoOneDayOver later deletes the older days.
                if (!GameDatas.riCaiPinXiaoLiangs.ContainsKey(GetGameDateTimeString(GameDatas.GetCurrentDateDay())))
                {
                    GameDatas.riCaiPinXiaoLiangs.Add(GetGameDateTimeString(GameDatas.GetCurrentDateDay()), new Dictionary<int, int>());
                }
                if (GameDatas.riCaiPinXiaoLiangs[GetGameDateTimeString(GameDatas.GetCurrentDateDay())].ContainsKey(item))
                {
                    GameDatas.riCaiPinXiaoLiangs[GetGameDateTimeString(GameDatas.GetCurrentDateDay())][item]++;
                }
                else
                {
                    GameDatas.riCaiPinXiaoLiangs[GetGameDateTimeString(GameDatas.GetCurrentDateDay())].Add(item, 1);
                }
                // zongXiaoLiang counts all sales; gaiJinXiaoLiang counts sales since the last
                // successful upgrade, which resets it to 0.
                GameDatas.caiPinDatas[item].zongXiaoLiang++;
                GameDatas.caiPinDatas[item].gaiJinXiaoLiang++;
            }
            GameDatas.SaveRiCaiPinXiaoLiangs();
            GameDatas.SaveCaiPinWanJiaDatas();
            GameManager.gameManagerInsta.caiGouJiHuaPanel.RefreshCaiPinKuCun();
            GameManager.gameManagerInsta.caiPinPanel.RefreshCaiPinKuCun();
            GameManager.gameManagerInsta.kuCunPanel.RefreshShiCaiKuCun();
            GameDatas.SaveKuCunShiCais();
            // A shorter list than the target gets a complaint; otherwise the line names the first
            // dish ordered.
            if (dianCanCaiPinList.Count < maxDianCanCaiPinCount)
            {
                result = "老板，你们店的菜品有点少啊，将就着吃吧！";
            }
            else
            {
                result = "来一份" + GameDatas.caiPinDatas[dianCanCaiPinList[0]].caiPinName + "...";
            }
        }
        return result;
    }

    /// <summary>
    /// 获取今日点餐总数
    /// </summary>
    /// <returns></returns>
    public static int GetJinRiZongDianCanShu()
    {
        string gameDateTimeString = GetGameDateTimeString(GameDatas.GetCurrentDateDay());
        if (GameDatas.riCaiPinXiaoLiangs.ContainsKey(gameDateTimeString))
        {
            var riCaiPinXiaoLiang = GameDatas.riCaiPinXiaoLiangs[gameDateTimeString];
            int sum = 0;

            foreach (var key in riCaiPinXiaoLiang)
            {
                sum += key.Value;
            }
            return sum;
        }
        return 0;
    }

    /// <summary>
    /// 最大点餐数量
    /// </summary>
    /// <returns></returns>
    public static int GetMaxDianCanShuLiang()
    {
        int result = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].maxDianCanShuLiang;
        int maxDianCanShuLiangShangXian = 0;
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                maxDianCanShuLiangShangXian++;
            }
        }
        if (result > maxDianCanShuLiangShangXian)
        {
            result = maxDianCanShuLiangShangXian;
        }

        return result;
    }

    /// <summary>
    /// Preparation time for an order. Each dish goes to the cook with the smallest
    /// GetCurrentChuCaiShiJian; on a tie the cook met first keeps it, since the test is strictly
    /// less. Dishes are taken as cooked in parallel, so the result is the slowest dish: 3.0, 4.5
    /// and 2.0 give 4.5.
    /// </summary>
    public static double GetChuCaiShiJian(PreZhuoZiItem zhuoZiItem, List<int> caiPinList)
    {
        double shiJian = 0;
        foreach (var item in caiPinList)
        {
            // Starting at double.MaxValue means a cook is chosen only with a time below it; with
            // no cooks, or none able to cook the dish, chuShi stays null.
            double caiPinTime = double.MaxValue;
            ChuShi chuShi = null;
            foreach (var cs in GameDatas.chuShis)
            {
                double tempTime = cs.GetCurrentChuCaiShiJian(item);
                if (tempTime < caiPinTime)
                {
                    caiPinTime = tempTime;
                    chuShi = cs;
                }
            }
            if (chuShi == null)
            {
                GameDatas.roleJiaMiData.renQi -= GetJianShaoRenQi();
                if (GameDatas.roleJiaMiData.renQi < 0)
                {
                    GameDatas.roleJiaMiData.renQi = 0;
                }
                GameDatas.SaveRenQi();
                GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
                zhuoZiItem.ShowDuiHuanKuang(GameDatas.caiPinDatas[item].GetJiBieName() + "都做不出了，不吃了（人气-" + GetJianShaoRenQi() + "）");
                // double.MaxValue tells the caller the order failed; renQi has already dropped and
                // the guest's message is on the table item.
                return double.MaxValue;
            }

            if (caiPinTime > shiJian)
            {
                shiJian = caiPinTime;
            }

            // DoChuCai runs before the next dish is priced, so any change it makes to this cook is
            // seen by the next comparison.
            chuShi.DoChuCai();
        }
        GameDatas.SaveChuShiDatas();
        int addJingYan = 1;
        XuanChuanData xuanChuanData = GameDatas.xuanChuanDatas[enXuanChuanType.WangHongHeZuo];
        // While the WangHongHeZuo promotion is active, each order has a chance to double the cook
        // experience.
        if (xuanChuanData.IsXuanChuanShengXiao() && CommonDefine.RandomHit(GameDatas.WangHongHeZuoShuangBeiChuShiJingYanGaiLvs[xuanChuanData.lastXuanChuanJiBie]))
        {
            addJingYan = 2;
        }
        // Experience to share out grows by one per dish, or two per dish on a double: 3 dishes
        // give 3 or 6.
        GameDatas.roleJiaMiData.keFenPeiChuShiJingYan += caiPinList.Count * addJingYan;
        GameDatas.SaveYuanGongJingYan();

        GameManager.gameManagerInsta.chuShiPanel.RefreshChuShiDatas();
        return shiJian;
    }

    /// <summary>
    /// Picks the waiter with the smallest GetCurrentDianCanShiJian, with the first one winning
    /// ties, and charges that waiter one order through DoDianCan. With no waiters, or none below
    /// double.MaxValue, it returns double.MaxValue and nobody is charged.
    /// </summary>
    public static double GetDianCanShiJian()
    {
        double dianCanTime = double.MaxValue;
        FuWuYuan fuWuYuan = null;
        foreach (var fwy in GameDatas.fuWuYuans)
        {
            double tempDianCanTime = fwy.GetCurrentDianCanShiJian();
            if (tempDianCanTime < dianCanTime)
            {
                dianCanTime = tempDianCanTime;
                fuWuYuan = fwy;
            }
        }
        if (fuWuYuan == null)
        {
            return double.MaxValue;
        }
        fuWuYuan.DoDianCan();
        GameManager.gameManagerInsta.fuWuYuanPanel.RefreshFuWuYuanDatas();
        return dianCanTime;
    }

    /// <summary>
    /// 食客用餐时间
    /// </summary>
    /// <param name="dianCanShuLiang"></param>
    /// <returns></returns>
    public static double GetYongCanShiJian(int dianCanShuLiang)
    {
        double yongCanShiJian = GameDatas.YongCanJiChuYongShi + (dianCanShuLiang - 6) * CommonDefine.RandomInt(5, 10);
        if (yongCanShiJian < GameDatas.YongCanJiChuYongShi)
        {
            yongCanShiJian = GameDatas.YongCanJiChuYongShi;
        }
        // Efficiency acts as a percentage: 100 leaves the time unchanged, 125 scales it by 0.8.
        yongCanShiJian = yongCanShiJian * (100f / GetYongCanXiaoLv());
        return yongCanShiJian;
    }

    /// <summary>
    /// 食客服务员用餐效率
    /// </summary>
    /// <returns></returns>
    public static int GetYongCanXiaoLv()
    {
        double yongCanXiaoLv = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuYongCanXiaoLv;
        int chenXiIndex = 0;
        if (GameDatas.keJis.ContainsKey(enKeJiType.YongCan))
        {
            chenXiIndex = GameDatas.keJis[enKeJiType.YongCan];
        }
        // Index 0 means no YongCan tech, so keJiDatas is only read for a non-zero index.
        if (chenXiIndex != 0)
        {
            yongCanXiaoLv += GameDatas.keJiDatas[chenXiIndex].jiHuoZengJiaXiaoLv[enKeJiType.YongCan];
        }
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                if (item.Value.zengYiType == enZengYiType.YongCanXiaoLv)
                {
                    yongCanXiaoLv += item.Value.zengYiValue;
                }
            }
        }
        if (GameDatas.adZengYis.ContainsKey(enAdZengYi.AddYongCanXiaoLv))
        {
            yongCanXiaoLv *= 2;
        }
        return (int)yongCanXiaoLv;
    }

    /// <summary>
    /// Same selection as GetDianCanShiJian, using cleaning times and DoQingJie.
    /// </summary>
    public static double GetQingJieShiJian()
    {
        double qingJieTime = double.MaxValue;
        FuWuYuan fuWuYuan = null;
        foreach (var fwy in GameDatas.fuWuYuans)
        {
            double tempQingJieTime = fwy.GetCurrentQingJieShiJian();
            if (tempQingJieTime < qingJieTime)
            {
                qingJieTime = tempQingJieTime;
                fuWuYuan = fwy;
            }
        }
        if (fuWuYuan == null)
        {
            return double.MaxValue;
        }
        fuWuYuan.DoQingJie();
        GameManager.gameManagerInsta.fuWuYuanPanel.RefreshFuWuYuanDatas();
        return qingJieTime;
    }

    /// <summary>
    /// Auto-checkout time for a table. Tables with an id below GuDingZiDongJieZhangTimeZhuoZi
    /// always use ZiDongJieZhangTime. For other tables the time shrinks by 5 percent for each table
    /// added beyond InitZhuoZiShuLiang, down to MinZiDongJieZhangTime.
    /// </summary>
    public static double GetZiDongJieZhangShiJian(int zhuoZiShuLiang,int zhuoZiId)
    {
        if (zhuoZiId < GameDatas.GuDingZiDongJieZhangTimeZhuoZi)
        {
            return GameDatas.ZiDongJieZhangTime;
        }
        int cha = zhuoZiShuLiang - GameDatas.InitZhuoZiShuLiang;
        if (cha == 0)
        {
            return GameDatas.ZiDongJieZhangTime;
        }
        // Example: ZiDongJieZhangTime 10 and 4 added tables give 10 * 0.95^4, about 8.15; the zero
        // case above returns the same value as 0.95^0 would.
        double time = GameDatas.ZiDongJieZhangTime * System.Math.Pow(0.95f, cha);
        if (time < GameDatas.MinZiDongJieZhangTime)
        {
            time = GameDatas.MinZiDongJieZhangTime;
        }
        return time;
    }

    /// <summary>
    /// Year, month and day joined by hyphens, without zero padding. It is the day key of
    /// riCaiPinXiaoLiangs, so every reader and writer of that dictionary must build keys with this
    /// method.
    /// </summary>
    public static string GetGameDateTimeString(System.DateTime dateTime)
    {
        return dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day;
    }

    /// <summary>
    /// Days of shelf life left for a stock batch whose purchase date is stored as a string.
    /// DateTime.Parse throws on text it cannot read. Only whole days count: baoZhiQi 5 with 3 days
    /// since purchase gives 2, and 0 or less means expired.
    /// </summary>
    public static int GetKuCunShiCaiShengYuBaoZhiQi(int shiCaiId, string caiGouRiQi)
    {
        var caiGouRiQiDateTime = System.DateTime.Parse(caiGouRiQi);
        int baoZhiQiHuaFei = (GameDatas.GetCurrentDateDay() - caiGouRiQiDateTime).Days; //保质期已消耗(天)
        return GameDatas.shiCaiDatas[shiCaiId].baoZhiQi - baoZhiQiHuaFei;
    }
    
    /// <summary>
    /// 处理排队顾客入座
    /// </summary>
    /// <param name="zhuoZiItem"></param>
    public static void DoPaiDuiRuZuo(PreZhuoZiItem zhuoZiItem)
    {
        if(GameDatas.paiDuiList.Count == 0)
        {
            return;
        }
        zhuoZiItem.DoGuKeRuZuo();
        GameDatas.paiDuiList.RemoveAt(0);
        GameDatas.SavePaiDuiDatas();
        GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
    }

    /// <summary>
    /// 检查是否可以打烊返回
    /// 0可以，1客人未处理完，2还有随机时间未处理
    /// </summary>
    /// <returns></returns>
    public static int DoChekDaYang()
    {
        foreach (var item in GameManager.gameManagerInsta.mainUIPanel.zhuoZiItemList)
        {
            if (item.zhuoZi.zhuoZiStatus != enZhuoZiStatus.Null)
            {
                return 1;
            }
        }
        if (GameDatas.suiJiShiJianList.Count != 0)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("处理完所有事件才可进入下一天。\r\n\r\n※程序员：事件按钮位于游戏主界面右上角，就在暂停按钮下边，哎，我真是操碎了心…","确  定", null, true);
            return 2;
        }
        GameDatas.huoGuoDianStatus = enHuoGuoDianStatus.DaiZhiFuFeiYong;
        GameDatas.SaveHuoGuoDianStatus();
        GameManager.gameManagerInsta.mainUIPanel.RefreshGameTimeText();

        GameManager.gameManagerInsta.daYangPanel.ShowPanel(true);
        return 0;
    }

    //检查过期食材
    private static void DoCheckGuoQiShiCai()
    {
        Dictionary<int, List<string>> guoQiShiCais = new Dictionary<int, List<string>>();
        foreach (var kuCunItem in GameDatas.shiCaiKuCuns)
        {
            foreach (var shiCaiItem in kuCunItem.Value.shiCaiDatas)
            {
                // shiCaiDatas is keyed by purchase date string, with the amount as value, so each
                // key is a separate batch.
                int shengYu = GetKuCunShiCaiShengYuBaoZhiQi(kuCunItem.Key, shiCaiItem.Key);
                if (shengYu <= 0)
                {
                    if (guoQiShiCais.ContainsKey(kuCunItem.Key))
                    {
                        guoQiShiCais[kuCunItem.Key].Add(shiCaiItem.Key);
                    }
                    else
                    {
                        guoQiShiCais.Add(kuCunItem.Key, new List<string>() { shiCaiItem.Key });
                    }
                }
            }
        }

        if (guoQiShiCais.Count > 0)
        {
            string showTextStr = string.Empty;
            foreach (var item in guoQiShiCais)
            {
                if (showTextStr != string.Empty)
                {
                    showTextStr += "、";
                }
                int zongLiang = 0;
                foreach (var item2 in item.Value)
                {
                    zongLiang += GameDatas.shiCaiKuCuns[item.Key].shiCaiDatas[item2];
                }
                // Amounts are shown divided by 1000 with a KG label: a total of 2500 is listed as
                // 2.5.
                showTextStr += GameDatas.shiCaiDatas[item.Key].shiCaiName + "x" + CommonDefine.NumberToString(zongLiang / 1000f) + "KG";
            }
            showTextStr = "以下库存食材已过保质期：\r\n" + showTextStr + "\r\n是否做丢弃处理？";

            GameManager.gameManagerInsta.selectPanel.ShowPanel(showTextStr, "丢  弃", "保  留", (index) =>
            {
                // The second button, index 1, keeps the stock; any other index discards.
                if (index == 1)
                {
                    GameManager.gameManagerInsta.ShowPromptText("你保留了已过期的库存食材。", false);
                    return;
                }
                foreach (var item in guoQiShiCais)
                {
                    foreach (var item2 in item.Value)
                    {
                        GameDatas.shiCaiKuCuns[item.Key].shiCaiDatas.Remove(item2);
                        // An ingredient with no batches left is removed from shiCaiKuCuns
                        // altogether rather than left with an empty inner dictionary.
                        if(GameDatas.shiCaiKuCuns[item.Key].shiCaiDatas.Count == 0)
                        {
                            GameDatas.shiCaiKuCuns.Remove(item.Key);
                        }
                    }
                }
                GameManager.gameManagerInsta.ShowPromptText("过期库存食材处理成功！", false);
                GameDatas.SaveKuCunShiCais();
            }, true);
        }
    }

    public static void DoGetNewChuShi()
    {
        ChuShi newChuShi = new ChuShi();
        newChuShi.chuShiName = "厨师";
        newChuShi.yiChuCaiCiShu = 0;
        // The number from this RandomHit overload lowers the base speed in steps of 0.1; 2 gives
        // 3.3.
        newChuShi.baseChuCaiSuDu = 3.5f - CommonDefine.RandomHit(GameDatas.xinChuShiChuCaiSuDuGaiLvs.ToArray()) * 0.1f;
        GameDatas.chuShis.Add(newChuShi);
        GameDatas.SaveChuShiDatas();
    }
    
    public static void DoGetNewFuWuYuan()
    {
        FuWuYuan newFuWuYuan = new FuWuYuan();
        newFuWuYuan.fuWuYuanName = "服务员";
        newFuWuYuan.gongZuoCiShu = 0;
        // Both base speeds take their own draw, each in steps of 0.5 from 12.5; a draw of 2 gives
        // 11.5.
        newFuWuYuan.baseDianCanSuDu = 12.5f - CommonDefine.RandomHit(GameDatas.xinChuShiChuCaiSuDuGaiLvs.ToArray()) * 0.5f;
        newFuWuYuan.baseQingJieSuDu = 12.5f - CommonDefine.RandomHit(GameDatas.xinChuShiChuCaiSuDuGaiLvs.ToArray()) * 0.5f;
        GameDatas.fuWuYuans.Add(newFuWuYuan);
        GameDatas.SaveFuWuYuanDatas();
    }

    /// <summary>
    /// 获取店铺面积
    /// </summary>
    /// <returns></returns>
    public static int GetDianPuMianJi()
    {
        int result = 0;
        foreach (var item in GameDatas.fangChanDatas)
        {
            if (item.Value.fangChanZhuangTai != enFangChanZhuangTai.NULL)
            {
                result += GameDatas.KuoZuMianJi;
            }
        }
        return result;
    }

    /// <summary>
    /// 添加桌子需要资金
    /// </summary>
    /// <returns></returns>
    public static int GetAddZhuoZiNeedZiJin()
    {
        // Counts tables added beyond the initial ones, so the first extra table costs
        // kuoJianZhuoZiHuaFei[0], the second [1], and so on.
        int zhuoZiShuLiang = GameDatas.zhuoZis.Count - GameDatas.InitZhuoZiShuLiang;
        return GameDatas.kuoJianZhuoZiHuaFei[zhuoZiShuLiang];
    }

    /// <summary>
    /// 扩租房屋还需要多少资金
    /// </summary>
    /// <returns></returns>
    public static double GetZhuangXiuNeedZiJin()
    {
        // Area divided by the unit is the number of non-NULL properties, which is used as the key
        // of the next property to fit out, so properties are expected to be taken in key order
        // from 0. When every property is taken the cost is double.MaxValue.
        int zhuangXiuFangWuIndex = GetDianPuMianJi() / GameDatas.KuoZuMianJi;
        if (zhuangXiuFangWuIndex >= GameDatas.fangChanDatas.Count)
        {
            return double.MaxValue;
        }
        return GameDatas.fangChanDatas[zhuangXiuFangWuIndex].zhuangXiuHuaFei;
    }

    /// <summary>
    /// Sums riZuJin over properties in state ZuYong only.
    /// </summary>
    public static double GetRiZuJin()
    {
        double riZuJin = 0;
        foreach (var item in GameDatas.fangChanDatas)
        {
            if (item.Value.fangChanZhuangTai == enFangChanZhuangTai.ZuYong)
            {
                riZuJin += item.Value.riZuJin;
            }
        }
        return riZuJin;
    }

    /// <summary>
    /// 获取日维护费用
    /// </summary>
    /// <param name="zhuoZiShuLiang"></param>
    /// <returns></returns>
    public static double GetRiWeiFuFeiYong(int zhuoZiShuLiang)
    {
        int cha = zhuoZiShuLiang - GameDatas.InitZhuoZiShuLiang;
        double result = 0;
        while (cha > 0)
        {
            double tempFuFei = GameDatas.kuoJianZhuoZiHuaFei[cha - 1];
            result += 20 + tempFuFei * GameDatas.WeiFuFeiYongBiLi;
            cha--;
        }
        return result;
    }
    
    /// <summary>
    /// 菜单展示的菜品列表
    /// </summary>
    /// <returns></returns>
    public static List<CaiPin> SortShowCaiPinList()
    {
        List<CaiPin> resultList = new List<CaiPin>();
        foreach (var item in GameDatas.caiPinDatas)
        {
            resultList.Add(item.Value);
        }

        //拼装显示的菜品列表
        resultList.Sort((cp1, cp2) =>
        {
            if (cp1.isJieSuo != cp2.isJieSuo)
            {
                return cp1.isJieSuo ? -1 : 1;
            }

            if (cp1.jieSuoJinE != cp2.jieSuoJinE)
            {
                return cp1.jieSuoJinE - cp2.jieSuoJinE;
            }

            if (cp1.jieSuoRenQi != cp2.jieSuoRenQi)
            {
                return cp1.jieSuoRenQi - cp2.jieSuoRenQi;
            }

            return cp1.caiPinId - cp2.caiPinId;
        });


        return resultList;
    }
    
    public static void DoCaiPinJieSuo(CaiPin caiPin)
    {
        List<CaiPin> showCaiPinList = SortShowCaiPinList();
        // Searched by reference, so caiPin must be the same object held in caiPinDatas.
        int index = showCaiPinList.FindIndex((cp) =>
        {
            return cp == caiPin;
        });
        // Unlocked dishes sort first, so the dish before a locked one is unlocked only when this
        // is the first locked dish: only that dish can be unlocked.
        if (index != 0 && !showCaiPinList[index - 1].isJieSuo)
        {
            GameManager.gameManagerInsta.ShowPromptText("需要先解锁" + showCaiPinList[index - 1].caiPinName, true);
            return;
        }

        if (GameDatas.roleJiaMiData.renQi < caiPin.jieSuoRenQi)
        {
            GameManager.gameManagerInsta.ShowPromptText("店铺人气不足，无法解锁", true);
            return;
        }
        
        // When money is short the player is offered a loan for the shortfall, and payment happens
        // only if the loan is accepted.
        if (GameDatas.roleJiaMiData.ziJin < caiPin.jieSuoJinE)
        {
            GameManager.gameManagerInsta.ShowDaiKuanSelect(caiPin.jieSuoJinE - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
            {
                if (isDaiKuan)
                {
                    //支付费用
                    DoZhiFuCaiPinJieSuoFeiYong(caiPin);
                }
            });
        }
        else
        {
            //支付费用
            DoZhiFuCaiPinJieSuoFeiYong(caiPin);
        }
    }

    private static void DoZhiFuCaiPinJieSuoFeiYong(CaiPin caiPin)
    {
        // Money is deducted through DoZiJinBianHua, so the unlock price also counts into
        // zongZhiChu.
        DoZiJinBianHua(0 - caiPin.jieSuoJinE);
        caiPin.isJieSuo = true;
        GameDatas.SaveCaiPinWanJiaDatas();

        if(caiPin.zengYiType == enZengYiType.PaiDuiRenShuShangXian)
        {
            // A dish with a queue-capacity bonus changes GetPaiDuiRenShuShangXian, so the queue
            // text is refreshed.
            GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
        }
        // InitNewDayGuKe adds RiKeLiuLiang bonuses, so before opening the schedule is rebuilt to
        // include the new dish. Once open the bonus first counts in the next day's schedule.
        if(caiPin.zengYiType == enZengYiType.RiKeLiuLiang && GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
        {
            InitNewDayGuKe();
        }

        GameManager.gameManagerInsta.caiPinPanel.RefreshCaiPin();
        GameManager.gameManagerInsta.RefreshKeYongFlg();
        GameManager.gameManagerInsta.ShowPromptText("菜品解锁成功", false);
    }

    /// <summary>
    /// An upgrade needs at least one cook whose GetChuShiXingJi is at least caiPinJiBie + 1: a
    /// level 2 dish needs a cook of 3 or more. Then the same pay-or-loan choice as unlocking
    /// applies.
    /// </summary>
    public static void DoCaiPinGaiJin(CaiPin caiPin)
    {
        bool hasXingChuShi = false;
        foreach(var item in GameDatas.chuShis)
        {
            if(item.GetChuShiXingJi() >= caiPin.caiPinJiBie + 1)
            {
                hasXingChuShi = true;
                break;
            }
        }
        if(!hasXingChuShi)
        {
            GameManager.gameManagerInsta.ShowPromptText("需要至少一名不低于"+ (caiPin.caiPinJiBie + 1) + "星的厨师", true);
            return;
        }

        int needZiJin = caiPin.GetGaiJinHuaFei();
        if (GameDatas.roleJiaMiData.ziJin < needZiJin)
        {
            GameManager.gameManagerInsta.ShowDaiKuanSelect(needZiJin - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
            {
                if (isDaiKuan)
                {
                    //支付费用
                    DoZhiFuCaiPinGaiJinFeiYong(caiPin);
                }
            });
        }
        else
        {
            //支付费用
            DoZhiFuCaiPinGaiJinFeiYong(caiPin);
        }
    }

    private static void DoZhiFuCaiPinGaiJinFeiYong(CaiPin caiPin)
    {
        // The price is read again here because this runs later when a loan has to be accepted
        // first.
        int needZiJin = caiPin.GetGaiJinHuaFei();
        DoZiJinBianHua(0 - needZiJin);
        // The price is paid whether or not the upgrade succeeds. Success raises caiPinJiBie and
        // resets lianXuGaiJinShiBaiCiShu and gaiJinXiaoLiang; failure only adds one to
        // lianXuGaiJinShiBaiCiShu.
        if (CommonDefine.RandomHit(caiPin.GetGaiJinChengGongLv()))
        {
            caiPin.caiPinJiBie++;
            caiPin.lianXuGaiJinShiBaiCiShu = 0;
            caiPin.gaiJinXiaoLiang = 0;
            GameManager.gameManagerInsta.ShowPromptText("菜品改良成功，售价提升", false);
        }
        else
        {
            caiPin.lianXuGaiJinShiBaiCiShu++;
            GameManager.gameManagerInsta.ShowPromptText("菜品改良失败，改良成功率提升", true);
        }
        GameManager.gameManagerInsta.RefreshKeYongFlg();
        GameManager.gameManagerInsta.caiPinPanel.RefreshCaiPin();
        GameDatas.SaveCaiPinWanJiaDatas();
    }

    /// <summary>
    /// 获取减少的人气值
    /// </summary>
    /// <returns></returns>
    public static int GetJianShaoRenQi()
    {
        if (GameDatas.roleJiaMiData.renQi <= 500)
        {
            return 1;
        }
        else if (GameDatas.roleJiaMiData.renQi <= 2000)
        {
            return 3;
        }
        else if (GameDatas.roleJiaMiData.renQi <= 5000)
        {
            return 5;
        }
        else if (GameDatas.roleJiaMiData.renQi <= 10000)
        {
            return 8;
        }
        else if (GameDatas.roleJiaMiData.renQi <= 50000)
        {
            return 10;
        }
        else if (GameDatas.roleJiaMiData.renQi <= 100000)
        {
            return 15;
        }
        return 20;
    }

    //处理资金变化，外加统计
    public static void DoZiJinBianHua(double changeZiJin)
    {
        // Income is rounded up, 12.3 becomes 13. A cost is recorded as the negated ceiling, so
        // -12.3 becomes 12; a change of 0 adds 0 to zongZhiChu.
        if (changeZiJin > 0)
        {
            GameDatas.dianPuYingYeJiLuData.zongShouRu += (long)System.Math.Ceiling(changeZiJin);
        }
        else
        {
            GameDatas.dianPuYingYeJiLuData.zongZhiChu += 0 - (long)System.Math.Ceiling(changeZiJin);
        }
        GameDatas.SaveDianPuYingYeJiLu();
        // The balance itself gets the exact, unrounded change.
        GameDatas.roleJiaMiData.ziJin += changeZiJin;
        GameDatas.SaveZiJin();
        GameManager.gameManagerInsta.mainUIPanel.RefreshZiJin();
    }
    
    /// <summary>
    /// Finishes a pending build once whole days since addButtonStatusStartShiJian reach that build
    /// type's duration in addButtonZhuangTaiChiXuShiJians.
    /// </summary>
    private static void CheckAddButtonStatus()
    {
        if (GameDatas.addButtonStatus != enAddButtonStatus.NULL)
        {
            if ((GameDatas.GetCurrentDateDay() - GameDatas.addButtonStatusStartShiJian).Days >= GameDatas.addButtonZhuangTaiChiXuShiJians[GameDatas.addButtonStatus])
            {
                DoAddButtonStatusOver();
            }
        }
    }

    /// <summary>
    /// Applies the pending build and clears it. AddZhuoZi creates a table, saves it, adds its UI
    /// item and seats the front of the queue there at once. KuoZuMianJi marks the next property as
    /// ZuYong. The status then returns to NULL with start time DateTime.MinValue.
    /// </summary>
    public static void DoAddButtonStatusOver()
    {
        if (GameDatas.addButtonStatus == enAddButtonStatus.AddZhuoZi)
        {
            // The new id equals the table count, so ids run from 0 without gaps as long as tables
            // are only added this way.
            ZhuoZi zhuoZi = new ZhuoZi(GameDatas.zhuoZis.Count);
            GameDatas.zhuoZis.Add(zhuoZi.zhuoZiId, zhuoZi);
            List<int> saveZhuoZiIds = new List<int>();
            saveZhuoZiIds.Add(zhuoZi.zhuoZiId);
            GameDatas.SaveZhuoZiDatas(saveZhuoZiIds);
            DoPaiDuiRuZuo(GameManager.gameManagerInsta.mainUIPanel.AddZhuoZi(zhuoZi));
            GameManager.gameManagerInsta.mainUIPanel.RefreshShangZuoLv();
        }
        else if (GameDatas.addButtonStatus == enAddButtonStatus.KuoZuMianJi)
        {
            // Uses the same next-property rule as GetZhuangXiuNeedZiJin: non-NULL count as the
            // key.
            int zhuangXiuFangWuIndex = GetDianPuMianJi() / GameDatas.KuoZuMianJi;
            GameDatas.fangChanDatas[zhuangXiuFangWuIndex].fangChanZhuangTai = enFangChanZhuangTai.ZuYong;
            GameDatas.SaveFangChanDatas();
        }

        GameDatas.addButtonStatus = enAddButtonStatus.NULL;
        GameDatas.addButtonStatusStartShiJian = System.DateTime.MinValue;
        GameDatas.SaveAddButtonStatus();

        GameManager.gameManagerInsta.mainUIPanel.RefreshMianJi();
        GameManager.gameManagerInsta.mainUIPanel.RefreshAddButton();
        GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
    }
    
    /// <summary>
    /// Drops ad boosts whose whole days since their start date reach the duration for that boost.
    /// Keys are collected first because removing from a Dictionary during its foreach throws. The
    /// queue text is refreshed every time, since the PaiDui boost changes queue limits.
    /// </summary>
    private static void CheckAdStatus()
    {
        List<enAdZengYi> removeTypes = new List<enAdZengYi>();
        foreach (var item in GameDatas.adZengYis)
        {
            if ((GameDatas.GetCurrentDateDay() - item.Value).Days >= GameDatas.AdZengYiStatusChiXuShiJians[item.Key])
            {
                removeTypes.Add(item.Key);
            }
        }
        if (removeTypes.Count != 0)
        {
            foreach (var key in removeTypes)
            {
                GameDatas.adZengYis.Remove(key);
            }
            GameDatas.SaveAdZengYi();
        }

        GameManager.gameManagerInsta.mainUIPanel.RefreshAdZengYiText();
        GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
    }

    /// <summary>
    /// 获取7天利润
    /// </summary>
    /// <returns></returns>
    public static double GetDianPuZhouLiRun()
    {
        double result = 0;
        for (int i = GameDatas.riLiRuns.Count - 1; i >= 0; i--)
        {
            if (GameDatas.riLiRuns.Count - i > 7)
            {
                break;
            }
            result += GameDatas.riLiRuns[i];
        }
        if(result<0)
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// 代款上限
    /// </summary>
    /// <returns></returns>
    public static double GetDaiKuanShangXian()
    {
        return 10000 * System.Math.Pow(2, GameDatas.dianPuDengJi - 1) + GetDianPuZhouLiRun() * 0.5f;
    }

    /// <summary>
    /// 获取待款剩余本金
    /// </summary>
    /// <returns></returns>
    public static double GetShengYuDaiKuanBenJin()
    {
        double result = 0;
        foreach (var item in GameDatas.daiKuanDatas)
        {
            int shengYuTianShu = GameDatas.DaiKuanQiXian;
            if (GameDatas.GetCurrentDateDay() >= item.Key)
            {
                shengYuTianShu -= (GameDatas.GetCurrentDateDay() - item.Key).Days;
            }
            result += item.Value / GameDatas.DaiKuanQiXian * shengYuTianShu;
        }
        return result;
    }

    /// <summary>
    /// Removes loans whose term has fully passed; keys are collected first so the dictionary is not
    /// changed while it is being iterated.
    /// </summary>
    private static void UpdateDaiKuan()
    {
        List<System.DateTime> removeDateTime = new List<System.DateTime>();
        foreach (var item in GameDatas.daiKuanDatas)
        {
            if ((GameDatas.GetCurrentDateDay() - item.Key).Days >= GameDatas.DaiKuanQiXian)
            {
                removeDateTime.Add(item.Key);
            }
        }
        if (removeDateTime.Count != 0)
        {
            foreach (var item in removeDateTime)
            {
                GameDatas.daiKuanDatas.Remove(item);
            }
            GameDatas.SaveDaiKuanDatas();
        }
    }

    /// <summary>
    /// Chain slots come only from properties in state ZiYou, each adding its
    /// gouMaiHouAddLianSuoDian.
    /// </summary>
    public static int GetMaxLianSuoJiaMengDian()
    {
        int lianSuoDian = 0;
        foreach (var item in GameDatas.fangChanDatas)
        {
            if (item.Value.fangChanZhuangTai == enFangChanZhuangTai.ZiYou)
            {
                lianSuoDian += item.Value.gouMaiHouAddLianSuoDian;
            }
        }
        return lianSuoDian;
    }

    /// <summary>
    /// Maps a flat chain index to a property by walking properties in dictionary order and
    /// subtracting each one's slot count. With 2 and 3 slots, indices 0 to 1 map to the first
    /// property, 2 to 4 to the second, and 5 returns null. Property state is not checked here.
    /// </summary>
    public static FangChanData GetLianSuoToFangChan(int lianSuoId)
    {
        foreach (var item in GameDatas.fangChanDatas)
        {
            if (lianSuoId <= item.Value.gouMaiHouAddLianSuoDian - 1)
            {
                return item.Value;
            }
            lianSuoId -= item.Value.gouMaiHouAddLianSuoDian;
        }
        return null;
    }

    private static void DoCheckLianSuoJiaMeng()
    {
        // Runs on the new day's date, so rewards become claimable at the start of each game
        // Monday.
        if (GameDatas.GetCurrentDateDay().DayOfWeek != System.DayOfWeek.Monday)
        {
            return;
        }
        foreach (var item in GameDatas.lianSuoJiaMengDatas)
        {
            item.Value.isKeLingQu = true;
        }
        GameDatas.SaveLianSuoJiaMengDatas();

        GameManager.gameManagerInsta.RefreshKeYongFlg();
    }

    /// <summary>
    /// Returns null at the top level, since levels run from 1 to dianPuDengJiDatas.Count. Otherwise
    /// it checks the next level's requirements and adds one entry per non-zero requirement, with
    /// fixed keys 0 to 4 for unlocked dishes, upgraded dishes, tables, chain shops and average
    /// profit. A level with no requirements gives an empty dictionary, which DoDianPuShengJi
    /// accepts as met.
    /// </summary>
    public static Dictionary<int, bool> CheckShengJiTiaoJians()
    {
        if (GameDatas.dianPuDengJi == GameDatas.dianPuDengJiDatas.Count)
        {
            return null;
        }
        Dictionary<int, bool> canUseBtnIndex = new Dictionary<int, bool>();
        var shengJiTiaoJian = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi + 1];
        if (shengJiTiaoJian.needJieSuoCaiPinShuLiang != 0)
        {
            int kaiFangCaiPinLiang = 0;
            foreach (var item in GameDatas.caiPinDatas)
            {
                if (item.Value.isJieSuo)
                {
                    kaiFangCaiPinLiang += 1;
                }
            }
            canUseBtnIndex.Add(0, kaiFangCaiPinLiang >= shengJiTiaoJian.needJieSuoCaiPinShuLiang);
        }
        // needMaxCaiPinDengJi is the dish level to reach and maxCaiPinDengJiShuLiang is how many
        // unlocked dishes must reach it.
        if (shengJiTiaoJian.needMaxCaiPinDengJi != 0)
        {
            int maxCaiPinDengJiShuLiang = 0;
            foreach (var item in GameDatas.caiPinDatas)
            {
                if (item.Value.isJieSuo)
                {
                    if (item.Value.caiPinJiBie >= shengJiTiaoJian.needMaxCaiPinDengJi)
                    {
                        maxCaiPinDengJiShuLiang += 1;
                    }
                }
            }
            canUseBtnIndex.Add(1, maxCaiPinDengJiShuLiang >= shengJiTiaoJian.maxCaiPinDengJiShuLiang);
        }
        if(shengJiTiaoJian.dianPuZhuoZiShuLiang != 0)
        {
            canUseBtnIndex.Add(2, GameDatas.zhuoZis.Count >= shengJiTiaoJian.dianPuZhuoZiShuLiang);
        }
        if (shengJiTiaoJian.lianSuoDianShuLiang != 0)
        {
            canUseBtnIndex.Add(3, GameDatas.lianSuoJiaMengDatas.Count >= shengJiTiaoJian.lianSuoDianShuLiang);
        }
        if (shengJiTiaoJian.riJunLiRun != 0)
        {
            canUseBtnIndex.Add(4, GetRiJunCunLiRun() >= shengJiTiaoJian.riJunLiRun);
        }
        return canUseBtnIndex;
    }

    /// <summary>
    /// 日均净利润
    /// </summary>
    /// <returns></returns>
    public static double GetRiJunCunLiRun()
    {
        double riJunCunLiRun = 0;
        if (GameDatas.riLiRuns.Count != 0)
        {
            double sumRiLiRuns = 0;
            foreach (var item in GameDatas.riLiRuns)
            {
                sumRiLiRuns += item;
            }
            riJunCunLiRun = sumRiLiRuns / GameDatas.riLiRuns.Count;
        }
        return riJunCunLiRun;
    }

    /// <summary>
    /// Drops shop buffs whose whole days since their start date reach the duration in
    /// dianPuBuffDatas, collecting keys before removal as in CheckAdStatus.
    /// </summary>
    private static void DoDianPuBuffCheck()
    {
        List<enDianPuBuff> removes = new List<enDianPuBuff>();
        foreach(var item in GameDatas.dianPuBuffs)
        {
            int chiXuShiJian = GameDatas.dianPuBuffDatas[item.Key];
            if((GameDatas.GetCurrentDateDay() - item.Value).Days >= chiXuShiJian)
            {
                removes.Add(item.Key);
            }
        }
        foreach(var item in removes)
        {
            GameDatas.dianPuBuffs.Remove(item);
        }
        if (removes.Count != 0)
        {
            GameDatas.SaveDianPuBuff();
        }
    }

    /// <summary>
    /// Raises the level by one when every returned requirement holds, then announces it, records a
    /// snapshot and uploads it. At most one level is gained per call.
    /// </summary>
    private static void DoDianPuShengJi()
    {
        Dictionary<int, bool> shengJiTiaoJians = CheckShengJiTiaoJians();
        if (shengJiTiaoJians == null)
        {
            return;
        }
        foreach (var item in shengJiTiaoJians)
        {
            if (!item.Value)
            {
                return;
            }
        }

        GameDatas.dianPuDengJi++;
        GameDatas.SaveDianPuDengJi();
        GameManager.gameManagerInsta.selectPanel.ShowPanel("恭喜晋升【Lv" + GameDatas.dianPuDengJi + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].dengJiString + "】，店铺各项基本数据得到提升！", "确  定",(index)=> {
            // Runs when the announcement is closed, and only on reaching level 2.
            if(GameDatas.dianPuDengJi == 2)
            {
                DialogController.ShowPingLun("YOUR_APP_ID");
            }
        }, false);
        GameManager.gameManagerInsta.mainUIPanel.RefreshDianPuDengJi();
        GameManager.gameManagerInsta.mainUIPanel.RefreshSuoFlg();

        //添加店铺晋升记录
        DianPuShengJiJiLuData dianPu = new DianPuShengJiJiLuData();
        dianPu.dianPuDengJi = GameDatas.dianPuDengJi;
        dianPu.jingShengShiJian = GameDatas.GetCurrentDateDay();
        // Money is truncated to a whole number for the record.
        dianPu.currentDianPuZiJin = (long)GameDatas.roleJiaMiData.ziJin;
        dianPu.currentDianPuRenQi = GameDatas.roleJiaMiData.renQi;
        dianPu.isUpload = false;
        dianPu.dianPuYingYeJiLuData.CopyJiLuData(GameDatas.dianPuYingYeJiLuData);
        // Keyed by the new level, so Dictionary.Add throws if a record for this level already
        // exists; each level is recorded once.
        GameDatas.dianPuShengJiJiLuDatas.Add(GameDatas.dianPuDengJi, dianPu);
        GameDatas.SaveDianPuShengJiJiLu();
        WebManager.UploadPaiHangData(dianPu);
    }

    /// <summary>
    /// Index 0 accumulates today's total time for jxkh and index 1 keeps the largest single value.
    /// DoOneDayOver resets both to 0 for every kind, so the lists must exist before this is called.
    /// </summary>
    public static void DoJiXiaoKaoHe(enJiXiaoKaoHe jxkh,double shiJian)
    {
        GameDatas.jiXiaoDatas[jxkh][0] += shiJian;
        if (shiJian > GameDatas.jiXiaoDatas[jxkh][1])
        {
            GameDatas.jiXiaoDatas[jxkh][1] = shiJian;
        }
        GameDatas.SaveJiXiaoKaoHeDatas();
    }

    /// <summary>
    /// Grows with the logarithm of renQi: 0 gives 0, 15000 gives log2(6) - log2(3) = 1, times 0.1
    /// is 0.1, and 45000 gives 0.2.
    /// </summary>
    public static double GetRenQiXuanChuanXiaoGuo(int renQi)
    {
        return (System.Math.Log(3 + renQi / 5000f, 2) - System.Math.Log(3, 2)) * 0.1f;
    }
    /// <summary>
    /// End-of-day processing after closing: moves the date to the next day, sets status DaiYingYe,
    /// trims old sales data, resets daily counters and runs the daily checks. It ends by building
    /// the new arrival schedule.
    /// </summary>
    public static void DoOneDayOver()
    {
        // Based on GetCurrentDateDay(), so the time the clock stopped at does not carry into the
        // new day; DoKaiShiYingYe sets the opening hour later.
        GameDatas.currentDateTime = GameDatas.GetCurrentDateDay().AddDays(1);
        GameDatas.SaveGameDateTime();
        GameDatas.huoGuoDianStatus = enHuoGuoDianStatus.DaiYingYe;
        GameDatas.SaveHuoGuoDianStatus();
        GameManager.gameManagerInsta.mainUIPanel.RefreshGameTimeText();
        
        // Starts two days before the new date and deletes backwards until a day is missing,
        // keeping the day just finished and the new day. Only a gap-free run of older days is
        // removed.
        var dateTime = GameDatas.currentDateTime.AddDays(-2);
        while (true)
        {
            string gameDateTimeString = GetGameDateTimeString(dateTime);
            if (!GameDatas.riCaiPinXiaoLiangs.ContainsKey(gameDateTimeString))
            {
                break;
            }
            GameDatas.riCaiPinXiaoLiangs.Remove(gameDateTimeString);
            dateTime = dateTime.AddDays(-1);
        }
        GameDatas.SaveRiCaiPinXiaoLiangs();

        GameDatas.jinRiCaiGouZhiChu = 0;
        GameDatas.jinRiJieDaiGuKeShu = 0;
        GameDatas.jinRiYongCanGuKeShu = 0;
        GameDatas.SaveJinRiYingYeShuJu();

        GameDatas.jiXiaoDatas.Clear();
        // Fresh [total, maximum] pair for every enJiXiaoKaoHe value, which DoJiXiaoKaoHe indexes
        // directly.
        foreach (var item in System.Enum.GetValues(typeof(enJiXiaoKaoHe)))
        {
            GameDatas.jiXiaoDatas.Add((enJiXiaoKaoHe)item, new List<double>() { 0, 0 });
        }
        GameDatas.SaveJiXiaoKaoHeDatas();

        foreach (var item in GameDatas.chuShis)
        {
            item.jinRiChuCai = 0;
        }
        GameDatas.SaveChuShiDatas();


        // These checks run before InitNewDayGuKe so that expired buffs and a level change already
        // shape the new day's traffic. CheckAddButtonStatus runs before DoDianPuShengJi, so a
        // table finished today counts toward the table requirement.
        DoCheckGuoQiShiCai();
        CheckAdStatus();
        CheckAddButtonStatus();
        UpdateDaiKuan();
        DoCheckLianSuoJiaMeng();
        DoDianPuBuffCheck();
        DoDianPuShengJi();
        // Once the top level is reached, KaiFaZheZiJin is no longer raised.
        if (GameDatas.dianPuDengJi != GameDatas.dianPuDengJiDatas.Count)
        {
            // Compared against the new day's weekday, so the event is queued at the start of that
            // day; DoChekDaYang then requires it to be handled before the day can close.
            if (GameDatas.GetCurrentDateDay().DayOfWeek == GameDatas.KaiFaZheZiJinShiJian)
            {
                GameDatas.suiJiShiJianList.Add(enSuiJiShiJianType.KaiFaZheZiJin);
                GameDatas.SaveSuiJiShiJian();
                GameManager.gameManagerInsta.mainUIPanel.RefreshSuiJiShiJian();
            }
        }
        // Rebuilt last, after level, buffs and dish data have settled for the new day.
        InitNewDayGuKe();
        GameManager.gameManagerInsta.caiGouJiHuaPanel.ShowPanel();
        GameManager.gameManagerInsta.ShowPromptText("支付成功，你可以开始新的一天营业了", false);
        GameManager.gameManagerInsta.RefreshKeYongFlg();
        GameManager.gameManagerInsta.mainUIPanel.RefreshAddButton();
        GameManager.gameManagerInsta.mainUIPanel.RefreshWeiXinZiJinButton();
    }
}
