/*
 * Creates the technology cells once. On each show it refreshes every cell and writes the current
 * bonus for four service types into one label. Each bonus comes from the technology id stored in
 * GameDatas.keJis for that type. That id is looked up in GameDatas.keJiDatas, and the value is
 * read from that entry's per-type table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeJiPanel : BaseErJiPanel
{
	public GameObject preKeJiItemGo;
	public GridLayoutGroup grid;
	public Text keJiJiaChengText;

	[HideInInspector]
	public List<PreKeJiItem> keJiItemList = new List<PreKeJiItem>();
	void Start()
	{
	}

	void Update()
	{

	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		// Cells are created only on the first show. Later shows only refresh them.
		if (keJiItemList.Count == 0)
		{
			// The cell count is the data count in whole tens, times four. 25 entries give 25/10*4
			// = 8 cells.
			int _num = GameDatas.keJiDatas.Count / GameDatas.KeJiItemDengJiCount * 4;
			for (int i = 0;i < _num;++i)
			{
				PreKeJiItem keJiItem = Instantiate(preKeJiItemGo, grid.transform).GetComponent<PreKeJiItem>();
				keJiItem.SetKeJiItemId(i);
				keJiItemList.Add(keJiItem);
			}
		}
		RefreshPanel();
	}

	public void RefreshPanel()
	{
		foreach (PreKeJiItem keJiItem in keJiItemList)
		{
			keJiItem.RefreshKeJiItem();
		}

		int _zhuCan = 0;
		int _chuCan = 0;
		int _yongCan = 0;
		int _qingJie = 0;
		// A type with no entry in keJis keeps a bonus of 0.
		if (GameDatas.keJis.ContainsKey(enKeJiType.ZhuCan))
		{
			_zhuCan = GameDatas.keJiDatas[GameDatas.keJis[enKeJiType.ZhuCan]].jiHuoZengJiaXiaoLv[enKeJiType.ZhuCan];
		}
		if (GameDatas.keJis.ContainsKey(enKeJiType.ChuCan))
		{
			_chuCan = GameDatas.keJiDatas[GameDatas.keJis[enKeJiType.ChuCan]].jiHuoZengJiaXiaoLv[enKeJiType.ChuCan];
		}
		if (GameDatas.keJis.ContainsKey(enKeJiType.YongCan))
		{
			_yongCan = GameDatas.keJiDatas[GameDatas.keJis[enKeJiType.YongCan]].jiHuoZengJiaXiaoLv[enKeJiType.YongCan];
		}
		if (GameDatas.keJis.ContainsKey(enKeJiType.QingJie))
		{
			_qingJie = GameDatas.keJiDatas[GameDatas.keJis[enKeJiType.QingJie]].jiHuoZengJiaXiaoLv[enKeJiType.QingJie];
		}

		keJiJiaChengText.text = "当前科技加成：\r\n点餐效率+" + CommonDefine.NumberToString(_zhuCan) +
			"、出菜效率+" + CommonDefine.NumberToString(_chuCan) +
			"\r\n用餐效率+" + CommonDefine.NumberToString(_yongCan) +
			"、清洁效率+" + CommonDefine.NumberToString(_qingJie);

	}
}
