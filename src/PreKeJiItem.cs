/*
 * Shows one node of the technology tree and activates its next level. Each item id maps to one
 * technology type and a band of ten levels. The level reached for a type is stored in
 * GameDatas.keJis, so several items share one counter, and each item shows how far that counter
 * has reached into its own band. After a paid activation the whole panel is refreshed so every
 * item redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreKeJiItem : MonoBehaviour
{
    public Image keJiImage;
    public Sprite yuan1Sprite;
    public Sprite yuan2Sprite;
    public Sprite yuan3Sprite;
    public Text keJiText;

    public int keJiItemId;

    private enKeJiType keJiType;
    private int minKeJiDengJi;
    private int maxKeJiDengJi;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetKeJiItemId(int keJiItemId)
    {
        this.keJiItemId = keJiItemId;

        // Id modulo 4 picks the type and id divided by 4 picks the band. Id 6 gives type 2 and
        // levels 11 to 20.
        keJiType = (enKeJiType)(keJiItemId % 4);
        minKeJiDengJi = (keJiItemId / 4) * GameDatas.KeJiItemDengJiCount + 1;
        maxKeJiDengJi = minKeJiDengJi + GameDatas.KeJiItemDengJiCount - 1;

        RefreshKeJiItem();
    }

    public void RefreshKeJiItem()
    {
        // A type missing from keJis counts as level 0.
        int currentDengJi = 0;
        if (GameDatas.keJis.ContainsKey(keJiType))
        {
            currentDengJi = GameDatas.keJis[keJiType];
        }
        keJiText.text = string.Empty;
        // The band is locked while the next level is below its start, full once the level reaches
        // its end, and in progress otherwise. For band 11 to 20 at level 14, progress is 10 - (20
        // - 14) = 4, shown as 4/10.
        if (currentDengJi + 1 < minKeJiDengJi)
        {
            keJiText.text += "<color=#c1bfb6>0/" + (maxKeJiDengJi - minKeJiDengJi + 1) + "</color>";
            keJiImage.sprite = yuan3Sprite;
        }
        else if (currentDengJi >= maxKeJiDengJi)
        {
            keJiImage.sprite = yuan1Sprite;
            keJiText.text += "<color=#ffffff>" + (maxKeJiDengJi - minKeJiDengJi + 1) + "/" + (maxKeJiDengJi - minKeJiDengJi + 1) + "</color>";
        }
        else
        {
            keJiImage.sprite = yuan2Sprite;
            keJiText.text += "<color=#6c3513>" + ((maxKeJiDengJi - minKeJiDengJi + 1) - (maxKeJiDengJi - currentDengJi)) + "/" + (maxKeJiDengJi - minKeJiDengJi + 1) + "</color>";
        }
    }
    
    public void OnKeJiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        int currentDengJi = 0;
        if (GameDatas.keJis.ContainsKey(keJiType))
        {
            currentDengJi = GameDatas.keJis[keJiType];
        }

        // This is the same three-way test as RefreshKeJiItem, and only the middle case offers
        // activation.
        if (currentDengJi + 1 < minKeJiDengJi)
        {
            GameManager.gameManagerInsta.ShowPromptText("需要先激活前置科技", true);
        }
        else if (currentDengJi >= maxKeJiDengJi)
        {
            GameManager.gameManagerInsta.ShowPromptText("该科技已经满级", true);
        }
        else
        {
            // Cost and gain come from the table row for the next level. The gain shown is that
            // row's value minus the current row's value, so it is the step rather than the total.
            double jiHuoHuaFei = GameDatas.keJiDatas[currentDengJi + 1].jiHuoHuaFei[keJiType];
            int zengJiaZhi = GameDatas.keJiDatas[currentDengJi + 1].jiHuoZengJiaXiaoLv[keJiType];
            if (currentDengJi != 0)
            {
                zengJiaZhi -= GameDatas.keJiDatas[currentDengJi].jiHuoZengJiaXiaoLv[keJiType];
            }
            GameManager.gameManagerInsta.selectPanel.ShowPanel("花费" + CommonDefine.NumberToString(jiHuoHuaFei) + "元激活" + (currentDengJi + 1) + "级" + CommonDefine.GetEnumDescription(keJiType) + "科技，激活后" + CommonDefine.GetEnumDescription(keJiType) +"提升" + CommonDefine.NumberToString(zengJiaZhi) + "，是否确定激活？" , "取  消", "确  定", (int index) =>
            {
                if(index == 0)
                {
                    return;
                }
                
                // Funds are checked only when the player confirms. If they fall short, the level
                // and funds stay unchanged.
                if(GameDatas.roleJiaMiData.ziJin < jiHuoHuaFei)
                {
                    GameManager.gameManagerInsta.ShowPromptText("资金不足，激活科技失败", true);
                }
                else
                {
                    RoleController.DoZiJinBianHua(-jiHuoHuaFei);

                    // The new level is updated if the type is already in keJis and inserted if it
                    // is not.
                    currentDengJi += 1;
                    if (GameDatas.keJis.ContainsKey(keJiType))
                    {
                        GameDatas.keJis[keJiType] = currentDengJi;
                    }
                    else
                    {
                        GameDatas.keJis.Add(keJiType, currentDengJi);
                    }
                    GameDatas.SaveKeJi();
                    GameDatas.SaveKeJi();

                    GameManager.gameManagerInsta.ShowPromptText("成功激活科技", false);

                    GameManager.gameManagerInsta.keJiPanel.RefreshPanel();
                }
            } , true);
        }
    }
}
