/*
 * Lists franchise stores from GameDatas.lianSuoJiaMengDatas, with an add button as the last grid
 * cell, and handles investing in a new store after a confirmation. The property data returned for
 * the current store count decides whether another store can open, what it costs and whether the
 * availability marker shows. Every change rebuilds the whole list through RefreshPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LianSuoJiaMengPanel : BaseErJiPanel
{
	public GameObject preLianSuoItemGo;
	public GridLayoutGroup grid;

	public Transform addLianSuoButton;
	public Text huiZongText;
	public GameObject keYongFlg;
	[HideInInspector]
	public List<PreLianSuoItem> lanSuoItemList = new List<PreLianSuoItem>();
	void Start()
	{

	}

	void Update()
	{

	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		RefreshPanel();
	}

	public void RefreshPanel()
	{
		foreach (PreLianSuoItem lsItem in lanSuoItemList)
		{
			Destroy(lsItem.gameObject);
		}
		lanSuoItemList.Clear();

		foreach (KeyValuePair<int, LianSuoJiaMengData> _pair in GameDatas.lianSuoJiaMengDatas)
		{
			PreLianSuoItem _item = Instantiate(preLianSuoItemGo, grid.transform).GetComponent<PreLianSuoItem>();
			_item.SetLianSuoData(_pair.Value);
			lanSuoItemList.Add(_item);
		}
		// One extra cell is counted for the add button, which is moved to the end of the grid
		// below.
		int _num = lanSuoItemList.Count + 1;
		int _row= grid.constraintCount;
		int _col = (_num + _row - 1) / _row;
		float _gridHeight = _col * grid.cellSize.y;
		_gridHeight += (_col - 1) * grid.spacing.y;
		grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _gridHeight);
		addLianSuoButton.SetAsLastSibling();

		huiZongText.text = "连锁加盟店：" + GameDatas.lianSuoJiaMengDatas.Count + "/" + RoleController.GetMaxLianSuoJiaMengDian();

		// The availability marker shows only when a property entry exists for the next store and
		// reports investment as available.
		FangChanData _fc = RoleController.GetLianSuoToFangChan(GameDatas.lianSuoJiaMengDatas.Count);
		keYongFlg.SetActive(false);
		if (_fc != null)
		{
			keYongFlg.SetActive(_fc.IsShowTouZiLianSuoKeYong());
		}
	}

	public void OnAddLianSuoButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		FangChanData _fc = RoleController.GetLianSuoToFangChan(GameDatas.lianSuoJiaMengDatas.Count);
		// No property entry for the current count means no further store can be opened.
		if(_fc == null)
		{
			GameManager.gameManagerInsta.ShowPromptText("连锁店数量已经达到最大值", true);
			return;
		}
		double _huaFei = _fc.GetLianSuoJiaMengTouZiJinE();
		string _str = "花费" + CommonDefine.NumberToString(_huaFei) + "元投资一个连锁加盟店，每周可获得一次收益，收益的金额受总店周利润影响，是否立即投资？";
		GameManager.gameManagerInsta.selectPanel.ShowPanel(_str, "取  消", "确  定",
			(int index) =>
			{
				if (index == 0)
					return;
				// Ownership and funds are checked only after the player confirms. The check uses
				// the entry fetched before the dialog opened.
				if (_fc.fangChanZhuangTai != enFangChanZhuangTai.ZiYou)
				{
					GameManager.gameManagerInsta.ShowPromptText("需要购买固定资产以解锁更多的连锁加盟店", true);
					return;
				}
				if (_huaFei > GameDatas.roleJiaMiData.ziJin)
				{
					GameManager.gameManagerInsta.ShowPromptText("资金不足，无法投资开启连锁加盟店", true);
					return;
				}
				LianSuoJiaMengData _data = new LianSuoJiaMengData();
				// The new id equals the current count, so stores numbered 0 to n-1 get n next.
				_data.lianSuoId = GameDatas.lianSuoJiaMengDatas.Count;
				GameDatas.lianSuoJiaMengDatas.Add(_data.lianSuoId, _data);
				GameDatas.SaveLianSuoJiaMengDatas();
				// The data is saved before the funds are deducted.
				RoleController.DoZiJinBianHua(-_huaFei);
				RefreshPanel();
				GameManager.gameManagerInsta.ShowPromptText("投资连锁加盟店成功", false);
			}, true);
	}

	public override void OnCloseButtonClick()
	{
		base.OnCloseButtonClick();
		// Closing returns to the management panel.
		GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
	}


}
