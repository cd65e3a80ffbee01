/*
 * Shows one soup base in a grid that is read as a snake path, and runs its upgrade paid with
 * popularity. SetIndex turns on the arrow that points to the next cell. SetGuoDiData fills the
 * name, the level out of 10 and the image. A click checks the maximum level, the previous base and
 * the popularity before raising the level, saving and refreshing customer flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreGuoDiItem : MonoBehaviour
{
    public Image guoDiImage;
    public Text guoDiNameText;
    public Text guoDiDengJiText;
    public GameObject rightJianTouGo;
    public GameObject downJianTouGo;
    public GameObject leftJianTouGo;

    [HideInInspector]
    public int gridIndex;
    [HideInInspector]
    public GuoDiData guoDiData;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetIndex(int gridIndex,int constraintCount)
    {
        this.gridIndex = gridIndex;
        
        // Even rows run left to right and odd rows right to left, so each cell points right, left
        // or down to the next one. With 3 columns, index 5 is row 1, column 2, and gets a left
        // arrow.
        int rowIndex = gridIndex / constraintCount;
        int columnIndex = gridIndex % constraintCount;

        if(rowIndex % 2 == 0)
        {
            //从左到右
            if(columnIndex == 2)
            {
                // At the end of an even row (column 2), the down arrow shows unless this is the
                // last row, guoDiDatas.Count / constraintCount - 1. With 9 bases and 3 columns,
                // the last row is 2.
                if(rowIndex != GameDatas.guoDiDatas.Count / constraintCount - 1)
                {
                    downJianTouGo.SetActive(true);
                }
                return;
            }
            else
            {
                rightJianTouGo.SetActive(true);
            }
        }
        else
        {
            //从右到左
            if(columnIndex == 0)
            {
                // Odd rows end at column 0 and use the same last-row test.
                if(rowIndex != GameDatas.guoDiDatas.Count / constraintCount - 1)
                {
                    downJianTouGo.SetActive(true);
                }
                return;
            }
            else
            {
                leftJianTouGo.SetActive(true);
            }
        }
    }

    public void SetGuoDiData(GuoDiData guoDiData)
    {
        this.guoDiData = guoDiData;
        guoDiNameText.text = guoDiData.guoDiName;
        guoDiDengJiText.text = "Lv" + guoDiData.guoDiDengJi + "/" + GameDatas.MaxGuoDiDengJi;
        guoDiImage.sprite = Resources.Load("GuoDiImages/" + guoDiData.guoDiImageId, typeof(Sprite)) as Sprite;
        guoDiImage.SetNativeSize();
        // A base at level 0 gets the alternate material.
        guoDiImage.material = CommonDefine.GetImageMaterial(guoDiData.guoDiDengJi == 0);
    }

    public void OnGuoDiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        string tipString = "消耗" + CommonDefine.NumberToString(guoDiData.xiaoHaoRenQi) + "店铺人气提升【" + guoDiData.guoDiName + "】的评级，提升后店铺基础客流量+1，是否立即提升？";
        GameManager.gameManagerInsta.selectPanel.ShowPanel(tipString, "取  消", "确  定", (int index) =>
        {
            if(index == 0)
            {
                return;
            }

            if(guoDiData.guoDiDengJi >= GameDatas.MaxGuoDiDengJi)
            {
                GameManager.gameManagerInsta.ShowPromptText("已经达到最大等级", true);
                return;
            }

            // A base above id 0 can be upgraded only once the base at the previous index in
            // guoDiDatas is at level 10.
            if(guoDiData.guoDiId != 0)
            {
                if(GameDatas.guoDiDatas[guoDiData.guoDiId - 1].guoDiDengJi != GameDatas.MaxGuoDiDengJi)
                {
                    GameManager.gameManagerInsta.ShowPromptText("需要前一个锅底评级为满级", true);
                    return;
                }
            }

            if(GameDatas.roleJiaMiData.renQi < guoDiData.xiaoHaoRenQi)
            {
                GameManager.gameManagerInsta.ShowPromptText("店铺人气不足", true);
                return;
            }

            // Popularity is deducted and saved before the level rises.
            GameDatas.roleJiaMiData.renQi -= guoDiData.xiaoHaoRenQi;
            GameDatas.SaveRenQi();

            GameManager.gameManagerInsta.mainUIPanel.RefreshRenQi();

            guoDiData.guoDiDengJi += 1;
            GameDatas.SaveGuoDi();
            SetGuoDiData(guoDiData);

            // In DaiYingYe the day's customers are regenerated, so the higher base flow applies at
            // once. The panel's base flow is refreshed in every state.
            if (GameDatas.huoGuoDianStatus == enHuoGuoDianStatus.DaiYingYe)
            {
                RoleController.InitNewDayGuKe();
            }
            GameManager.gameManagerInsta.guoDiPanel.RefreshJiChuKeLiuLiang();
            GameManager.gameManagerInsta.ShowPromptText("锅底研发成功，基础客流量增加", false);
        }, true);
    }
}
