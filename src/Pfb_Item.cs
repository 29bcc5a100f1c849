/*
 * Shows one award item with its count and a claimed marker.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_Item : MonoBehaviour
{
    public Image img_icon;
    public Text text_num;
    public GameObject obj_award;
    //--------------------------    一级函数    --------------------------

    public void Init(DataAwardItem _data, bool _isGet)
    {
        Debug.Log(" _data " + _data.itemId + " " + _data.itemNum);
        // Ids 1000 and 1001 tint the icon; any other id leaves the icon's current color unchanged.
        if (_data.itemId == 1000)
        {
            img_icon.color = Color.yellow;
        }
        if (_data.itemId == 1001)
        {
            img_icon.color = Color.blue;
        }
        // The claimed marker below follows _isGet: shown when it is true, hidden otherwise.
        text_num.text = string.Empty + _data.itemNum;
        //设置领取
        if (_isGet)
        {
            obj_award.SetActive(true);
        }
        else
        {
            obj_award.SetActive(false);
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
