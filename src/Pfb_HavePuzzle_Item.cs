/*
 * One owned puzzle piece. It shows the count, toggles a small menu, and either uses the piece or
 * opens the give panel for the activity. A successful use hides the menu, reloads the puzzle panel
 * and shows a success warning.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_HavePuzzle_Item : MonoBehaviour
{
    public Text text_haveNum;
    public Image img_menu;
    public Button btn_use;
    public Button btn_give;

    private int picIndex;
    private int activityId;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int _activityId, int _index)
    {
        activityId = _activityId;
        // Stored 1-based, so the item at index 0 uses piece 1.
        picIndex = _index + 1;
    }

    public void SetHaveNum(int _num)
    {
        text_haveNum.text = string.Empty + _num;
    }
    #region 按钮响应
    public void OnClick_ShowMenu()
    {
        img_menu.gameObject.SetActive(true);
    }

    public void OnClick_HideMenu()
    {
        img_menu.gameObject.SetActive(false);
    }

    public void OnClick_BtnUse()
    {
        Messager.Instance.UsePic(NetEngineManager.ACT_PUZZLE, picIndex, OnUsePicSuccess, null);
    }
    
    public void OnClick_BtnGive()
    {
        Main.instance.ShowPanelGivePic(activityId);
    }
    #endregion
    #region 回调
    private void OnUsePicSuccess(string s) 
    {
        DataUsePic data = JsonParser.ToObject<DataUsePic>(s);
        // When usePicResult is false nothing changes: the menu stays open and no warning appears.
        if (data.usePicResult)
        {
            this.img_menu.gameObject.SetActive(false);
            //刷新
            Main.instance.panel_activityPuzzle.Init(activityId);
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "使用成功！");
        }
        else 
        {
        }
    }
    #endregion
}
