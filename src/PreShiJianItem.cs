/*
 * Handles a click on a random-event button. shiJianType picks which dialog flow runs, and finished
 * flows call OnShiJianOver, which removes the event from GameDatas.suiJiShiJianList, saves and
 * refreshes the event display. Types other than KaiFaZheZiJin and GuoQiShiCai do nothing on click.
 * The expired-ingredient event either charges a fee or applies the KeLiuLiangQuXiao shop buff. The other
 * event pays money after a rewarded video ad.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PreShiJianItem : MonoBehaviour
{
    [HideInInspector]
    public enSuiJiShiJianType shiJianType;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnShiJianButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        switch (shiJianType)
        {
            case enSuiJiShiJianType.KaiFaZheZiJin:
                DoKaiFaZheZiJin();
                break;
            case enSuiJiShiJianType.GuoQiShiCai:
                DoGuoQiShiCai();
                break;
        }
    }

    //处理过期食材
    void DoGuoQiShiCai()
    {
        // The fee table is indexed by shop level minus one, so level 1 reads entry 0.
        int peiChangJinE = GameDatas.guoQiShiCaiPeiChangJinE[GameDatas.dianPuDengJi - 1];

        string tipString = "顾客发现店铺使用了过期食材，嚷嚷着叫老板来处理…\r\n\r\n" +
                      "※顾客：老板，你今儿拿" + CommonDefine.NumberToString(peiChangJinE) + "元给我，这件事咱就算私了了，否则我现在立马打12315投诉你们！";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(tipString, "私  了", "拒  绝", (int index) =>
        {
            if (index == 0)
            {
                // If the player cannot pay, only a message is shown and OnShiJianOver is not
                // called, so the event stays listed.
                if (GameDatas.roleJiaMiData.ziJin < peiChangJinE)
                {
                    GameManager.gameManagerInsta.selectPanel.ShowPanel("资金不足，无法支付赔偿金进行私了。", "确  定", null, true);
                }
                else
                {
                    RoleController.DoZiJinBianHua(0 - peiChangJinE);

                    GameManager.gameManagerInsta.selectPanel.ShowPanel("你支付了赔偿金，该顾客哼着小曲离开了。", "确  定", (tempIndex) =>
                    {
                        OnShiJianOver();
                    }, false);
                }
            }
            else
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("你拒绝私了，该顾客拨打了12315进行投诉，本店声誉受到了影响。<color=#CF1D1D>" +
                    "\r\n\r\n<特殊事件：日客流量降低50%，持续" + GameDatas.dianPuBuffDatas[enDianPuBuff.KeLiuLiangQuXiao] + "天></color>", "确  定", (tempIndex) =>
                    {
                        // Any existing KeLiuLiangQuXiao entry is removed first because Dictionary.Add throws
                        // on a duplicate key. The new entry is set to one day after the current
                        // game day.
                        if (GameDatas.dianPuBuffs.ContainsKey(enDianPuBuff.KeLiuLiangQuXiao))
                        {
                            GameDatas.dianPuBuffs.Remove(enDianPuBuff.KeLiuLiangQuXiao);
                        }
                        GameDatas.dianPuBuffs.Add(enDianPuBuff.KeLiuLiangQuXiao, GameDatas.GetCurrentDateDay().AddDays(1));
                        GameDatas.SaveDianPuBuff();

                        OnShiJianOver();
                    }, false);
            }
        }
        , true);
    }

    //处理开发者资金
    void DoKaiFaZheZiJin()
    {
        // The amount starts at 5000 at level 1, doubles with each shop level, and adds 20% of the
        // weekly profit. Level 3 with 10000 profit gives 20000 + 2000 = 22000.
        double kaiFaZheZiJinE = (5000 * (Math.Pow(2, GameDatas.dianPuDengJi - 1))) + RoleController.GetDianPuZhouLiRun() * GameDatas.kaiFaZheZiJinLiRunBiLi;

        string tipString = "每" + GameDatas.weekStrings[GameDatas.KaiFaZheZiJinShiJian] + "可领取一次开发者资金，当前可领取" + CommonDefine.NumberToString(kaiFaZheZiJinE) + "元（开发者资金额度与店铺等级和利润相关，每次领取时有一定概率获得3倍资金），是否立即领取？" +
                      "\r\n<需要完整观看一段15-30秒的赞助商广告>";

        GameManager.gameManagerInsta.selectPanel.ShowPanel(tipString, "拒  绝", "领  取", (int index) =>
        {
            if (index == 0)
            {
                OnShiJianOver();
                return;
            }

            // Of the three callbacks, only the first pays out. The other two show a message and
            // leave the event listed.
            AdController.adControllerInsta.ShowRewardBasedVideoAd((() =>
            {
                DoLingQuKaiFaZheZiJin(kaiFaZheZiJinE);
            }),
            (() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("未完整观看赞助商广告，苦逼的程序员拒绝给你发放开发者资金。", "确  定", null, true);
            }),
            (() =>
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("哎呀妈呀，苦逼的程序员在去拉广告赞助的时候掉茅坑了！\r\n\r\n<无赞助商广告可用，请确保手机网络通畅或稍后再试>", "确  定", null, true);
            }));
        }, true);
    }

    void DoLingQuKaiFaZheZiJin(double kaiFaZheZiJinE)
    {
        string extendString = string.Empty;

        // A hit at KaiFaZheZiJinJiaBeiGaiLv triples the amount, and the dialog marks this with (x3).
        if (CommonDefine.RandomHit(GameDatas.KaiFaZheZiJinJiaBeiGaiLv))
        {
            kaiFaZheZiJinE *= 3;
            extendString = "(x3)";
        }

        GameManager.gameManagerInsta.selectPanel.ShowPanel("成功获得" + CommonDefine.NumberToString(kaiFaZheZiJinE) + "元" + extendString + "开发者资金", "领  取", (tempIndex2) =>
        {
            // Funds change only when the result dialog is confirmed. The amount is then rounded up
            // and added to the earnings record.
            RoleController.DoZiJinBianHua(kaiFaZheZiJinE);

            GameManager.gameManagerInsta.ShowPromptText("领取成功", false);

            GameDatas.dianPuYingYeJiLuData.kaiFaZheZiJinShouRu += (long)Mathf.Ceil((float)kaiFaZheZiJinE);
            GameDatas.SaveDianPuYingYeJiLu();

            OnShiJianOver();
        }, false);
    }

    void OnShiJianOver()
    {
        GameDatas.suiJiShiJianList.Remove(shiJianType);
        GameDatas.SaveSuiJiShiJian();

        GameManager.gameManagerInsta.mainUIPanel.RefreshSuiJiShiJian();

        //如果是待打烊状态，那么进行一次打烊检查
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiDaYang)
        {
            // If the shop is in DaiDaYang, closing is checked again once the event is removed.
            RoleController.DoChekDaYang();
        }
    }
}
