/*
 * Shows a puzzle activity. Init stores the activity id, asks the server for puzzle info and sets
 * up each owned-piece item with its index; the JSON reply turns on the board images for placed
 * pieces and sets the owned count on each item. Clicking an owned item opens its menu and records
 * a one-based index. Claiming the award requests it, adds it to the player and saves the player,
 * and only after that save refreshes the player panel, shows the award and calls Init again to
 * reload.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_ActivityPuzzle : MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Image[] img_puzzleItems;
    public Pfb_HavePuzzle_Item[] pfb_havePuzzle;
    public DataPuzzleInfo dataPuzzleInfo;
    public bool isShowPuzzleMenu = false;
    public int givePuzzleIndex = 0;
    int activityId;
    DataAward dataAward;
    // Use this for initialization
    void Start () {
        // Pieces start hidden until the server reply says which ones are placed.
        for (int i = 0; i < img_puzzleItems.Length; i++)
        {
            img_puzzleItems[i].gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {

    }
    public void Init(int _activityId)
    {
        activityId = _activityId;
        Messager.Instance.ActivityInfo(activityId, OnGetPuzzleInfoSuccess);
        for (int i = 0; i < pfb_havePuzzle.Length; i++)
        {
            pfb_havePuzzle[i].Init(activityId,i);
        }
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
    void OnGetPuzzleInfoSuccess(string s)
    {
        dataPuzzleInfo = JsonParser.ToObject<DataPuzzleInfo>(s);
        SetUsePics(dataPuzzleInfo.usePics);
        SetHavePics(dataPuzzleInfo.havePics);
    }
    /// <summary>
    /// Expects _picData to be at least as long as img_puzzleItems; a value of 1 shows the piece at
    /// that index and any other value leaves it hidden, so {1,0,1} shows pieces 0 and 2.
    /// </summary>
    public void SetUsePics(int[] _picData)
    {
        for (int i = 0; i < img_puzzleItems.Length; i++)
        {
            img_puzzleItems[i].gameObject.SetActive(false);
            Debug.Log("_picData[" + i + "]:" + _picData[i]);
            if (_picData[i] == 1)
            {
                img_puzzleItems[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Entry i of _picData goes to owned item i, so the server list must follow the same order as
    /// pfb_havePuzzle and be at least as long.
    /// </summary>
    public void SetHavePics(int[] _picData)
    {
        for (int i = 0; i < pfb_havePuzzle.Length; i++)
        {
            pfb_havePuzzle[i].SetHaveNum(_picData[i]);
            ToolFunc.setScrollRectItem(pfb_havePuzzle[i].gameObject, scrollRect_panel, i, ItemClick);
        }
        ToolFunc.staticSR = scrollRect_panel;
    }
    public void ItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            // Every menu is closed first, so at most one item's menu is open after a click.
            for (int i = 0; i < pfb_havePuzzle.Length; i++)
            {
                pfb_havePuzzle[i].OnClick_HideMenu();
            }
            pfb_havePuzzle[_index].OnClick_ShowMenu();
            // Stored one-based: clicking item 0 gives 1, so the starting value of 0 never matches
            // a clicked item.
            givePuzzleIndex = _index + 1;
        }
    }

    public void OnClick_Publish()
    {
        Main.instance.ShowPanelPublishPuzzle();
    }
    public void OnClick_PublishList()
    {
        Main.instance.ShowPanelPublishPuzzleList();
    }
    public void OnClick_Get()
    {
        Messager.Instance.ActivityAward(activityId, OnGetAwardSuccess);
    }
    public void OnGetAwardSuccess(string _s)
    {
        dataAward = JsonParser.ToObject<DataAward>(_s);
        ToolFunc.PlayerAddAward(dataAward);
        // The award is added locally before saving; the panel refresh and reload wait for the save
        // reply in OnSaveSuccess.
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
    }
    public void OnSaveSuccess(string _s)
    {
        Main.instance.panel_menu.panel_playerInfo.Init();
        GetAwardManager.instance.Show(dataAward);
        Init(activityId);
    }
}
