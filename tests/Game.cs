// Plays the game as the host does: one scene per test run, a new save slot per test.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static GameManager gameManager;

    /// <summary>Creates a slot, picks the favourite dish and returns the main panel's game.</summary>
    public static GameManager NewSlot(string name = "测试火锅")
    {
        if (gameManager == null)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json"));
            gameManager = Scene.Load();
            Engine.Frame();
        }
        UnityEngine.Random.InitState(1);
        gameManager.cunDangPanel.ShowPanel();
        gameManager.cunDangPanel.OnNewCunDangButtonClick();
        gameManager.cunDangPanel.cunDangNameInputField.text = name;
        gameManager.cunDangPanel.OnKaiShiYouXiClick();
        gameManager.selectZuiAiPanel.OnCaiPinButtonClick(0);
        Engine.Frame();
        return gameManager;
    }

    /// <summary>Presses a button of the open SelectPanel.</summary>
    public static void Select(int index)
    {
        gameManager.selectPanel.OnButtonClick(index);
        Engine.Frame();
    }

    /// <summary>The active items of a panel's list.</summary>
    public static System.Collections.Generic.IEnumerable<T> Items<T>() where T : Component =>
        HostProgram.Active().Select(g => g.GetComponent<T>()).Where(c => c != null);

    public static T Item<T>(int index) where T : Component => Items<T>().ElementAt(index);

    public static string Prompt => gameManager.promptText.text;

    /// <summary>Hires a cook and a waiter, unlocks the two free dishes and buys their stock.</summary>
    public static void ReadyToOpen()
    {
        gameManager.chuShiPanel.ShowPanel();
        gameManager.chuShiPanel.OnZhaoPinButtonClick();
        Select(1);
        gameManager.fuWuYuanPanel.ShowPanel();
        gameManager.fuWuYuanPanel.OnZhaoPinButtonClick();
        Select(1);
        gameManager.mainUIPanel.OnCaiPinButtonClick();
        for (int i = 0; i < 2; i++)
        {
            Item<PreCaiPinItem>(0).OnCaiPinButtonClick();
            Select(1);
        }
        gameManager.mainUIPanel.OnCaiGouJiHuaButtonClick();
        gameManager.caiGouJiHuaPanel.OnZhiNengCaiGouButtonClick();
        gameManager.caiGouJiHuaPanel.OnLiJiZhiXingButtonClick();
        Engine.Frame();
    }
}
