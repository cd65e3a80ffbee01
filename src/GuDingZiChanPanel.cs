/*
 * Lists the player's property entries as grid items, leaving out those in the NULL state. It also
 * shows the total listed price of the ZiYou ones in units of 10000. The grid is rebuilt from
 * scratch on every refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuDingZiChanPanel : BaseErJiPanel
{
	public Text guDingZiChanZongJiText;
	public GameObject preFangChanItemGo;
	public GridLayoutGroup fangChanGrid;

	public List<PreFangChanItem> fangChanItemList = new List<PreFangChanItem>();

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		RefreshPanel();
	}

	public void RefreshPanel()
	{
		//清空数据
		foreach (PreFangChanItem preFangChanItem in fangChanItemList)
		{
			Destroy(preFangChanItem.gameObject);
		}
		fangChanItemList.Clear();

		//加载数据
		foreach (KeyValuePair<int, FangChanData> keyValuePair in GameDatas.fangChanDatas)
		{
			if(keyValuePair.Value.fangChanZhuangTai != enFangChanZhuangTai.NULL)
			{
				var item = Instantiate(preFangChanItemGo, fangChanGrid.transform).GetComponent<PreFangChanItem>();
				item.SetFangChanData(keyValuePair.Value);
				fangChanItemList.Add(item);
			}
		}

		// No extra cell is added here: 5 items with constraintCount 2 give (5+1)/2 = 3 rows.
		int totalNumber = fangChanItemList.Count;
		int constraintCount = fangChanGrid.constraintCount;
		int rowNumber = (totalNumber + constraintCount - 1)/constraintCount;
		float height = rowNumber*fangChanGrid.cellSize.y;
		height += (rowNumber - 1)*fangChanGrid.spacing.y;
		fangChanGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

		RefreshZiChanZongJi();
	}

	public void RefreshZiChanZongJi()
	{
		// Only ZiYou entries count, even though the grid also shows other non-NULL states. For
		// example, a total of 3,500,000 shows as 350.
		double guaPaiJiaGeZongJi = 0;
		foreach (KeyValuePair<int, FangChanData> keyValuePair in GameDatas.fangChanDatas)
		{
			if(keyValuePair.Value.fangChanZhuangTai == enFangChanZhuangTai.ZiYou)
			{
				guaPaiJiaGeZongJi += keyValuePair.Value.guaPaiJiaGe;
			}
		}

		guDingZiChanZongJiText.text = "自有资产总计：" + CommonDefine.NumberToString(guaPaiJiaGeZongJi/10000) + "万元";
	}

	public override void OnCloseButtonClick()
	{
		base.OnCloseButtonClick();
		// Closing returns to the management menu.
		GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
	}
}
