/*
 * Shows one mail's title and text with its attachment list, and lets the player claim or delete
 * the mail. Claiming runs as a chain: it requests the attachment, adds the returned award to the
 * local player and saves the player. Once the save succeeds, it refreshes the player panel, shows
 * the award, reloads the mail list and closes. Deleting closes this panel and then reloads the
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_MailInfo : MonoBehaviour {
    public Text text_title;
    public Text text_info;
    public Button btn_get;
    public Button btn_delet;
    public ItemListManager itemList;

    DataMail data;
    DataAward dataAward;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Init(DataMail _data)
    {
        data = _data;

        itemList.clearItems();

        text_title.text = data.title;
        text_info.text = data.content;

        // The claim button starts hidden and is shown only when the mail has an attachment that
        // has not been taken.
        btn_get.gameObject.SetActive(false);
        if (ToolFunc.IsHaveAward(data.drawInfo))        //是否存在附件
        {
            if (!data.isGet)
            {
                btn_get.gameObject.SetActive(true);
            }
            // Items are listed whenever an attachment exists; isGet is passed so the list can mark
            // them as already claimed.
            itemList.Init(ToolFunc.GetAwardItems(data.drawInfo), data.isGet);
        }
    }

    public void OnClick_Close()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClick_Get()
    {
        Messager.Instance.MailGetAttachment(data.mid, OnMailAwardSuccess);
    }
    public void OnMailAwardSuccess(string _s)
    {
        // Kept in a field because OnSaveSuccess, reached after the player save, shows this same
        // award.
        dataAward = JsonParser.ToObject<DataAward>(_s);
        ToolFunc.PlayerAddAward(dataAward);
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
    }

    public void OnSaveSuccess(string _s)
    {
        Main.instance.panel_menu.panel_playerInfo.Init();
        GetAwardManager.instance.Show(dataAward);

        Main.instance.panel_mail.Init();
        OnClick_Close();
    }

    public void OnClick_Delete()
    {
        // MailDelete takes an array of ids; this panel sends only the current mail's id.
        long[] ids = { data.mid };
        Messager.Instance.MailDelete(ids, OnDeleteMailSuccess);
    }

   public void OnDeleteMailSuccess(string _s)
    {
        OnClick_Close();

        Main.instance.panel_mail.Init();
    }
}
