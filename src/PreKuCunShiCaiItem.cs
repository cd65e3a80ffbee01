/*
 * Shows one stocked ingredient with its dish image, amount and nearest expiry, and opens the stock
 * panel's detail view on click. SetKuCunShiCai resolves the image and name once. RefreshKuCun
 * redraws only the amount and the expiry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreKuCunShiCaiItem : MonoBehaviour
{
    public Image shiCaiImage;
    public Text shiCaiNameText;
    public Text shiCaiShuLiangText;
    public Text baoZhiQiText;

    [HideInInspector]
    public KuCunShiCai kuCunShiCai;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetKuCunShiCai(KuCunShiCai kuCunShiCai)
    {
        this.kuCunShiCai = kuCunShiCai;

        CaiPin caiPin = null;
        // The image comes from the first dish whose shiCaiId matches. If no dish matches, caiPin
        // stays null and is passed that way to LoadCaiPinImage.
        foreach(KeyValuePair<int,CaiPin> cai in GameDatas.caiPinDatas)
        {
            if(cai.Value.shiCaiId == kuCunShiCai.shiCaiId)
            {
                caiPin = cai.Value;
                break;
            }
        }

        shiCaiImage.sprite = CommonDefine.LoadCaiPinImage(caiPin);
        shiCaiImage.SetNativeSize();
        shiCaiNameText.text = GameDatas.shiCaiDatas[kuCunShiCai.shiCaiId].shiCaiName;

        RefreshKuCun();
    }

    public void RefreshKuCun()
    {
        // Amounts are divided by 1000 for display in kilograms, so 2500 shows as 2.5.
        shiCaiShuLiangText.text = "库存：" + CommonDefine.NumberToString(kuCunShiCai.GetKuCunShuLiang() / 1000f) + "KG";
        List<int> minBaoZhiQi = kuCunShiCai.GetMinBaoZhiQi();
        // Index 0 holds the days left on the nearest batch. At 0 or below, index 1 is shown in red
        // as the expired amount.
        if(minBaoZhiQi[0] > 0)
        {
            baoZhiQiText.text = "<color=#717171>剩余保质期：" + minBaoZhiQi[0] + "天</color>";
        }
        else
        {
            baoZhiQiText.text = "<color=#CF1D1D>已过期" + CommonDefine.NumberToString(minBaoZhiQi[1] / 1000f) + "KG</color>";
        }
    }

    public void OnShiCaiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        GameManager.gameManagerInsta.kuCunPanel.ShowShiCaiXiangQing(kuCunShiCai);
    }
}
