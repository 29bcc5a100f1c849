/*
 * Shows a ranking panel with two tabs, world and friends, and lets the player upload a score.
 * Switching tabs hides every scroll view, clears the chosen tab's rows and requests that ranking.
 * The success callback parses the reply, builds one row per entry and shows only that tab's scroll
 * view, using the tab value as the index into scrollRect_panel. Uploading stores the parsed score
 * on the player's info and sends it; the panel closes only after both the upload and a follow-up
 * save succeed.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Panel_Rank : MonoBehaviour
{
    /// <summary>
    /// These values are the indices into scrollRect_panel and also the cases that Init handles.
    /// </summary>
    public static int RANK_TYPE_WORLD = 0;
    public static int RANK_TYPE_FRIEND = 1;
    /// <summary>
    /// This point type is passed to every rank request and to the upload in this panel.
    /// </summary>
    public static int RANK_POINT_TYPE_0 = 1;

    public Button[] button_lable;
    public ScrollRect[] scrollRect_panel;
    public Transform add_worldItem;
    public GameObject pfb_worldItem;
    private Pfb_Rank_Item[] go_worldItem;
    public Transform add_friendItem;
    public GameObject pfb_friendItem;
    private Pfb_Rank_Item[] go_friendItem;

    private DataRankListWorld d_rankWorld;
    private DataRank[] d_rankFriend;
    public InputField input_point;

    private const int SHOP_ITEM_Y = 5;                                      //水平排列时，调整空格
    private const int SHOP_ITEM_HIGHT = 100;                                //水平排列时，调整item大小

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int _type)
    {
        hideAllPanel();

        // Only 0 and 1 are handled; any other value leaves every tab hidden.
        switch (_type) 
        {
            case 0:
                ToolFunc.ClearTransform(add_worldItem);
                // Nulling the row array forces the callback to rebuild the rows instead of reusing
                // the old ones.
                go_worldItem = null;

                Messager.Instance.RankList(RANK_POINT_TYPE_0, OnGetWorldRankListSuccess, null);
                break;
            case 1:
                ToolFunc.ClearTransform(add_friendItem);
                go_friendItem = null;

                Messager.Instance.FriendRankList(RANK_POINT_TYPE_0, OnGetFriendRankListSuccess, null);
                break;
        }

    }

    #region 世界排行
    private void OnGetWorldRankListSuccess(string s)
    {
        d_rankWorld = JsonParser.ToObject<DataRankListWorld>(s);
        InitRankWorldData(d_rankWorld);
        scrollRect_panel[RANK_TYPE_WORLD].gameObject.SetActive(true);
    }

    private void InitRankWorldData(DataRankListWorld _data)
    {
        // _data.top must be present; only my may be null or empty.
        int _lenTop = _data.top.Length;
        int _len = _lenTop;
        // Own entries are appended after the top list, with one spacer row between the two. With
        // 10 top entries and 3 own entries the list holds 14 rows.
        if (_data.my != null && _data.my.Length > 0)
        {
            _len = _lenTop + _data.my.Length + 1;
        }
        if (go_worldItem == null)
        {
            go_worldItem = new Pfb_Rank_Item[_len];
            RectTransform _rect = add_worldItem.transform.GetComponent<RectTransform>();
            float _sizeX = _rect.sizeDelta.x;
            // Content height is 5 plus 105 per row, so 14 rows give 1475.
            _rect.sizeDelta = new Vector2(_sizeX, SHOP_ITEM_Y + 105 * (_len));

            for (int i = 0; i < go_worldItem.Length; i++)
            {
                GameObject _go = GameObject.Instantiate(pfb_worldItem);
                go_worldItem[i] = _go.GetComponent<Pfb_Rank_Item>();
                ToolFunc.AddChild(_go.transform, add_worldItem);
                _go.name = "Pfb_RankWroldItem" + i;
                ToolFunc.setScrollRectItem(_go, scrollRect_panel[RANK_TYPE_WORLD], i, RankWorldItemClick);
            }

            for (int i = 0; i < _data.top.Length;i++ )
            {
                go_worldItem[i].Init(_data.top[i], false);
            }

            //自己
            if (_data.my != null && _data.my.Length > 0)
            {
                // Index _lenTop is the spacer row and is initialized with null data. Own entries
                // start one past it, so with 10 top rows they fill indices 11 to 13.
                go_worldItem[_lenTop].Init(null, true);
                for (int i = 0; i < _data.my.Length; i++)
                {
                    go_worldItem[_lenTop + 1 + i].Init(_data.my[i], false);
                }
            }
        }
        else
        {
            // Rows that already exist are kept; only the shared ToolFunc.staticSR is pointed back
            // at the world scroll rect.
            ToolFunc.staticSR = scrollRect_panel[RANK_TYPE_WORLD];
        }

    }

    public void RankWorldItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {

        }
    }
    #endregion
    #region 好友排行
    private void OnGetFriendRankListSuccess(string s)
    {
        DataRankList data = JsonParser.ToObject<DataRankList>(s);
        d_rankFriend = data.arrayData;
        InitRankFriendData(d_rankFriend);
        scrollRect_panel[RANK_TYPE_FRIEND].gameObject.SetActive(true);
    }

    private void InitRankFriendData(DataRank[] _data)
    {
        int _len = _data.Length;
        if (go_friendItem == null)
        {
            go_friendItem = new Pfb_Rank_Item[_len];
            RectTransform _rect = add_friendItem.transform.GetComponent<RectTransform>();
            float _sizeX = _rect.sizeDelta.x;
            // Uses the same sizing as the world list: 5 plus 105 per friend row.
            _rect.sizeDelta = new Vector2(_sizeX, SHOP_ITEM_Y + 105 * (_len));

            for (int i = 0; i < go_friendItem.Length; i++)
            {
                GameObject _go = GameObject.Instantiate(pfb_friendItem);
                go_friendItem[i] = _go.GetComponent<Pfb_Rank_Item>();
                ToolFunc.AddChild(_go.transform, add_friendItem);
                _go.name = "Pfb_RankFriendData" + i;
                go_friendItem[i].Init(_data[i], false);
                ToolFunc.setScrollRectItem(_go, scrollRect_panel[RANK_TYPE_FRIEND], i, RankFriendItemClick);
            }

        }
        else
        {

            ToolFunc.staticSR = scrollRect_panel[RANK_TYPE_FRIEND];
        }
    }

    public void RankFriendItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {

        }
    }

    public void OnClick_UploadRank()
    {
        int _point;
        // Empty or non-numeric input shows a warning and sends nothing.
        if (input_point.text != null && input_point.text != string.Empty && int.TryParse(input_point.text, out _point))
        {
            // The score is written to the local player info before the request, and nothing here
            // reverts it if the upload fails.
            PlayerManager.Instance.SelfInfo.matchValue = _point;
            Messager.Instance.UploadRank(RANK_POINT_TYPE_0, _point, OnUploadRankSuccess, null);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "分数不能为空！");
        }
    }

    public void OnUploadRankSuccess(string _s)
    {
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "分数上传成功！");
        // Saves the player info, including the matchValue set before the upload; the panel closes
        // only after this save succeeds.
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess, null);
    }

    private void OnSaveSuccess(string s)
    {
        OnClick_Close();
    }


    #endregion

    public void OnClick_World()
    {
        Init(RANK_TYPE_WORLD);
    }

    public void OnClick_Friend()
    {
        Init(RANK_TYPE_FRIEND);
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }

    public void hideAllPanel() 
    {
        // Hides one scroll view per tab button, so scrollRect_panel needs at least as many entries
        // as button_lable.
        for (int i = 0; i < button_lable.Length; i++) 
        {
            scrollRect_panel[i].gameObject.SetActive(false);
        }
    }
}
