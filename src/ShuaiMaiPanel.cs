/*
 * Clearance sale (14:00-17:00 game time): lists GameDatas.shuaiMaiDatas and buys a whole offer,
 * adding stock dated so that it keeps only the offer's remaining shelf life.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShuaiMaiPanel : MonoBehaviour
{
    public Text shuaiMaiText;

    public void ShowPanel()
    {
        gameObject.SetActive(true);
        RefreshPanel();
    }

    /// <summary>
    /// The whole list is rebuilt from the shared offers on each call; sold-out offers stay listed
    /// with a price of 0, and zheKou is shown times ten, so 0.7 reads as 7折.
    /// </summary>
    void RefreshPanel()
    {
        string text = string.Empty;
        for (int i = 0; i < GameDatas.shuaiMaiDatas.Count; i++)
        {
            ShuaiMaiData data = GameDatas.shuaiMaiDatas[i];
            text += i + "、" + GameDatas.shiCaiDatas[data.shiCaiId].shiCaiName + "x" + data.shiCaiShuLiang + "KG " + CommonDefine.NumberToString(data.zheKou * 10) + "折 "
                + CommonDefine.NumberToString(GetJiaGe(data)) + "元 剩余保质期" + data.shengYuBaoZhiQi + "天" + (data.shiCaiShuLiang == 0 ? "（已售完）" : "") + "\r\n";
        }
        shuaiMaiText.text = text;
    }

    double GetJiaGe(ShuaiMaiData data)
    {
        // Quantity in KG times the purchase price per KG times zheKou, rounded to two decimals; 10
        // KG at 20 元/KG with zheKou 0.5 gives 100.
        return System.Math.Round(data.shiCaiShuLiang * GameDatas.shiCaiDatas[data.shiCaiId].caiGouDanJia * data.zheKou, 2);
    }

    public void OnGouMaiButtonClick(int index)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        ShuaiMaiData data = GameDatas.shuaiMaiDatas[index];
        // A bought offer is set to zero below, so this check is what stops an offer being bought
        // twice.
        if (data.shiCaiShuLiang == 0)
        {
            GameManager.gameManagerInsta.ShowPromptText("该食材已售完", true);
            return;
        }
        double jiaGe = GetJiaGe(data);
        if (GameDatas.roleJiaMiData.ziJin < jiaGe)
        {
            GameManager.gameManagerInsta.ShowPromptText("资金不足，无法购买", true);
            return;
        }
        // Stock for a food that has never been held is created empty before the purchase is added.
        if (!GameDatas.shiCaiKuCuns.ContainsKey(data.shiCaiId))
        {
            GameDatas.shiCaiKuCuns.Add(data.shiCaiId, new KuCunShiCai(data.shiCaiId));
        }
        // Days of shelf life already used: baoZhiQi 7 with 3 days left gives 4, so the stock is
        // dated 4 days before today.
        int yiGuoTianShu = GameDatas.shiCaiDatas[data.shiCaiId].baoZhiQi - data.shengYuBaoZhiQi;
        // The KG quantity is multiplied by 1000 because stock amounts are kept in units of one
        // thousandth of a KG.
        GameDatas.shiCaiKuCuns[data.shiCaiId].AddKuCun(data.shiCaiShuLiang * 1000, GameDatas.GetCurrentDateDay().AddDays(-yiGuoTianShu));
        GameDatas.SaveKuCunShiCais();
        // Funds are taken after the stock is saved, and the same price is added to today's
        // purchasing spend so the day's figures include it.
        RoleController.DoZiJinBianHua(-jiaGe);
        GameDatas.jinRiCaiGouZhiChu += jiaGe;
        GameDatas.SaveJinRiYingYeShuJu();
        data.shiCaiShuLiang = 0;
        GameDatas.SaveShuaiMaiDatas();
        GameManager.gameManagerInsta.ShowPromptText("购买成功！", false);
        RefreshPanel();
        // The main screen's clearance-sale button is refreshed because the set of offers still for
        // sale has changed.
        GameManager.gameManagerInsta.mainUIPanel.RefreshShuaiMaiButton();
    }

    public void OnCloseButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }
}
