/*
 * Lets the player send friend requests, either by typing a friend code or from a server list of
 * suggested players. Init shows the player's own code and requests the suggestion list; each
 * reply, whether the first load or a refresh, clears the old rows and builds new ones. Add all
 * sends the codes of every listed suggestion in one request, and the reply marks each accepted
 * entry as sent and redraws its row.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_FriendAdd: MonoBehaviour {
    public InputField input_code;
    public Text text_myCode;
    public ScrollRect scrollRect_panel;
    public Transform add_friendItem;
    public GameObject pfb_friendItem;
    Pfb_FriendAdd_Item[] go_friendAddItem;
    DataFriendRecommend[] d_friend;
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
        text_myCode.text = PlayerManager.Instance.SelfInfo.code;
        Messager.Instance.FriendRecommendList(OnGetFriendApplyListSuccess);
    }

    void OnGetFriendApplyListSuccess(string s)
    {
        DataFriendRecommendList data = JsonParser.ToObject<DataFriendRecommendList>(s);
        // Clearing here rather than in Init means both the first load and OnClick_RefreshApplyList
        // replace the rows with the new reply.
        ToolFunc.ClearTransform(add_friendItem);
        go_friendAddItem = null;
        d_friend = data.arrayData;
        InitFriendAddData(d_friend);
        scrollRect_panel.gameObject.SetActive(true);
    }
    void InitFriendAddData(DataFriendRecommend[] _data)
    {
        int length = _data.Length;
        if (go_friendAddItem == null)
        {
            go_friendAddItem = new Pfb_FriendAdd_Item[length];
            RectTransform rt = add_friendItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            rt.sizeDelta = new Vector2(x, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * length);
            for (int i = 0; i < go_friendAddItem.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_friendItem);
                go_friendAddItem[i] = item.GetComponent<Pfb_FriendAdd_Item>();
                ToolFunc.AddChild(item.transform, add_friendItem);
                item.name = "Pfb_FriendAddItem" + i;
                go_friendAddItem[i].Init(_data[i]);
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
    public void OnClick_AddFriend()
    {
        if (input_code.text != null && input_code.text != string.Empty)
        {
            // Only checks that the code is not empty; success shows a confirmation and leaves the
            // list unchanged.
            Messager.Instance.FriendApply(input_code.text, OnGetFriendApplyComplete);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "友情码不能为空！");
        }
    }
    void OnGetFriendApplyComplete(string s)
    {
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "申请成功！");
    }
    public void OnClick_RefreshApplyList()
    {
         Messager.Instance.FriendRecommendRefresh(OnGetFriendApplyListSuccess);
    }
    public void OnClick_AddAll()
    {
        // Before any list reply there are no codes to send.
        if (d_friend == null) return;
        // codes keeps the order of d_friend so that reply entries can be matched back by position.
        string[] codes = new string[d_friend.Length];
        for (int i = 0; i < codes.Length; i++)
        {
            codes[i] = d_friend[i].code;
        }
        Messager.Instance.FriendRecommendApplyBatch(codes, OnAddAllFriendsSuccess);
    }
    void OnAddAllFriendsSuccess(string s)
    {
        DataRecommendApplyBatchList data = JsonParser.ToObject<DataRecommendApplyBatchList>(s);
        for (int i = 0; i < data.arrayData.Length; i++)
        {
            // A result of 0 marks entry i as sent and re-inits row i with it, and any other result
            // leaves the row as it was; with results {0,1} only the first row changes.
            if (data.arrayData[i].result == 0)
            {
                d_friend[i].isSendCode = true;
                go_friendAddItem[i].Init(d_friend[i]);
            }
        }
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
}
