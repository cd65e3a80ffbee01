/*
 * Shows every waiter as an item in a grid, with the hire button kept as the last cell, plus the
 * staff count and the combined ordering and cleaning rates. A full refresh destroys and rebuilds
 * the items and can re-sort the shared waiter list first. RefreshFuWuYuanDatas only updates the
 * existing items and the rates, and only while the panel is active. Hiring costs 1000, offers a
 * loan for any shortfall, and then rebuilds without re-sorting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuWuYuanPanel : BaseErJiPanel
{
	public GameObject preFuWuYuanItem;
	public GridLayoutGroup fuWuYuanGrid;
	public Text fuWuYuanShuLiangText;
	public Text suDuText;
	public Transform zhaoPinButton;

	/// <summary>
	/// Items built by the last RefreshPanel, destroyed at the start of the next one.
	/// </summary>
	List<PreFuWuYuanItem> fuWuYuanItemList = new List<PreFuWuYuanItem>();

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
		RefreshPanel(true);
	}

	public void RefreshPanel(bool needSort)
	{
		//清空数据
		foreach (PreFuWuYuanItem preFuWuYuanItem in fuWuYuanItemList)
		{
			Destroy(preFuWuYuanItem.gameObject);
		}
		fuWuYuanItemList.Clear();

		//加载数据
		if(needSort)
		{
			// Sorts GameDatas.fuWuYuans in place with higher star levels first. Within a level,
			// the lower (ordering + cleaning) value times 100, cut to an int, comes first, so 1.23
			// and 1.25 compare as 123 and 125.
			GameDatas.fuWuYuans.Sort(delegate(FuWuYuan fwy1, FuWuYuan fwy2)
			{
				return fwy1.GetFuWuYuanXingJi() == fwy2.GetFuWuYuanXingJi() ?
					((int)((fwy1.GetDianCanXiaoLv() + fwy1.GetQingJieXiaoLv()) * 100)) -
					(int)((fwy2.GetDianCanXiaoLv() + fwy2.GetQingJieXiaoLv()) * 100)
					: fwy2.GetFuWuYuanXingJi() - fwy1.GetFuWuYuanXingJi();
			});
		}

		Dictionary<int, int> levelMap = new Dictionary<int, int>();

		foreach (FuWuYuan fuWuYuan in GameDatas.fuWuYuans)
		{
			var item = Instantiate(preFuWuYuanItem, fuWuYuanGrid.transform).GetComponent<PreFuWuYuanItem>();
			item.SetFuWuYuanData(fuWuYuan);
			fuWuYuanItemList.Add(item);

			int level = fuWuYuan.GetFuWuYuanXingJi();
			if(levelMap.ContainsKey(level))
			{
				levelMap[level]++;
			}
			else
			{
				levelMap.Add(level, 1);
			}
		}

		zhaoPinButton.SetAsLastSibling();
		// The +1 reserves a cell for the hire button: 7 waiters with constraintCount 4 give 8
		// cells and 2 rows.
		int totalNumber = GameDatas.fuWuYuans.Count + 1;
		int constraintCount = fuWuYuanGrid.constraintCount;
		int rowNumber = (totalNumber + constraintCount - 1)/constraintCount;
		float height = rowNumber*fuWuYuanGrid.cellSize.y;
		height += (rowNumber - 1)*fuWuYuanGrid.spacing.y;
		fuWuYuanGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

		fuWuYuanShuLiangText.text = "服务员数量：" + GameDatas.fuWuYuans.Count;

		RefreshYuanGongJingYan();
	}

	public void RefreshFuWuYuanDatas()
	{
		// Skips the work while the panel is hidden, because the next ShowPanel rebuilds everything
		// anyway.
		if(!gameObject.activeSelf)
		{
			return;
		}

		foreach (PreFuWuYuanItem fuWuYuanItem in fuWuYuanItemList)
		{
			fuWuYuanItem.RefreshData();
		}

		RefreshYuanGongJingYan();
	}

	void RefreshYuanGongJingYan()
	{
		double dianCanSuDu = 0;
		double qingJieSuDu = 0;
		foreach (FuWuYuan fuWuYuan in GameDatas.fuWuYuans)
		{
			// Each waiter adds the reciprocal of its efficiency, and multiplying by 60 gives
			// tables per hour. A value of 2 adds 0.5, shown as 30.
			dianCanSuDu += 1.0f/fuWuYuan.GetDianCanXiaoLv();
			qingJieSuDu += 1.0f/fuWuYuan.GetQingJieXiaoLv();
		}
		suDuText.text = "点餐速度：" + CommonDefine.NumberToString(dianCanSuDu*60) + "桌/小时    " +
		                "清洁速度：" + CommonDefine.NumberToString(qingJieSuDu*60) + "桌/小时";
	}

	public override void OnCloseButtonClick()
	{
		base.OnCloseButtonClick();
		GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
	}

	public void OnZhaoPinButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.selectPanel.ShowPanel("花费" + CommonDefine.NumberToString(GameDatas.zhaoPinHuaFei) + "元招聘一名服务员，确认招聘？", "取  消", "确  定", delegate(int index)
		{
			if(index == 0)
			{
				return;
			}

			// With less than 1000 in funds, a loan for the shortfall is offered, and hiring
			// happens only if it is accepted.
			if(GameDatas.roleJiaMiData.ziJin < GameDatas.zhaoPinHuaFei)
			{
				GameManager.gameManagerInsta.ShowDaiKuanSelect(GameDatas.zhaoPinHuaFei - GameDatas.roleJiaMiData.ziJin, delegate(bool isDaiKuan)
				{
					if(isDaiKuan)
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
		RoleController.DoGetNewFuWuYuan();
		// Passing false keeps the current order, so no sort moves the new waiter's item.
		RefreshPanel(false);

		GameManager.gameManagerInsta.ShowPromptText("招聘成功", false);
	}

	public void OnWenHaoButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		string shuoMing = "【员工经验说明】服务员每完成1次点餐或清洁可获得1点员工经验，员工经验满了后，服务员会自动升级。";
		GameManager.gameManagerInsta.selectPanel.ShowPanel(shuoMing, "确  定", null, true);
	}
}
