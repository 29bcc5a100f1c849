/*
 * Lists incoming friend applications. Init clears the rows, nulls the row array and requests the
 * application list; the reply builds one Pfb_FriendMsg_Item per application, sizes the content
 * area and shows the scroll view. The World and Friend buttons both just run Init again, so either
 * one reloads the same list.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_FriendMsg: MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Transform add_friendItem;
    public GameObject pfb_friendItem;
    Pfb_FriendMsg_Item[] go_friendMsgItem;
    DataFriendApply[] d_friend;
    /// <summary>
    /// Row gap and row height in pixels; 2 applications give a height of 5 + 105 × 2 = 215.
    /// </summary>
    private const int SHOP_ITEM_Y = 5;
    private const int SHOP_ITEM_HIGHT = 100;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Init()
    {
        ToolFunc.ClearTransform(add_friendItem);
        go_friendMsgItem = null;
        Messager.Instance.FriendApplyList(OnGetFriendApplyListSuccess);

    }

    void OnGetFriendApplyListSuccess(string s)
    {
        DataFriendApplyList data = JsonParser.ToObject<DataFriendApplyList>(s);
        d_friend = data.arrayData;
        InitFriendMsgData(d_friend);
        scrollRect_panel.gameObject.SetActive(true);
    }
    void InitFriendMsgData(DataFriendApply[] _data)
    {
        int length = _data.Length;
        // Because Init nulls the array first, each reply builds fresh rows; the else branch runs
        // only when this is called again without Init.
        if (go_friendMsgItem == null)
        {
            go_friendMsgItem = new Pfb_FriendMsg_Item[length];
            RectTransform rt = add_friendItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            rt.sizeDelta = new Vector2(x, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * length);
            for (int i = 0; i < go_friendMsgItem.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_friendItem);
                go_friendMsgItem[i] = item.GetComponent<Pfb_FriendMsg_Item>();
                ToolFunc.AddChild(item.transform, add_friendItem);
                item.name = "Pfb_FriendMsgItem" + i;
                go_friendMsgItem[i].Init(_data[i]);
                // Each row is registered with the scroll rect under its index with ShopItemClick,
                // which does nothing beyond the canClick check.
                ToolFunc.setScrollRectItem(item, scrollRect_panel, i, ShopItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
        }
    }
    public void ShopItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {

        }
    }
    public void OnClick_World()
    {
        Init();
    }
    public void OnClick_Friend()
    {
        Init();
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
}
