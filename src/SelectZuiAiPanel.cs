/*
 * Shown once per slot before the tutorial: the player picks a favourite among the developer's
 * favourite dishes (GameDatas.kaiFaZheZuiAiCaiPinIdList). The pick is kept as the ZuiAiCaiPin
 * event, which adds one customer a day, and the tutorial then starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectZuiAiPanel : MonoBehaviour
{
    public Text caiPinText;

    public void ShowPanel()
    {
        gameObject.SetActive(true);
        string text = "选择你最爱的菜品：\r\n";
        for (int i = 0; i < GameDatas.kaiFaZheZuiAiCaiPinIdList.Count; i++)
        {
            text += i + "、" + GameDatas.caiPinDatas[GameDatas.kaiFaZheZuiAiCaiPinIdList[i]].caiPinName + "\r\n";
        }
        caiPinText.text = text;
    }

    public void OnCaiPinButtonClick(int index)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
        GameDatas.suiJiShiJianAddKeLiuLiangs.Add(enSuiJiShiJianType.ZuiAiCaiPin, 1);
        GameDatas.SaveSuiJiShiJianAddKeLiuLiang();
        if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
        {
            RoleController.InitNewDayGuKe();
        }
        GameManager.gameManagerInsta.ShowPromptText("你最爱的菜品：" + GameDatas.caiPinDatas[GameDatas.kaiFaZheZuiAiCaiPinIdList[index]].caiPinName + "，日客流量+1", false);
        GameManager.gameManagerInsta.xinShouZhiDaoCoroutine = GameManager.gameManagerInsta.StartCoroutine(GameManager.gameManagerInsta.zhiDaoPanel.CheckZhiDao());
    }
}
