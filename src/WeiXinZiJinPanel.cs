/*
 * WeChat funds: the code published on the official account (GameDatas.webYanZhengMa, while
 * GameDatas.isWebYanZhengMaYouXiao) grants 30000 and two customers a day, once per slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeiXinZiJinPanel : MonoBehaviour
{
    public InputField yanZhengMaInputField;

    public void ShowPanel()
    {
        gameObject.SetActive(true);
        // The input is cleared on every show, so a code typed earlier never carries over.
        yanZhengMaInputField.text = string.Empty;
    }

    public void OnLingQuButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        // The typed text must equal webYanZhengMa exactly, with no trimming or case folding, and
        // any code is refused while the code is marked invalid.
        if (!GameDatas.isWebYanZhengMaYouXiao || yanZhengMaInputField.text != GameDatas.webYanZhengMa)
        {
            GameManager.gameManagerInsta.ShowPromptText("验证码错误", true);
            return;
        }
        // The panel closes only on success; a wrong code leaves it open for another try.
        gameObject.SetActive(false);
        RoleController.DoGetWeiXinZiJin();
        GameManager.gameManagerInsta.ShowPromptText("成功领取" + CommonDefine.NumberToString(GameDatas.WeiXinAddZiJin) + "元微信资金，日客流量+" + GameDatas.WeiXinAddKeLiuLiang, false);
    }

    public void OnCloseButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }
}
