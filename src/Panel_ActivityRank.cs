/*
 * Shows a ranking for one activity and lets the player submit a score. Init clears the old rows,
 * fills in the activity name and remaining time from GameInfoManager, and requests the ranking;
 * the reply is parsed into top and my lists and laid out as rows in tf_AddItem. Submitting a valid
 * integer score stores it on the activity info, uploads it, and on success calls Init to reload
 * the ranking. Closing hands ToolFunc.staticSR back to the activity list's scroll rect.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_ActivityRank : MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Transform tf_AddItem;
    public GameObject pfb_Item;
    Pfb_ActivityRank_Item[] go_Item;
    public Text text_name;
    public Text text_time;
    public InputField input_point;
    /// <summary>
    /// Row gap and row height in pixels, used to size the content area.
    /// </summary>
    int ITEM_Y = 5;
    int ITEM_HIGHT = 100;
    DataTopGroupRankList d_TopGroupRankList;

    int activityId;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }
    public void Init(int _activityId)
    {
        activityId = _activityId;
        ToolFunc.ClearTransform(tf_AddItem);
        // Nulling the array makes InitItemsData build new rows for the coming reply.
        go_Item = null;
        text_name.text = GameInfoManager.instance.getActivityInfo(activityId).name;
        text_time.text = "活动剩余时间：" + GameInfoManager.instance.getActivityEndTime(activityId);
        Messager.Instance.ActivityTopGradingRankList(activityId, OnGetTopGroupRankListSuccess);
    }

    void OnGetTopGroupRankListSuccess(string s)
    {
        d_TopGroupRankList = JsonParser.ToObject<DataTopGroupRankList>(s);
        InitItemsData(d_TopGroupRankList);
    }
    /// <summary>
    /// The row count is the top entries plus, when my entries exist, one extra row and the my
    /// entries: 10 top and 2 my give 13 rows, with row 10 as the extra row and rows 11 and 12 as
    /// the my entries.
    /// </summary>
    public void InitItemsData(DataTopGroupRankList _data)
    {
        int length = 0;
        if (_data.top != null && _data.top.Length > 0)
        {
            length = _data.top.Length;
        }
        if (_data.my != null && _data.my.Length > 0)
        {
            length += _data.my.Length + 1;
        }
        // When both lists are empty, length is 0, no rows are made and control takes the else
        // branch.
        if (go_Item == null && length > 0)
        {
            go_Item = new Pfb_ActivityRank_Item[length];
            RectTransform rt = tf_AddItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            // The height is one gap plus a gap and a row per item: 13 rows give 5 + 105 × 13 =
            // 1370.
            rt.sizeDelta = new Vector2(x, ITEM_Y + (ITEM_HIGHT + ITEM_Y) * length);
            for (int i = 0; i < go_Item.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_Item);
                go_Item[i] = item.GetComponent<Pfb_ActivityRank_Item>();
                ToolFunc.AddChild(item.transform, tf_AddItem);
                item.name = "Pfb_ActivityRankItem" + i;
                ToolFunc.setScrollRectItem(item, scrollRect_panel, i, ItemClick);
            }
            if (_data.top != null && _data.top.Length > 0)
            {
                for (int i = 0; i < _data.top.Length; i++)
                {
                    go_Item[i].Init(_data.top[i], false);
                }
            }
            if (_data.my != null && _data.my.Length > 0)
            {
                int from = 0;
                if (_data.top != null && _data.top.Length > 0)
                {
                    from = _data.top.Length;
                }
                // The row at index from gets no entry and the flag true, setting it apart from the
                // top rows before it and the my rows after it.
                go_Item[from].Init(null, true);
                for (int i = 0; i < _data.my.Length; i++)
                {
                    go_Item[from + 1 + i].Init(_data.my[i], false);
                }
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
        }
    }
    public void ItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {

        }
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
        ToolFunc.staticSR = Main.instance.panel_menu.panel_activityList.scrollRect_panel;
    }

    public void OnClick_UploadPoint()
    {
        int point;
        // The score must be non-empty and parse as an int; otherwise a warning is shown and
        // nothing is sent.
        if (input_point.text != null && input_point.text != string.Empty && int.TryParse(input_point.text, out point))
        {
            // The local activity info is updated before the upload reply arrives.
            GameInfoManager.instance.getActivityInfo(activityId).point = point;
            Messager.Instance.ActivityTopGradingUploadPoint(activityId,point,OnUploadPointSuccess);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "分数不能为空！");
        }
    }
    public void OnUploadPointSuccess(string s)
    {
        Init(activityId);
    }
}
