/*
 * Shows the local player's profile from PlayerManager.Instance.SelfInfo and lets the player edit
 * it. Each action changes SelfInfo first, then uploads the whole record with UpdatePlayerInfo. The
 * success callback then redraws the panel through Init.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_PlayerInfo : MonoBehaviour {
    public Button btn_changeHead;
    public Image img_head;
    public Text text_headName;
    public InputField input_name;
    public Button btn_changeName;
    public Text text_money;
    public Text text_uid;
    public Text text_matchValue;
    public Text text_demond;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Init()
    {
        text_headName.text = "玩家头像" + PlayerManager.Instance.SelfInfo.face;
        input_name.text = "" + PlayerManager.Instance.SelfInfo.nickname;
        text_money.text = "" + PlayerManager.Instance.SelfInfo.userData.money;
        text_uid.text = "" + PlayerManager.Instance.SelfInfo.uid;
        text_matchValue.text = "" + PlayerManager.Instance.SelfInfo.matchValue;
        text_demond.text = "" + PlayerManager.Instance.SelfInfo.userData.demond;
    }

    public void OnClick_ChangeHead()
    {
        // face is stored as text, so it must hold a whole number, or int.Parse throws a
        // FormatException.
        int head_id = int.Parse(PlayerManager.Instance.SelfInfo.face);
        // Event_ChangeHead is passed as the callback that receives the chosen head index.
        ChangeHeadManager.instance.ShowChangeHead(head_id, Event_ChangeHead);
    }

    public void OnClick_ChangeName()
    {
        PlayerManager.Instance.SelfInfo.nickname = input_name.text;
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
    }

    public void Event_ChangeHead(int _index)
    {
        // Stored back as text, matching how OnClick_ChangeHead reads face.
        PlayerManager.Instance.SelfInfo.face = "" + _index;
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
    }

    public void OnClick_SubMoney()
    {
        // The 100 is taken off locally before the save, so the uploaded record already holds the
        // lower amount.
        PlayerManager.Instance.SelfInfo.userData.money -= 100;
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnSaveSuccess);
    }

    public void OnClick_AddMoney()
    {
    }

    void OnSaveSuccess(string s)
    {
        Init();
    }

}
