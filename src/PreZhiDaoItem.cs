/*
 * One tutorial step: a finger over the control the step points at. Clicking it hides the step and
 * moves the tutorial to the next one.
 */
using UnityEngine;

public class PreZhiDaoItem : MonoBehaviour
{
    /// <summary>
    /// The control this step points at; the step shows once it is active.
    /// </summary>
    public GameObject clickButtonGo;
    public Transform shouZhiTransfrom;

    public void OnZhiDaoClick()
    {
        gameObject.SetActive(false);
        GameDatas.currentZhiDao++;
        GameDatas.SaveZhiDao();
    }
}
