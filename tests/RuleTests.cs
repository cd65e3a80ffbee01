// The rules and refusals the jobs rest on.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void SlotNameMustBeGivenAndShort()
    {
        var gm = Game.NewSlot();
        int cunDangId = GameDatas.GetCurrentCunDangId();
        gm.cunDangPanel.ShowPanel();
        gm.cunDangPanel.cunDangNameInputField.text = string.Empty;
        // An empty name and an 11-character name, one over the limit of 10, must each be refused
        // with its own prompt. The current slot id must not change.
        gm.cunDangPanel.OnKaiShiYouXiClick();
        Assert.Equal("火锅店名字不能为空", Game.Prompt);
        gm.cunDangPanel.cunDangNameInputField.text = "一二三四五六七八九十一";
        gm.cunDangPanel.OnKaiShiYouXiClick();
        Assert.Equal("火锅店名字长度不能超过10个字符", Game.Prompt);
        Assert.Equal(cunDangId, GameDatas.GetCurrentCunDangId());
        // Hidden again because every test in the run shares the one scene.
        gm.cunDangPanel.gameObject.SetActive(false);
    }

    [Fact]
    public void SavedSlotReadsBackItsFundsAndStaff()
    {
        var gm = Game.NewSlot();
        Game.ReadyToOpen();
        double ziJin = GameDatas.roleJiaMiData.ziJin;
        // A blank RoleJiaMiData replaces the live one, so the values checked below can only come
        // from DoGameStart reading the save.
        GameDatas.roleJiaMiData = new RoleJiaMiData();
        gm.DoGameStart(GameDatas.cunDangId);
        Assert.Equal(ziJin, GameDatas.roleJiaMiData.ziJin, 2);
        Assert.Single(GameDatas.chuShis);
        Assert.True(GameDatas.caiPinDatas[100200].isJieSuo);
    }

    [Fact]
    public void OpeningNeedsACook()
    {
        var gm = Game.NewSlot();
        // No cook is hired in this slot, so opening must be refused and the shop must stay
        // DaiYingYe.
        gm.yingYePanel.OnYingYeShiJianClick(11);
        Assert.Equal("一个厨师都没有，顾客来了吃空气啊？", Game.Prompt);
        Assert.Equal(enHuoGuoDianStatus.DaiYingYe, GameDatas.huoGuoDianStatus);
    }

    [Fact]
    public void DishesUnlockInOrder()
    {
        Game.NewSlot();
        // Unlocking 100300 directly must be refused with the prompt naming 鸭肠, and the dish must
        // stay locked.
        RoleController.DoCaiPinJieSuo(GameDatas.caiPinDatas[100300]);
        Assert.Equal("需要先解锁鸭肠", Game.Prompt);
        Assert.False(GameDatas.caiPinDatas[100300].isJieSuo);
    }

    [Fact]
    public void HolidayLastsItsWholeLastDay()
    {
        Game.NewSlot();
        var duanWu = GameDatas.jieJiaRiDataList[0];
        // The holiday runs to the end of its last day. With fangJiaTianShu 3, one hour before
        // start plus 3 days still counts, but start plus 3 days does not.
        Assert.True(duanWu.IsJieJiaRi(duanWu.jieJiaRiDateTime.AddDays(duanWu.fangJiaTianShu).AddHours(-1)));
        Assert.False(duanWu.IsJieJiaRi(duanWu.jieJiaRiDateTime.AddDays(duanWu.fangJiaTianShu)));
    }

    [Fact]
    public void LoanBeyondTheCreditLineIsRefused()
    {
        var gm = Game.NewSlot();
        bool? isDaiKuan = null;
        // One over GetDaiKuanShangXian must be refused: the callback gets false, funds stay 20000
        // and no repayment is recorded.
        gm.ShowDaiKuanSelect(RoleController.GetDaiKuanShangXian() + 1, ok => isDaiKuan = ok);
        Game.Select(1);
        Assert.False(isDaiKuan);
        Assert.Equal(20000, GameDatas.roleJiaMiData.ziJin);
        Assert.Empty(GameDatas.daiKuanDatas);
    }

    [Fact]
    public void WrongWeChatCodeGrantsNothing()
    {
        var gm = Game.NewSlot();
        gm.mainUIPanel.OnWeiXinZiJinButtonClick();
        gm.weiXinZiJinPanel.yanZhengMaInputField.text = "123456";
        gm.weiXinZiJinPanel.OnLingQuButtonClick();
        Assert.Equal("验证码错误", Game.Prompt);
        Assert.Equal(20000, GameDatas.roleJiaMiData.ziJin);
    }

    [Fact]
    public void NewTableIsPaidAndInstalled()
    {
        var gm = Game.NewSlot();
        // The table's price is read before the click, and button 1 then pays it.
        int huaFei = RoleController.GetAddZhuoZiNeedZiJin();
        gm.mainUIPanel.OnAddZhuoZiButtonClick();
        Game.Select(1);
        Assert.Equal(20000 - huaFei, GameDatas.roleJiaMiData.ziJin);
        Assert.Equal(enAddButtonStatus.AddZhuoZi, GameDatas.addButtonStatus);
    }

    [Fact]
    public void ClearanceOfferIsBoughtOnce()
    {
        var gm = Game.NewSlot();
        GameDatas.shuaiMaiDatas.Add(new ShuaiMaiData { shiCaiId = 200100, shiCaiShuLiang = 2, zheKou = 0.5f, shengYuBaoZhiQi = 1 });
        gm.shuaiMaiPanel.ShowPanel();
        // Buying shiCaiShuLiang 2 at zheKou 0.5 costs 2 × caiGouDanJia × 0.5, for example 10 at a
        // unit price of 10, and the stock then reads 2000. A second buy of the same offer must be
        // refused as sold out.
        gm.shuaiMaiPanel.OnGouMaiButtonClick(0);
        Assert.Equal(2000, GameDatas.shiCaiKuCuns[200100].GetKuCunShuLiang());
        Assert.Equal(20000 - 2 * GameDatas.shiCaiDatas[200100].caiGouDanJia * 0.5, GameDatas.roleJiaMiData.ziJin, 2);
        gm.shuaiMaiPanel.OnGouMaiButtonClick(0);
        Assert.Equal("该食材已售完", Game.Prompt);
        GameDatas.shuaiMaiDatas.Clear();
    }
}
