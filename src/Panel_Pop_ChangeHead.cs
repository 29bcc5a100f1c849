/*
 * Popup for choosing a head picture. InitChangeHeadData stores the close callback, removes old
 * entries, builds one entry per id in headList along a horizontal scroll strip and highlights the
 * given index. Selecting an entry dims every entry to half opacity, brightens the chosen one and
 * remembers its index. Closing passes that index to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_Pop_ChangeHead : MonoBehaviour {
    public delegate void OnClose(int _index);
    public OnClose onClose;

    public ScrollRect scrollRect;
    public Transform add_item;
    public GameObject pfb_item;
    GameObject[] go_item;

    const int ITEM_Y = 20;
    const int ITEM_HIGHT = 160;
    const int ITEM_COL_NUM = 5;

    int closeType;

    /// <summary>
    /// Seven head ids; entries are built from the list's length and labelled by their position.
    /// </summary>
    int[] headList = {0,1,2,3,4,5,6 };

    int selectHeadIndex;
    // Use this for initialization
    void Awake()
    {

    }
    
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void InitChangeHeadData(int _index,OnClose _onClose=null)
    {
        onClose = _onClose;
        ClearAllItem();
        UpdateChangeHeadItem(headList);
        OnClick_Head(_index);
    }

    public void UpdateChangeHeadItem(int[] _data)
    {
        // Entries are built only when none exist; InitChangeHeadData clears them first, so each
        // opening rebuilds them.
        if (go_item == null)  //暂时只支持一个item的情况
        {
            int tempLeng = _data.Length;
            go_item = new GameObject[tempLeng];
            RectTransform rt_add = add_item.transform.GetComponent<RectTransform>();
            // The content width grows with the entry count: 7 entries give 20 + (160 + 20) * 7 =
            // 1280; the height is kept.
            float wX = ITEM_Y + (ITEM_HIGHT + ITEM_Y) * tempLeng;
            float hY = rt_add.sizeDelta.y;
            rt_add.sizeDelta = new Vector2(wX, hY);
            for (int i = 0; i < go_item.Length; i++)
            {
                GameObject go = Instantiate(pfb_item);
                go.name = "Head" + i;
                ToolFunc.AddChild(go.transform, add_item);
                go_item[i] = go;

                // Each prefab needs a child named Text_Name that holds a Text component.
                Text text_name = go_item[i].transform.Find("Text_Name").GetComponent<Text>();
                text_name.text = "玩家头像" + i;
                ToolFunc.setScrollRectItem(go, scrollRect, i, OnClick_Head);

            }
            
        }
    }

    public void OnClick_Head(int _index)
    {
        // Reads go_item, so the entries must be built before a head is selected.
        CloseAllItem();
        SelectItem(_index);
    }

    public void CloseAllItem()
    {
        for (int i = 0; i < go_item.Length; i++)
        {
            CanvasGroup _c = go_item[i].GetComponent<CanvasGroup>();
            _c.alpha = 0.5f;
        }
    }

    public void SelectItem(int _index)
    {
        selectHeadIndex = _index;
        // _index must lie within go_item, so for this list the starting index given to
        // InitChangeHeadData must be from 0 to 6.
        CanvasGroup _c = go_item[_index].GetComponent<CanvasGroup>();
        _c.alpha = 1f;
    }

    public void OnClick_Close()
    {
        // The popup hides only when a callback was supplied; without one it stays open.
        if(onClose!=null)
        {
            onClose(selectHeadIndex);
            gameObject.SetActive(false);
        }
    }

    public void ClearAllItem()
    {
        ToolFunc.ClearTransform(add_item);
        go_item = null;
    }
}
