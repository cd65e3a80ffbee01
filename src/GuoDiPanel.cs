/*
 * Builds the cooking-station grid once, on first show. Cells are ordered back and forth row by
 * row, and the grid is sized to fit them. Every show then adds up the station levels into the
 * daily guest capacity label. The created items stay in guoDiItemList and are reused later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuoDiPanel : BaseErJiPanel
{
	public GameObject preGuoDiItemGo;
	public GridLayoutGroup grid;
	public Text keLiuLiangText;

	[HideInInspector]
	public List<PreGuoDiItem> guoDiItemList = new List<PreGuoDiItem>();

	void Start()
	{

	}

	void Update()
	{

	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		// Items are built only the first time. Later shows reuse them and only refresh the
		// capacity text.
		if (guoDiItemList.Count == 0)
		{
			for (int i = 0;i < GameDatas.guoDiDatas.Count;++i)
			{
				PreGuoDiItem _item = Instantiate(preGuoDiItemGo, grid.transform).GetComponent<PreGuoDiItem>();
				_item.SetIndex(i, grid.constraintCount);
				guoDiItemList.Add(_item);
			}
			// Even rows run left to right and odd rows right to left. With 3 columns, grid indices
			// 0..5 sort as 0,1,2,5,4,3, so data entry 3 lands in the cell at grid index 5.
			guoDiItemList.Sort((PreGuoDiItem gd1, PreGuoDiItem gd2) =>{
				int _index1 = gd1.gridIndex / grid.constraintCount;
				int _index2 = gd2.gridIndex / grid.constraintCount;
				if (_index1 == _index2)
				{
					if (_index1 % 2 == 0)
					{
						return gd1.gridIndex - gd2.gridIndex;
					}
					else
					{
						return gd2.gridIndex - gd1.gridIndex;
					}
				}
				else
				{
					return _index1 - _index2;
				}
			});
			for (int i = 0;i < guoDiItemList.Count;++i)
			{
				// The data is looked up by key i, so the keys must run from 0 to Count-1.
				guoDiItemList[i].SetGuoDiData(GameDatas.guoDiDatas[i]);
			}
			int _gdNum = guoDiItemList.Count;
			int _row = grid.constraintCount;
			// Row count, rounded up. 7 stations in 3 columns give (7+2)/3 = 3 rows, so the height
			// is 3 cells plus 2 gaps.
			int _col = (_gdNum + _row - 1) / _row;
			float _gridHeight = _col * grid.cellSize.y;
			_gridHeight += (_col - 1) * grid.spacing.y;
			grid.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _gridHeight + 0f);
		}
		RefreshJiChuKeLiuLiang();
	}

	public void RefreshJiChuKeLiuLiang()
	{
		int _num = 0;
		foreach(KeyValuePair<int, GuoDiData> _pair in GameDatas.guoDiDatas)
		{
			// Capacity is the plain sum of every station's level.
			_num += _pair.Value.guoDiDengJi;
		}
		keLiuLiangText.text = "+" + CommonDefine.NumberToString(_num) + "/天";
	}
}
