// Stand-in for the game's web server (not the server itself): there is no network. The ranking
// board it would keep is kept in PlayerPrefs on this machine, the QQ group stays the saved one and
// the web code flag stays as it is.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WebManager
{
    const string paiHangKey = "WebManagerPaiHangKey";

    public static void GetQQ()
    {
        if (PlayerPrefs.HasKey(GameDatas.qqQunKey))
        {
            GameDatas.qqQun = PlayerPrefs.GetString(GameDatas.qqQunKey);
        }
    }

    public static void CheckWebYanZhengMa()
    {
    }

    /// <summary>Answers with every upload so far, one shop by its best level.</summary>
    public static void GetPaiHangData()
    {
        var best = new Dictionary<string, PaiHangBangData>();
        foreach (var line in PlayerPrefs.GetString(paiHangKey).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
        {
            var attributes = line.Split('\t');
            var data = new PaiHangBangData(attributes[0], int.Parse(attributes[1]), DateTime.Parse(attributes[2]));
            if (!best.ContainsKey(data.dianPuName) || best[data.dianPuName].dianPuDengJi < data.dianPuDengJi)
            {
                best[data.dianPuName] = data;
            }
        }
        GameManager.gameManagerInsta.paiHangPanel.RefreshPaiHang(new List<PaiHangBangData>(best.Values));
    }

    public static void UploadPaiHangData(DianPuShengJiJiLuData data)
    {
        PlayerPrefs.SetString(paiHangKey, PlayerPrefs.GetString(paiHangKey) + GameDatas.dianPuName + "\t" + data.dianPuDengJi + "\t" + data.jingShengShiJian + "\r\n");
        PlayerPrefs.Save();
        data.isUpload = true;
        GameDatas.SaveDianPuShengJiJiLu();
    }
}
