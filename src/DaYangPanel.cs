/*
 * Builds the day-end report from shared GameDatas counters: customers served and dining, sales
 * income, purchase spending, the daily share of active promotions, fixed daily costs and today's
 * net profit. ShowPanel(bool) picks the mode: a view-only report with a close button, a pay mode
 * with the pay button, or a bankrupt view that overrides both whenever GameDatas.isPoChan is set.
 * RefreshPanel stores the net profit in a field that paying reads, so a payment must always follow
 * a refresh. Paying either deducts the total costs and ends the day, or marks the game bankrupt
 * when funds fall short and the loan is declined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DaYangPanel : BaseErJiPanel
{
	public Image titleImage;
	public Sprite jinRiShuJuSprite;
	public Sprite yiDaYangSprite;
	public Sprite yiPoChanSprite;

	public Text jinRiShuJuText;
	public Text zuJinHeRenGongFeiYongText;
	public Text jiXiaoKaoHeText;
	public Text riCunLiRunText;

	public GameObject closeButton;
	public GameObject zhiFuButton;
	public GameObject yiPoChanFlgGo;

	public GameObject bkGo;

	/// <summary>
	/// True when the panel was opened to pay the day's costs rather than only to view today's
	/// figures.
	/// </summary>
	private bool isDaYang;
	/// <summary>
	/// Today's net profit from the last RefreshPanel. DoZhiFu adds it to the franchise totals and
	/// to the profit history.
	/// </summary>
	private double jinRiCunLiRun;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void ShowPanel(bool isDaYang)
	{
		base.ShowPanel();
		this.isDaYang = isDaYang;
		RefreshPanel();
	}

	void RefreshPanel()
	{
		// Every button and marker starts hidden, so only the branch chosen at the end turns its
		// own ones back on.
		closeButton.SetActive(false);
		zhiFuButton.SetActive(false);
		bkGo.SetActive(false);
		yiPoChanFlgGo.SetActive(false);

		string currentDateDayString = RoleController.GetGameDateTimeString(GameDatas.GetCurrentDateDay());

		// Income is each dish's units sold today times its sale price, summed over the entries
		// under today's date key. With no entry for today it stays 0.
		double jinRiCaiPinShouJia = 0;
		if(GameDatas.riCaiPinXiaoLiangs.ContainsKey(currentDateDayString))
		{
			foreach (KeyValuePair<int, int> keyValuePair in GameDatas.riCaiPinXiaoLiangs[currentDateDayString])
			{
				jinRiCaiPinShouJia += GameDatas.caiPinDatas[keyValuePair.Key].GetCaiPinShouJia() * keyValuePair.Value;
			}
		}

		string jiaoSu = "-";
		if(GameDatas.jinRiJieDaiGuKeShu != 0)
		{
			// Share of served customers who dined, as a percent: 40 diners out of 50 served shows
			// 80. With nobody served it stays a dash, so there is no division by zero.
			jiaoSu = CommonDefine.NumberToString((double)GameDatas.jinRiYongCanGuKeShu / GameDatas.jinRiJieDaiGuKeShu * 100);
		}

		double huaFei = 0;
		foreach (var keyValuePair in GameDatas.xuanChuanDatas)
		{
			// Each active promotion counts its cost at its last level divided by its duration. For
			// example, a cost of 7000 over 7 adds 1000 for today.
			if(keyValuePair.Value.IsXuanChuanShengXiao())
			{
				huaFei += keyValuePair.Value.GetXuanChuanFeiYong(keyValuePair.Value.lastXuanChuanJiBie)
				          / keyValuePair.Value.chiXuShiJian;
			}
		}

		string hongSe = "<color=#A62E14>";

		jinRiShuJuText.text = "今日接待顾客：" + hongSe + CommonDefine.NumberToString(GameDatas.jinRiJieDaiGuKeShu) +
		                      "</color>\r\n" + "今日用餐顾客：" + hongSe + CommonDefine.NumberToString(GameDatas.jinRiYongCanGuKeShu) + "（"
		                      + jiaoSu + "%）</color>\r\n" + "今日营业收入：" + hongSe + CommonDefine.NumberToString(jinRiCaiPinShouJia) + "元" +
		                      "</color>\r\n" + "今日采购支出：" + hongSe + CommonDefine.NumberToString(GameDatas.jinRiCaiGouZhiChu) + "元" +
		                      "</color>\r\n" + "宣传费用平摊：" + hongSe + CommonDefine.NumberToString(huaFei) + "元</color>";

		//每桌点餐时间：平均1.2分钟、最大5分钟
		//每桌出菜时间：平均1.4分钟、最大8分钟
		//每桌清洁时间：平均0.8分钟、最大6分钟
		if(GameDatas.jinRiYongCanGuKeShu == 0)
		{
			// With no diners there is nothing to average over, so dashes are shown instead.
			jiXiaoKaoHeText.text = "每桌点餐时间：平均-分钟、最大-分钟\r\n每桌出菜时间：平均-分钟、最大-分钟\r\n每桌清洁时间：平均-分钟、最大-分钟";
		}
		else
		{
			// Slot 0 of each jiXiaoDatas entry is divided by today's diners to give the average,
			// and slot 1 is shown as the maximum.
			jiXiaoKaoHeText.text = "每桌点餐时间：" + hongSe + "平均" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.DianCan][0]/GameDatas.jinRiYongCanGuKeShu) + "分钟、最大" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.DianCan][1]) + "分钟</color>\r\n" +
			                       "每桌出菜时间：" + hongSe + "平均" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.ChuCai][0]/GameDatas.jinRiYongCanGuKeShu) + "分钟、最大" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.ChuCai][1]) + "分钟</color>\r\n" +
			                       "每桌清洁时间：" + hongSe + "平均" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.QingJie][0]/GameDatas.jinRiYongCanGuKeShu) + "分钟、最大" + CommonDefine.NumberToString(GameDatas.jiXiaoDatas[enJiXiaoKaoHe.QingJie][1]) + "分钟</color>";
		}

		//租金：120万
		//人为费用：60万
		//贷款：20万
		//合计：1200万元（较上一天-10%）
		List<double> riFeiYongList = GetRiZhiChu();
		// The remaining principal is appended only when it is not zero.
		double shengYuDaiKuan = RoleController.GetShengYuDaiKuanBenJin();
		zuJinHeRenGongFeiYongText.text
			= "店铺租金：" + hongSe + CommonDefine.NumberToString(riFeiYongList[0]) + "元" +
			  "</color>\r\n" + "维护费用：" + hongSe + CommonDefine.NumberToString(riFeiYongList[1]) + "元" +
			  "</color>\r\n" + "人员工资：" + hongSe + CommonDefine.NumberToString(riFeiYongList[2]) + "元" +
			  "</color>\r\n" + "银行贷款：" + hongSe + CommonDefine.NumberToString(riFeiYongList[3]) + "元" +
			  "</color>" + (shengYuDaiKuan == 0 ? "" : (hongSe + "（剩余本金" + CommonDefine.NumberToString(shengYuDaiKuan) + "元）</color>"))+ "\r\n" + "合计："
			  + hongSe + CommonDefine.NumberToString(riFeiYongList[0] + riFeiYongList[1] + riFeiYongList[2] + riFeiYongList[3])
			  + "元</color>";

		// Summed only over unlocked dishes, as today's sales of each dish times its per-unit
		// profit.
		double jinRiLiRun = 0;
		foreach (KeyValuePair<int, CaiPin> keyValuePair in GameDatas.caiPinDatas)
		{
			if(keyValuePair.Value.isJieSuo)
			{
				jinRiLiRun += keyValuePair.Value.GetJinRiXiaoShou() * keyValuePair.Value.GetCaiPinLiRun();
			}
		}

		string pingJunMaoLiRun = "-";
		if(GameDatas.jinRiYongCanGuKeShu != 0)
		{
			// For example, a total of 3000 over 60 diners shows 50.
			pingJunMaoLiRun = CommonDefine.NumberToString(jinRiLiRun/GameDatas.jinRiYongCanGuKeShu);
		}

		riCunLiRunText.text = "平均毛利润：" + hongSe + pingJunMaoLiRun + "元/客流量</color>";

		// Net profit is income minus purchases minus the promotion share, then minus the cost
		// total at index 4 of GetRiZhiChu.
		double jinRiCunLiRun = jinRiCaiPinShouJia - GameDatas.jinRiCaiGouZhiChu - huaFei;

		jinRiCunLiRun -= riFeiYongList[4];
		riCunLiRunText.text += "\r\n今日纯利润：" + hongSe + CommonDefine.NumberToString(jinRiCunLiRun) + "元</color>";

		// Copies the local value into the field, so a later payment uses the exact figure just
		// shown.
		this.jinRiCunLiRun = jinRiCunLiRun;

		// Bankruptcy is checked first, so a bankrupt game never shows the pay or close button,
		// whatever mode was requested.
		if(GameDatas.isPoChan)
		{
			yiPoChanFlgGo.SetActive(true);
			bkGo.SetActive(true);
			titleImage.sprite = yiPoChanSprite;
		}
		else if(isDaYang)
		{
			zhiFuButton.SetActive(true);
			bkGo.SetActive(true);
			titleImage.sprite = yiDaYangSprite;

			// When the tutorial sits at either of these two steps, its current hint is hidden and
			// it moves on to the ZhiFuFeiYong step.
			if(GameDatas.currentZhiDao == enZhiDao.DianJiYingYe2 ||
			   GameDatas.currentZhiDao == enZhiDao.DianJiDaYang)
			{
				GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoItemList[(int) GameDatas.currentZhiDao].gameObject.SetActive(false);
				GameDatas.currentZhiDao = enZhiDao.ZhiFuFeiYong;
			}
		}
		else
		{
			closeButton.SetActive(true);
			titleImage.sprite = jinRiShuJuSprite;
		}

		// Sizes the title image to whichever of the three sprites was just assigned.
		titleImage.SetNativeSize();
	}

	/// <summary>
	/// Returns five values in a fixed order that callers index by position: rent, maintenance for
	/// the current table count, wages of all chefs and waiters, loan payments, and their total at
	/// index 4.
	/// </summary>
	List<double> GetRiZhiChu()
	{
		List<double> returnList = new List<double>();

		double riZuJin = RoleController.GetRiZuJin();

		double dianJiRenYuanGongZi = 0;
		foreach (ChuShi chuShi in GameDatas.chuShis)
		{
			dianJiRenYuanGongZi += chuShi.GetXinZi();
		}

		foreach (FuWuYuan fuWuYuan in GameDatas.fuWuYuans)
		{
			dianJiRenYuanGongZi += fuWuYuan.GetXinZi();
		}

		double weiFuFeiYong = RoleController.GetRiWeiFuFeiYong(GameDatas.zhuoZis.Count);

		double dianJiDaiKuan = 0;
		foreach (KeyValuePair<DateTime, double> keyValuePair in GameDatas.daiKuanDatas)
		{
			// Only loans whose date key is on or before the current day are charged. Each adds
			// value / 7 * 1.2, so a 7000 loan adds 1200.
			if(keyValuePair.Key <= GameDatas.GetCurrentDateDay())
			{
				dianJiDaiKuan += keyValuePair.Value / GameDatas.DaiKuanQiXian * 1.2f;
			}
		}

		returnList.Add(riZuJin);
		returnList.Add(weiFuFeiYong);
		returnList.Add(dianJiRenYuanGongZi);
		returnList.Add(dianJiDaiKuan);

		double heji = 0;
		foreach (double riFeiYong in returnList)
		{
			heji += riFeiYong;
		}
		returnList.Add(heji);

		return returnList;
	}

	public void OnZhiFuButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		List<double> riFeiYongList = GetRiZhiChu();
		double feiYong = riFeiYongList[4];

		// When costs exceed funds, the player is offered a loan for just the shortfall. For
		// example, costs of 5000 with 3000 in funds ask for 2000.
		if(feiYong > GameDatas.roleJiaMiData.ziJin)
		{
			GameManager.gameManagerInsta.ShowDaiKuanSelect(feiYong - GameDatas.roleJiaMiData.ziJin, delegate(bool isDaiKuan)
			{
				if(isDaiKuan)
				{
					DoZhiFu(feiYong);
				}
				else
				{
					// Declining saves the bankrupt flag and refreshes, which switches the panel to
					// its bankrupt view before the notice appears.
					GameDatas.isPoChan = true;
					GameDatas.SaveIsPoChan();
					RefreshPanel();

					GameManager.gameManagerInsta.selectPanel.ShowPanel(
						"您的信用贷款额度不足，无法完成今日的费用支付，店铺宣布破产！\r\n\r\n<欢迎加入玩家交流QQ群：" +
						GameDatas.qqQun + "，与其他玩家交流经验>", "确  定", null, false);
				}
			});

			// Returns here because any payment happens inside the callback.
			return;
		}

		DoZhiFu(feiYong);
	}

	void DoZhiFu(double feiYong)
	{
		RoleController.DoZiJinBianHua(-feiYong);

		//连锁加盟处理运营利润
		foreach (KeyValuePair<int, LianSuoJiaMengData> keyValuePair in GameDatas.lianSuoJiaMengDatas)
		{
			LianSuoJiaMengData lianSuoJiaMengData = keyValuePair.Value;

			// Franchises flagged isKeLingQu are skipped, so their totals do not grow while that
			// flag is set.
			if(lianSuoJiaMengData.isKeLingQu)
			{
				continue;
			}

			FangChanData fangChanData = RoleController.GetLianSuoToFangChan(keyValuePair.Key);
			// Every other franchise gains 0.001 of its property's listed price (1000 for a
			// 1,000,000 property) plus today's net profit from this shop.
			lianSuoJiaMengData.guDingShouYi += fangChanData.guaPaiJiaGe*0.001f;
			lianSuoJiaMengData.zongDianZhouLiRu += jinRiCunLiRun;
		}
		GameDatas.SaveLianSuoJiaMengDatas();

		GameDatas.riLiRuns.Add(jinRiCunLiRun);
		// Keeps at most the 30 most recent daily profits by dropping the oldest.
		if(GameDatas.riLiRuns.Count > GameDatas.RiLiRunTianShu)
		{
			GameDatas.riLiRuns.RemoveAt(0);
		}
		GameDatas.SaveRiLiRun();

		// The panel hides before DoOneDayOver runs, so the next day starts with the report closed.
		gameObject.SetActive(false);
		RoleController.DoOneDayOver();
	}

	public override void OnCloseButtonClick()
	{
		base.OnCloseButtonClick();
		// Closing returns to the management menu.
		GameManager.gameManagerInsta.guanLiPanel.ShowPanel();
	}

	public void OnPingJunMaoLiRunShuoMingButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		GameManager.gameManagerInsta.selectPanel.ShowPanel("平均毛利润计算方式：\r\n" +
		" (今日销售收入 - 消耗食材成本) / 今日用餐顾客数" +
		"\r\n\r\n" + "平均毛利润是一个衡量店铺盈利能力的重要参数，在进行店铺宣传活动时，若宣传的获客成本高于平均毛利润，则表示" +
		"本次宣传活动将出现亏损。\r\n※程序员：请一定一定一定要注意获客成本和平均毛利润的关系，玩家之间巨大的纯利润差异一般都是这里导致的。"
		, "确  定", null, true);
	}

	public void OnPoChanButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();
		// From the bankrupt view, the only way on is leaving the current slot.
		GameManager.gameManagerInsta.mainUIPanel.DoTuiChuCunDang();
	}

	public void OnJiXiaoKaoHeShuoMingButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonSound();

		GameManager.gameManagerInsta.selectPanel.ShowPanel("【点餐速度和清洁速度】" +
			"点餐和清洁是服务员的工作，若你发现这两项速度太慢，可考虑多招聘几个服务员。\r\n\r\n" +
			"【出菜速度】" +
			"出菜是厨师的工作，若你发现出菜速度太慢，你需要考虑多招几个厨师或者提升厨师评级。\r\n\r\n" +
			"特别注意：厨师只能出评级不高于自己的菜品，若是由于能出菜品的高星级厨师数量不够，你只招聘新厨师是无法提升出菜速度的。\r\n" +
			"※程序员：你最好不要把厨师经验集中给某一个厨师升级，最理想的状态是平均给所有厨师升级，否则你会崩溃的…", "确  定", null, true);
	}
}
