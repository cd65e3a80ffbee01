/*
 * Publicity panel: lists each kind with its unlock popularity, cost, effect and cooldown, and buys
 * a campaign of a kind at a level after a confirmation, offering a loan when funds are short.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class XuanChuanPanel : BaseErJiPanel
{
    public Text xuanChuanText;

    public override void ShowPanel()
    {
        base.ShowPanel();
        RefreshPanel();
    }

    /// <summary>
    /// Each line starts with the kind's enum value, the same number the buttons pass as
    /// xuanChuanType to OnXuanChuanButtonClick.
    /// </summary>
    public void RefreshPanel()
    {
        string text = string.Empty;
        foreach (XuanChuanData data in GameDatas.xuanChuanDatas.Values)
        {
            text += (int)data.xuanChuanType + "、" + CommonDefine.GetEnumDescription(data.xuanChuanType) + "：";
            if (GameDatas.roleJiaMiData.renQi < data.jieSuoRenQi)
            {
                text += "人气达到" + CommonDefine.NumberToString(data.jieSuoRenQi) + "解锁";
            }
            else
            {
                // Cost and effect are shown for level 0, and the effect is computed without the
                // running check so it is shown even when no campaign is on; with huaFei 100 the
                // cost reads 100 here, while level 2 would cost 900.
                text += "花费" + CommonDefine.NumberToString(data.GetXuanChuanFeiYong(0)) + "元起，持续" + data.chiXuShiJian + "天，日客流量+" + data.GetXuanChuanXiaoGuo(0, false) + "起";
                // Running is checked before cooldown, so a kind whose cooldown is still counting
                // shows 宣传中 while its campaign lasts and the day count only afterwards.
                if (data.IsXuanChuanShengXiao())
                {
                    text += "（宣传中）";
                }
                else if (data.GetShengYuJianGeShiJian() > 0)
                {
                    text += "（" + data.GetShengYuJianGeShiJian() + "天后可用）";
                }
            }
            text += "\r\n";
        }
        xuanChuanText.text = text;
    }

    /// <summary>
    /// 宣传按钮：xuanChuanType is the enXuanChuanType value, jiBie the level from 0.
    /// </summary>
    public void OnXuanChuanButtonClick(int xuanChuanType, int jiBie)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        XuanChuanData data = GameDatas.xuanChuanDatas[(enXuanChuanType)xuanChuanType];
        if (GameDatas.roleJiaMiData.renQi < data.jieSuoRenQi)
        {
            GameManager.gameManagerInsta.ShowPromptText("店铺人气不足，无法解锁", true);
            return;
        }
        // Valid levels run from 0 to sumXuanChuanJiBie minus 1.
        if (jiBie < 0 || jiBie >= data.sumXuanChuanJiBie)
        {
            GameManager.gameManagerInsta.ShowPromptText("没有该宣传级别", true);
            return;
        }
        if (data.GetShengYuJianGeShiJian() > 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("该宣传" + data.GetShengYuJianGeShiJian() + "天后才可再次进行", true);
            return;
        }
        string name = CommonDefine.GetEnumDescription(data.xuanChuanType);
        // Only kinds listed in xuanChuanJiBieStrings get a level name, and jiBie indexes that
        // kind's list.
        if (GameDatas.xuanChuanJiBieStrings.ContainsKey(data.xuanChuanType))
        {
            name += "（" + GameDatas.xuanChuanJiBieStrings[data.xuanChuanType][jiBie] + "）";
        }
        // The price is fixed here and captured by the callbacks, so the confirmation and loan
        // paths charge this amount.
        double feiYong = data.GetXuanChuanFeiYong(jiBie);
        // Button 0 is cancel and button 1 confirm; true lets a background click close the dialog
        // with no answer, which runs nothing.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("花费" + CommonDefine.NumberToString(feiYong) + "元进行" + name + "，持续" + data.chiXuShiJian + "天，每天新增顾客" + data.GetXuanChuanXiaoGuo(jiBie, false) + "人，是否确认？", "取  消", "确  定", (index) =>
        {
            if (index == 0)
            {
                return;
            }
            // Funds are checked when the player confirms, not at the first click; with a 900 fee
            // and 600 in funds the loan offer is for 300.
            if (GameDatas.roleJiaMiData.ziJin < feiYong)
            {
                GameManager.gameManagerInsta.ShowDaiKuanSelect(feiYong - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                {
                    if (isDaiKuan)
                    {
                        // The campaign is bought only if the loan is taken; declining leaves
                        // nothing changed.
                        DoXuanChuan(data, jiBie, feiYong);
                    }
                });
                return;
            }
            DoXuanChuan(data, jiBie, feiYong);
        }, true);
    }

    void DoXuanChuan(XuanChuanData data, int jiBie, double feiYong)
    {
        RoleController.DoZiJinBianHua(-feiYong);
        // The current day starts both the running period and the cooldown, since
        // IsXuanChuanShengXiao and GetShengYuJianGeShiJian both count from this date.
        data.lastXuanChuanDateTime = GameDatas.GetCurrentDateDay();
        data.lastXuanChuanJiBie = jiBie;
        GameDatas.SaveXuanChuanData();
        // Before opening, the day's customers are drawn again so the campaign counts today.
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
        {
            RoleController.InitNewDayGuKe();
        }
        RefreshPanel();
        // Availability flags elsewhere depend on funds and cooldown, both of which this purchase
        // changes.
        GameManager.gameManagerInsta.RefreshKeYongFlg();
        GameManager.gameManagerInsta.ShowPromptText("宣传成功", false);
    }
}
