/*
 * The shared question dialog: a text, one or two buttons, and a callback that gets the pressed
 * button's index. The dialog hides before the callback runs, so the callback may show it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectPanel : MonoBehaviour
{
    public Text neiRongText;
    public GameObject button0Go;
    public Text button0Text;
    public GameObject button1Go;
    public Text button1Text;

    private Action<int> selectCallback;
    /// <summary>
    /// Whether a click on the blank background closes the dialog without an answer.
    /// </summary>
    private bool isKeGuanBi;

    public void ShowPanel(string neiRong, string button0, string button1, Action<int> selectCallback, bool isKeGuanBi)
    {
        gameObject.SetActive(true);
        neiRongText.text = neiRong;
        button0Text.text = button0;
        button1Go.SetActive(button1 != null);
        button1Text.text = button1 ?? string.Empty;
        this.selectCallback = selectCallback;
        this.isKeGuanBi = isKeGuanBi;
    }

    public void ShowPanel(string neiRong, string button0, Action<int> selectCallback, bool isKeGuanBi)
    {
        ShowPanel(neiRong, button0, null, selectCallback, isKeGuanBi);
    }

    public void OnButtonClick(int index)
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
        Action<int> callback = selectCallback;
        selectCallback = null;
        callback?.Invoke(index);
    }

    public void OnBkClick()
    {
        if (isKeGuanBi)
        {
            gameObject.SetActive(false);
            selectCallback = null;
        }
    }
}
