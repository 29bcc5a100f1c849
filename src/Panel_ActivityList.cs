/*
 * Fills a scroll list with one item per activity. Init clears old items and builds a fresh item
 * for each entry, sizing the content area so every item fits, and registers each item with
 * ToolFunc together with the ItemClick callback.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_ActivityList: MonoBehaviour {

    public ScrollRect scrollRect_panel;//公共滚动列表
    public Transform add_friendItem;//公共滚动列表内容物
    public GameObject pfb_friendItem;//活动项预设体
    private Pfb_ActivityList_Item[] go_friendItem;//活动项实例

    private DataFriend[] d_friend;//好友列表数据

    private const int SHOP_ITEM_Y = 5;//间距
    private const int SHOP_ITEM_HIGHT = 150;//高度
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(DataActivity[] _datas)
    {
        ToolFunc.ClearTransform(add_friendItem);
        // Clearing the array here makes InitFriendData rebuild the items on every Init.
        go_friendItem = null;
        if (_datas != null)
        {
            InitFriendData(_datas);
        }
        scrollRect_panel.gameObject.SetActive(true);
    }

    private void InitFriendData(DataActivity[] _data)
    {
        int l = _data.Length;
        if (go_friendItem == null)
        {
            go_friendItem = new Pfb_ActivityList_Item[l];
            RectTransform trans = add_friendItem.transform.GetComponent<RectTransform>();
            float i_width = trans.sizeDelta.x;
            // Content height is one gap plus height and gap per item: 3 items give 5 + 155 × 3 =
            // 470.
            trans.sizeDelta = new Vector2(i_width, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * l);
            for (int i = 0; i < go_friendItem.Length; i++)
            {
                GameObject temp = Instantiate(pfb_friendItem);
                go_friendItem[i] = temp.GetComponent<Pfb_ActivityList_Item>();
                go_friendItem[i].gameObject.SetActive(true);
                ToolFunc.AddChild(temp.transform, add_friendItem);
                temp.name = "Pfb_ActivityListItem" + i;
                go_friendItem[i].Init(_data[i]);
                // Registers the item with the shared scroll rect under index i along with the
                // click callback.
                ToolFunc.setScrollRectItem(temp, scrollRect_panel, i, new ToolFunc.ScrollRectClick(ItemClick));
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
}
