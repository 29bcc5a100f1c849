/*
 * One pending friend-request row. Either button sends the choice with the requester's uid, and on
 * success the friend message panel is re-initialized.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_FriendMsg_Item : MonoBehaviour
{
    private DataFriendApply dataFriendApply;

    public Text text_headName;
    public Text text_name;
    public Text text_time;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
    }

    public void Init(DataFriendApply _data)
    {
        dataFriendApply = _data;

        text_headName.text = "玩家头像" + _data.face;
        text_name.text = _data.nickname;
    }

    public void OnClick_FriendApply(bool _isApply)
    {
        // The same handler serves both choices; _isApply is passed to the request unchanged.
        Messager.Instance.FriendAgreedApply(dataFriendApply.friendUid, _isApply, OnGetFriendAgreedApplySuccess, null);
    }

    private void OnGetFriendAgreedApplySuccess(string s)
    {
        Main.instance.panel_friendMsg.Init();
    }
}
