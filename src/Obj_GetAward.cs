/*
 * Reward popup that turns a DataAward into items with ToolFunc.GetAwardItems, lists them through
 * ItemListManager with _isGet false, and hides itself on close.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Obj_GetAward : MonoBehaviour {

    public Button btn_get;
    public ItemListManager itemList;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(DataAward data) {
        itemList.Init(ToolFunc.GetAwardItems(data),false);
    }

    public void OnClick_Close() {
        this.gameObject.SetActive(false);
    }

}
