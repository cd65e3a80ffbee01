/*
 * Dish list panel. RefreshCaiPin rebuilds the rows from RoleController's ordered dish list
 * filtered by the dropdown, moves rows that show the available flag to the top, sizes a one-column
 * grid and shows the filter and unlock counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CaiPinPanel : BaseErJiPanel
{

    public GameObject preCaiPinItemGo;
    public GridLayoutGroup caiPinGrid;
    public Text caiPinJieSuoJinDuText;
    List<PreCaiPinItem> caiPinItemList = new List<PreCaiPinItem>();
    public Dropdown saiXuanDropdown;
    void Start()
    {

    }

    void Update()
    {

    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        RefreshCaiPin();
    }


    public void RefreshCaiPin()
    {
        foreach (var item in caiPinItemList)
        {
            Destroy(item.gameObject);
        }
        caiPinItemList.Clear();
        var list = RoleController.SortShowCaiPinList();
        var saiXuanShuLiang = 0;
        foreach (var item in list)
        {
            // Dropdown value 0 shows all dishes and 1 shows only locked ones; any higher value
            // shows only unlocked dishes whose caiPinJiBie equals value - 2, e.g. value 4 keeps
            // level 2.
            if (saiXuanDropdown.value == 1)
            {
                if (item.isJieSuo)
                {
                    continue;
                }
            }
            else if (saiXuanDropdown.value != 0)
            {
                if (item.isJieSuo)
                {
                    var jibie = saiXuanDropdown.value - 2;
                    if (item.caiPinJiBie != jibie)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }

            var preCaiPinItem = Instantiate(preCaiPinItemGo, caiPinGrid.transform).GetComponent<PreCaiPinItem>();
            caiPinItemList.Add(preCaiPinItem);
            preCaiPinItem.SetCaiPin(item);
            saiXuanShuLiang++;
        }
        // Each flagged row is moved to the front in turn, so the flagged rows end up on top in
        // reverse of their list order.
        foreach (var item in caiPinItemList)
        {
            if (item.caiPin.IsShowKeYongFlg())
            {
                item.transform.SetAsFirstSibling();
            }
        }
        // There is one column, so the height is one cell per shown row plus the spacing between
        // rows.
        int xNum = 1;
        int yNum = (saiXuanShuLiang + xNum - 1) / xNum;
        float tH = yNum * caiPinGrid.cellSize.y;
        tH += (yNum - 1) * caiPinGrid.spacing.y;
        caiPinGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tH);
        var jieSuoShuLiang = 0;
        foreach (var item in GameDatas.caiPinDatas)
        {
            if (item.Value.isJieSuo)
            {
                jieSuoShuLiang++;
            }
        }
        // The first count is the rows shown after filtering; the second is the unlocked dishes out
        // of all dishes.
        caiPinJieSuoJinDuText.text = "筛选菜品数量：" + saiXuanShuLiang + "/" + GameDatas.caiPinDatas.Count + "\r\n菜品解锁进度：" + jieSuoShuLiang + "/" + GameDatas.caiPinDatas.Count;
    }

    public void RefreshCaiPinKuCun()
    {
        // Skipped while the panel is hidden; opening the panel rebuilds the rows.
        if (!gameObject.activeSelf)
        {
            return;
        }
        foreach (var item in caiPinItemList)
        {
            item.RefreshKuCun();
        }
    }

    public void OnSaiXuanClick()
    {
        RefreshCaiPin();
    }
}
