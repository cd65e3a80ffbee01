/*
 * Handles one ingredient row in the purchase plan for a dish. The planned kilograms live only in
 * caiGouShuLiangText as "<n>KG", and the buttons edit them there. RefreshFeiYong then parses that
 * text back into caiGouShuLiang, works out the cost, asks the purchase-plan panel to update its
 * grand total, and refreshes the stock preview. SetCaiPin must run first, because every refresh
 * reads caiPin and its ingredient data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 采购项预设
/// </summary>
public class PreCaiGouItem : MonoBehaviour
{
    /// <summary>
    /// 菜品图像
    /// </summary>
    public Image caiPinImage;

    /// <summary>
    /// 菜品名称文本
    /// </summary>
    public Text caiPinNameText;

    /// <summary>
    /// 库存文本
    /// </summary>
    public Text kuCunText;

    /// <summary>
    /// 昨日销售文本
    /// </summary>
    public Text zuoRiXiaoShouText;

    /// <summary>
    /// 当前售价文本
    /// </summary>
    public Text currentShouJiaText;

    /// <summary>
    /// 采购价格文本
    /// </summary>
    public Text caiGouJiaGeText;

    /// <summary>
    /// 保质期文本
    /// </summary>
    public Text baoZhiQiText;

    /// <summary>
    /// 食材文本
    /// </summary>
    public Text shiCaiText;

    /// <summary>
    /// 采购数量文本
    /// </summary>
    public Text caiGouShuLiangText;

    /// <summary>
    /// 费用文本
    /// </summary>
    public Text feiYongText;

    /// <summary>
    /// 待解锁标识GO
    /// </summary>
    public GameObject daiJieSuoFlg;

    /// <summary>
    /// 菜品
    /// </summary>
    [HideInInspector]
    public CaiPin caiPin;

    /// <summary>
    /// 采购费用
    /// </summary>
    [HideInInspector]
    public double caiGouFeiYong = 0;

    /// <summary>
    /// 采购数量
    /// </summary>
    [HideInInspector]
    public int caiGouShuLiang = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置菜品
    /// </summary>
    /// <param name="caiPin"></param>
    public void SetCaiPin(CaiPin caiPin)
    {
        // Fills the static labels from the dish and its main ingredient's data, then resets the
        // planned amount to 0KG. The stock line is first drawn with the previous caiGouShuLiang
        // and then redrawn by RefreshFeiYong.
        this.caiPin = caiPin;

        caiPinImage.sprite = CommonDefine.LoadCaiPinImage(caiPin);
        caiPinNameText.text = caiPin.caiPinName;
        caiPinImage.SetNativeSize();
        daiJieSuoFlg.SetActive(!caiPin.isJieSuo);

        zuoRiXiaoShouText.text = "昨日销售:" + CommonDefine.NumberToString(caiPin.GetZuoRiXiaoShou()) + "份";
        currentShouJiaText.text = "当前售价:" + CommonDefine.NumberToString(caiPin.GetCaiPinShouJia()) + "元";
        RefreshCaiPinKuCun();
        shiCaiText.text = "主材:" + GameDatas.shiCaiDatas[caiPin.shiCaiId].shiCaiName + "x" + caiPin.needShuLiang + "g";
        caiGouJiaGeText.text = "采购价:" + CommonDefine.NumberToString(GameDatas.shiCaiDatas[caiPin.shiCaiId].caiGouDanJia) + "元/KG";
        baoZhiQiText.text = "食材保质期:" + GameDatas.shiCaiDatas[caiPin.shiCaiId].baoZhiQi + "天";
        caiGouShuLiangText.text = "0KG";
        RefreshFeiYong();
    }

    /// <summary>
    /// 刷新菜品库存
    /// </summary>
    public void RefreshCaiPinKuCun()
    {
        // Converts planned kilograms into extra portions in whole numbers. For example, 3 KG at
        // 150 g per portion gives 3000 / 150 = 20 portions. Any leftover grams are dropped by
        // integer division.
        int addKuCun = caiGouShuLiang * 1000 / caiPin.needShuLiang;
        kuCunText.text = "库存:" + CommonDefine.NumberToString(caiPin.GetCaiPinKuCun()) + "份 <color=#ca8f43>↑" + addKuCun + "份</color>";
    }

    /// <summary>
    /// 刷新费用
    /// </summary>
    public void RefreshFeiYong()
    {
        // The label text is the single source of the amount. caiGouShuLiang is only refreshed
        // here.
        caiGouShuLiang = GetCurrentCaiGouShuLiang();
        // Kilograms times the per-KG purchase price. For example, 12 KG at 8.5 元/KG costs 102 元.
        caiGouFeiYong = System.Math.Round(caiGouShuLiang * GameDatas.shiCaiDatas[caiPin.shiCaiId].caiGouDanJia, 2);
        feiYongText.text = CommonDefine.NumberToString(caiGouFeiYong) + "元";
        // Runs after caiGouFeiYong is updated, so the panel's total includes this row's new cost.
        GameManager.gameManagerInsta.caiGouJiHuaPanel.RefreshZongFeiYong();
        RefreshCaiPinKuCun();
    }

    /// <summary>
    /// 获取当前采购数量
    /// </summary>
    /// <returns></returns>
    private int GetCurrentCaiGouShuLiang()
    {
        // Takes the part of the label before "KG" and parses it. This works only while the text
        // keeps the "<integer>KG" form set by this class.
        return int.Parse(caiGouShuLiangText.text.Split(new string[] { "KG" }, System.StringSplitOptions.None)[0]);
    }

    /// <summary>
    /// +1Button Click
    /// </summary>
    public void OnAdd1ButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (!CheckZhongLiang(1))
        {
            return;
        }
        int shuLiang = GetCurrentCaiGouShuLiang() + 1;
        // The planned amount is capped at 99999 KG.
        if (shuLiang > 99999)
        {
            shuLiang = 99999;
        }
        caiGouShuLiangText.text = shuLiang.ToString() + "KG";
        RefreshFeiYong();
    }

    /// <summary>
    /// +10Button Click
    /// </summary>
    public void OnAdd10ButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        if (!CheckZhongLiang(10))
        {
            return;
        }
        int shuLiang = GetCurrentCaiGouShuLiang() + 10;
        if (shuLiang > 99999)
        {
            shuLiang = 99999;
        }
        caiGouShuLiangText.text = shuLiang.ToString() + "KG";
        RefreshFeiYong();
    }

    /// <summary>
    /// -1Button Click
    /// </summary>
    public void OnRed1ButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        int shuLiang = GetCurrentCaiGouShuLiang() - 1;
        // The planned amount never goes below 0 KG. For example, -10 from 4 KG gives 0.
        if (shuLiang < 0)
        {
            shuLiang = 0;
        }
        caiGouShuLiangText.text = shuLiang.ToString() + "KG";
        RefreshFeiYong();
    }

    /// <summary>
    /// -10Button Click
    /// </summary>
    public void OnRed10ButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        int shuLiang = GetCurrentCaiGouShuLiang() - 10;
        if (shuLiang < 0)
        {
            shuLiang = 0;
        }
        caiGouShuLiangText.text = shuLiang.ToString() + "KG";
        RefreshFeiYong();
    }

    /// <summary>
    /// 检查重量
    /// </summary>
    /// <param name="addShuLiang"></param>
    /// <returns></returns>
    private bool CheckZhongLiang(int addShuLiang)
    {
        return true;
    }
}
