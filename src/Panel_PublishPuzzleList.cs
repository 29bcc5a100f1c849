/*
 * Fetches the list of published puzzles and builds one scroll-view row per entry. Init clears the
 * old rows and requests the list. The success callback parses the reply, fills the rows and then
 * reveals the scroll view. The row array also serves as a built flag, so Init must run before each
 * fetch for new rows to appear.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Panel_PublishPuzzleList : MonoBehaviour
{
    public ScrollRect scrollRect_panel;
    public Transform add_givePicItem;
    public GameObject pfb_givePicItem;
    private Pfb_PublishPuzzleList_Item[] go_givePicItem;

    private DataPublishPuzzleList data;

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

    public void Init()
    {
        ToolFunc.ClearTransform(add_givePicItem);
        // Nulling the array makes InitFriendData rebuild the rows; if it were left set,
        // InitFriendData would only re-register the scroll rect.
        go_givePicItem = null;
        Messager.Instance.PublishPuzzleList(NetEngineManager.ACT_PUZZLE, OnGetPublishPuzzleListSuccess, null);
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }

    private void OnGetPublishPuzzleListSuccess(string s)
    {
        DataPublishPuzzleList data = JsonParser.ToObject<DataPublishPuzzleList>(s);
        InitFriendData(data.friendGiveInfos);
        scrollRect_panel.gameObject.SetActive(true);
    }

    private void InitFriendData(DataPublishPuzzleListItem[] _data)
    {
        int _len = _data.Length;
        if (go_givePicItem == null)
        {
            go_givePicItem = new Pfb_PublishPuzzleList_Item[_len];
            RectTransform _rect = add_givePicItem.transform.GetComponent<RectTransform>();
            float _sizeX = _rect.sizeDelta.x;
            // Content height is 5 plus 105 per row, so 3 rows give 320; the width is kept.
            _rect.sizeDelta = new Vector2(_sizeX, SHOP_ITEM_Y + 105 * (_len));

            for (int i = 0; i < go_givePicItem.Length; i++)
            {
                GameObject _go = GameObject.Instantiate(pfb_givePicItem);
                go_givePicItem[i] = _go.GetComponent<Pfb_PublishPuzzleList_Item>();
                ToolFunc.AddChild(_go.transform, add_givePicItem);
                _go.name = "Pfb_PublishPuzzleListItem" + i;
                go_givePicItem[i].Init(_data[i]);
                // Registers the row with the scroll rect under its index i, so a click reports
                // that index to ShopItemClick.
                ToolFunc.setScrollRectItem(_go, scrollRect_panel, i, ShopItemClick);
            }
        }
        else
        {
            // When the rows already exist, the only step is pointing the shared ToolFunc.staticSR
            // back at this panel's scroll rect.
            ToolFunc.staticSR = scrollRect_panel;
        }
    }

    public void ShopItemClick(int _index)
    {
        // Clicks are gated on the shared ToolFunc.canClick flag.
        if (ToolFunc.canClick) 
        {

        }
    }
}
