/*
 * Lists the player's enemies and adds new ones by uid. Init clears the existing rows, nulls the
 * row array and requests the list; the reply builds one row per entry inside add_enemyItem and
 * then shows the scroll view. Adding parses the typed uid as a long, sends it, and on success
 * reloads the list through Init before showing a confirmation.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_Enemy : MonoBehaviour {
    public InputField input_enemyUid;
    public ScrollRect scrollRect_panel;
    public Transform add_enemyItem;
    public GameObject pfb_enemyItem;
    Pfb_Enemy_Item[] go_enemyItem;
    DataEnemy[] d_enemy;
    /// <summary>
    /// Row gap and row height in pixels: 4 enemies give a content height of 5 + 105 × 4 = 425.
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
        ToolFunc.ClearTransform(add_enemyItem);
        go_enemyItem = null;
        Messager.Instance.EnemyList(OnGetEnemyListSuccess);

    }
    void OnGetEnemyListSuccess(string s)
    {
        DataEnemyList data = JsonParser.ToObject<DataEnemyList>(s);
        d_enemy = data.arrayData;
        InitEnemyData(d_enemy);
        // The scroll view is shown only after its rows are built.
        scrollRect_panel.gameObject.SetActive(true);
    }
    void InitEnemyData(DataEnemy[] _data)
    {
        int length = _data.Length;
        // Init always nulls the array, so each reply rebuilds the rows; the else branch is reached
        // only when this runs again without Init.
        if (go_enemyItem == null)
        {
            go_enemyItem = new Pfb_Enemy_Item[length];
            RectTransform rt = add_enemyItem.transform.GetComponent<RectTransform>();
            float x = rt.sizeDelta.x;
            rt.sizeDelta = new Vector2(x, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * _data.Length);
            for (int i = 0; i < go_enemyItem.Length; i++)
            {
                GameObject item = GameObject.Instantiate(pfb_enemyItem);
                go_enemyItem[i] = item.GetComponent<Pfb_Enemy_Item>();
                ToolFunc.AddChild(item.transform, add_enemyItem);
                item.name = "Pfb_EnemyItem" + i;
                go_enemyItem[i].Init(_data[i]);
                ToolFunc.setScrollRectItem(item, scrollRect_panel, i, EnemyItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
        }
    }
    public void EnemyItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {

        }
    }
    public void OnClick_AddEnemy()
    {
        long enemyUid;
        // Text that is empty or not a valid long shows a warning instead of sending a request.
        if (input_enemyUid.text != null && input_enemyUid.text != string.Empty && long.TryParse(input_enemyUid.text, out enemyUid))
        {
            Messager.Instance.AddEnemy(enemyUid, OnAddEnemySuccess);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "仇人Uid不能为空！");
        }
    }
    void OnAddEnemySuccess(string s)
    {
        Init();
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "添加成功！");
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
}
