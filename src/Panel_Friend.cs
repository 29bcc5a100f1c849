/*
 * Lists the player's friends and sends energy to all of them at once. Init clears the rows and
 * requests the friend list; the reply creates one Pfb_Friend_Item per friend, sizes the content
 * area and shows the scroll view. The add and message buttons open other panels through Main. The
 * batch give reply reports the energy gained and a give state per friend, and these states are
 * applied to the rows by position.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_Friend : MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Transform add_friendItem;
    public GameObject pfb_friendItem;
    Pfb_Friend_Item[] go_friendItem;
    DataFriend[] d_friend;
    /// <summary>
    /// Row gap and row height in pixels; the content height is 5 plus 105 per friend, so 6 friends
    /// give 635.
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
        go_friendItem = null;
        Messager.Instance.FriendList(OnGetFriendListSuccess);

    }
    void OnGetFriendListSuccess(string s)
    {
        DataFriendList data = JsonParser.ToObject<DataFriendList>(s);
        d_friend = data.arrayData;
        InitFriendData(d_friend);
        scrollRect_panel.gameObject.SetActive(true);
    }
    void InitFriendData(DataFriend[] _data)
    {
        int length = _data.Length;
        if (go_friendItem == null)
        {
            go_friendItem = new Pfb_Friend_Item[length];
            RectTransform rt = add_friendItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            rt.sizeDelta = new Vector2(x, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * length);
            for (int i = 0; i < go_friendItem.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_friendItem);
                go_friendItem[i] = item.GetComponent<Pfb_Friend_Item>();
                ToolFunc.AddChild(item.transform, add_friendItem);
                item.name = "Pfb_FriendItem" + i;
                go_friendItem[i].Init(_data[i]);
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
    public void OnClick_FriendAdd()
    {
        Main.instance.ShowPanelFriendAdd();
    }
    public void OnClick_FriendMsg()
    {
        Main.instance.ShowPanelFriendMsg();
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
    public void OnClick_GiveAll()
    {
        Messager.Instance.FriendGiveEnergyBatch(FriendGiveEnergyBatchSuccess);
    }
    public void FriendGiveEnergyBatchSuccess(string s)
    {
        DataFriendGiveEnergy data = JsonParser.ToObject<DataFriendGiveEnergy>(s);
        // A count of zero shows no message, but the row states are still updated.
        if (data.energyCount > 0)
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "获得" + data.energyCount + "体力");
        }
        // Needs the rows to be built already, and giveStatus to be in the same order as the friend
        // list and at least as long, since entry i goes to row i.
        for (int i = 0; i < go_friendItem.Length; i++)
        {
            go_friendItem[i].SetGiveState(data.giveStatus[i]);
        }
    }
}
