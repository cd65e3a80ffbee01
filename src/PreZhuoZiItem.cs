/*
 * One table on the main panel and its customers' visit: a waiter takes the order, the cooks cook
 * it, the customers eat, the bill waits to be collected (by a click, or by itself after the
 * automatic checkout time), and a waiter cleans the table. Each status runs as a countdown of
 * game minutes shown as seconds (GameDatas.XianShiMiao_YouXiFen minutes a second), driven by
 * RoleController.DoZhuoZiStatusTimerIe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreZhuoZiItem : MonoBehaviour
{
    public Text zhuoZiText;
    public GameObject timerGo;
    public Text timerText;
    public Image timerBk;
    public GameObject jinBiGo;
    public GameObject duiHuanKuangGo;
    public RectTransform duiHuanKuangBk;
    public Text duiHuanKuangText;

    [HideInInspector]
    public ZhuoZi zhuoZi;
    [HideInInspector]
    public ZhuoZiZhuangTaiTimer zhuoZiZhuangTaiTimer;

    private Coroutine hideDuiHuanKuangCoroutine;

    public void SetZhuoZi(ZhuoZi zhuoZi)
    {
        this.zhuoZi = zhuoZi;
        duiHuanKuangGo.SetActive(false);
        // A saved status carries on from the seconds it had already lasted.
        DoZhuangTai(zhuoZi.zhuoZiStatus, zhuoZi.statusYiChiXuShiJian);
    }

    /// <summary>
    /// 顾客入座
    /// </summary>
    public void DoGuKeRuZuo()
    {
        zhuoZi.dianCanCaiPinList.Clear();
        DoZhuangTai(enZhuoZiStatus.DianCan, 0);
    }

    private void DoZhuangTai(enZhuoZiStatus zhuangTai, int yiChiXuShiJian)
    {
        zhuoZi.zhuoZiStatus = zhuangTai;
        zhuoZi.statusYiChiXuShiJian = yiChiXuShiJian;
        zhuoZiZhuangTaiTimer = null;
        timerGo.SetActive(false);
        jinBiGo.SetActive(zhuangTai == enZhuoZiStatus.ShouKuan);
        zhuoZiText.text = (zhuoZi.zhuoZiId + 1) + "号桌 " + zhuangTai;

        double fenZhong = 0;
        ZhuoZiZhuangTaiTimer.DoZhuoZiStatusOver doZhuoZiStatusOver = null;
        switch (zhuangTai)
        {
            case enZhuoZiStatus.DianCan:
                fenZhong = RoleController.GetDianCanShiJian();
                doZhuoZiStatusOver = DoDianCanOver;
                break;
            case enZhuoZiStatus.ChuCai:
                fenZhong = RoleController.GetChuCaiShiJian(this, zhuoZi.dianCanCaiPinList);
                doZhuoZiStatusOver = DoChuCaiOver;
                break;
            case enZhuoZiStatus.YongCan:
                fenZhong = RoleController.GetYongCanShiJian(zhuoZi.dianCanCaiPinList.Count);
                doZhuoZiStatusOver = () => DoZhuangTai(enZhuoZiStatus.ShouKuan, 0);
                break;
            case enZhuoZiStatus.ShouKuan:
                fenZhong = RoleController.GetZiDongJieZhangShiJian(GameDatas.zhuoZis.Count, zhuoZi.zhuoZiId);
                doZhuoZiStatusOver = DoShouKuan;
                break;
            case enZhuoZiStatus.QingJie:
                fenZhong = RoleController.GetQingJieShiJian();
                doZhuoZiStatusOver = DoQingJieOver;
                break;
        }
        GameDatas.SaveZhuoZiDatas(new List<int>() { zhuoZi.zhuoZiId });
        GameManager.gameManagerInsta.mainUIPanel.RefreshShangZuoLv();
        if (doZhuoZiStatusOver == null)
        {
            return;
        }
        // No waiter or no cook able to make a dish: the customers leave.
        if (fenZhong == double.MaxValue)
        {
            DoGuKeLiKai();
            return;
        }
        if (zhuangTai == enZhuoZiStatus.DianCan || zhuangTai == enZhuoZiStatus.ChuCai || zhuangTai == enZhuoZiStatus.QingJie)
        {
            RoleController.DoJiXiaoKaoHe(zhuangTai == enZhuoZiStatus.DianCan ? enJiXiaoKaoHe.DianCan : zhuangTai == enZhuoZiStatus.ChuCai ? enJiXiaoKaoHe.ChuCai : enJiXiaoKaoHe.QingJie, fenZhong);
        }
        zhuoZiZhuangTaiTimer = new ZhuoZiZhuangTaiTimer();
        zhuoZiZhuangTaiTimer.sumTime = fenZhong / GameDatas.XianShiMiao_YouXiFen;
        zhuoZiZhuangTaiTimer.startTime = Time.time - yiChiXuShiJian;
        zhuoZiZhuangTaiTimer.shengYuTime = zhuoZiZhuangTaiTimer.sumTime;
        zhuoZiZhuangTaiTimer.doZhuoZiStatusOver = doZhuoZiStatusOver;
    }

    private void DoDianCanOver()
    {
        ShowDuiHuanKuang(RoleController.DoDianCan(zhuoZi.dianCanCaiPinList));
        if (zhuoZi.dianCanCaiPinList.Count == 0)
        {
            DoGuKeLiKai();
            return;
        }
        DoZhuangTai(enZhuoZiStatus.ChuCai, 0);
    }

    private void DoChuCaiOver()
    {
        GameDatas.jinRiYongCanGuKeShu++;
        GameDatas.SaveJinRiYingYeShuJu();
        DoZhuangTai(enZhuoZiStatus.YongCan, 0);
    }

    /// <summary>
    /// Collects the bill: the dishes' prices (20% more under the AddShouYi boost) and one point of
    /// popularity, two when the YingShiZhiRu campaign's chance hits.
    /// </summary>
    private void DoShouKuan()
    {
        double shouRu = 0;
        foreach (int caiPinId in zhuoZi.dianCanCaiPinList)
        {
            shouRu += GameDatas.caiPinDatas[caiPinId].GetCaiPinShouJia();
        }
        if (GameDatas.adZengYis.ContainsKey(enAdZengYi.AddShouYi))
        {
            shouRu *= 1.2f;
        }
        RoleController.DoZiJinBianHua(shouRu);

        XuanChuanData yingShiZhiRu = GameDatas.xuanChuanDatas[enXuanChuanType.YingShiZhiRu];
        bool isShuangBei = yingShiZhiRu.IsXuanChuanShengXiao() && CommonDefine.RandomHit(GameDatas.YingShiZhiRuShuangBeiRenQiGaiLvs[yingShiZhiRu.lastXuanChuanJiBie]);
        GameDatas.roleJiaMiData.renQi += isShuangBei ? 2 : 1;
        GameDatas.SaveRenQi();
        GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();
        DoZhuangTai(enZhuoZiStatus.QingJie, 0);
    }

    private void DoQingJieOver()
    {
        DoGuKeLiKai();
    }

    /// <summary>
    /// The table is free again: the next queued customer sits down, and a closing shop checks
    /// whether the day can end.
    /// </summary>
    private void DoGuKeLiKai()
    {
        DoZhuangTai(enZhuoZiStatus.Null, 0);
        RoleController.DoPaiDuiRuZuo(this);
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiDaYang && zhuoZi.zhuoZiStatus == enZhuoZiStatus.Null)
        {
            RoleController.DoChekDaYang();
        }
    }

    /// <summary>
    /// 点击餐桌：收取待结账的金币
    /// </summary>
    public void OnZhuoZiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        DoYiDongJinBi();
    }

    /// <summary>
    /// Moves the coins of a bill waiting at this table into the funds.
    /// </summary>
    public void DoYiDongJinBi()
    {
        if (zhuoZi.zhuoZiStatus == enZhuoZiStatus.ShouKuan)
        {
            DoShouKuan();
        }
    }

    public void ShowDuiHuanKuang(string duiHuaString)
    {
        duiHuanKuangGo.SetActive(true);
        duiHuanKuangText.text = duiHuaString;
        if (hideDuiHuanKuangCoroutine != null)
        {
            StopCoroutine(hideDuiHuanKuangCoroutine);
        }
        hideDuiHuanKuangCoroutine = StartCoroutine(HideDuiHuanKuangIe());
    }

    IEnumerator HideDuiHuanKuangIe()
    {
        yield return new WaitForSeconds(3);
        duiHuanKuangGo.SetActive(false);
        hideDuiHuanKuangCoroutine = null;
    }
}
