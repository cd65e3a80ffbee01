/*
 * Acts as a menu that opens the other management panels and shows badges hinting that an action is
 * available. RefreshKeYongFlg recomputes every badge from shared game data each time the panel is
 * shown and reports whether any badge is lit.
 */
using UnityEngine;

public class GuanLiPanel : BaseErJiPanel
{
	public GameObject chuShiKeYongFlg;
	public GameObject fuWuYuanKeYongFlg;
	public GameObject shiCaiKeYongFlg;
	public GameObject guDingZiChanKeYongFlg;
	public GameObject lianSuoJiaMengKeYongFlg;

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
		RefreshKeYongFlg();
	}

	public void OnShiCaiButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.kuCunPanel.ShowPanel();
	}

	public void OnChuShiGuanLiButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.chuShiPanel.ShowPanel();
	}

	public void OnFuWuYuanGuanLiButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.fuWuYuanPanel.ShowPanel();
	}

	public void OnGuDingZiChanButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.guDingZiChanPanel.ShowPanel();
	}

	public void OnLianSuoJiaMengButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.lianSuoJiaMengPanel.ShowPanel();
	}

	public void OnJinRiShuJuButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		// Opens the day-end report in view-only mode, with the close button and no payment.
		GameManager.gameManagerInsta.daYangPanel.ShowPanel(false);
	}

	public bool RefreshKeYongFlg()
	{
		bool isShow = false;

		chuShiKeYongFlg.SetActive(false);
		fuWuYuanKeYongFlg.SetActive(false);
		shiCaiKeYongFlg.SetActive(false);

		foreach (var keyValuePair in GameDatas.shiCaiKuCuns)
		{
			// The food badge lights when any stock's first value from GetMinBaoZhiQi is at or
			// below zero. One match is enough.
			if(keyValuePair.Value.GetMinBaoZhiQi()[0] <= 0)
			{
				shiCaiKeYongFlg.SetActive(true);
				isShow = true;
				break;
			}
		}

		guDingZiChanKeYongFlg.SetActive(false);

		foreach (var keyValuePair in GameDatas.fangChanDatas)
		{
			// The property badge lights when current funds cover the listed price of some ZuYong
			// property.
			if(keyValuePair.Value.fangChanZhuangTai == enFangChanZhuangTai.ZuYong &&
			   GameDatas.roleJiaMiData.ziJin >= keyValuePair.Value.guaPaiJiaGe)
			{
				guDingZiChanKeYongFlg.SetActive(true);
				isShow = true;
				break;
			}
		}

		lianSuoJiaMengKeYongFlg.SetActive(false);

		// The lookup index is the number of franchises already owned, so it asks about the next
		// one. A null result means there is none.
		FangChanData xinLianSuoJiaMeng = RoleController.GetLianSuoToFangChan(GameDatas.lianSuoJiaMengDatas.Count);
		if(xinLianSuoJiaMeng != null && xinLianSuoJiaMeng.IsShowTouZiLianSuoKeYong())
		{
			lianSuoJiaMengKeYongFlg.SetActive(true);
			isShow = true;
		}

		// Any franchise with isKeLingQu set also lights the franchise badge.
		foreach (var keyValuePair in GameDatas.lianSuoJiaMengDatas)
		{
			if(keyValuePair.Value.isKeLingQu)
			{
				lianSuoJiaMengKeYongFlg.SetActive(true);
				isShow = true;
				break;
			}
		}

		// True when at least one badge was turned on.
		return isShow;
	}
}
