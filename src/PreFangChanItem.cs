/*
 * Shows one shop property and runs its release and purchase flows. SetFangChanData builds the
 * rich-text card from a FangChanData, and it runs again after a purchase to redraw the card.
 * OnFangChanClick opens nested select panels. Their callbacks change the property's state, save
 * it, then refresh the main UI, the fixed-asset panel and the action flags. Properties form a
 * chain by id: buying needs the previous id owned, and releasing a lease needs the next id already
 * in state NULL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreFangChanItem : MonoBehaviour
{
    public Image fangChanImage;
    public Text fangChanDataText;
    public GameObject keYongFlg;

    public FangChanData fangChan;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetFangChanData(FangChanData fangChan)
    {
        this.fangChan = fangChan;

        // Owned properties (ZiYou) get the brown tone and a daily rent of 0. Every other state
        // gets grey and the configured rent.
        string colorString = "<color=#919191>";
        if (fangChan.fangChanZhuangTai == enFangChanZhuangTai.ZiYou)
        {
            colorString = "<color=#985F36>";
        }
        double riZuJin = fangChan.riZuJin;
        if(fangChan.fangChanZhuangTai == enFangChanZhuangTai.ZiYou)
        {
            riZuJin = 0;
        }

        // The listed price is divided by 10000 before formatting, so 1500000 shows as 150 followed
        // by the unit character. The area is a fixed KuoZuMianJi.
        fangChanDataText.text = colorString + "【" + fangChan.GetFangChanName() + "】\r\n挂牌价格" + CommonDefine.NumberToString(fangChan.guaPaiJiaGe / 10000) +
            "万\r\n产权面积：" + GameDatas.KuoZuMianJi + "㎡\r\n产权状态：" + CommonDefine.GetEnumDescription(fangChan.fangChanZhuangTai) + "\r\n日租金：" + CommonDefine.NumberToString(riZuJin) + "元</color>";

        // GetImageMaterial receives true only for a rented (ZuYong) property, so only its image
        // gets the alternate material.
        fangChanImage.material = CommonDefine.GetImageMaterial(fangChan.fangChanZhuangTai == enFangChanZhuangTai.ZuYong);

        // The flag is cleared first because this method also runs after a purchase. It turns on
        // only for a rented property whose listed price the player's funds already cover.
        keYongFlg.SetActive(false);
        if(fangChan.fangChanZhuangTai == enFangChanZhuangTai.ZuYong)
        {
            if(GameDatas.roleJiaMiData.ziJin >= fangChan.guaPaiJiaGe)
            {
                keYongFlg.SetActive(true);
            }
        }
    }

    public void OnFangChanClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // An owned property offers no action, so it gets a single-button message with no callback.
        if(fangChan.fangChanZhuangTai == enFangChanZhuangTai.ZiYou)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("您已拥有该处房产。\r\n\r\n苦逼的程序员：怎么？想炫富啊？？？？信不信我立马给你弹个BUG？", "怕了怕了", null, true);
        }
        else
        {
            string tempString = "你可以选择：\r\n\r\n1、与房东解除租约，解约后铺日租金降低" + CommonDefine.NumberToString(fangChan.riZuJin) + "元/天，处于该商铺中的所有餐桌将被移除\r\n\r\n2、花费" + CommonDefine.NumberToString(fangChan.guaPaiJiaGe/10000) + "万元购买该处房产，购买后店铺日租金降低" + CommonDefine.NumberToString(fangChan.riZuJin) + "元/天、可投资连锁加盟店数量+" + fangChan.gouMaiHouAddLianSuoDian + "\r\n\r\n<点击空白处可关闭选择>";
            // In the first panel, index 0 is the lease-release path and any other index is the
            // purchase path. Each path asks for a second confirmation in which index 0 cancels.
            GameManager.gameManagerInsta.selectPanel.ShowPanel(tempString, "1、解约", "2、购买", (int index) =>
            {
                if (index == 0)
                {
                    GameManager.gameManagerInsta.selectPanel.ShowPanel("确定取消租约？", "取  消", "确  定", (int tempIndex) =>
                    {
                        if (tempIndex == 0)
                        {
                            return;
                        }

                        // The checks run in order: the shop must be in DaiYingYe, id 0 cannot be
                        // released, and the next id must be NULL. The first check that fails shows
                        // a prompt, and nothing changes.
                        if (GameDatas.huoGuoDianStatus != enHuoGuoDianStatus.DaiYingYe)
                        {
                            GameManager.gameManagerInsta.ShowPromptText("只有在待营业状态下才可解约", true);
                            return;
                        }

                        if (fangChan.fangChanId == 0)
                        {
                            GameManager.gameManagerInsta.ShowPromptText("基础商铺，无法解约", true);
                            return;
                        }

                        // For id 2 this looks up id 3. If id 3 exists and is not NULL, the release
                        // is refused. If there is no next id, the check passes.
                        int qianZhiId = fangChan.fangChanId + 1;
                        if(GameDatas.fangChanDatas.ContainsKey(qianZhiId))
                        {
                            if(GameDatas.fangChanDatas[qianZhiId].fangChanZhuangTai != enFangChanZhuangTai.NULL)
                            {
                                GameManager.gameManagerInsta.ShowPromptText("需要先解约" + GameDatas.fangChanDatas[qianZhiId].GetFangChanName(), true);
                                return;
                            }
                        }

                        fangChan.fangChanZhuangTai = enFangChanZhuangTai.NULL;

                        //移除该产权下所有桌子

                        GameDatas.SaveFangChanDatas();

                        // This property's tables use ids from fangChanId * 10 upward. For id 2 the
                        // loop removes 20, 21, 22 and so on, and the scan ends at the first id not
                        // present.
                        int zhuoZiId = fangChan.fangChanId * 10;

                        // The main panel gets only the first table id. The loop below removes the
                        // ids from GameDatas.zhuoZis and collects them for RemoveZhuoZIDatas.
                        GameManager.gameManagerInsta.mainUIPanel.DoRemoveZhuoZi(zhuoZiId);

                        List<int> removeZhuoZis = new List<int>();
                        while (true)
                        {
                            if (GameDatas.zhuoZis.ContainsKey(zhuoZiId))
                            {
                                GameDatas.zhuoZis.Remove(zhuoZiId);
                                removeZhuoZis.Add(zhuoZiId);
                                zhuoZiId += 1;
                            }
                            else
                            {
                                break;
                            }
                        }

                        GameDatas.RemoveZhuoZIDatas(removeZhuoZis);

                        // Once the tables are gone, the floor area, the action flags and the
                        // fixed-asset panel are refreshed.
                        GameManager.gameManagerInsta.mainUIPanel.RefreshMianJi();

                        GameManager.gameManagerInsta.RefreshKeYongFlg();

                        GameManager.gameManagerInsta.guDingZiChanPanel.RefreshPanel();

                        GameManager.gameManagerInsta.ShowPromptText("解约成功", false);
                    }, true);
                }
                else
                {
                    GameManager.gameManagerInsta.selectPanel.ShowPanel("确定购买房产？", "取  消", "确  定", (int tempIndex) =>
                    {
                        if (tempIndex == 0)
                        {
                            return;
                        }

                        // A purchase needs the previous id to be owned. For id 0 the previous
                        // index is -1, so the check is skipped.
                        int qianZhiDaySuo = fangChan.fangChanId - 1;
                        if(qianZhiDaySuo != -1)
                        {
                            if(GameDatas.fangChanDatas[qianZhiDaySuo].fangChanZhuangTai != enFangChanZhuangTai.ZiYou)
                            {
                                GameManager.gameManagerInsta.ShowPromptText("需要先拥有" + GameDatas.fangChanDatas[qianZhiDaySuo].GetFangChanName() , true);
                                return;
                            }
                        }

                        // Funds must cover the full listed price. If they fall short, only a
                        // prompt is shown.
                        if (GameDatas.roleJiaMiData.ziJin < fangChan.guaPaiJiaGe)
                        {
                            GameManager.gameManagerInsta.ShowPromptText("资金不足，无法购买房产", true);
                            return;
                        }
                        
                        // The price is taken through DoZiJinBianHua as a negative amount. The
                        // state then becomes ZiYou and is saved before the card is redrawn.
                        RoleController.DoZiJinBianHua(-fangChan.guaPaiJiaGe);
                        fangChan.fangChanZhuangTai = enFangChanZhuangTai.ZiYou;

                        GameDatas.SaveFangChanDatas();

                        // Redrawing switches the card to the owned colour and zero rent and clears
                        // the affordability flag. The asset total and the flags are refreshed
                        // after that.
                        SetFangChanData(fangChan);

                        GameManager.gameManagerInsta.guDingZiChanPanel.RefreshZiChanZongJi();
                        GameManager.gameManagerInsta.RefreshKeYongFlg();

                        GameManager.gameManagerInsta.ShowPromptText("成功购买房产", false);

                    }, true);
                }
            }, true);
        }
    }
}
