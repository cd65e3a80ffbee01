/*
 * Shows one franchise store's name, image and income, and pays that income into funds when the
 * store is marked collectable. After collection, the income fields are zeroed, saved and redrawn,
 * and the amount is added to the shop's earnings record.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreLianSuoItem : MonoBehaviour
{
    public Text lianSuoDianMingZi;
    public Image lianSuoJiaMengDianImage;
    public Text shouYiText;

    [HideInInspector]
    public LianSuoJiaMengData lianSuoJiaMengData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLianSuoData(LianSuoJiaMengData lianSuoJiaMengData)
    {
        this.lianSuoJiaMengData = lianSuoJiaMengData;

        // The image is picked by id modulo 6, so ids 2 and 8 share image 2.
        int randomImage = lianSuoJiaMengData.lianSuoId % 6;
        lianSuoJiaMengDianImage.sprite = Resources.Load("LianSuoJiaMengDianImages/" + randomImage, typeof(Sprite)) as Sprite;
        lianSuoJiaMengDianImage.SetNativeSize();

        lianSuoDianMingZi.text = GameDatas.lianSuoDianMingZis[lianSuoJiaMengData.lianSuoId];
        // The caption depends on isKeLingQu, but the amount in both cases comes from
        // GetKeLingQuShouYi.
        if (lianSuoJiaMengData.isKeLingQu)
        {
            shouYiText.text = "收益<color=#93dd79>(可领取)</color>\r\n";
        }
        else
        {
            shouYiText.text = "累计收益\r\n";
        }
        shouYiText.text += CommonDefine.NumberToString(lianSuoJiaMengData.GetKeLingQuShouYi()) + "元";
    }

    public void OnLianSuoClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();

        if(!lianSuoJiaMengData.isKeLingQu)
        {
            GameManager.gameManagerInsta.ShowPromptText("每周一才可领取收益", true);
            return;
        }

        double shouRu = lianSuoJiaMengData.GetKeLingQuShouYi();

        RoleController.DoZiJinBianHua(shouRu);

        // Both income fields are zeroed and the flag is cleared, so a second click gets the
        // not-collectable prompt.
        lianSuoJiaMengData.zongDianZhouLiRu = lianSuoJiaMengData.guDingShouYi = 0;
        lianSuoJiaMengData.isKeLingQu = false;

        GameDatas.SaveLianSuoJiaMengDatas();
        SetLianSuoData(lianSuoJiaMengData);

        GameManager.gameManagerInsta.RefreshKeYongFlg();
        // The record stores whole numbers: 1234.2 becomes 1235 after conversion to float and
        // rounding up.
        GameDatas.dianPuYingYeJiLuData.lianSuoJingYingShouRu += (long)Mathf.Ceil((float)shouRu);
        GameDatas.SaveDianPuYingYeJiLu();

        GameManager.gameManagerInsta.ShowPromptText("成功领取" + CommonDefine.NumberToString(shouRu) + "元收益", false);
    }
}
