/*
 * Base of the secondary panels: only one shows at a time, and GameManager.CurrentErJiPanel names
 * it until it is hidden.
 */
using UnityEngine;

public class BaseErJiPanel : MonoBehaviour
{
    public virtual void ShowPanel()
    {
        BaseErJiPanel currentErJiPanel = GameManager.gameManagerInsta.CurrentErJiPanel;
        if (currentErJiPanel != null && currentErJiPanel != this)
        {
            currentErJiPanel.gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
        GameManager.gameManagerInsta.CurrentErJiPanel = this;
    }

    public virtual void OnCloseButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// However the panel is hidden, it stops being the current one.
    /// </summary>
    void OnDisable()
    {
        if (GameManager.gameManagerInsta.CurrentErJiPanel == this)
        {
            GameManager.gameManagerInsta.CurrentErJiPanel = null;
        }
    }
}
