/*
 * Fills a horizontal scroll list with one Pfb_Item for each reward item. Init clears the content
 * transform and the cached array. InitItemData then widens the content to fit, creates each item,
 * fills it, and registers it with ToolFunc together with its index and ItemClick.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class ItemListManager : MonoBehaviour {

    public ScrollRect scrollRect_panel;
    public Transform tf_AddItem;
    public GameObject pfb_Item;

    /// <summary>
    /// Cached items. When this is non-null, InitItemData only re-registers the scroll rect with
    /// ToolFunc. Because Init sets it to null first, every Init rebuilds the list.
    /// </summary>
    Pfb_Item[] go_item;

    const int ITEM_X = 15;
    const int ITEM_HIGHT = 100;

    public void Init(DataAwardItem[] _items, bool _isGet) {
        ToolFunc.ClearTransform(tf_AddItem);
        // Setting this to null forces the rebuild branch in InitItemData.
        go_item = null;
        InitItemData(_items, _isGet);
    }

    public void clearItems() {
        ToolFunc.ClearTransform(tf_AddItem);
    }

	// Use this for initialization
	void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {
	
	}

  

    /// <summary>
    /// 初始化items
    /// </summary>
    /// <param name="_data"></param>
    void InitItemData(DataAwardItem[] _data, bool _isGet)
    {
        // _data must not be null, since its Length is read here.
        int items_Length = _data.Length;

        Debug.Log("InitItemData " + items_Length + " _isGet " + _isGet);

        if (go_item == null)
        {
            go_item = new Pfb_Item[items_Length];

            RectTransform temp_Rect = tf_AddItem.transform.GetComponent<RectTransform>();
            float temp_y = temp_Rect.sizeDelta.y;
            // The width is 15 plus 115 per item, and the height is kept. For example, 4 items give
            // a width of 475.
            temp_Rect.sizeDelta = new Vector2(ITEM_X + 115 * _data.Length, temp_y);

            for (int i = 0; i < items_Length; i++)
            {
                GameObject temp_Item = GameObject.Instantiate(pfb_Item);

                go_item[i] = temp_Item.GetComponent<Pfb_Item>();

                ToolFunc.AddChild(temp_Item.transform, tf_AddItem);
                temp_Item.name = "Pfb_Item" + i;

                // The same _isGet flag is passed to every item.
                go_item[i].Init(_data[i], _isGet);

                ToolFunc.setScrollRectItem(temp_Item, scrollRect_panel, i, ItemClick);
            }
        }
        else
        {
            // Only reached with an existing cache. It makes this list's scroll rect the one stored
            // in ToolFunc.staticSR.
            ToolFunc.staticSR = scrollRect_panel;
        }
    }

    public void ItemClick(int _index) {
        if (ToolFunc.canClick)
        {
        }
    }
}
