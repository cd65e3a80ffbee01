/*
 * Shows the day's trading panel: customer counts per hour from 11:00, the total for the day, and a
 * breakdown of where that traffic comes from. ShowPanel rebuilds everything from GameDatas each
 * time it opens and then shows exactly one of three controls, chosen by the shop status. The open
 * and close handlers move that status forward: waiting to open, then open, then closing. Each step
 * is saved and then handed to RoleController. The two help buttons open selectPanel dialogs that
 * explain base traffic and the days left on the traffic-reduction buff.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 营业界面
/// </summary>
public class YingYePanel : BaseErJiPanel
{
    /// <summary>
    /// 顾客流量说明文本
    /// </summary>
    public List<Text> guKeTextList = new List<Text>();

    /// <summary>
    /// 客流量分析文本
    /// </summary>
    public List<Text> keLiuLiangFenXiTextList = new List<Text>();

    /// <summary>
    /// 今日客流量文本
    /// </summary>
    public Text jinRiKeLiuLiangText;

    /// <summary>
    /// 开始营业Go
    /// </summary>
    public GameObject kaiShiYingYeGo;

    /// <summary>
    /// 打烊Go
    /// </summary>
    public GameObject daYangGo;

    /// <summary>
    /// 已打烊Go
    /// </summary>
    public GameObject yiDangYangGo;

    /// <summary>
    /// 打烊可用标识
    /// </summary>
    public GameObject daYangKeYongFlg;

    /// <summary>
    /// 已打烊文本
    /// </summary>
    public Text yiDaYangText;

    /// <summary>
    /// 客流量降低按钮GO
    /// </summary>
    public GameObject keLiuLiangJiangDiButtonGo;

    /// <summary>
    /// 数值颜色值字符串
    /// </summary>
    private string shuZhiColorString = "<color=#984252>";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        // Hide all three status controls first, so that the status check at the end turns exactly
        // one of them back on.
        kaiShiYingYeGo.SetActive(false);
        daYangGo.SetActive(false);
        yiDangYangGo.SetActive(false);

        //顾客时间区分
        int zongKeLiuLiang = 0;
        // Entry i covers the hour starting at 11+i. Keys in newGuKeTimes are compared as minutes
        // of the day. For i = 0 the range is 660–719, so a key of 690 adds its value to the
        // "11-12点" line.
        for (int i = 0; i < guKeTextList.Count; i++)
        {
            int shiJianShuLiang = 0;
            int shiJianOffset = i + 11;
            foreach (var keyValue in GameDatas.newGuKeTimes)
            {
                if (keyValue.Key >= (shiJianOffset * 60) && (keyValue.Key <= (shiJianOffset * 60 + 59)))
                {
                    shiJianShuLiang += keyValue.Value;
                }
            }
            guKeTextList[i].text = (shiJianOffset + "-" + (shiJianOffset + 1) + "点： " + shuZhiColorString + CommonDefine.NumberToString(shiJianShuLiang) + "</color>");
            zongKeLiuLiang += shiJianShuLiang;
        }
        // The total is shown before any buff adjustment, so the player sees the traffic actually
        // received.
        jinRiKeLiuLiangText.text = "今日客流量总计：" + CommonDefine.NumberToString(zongKeLiuLiang);

        //店铺buff转换
        if (GameDatas.dianPuBuffs.ContainsKey(enDianPuBuff.KeLiuLiangQuXiao) && GameDatas.dianPuBuffs[enDianPuBuff.KeLiuLiangQuXiao] <= GameDatas.GetCurrentDateDay())
        {
            // The reduction buff is active when its start date is today or earlier. Its help text
            // calls it a 50% cut, so doubling gives back the full total before the cut, and the
            // breakdown below is measured against that full total.
            zongKeLiuLiang *= 2;//客流量抵消量与总客流量相同
        }


        //菜品增益
        int caiPinZengYiZonge = 0;
        // Only unlocked dishes whose bonus type is daily traffic count toward the dish bonus.
        foreach (CaiPin caiPin in GameDatas.caiPinDatas.Values)
        {
            if (caiPin.isJieSuo && caiPin.zengYiType == enZengYiType.RiKeLiuLiang)
            {
                caiPinZengYiZonge += caiPin.zengYiValue;
            }
        }

        //宣传效果
        int xuanChuanXiaoGuo = 0;
        // Sums every promotion at its last-used level. The same calls are repeated per type in the
        // breakdown lines, so the parts shown there add up to this figure.
        foreach (XuanChuanData xuanChuanData in GameDatas.xuanChuanDatas.Values)
        {
            xuanChuanXiaoGuo += xuanChuanData.GetXuanChuanXiaoGuo(xuanChuanData.lastXuanChuanJiBie, true);
        }


        //基础客流量
        double jiaRiBeiLv = RoleController.GetJiaRiGuKeBeiLv();
        int jiChuKeLiuLiang = 0;
        int jiaRiZengYi = 0;
        // With a holiday multiplier of exactly 1, base traffic is whatever is left after the
        // bonuses. For example, total 500, dish 50 and promotion 30 gives base 420. With any other
        // multiplier, base comes from RoleController and the holiday bonus takes the remainder:
        // with base 300 it is 500 − 300 − 50 − 30 = 120.
        if (jiaRiBeiLv == 1)
        {
            jiChuKeLiuLiang = zongKeLiuLiang - caiPinZengYiZonge - xuanChuanXiaoGuo;
        }
        else
        {
            jiChuKeLiuLiang = RoleController.GetJiChuKeLiuLiang();
            jiaRiZengYi = zongKeLiuLiang - jiChuKeLiuLiang - caiPinZengYiZonge - xuanChuanXiaoGuo;
        }


        //客流量分析
        int keLiuLiangIndex = 0;
        // keLiuLiangFenXiTextList needs at least nine entries, filled in this fixed order.
        // xuanChuanDatas must hold an entry for each of the six promotion types read below.
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("基础流量") + shuZhiColorString + " +" + jiChuKeLiuLiang + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("菜品增益") + shuZhiColorString + " +" + caiPinZengYiZonge + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("派发传单") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.PaiFaChuanDan].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.PaiFaChuanDan].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("扫楼宣传") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.SaoLou].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.SaoLou].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("视频广告") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.ShiPinGuangGao].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.ShiPinGuangGao].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("地铁广告") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.DiTeGuangGao].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.DiTeGuangGao].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("网红合作") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.WangHongHeZuo].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.WangHongHeZuo].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("影视植入") + shuZhiColorString + " +" + GameDatas.xuanChuanDatas[enXuanChuanType.YingShiZhiRu].GetXuanChuanXiaoGuo(GameDatas.xuanChuanDatas[enXuanChuanType.YingShiZhiRu].lastXuanChuanJiBie, true) + "</color>");
        keLiuLiangFenXiTextList[keLiuLiangIndex++].text = (("假日增益") + shuZhiColorString + " +" + jiaRiZengYi + "</color>");

        // Open shop → show the close control. Waiting to open → show the open control. Any other
        // status → show the closed notice with the reason the day cannot end yet.
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.YingYe)
        {
            daYangGo.SetActive(true);
        }
        else
        {
            if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
            {
                kaiShiYingYeGo.SetActive(true);
            }
            else
            {
                yiDangYangGo.SetActive(true);
                yiDaYangText.text = "已打烊，不再接待新顾客，";
                // Code 1 from DoChekDaYang means diners are still eating and code 2 means events
                // are unhandled. Any other code leaves the notice with only its first sentence.
                int daYangDengDaiType = RoleController.DoChekDaYang();
                if (daYangDengDaiType == 1)
                {
                    yiDaYangText.text += "需要等待所有顾客就餐完毕才可进入下一天。";
                }
                else if (daYangDengDaiType == 2)
                {
                    yiDaYangText.text += "需要处理完所有事件才可进入下一天。";
                }
            }
        }

        // Uses the same active-buff test as the doubling above, so the reduction button appears
        // exactly when the breakdown was doubled.
        if (GameDatas.dianPuBuffs.ContainsKey(enDianPuBuff.KeLiuLiangQuXiao) && GameDatas.dianPuBuffs[enDianPuBuff.KeLiuLiangQuXiao] <= GameDatas.GetCurrentDateDay())
        {
            keLiuLiangJiangDiButtonGo.SetActive(true);
        }
        else
        {
            keLiuLiangJiangDiButtonGo.SetActive(false);
        }
    }

    /// <summary>
    /// 开始营业按钮Click
    /// </summary>
    public void OnYingYeShiJianClick(int shiJian)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Opening needs at least one cook, one waiter and some ingredient stock. Each missing one
        // shows its own prompt and stops the open.
        if (GameDatas.chuShis.Count == 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("一个厨师都没有，顾客来了吃空气啊？", true);
            return;
        }
        if (GameDatas.fuWuYuans.Count == 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("一个服务员都没有，顾客自己服务啊？", true);
            return;
        }
        if (GameDatas.shiCaiKuCuns.Count == 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("一点食材都没有，顾客来了吃空气啊？", true);
            return;
        }

        // The status is set and saved before DoKaiShiYingYe runs with the chosen opening time.
        gameObject.SetActive(false);
        GameDatas.huoGuoDianStatus = enHuoGuoDianStatus.YingYe;
        GameDatas.SaveHuoGuoDianStatus();
        RoleController.DoKaiShiYingYe(shiJian);
        GameManager.gameManagerInsta.ShowPromptText("开始营业", false);
    }

    /// <summary>
    /// 打烊按钮Click
    /// </summary>
    public void OnDaYangClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // While the tutorial is on the close step, closing happens straight away with no
        // confirmation dialog.
        if (GameDatas.currentZhiDao == enZhiDao.DianJiDaYang)
        {
            DoDaYang();
        }
        else
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确认立即打烊？", "取  消", "确  定", (index) =>
            {
                // Index 0 is the first button, "取消", so choosing it closes the dialog with no
                // effect.
                if (index == 0)
                {
                    return;
                }
                DoDaYang();
            }, true);
        }
    }

    /// <summary>
    /// 执行打烊
    /// </summary>
    public void DoDaYang()
    {
        // Only an open shop can be closed. Repeat calls, or calls in any other status, do nothing.
        if (GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.YingYe)
        {
            return;
        }
        gameObject.SetActive(false);
        // Moves to DaiDaYang and saves it. Then it empties the queue and shuaiMaiDatas, saving
        // each and refreshing its main-UI display, before DoChekDaYang checks whether the day can
        // end.
        GameDatas.huoGuoDianStatus = enHuoGuoDianStatus.DaiDaYang;
        GameDatas.SaveHuoGuoDianStatus();
        GameManager.gameManagerInsta.mainUIPanel.RefreshGameTimeText();
        GameDatas.paiDuiList.Clear();
        GameDatas.SavePaiDuiDatas();
        GameManager.gameManagerInsta.mainUIPanel.RefreshPaiDuiText();
        GameDatas.shuaiMaiDatas.Clear();
        GameDatas.SaveShuaiMaiDatas();
        GameManager.gameManagerInsta.mainUIPanel.RefreshShuaiMaiButton();
        RoleController.DoChekDaYang();
    }

    /// <summary>
    /// 问号按钮Click
    /// </summary>
    public void OnJiChuKeLiuLiangWenHaoClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        //基础客流量说明
        int guoDiChuShiHui = 0;
        // The pot-base part of base traffic is the sum of every pot base's level. The event part
        // is the sum of all values in suiJiShiJianAddKeLiuLiangs.
        foreach (GuoDiData guoDiData in GameDatas.guoDiDatas.Values)
        {
            guoDiChuShiHui += guoDiData.guoDiDengJi;
        }
        int suiJiShiJian = 0;
        foreach (int val in GameDatas.suiJiShiJianAddKeLiuLiangs.Values)
        {
            suiJiShiJian += val;
        }
        string shuoMin = "店铺等级基础客流量+" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuKeLiuLiang + "\r\n\r\n" +
            "锅底研发基础客流量+" + CommonDefine.NumberToString(guoDiChuShiHui) + "\r\n\r\n" +
            "其它事件基础客流量+" + CommonDefine.NumberToString(suiJiShiJian) + "\r\n\r\n" +
            "假日增益客流量与基础客流量相关";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(shuoMin, "确  定", null, true);
    }

    /// <summary>
    /// 客流量降低按钮Click
    /// </summary>
    public void OnKeLiuLiangJiangDiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Reads the buff start date directly. This handler is only reached through the button that
        // ShowPanel shows when the buff key exists.
        System.DateTime tempTime = GameDatas.dianPuBuffs[enDianPuBuff.KeLiuLiangQuXiao];
        // Days left counts today and the last day. With a start on day 10 and a 3-day duration,
        // the last day is 12, so on day 11 it gives (12 − 11) + 1 = 2.
        int syTianShu = (tempTime.AddDays(GameDatas.dianPuBuffDatas[enDianPuBuff.KeLiuLiangQuXiao] - 1) - GameDatas.GetCurrentDateDay()).Days + 1;
        GameManager.gameManagerInsta.selectPanel.ShowPanel("当前店铺客流量降低50%，剩余" + syTianShu + "天", "确  定", null, true);
    }
}
