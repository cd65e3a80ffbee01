/*
 * Shows one save slot in a list. SetCunDangData fills the slot's labels, makes this slot the
 * current one in GameDatas and sets its bankruptcy flag. A click hands the item to the save
 * panel's detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreCunDangItem : MonoBehaviour
{
    public Text cunDangNameText;
    public Text cunDangDengJiText;
    public GameObject poChanFlgGo;

    [HideInInspector]
    public int cunDangId;

    [HideInInspector]
    public string dianPuShiJian;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCunDangData(int cunDangId,string dianPuName,int dianPuDengJi,string dianPuShiJian)
    {
        this.cunDangId = cunDangId;
        this.dianPuShiJian = dianPuShiJian;
        cunDangNameText.text = dianPuName;
        cunDangDengJiText.text = "<Lv" + dianPuDengJi + " " + GameDatas.dianPuDengJiDatas[dianPuDengJi].dengJiString + ">";

        // Setting the slot id and creating new SaveKeys has to come before ReadIsPoChan so that
        // the flag is read for this slot. The selection is left in place after the call.
        GameDatas.cunDangId = cunDangId;
        GameDatas.saveKeys = new SaveKeys();

        poChanFlgGo.SetActive(GameDatas.ReadIsPoChan());
    }

    public void OnCunDangClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonSound();
        GameManager.gameManagerInsta.cunDangPanel.ShowCunDangXiangQing(this);
    }
}
