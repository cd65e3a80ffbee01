/*
 * Runs the new-player guide as a coroutine that checks every frame. The current tutorial step
 * picks its PreZhiDaoItem by enum value. That item is shown once the control it points at becomes
 * active, unless the item is already showing. The loop ends when the step reaches End, and it then
 * clears GameManager's stored coroutine reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 指导界面
/// </summary>
public class ZhiDaoPanel : MonoBehaviour
{
    /// <summary>
    /// 指导项集合
    /// </summary>
    public List<PreZhiDaoItem> zhiDaoItemList = new List<PreZhiDaoItem>();

    /// <summary>
    /// 指导Button
    /// </summary>
    public Button zhiDaoButton;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 检测指导步骤
    /// </summary>
    /// <returns></returns>
    public IEnumerator CheckZhiDao()
    {
        while (GameDatas.currentZhiDao != enZhiDao.End)
        {
            // The step enum's integer value is used as a list index, so zhiDaoItemList must be
            // ordered to match enum values from 0 up to the step before End.
            PreZhiDaoItem zhiDaoItem = zhiDaoItemList[(int)GameDatas.currentZhiDao];
            if (zhiDaoItem.clickButtonGo != null && zhiDaoItem.clickButtonGo.activeInHierarchy && !zhiDaoItem.gameObject.activeInHierarchy)
            {
                bool isCanShow = true;
                if (GameDatas.currentZhiDao == enZhiDao.DianJiYingYe2)
                {
                    // The second open step also waits until the main UI's open-available flag is
                    // itself active.
                    isCanShow = GameManager.gameManagerInsta.mainUIPanel.yingYeKeYongFlg.activeSelf;
                }
                if (isCanShow)
                {
                    ShowPanel();
                    if (GameDatas.currentZhiDao == enZhiDao.DianJiDengJi)
                    {
                        // Unity's parent setter keeps the world position. So the finger is placed
                        // 150 units below the level text in that text's local space, and then
                        // moved back under its item while staying at that spot.
                        zhiDaoItem.shouZhiTransfrom.parent = GameManager.gameManagerInsta.mainUIPanel.dengJiText.transform;
                        zhiDaoItem.shouZhiTransfrom.localPosition = new Vector3(0, -150);
                        //手指换回原来的父物体
                        zhiDaoItem.shouZhiTransfrom.parent = zhiDaoItem.transform;
                    }
                    zhiDaoItem.gameObject.SetActive(true);
                }
            }
            // Waits one frame between checks, so a step appears on the first frame its target
            // control is active.
            yield return new WaitForEndOfFrame();
        }
        GameManager.gameManagerInsta.xinShouZhiDaoCoroutine = null;
    }
}
