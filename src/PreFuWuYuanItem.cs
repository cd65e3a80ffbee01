/*
 * Shows one staff member's stars, pay, speeds and experience, and runs the dismissal flow.
 * Dismissal charges compensation, removes the member from GameDatas.fuWuYuans, saves, and
 * refreshes the staff panel. SetFuWuYuanData stores the member and calls RefreshData, which can
 * also be called on its own to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreFuWuYuanItem : MonoBehaviour
{
    public List<Image> starImageList = new List<Image>();
    public Text fuWuYuanNameText;
    public Text xinZiText;
    public Text dianCanXiaoLvText;
    public Text qingJieXiaoLvText;
    public Text shengXingJinDuText;

    public FuWuYuan fuWuYuan;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetFuWuYuanData(FuWuYuan fuWuYuan)
    {
        this.fuWuYuan = fuWuYuan;

        RefreshData();
    }

    public void RefreshData()
    {
        // Star i (zero-based) gets the normal material while i + 1 is within the star level. At
        // level 3, stars 0 to 2 are normal and the rest use the alternate material.
        for(int i = 0;i < starImageList.Count;i++)
        {
            if(i + 1 <= fuWuYuan.GetFuWuYuanXingJi())
            {
                starImageList[i].material = CommonDefine.GetImageMaterial(false);
            }
            else
            {
                starImageList[i].material = CommonDefine.GetImageMaterial(true);
            }
        }

        fuWuYuanNameText.text = "人员职位：" + fuWuYuan.fuWuYuanName;
        xinZiText.text = "人员薪资：" + CommonDefine.NumberToString(fuWuYuan.GetXinZi()) + "元/天";
        dianCanXiaoLvText.text = "点餐速度：" + fuWuYuan.GetDianCanXiaoLv() + "分钟/桌";
        qingJieXiaoLvText.text = "清洁速度：" + fuWuYuan.GetQingJieXiaoLv() + "分钟/桌";
        // Level 5 shows a dash instead of progress. Below that, GetShengJiJingYan gives current
        // experience at index 0 and the amount needed at index 1.
        if(fuWuYuan.GetFuWuYuanXingJi() == GameDatas.MaxXingJi)
        {
            shengXingJinDuText.text = "员工经验：-";
        }
        else
        {
            List<int> shengXingJinDu = fuWuYuan.GetShengJiJingYan();
            shengXingJinDuText.text = "员工经验：" + CommonDefine.NumberToString(shengXingJinDu[0]) + "/" + CommonDefine.NumberToString(shengXingJinDu[1]);
        }
    }

    public void OnFuWuYuanClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // Compensation is 30 days of pay, so a pay of 200 gives 6000.
        int peiChangJin = fuWuYuan.GetXinZi() * 30;
        GameManager.gameManagerInsta.selectPanel.ShowPanel("解雇该名服务员需要支付" + CommonDefine.NumberToString(peiChangJin) + "元赔偿金，是否确认解雇该名服务员？" ,"解  雇", "取  消", (int index) =>
        {
            // In this panel the button order is reversed: index 0 confirms the dismissal and index
            // 1 cancels.
            if(index == 1)
            {
                return;
            }

            if(GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.DaiYingYe)
            {
                GameManager.gameManagerInsta.ShowPromptText("只有在" + CommonDefine.GetEnumDescription(enHuoGuoDianStatus.DaiYingYe ) + "状态下可以解雇员工。",true);
                return;
            }

            // When funds fall short, the loan prompt gets only the missing amount: 6000 owed with
            // 4500 in funds asks for 1500. The dismissal goes ahead only if the loan callback
            // reports true.
            if (GameDatas.roleJiaMiData.ziJin < peiChangJin)
            {
                GameManager.gameManagerInsta.ShowDaiKuanSelect(peiChangJin - GameDatas.roleJiaMiData.ziJin, (isDaiKuan) =>
                 {
                     if(isDaiKuan)
                     {
                         DoZhiFuPeiChangJin(peiChangJin);
                     }
                 });
                return;
            }

            DoZhiFuPeiChangJin(peiChangJin);
        }, true);
    }

    void DoZhiFuPeiChangJin(double peiChangJin)
    {
        RoleController.DoZiJinBianHua(-peiChangJin);
        GameDatas.fuWuYuans.Remove(fuWuYuan);
        GameDatas.SaveFuWuYuanDatas();
        GameManager.gameManagerInsta.fuWuYuanPanel.RefreshPanel(false);
    }
}
