/*
 * Ranking panel: shows the shops that WebManager hands over, highest level first and, within a
 * level, the one that got there first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaiHangPanel : MonoBehaviour
{
    public Text paiHangText;

    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public void RefreshPaiHang(List<PaiHangBangData> paiHangBangDatas)
    {
        paiHangBangDatas.Sort((ph1, ph2) => ph1.dianPuDengJi != ph2.dianPuDengJi ? ph2.dianPuDengJi - ph1.dianPuDengJi : ph1.jingShengShiJian.CompareTo(ph2.jingShengShiJian));
        string text = string.Empty;
        for (int i = 0; i < paiHangBangDatas.Count; i++)
        {
            text += (i + 1) + "、" + paiHangBangDatas[i].dianPuName + " Lv" + paiHangBangDatas[i].dianPuDengJi + " " + CommonDefine.DateTimeToString(paiHangBangDatas[i].jingShengShiJian) + "\r\n";
        }
        paiHangText.text = text == string.Empty ? "暂无排行数据" : text;
    }

    public void OnCloseButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }
}
