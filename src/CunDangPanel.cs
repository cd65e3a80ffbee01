/*
 * Lists every stored slot as a grid of item prefabs, lets the player create a named slot, open one
 * slot's detail view, enter it or delete it, and toggles game sound. ShowPanel runs the version
 * check first and rebuilds the grid after it, so slots wiped by that check never get item rows.
 * The list view, the new-slot form and the detail view are sibling objects, and the handlers
 * switch them on and off so only one shows at a time. The detail view keeps the chosen slot id in
 * xiangQingCunDangId, and the enter and delete handlers act on that id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CunDangPanel : BaseErJiPanel
{
	public GameObject cunDangLieBiaoGo;
	public Transform newCunDangTransfrom;
	public GameObject preCunDangItemGo;
	public GridLayoutGroup grid;
	public GameObject jingYinFlgGo;
	public GameObject newCunDangPanel;
	public InputField cunDangNameInputField;
	public GameObject cunDangXiangQingPanelGo;
	public Text xiangQingCunDangNameText;
	public Text cunDangShiJianText;

	/// <summary>
	/// Slot id picked in the detail view. ShowCunDangXiangQing sets it, and OnJinRuYouXi and the
	/// delete callback read it.
	/// </summary>
	public int xiangQingCunDangId;
	/// <summary>
	/// Item rows built by the last RefreshPanel, kept so the next refresh can destroy them before
	/// rebuilding.
	/// </summary>
	private List<PreCunDangItem> cunDangItemList = new List<PreCunDangItem>();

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
		cunDangLieBiaoGo.SetActive(true);
		CheckCunDangVersion();
		RefreshPanel();
	}

	void CheckCunDangVersion()
	{
		if(!GameDatas.CheckCunDangVersion())
		{
			bool isDeleteAll = false;
			int currentCunDangId = GameDatas.GetCurrentCunDangId();
			// Slot ids run from 0 up to and including the stored current id, and an empty name
			// marks an id that holds no slot.
			for (int i = 0; i <= currentCunDangId; i++)
			{
				string dianPuName = GameDatas.ReadDianPuName(i);

				if(dianPuName != string.Empty)
				{
					GameDatas.DoDeleteCunDang(i);
					isDeleteAll = true;
				}
			}

			// The notice is shown only when at least one slot was actually deleted.
			if(isDeleteAll)
			{
				GameManager.gameManagerInsta.selectPanel.ShowPanel(
					"恭喜你升级到了最新版本，但是由于原存档数据与最新版本不兼容，程序员万不得已删除了原存档，若你感觉非常不爽，可以加入玩家交流QQ群：" + GameDatas.qqQun +
					"去辱骂程序员…", "算了算了", null, false);
			}
		}
	}

	void RefreshPanel()
	{
		foreach (PreCunDangItem item in cunDangItemList)
		{
			Destroy(item.gameObject);
		}
		cunDangItemList.Clear();

		int currentCunDangId = GameDatas.GetCurrentCunDangId();
		for (int i = 0; i <= currentCunDangId; i++)
		{
			string dianPuName = GameDatas.ReadDianPuName(i);

			if(dianPuName != string.Empty)
			{
				// The level and date reads take no slot id, so GameDatas.cunDangId and saveKeys
				// are reset for slot i just before them. The last listed slot stays selected after
				// the loop ends.
				GameDatas.cunDangId = i;
				GameDatas.saveKeys = new SaveKeys();
				GameDatas.ReadDianPuDengJi();
				GameDatas.ReadGameDateTime();

				var item = Instantiate(preCunDangItemGo, grid.transform).GetComponent<PreCunDangItem>();
				item.SetCunDangData(i, dianPuName, GameDatas.dianPuDengJi, CommonDefine.DateTimeToString(GameDatas.currentDateTime));
				cunDangItemList.Add(item);
			}
		}

		//新建店铺
		newCunDangTransfrom.SetAsLastSibling();

		// The +1 counts the new-slot button as a cell. For example, 5 slots with constraintCount 3
		// give 6 cells, (6+2)/3 = 2 rows, and a height of 2 cell heights plus 1 spacing.
		int totalNumber = cunDangItemList.Count + 1;
		int constraintCount = grid.constraintCount;
		int rowNumber = (totalNumber + constraintCount - 1)/constraintCount;
		float height = rowNumber*grid.cellSize.y;
		height += (rowNumber - 1)*grid.spacing.y;
		grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
	}

	public void OnSoundButtonClick()
	{
		// The new state is saved before the sound manager refreshes, and the click sound is played
		// only after that refresh.
		GameDatas.isSoundOpen = !GameDatas.isSoundOpen;
		GameDatas.SaveIsSoundOpen();
		GameManager.gameManagerInsta.soundManager.RefreshSound();
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
	}

	public void RefreshJingYinFlg()
	{
		jingYinFlgGo.SetActive(!GameDatas.isSoundOpen);
	}

	public void OnNewCunDangButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		// Clears any name left over from an earlier visit to the form.
		cunDangNameInputField.text = string.Empty;
		cunDangLieBiaoGo.SetActive(false);
		newCunDangPanel.SetActive(true);
	}

	public void OnKaiShiYouXiClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();

		if(cunDangNameInputField.text == string.Empty)
		{
			GameManager.gameManagerInsta.ShowPromptText("火锅店名字不能为空", true);
			return;
		}

		// Length counts UTF-16 characters, so a name of up to 10 of them passes.
		if(cunDangNameInputField.text.Length > 10)
		{
			GameManager.gameManagerInsta.ShowPromptText("火锅店名字长度不能超过10个字符", true);
			return;
		}

		// The result is treated as the blocked word found in the name, with an empty string
		// meaning none was found.
		string pingBiCi = GameDatas.GetPingBiCi(cunDangNameInputField.text);
		if(pingBiCi != string.Empty)
		{
			GameManager.gameManagerInsta.ShowPromptText("店铺名字不能包含" + pingBiCi, true);
			return;
		}

		// A new slot takes the id one past the stored current id. That id is saved together with
		// the name before the game starts on it.
		int cunDangId = GameDatas.GetCurrentCunDangId() + 1;
		GameDatas.SaveCurrentCunDangId(cunDangId);
		GameDatas.SaveDianPuName(cunDangId, cunDangNameInputField.text);
		gameObject.SetActive(false);
		newCunDangPanel.SetActive(false);
		GameManager.gameManagerInsta.DoGameStart(cunDangId);
	}

	public void OnCloseNewCunDangPanelClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		cunDangLieBiaoGo.SetActive(true);
		newCunDangPanel.SetActive(false);
	}

	public void ShowCunDangXiangQing(PreCunDangItem cunDangItem)
	{
		xiangQingCunDangId = cunDangItem.cunDangId;
		xiangQingCunDangNameText.text = cunDangItem.cunDangNameText.text;
		cunDangShiJianText.text = "当前时间：" + cunDangItem.dianPuShiJian;
		cunDangLieBiaoGo.SetActive(false);
		cunDangXiangQingPanelGo.SetActive(true);
	}

	public void OnCloseXiangQingClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		cunDangLieBiaoGo.SetActive(true);
		cunDangXiangQingPanelGo.SetActive(false);
	}

	public void OnJinRuYouXi()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		cunDangXiangQingPanelGo.SetActive(false);
		gameObject.SetActive(false);
		GameManager.gameManagerInsta.DoGameStart(xiangQingCunDangId);
	}

	public void OnShanChuCunDang()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.selectPanel.ShowPanel("确认删除该存档？", "取  消", "确  认", delegate(int index)
		{
			// Button index 0 is the first button, the cancel one, and any other index confirms.
			if(index == 0)
			{
				return;
			}

			// The detail view is closed first so the list shows again, and RefreshPanel then
			// rebuilds it without the deleted slot.
			GameDatas.DoDeleteCunDang(xiangQingCunDangId);
			OnCloseXiangQingClick();
			RefreshPanel();
			GameManager.gameManagerInsta.ShowPromptText("删除存档成功", false);
		}, true);
	}
}
