// One test a job, played through the scene as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void NewSlotStartsWithFundsAndIsListedAfterwards()
    {
        // NewSlot plays the slot panel and the dish choice, so the values checked here come from a
        // played start: 20000 funds and 6 tables.
        var gm = Game.NewSlot("老王火锅");
        Assert.Equal("老王火锅", GameDatas.dianPuName);
        Assert.Equal(20000, GameDatas.roleJiaMiData.ziJin);
        Assert.Equal(6, GameDatas.zhuoZis.Count);
        // The new slot must appear as a PreCunDangItem row when the slot panel is reopened, and
        // the rows are read after one frame.
        gm.cunDangPanel.ShowPanel();
        Engine.Frame();
        Assert.Contains(Game.Items<PreCunDangItem>(), item => item.cunDangNameText.text == "老王火锅");
        // The panel is hidden again because Game keeps one scene for the whole run rather than
        // building one per test.
        gm.cunDangPanel.gameObject.SetActive(false);
    }

    [Fact]
    public void HiringStaffCostsTheirFee()
    {
        var gm = Game.NewSlot();
        gm.guanLiPanel.ShowPanel();
        gm.guanLiPanel.OnChuShiGuanLiButtonClick();
        // Each hire is answered through the SelectPanel with button 1, and the two hires together
        // take 2000 of the 20000.
        gm.chuShiPanel.OnZhaoPinButtonClick();
        Game.Select(1);
        gm.guanLiPanel.OnFuWuYuanGuanLiButtonClick();
        gm.fuWuYuanPanel.OnZhaoPinButtonClick();
        Game.Select(1);
        Assert.Single(GameDatas.chuShis);
        Assert.Single(GameDatas.fuWuYuans);
        Assert.Equal(18000, GameDatas.roleJiaMiData.ziJin);
    }

    [Fact]
    public void PurchaseAddsStockAndSpendsItsCost()
    {
        Game.NewSlot();
        Game.ReadyToOpen();
        // 100100 is one of the two free dishes ReadyToOpen unlocks, and its stock must reach at
        // least GetMeiCaiPinDianCanShu.
        var maoDu = GameDatas.caiPinDatas[100100];
        Assert.True(maoDu.isJieSuo);
        Assert.True(maoDu.GetCaiPinKuCun() >= RoleController.GetMeiCaiPinDianCanShu());
        // 18000 is the 20000 start less the 2000 for the two hires. The rest of the drop must
        // equal today's purchase spending, compared to two decimals.
        Assert.Equal(18000 - GameDatas.jinRiCaiGouZhiChu, GameDatas.roleJiaMiData.ziJin, 2);
        Assert.True(GameDatas.jinRiCaiGouZhiChu > 0);
    }

    [Fact]
    public void BusinessDayServesCustomersAndEndsWithThePayment()
    {
        var gm = Game.NewSlot();
        Game.ReadyToOpen();
        var day = GameDatas.GetCurrentDateDay();
        gm.mainUIPanel.OnYingYeButtonClick();
        // Opening with argument 11 and running the engine 300 times must leave the shop waiting
        // for the day's payment, DaiZhiFuFeiYong.
        gm.yingYePanel.OnYingYeShiJianClick(11);
        Engine.Run(300);
        Assert.Equal(enHuoGuoDianStatus.DaiZhiFuFeiYong, GameDatas.huoGuoDianStatus);
        Assert.True(GameDatas.jinRiYongCanGuKeShu > 0);
        var ziJin = GameDatas.roleJiaMiData.ziJin;
        // Paying must lower funds, move the date on by one day and bring the shop back to
        // DaiYingYe.
        gm.daYangPanel.OnZhiFuButtonClick();
        Engine.Frame();
        Assert.True(GameDatas.roleJiaMiData.ziJin < ziJin);
        Assert.Equal(day.AddDays(1), GameDatas.GetCurrentDateDay());
        Assert.Equal(enHuoGuoDianStatus.DaiYingYe, GameDatas.huoGuoDianStatus);
        int jingYan = GameDatas.roleJiaMiData.keFenPeiChuShiJingYan;
        Assert.True(jingYan > 0);
        // Starting the same slot again reloads it from the save, and the cook experience to share
        // out must come back unchanged.
        gm.DoGameStart(GameDatas.cunDangId);
        Assert.Equal(jingYan, GameDatas.roleJiaMiData.keFenPeiChuShiJingYan);
    }

    [Fact]
    public void PublicityRunsForItsFee()
    {
        var gm = Game.NewSlot();
        gm.mainUIPanel.OnYingXiaoButtonClick();
        gm.xuanChuanPanel.OnXuanChuanButtonClick((int)enXuanChuanType.PaiFaChuanDan, 0);
        Game.Select(1);
        Assert.True(GameDatas.xuanChuanDatas[enXuanChuanType.PaiFaChuanDan].IsXuanChuanShengXiao());
        // 19500 means the flyers cost 500 of the 20000 start.
        Assert.Equal(19500, GameDatas.roleJiaMiData.ziJin);
    }

    [Fact]
    public void TechIsActivatedForItsPrice()
    {
        var gm = Game.NewSlot();
        GameDatas.dianPuDengJi = 5;
        GameDatas.roleJiaMiData.ziJin = 1000000;
        gm.mainUIPanel.OnKeJiButtonClick();
        Engine.Frame();
        Game.Item<PreKeJiItem>(0).OnKeJiClick();
        Game.Select(1);
        var keJi = Assert.Single(GameDatas.keJis);
        // The price is read from keJiDatas[1].jiHuoHuaFei by the new entry's key, so the test need
        // not know which tech item 0 is.
        Assert.Equal(1, keJi.Value);
        Assert.Equal(1000000 - GameDatas.keJiDatas[1].jiHuoHuaFei[keJi.Key], GameDatas.roleJiaMiData.ziJin);
    }

    [Fact]
    public void HotPotBaseRisesForPopularity()
    {
        var gm = Game.NewSlot();
        GameDatas.dianPuDengJi = 7;
        GameDatas.roleJiaMiData.renQi = 1000;
        gm.mainUIPanel.OnGuoDiButtonClick();
        Engine.Frame();
        Game.Item<PreGuoDiItem>(0).OnGuoDiClick();
        Game.Select(1);
        Assert.Equal(1, GameDatas.guoDiDatas[0].guoDiDengJi);
        // Raising the first base to level 1 must cost its xiaoHaoRenQi, taken from the 1000
        // popularity set above.
        Assert.Equal(1000 - GameDatas.guoDiDatas[0].xiaoHaoRenQi, GameDatas.roleJiaMiData.renQi);
    }

    [Fact]
    public void PropertyIsBoughtAndOpensAChainStore()
    {
        var gm = Game.NewSlot();
        GameDatas.roleJiaMiData.ziJin = 10000000;
        gm.guanLiPanel.ShowPanel();
        gm.guanLiPanel.OnGuDingZiChanButtonClick();
        Engine.Frame();
        var fangChan = Game.Item<PreFangChanItem>(0).fangChan;
        Game.Item<PreFangChanItem>(0).OnFangChanClick();
        // Two SelectPanel prompts follow the click, each answered with button 1.
        Game.Select(1);
        Game.Select(1);
        Assert.Equal(enFangChanZhuangTai.ZiYou, fangChan.fangChanZhuangTai);
        Assert.Equal(10000000 - fangChan.guaPaiJiaGe, GameDatas.roleJiaMiData.ziJin);

        gm.guanLiPanel.ShowPanel();
        gm.guanLiPanel.OnLianSuoJiaMengButtonClick();
        gm.lianSuoJiaMengPanel.OnAddLianSuoButtonClick();
        Game.Select(1);
        Assert.Single(GameDatas.lianSuoJiaMengDatas);
    }

    [Fact]
    public void LoanCoversAShortfallAndIsRepaidFromTomorrow()
    {
        var gm = Game.NewSlot();
        bool? isDaiKuan = null;
        // A 7000 loan on the 20000 start gives 27000, and its 7000 repayment is keyed by
        // tomorrow's date.
        gm.ShowDaiKuanSelect(7000, ok => isDaiKuan = ok);
        Game.Select(1);
        Assert.True(isDaiKuan);
        Assert.Equal(27000, GameDatas.roleJiaMiData.ziJin);
        Assert.Equal(7000, GameDatas.daiKuanDatas[GameDatas.GetCurrentDateDay().AddDays(1)]);
    }

    [Fact]
    public void WeChatFundsAreGrantedOnceForTheCode()
    {
        var gm = Game.NewSlot();
        gm.mainUIPanel.OnWeiXinZiJinButtonClick();
        // The code typed is the one GameDatas already holds, which the WebManager stub never
        // changes.
        gm.weiXinZiJinPanel.yanZhengMaInputField.text = GameDatas.webYanZhengMa;
        gm.weiXinZiJinPanel.OnLingQuButtonClick();
        Assert.Equal(20000 + GameDatas.WeiXinAddZiJin, GameDatas.roleJiaMiData.ziJin);
        Assert.Equal(2, GameDatas.suiJiShiJianAddKeLiuLiangs.Count);
    }

    [Fact]
    public void TutorialMovesOnWhenItsStepIsClicked()
    {
        var gm = Game.NewSlot();
        Engine.Frame();
        // After one more frame the tutorial is at DianJiGuanLi. Clicking that step and then the
        // management button must move it to DianJiChuShi.
        Assert.Equal(enZhiDao.DianJiGuanLi, GameDatas.currentZhiDao);
        Assert.True(gm.zhiDaoPanel.zhiDaoItemList[0].gameObject.activeInHierarchy);
        gm.zhiDaoPanel.zhiDaoItemList[0].OnZhiDaoClick();
        gm.mainUIPanel.OnGuanLiButtonClick();
        Engine.Frame();
        Assert.Equal(enZhiDao.DianJiChuShi, GameDatas.currentZhiDao);
        Assert.True(gm.zhiDaoPanel.zhiDaoItemList[1].gameObject.activeInHierarchy);
    }

    [Fact]
    public void RankingListsTheUploadedShopLevel()
    {
        var gm = Game.NewSlot("排行火锅");
        // The stub stores the upload in PlayerPrefs under the name NewSlot just set, so the
        // ranking must show 排行火锅 Lv2.
        WebManager.UploadPaiHangData(new DianPuShengJiJiLuData { dianPuDengJi = 2, jingShengShiJian = GameDatas.currentDateTime });
        gm.mainUIPanel.OnPaiHangButtonClick();
        Assert.Contains("排行火锅 Lv2", gm.paiHangPanel.paiHangText.text);
    }

    [Fact]
    public void ShopLevelsUpAtDayEndOnceItsDishesAreUnlocked()
    {
        var gm = Game.NewSlot();
        Game.ReadyToOpen();
        // Together with 100100 and 100200 from ReadyToOpen, these unlocks let the day-end payment
        // raise the shop to level 2. The stub's upload of that level's record sets isUpload.
        foreach (int caiPinId in new[] { 100300, 100400, 100500, 100600 }) GameDatas.caiPinDatas[caiPinId].isJieSuo = true;
        gm.yingYePanel.OnYingYeShiJianClick(11);
        Engine.Run(300);
        gm.daYangPanel.OnZhiFuButtonClick();
        Engine.Frame();
        Assert.Equal(2, GameDatas.dianPuDengJi);
        Assert.True(GameDatas.dianPuShengJiJiLuDatas[2].isUpload);
    }

    [Fact]
    public void WatchedAdActivatesABoost()
    {
        var gm = Game.NewSlot();
        gm.mainUIPanel.OnAdZengYiButtonClick();
        Game.Select(1);
        // Watching the ad and pressing button 1 must add exactly one boost.
        Assert.Single(GameDatas.adZengYis);
    }
}
