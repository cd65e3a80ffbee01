/*
 * Drives the main restaurant screen. ShowPanel fills every text field and rebuilds the table grid
 * and the random-event buttons from the static GameDatas state, and each Refresh method redraws
 * one part when that state changes elsewhere. The add button cycles between adding a table,
 * renting more area, and a countdown while either job runs. Paying starts the job through the
 * DoZhiFu methods, and watching a rewarded ad ends it early through RoleController. The other
 * handlers toggle secondary panels on GameManager, build explanatory prompts for the selection
 * dialog, activate ad-based boosts, pause or resume through Time.timeScale, and leave the save
 * slot by stopping the timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主面板
/// </summary>
public class MainUIPanel : MonoBehaviour
{
    /// <summary>
    /// Grid that parents every instantiated table item; its cellSize.y and spacing.y set the height
    /// in RefreshGridHeight.
    /// </summary>
    public GridLayoutGroup zhuoZiRoot;
    public GameObject preZhuoZiItemGo;

    /// <summary>
    /// Parent for the random-event buttons that RefreshSuiJiShiJian rebuilds from
    /// GameDatas.suiJiShiJianList.
    /// </summary>
    public Transform rightButtonGrid;
    public GameObject preSuiJiShiJianGo;

    public Text dianPuNameText;
    public Text dianPuMianJiText;
    public Text ziJinText;
    public Text dengJiText;
    public Text renQiText;
    public Text gameTimeText;
    public Text shangZuoLvText;
    public Text paiDuiText;
    /// <summary>
    /// This text's parent object is the queue speech bubble. Its active state is the only flag
    /// ShowPaiDuiDuiHuaKuang uses to decide whether a bubble is already on screen.
    /// </summary>
    public Text paiDuiDuiHuaKuangText;
    /// <summary>
    /// Background whose height is resized to the bubble text's preferred height plus 30.
    /// </summary>
    public RectTransform paiDuiDuiHuanBk;
    /// <summary>
    /// Moved to the last sibling on every RefreshAddButton call so it stays after the table items.
    /// </summary>
    public GameObject addButtonGo;
    public GameObject addZhuoZiButtonGo;
    public GameObject addMianJiButtonGo;
    /// <summary>
    /// Countdown panel shown in place of both add buttons while a table or area job is running;
    /// clicking it offers to finish the job by watching an ad.
    /// </summary>
    public GameObject chuLiZhuangTaiGo;
    public Text chuLiZhuangTaiText;
    public GameObject caiPinFlgGo;
    public Text adZengYiText;
    public GameObject zanTingButtonGo;
    public GameObject jiXuButtonGo;
    public GameObject guanLiKeYongFlgGo;
    public GameObject xuanChuanKeYongFlg;
    public GameObject yingYeKeYongFlg;
    public GameObject kaiFaZheZiJinButton;
    public GameObject shuaiMaiButton;
    public GameObject keJiSuoFlgGo;
    public GameObject guoDiSuoFlgGo;
    public GameObject shuaiMaiSuoFlgGo;
    public GameObject weiXinZiJinButtonGo;

    /// <summary>
    /// One entry per table item in the grid, in the order they were instantiated. ShowZhuoZi
    /// rebuilds it, AddZhuoZi appends to it and DoRemoveZhuoZi trims it.
    /// </summary>
    [HideInInspector]
    public List<PreZhuoZiItem> zhuoZiItemList = new List<PreZhuoZiItem>();

    /// <summary>
    /// Random-event items created by the last RefreshSuiJiShiJian call, kept so the next call can
    /// destroy them before rebuilding.
    /// </summary>
    private List<PreShiJianItem> suiJiShiJianItemList = new List<PreShiJianItem>();

    public Transform topTransfrom;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 显示面板
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);

        // Pause is made visible and resume hidden on every open, which matches a running clock.
        zanTingButtonGo.SetActive(true);
        jiXuButtonGo.SetActive(false);

        // Hides any leftover queue bubble, because ShowPaiDuiDuiHuaKuang ignores new text while
        // the bubble is active.
        paiDuiDuiHuaKuangText.transform.parent.gameObject.SetActive(false);

        dianPuNameText.text = GameDatas.dianPuName;

        // Reads dianPuDengJiDatas at the current level, so that table must hold an entry for
        // dianPuDengJi.
        RefreshDianPuDengJi();

        // Tables are rebuilt before the counters below, because RefreshShangZuoLv counts over
        // zhuoZiItemList.
        ShowZhuoZi();

        RefreshZiJin();
        RefreshRenQi();
        RefreshPaiDuiText();
        RefreshMianJi();
        RefreshAdZengYiText();
        RefreshShuaiMaiButton();
        RefreshGameTimeText();

        RefreshSuiJiShiJian();

        RefreshSuoFlg();

        RefreshWeiXinZiJinButton();
    }

    /// <summary>
    /// Each lock icon stays visible while the shop level is below the level that unlocks its
    /// feature; for example, level 2 with an unlock level of 3 keeps the lock shown.
    /// </summary>
    public void RefreshSuoFlg()
    {
        keJiSuoFlgGo.SetActive(GameDatas.dianPuDengJi < GameDatas.KaiFangKeJiDianPuDengJi);
        guoDiSuoFlgGo.SetActive(GameDatas.dianPuDengJi < GameDatas.KaiFangGuoDiDianPuDengJi);
        shuaiMaiSuoFlgGo.SetActive(GameDatas.dianPuDengJi < GameDatas.ShuaiMaiDianPuDengJi);
    }

    public void RefreshSuiJiShiJian()
    {
        // Unity defers Destroy to the end of the frame, but the list is cleared at once so the old
        // items are never reused.
        foreach (PreShiJianItem item in suiJiShiJianItemList)
        {
            Destroy(item.gameObject);
        }
        suiJiShiJianItemList.Clear();

        // One button is created per entry, in list order, so duplicate event types produce
        // duplicate buttons.
        foreach (enSuiJiShiJianType shiJianType in GameDatas.suiJiShiJianList)
        {
            GameObject go = Instantiate(preSuiJiShiJianGo, rightButtonGrid);
            PreShiJianItem item = go.GetComponent<PreShiJianItem>();
            item.shiJianType = shiJianType;
            suiJiShiJianItemList.Add(item);
        }
    }

    public void RefreshWeiXinZiJinButton()
    {
        // The button stays hidden for the first 3 in-game days. After that it shows only while
        // suiJiShiJianAddKeLiuLiangs has no WeiXinZiJin entry.
        if (GameDatas.GetCurrentDateDay() < GameDatas.StartDateTime.AddDays(3))
        {
            weiXinZiJinButtonGo.SetActive(false);
            return;
        }

        if (!GameDatas.suiJiShiJianAddKeLiuLiangs.ContainsKey(enSuiJiShiJianType.WeiXinZiJin))
        {
            weiXinZiJinButtonGo.SetActive(true);
        }
        else
        {
            weiXinZiJinButtonGo.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新店铺等级
    /// </summary>
    public void RefreshDianPuDengJi()
    {
        // Shows "Lv", the level number and that level's label; for example, level 2 gives "Lv2 "
        // followed by dianPuDengJiDatas[2].dengJiString.
        dengJiText.text = "Lv" + GameDatas.dianPuDengJi + " " + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].dengJiString;
    }

    /// <summary>
    /// 刷新排队人数
    /// </summary>
    public void RefreshPaiDuiText()
    {
        // Shows the current queue length over the cap from RoleController; for example, 4 waiting
        // with a cap of 6 shows "4/6".
        paiDuiText.text = GameDatas.paiDuiList.Count.ToString() + "/" + RoleController.GetPaiDuiRenShuShangXian();
    }

    /// <summary>
    /// 刷新上座率
    /// </summary>
    public void RefreshShangZuoLv()
    {
        // Counts tables whose status is anything other than Null, and shows that count over the
        // total.
        int kongZhuoZiShuLiang = 0;
        foreach (PreZhuoZiItem item in zhuoZiItemList)
        {
            if (item.zhuoZi.zhuoZiStatus == enZhuoZiStatus.Null)
            {
                continue;
            }
            kongZhuoZiShuLiang += 1;
        }

        // For example, 6 items with 2 of them at Null give "4/6"; with no tables the text is
        // "0/0".
        shangZuoLvText.text = kongZhuoZiShuLiang + "/" + zhuoZiItemList.Count;
    }

    /// <summary>
    /// 显示所有的餐桌
    /// </summary>
    private void ShowZhuoZi()
    {
        // Each table item has a dialog object two parents above its duiHuanKuangText, and that
        // object is destroyed alongside the item itself.
        foreach (PreZhuoZiItem item in zhuoZiItemList)
        {
            Destroy(item.duiHuanKuangText.transform.parent.parent.gameObject);
            Destroy(item.gameObject);
        }
        zhuoZiItemList.Clear();

        // Items follow the dictionary's enumeration order. Each AddZhuoZi call also refreshes the
        // add button, occupancy and grid height, so these refreshes run once per table.
        foreach (KeyValuePair<int, ZhuoZi> item in GameDatas.zhuoZis)
        {
            AddZhuoZi(item.Value);
        }
    }

    /// <summary>
    /// 添加一个餐桌
    /// </summary>
    /// <param name="zhuoZi"></param>
    public PreZhuoZiItem AddZhuoZi(ZhuoZi zhuoZi)
    {
        // The item is parented to the grid, bound to its ZhuoZi and tracked, then the dependent UI
        // is redrawn and the item is returned to the caller for further setup.
        GameObject go = Instantiate(preZhuoZiItemGo, zhuoZiRoot.transform);
        PreZhuoZiItem zhuoZiItem = go.GetComponent<PreZhuoZiItem>();
        zhuoZiItem.SetZhuoZi(zhuoZi);
        zhuoZiItemList.Add(zhuoZiItem);

        RefreshAddButton();

        RefreshShangZuoLv();

        RefreshGridHeight();

        return zhuoZiItem;
    }

    /// <summary>
    /// 移除餐桌
    /// </summary>
    /// <param name="minZhuoZiId"></param>
    public void DoRemoveZhuoZi(int minZhuoZiId)
    {
        // FindAll returns a separate list, so removing from zhuoZiItemList inside the loop does
        // not disturb the enumeration. Every table with an id at or above minZhuoZiId is removed;
        // for example, minZhuoZiId 4 drops ids 4, 5 and up.
        List<PreZhuoZiItem> removeItemList = zhuoZiItemList.FindAll(zhuoZiItem => zhuoZiItem.zhuoZi.zhuoZiId >= minZhuoZiId);
        foreach (PreZhuoZiItem item in removeItemList)
        {
            Destroy(item.gameObject);
            zhuoZiItemList.Remove(item);
        }

        RefreshShangZuoLv();

        RefreshAddButton();

        RefreshGridHeight();
    }

    /// <summary>
    /// 刷新餐桌界面大小
    /// </summary>
    private void RefreshGridHeight()
    {
        // One extra cell is reserved beyond the tables, and the count is rounded up to full rows
        // of three. For example, 5 tables give num 6 and lineCount (6 + 2) / 3 = 2, so the height
        // is 2 cells plus 1 spacing plus 100. With 0 tables, num is 1 and there is one row.
        int num = zhuoZiItemList.Count + 1;
        int colCount = 3;
        int lineCount = (num + colCount - 1) / colCount;
        float newWidth = lineCount * zhuoZiRoot.cellSize.y;
        // Spacing is counted only between rows, hence lineCount - 1.
        newWidth += (lineCount - 1) * zhuoZiRoot.spacing.y;
        // The value is applied on the vertical axis, with 100 added as extra room below the rows.
        zhuoZiRoot.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newWidth + 100f);
    }

    /// <summary>
    /// 刷新新增餐桌和面积按钮
    /// </summary>
    public void RefreshAddButton()
    {
        addButtonGo.transform.SetAsLastSibling();

        // All three are hidden first so that only the branch matching addButtonStatus turns one
        // on; a status that matches none of the branches leaves all three hidden.
        addZhuoZiButtonGo.SetActive(false);
        addMianJiButtonGo.SetActive(false);
        chuLiZhuangTaiGo.SetActive(false);

        if (GameDatas.addButtonStatus == enAddButtonStatus.NULL)
        {
            // The area button replaces the table button once the tables use up the whole area. For
            // example, 5 tables at 20 each occupy 100, so a total area of 100 or less shows the
            // rent option.
            if (GameDatas.zhuoZis.Count * GameDatas.ZhuoZiMianJi >= RoleController.GetDianPuMianJi())
            {
                addMianJiButtonGo.SetActive(true);
            }
            else
            {
                addZhuoZiButtonGo.SetActive(true);
            }
        }
        else if (GameDatas.addButtonStatus == enAddButtonStatus.AddZhuoZi)
        {
            chuLiZhuangTaiGo.SetActive(true);
            // Remaining days are the job length minus the whole days since the job started; for
            // example, a 3-day job begun 1 day ago shows 2.
            chuLiZhuangTaiText.text = "新餐桌安装中\r\n<剩余" + (GameDatas.addButtonZhuangTaiChiXuShiJians[GameDatas.addButtonStatus]
                - (GameDatas.GetCurrentDateDay() - GameDatas.addButtonStatusStartShiJian).Days)
                + "天>";
        }
        else if (GameDatas.addButtonStatus == enAddButtonStatus.KuoZuMianJi)
        {
            chuLiZhuangTaiGo.SetActive(true);
            chuLiZhuangTaiText.text = "新店面装修中\r\n<剩余" + (GameDatas.addButtonZhuangTaiChiXuShiJians[GameDatas.addButtonStatus] - (GameDatas.GetCurrentDateDay() - GameDatas.addButtonStatusStartShiJian).Days) + "天>";
        }
    }

    /// <summary>
    /// 刷新店铺面积
    /// </summary>
    public void RefreshMianJi()
    {
        dianPuMianJiText.text = "面积：" + CommonDefine.NumberToString(RoleController.GetDianPuMianJi()) + "㎡";
        // The bracketed figure is the free area, which is the total minus the table count times
        // ZhuoZiMianJi; for example, 120 minus 5 × 20 leaves 20.
        dianPuMianJiText.text += "(" + (RoleController.GetDianPuMianJi() - GameDatas.zhuoZis.Count * GameDatas.ZhuoZiMianJi) + "㎡)";
    }

    /// <summary>
    /// 刷新资金
    /// </summary>
    public void RefreshZiJin()
    {
        // After updating the text, both funds and popularity changes ask GameManager to recompute
        // its availability flags.
        ziJinText.text = CommonDefine.NumberToString(GameDatas.roleJiaMiData.ziJin);
        GameManager.gameManagerInsta.RefreshKeYongFlg();
    }

    /// <summary>
    /// 刷新人气
    /// </summary>
    public void RefreshRenQi()
    {
        renQiText.text = CommonDefine.NumberToString(GameDatas.roleJiaMiData.renQi);
        GameManager.gameManagerInsta.RefreshKeYongFlg();
    }

    /// <summary>
    /// 刷新游戏内时间
    /// </summary>
    public void RefreshGameTimeText()
    {
        string timeString = string.Empty;
        // Pause takes priority: with timeScale at 0 the paused text shows whatever the shop status
        // is. Otherwise, open hours show HH:MM:00 and any other status shows its enum description.
        if (Time.timeScale == 0)
        {
            timeString = "<color=#CF1D1D>暂停中</color>";
        }
        else if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.YingYe)
        {
            timeString = CommonDefine.IntToString(GameDatas.GetCurrentDateTime().Hour, 2) + ":" + CommonDefine.IntToString(GameDatas.GetCurrentDateTime().Minute, 2) + ":00";
        }
        else
        {
            timeString = CommonDefine.GetEnumDescription(GameDatas.huoGuoDianStatus);
        }

        // An empty string means there is no holiday; otherwise the holiday name is wrapped in
        // brackets after the weekday.
        string jieJiaRiString = RoleController.IsFaDingJieJiaRi();
        if (jieJiaRiString != string.Empty)
        {
            jieJiaRiString = "(" + jieJiaRiString + ")";
        }

        // The first line is the date; the second line is the weekday from weekStrings, then the
        // holiday part, then the time or status text.
        gameTimeText.text = CommonDefine.DateTimeToString(GameDatas.GetCurrentDateDay()) + "\r\n" + GameDatas.weekStrings[GameDatas.GetCurrentDateDay().DayOfWeek] + jieJiaRiString + " " + timeString;
    }

    /// <summary>
    /// 刷新甩卖按钮
    /// </summary>
    public void RefreshShuaiMaiButton()
    {
        bool isShowShuaiMaiButton = false;
        // The button shows as soon as any clearance entry has stock above zero; an empty
        // shuaiMaiDatas hides it.
        foreach (ShuaiMaiData itemData in GameDatas.shuaiMaiDatas)
        {
            if (itemData.shiCaiShuLiang > 0)
            {
                isShowShuaiMaiButton = true;
                break;
            }
        }

        shuaiMaiButton.SetActive(isShowShuaiMaiButton);
        // If stock runs out while the clearance panel is open, the panel is closed and a prompt is
        // shown.
        if (!isShowShuaiMaiButton && GameManager.gameManagerInsta.shuaiMaiPanel.gameObject.activeInHierarchy)
        {
            GameManager.gameManagerInsta.shuaiMaiPanel.OnCloseButtonClick();
            GameManager.gameManagerInsta.ShowPromptText("尾市甩卖结束", true);
        }
    }

    public void OnCaiPinButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Each of these panel buttons toggles: if its panel is already GameManager's current
        // secondary panel, the panel is closed; otherwise it is shown.
        if (GameManager.gameManagerInsta.CurrentErJiPanel == GameManager.gameManagerInsta.caiPinPanel)
        {
            GameManager.gameManagerInsta.caiPinPanel.OnCloseButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.caiPinPanel.ShowPanel();
        }
    }

    public void OnCaiGouJiHuaButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (GameManager.gameManagerInsta.CurrentErJiPanel == GameManager.gameManagerInsta.caiGouJiHuaPanel)
        {
            GameManager.gameManagerInsta.caiGouJiHuaPanel.OnCloseButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.caiGouJiHuaPanel.ShowPanel();
        }
    }

    public void OnGuanLiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (GameManager.gameManagerInsta.CurrentErJiPanel == GameManager.gameManagerInsta.guanLiPanel)
        {
            GameManager.gameManagerInsta.guanLiPanel.OnCloseButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
        }
    }

    public void OnYingXiaoButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (GameManager.gameManagerInsta.CurrentErJiPanel == GameManager.gameManagerInsta.xuanChuanPanel)
        {
            GameManager.gameManagerInsta.xuanChuanPanel.OnCloseButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.xuanChuanPanel.ShowPanel();
        }
    }

    public void OnYingYeButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (GameManager.gameManagerInsta.CurrentErJiPanel == GameManager.gameManagerInsta.yingYePanel)
        {
            GameManager.gameManagerInsta.yingYePanel.OnCloseButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.yingYePanel.ShowPanel();
        }
    }

    /// <summary>
    /// 新增餐桌按钮点击事件
    /// </summary>
    public void OnAddZhuoZiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // The cost and the new auto-checkout time are computed before the dialog opens and
        // captured by the callback, so the amount charged is the amount that was shown.
        int xiaoHaoZiJin = RoleController.GetAddZhuoZiNeedZiJin();
        // These figures are for the table count after this purchase.
        double newZhuoZiAutoTime = RoleController.GetZiDongJieZhangShiJian(GameDatas.zhuoZis.Count + 1, int.MaxValue);

        // The daily upkeep increase is the upkeep for count + 1 tables minus the upkeep for count
        // tables.
        string queRen = "花费" + CommonDefine.NumberToString(xiaoHaoZiJin) + "元新增一张餐桌，新餐桌占地" + GameDatas.ZhuoZiMianJi + "㎡，新餐桌的购买和安装需要" + GameDatas.addButtonZhuangTaiChiXuShiJians[enAddButtonStatus.AddZhuoZi] + "天时间\r\n\r\n新餐桌投入使用后餐桌的自动结账时间减少到" + CommonDefine.NumberToString(newZhuoZiAutoTime) + "分钟/桌(前" + GameDatas.GuDingZiDongJieZhangTimeZhuoZi + "张餐桌自动结账时间固定为" + GameDatas.ZiDongJieZhangTime + "分钟/桌)，店铺日维护费用增加" + CommonDefine.NumberToString(RoleController.GetRiWeiFuFeiYong(GameDatas.zhuoZis.Count + 1) - RoleController.GetRiWeiFuFeiYong(GameDatas.zhuoZis.Count)) + "元/天";
        // The queue-cap note is added when the new table count is a multiple of 3; for example,
        // buying the 6th table when 5 are owned.
        if ((GameDatas.zhuoZis.Count + 1) % 3 == 0)
        {
            queRen += "，排队人数上限+1";
        }

        queRen += "\r\n\r\n确认新增餐桌？";

        GameManager.gameManagerInsta.selectPanel.ShowPanel(queRen, "取  消", "确  定", index =>
        {
            // Index 0 is the first button, the cancel choice.
            if (index == 0)
            {
                return;
            }

            // When funds fall short, the shortfall is passed to the loan prompt, and payment
            // proceeds only if that prompt reports true. Declining leaves funds and status
            // unchanged.
            if (GameDatas.roleJiaMiData.ziJin < xiaoHaoZiJin)
            {
                GameManager.gameManagerInsta.ShowDaiKuanSelect(xiaoHaoZiJin - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                {
                    if (isDaiKuan)
                    {
                        DoZhiFuAddZhuoZiFeiYong(xiaoHaoZiJin);
                    }
                });
                return;
            }

            DoZhiFuAddZhuoZiFeiYong(xiaoHaoZiJin);
        }, true);
    }

    private void DoZhiFuAddZhuoZiFeiYong(double xiaoHaoZiJin)
    {
        // Deducts the cost, marks the table job as running from today and saves that status, then
        // redraws the add button as a countdown.
        RoleController.DoZiJinBianHua(-xiaoHaoZiJin);
        GameDatas.addButtonStatus = enAddButtonStatus.AddZhuoZi;
        GameDatas.addButtonStatusStartShiJian = GameDatas.GetCurrentDateDay();
        GameDatas.SaveAddButtonStatus();

        RefreshAddButton();
        GameManager.gameManagerInsta.ShowPromptText("新增餐桌任务执行中", false);
    }

    /// <summary>
    /// 新增店铺面积按钮点击事件
    /// </summary>
    public void OnAddMianJiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        double zhuangXiuHuaFei = RoleController.GetZhuangXiuNeedZiJin();
        // GetZhuangXiuNeedZiJin returns double.MaxValue to mark the area cap, so no dialog is
        // shown in that case.
        if (zhuangXiuHuaFei == double.MaxValue)
        {
            GameManager.gameManagerInsta.ShowPromptText("店铺面积已达最大值，无法继续扩租", true);
            return;
        }

        // The next rent tier is the fangChanDatas entry at the current area divided by
        // KuoZuMianJi; for example, an area of 200 with steps of 100 reads fangChanDatas[2].
        double nextRiZuJin = GameDatas.fangChanDatas[RoleController.GetDianPuMianJi() / GameDatas.KuoZuMianJi].riZuJin;
        GameManager.gameManagerInsta.selectPanel.ShowPanel("扩租" + GameDatas.KuoZuMianJi + "㎡火锅店面积，需要花费" + CommonDefine.NumberToString(zhuangXiuHuaFei) + "元进行为期" + GameDatas.addButtonZhuangTaiChiXuShiJians[enAddButtonStatus.KuoZuMianJi] + "天的装修，店铺租金增加" + CommonDefine.NumberToString(nextRiZuJin) + "元/天（装修期间不收租金），是否确认扩租？", "取  消", "确  定", index =>
        {
            if (index == 0)
            {
                return;
            }

            // This uses the same short-funds path as the table purchase: the loan prompt receives
            // the shortfall, and payment runs only on acceptance.
            if (GameDatas.roleJiaMiData.ziJin < zhuangXiuHuaFei)
            {
                GameManager.gameManagerInsta.ShowDaiKuanSelect(zhuangXiuHuaFei - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                {
                    if (isDaiKuan)
                    {
                        DoZhiFuKuoZuDianMianFeiYong(zhuangXiuHuaFei);
                    }
                });
                return;
            }

            DoZhiFuKuoZuDianMianFeiYong(zhuangXiuHuaFei);
        }, true);
    }

    private void DoZhiFuKuoZuDianMianFeiYong(double zhuangXiuHuaFei)
    {
        // Mirrors DoZhiFuAddZhuoZiFeiYong but sets the KuoZuMianJi status.
        RoleController.DoZiJinBianHua(-zhuangXiuHuaFei);
        GameDatas.addButtonStatus = enAddButtonStatus.KuoZuMianJi;
        GameDatas.addButtonStatusStartShiJian = GameDatas.GetCurrentDateDay();
        GameDatas.SaveAddButtonStatus();

        RefreshAddButton();
        GameManager.gameManagerInsta.ShowPromptText("扩租面积成功，新租店面装修中！", false);
    }

    /// <summary>
    /// 显示席位对话
    /// </summary>
    /// <param name="duiHuaString"></param>
    public void ShowPaiDuiDuiHuaKuang(string duiHuaString)
    {
        // Only one bubble is shown at a time; while it is active, new text is dropped rather than
        // queued.
        if (paiDuiDuiHuaKuangText.transform.parent.gameObject.activeSelf)
        {
            return;
        }
        paiDuiDuiHuaKuangText.transform.parent.gameObject.SetActive(true);

        paiDuiDuiHuaKuangText.text = duiHuaString;
        // Text that fits on one line is centred; longer text is left-aligned.
        if (CommonDefine.GetTextLine(paiDuiDuiHuaKuangText) == 1)
        {
            paiDuiDuiHuaKuangText.alignment = TextAnchor.UpperCenter;
        }
        else
        {
            paiDuiDuiHuaKuangText.alignment = TextAnchor.UpperLeft;
        }
        // The text is assigned before measuring, so preferredHeight reflects the new string.
        paiDuiDuiHuanBk.sizeDelta = new Vector2(paiDuiDuiHuanBk.sizeDelta.x, paiDuiDuiHuaKuangText.preferredHeight + 30);

        // Each shown bubble starts its own hide coroutine, and the early return above keeps those
        // coroutines from overlapping.
        StartCoroutine(HidePaiDuiDuiHuaKuangIe());
    }

    IEnumerator HidePaiDuiDuiHuaKuangIe()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the bubble stays up until
        // play resumes.
        yield return new WaitForSeconds(3);
        paiDuiDuiHuaKuangText.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 广告增益按钮点击事件
    /// </summary>
    public void OnAdZengYiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        string promptString = string.Empty;

        List<enAdZengYi> keYongZengYiList = new List<enAdZengYi>();
        string huanHang = "\r\n";
        int num = 1;
        // Walks every enAdZengYi value except None, numbering each line from 1 and tagging it as
        // active, unavailable or available. These availability rules are the same ones
        // RefreshAdZengYiText uses, so a change to one belongs in the other.
        foreach (enAdZengYi item in System.Enum.GetValues(typeof(enAdZengYi)))
        {
            if (item == enAdZengYi.None)
            {
                continue;
            }

            if (promptString != string.Empty)
            {
                promptString += huanHang;
            }
            promptString += num++ + "、持续" + GameDatas.AdZengYiStatusChiXuShiJians[item] + "天" + CommonDefine.GetEnumDescription(item);

            if (GameDatas.adZengYis.ContainsKey(item))
            {
                promptString += "<color=#93dd79>（已激活）</color>";
            }
            else
            {
                // Remaining cooldown is the interval minus the whole days since last use; for
                // example, an interval of 7 last used 3 days ago leaves 4, so the boost is
                // unavailable. adZengYiLastDateTimes must hold a date for every non-None value.
                int shengYuShiJian = GameDatas.AdZengYiStatusJianGeShiJians[item] - (GameDatas.GetCurrentDateDay() - GameDatas.adZengYiLastDateTimes[item]).Days;
                if (shengYuShiJian > 0)
                {
                    promptString += "<color=#CF1D1D>（不可用）</color>";
                }
                else
                {
                    // These two boosts also need today to be a holiday; on other days they are
                    // tagged unavailable and skipped before they can join the list.
                    if (item == enAdZengYi.AddShouYi || item == enAdZengYi.AddYongCanXiaoLv)
                    {
                        if (RoleController.IsFaDingJieJiaRi() == string.Empty)
                        {
                            promptString += "<color=#CF1D1D>（不可用）</color>";
                            continue;
                        }
                    }

                    // Only values that reach this point are activated if the ad completes, and the
                    // list is fixed when the dialog opens.
                    keYongZengYiList.Add(item);

                    promptString += "<color=#93dd79>（可用）</color>";
                }
            }
        }

        promptString = "立即激活以下增益状态：" + huanHang + promptString + huanHang + "<需要完整观看一段15-30秒的赞助商广告>";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(promptString, "取  消", "激  活", index =>
        {
            if (index == 0)
            {
                return;
            }

            // This is checked after confirmation, so the dialog still opens when nothing is
            // available.
            if (keYongZengYiList.Count == 0)
            {
                GameManager.gameManagerInsta.ShowPromptText("当前无可用增益状态", true);
                return;
            }

            // The first callback activates the boosts; the second and third only show a message
            // dialog.
            AdController.adControllerInsta.ShowRewardBasedVideoAd(new AdCallBack(() =>
            {
                JiHuoZengYi(keYongZengYiList);
            }), new AdCallBack(() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("未完整观看赞助商广告，苦逼的程序员拒绝为你激活增益状态。", "确  定", null, true);
            }), new AdCallBack(() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("哎呀妈呀，苦逼的程序员在去拉广告赞助的时候掉茅坑了！\r\n\r\n<无赞助商广告可用，请确保手机网络通畅或稍后再试>", "确  定", null, true);
            }));
        }, true);
    }

    private void JiHuoZengYi(List<enAdZengYi> keYongZengYiList)
    {
        string changJingString = string.Empty;
        foreach (enAdZengYi item in keYongZengYiList)
        {
            // Stamping the date starts this value's cooldown, and adding it to adZengYis marks it
            // active. Dictionary.Add requires that the value is not already present, which holds
            // for values filtered in when the dialog was built.
            GameDatas.adZengYiLastDateTimes[item] = GameDatas.GetCurrentDateDay();
            GameDatas.adZengYis.Add(item, GameDatas.GetCurrentDateDay());

            if (changJingString != string.Empty)
            {
                changJingString += "、";
            }
            // Builds the summary line; a value with no case here adds only the separator.
            switch (item)
            {
                case enAdZengYi.AddShouYi:
                    changJingString += "营业收益增加20%";
                    break;
                case enAdZengYi.AddYongCanXiaoLv:
                    changJingString += "用餐效率提升100%";
                    break;
                case enAdZengYi.PaiDui:
                    changJingString += "排队人数上限和排队时间上限提升30%";
                    break;
            }
        }
        // Both dictionaries are saved before the summary appears. Closing the summary refreshes
        // the queue cap and the boost counter, because the queue boost changes the cap.
        GameDatas.SaveAdZengYiLastDateTime();
        GameDatas.SaveAdZengYi();

        GameManager.gameManagerInsta.selectPanel.ShowPanel(changJingString, "确  定", index => {
            RefreshPaiDuiText();
            RefreshAdZengYiText();
        }, false);
    }

    /// <summary>
    /// 刷新广告增益状态文本
    /// </summary>
    public void RefreshAdZengYiText()
    {
        int keYongShuLiang = 0;
        // The total counts every enum value except None.
        int allStatus = System.Enum.GetValues(typeof(enAdZengYi)).Length - 1;

        foreach (enAdZengYi item in System.Enum.GetValues(typeof(enAdZengYi)))
        {
            if (item == enAdZengYi.None)
            {
                continue;
            }

            if (GameDatas.adZengYis.ContainsKey(item))
            {
                continue;
            }

            // A value is skipped if it is active, still cooling down, or one of the two
            // holiday-only boosts outside a holiday. For example, with three boosts, one active
            // and none cooling down on a holiday, the text shows 2/3 in green.
            int shengYuShiJian = GameDatas.AdZengYiStatusJianGeShiJians[item] - (GameDatas.GetCurrentDateDay() - GameDatas.adZengYiLastDateTimes[item]).Days;
            if (shengYuShiJian > 0)
            {
                continue;
            }

            if (item == enAdZengYi.AddShouYi || item == enAdZengYi.AddYongCanXiaoLv)
            {
                if (RoleController.IsFaDingJieJiaRi() == string.Empty)
                {
                    continue;
                }
            }
            keYongShuLiang += 1;
        }

        // The count is green when at least one boost is available and grey otherwise.
        string yanSeString = keYongShuLiang > 0 ? "<color=#00ff00>" : "<color=#BEBEBE>";
        adZengYiText.text = yanSeString + keYongShuLiang + "/" + allStatus + "</color>";
    }

    /// <summary>
    /// 新增餐桌和扩建店铺面积计时器按钮点击事件
    /// </summary>
    public void OnAddButtonStatusClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        string queRen = string.Empty;
        // queRen stays empty when no job is running.
        if (GameDatas.addButtonStatus == enAddButtonStatus.AddZhuoZi)
        {
            queRen = "立即完成新餐桌的安装？\r\n<需要完整观看一段15-30秒的赞助商广告>";
        }
        else if (GameDatas.addButtonStatus == enAddButtonStatus.KuoZuMianJi)
        {
            queRen = "立即完成新店面的装修？\r\n<需要完整观看一段15-30秒的赞助商广告>";
        }

        GameManager.gameManagerInsta.selectPanel.ShowPanel(queRen, "取  消", "确  定", index =>
        {
            if (index == 0)
            {
                return;
            }

            // Only a completed ad, the first callback, finishes the job; the other two callbacks
            // show a message.
            AdController.adControllerInsta.ShowRewardBasedVideoAd(new AdCallBack(() =>
            {
                DoAddButtonStatusOver();
            }), new AdCallBack(() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("未完整观看赞助商广告，无法立即完成。", "确  定", null, true);
            }), new AdCallBack(() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("哎呀妈呀，苦逼的程序员在去拉广告赞助的时候掉茅坑了！\r\n\r\n<无赞助商广告可用，请确保手机网络通畅或稍后再试>", "确  定", null, true);
            }));
        }, true);
    }

    /// <summary>
    /// 执行扩建或新增餐桌完成后的执行逻辑
    /// </summary>
    private void DoAddButtonStatusOver()
    {
        // The message is chosen before RoleController.DoAddButtonStatusOver runs, while
        // addButtonStatus still names the finished job.
        if (GameDatas.addButtonStatus == enAddButtonStatus.AddZhuoZi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("新餐桌安装完成", "确  定", null, true);
        }
        else if (GameDatas.addButtonStatus == enAddButtonStatus.KuoZuMianJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("新店面装修完成", "确  定", null, true);
        }

        RoleController.DoAddButtonStatusOver();
    }

    /// <summary>
    /// 顶端数据点击事件
    /// </summary>
    /// <param name="yuanSuIndex"></param>
    public void OnShuJuYuanSuClick(int yuanSuIndex)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // yuanSuIndex comes from the clicked top element: 0 to 5 open explanation dialogs, 6 asks
        // to leave the save slot, and any other value does nothing.
        switch (yuanSuIndex)
        {
            case 0:
                string prompt = "【店铺人气】店铺每接待一桌顾客用餐人气增加1点、每流失一桌顾客人气减少" + RoleController.GetJianShaoRenQi() + "点\r\n\r\n";

                // The gain shown for the next 10,000 points is the effect at renQi + 10000 minus
                // the current effect, with both scaled to percent.
                prompt += "店铺人气影响宣传效果，影响比例呈对数函数递减，当前人气+" + CommonDefine.NumberToString(RoleController.GetRenQiXuanChuanXiaoGuo(GameDatas.roleJiaMiData.renQi) * 100)
                    + "%宣传效果，下一个10,000点人气 + " + CommonDefine.NumberToString((RoleController.GetRenQiXuanChuanXiaoGuo(GameDatas.roleJiaMiData.renQi + 10000) - RoleController.GetRenQiXuanChuanXiaoGuo(GameDatas.roleJiaMiData.renQi)) * 100) + "%宣传效果";

                GameManager.gameManagerInsta.selectPanel.ShowPanel(prompt, "确  定", null, true);
                break;
            case 1:
                GameManager.gameManagerInsta.selectPanel.ShowPanel("【店铺资金】采购、扩建店面、人员工资、店铺租金消耗，营业收入增加。", "确  定", null, true);
                break;
            case 2:
                GameManager.gameManagerInsta.selectPanel.ShowPanel("【餐桌数量】显示当前餐桌总数和使用数量，餐桌越多，日维护费用越高、自动结账时间越短。\r\n\r\n当前自动结账时间为" + CommonDefine.NumberToString(RoleController.GetZiDongJieZhangShiJian(GameDatas.zhuoZis.Count, int.MaxValue)) + "分钟/桌(前" + GameDatas.GuDingZiDongJieZhangTimeZhuoZi + "张餐桌自动结账时间固定为" + GameDatas.ZiDongJieZhangTime + "分钟/桌)", "确  定", null, true);
                break;
            case 3:
                GameManager.gameManagerInsta.selectPanel.ShowPanel("【排队】显示当前排队情况。当前排队人数上限为" + RoleController.GetPaiDuiRenShuShangXian() + "，排队时间上限为" + RoleController.GetPaiDuiShiJianShangXian() + "分钟。", "确  定", null, true);
                break;
            case 4:
                GameManager.gameManagerInsta.selectPanel.ShowPanel("【游戏内时间】每天到24:00时判定当天时间结束，必须选择打烊后重新营业才能开启新的一天。\r\n\r\n周末、国庆节、元旦节、春节、清明节、劳动节、端午节、中秋节将获得基础客流量的" + CommonDefine.NumberToString(0.6f * 100d) + "%额外假日客流量"
                    + "\r\n\r\n当前用餐效率为" + CommonDefine.NumberToString(RoleController.GetYongCanXiaoLv()), "确  定", null, true);
                break;
            case 5:
                // The area cap is the number of fangChanDatas entries times KuoZuMianJi.
                GameManager.gameManagerInsta.selectPanel.ShowPanel("【店铺总面积和当前可使用面积】扩建餐桌时消耗可使用面积，当可使用面积为0时可以扩租店面，扩租店面面积上限为" + GameDatas.fangChanDatas.Count * GameDatas.KuoZuMianJi + "㎡", "确  定", null, true);
                break;
            case 6:
                GameManager.gameManagerInsta.selectPanel.ShowPanel("退出当前存档，返回到存档界面？", "取  消", "确  定", index => {
                    if (index == 0)
                    {
                        return;
                    }
                    DoTuiChuCunDang();
                }, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 退出存档
    /// </summary>
    public void DoTuiChuCunDang()
    {
        // Each table runs DoYiDongJinBi before the panel is hidden.
        foreach (PreZhuoZiItem zhuoZiItem in zhuoZiItemList)
        {
            zhuoZiItem.DoYiDongJinBi();
        }

        gameObject.SetActive(false);

        // Both timers and any running guide coroutine are stopped before the save screen is shown.
        RoleController.StopGameTimeManager();
        RoleController.StopZhuoZiStatusTimer();
        if (GameManager.gameManagerInsta.xinShouZhiDaoCoroutine != null)
        {
            GameManager.gameManagerInsta.StopCoroutine(GameManager.gameManagerInsta.xinShouZhiDaoCoroutine);
        }

        GameManager.gameManagerInsta.cunDangPanel.ShowPanel();
    }

    /// <summary>
    /// 暂停按钮点击事件
    /// </summary>
    public void OnZanTingButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // Setting timeScale to 0 halts scaled time across the game, including coroutines that wait
        // with WaitForSeconds; RefreshGameTimeText then shows the paused text.
        Time.timeScale = 0;

        zanTingButtonGo.SetActive(false);
        jiXuButtonGo.SetActive(true);

        RefreshGameTimeText();
    }

    /// <summary>
    /// 继续按钮点击事件
    /// </summary>
    public void OnJiXuButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // Restores normal speed and puts the buttons in the same state ShowPanel sets on open.
        Time.timeScale = 1;

        zanTingButtonGo.SetActive(true);
        jiXuButtonGo.SetActive(false);

        RefreshGameTimeText();
    }

    /// <summary>
    /// 店铺等级点击事件
    /// </summary>
	public void OnDianPuDengJiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        string prompt = string.Empty;
        // A level equal to the table's count is treated as the top level; otherwise the next
        // level's entry supplies the targets.
        if (GameDatas.dianPuDengJi == GameDatas.dianPuDengJiDatas.Count)
        {
            prompt = "店铺已达最大等级";
        }
        else
        {
            DianPuDengJiData nextDengJiData = GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi + 1];

            prompt = "Lv" + GameDatas.dianPuDengJi + " " + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].dengJiString + " -> Lv" + (GameDatas.dianPuDengJi + 1) + " " + nextDengJiData.dengJiString + "晋升条件：";

            int num = 1;
            int tiaoJianIndex = 0;
            string yanSeString = string.Empty;
            // CheckShengJiTiaoJians maps condition indexes 0 to 4 to met or not met. Only indexes
            // present in the map are listed, and num numbers them consecutively; for example, if
            // only keys 1 and 3 are present, they appear as items 1 and 2.
            Dictionary<int, bool> tiaoJians = RoleController.CheckShengJiTiaoJians();
            string wuString = "<color=#dddddd>";
            if (tiaoJians.ContainsKey(tiaoJianIndex))
            {
                yanSeString = tiaoJians[tiaoJianIndex] ? "<color=#93dd79>" : wuString;

                int yiJieSuoShuLiang = 0;
                // Unlocked dishes are counted here for display only; the colour comes from the
                // condition map.
                foreach (KeyValuePair<int, CaiPin> item in GameDatas.caiPinDatas)
                {
                    if (!item.Value.isJieSuo)
                    {
                        continue;
                    }
                    yiJieSuoShuLiang += 1;
                }

                prompt += "\r\n" + yanSeString + (num++) + "、菜品解锁进度不低于" + nextDengJiData.needJieSuoCaiPinShuLiang + "（当前" + yiJieSuoShuLiang + "）" + "</color>";
            }

            tiaoJianIndex += 1;
            if (tiaoJians.ContainsKey(tiaoJianIndex))
            {
                yanSeString = tiaoJians[tiaoJianIndex] ? "<color=#93dd79>" : wuString;

                int yiWuXingShuLiang = 0;
                foreach (KeyValuePair<int, CaiPin> item in GameDatas.caiPinDatas)
                {
                    if (!item.Value.isJieSuo)
                    {
                        continue;
                    }

                    // Counts unlocked dishes rated at or above the next level's
                    // needMaxCaiPinDengJi.
                    if (item.Value.caiPinJiBie < nextDengJiData.needMaxCaiPinDengJi)
                    {
                        continue;
                    }
                    yiWuXingShuLiang += 1;
                }

                prompt += "\r\n" + yanSeString + (num++) + "、至少拥有" + nextDengJiData.maxCaiPinDengJiShuLiang + "个评级不低于" + nextDengJiData.needMaxCaiPinDengJi + "星的菜品（当前" + yiWuXingShuLiang + "）" + "</color>";
            }

            tiaoJianIndex += 1;
            if (tiaoJians.ContainsKey(tiaoJianIndex))
            {
                yanSeString = tiaoJians[tiaoJianIndex] ? "<color=#93dd79>" : wuString;

                prompt += "\r\n" + yanSeString + (num++) + "、店铺餐桌数量不低于" + CommonDefine.NumberToString(nextDengJiData.dianPuZhuoZiShuLiang) + "个（当前" + GameDatas.zhuoZis.Count + "）" + "</color>";
            }

            tiaoJianIndex += 1;
            if (tiaoJians.ContainsKey(tiaoJianIndex))
            {
                yanSeString = tiaoJians[tiaoJianIndex] ? "<color=#93dd79>" : wuString;

                prompt += "\r\n" + yanSeString + (num++) + "、拥有的连锁店数量不少于" + nextDengJiData.lianSuoDianShuLiang + "个（当前" + GameDatas.lianSuoJiaMengDatas.Count + "）" + "</color>";
            }

            tiaoJianIndex += 1;
            if (tiaoJians.ContainsKey(tiaoJianIndex))
            {
                yanSeString = tiaoJians[tiaoJianIndex] ? "<color=#93dd79>" : wuString;

                prompt += "\r\n" + yanSeString + (num++) + "、近" + GameDatas.RiLiRunTianShu + "天日均纯利润不低于" + CommonDefine.NumberToString(nextDengJiData.riJunLiRun) + "元/天（当前" + CommonDefine.NumberToString(RoleController.GetRiJunCunLiRun()) + "元/天）" + "</color>";
            }

            tiaoJianIndex += 1;
            // The after-promotion section compares the current level's data with the next level's;
            // the ad traffic figures are jiChuKeLiuLiang halved on each side.
            prompt += "\r\n\r\n晋升后" +
                "\r\n基础客流量变化：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuKeLiuLiang + " -> " + nextDengJiData.jiChuKeLiuLiang
                + "\r\n基础用餐效率变化：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuYongCanXiaoLv + "->" + nextDengJiData.jiChuYongCanXiaoLv
                + "\r\n每桌最大点餐数量变化：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].maxDianCanShuLiang + "->" + nextDengJiData.maxDianCanShuLiang
                + "\r\n基础排队人数上限变化：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuPaiDuiRenShuShangXian + "->" + nextDengJiData.jiChuPaiDuiRenShuShangXian
                + "\r\n可招聘厨师数量上限：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].maxDianCanShuLiang + "->" + nextDengJiData.maxDianCanShuLiang

                + "\r\n视频广告新增日客流量变化：" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].jiChuKeLiuLiang / 2 + "->" + nextDengJiData.jiChuKeLiuLiang / 2

                + "\r\n还有其它一些变化，自己探索吧！"
            + "\r\n\r\n达成晋级条件后，等待店铺打烊，支付完今日费用后自动晋升";
        }

        GameManager.gameManagerInsta.selectPanel.ShowPanel(prompt, "确  定", null, true);
    }

    public void OnShuaiMaiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Below the clearance unlock level, a dialog names the required level and its label
        // instead of opening the panel.
        if (GameDatas.dianPuDengJi < GameDatas.ShuaiMaiDianPuDengJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("店铺等级达到【Lv" + GameDatas.ShuaiMaiDianPuDengJi + GameDatas.dianPuDengJiDatas[GameDatas.ShuaiMaiDianPuDengJi].dengJiString + "】后开放尾市甩卖。每天14-17点，市场商贩将对剩余的食材低价出售，在这里可以购买到最低1折的食材。", "确  定", null, true);
            return;
        }

        GameManager.gameManagerInsta.shuaiMaiPanel.ShowPanel();
    }

    public void OnPaiHangButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // Ranking data is requested before the panel is shown.
        WebManager.GetPaiHangData();

        GameManager.gameManagerInsta.paiHangPanel.ShowPanel();
    }

    public void OnKeJiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // This is the same level gate that RefreshSuoFlg uses for the lock icons.
        if (GameDatas.dianPuDengJi < GameDatas.KaiFangKeJiDianPuDengJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("店铺等级达到【Lv" + GameDatas.KaiFangKeJiDianPuDengJi + GameDatas.dianPuDengJiDatas[GameDatas.KaiFangKeJiDianPuDengJi].dengJiString + "】后开放科技模块，激活科技后可大幅提升店铺的点餐、出菜、用餐、清洁效率。", "确  定", null, true);
        }
        else
        {
            GameManager.gameManagerInsta.keJiPanel.ShowPanel();
        }
    }

    public void OnGuoDiButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        // This uses the same gate as the lock icons, with the KaiFangGuoDiDianPuDengJi threshold.
        if (GameDatas.dianPuDengJi < GameDatas.KaiFangGuoDiDianPuDengJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("店铺等级达到【Lv" + GameDatas.KaiFangGuoDiDianPuDengJi + GameDatas.dianPuDengJiDatas[GameDatas.KaiFangGuoDiDianPuDengJi].dengJiString + "】后开放锅底的研发，研发消耗店铺人气，研发成功后增加店铺的基础客流量。", "确  定", null, true);
        }
        else
        {
            GameManager.gameManagerInsta.guoDiPanel.ShowPanel();
        }
    }

    /// <summary>
    /// 微信资金按钮点击事件
    /// </summary>
    public void OnWeiXinZiJinButtonClick()
    {
        // No level or date check is made here; the button's visibility is handled by
        // RefreshWeiXinZiJinButton.
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        GameManager.gameManagerInsta.weiXinZiJinPanel.ShowPanel();
    }
}
