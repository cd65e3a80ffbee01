/*
 * Draws one dish card: its stars, price, stock, sales, bonus and a lock or improve state. It turns
 * a tap into a confirmation dialog. Confirming either unlocks the dish or tries an improvement
 * through RoleController. SetCaiPin fills the whole card and must run before any other member.
 * RefreshKuCun and RefreshXiaoLiang can be called again later to update only the changing numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 菜品项预设
/// </summary>
public class PreCaiPinItem : MonoBehaviour
{
    /// <summary>
    /// 菜品星级图片集合
    /// </summary>
    public List<Image> caiPinStarImageList = new List<Image>();

    /// <summary>
    /// 菜品图像
    /// </summary>
    public Image caiPinImage;

    /// <summary>
    /// 解锁Button
    /// </summary>
    public GameObject jieSuoButtonGo;

    /// <summary>
    /// 改良Button
    /// </summary>
    public GameObject gaiLiangButtonGo;

    /// <summary>
    /// 菜品名称文本
    /// </summary>
    public Text caiPinNameText;

    /// <summary>
    /// 库存文本
    /// </summary>
    public Text kuCunText;

    /// <summary>
    /// 售价文本
    /// </summary>
    public Text shouJiaText;

    /// <summary>
    /// 改进成功率文本
    /// </summary>
    public Text gaiJinChengGongLvText;

    /// <summary>
    /// 总销量文本
    /// </summary>
    public Text zongXiaoLiangText;

    /// <summary>
    /// 增益文本
    /// </summary>
    public Text zengYiText;

    /// <summary>
    /// 待解锁GO
    /// </summary>
    public GameObject daiJiSuoGo;

    /// <summary>
    /// 解锁条件文本
    /// </summary>
    public Text jieSuoTiaoJianText;

    /// <summary>
    /// 可用标识GO
    /// </summary>
    public GameObject keYongFlg;

    /// <summary>
    /// 菜品
    /// </summary>
    [HideInInspector]
    public CaiPin caiPin;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置菜品数据
    /// </summary>
    /// <param name="caiPin"></param>
    public void SetCaiPin(CaiPin caiPin)
    {
        this.caiPin = caiPin;

        caiPinImage.sprite = CommonDefine.LoadCaiPinImage(caiPin);
        caiPinImage.SetNativeSize();
        caiPinNameText.text = caiPin.caiPinName;
        for (int i = 0; i < caiPinStarImageList.Count; i++)
        {
            // Stars up to the dish level use GetImageMaterial(false) and the rest use
            // GetImageMaterial(true). With level 3 and five images, images 0–2 take the first
            // material.
            if (i + 1 <= caiPin.caiPinJiBie)
            {
                caiPinStarImageList[i].material = CommonDefine.GetImageMaterial(false);
            }
            else
            {
                caiPinStarImageList[i].material = CommonDefine.GetImageMaterial(true);
            }
        }
        shouJiaText.text = "售价：" + CommonDefine.NumberToString(caiPin.GetCaiPinShouJia()) + "元/份";
        RefreshKuCun();
        zengYiText.text = "增益：" + CommonDefine.GetEnumDescription(caiPin.zengYiType);
        // The "+value" part is added only for a nonzero bonus, so bonus types with no amount show
        // just their description.
        if (caiPin.zengYiValue != 0)
        {
            zengYiText.text += "+" + CommonDefine.NumberToString(caiPin.zengYiValue);
        }
        daiJiSuoGo.SetActive(!caiPin.isJieSuo);
        // Both buttons are hidden first, and then exactly one is shown: unlock for a locked dish,
        // improve for an unlocked one.
        jieSuoButtonGo.SetActive(false);
        gaiLiangButtonGo.SetActive(false);
        if (!caiPin.isJieSuo)
        {
            jieSuoTiaoJianText.text = CommonDefine.NumberToString(caiPin.jieSuoRenQi) + "人气\r\n花费" + CommonDefine.NumberToString(caiPin.jieSuoJinE) + "元";
            jieSuoButtonGo.SetActive(true);
        }
        else
        {
            gaiLiangButtonGo.SetActive(true);
        }
        keYongFlg.SetActive(caiPin.IsShowKeYongFlg());
    }

    /// <summary>
    /// 菜品Button Click
    /// </summary>
    public void OnCaiPinButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (caiPin.isJieSuo)
        {
            // Level 5 is the top level, so no further improvement is offered.
            if (caiPin.caiPinJiBie == GameDatas.MaxXingJi)
            {
                GameManager.gameManagerInsta.ShowPromptText("已达最高改进级别，无法继续改进", true);
                return;
            }
            //已解锁，点击改进按钮
            int gaiJinCost = caiPin.GetGaiJinHuaFei();
            // Raises the level for a moment to read the next level's price, then puts it back
            // before anything else reads it. Any return between these lines would leave the dish
            // one level too high.
            caiPin.caiPinJiBie++;
            double nextShouJia = caiPin.GetCaiPinShouJia();
            caiPin.caiPinJiBie--;
            string shuoMing = "对" + caiPin.caiPinName +
                    "进行改良：\r\n1、改良成功率为" + CommonDefine.NumberToString(caiPin.GetGaiJinChengGongLv() * 100) +
                    "%\r\n2、消耗资金" + CommonDefine.NumberToString(gaiJinCost) +
                    "元\r\n3、改进成功后售价由" + CommonDefine.NumberToString(caiPin.GetCaiPinShouJia()) +
                    "元/份提升到" + CommonDefine.NumberToString(nextShouJia) +
                    "元/份\r\n<color=#93dd79>4、改良成功后只能由评级不低于" + (caiPin.caiPinJiBie + 1) + "星的厨师出菜</color>\r\n\r\n" +
                    "是否改进菜品？";
            GameManager.gameManagerInsta.selectPanel.ShowPanel(shuoMing, "取  消", "确  定", (index) =>
            {
                // Index 0 is "取消". Only the confirm button goes on to RoleController, which makes
                // the actual improvement attempt.
                if (index == 0)
                {
                    return;
                }
                RoleController.DoCaiPinGaiJin(caiPin);
            }, true);
        }
        else
        {
            //未解锁，点击解锁按钮
            string shuoMing = "解锁该菜品需要：\r\n1、店铺人气不低于" + CommonDefine.NumberToString(caiPin.jieSuoRenQi) + "\r\n2、花费" + CommonDefine.NumberToString(caiPin.jieSuoJinE) + "元\r\n是否立即解锁？";
            GameManager.gameManagerInsta.selectPanel.ShowPanel(shuoMing, "取  消", "确  定", (index) =>
            {
                if (index == 0)
                {
                    return;
                }
                RoleController.DoCaiPinJieSuo(caiPin);
            }, true);
        }
    }

    /// <summary>
    /// 刷新库存
    /// </summary>
    public void RefreshKuCun()
    {
        kuCunText.text = "库存：" + caiPin.GetCaiPinKuCun() + "份";
        RefreshXiaoLiang();
    }

    /// <summary>
    /// 刷新销量
    /// </summary>
    public void RefreshXiaoLiang()
    {
        // Sales use NumberToString2, unlike the other numbers on the card.
        zongXiaoLiangText.text = "销量：" + CommonDefine.NumberToString2(caiPin.zongXiaoLiang) + "份";
        gaiJinChengGongLvText.text = "改良成功率：";
        // At level 5 the success rate shows "-%", because there is no next level to reach.
        if (caiPin.caiPinJiBie == GameDatas.MaxXingJi)
        {
            gaiJinChengGongLvText.text += "-%";
        }
        else
        {
            gaiJinChengGongLvText.text += CommonDefine.NumberToString(caiPin.GetGaiJinChengGongLv() * 100) + "%";
        }

    }
}
