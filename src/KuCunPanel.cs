/*
 * Shows ingredient stock as a grid of cells sorted by earliest expiry, with one shelf graphic per
 * grid row drawn behind them. A detail popup lists each purchase batch and can discard expired
 * batches. RefreshShiCai tears down and rebuilds all cells from GameDatas.shiCaiKuCuns.
 * RefreshShiCaiKuCun only updates the existing cells and the open popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KuCunPanel : BaseErJiPanel
{

	public GameObject preShiCaiItemGo;
	public GameObject preKuCunTaiZiItemGo;
	public GridLayoutGroup shiCaiGrid;
	public GridLayoutGroup taiZiGrid;
	public GameObject shiCaiXiangQingGo;
	public Text XiangQingShiCaiNameText;
	public RectTransform xiangQingRect;
	public Text caiGouRiQiText;
	public Text dangQianKuCunText;
	public Text shengYuBaoZhiQiText;

	/// <summary>
	/// Set by ShowShiCaiXiangQing. The refresh and discard handlers read it, so they rely on the
	/// popup having been opened first.
	/// </summary>
	private KuCunShiCai xiangQingKuCunShiCai;

	private List<PreKuCunShiCaiItem> kuCunShiCaiItemList = new List<PreKuCunShiCaiItem>();

	private List<GameObject> taiZiGoList = new List<GameObject>();
	/// <summary>
	/// Vertical offset between the two grids. It is captured once so the shelf grid can follow the
	/// item grid.
	/// </summary>
	private float taiZiContentPosition;

	void Start()
	{
		taiZiContentPosition = shiCaiGrid.transform.localPosition.y - taiZiGrid.transform.localPosition.y;

	}

	void Update()
	{
		// Runs every frame so the shelf rows scroll together with the item cells.
		taiZiGrid.transform.localPosition = new Vector3(0, shiCaiGrid.transform.localPosition.y - taiZiContentPosition , 0);
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		RefreshShiCai();
	}

	void RefreshShiCai()
	{
		foreach (PreKuCunShiCaiItem item in kuCunShiCaiItemList)
		{
			Destroy(item.gameObject);
		}
		kuCunShiCaiItemList.Clear();

		foreach (GameObject go in taiZiGoList)
		{
			Destroy(go);
		}
		taiZiGoList.Clear();

		List<KuCunShiCai> kuCunList = new List<KuCunShiCai>();
		foreach (KeyValuePair<int, KuCunShiCai> _pair in GameDatas.shiCaiKuCuns)
		{
			kuCunList.Add(_pair.Value);
		}

		// Sorts by the first value from GetMinBaoZhiQi, smallest first. Ties are broken by
		// ingredient id, so the order is the same on every rebuild.
		kuCunList.Sort((KuCunShiCai sc1, KuCunShiCai sc2) =>
			{
				int _baoZhiQi1 = sc1.GetMinBaoZhiQi()[0];
				int _baoZhiQi2 = sc2.GetMinBaoZhiQi()[0];
				if (_baoZhiQi1 == _baoZhiQi2)
				{
					return sc1.shiCaiId - sc2.shiCaiId;
				}
				else
				{
					return _baoZhiQi1 - _baoZhiQi2;
				}
			});

		foreach (KuCunShiCai scKu in kuCunList)
		{
			PreKuCunShiCaiItem item = Instantiate(preShiCaiItemGo, shiCaiGrid.transform).GetComponent<PreKuCunShiCaiItem>();
			kuCunShiCaiItemList.Add(item);
			item.SetKuCunShiCai(scKu);
		}

		int _shiCaiNum = GameDatas.shiCaiKuCuns.Count;
		int _row = shiCaiGrid.constraintCount;
		// Rows, rounded up. 10 ingredients in 4 columns give 3 rows. The extra 100 units of height
		// leave space below the last row.
		int _col = (_shiCaiNum + _row - 1) / _row;
		float _gridHeight = _col * shiCaiGrid.cellSize.y;
		_gridHeight += (_col - 1) * shiCaiGrid.spacing.y;
		shiCaiGrid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _gridHeight + 100.0f);

		// One shelf object per row of ingredient cells.
		for (int i = 0;i < _col;++i)
		{
			GameObject go = Instantiate(preKuCunTaiZiItemGo, taiZiGrid.transform);
			taiZiGoList.Add(go);
		}
	}

	public void RefreshShiCaiKuCun()
	{
		// Skipped while the panel is hidden, since ShowPanel rebuilds everything anyway.
		if (gameObject.activeSelf == false)
		{
			return;
		}
		// Updates amounts in place without a rebuild, so the cell order from the last rebuild
		// stays.
		foreach (PreKuCunShiCaiItem item in kuCunShiCaiItemList)
		{
			item.RefreshKuCun();
		}
		if (shiCaiXiangQingGo.activeInHierarchy)
		{
			ShowShiCaiXiangQing(xiangQingKuCunShiCai);
		}
	}

	override public void OnCloseButtonClick()
	{
		base.OnCloseButtonClick();
		// Closing returns to the management panel.
		GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
	}

	public void ShowShiCaiXiangQing(KuCunShiCai kuCunShiCai)
	{
		shiCaiXiangQingGo.SetActive(true);
		xiangQingKuCunShiCai = kuCunShiCai;
		XiangQingShiCaiNameText.text = GameDatas.shiCaiDatas[kuCunShiCai.shiCaiId].shiCaiName;
		caiGouRiQiText.text = string.Empty;
		dangQianKuCunText.text = string.Empty;
		shengYuBaoZhiQiText.text = string.Empty;
		// The three columns are built as parallel multi-line texts. A line break goes before every
		// entry except the first, so the rows line up.
		List<string> _caiGouRiQiList = kuCunShiCai.GetSortCaiGouRiQi();
		int _index = 1;
		foreach (string _riQi in _caiGouRiQiList)
		{
			if (caiGouRiQiText.text != string.Empty)
			{
				caiGouRiQiText.text += "\r\n";
				dangQianKuCunText.text += "\r\n";
				shengYuBaoZhiQiText.text += "\r\n";
			}
			// The first column shows a 1-based batch number, not the purchase date key.
			caiGouRiQiText.text += (_index++).ToString();
			// Amounts are stored in thousandths of a kilogram, so 2500 becomes 2.5 before
			// formatting.
			dangQianKuCunText.text += CommonDefine.NumberToString(((float)kuCunShiCai.shiCaiDatas[_riQi]) / 1000)+"KG";
			shengYuBaoZhiQiText.text += RoleController.GetKuCunShiCaiShengYuBaoZhiQi(kuCunShiCai.shiCaiId, _riQi) + "天";
		}
		// The popup height follows the text height of the first column, which has as many lines as
		// the other two.
		xiangQingRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, caiGouRiQiText.preferredHeight);
	}

	public void OnShiCaiXiangQingCommitButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		shiCaiXiangQingGo.SetActive(false);
	}

	public void OnShiCaiXiangQingChuLiGuoQiClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		// Expired batches are those with a remaining shelf life of 0 or less. They are collected
		// first so the prompt can show their total weight and the removal can run later, in the
		// confirm callback.
		Dictionary<string, int> _guoQiShiCais = new Dictionary<string, int>();
		foreach(KeyValuePair<string, int> _pair in xiangQingKuCunShiCai.shiCaiDatas)
		{
			if(RoleController.GetKuCunShiCaiShengYuBaoZhiQi(xiangQingKuCunShiCai.shiCaiId,_pair.Key) <= 0)
			{
				_guoQiShiCais.Add(_pair.Key, _pair.Value);
			}
		}

		if (_guoQiShiCais.Count == 0)
		{
			GameManager.gameManagerInsta.ShowPromptText("当前无过期食材", true);
			return;
		}
		{
			int _sum=0;
			foreach (KeyValuePair<string, int> _pair in _guoQiShiCais)
			{
				_sum += _pair.Value;
			}
			GameManager.gameManagerInsta.selectPanel.ShowPanel("是否立即丢弃已过期的【" + GameDatas.shiCaiDatas[xiangQingKuCunShiCai.shiCaiId].shiCaiName + "】x" + CommonDefine.NumberToString(((float)_sum)/1000) + "KG", "取  消", "丢  弃",
				(int index) =>
				{
					// Index 0 is the cancel button.
					if (index == 0)
					{
						return;
					}
					foreach (KeyValuePair<string, int> _pair in _guoQiShiCais)
					{
						xiangQingKuCunShiCai.shiCaiDatas.Remove(_pair.Key);
						// Once the last batch is gone, the whole ingredient entry is removed from
						// stock.
						if (xiangQingKuCunShiCai.shiCaiDatas.Count == 0)
						{
							GameDatas.shiCaiKuCuns.Remove(xiangQingKuCunShiCai.shiCaiId);
						}
					}
					GameManager.gameManagerInsta.ShowPromptText("过期库存食材处理成功！", false);
					// Closes the popup, rebuilds the grid from the changed stock, refreshes the
					// availability flag and saves.
					OnShiCaiXiangQingCommitButtonClick();
					RefreshShiCai();
					GameManager.gameManagerInsta.RefreshKeYongFlg();
					GameDatas.SaveKuCunShiCais();
				}, true);
		}

	}

}
