/*
 * One friend row in the give-picture panel. A click sends the puzzle piece selected in the
 * activity puzzle panel to this friend; on success it closes the give panel and reloads the puzzle
 * panel for the stored activity.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_GivePic_Item : MonoBehaviour
{
    public Text text_headName;
    public Text text_name;
    public Button btn_give;

    private DataFriend dataFriend;
    private int activityId;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int _activity, DataFriend _data)
    {
        activityId = _activity;
        dataFriend = _data;

        text_headName.text = "玩家头像" + _data.face;
        text_name.text = _data.nickname;
    }

    public void OnClick_GivePic()
    {
        Debug.Log("OnClick_GivePic!!!");
        // The piece comes from panel_activityPuzzle.givePuzzleIndex, so that panel must have set
        // it before this row is clicked.
        Messager.Instance.GivePic(NetEngineManager.ACT_PUZZLE, dataFriend.uid, Main.instance.panel_activityPuzzle.givePuzzleIndex, OnGivePicSuccess, null);
    }

    private void OnGivePicSuccess(string s)
    {
        //刷新列表
        Main.instance.panel_givePic.gameObject.SetActive(false);
        Main.instance.panel_activityPuzzle.Init(activityId);
    }
}
