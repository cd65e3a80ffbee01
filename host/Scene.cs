// The scene the host plays: what the editor's scene file would hold for this game.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game's objects in place of a scene file and points each tutorial step at its panel.
/// </summary>
public static class Scene
{
    /// <summary>The panel each tutorial step points at, in enZhiDao order.</summary>
    static readonly string[] zhiDaoTargets =
    {
        "mainUIPanel", "guanLiPanel", "chuShiPanel", "selectPanel", "chuShiPanel", "guanLiPanel", "fuWuYuanPanel", "selectPanel",
        "mainUIPanel", "xuanChuanPanel", "selectPanel", "mainUIPanel", "caiGouJiHuaPanel", "caiGouJiHuaPanel", "mainUIPanel", "yingYePanel",
        "mainUIPanel", "selectPanel", "mainUIPanel", "yingYePanel", "daYangPanel",
    };

    /// <summary>
    /// Returns the GameManager that Program.Main keeps for looking up command targets by field
    /// name.
    /// </summary>
    public static GameManager Load()
    {
        // The first table sets how many elements each list field gets: the star image lists get
        // GameDatas.MaxXingJi entries, and the tutorial list gets one item per enZhiDao value
        // before End.
        var gameManager = SceneManager.LoadScene<GameManager>(new[] { typeof(GameManager), typeof(SoundManager) },
            new Dictionary<string, int>
            {
                { "YingYePanel.guKeTextList", GameDatas.newGuKeTimesBase.Count },
                { "YingYePanel.keLiuLiangFenXiTextList", 9 },
                { "PreChuShiItem.starImageList", GameDatas.MaxXingJi },
                { "PreFuWuYuanItem.starImageList", GameDatas.MaxXingJi },
                { "PreCaiPinItem.caiPinStarImageList", GameDatas.MaxXingJi },
                { "ZhiDaoPanel.zhiDaoItemList", (int)enZhiDao.End },
            },
            new Dictionary<string, string>
            {
                { "GameManager.promptText", "promptBkImage" },
                { "MainUIPanel.paiDuiDuiHuaKuangText", "paiDuiDuiHuanBk" },
                { "PreZhuoZiItem.duiHuanKuangText", "duiHuanKuangBk" },
                { "PreZhuoZiItem.duiHuanKuangBk", "duiHuanKuangGo" },
            });
        // Step i's clickButtonGo becomes the GameObject of the GameManager field named
        // zhiDaoTargets[i]; every name must be a public field holding a component, or the lookup
        // or cast fails.
        for (int i = 0; i < zhiDaoTargets.Length; i++)
        {
            var panel = (UnityEngine.Component)typeof(GameManager).GetField(zhiDaoTargets[i]).GetValue(gameManager);
            gameManager.zhiDaoPanel.zhiDaoItemList[i].clickButtonGo = panel.gameObject;
        }
        return gameManager;
    }
}
