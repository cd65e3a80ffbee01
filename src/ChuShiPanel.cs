/*
 * Cook management panel. RefreshPanel rebuilds one PreChuShiItem per entry in GameDatas.chuShis
 * and keeps the hire button as the last grid cell. It also shows the cook count against the shop
 * level's cap, the total serving speed and the spare experience. Hiring costs 1000, is checked
 * against that cap after confirmation and falls back to a bank loan for any shortfall; closing the
 * panel returns to the management panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChuShiPanel : BaseErJiPanel
{
    public GameObject preChuShiItem;
    public GridLayoutGroup chuShiGrid;
    [HideInInspector]
    public List<PreChuShiItem> chuShiItemList = new List<PreChuShiItem>();

    public Transform zhaoPinButton;
    public Text chuShiShuLiangText;
    public Text zongChuCaiSuDuText;
    public Text chuShiJingYanText;

    void Start()
    {

    }

    void Update()
    {
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        RefreshPanel(true);
    }

    public void RefreshPanel(bool needSort)
    {
        foreach (var item in chuShiItemList)
        {
            Destroy(item.gameObject);
        }
        chuShiItemList.Clear();
        if (needSort)
        {
            // Sorting reorders the shared GameDatas.chuShis list itself: available cooks first,
            // then higher star level, then smaller GetChuCaiSuDu. Speeds are multiplied by 100 and
            // truncated, so differences under 0.01 count as equal; e.g. 1.234 vs 1.239 gives 0.
            GameDatas.chuShis.Sort((cs1, cs2) =>
            {
                if (cs1.IsShowKeYong() != cs2.IsShowKeYong())
                {
                    return cs1.IsShowKeYong() ? -1 : 1;
                }
                if (cs1.GetChuShiXingJi() != cs2.GetChuShiXingJi())
                {
                    return cs2.GetChuShiXingJi() - cs1.GetChuShiXingJi();
                }
                return (int)(cs1.GetChuCaiSuDu() * 100 - cs2.GetChuCaiSuDu() * 100);
            });
        }
        foreach (var item in GameDatas.chuShis)
        {
            var chuShiItem = Instantiate(preChuShiItem, chuShiGrid.transform).GetComponent<PreChuShiItem>();
            chuShiItem.SetChuShiData(item);
            chuShiItemList.Add(chuShiItem);
        }
        zhaoPinButton.SetAsLastSibling();
        // The count includes the hire button's cell; e.g. 5 cooks plus the button in 3 columns
        // give 2 rows.
        var itemCount = GameDatas.chuShis.Count + 1;
        int xNum = chuShiGrid.constraintCount;
        int yNum = (itemCount + xNum - 1) / xNum;
        float tH = yNum * chuShiGrid.cellSize.y;
        tH += (yNum - 1) * chuShiGrid.spacing.y;
        chuShiGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tH);
        chuShiShuLiangText.text = "厨师数量：" + GameDatas.chuShis.Count + "/" + GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].maxDianCanShuLiang;
        RefreshYuanGongJingYan();
    }

    public void RefreshChuShiDatas()
    {
        // Updates the existing rows only while the panel is visible; nothing is sorted or rebuilt.
        if (!gameObject.activeSelf)
        {
            return;
        }
        foreach (var item in chuShiItemList)
        {
            item.RefreshChuShiData();
        }
        RefreshYuanGongJingYan();
    }

    void RefreshYuanGongJingYan()
    {
        double zongChuCaiSuDu = 0;
        foreach (var item in GameDatas.chuShis)
        {
            // GetChuCaiSuDu is summed as its reciprocal and shown as servings per minute; e.g.
            // cooks at 2 and 4 give 0.5 + 0.25 = 0.75.
            zongChuCaiSuDu += 1d / item.GetChuCaiSuDu();
        }
        zongChuCaiSuDuText.text = "出菜速度：" + CommonDefine.NumberToString(zongChuCaiSuDu) + "份/分钟";
        chuShiJingYanText.text = "可分配厨师经验：" + CommonDefine.NumberToString(GameDatas.roleJiaMiData.keFenPeiChuShiJingYan);
    }

    public override void OnCloseButtonClick()
    {
        base.OnCloseButtonClick();
        GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
    }

    /// <summary>
    /// 招聘厨师
    /// </summary>
    public void OnZhaoPinButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        GameManager.gameManagerInsta.selectPanel.ShowPanel("花费" + CommonDefine.NumberToString(GameDatas.zhaoPinHuaFei) + "元招聘一名厨师，确认招聘？", "取  消", "确  定", (index) =>
        {
            if (index == 0)
            {
                return;
            }
            // The cap and the cash are checked only after the player confirms; the cap is the
            // current shop level's maxDianCanShuLiang.
            if (GameDatas.chuShis.Count >= GameDatas.dianPuDengJiDatas[GameDatas.dianPuDengJi].maxDianCanShuLiang)
            {
                GameManager.gameManagerInsta.ShowPromptText("可招聘厨师数量达到上限");
                return;
            }
            if (GameDatas.roleJiaMiData.ziJin < GameDatas.zhaoPinHuaFei)
            {
                // A loan for the missing amount is offered, and hiring goes ahead only if the loan
                // was booked.
                GameManager.gameManagerInsta.ShowDaiKuanSelect(GameDatas.zhaoPinHuaFei - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                {
                    if (isDaiKuan)
                    {
                        DoZhaoPin();
                    }
                });
            }
            else
            {
                DoZhaoPin();
            }
        }, true);
    }

    void DoZhaoPin()
    {
        RoleController.DoZiJinBianHua(-GameDatas.zhaoPinHuaFei);
        RoleController.DoGetNewChuShi();
        // The panel is rebuilt without sorting, so the list keeps its order after the new cook is
        // added.
        RefreshPanel(false);
        GameManager.gameManagerInsta.ShowPromptText("招聘成功", false);
    }

    /// <summary>
    /// 问号
    /// </summary>
    public void OnWenHaoButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        string s = "【可分配厨师经验说明】厨师每出1份菜可获得1点可分配厨师经验，消耗可分配厨师经验可以升级指定厨师的星级。" +
            "\r\n\r\n【最佳厨师数量说明】※程序员：你以为我会告诉你最佳厨师数量？想太多了吧..其实我都不知道最佳厨师数量是多少！根据内测时其他玩家的反馈，有说厨师数量和桌子数量为1:2或者1:3为最佳；也有说绩效考核中厨师出菜平均速度在30分钟内或者20分钟内就可以。至于真实的最佳厨师数量，还是你自己摸索吧！" +
            "\r\n\r\n【关于厨师星级】你需要注意的是厨师只能出评级不高于自己的菜品，请保证平均给每个厨师升级，最好不要把所有经验都集中给一个厨师升级，否则你将会获得极慢的出菜速度（※程序员：内测时就有几个玩家这么搞，最后把自己搞崩了）。";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(s, "确  定", null, true);
    }
}
