/*
 * Central scene controller, reached by the other panels through the static gameManagerInsta. On
 * wake it picks the canvas scaling mode from the screen shape and loads game data. On start it
 * sets up analytics and ads and shows the save-slot panel, and DoGameStart then reads the chosen
 * slot and opens the main UI. It also gives the panels shared services: one animated prompt banner
 * driven by a single coroutine, a loan dialog that credits cash and reports back through a
 * DoDaiKuanOver callback, and RefreshKeYongFlg, which recomputes the 'available' markers on the
 * menu buttons from the shared GameDatas state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Result callback for ShowDaiKuanSelect: true after the loan is booked and the cash credited,
    /// false when the credit limit is exceeded; it is not called when the player cancels.
    /// </summary>
    public delegate void DoDaiKuanOver(bool isDaiKuan);

    public CanvasScaler canvasScaler;
    /// <summary>
    /// 存档界面
    /// </summary>
    public CunDangPanel cunDangPanel;
    ///<summary>
    ///主界面
    ///</summary>
    public MainUIPanel mainUIPanel;
    ///<summary>
    ///营业页面
    ///</summary>
    public YingYePanel yingYePanel;
    ///<summary>
    ///管理页面
    ///</summary>
    public GuanLiPanel guanLiPanel;
    ///<summary>
    ///库存
    ///</summary>
    public KuCunPanel kuCunPanel;
    ///<summary>
    ///采购计划
    ///</summary>
    public CaiGouJiHuaPanel caiGouJiHuaPanel;
    ///<summary>
    ///厨师页面
    ///</summary>
    public ChuShiPanel chuShiPanel;
    ///<summary>
    ///服务员
    ///</summary>
    public FuWuYuanPanel fuWuYuanPanel;
    ///<summary>
    ///科技
    ///</summary>
    public KeJiPanel keJiPanel;
    public GuoDiPanel guoDiPanel;
    ///<summary>
    ///菜品
    ///</summary>
    public CaiPinPanel caiPinPanel;
    ///<summary>
    ///宣传
    ///</summary>
    public XuanChuanPanel xuanChuanPanel;
    ///<summary>
    ///固定资产
    ///</summary>
    public GuDingZiChanPanel guDingZiChanPanel;
    public LianSuoJiaMengPanel lianSuoJiaMengPanel;
    public DaYangPanel daYangPanel;
    public PaiHangPanel paiHangPanel;
    public ShuaiMaiPanel shuaiMaiPanel;
    public SelectZuiAiPanel selectZuiAiPanel;
    public WeiXinZiJinPanel weiXinZiJinPanel;

    [HideInInspector]
    public BaseErJiPanel CurrentErJiPanel;
    /// <summary>
    /// Static handle used by the panels; it is assigned in Awake, so it stays null until this
    /// component has woken.
    /// </summary>
    public static GameManager gameManagerInsta;
    public SelectPanel selectPanel;
    public ZhiDaoPanel zhiDaoPanel;
    public SoundManager soundManager;
    public AnimationCurve animationCurve;
    public Text promptText;
    public Image promptBkImage;
    /// <summary>
    /// Handle to the running prompt animation, kept so that a new prompt can stop the old one; it
    /// is cleared when the animation finishes.
    /// </summary>
    Coroutine promptCoroutine;

    public Coroutine xinShouZhiDaoCoroutine;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // True when width/height is at most 1080/1920, so the screen is at least as tall for its
        // width as 1080x1920; such screens scale by width and wider ones scale by height.
        if (Screen.width * 1920 <= 1080 * Screen.height)
        {
            canvasScaler.matchWidthOrHeight = 0;
            var size = (float)Screen.height / Screen.width;
            var s1 = 2.164251f;
            var s2 = 1920f / 1080f;
            var max = s1 - s2;
            // Maps the height/width ratio so that 1920/1080 gives 0 and 2.164251 gives 1; e.g.
            // 1080x2340 gives (2.1667 - 1.7778) / 0.3865 ≈ 1.01, which moves the top bar down
            // about 60 units.
            var size1 = (size - s2) / max;
            mainUIPanel.topTransfrom.localPosition += new Vector3(0, (-60f * size1), 0);
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 1;

        }
        gameManagerInsta = this;
        GameDatas.LoadGameDatas();

    }

    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", enChannelId.TapTap.ToString());
        AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Rewarded, "YOUR_CSJ_APP_ID", "YOUR_CSJ_REWARDED_ID");
        cunDangPanel.ShowPanel();
        WebManager.GetQQ();
        WebManager.CheckWebYanZhengMa();
    }


    void Update()
    {

    }

    public void DoGameStart(int cunDangId)
    {
        GameDatas.ReadGameDatas(cunDangId);
        // A cash value of -1 marks a slot that has never been funded: it is set to 0 and then
        // given 20000 through DoZiJinBianHua, so the grant takes the normal cash-change path.
        if (GameDatas.roleJiaMiData.ziJin == -1)
        {
            GameDatas.roleJiaMiData.ziJin = 0;
            RoleController.DoZiJinBianHua(GameDatas.ChuShiZiJin);
        }
        mainUIPanel.ShowPanel();
        // A store waiting to open starts no timer; a store waiting to pay its fees shows
        // daYangPanel instead; every other status starts the game clock.
        if (GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.DaiYingYe)
        {
            if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiZhiFuFeiYong)
            {
                daYangPanel.ShowPanel(true);
            }
            else
            {
                RoleController.StartGameTimeManager();
            }
        }
        RoleController.StartZhuoZiStatusTimerIe();
        RefreshKeYongFlg();
        // Once the ZuiAiCaiPin random event exists, the guide check runs as a coroutine kept in
        // xinShouZhiDaoCoroutine; otherwise selectZuiAiPanel is shown instead.
        if (GameDatas.suiJiShiJianAddKeLiuLiangs.ContainsKey(enSuiJiShiJianType.ZuiAiCaiPin))
        {
            xinShouZhiDaoCoroutine = StartCoroutine(zhiDaoPanel.CheckZhiDao());
        }
        else
        {
            selectZuiAiPanel.ShowPanel();
        }

    }


    public void ShowPromptText(string promptString, bool isError = true)
    {
        // Only one prompt animates at a time: a new call stops the running coroutine and restarts
        // the animation from its first step.
        if (promptCoroutine != null)
        {
            StopCoroutine(promptCoroutine);
        }
        if (isError)
        {
            promptText.color = Color.red;
            promptBkImage.color = new Color(96f / 255f, 45f / 255f, 32f / 255f);
        }
        else
        {
            promptText.color = Color.green;
            promptBkImage.color = new Color(81f / 255f, 128f / 255f, 82f / 255f);
        }
        promptText.transform.parent.gameObject.SetActive(true);
        // The text is set before preferredWidth is read, so the background is sized to the new
        // string with 200 units of padding and a 500 minimum; e.g. a 180-wide text gets 500 and a
        // 400-wide text gets 600.
        promptText.text = promptString;
        var width = promptText.preferredWidth + 200;
        if (width < 500)
        {
            width = 500;
        }
        promptBkImage.rectTransform.sizeDelta = new Vector2(width, promptBkImage.rectTransform.sizeDelta.y);
        promptCoroutine = StartCoroutine(ShowPromptIe());
    }

    /// <summary>
    /// Timing uses wall-clock DateTime differences between frames, so it ignores Time.timeScale.
    /// The banner starts at the centre at 2.5x scale and shrinks to 1x at 10 units/s, which takes
    /// about a quarter second over a distance of about 2.6. It then rises 200 units at 200 units/s,
    /// which takes about one second, stays for 0.5 s and hides.
    /// </summary>
    IEnumerator ShowPromptIe()
    {
        promptText.transform.parent.localPosition = Vector3.zero;
        promptText.transform.parent.localScale = Vector3.one;
        promptText.transform.parent.localScale = Vector3.one * 2.5f;
        var scaleTarget = Vector3.one;
        var scaleSpeed = 10f;
        var lastTime = DateTime.Now;
        float cost = 0;
        // MoveTowards lands exactly on the target once a step covers the remaining distance, which
        // is what lets these equality tests end the loops.
        while (promptText.transform.parent.localScale != scaleTarget)
        {
            yield return new WaitForEndOfFrame();
            var d = DateTime.Now - lastTime;
            cost = (float)d.TotalMilliseconds / 1000f;
            promptText.transform.parent.localScale = Vector3.MoveTowards(promptText.transform.parent.localScale, scaleTarget, scaleSpeed * cost);
            lastTime = DateTime.Now;
        }
        var targetPosition = new Vector3(0, 200, 0);
        var moveSpeed = 200f;
        lastTime = DateTime.Now;
        while (promptText.transform.parent.localPosition != targetPosition)
        {
            yield return new WaitForEndOfFrame();
            var d = DateTime.Now - lastTime;
            cost = (float)d.TotalMilliseconds / 1000f;
            promptText.transform.parent.localPosition = Vector3.MoveTowards(promptText.transform.parent.localPosition, targetPosition, moveSpeed * cost);
            lastTime = DateTime.Now;
        }
        var startTime = DateTime.Now;
        do
        {
            yield return new WaitForEndOfFrame();
        } while ((DateTime.Now - startTime).TotalSeconds < 0.5f);

        promptText.transform.parent.gameObject.SetActive(false);
        promptCoroutine = null;
    }

    public void ShowDaiKuanSelect(double daiKuanJingE, DoDaiKuanOver doDaiKuanOver)
    {
        // Daily interest is 20% of the loan spread over 7 days; e.g. a loan of 7000 is repaid as
        // 1000 principal plus 200 interest each day.
        var jinErZhongXiao = daiKuanJingE * GameDatas.DaiKuanLiXi / GameDatas.DaiKuanQiXian;
        var yiYongDaiKuan = RoleController.GetShengYuDaiKuanBenJin();
        selectPanel.ShowPanel("资金不足，可向银行贷款" + CommonDefine.NumberToString(daiKuanJingE) + "元完成本次操作，贷款资金分" + GameDatas.DaiKuanQiXian + "天偿还（从明天开始），每天偿还"
            + CommonDefine.NumberToString(daiKuanJingE / GameDatas.DaiKuanQiXian) + "元本金" + "+" + CommonDefine.NumberToString(jinErZhongXiao) + "元利息"
            + "<可贷款总额与店铺等级和利润相关，当前可贷款总额为" + CommonDefine.NumberToString(RoleController.GetDaiKuanShangXian())
            + "元，已贷款" + CommonDefine.NumberToString(yiYongDaiKuan) + "元，特别注意：若贷款后资金仍无法支付每日费用，则店铺宣布倒闭>"
            + "\r\n是否确认贷款？", "取  消", "确  定", (index) =>
            {
                // Cancel changes nothing and does not call doDaiKuanOver, so a caller's retry
                // never runs.
                if (index == 0)
                {

                }
                else
                {
                    // The request must fit within the ceiling minus the principal still owed;
                    // otherwise the callback gets false and nothing is booked.
                    if (daiKuanJingE > RoleController.GetDaiKuanShangXian() - yiYongDaiKuan)
                    {
                        doDaiKuanOver?.Invoke(false);
                        ShowPromptText("信用额度不足，贷款失败");
                        return;
                    }
                    // Loans are keyed by tomorrow's date, and a second loan on the same day is
                    // added to that entry instead of replacing it.
                    var dateTime = GameDatas.GetCurrentDateDay().AddDays(1);
                    if (GameDatas.daiKuanDatas.ContainsKey(dateTime))
                    {
                        GameDatas.daiKuanDatas[dateTime] += daiKuanJingE;
                    }
                    else
                    {
                        GameDatas.daiKuanDatas.Add(dateTime, daiKuanJingE);
                    }
                    GameDatas.SaveDaiKuanDatas();
                    RoleController.DoZiJinBianHua(daiKuanJingE);
                    // The callback runs after the cash is credited, so a retry such as DoCaiGou
                    // sees the new balance; the day's loan income is recorded after it, rounded
                    // up.
                    doDaiKuanOver?.Invoke(true);
                    GameDatas.dianPuYingYeJiLuData.daiKuanShouRu += (long)Math.Ceiling(daiKuanJingE);
                }
            }, true);
    }

    /// <summary>
    /// 检查刷新可用标识
    /// </summary>
    public void RefreshKeYongFlg()
    {
        var guanLiKeYong = guanLiPanel.RefreshKeYongFlg();
        mainUIPanel.guanLiKeYongFlgGo.SetActive(guanLiKeYong);

        // Each marker is cleared first and then set if any matching item reports IsShowKeYongFlg,
        // stopping at the first hit.
        mainUIPanel.xuanChuanKeYongFlg.SetActive(false);
        foreach (var item in GameDatas.xuanChuanDatas)
        {
            if (item.Value.IsShowKeYongFlg())
            {
                mainUIPanel.xuanChuanKeYongFlg.SetActive(true);
                break;
            }
        }

        mainUIPanel.caiPinFlgGo.SetActive(false);
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.IsShowKeYongFlg())
            {
                mainUIPanel.caiPinFlgGo.SetActive(true);
                break;
            }
        }
        mainUIPanel.yingYeKeYongFlg.SetActive(false);
        // The business marker is set only while the store is open. It is cleared when any
        // newGuKeTimes entry with a positive value has a key above the current hour times 60. The
        // first pass, at the current hour, already covers the ranges of all later hours; e.g. at
        // 20:00 any positive entry keyed above 1200 clears it.
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.YingYe)
        {
            mainUIPanel.yingYeKeYongFlg.SetActive(true);
            for (int i = GameDatas.GetCurrentDateTime().Hour; i <= 23; i++)
            {
                foreach (var item in GameDatas.newGuKeTimes)
                {
                    if (item.Key > i * 60 && item.Value > 0)
                    {
                        mainUIPanel.yingYeKeYongFlg.SetActive(false);
                        break;
                    }
                }
                if (!mainUIPanel.yingYeKeYongFlg.activeSelf)
                {
                    break;
                }
            }
        }
        yingYePanel.daYangKeYongFlg.SetActive(mainUIPanel.yingYeKeYongFlg.activeSelf);
    }
}
