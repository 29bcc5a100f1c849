/*
 * Lists the player's friends in rows, each set up with one activity id. Init stores the activity
 * id, clears the old rows and requests the friend list; the reply builds one Pfb_GivePic_Item per
 * friend, passing each the stored activity id, and then shows the scroll view.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_GivePic: MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Transform add_givePicItem;
    public GameObject pfb_givePicItem;
    Pfb_GivePic_Item[] go_givePicItem;
    DataFriend[] d_friend;
    private const int SHOP_ITEM_Y = 5;
    private const int SHOP_ITEM_HIGHT = 100;
    /// <summary>
    /// Set in Init before the request, so the rows built from the reply get the current activity.
    /// </summary>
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
        ToolFunc.ClearTransform(add_givePicItem);
        go_givePicItem = null;
        Messager.Instance.FriendList(OnGetFriendListSuccess);

    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
    void OnGetFriendListSuccess(string s)
    {
        d_friend = JsonParser.ToObject<DataFriendList>(s).arrayData;
        InitFriendData(d_friend);
        scrollRect_panel.gameObject.SetActive(true);
    }
    void InitFriendData(DataFriend[] _data)
    {
        int length = _data.Length;
        if (go_givePicItem == null)
        {
            go_givePicItem = new Pfb_GivePic_Item[length];
            RectTransform rt = add_givePicItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            // Row gap and row height in pixels: 5 friends give 5 + 105 × 5 = 530.
            rt.sizeDelta = new Vector2(x, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * length);
            for (int i = 0; i < go_givePicItem.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_givePicItem);
                go_givePicItem[i] = item.GetComponent<Pfb_GivePic_Item>();
                ToolFunc.AddChild(item.transform, add_givePicItem);
                item.name = "Pfb_GivPicItem" + i;
                go_givePicItem[i].Init(activityId, _data[i]);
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
}
