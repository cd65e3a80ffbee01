/*
 * Shows one cook's card: stars, title, wage, experience to the next star, speed and share of
 * today's orders. It also handles the two actions on it. Dismissing pays 30 days' wages, taking a
 * loan if funds are short. Promoting spends the shared pool of assignable cook experience, paying
 * funds for any shortfall. Both actions confirm through selectPanel, save through GameDatas, and
 * refresh the cook panel afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 厨师项预设
/// </summary>
public class PreChuShiItem : MonoBehaviour
{
    /// <summary>
    /// 星级图片集合
    /// </summary>
    public List<Image> starImageList = new List<Image>();

    /// <summary>
    /// 厨师名称文本
    /// </summary>
    public Text chuShiNameText;

    /// <summary>
    /// 薪资文本
    /// </summary>
    public Text xinZiText;

    /// <summary>
    /// 经验文本
    /// </summary>
    public Text jingYanText;

    /// <summary>
    /// 出菜速度文本
    /// </summary>
    public Text chuCaiSuDuText;

    /// <summary>
    /// 今日出菜文本
    /// </summary>
    public Text jinRiChuCaiText;

    /// <summary>
    /// 可升星标识GO
    /// </summary>
    public GameObject keShengXingFlg;

    /// <summary>
    /// 厨师
    /// </summary>
    public ChuShi chuShi;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置厨师数据
    /// </summary>
    /// <param name="chuShi"></param>
    public void SetChuShiData(ChuShi chuShi)
    {
        this.chuShi = chuShi;
        RefreshChuShiData();
    }

    /// <summary>
    /// 刷新厨师数据
    /// </summary>
    public void RefreshChuShiData()
    {
        for (int i = 0; i < starImageList.Count; i++)
        {
            // The star count from GetChuShiXingJi picks the material for each star image and also
            // indexes chuShiXingJiStrings for the title.
            if (i + 1 <= chuShi.GetChuShiXingJi())
            {
                starImageList[i].material = CommonDefine.GetImageMaterial(false);
            }
            else
            {
                starImageList[i].material = CommonDefine.GetImageMaterial(true);
            }
        }
        chuShiNameText.text = "人员职位：" + GameDatas.chuShiXingJiStrings[chuShi.GetChuShiXingJi()] + "." + chuShi.chuShiName;
        xinZiText.text = "人员薪资：" + CommonDefine.NumberToString(chuShi.GetXinZi()) + "元/天";
        if (chuShi.GetChuShiXingJi() == GameDatas.MaxXingJi)
        {
            jingYanText.text = "晋升经验：-";
        }
        else
        {
            // Experience still needed is the next star's order count minus the orders already
            // cooked. For example, a threshold of 300 with 220 cooked shows 80. At five stars "-"
            // is shown, because there is no next threshold.
            jingYanText.text = "晋升经验：" + CommonDefine.NumberToString(GameDatas.XingJiChuCaiCiShus[chuShi.GetChuShiXingJi() + 1] - chuShi.yiChuCaiCiShu);
        }
        chuCaiSuDuText.text = "出菜速度：" + chuShi.GetChuCaiSuDu() + "分钟/份";

        int zongCanShu = RoleController.GetJinRiZongDianCanShu();
        jinRiChuCaiText.text = "今日出菜比例：";
        // No orders today would mean dividing by zero, so the share shows "-%".
        if (zongCanShu == 0)
        {
            jinRiChuCaiText.text += "-%";
        }
        else
        {
            // Float division, so a cook with 12 of 40 orders shows 30 rather than 0.
            float bili = (float)chuShi.jinRiChuCai / zongCanShu;
            jinRiChuCaiText.text += CommonDefine.NumberToString(bili * 100) + "%";
        }

        keShengXingFlg.SetActive(chuShi.IsShowKeYong());
    }

    /// <summary>
    /// 厨师Button Click
    /// </summary>
    public void OnChuShiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Compensation is 30 days of the current wage. For example, 200 元/天 gives 6000 元.
        int peiChangJin = chuShi.GetXinZi() * 30;
        GameManager.gameManagerInsta.selectPanel.ShowPanel("解雇该名厨师需要支付" + CommonDefine.NumberToString(peiChangJin) + "元赔偿金，是否确认解雇该名厨师？", "解  雇", "取  消", (index) =>
        {
            // In this dialog "解雇" is the first button (index 0) and "取消" the second, so index 1
            // cancels. This is the reverse of the other dialogs here.
            if (index == 1)
            {
                return;
            }
            // Staff can only be dismissed while the shop is waiting to open.
            if (GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.DaiYingYe)
            {
                GameManager.gameManagerInsta.ShowPromptText("只有在" + CommonDefine.GetEnumDescription(enHuoGuoDianStatus.DaiYingYe) + "状态下可以解雇员工。", true);
                return;
            }
            if (GameDatas.roleJiaMiData.ziJin < peiChangJin)
            {
                // The loan offer covers only the shortfall. The compensation is paid only if the
                // loan is accepted.
                GameManager.gameManagerInsta.ShowDaiKuanSelect(peiChangJin - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                {
                    if (isDaiKuan)
                    {
                        //执行赔偿
                        DoZhiFuPeiChangJin(peiChangJin);
                    }
                });
            }
            else
            {
                //执行赔偿
                DoZhiFuPeiChangJin(peiChangJin);
            }
        }, true);
    }

    /// <summary>
    /// 执行支付补偿金
    /// </summary>
    /// <param name="peiChangJin"></param>
    private void DoZhiFuPeiChangJin(double peiChangJin)
    {
        // Funds are reduced, the cook is removed and saved, and then the panel is rebuilt.
        RoleController.DoZiJinBianHua(-peiChangJin);
        GameDatas.chuShis.Remove(chuShi);
        GameDatas.SaveChuShiDatas();
        GameManager.gameManagerInsta.chuShiPanel.RefreshPanel(false);
    }

    /// <summary>
    /// 可升星Button Click
    /// </summary>
    public void OnShengXingButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        int nowXingJi = chuShi.GetChuShiXingJi();
        if (nowXingJi == GameDatas.MaxXingJi)
        {
            GameManager.gameManagerInsta.ShowPromptText("已达最大星级，无法再提升", true);
            return;
        }
        //消耗的经验
        List<int> jingYans = chuShi.GetShengJiJingYan();
        // Adds the missing experience for a moment so the wage and speed at the next star can be
        // read, then takes it back. The cook's data ends the same as before.
        int chaJingYan = GameDatas.XingJiChuCaiCiShus[nowXingJi + 1] - chuShi.yiChuCaiCiShu;
        chuShi.yiChuCaiCiShu += chaJingYan;
        int chuShiXinZi = chuShi.GetXinZi();
        double needChuCaiSpeed = chuShi.GetChuCaiSuDu();
        chuShi.yiChuCaiCiShu -= chaJingYan;

        // The experience cost shown here is the gap between the two values from GetShengJiJingYan.
        // The same gap is charged in needJingYan below.
        string shuoMing = "消耗" + CommonDefine.NumberToString(jingYans[1] - jingYans[0])
            + "点可分配厨师经验将该名厨师的评级晋升至" + (chuShi.GetChuShiXingJi() + 1) + "星，晋升后该厨师薪资变为"
            + CommonDefine.NumberToString(chuShiXinZi) + "元/天、出菜速度变为" + CommonDefine.NumberToString(needChuCaiSpeed) + "分钟/份，是否立即晋升该厨师的评级？";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(shuoMing, "取  消", "确  定", (index) =>
        {
            if (index == 0)
            {
                return;
            }
            // Checks the five-star limit again inside the callback, because the cook may have
            // changed while the dialog was open.
            if (chuShi.GetChuShiXingJi() == GameDatas.MaxXingJi)
            {
                GameManager.gameManagerInsta.ShowPromptText("已达最大星级，无法再提升", true);
                return;
            }
            int needJingYan = jingYans[1] - jingYans[0];
            if (GameDatas.roleJiaMiData.keFenPeiChuShiJingYan < needJingYan)
            {
                // Each point of missing experience costs 10 元. For example, needing 500 with 320
                // in the pool costs (500 − 320) × 10 = 1800 元.
                double ziJinHuaFei = (needJingYan - GameDatas.roleJiaMiData.keFenPeiChuShiJingYan) * GameDatas.ChuShiZiJinShengXing;
                GameManager.gameManagerInsta.selectPanel.ShowPanel("可分配厨师经验不足，可花费" + CommonDefine.NumberToString(ziJinHuaFei) + "元资金补足经验，是否使用资金晋升该厨师的评级？", "取  消", "晋  升", (index2) =>
                {
                    if (index2 == 0)
                    {
                        return;
                    }
                    // Funds are checked only after the second confirmation. If they are short,
                    // nothing is spent and the cook is unchanged.
                    if (GameDatas.roleJiaMiData.ziJin < ziJinHuaFei)
                    {
                        GameManager.gameManagerInsta.ShowPromptText("资金不足，晋升失败", true);
                        return;
                    }
                    RoleController.DoZiJinBianHua(-ziJinHuaFei);
                    DoJinSheng(needJingYan);

                }, true);
            }
            else
            {
                DoJinSheng(needJingYan);
            }

        }, true);
    }

    /// <summary>
    /// 执行晋升
    /// </summary>
    /// <param name="needJingYan"></param>
    private void DoJinSheng(int needJingYan)
    {
        // The pool pays what it can. When it falls short it is emptied, because the rest was
        // already paid for with funds.
        if (GameDatas.roleJiaMiData.keFenPeiChuShiJingYan >= needJingYan)
        {
            GameDatas.roleJiaMiData.keFenPeiChuShiJingYan -= needJingYan;
        }
        else
        {
            GameDatas.roleJiaMiData.keFenPeiChuShiJingYan = 0;
        }
        // The cook always gains the full amount, whichever way it was paid. RefreshChuShiXingJi
        // then recomputes the star, before both saves and the UI refresh.
        chuShi.yiChuCaiCiShu += needJingYan;
        chuShi.RefreshChuShiXingJi();
        GameDatas.SaveYuanGongJingYan();
        GameDatas.SaveChuShiDatas();
        GameManager.gameManagerInsta.chuShiPanel.RefreshChuShiDatas();
        GameManager.gameManagerInsta.RefreshKeYongFlg();
        GameManager.gameManagerInsta.ShowPromptText("厨师评级提升成功", false);
    }
}
