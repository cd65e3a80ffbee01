/*
 * Purchase-plan panel. Each time it opens, it rebuilds one PreCaiGouItem per unlocked dish and
 * sizes the grid to fit; the items hold the planned kilograms and their cost. Smart purchase fills
 * each item from the per-dish target minus current stock. Execute collects the non-zero amounts by
 * ingredient, adds a 30% surcharge outside the waiting-to-open state and offers a loan when cash
 * is short. It then adds the stock, deducts the cash and records the spend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CaiGouJiHuaPanel : BaseErJiPanel
{
    public GameObject preCaiGouItemGo;
    public GridLayoutGroup caiPinGrid;

    /// <summary>
    /// Rows currently in the grid; they are rebuilt on every ShowPanel and summed by the totals
    /// below.
    /// </summary>
    List<PreCaiGouItem> caiGouItemList = new List<PreCaiGouItem>();
    public Text caiGouZongFeiYongText;


    void Start()
    {

    }

    void Update()
    {

    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // The previous rows are destroyed first, so reopening the panel never duplicates them.
        foreach (var item in caiGouItemList)
        {
            Destroy(item.gameObject);
        }
        caiGouItemList.Clear();
        var cais = new List<CaiPin>();
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                cais.Add(item.Value);
            }
        }
        // Only unlocked dishes reach this sort, so in practice the order is lower unlock amount
        // first, then lower caiPinId.
        cais.Sort((cp1, cp2) =>
        {
            if (cp1.isJieSuo != cp2.isJieSuo)
            {
                return cp1.isJieSuo ? -1 : 1;
            }
            if (cp1.jieSuoJinE != cp2.jieSuoJinE)
            {
                return cp1.jieSuoJinE - cp2.jieSuoJinE;
            }
            return cp1.caiPinId - cp2.caiPinId;
        });
        foreach (var item in cais)
        {
            var caiGouItem = Instantiate(preCaiGouItemGo, caiPinGrid.transform).GetComponent<PreCaiGouItem>();
            caiGouItem.SetCaiPin(item);
            caiGouItemList.Add(caiGouItem);
        }
        var itemCount = cais.Count;
        int xNum = caiPinGrid.constraintCount;
        // The row count is the item count divided by the column count, rounded up; e.g. 7 items in
        // 3 columns give 3 rows, for a height of 3 cells plus 2 spacings plus 100 extra.
        int yNum = (itemCount + xNum - 1) / xNum;
        float tH = yNum * caiPinGrid.cellSize.y;
        tH += (yNum - 1) * caiPinGrid.spacing.y;
        caiPinGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tH + 100);
        RefreshZongFeiYong();
    }

    public void RefreshZongFeiYong()
    {
        double zongFeiYong = 0;
        foreach (var item in caiGouItemList)
        {
            zongFeiYong += item.caiGouFeiYong;
        }
        caiGouZongFeiYongText.text = CommonDefine.NumberToString(zongFeiYong) + "元";
    }

    /// <summary>
    /// Total of each row's caiGouShuLiang, the value that OnLiJiZhiXingButtonClick multiplies by
    /// 1000 when adding stock.
    /// </summary>
    public double GetCurrentJiHuaZhongLiang()
    {
        double zong = 0;
        foreach (var item in caiGouItemList)
        {
            zong += item.caiGouShuLiang;
        }
        return zong;
    }

    /// <summary>
    /// Resets every row's amount to 0KG and then has each row recompute its cost.
    /// </summary>
    void InitCaiGouShuLiang()
    {
        foreach (var item in caiGouItemList)
        {
            item.caiGouShuLiangText.text = "0KG";
            item.RefreshFeiYong();
        }
    }

    public void RefreshCaiPinKuCun()
    {
        // Skipped while the panel is hidden; ShowPanel rebuilds the rows in any case.
        if (!gameObject.activeSelf)
        {
            return;
        }
        foreach (var item in caiGouItemList)
        {
            item.RefreshCaiPinKuCun();
        }
    }

    /// <summary>
    /// 智能采购
    /// </summary>
    public void OnZhiNengCaiGouButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Target number of servings per dish, compared against each dish's stock; xuYaoCaiGou turns
        // true when any dish falls short, and it picks the prompt that is shown.
        var meiCaiPinShuLiang = RoleController.GetMeiCaiPinDianCanShu();
        var xuYaoCaiGou = false;
        foreach (var item in caiGouItemList)
        {
            if (item.caiPin.isJieSuo)
            {
                var kuCunShuLiang = item.caiPin.GetCaiPinKuCun();
                if (kuCunShuLiang >= meiCaiPinShuLiang)
                {
                    item.caiGouShuLiangText.text = "0KG";
                }
                else
                {
                    xuYaoCaiGou = true;
                    // The shortfall times needShuLiang, divided by 1000 and rounded up to whole
                    // KG; e.g. target 50, stock 20 and needShuLiang 150 give 30 × 150 / 1000 =
                    // 4.5, so 5KG.
                    var canShuShiCaiKg = (int)Math.Ceiling((meiCaiPinShuLiang - kuCunShuLiang) * item.caiPin.needShuLiang / 1000f);
                    item.caiGouShuLiangText.text = canShuShiCaiKg + "KG";
                }
                item.RefreshFeiYong();
            }
        }
        if (xuYaoCaiGou)
        {
            GameManager.gameManagerInsta.ShowPromptText("成功设定采购计划", false);
        }
        else
        {
            GameManager.gameManagerInsta.ShowPromptText("当前库存充足，无需采购", false);
        }
    }

    /// <summary>
    /// 执行
    /// </summary>
    public void OnLiJiZhiXingButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        var caiGouShiCais = new Dictionary<int, int>();
        foreach (var item in caiGouItemList)
        {
            if (item.caiGouShuLiang != 0)
            {
                // Keyed by ingredient id and scaled by 1000, the scale that AddKuCun receives.
                caiGouShiCais.Add(item.caiPin.shiCaiId, item.caiGouShuLiang * 1000);
            }
        }
        double zongFeiYong = 0;
        foreach (var item in caiGouItemList)
        {
            zongFeiYong += item.caiGouFeiYong;
        }
        // A zero total means no row has a cost, so nothing is bought.
        if (zongFeiYong == 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("未设置采购计划");
            return;
        }
        // Outside the waiting-to-open state the player must confirm a 30% surcharge, e.g. 1000
        // becomes 1300; cancelling stops here.
        if (GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.DaiYingYe)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("在非待营业状态下执行采购任务将额外收取30%的费用，是否确认执行？", "取  消", "确  认", (index) =>
            {
                if (index == 0)
                {
                    return;
                }
                DoCaiGou(caiGouShiCais, zongFeiYong * 1.3f);
            }, true);
        }
        else
        {
            DoCaiGou(caiGouShiCais, zongFeiYong);
        }
    }
    void DoCaiGou(Dictionary<int, int> caiGouShiCais, double zongFeiYong)
    {
        // When cash is short, a loan for exactly the shortfall is offered; if it is booked, this
        // method runs again with the same amounts and can now pay.
        if (zongFeiYong > GameDatas.roleJiaMiData.ziJin)
        {
            GameManager.gameManagerInsta.ShowDaiKuanSelect(zongFeiYong - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
            {
                if (isDaiKuan)
                {
                    DoCaiGou(caiGouShiCais, zongFeiYong);
                }
            });
            return;
        }
        // An ingredient without a stock entry gets one created, and each purchase is added with
        // today's date.
        foreach (var item in caiGouShiCais)
        {
            if (!GameDatas.shiCaiKuCuns.ContainsKey(item.Key))
            {
                GameDatas.shiCaiKuCuns.Add(item.Key, new KuCunShiCai(item.Key));
            }
            GameDatas.shiCaiKuCuns[item.Key].AddKuCun(item.Value, GameDatas.GetCurrentDateDay());
        }
        GameDatas.SaveKuCunShiCais();
        // Cash goes down and today's purchase spend goes up by the same total, surcharge included,
        // before the report is saved.
        RoleController.DoZiJinBianHua(-zongFeiYong);
        GameDatas.jinRiCaiGouZhiChu += zongFeiYong;
        //报表
        GameDatas.SaveJinRiYingYeShuJu();
        // The panel closes and the rows reset to 0KG, so the next plan starts empty.
        OnCloseButtonClick();
        InitCaiGouShuLiang();
        GameManager.gameManagerInsta.ShowPromptText("采购成功！", false);
    }

    /// <summary>
    /// 清空数量
    /// </summary>
    public void OnQingKongShuLiangButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        InitCaiGouShuLiang();
        GameManager.gameManagerInsta.ShowPromptText("成功清空采购数量", false);
    }

    /// <summary>
    /// 问号
    /// </summary>
    public void OnWenHaoButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        string s = "【智能采购说明】智能采购是根据今日客流量智能计算每种食材需要采购的数量，计算时考虑了当前剩余库存情况。另外，如果你采购后又进行了宣传或者解锁了新菜品，请再次采购以补足新增客流量所需要的食材，否则食材不足时请不要暗自辱骂程序员的算法有问题，谢谢！" +
            "\r\n\r\n※程序员：我写的智能采购算法可以说是相当科学了，请不要怀疑！";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(s, "确  定", null, true);
    }
}
