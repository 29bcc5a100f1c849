/*
 * Shows the player's mail list in a scrolling panel. Init clears the old rows and asks Messager
 * for the list, and the reply is parsed and handed to InitMailData. InitMailData builds one prefab
 * row per mail and wires each row's click to MailItemClick. The array kept in d_mail is what a
 * click index reads, so it must stay in step with the rows. InitSigleData feeds the same path with
 * two mails built in code instead of a server reply.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;


public class Panel_Mail : MonoBehaviour {
    public ScrollRect scrollRect_panel;
    public Transform tf_AddItem;
    public GameObject pfb_Item;
    /// <summary>
    /// Rows built for the current list; while this is null, the next InitMailData call builds new
    /// rows.
    /// </summary>
    Pfb_Mail_Item[] go_mailItem;
    DataMail[] d_mail;
    /// <summary>
    /// Gap above each row and the height of a row, used to size the scroll content.
    /// </summary>
    const int SHOP_ITEM_Y = 5;
    const int SHOP_ITEM_HIGHT = 100;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Init()
    {
        ToolFunc.ClearTransform(tf_AddItem);
        // Set to null so that InitMailData builds rows for the incoming list instead of taking its
        // else branch.
        go_mailItem = null;
        Messager.Instance.MailList(OnGetMailListSuccess);
    }

    public void InitSigleData()
    {
        // Builds two sample mails and runs them through the same display path as a server reply:
        // the first has gold, energy and two items attached, and the second has no attachment.
        d_mail = new DataMail[2];
        d_mail[0] = new DataMail();
        d_mail[0].mid = 1000;
        d_mail[0].title = "排行活动奖励";
        d_mail[0].content = "您在排行活动中获得第1名,请附件领取奖励！";
        d_mail[0].sendUid = 1000;
        d_mail[0].status = 0;
        d_mail[0].sendNickname = "系统";
        d_mail[0].createtime = "2018-04-19 10:39:00 000";
        d_mail[0].drawId = 3138;
        d_mail[0].drawInfo = new DataAward();
        d_mail[0].drawInfo.gold = 200000;
        d_mail[0].drawInfo.energy = 100;
        d_mail[0].drawInfo.awardItems = new DataAwardItem[2];
        d_mail[0].drawInfo.awardItems[0] = new DataAwardItem();
        d_mail[0].drawInfo.awardItems[0].itemId = 1000;
        d_mail[0].drawInfo.awardItems[0].itemNum = 1;
        d_mail[0].drawInfo.awardItems[1] = new DataAwardItem();
        d_mail[0].drawInfo.awardItems[1].itemId = 1001;
        d_mail[0].drawInfo.awardItems[1].itemNum = 2;
        
        d_mail[1] = new DataMail();
        d_mail[1].mid = 1001;
        d_mail[1].title = "拼图活动即将结束";
        d_mail[1].content = "拼图活动！";
        d_mail[1].sendUid = 1000;
        d_mail[1].status = 1;
        d_mail[1].sendNickname = "系统";
        d_mail[1].createtime = "2018-04-20 10:40:00 000";
        d_mail[1].drawId = 3139;
        d_mail[1].drawInfo = null;

        InitMailData(d_mail);

        scrollRect_panel.gameObject.SetActive(true);
    }

	void OnGetMailListSuccess(string s)
    {
        DataMailList dml = JsonParser.ToObject<DataMailList>(s);
        // Kept so MailItemClick can map a row index back to its mail.
        d_mail = dml.arrayData;
        InitMailData(d_mail);

        scrollRect_panel.gameObject.SetActive(true);
    }

    void InitMailData(DataMail[] _data)
    {
        int iLength = _data.Length;
        if (go_mailItem == null)
        {
            go_mailItem = new Pfb_Mail_Item[iLength];
            RectTransform rt_add = tf_AddItem.transform.GetComponent<RectTransform>();
            float wx = rt_add.sizeDelta.x;
            // The height is one gap plus a row and a gap per mail, so 3 mails give 5 + (100 + 5) *
            // 3 = 320; the width stays as set in the layout.
            rt_add.sizeDelta = new Vector2(wx, SHOP_ITEM_Y + (SHOP_ITEM_HIGHT + SHOP_ITEM_Y) * _data.Length);
            for (int i = 0; i < iLength; i++)
            {
                GameObject go = Instantiate(pfb_Item);
                go_mailItem[i] = go.GetComponent<Pfb_Mail_Item>();
                ToolFunc.AddChild(go.transform, tf_AddItem);
                go.name = "Pfb_MailItem" + i;
                go_mailItem[i].Init(_data[i]);
                // i is passed so the click callback receives the row position, which is also the
                // mail's position in d_mail.
                ToolFunc.setScrollRectItem(go, scrollRect_panel, i, MailItemClick);
            }
        }
        else
        {
            // The rows already exist, so only the shared scroll rect reference in ToolFunc is
            // pointed back at this panel.
            ToolFunc.staticSR = scrollRect_panel;
        }
    }

    public void MailItemClick(int _index)
    {
        // Clicks are ignored while ToolFunc.canClick is false.
        if (ToolFunc.canClick)
        {
            Debug.Log("MailItemClick " + _index);
            Main.instance.ShowPanelMailInfo(d_mail[_index]);
        }
    }

    void OnAddEnemySuccess(string s)
    {
        // Reloads the mail list before the success warning is shown.
        Init();

        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "添加成功！");
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }
}
