/*
 * One recommended-player row. The apply button is shown unless a request was already sent. A
 * successful application shows a warning, sends that player a message naming the sender, and hides
 * the button so the request cannot be repeated from this row.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_FriendAdd_Item : MonoBehaviour
{
    public Button btn_apply;

    public Text text_headName;
    public Text text_name;
    public Text text_time;

    private DataFriendRecommend dataFriendRecommend;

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

    public void Init(DataFriendRecommend _data)
    {
        dataFriendRecommend = _data;

        if (dataFriendRecommend.isSendCode)
        {
            btn_apply.gameObject.SetActive(false);
        }
        else 
        {
            btn_apply.gameObject.SetActive(true);
        }

        text_headName.text = "玩家头像" + _data.face;
        text_name.text = _data.nickname;
    }

    public void OnClick_Apply()
    {
        Messager.Instance.FriendApply(dataFriendRecommend.code,OnFriendApplySuccess, null);
    }

    private void OnFriendApplySuccess(string s)
    {
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "申请成功！");
        // The message is sent with no callbacks, so its result is not checked.
        Messager.Instance.SendMessage(dataFriendRecommend.uid, PlayerManager.Instance.SelfInfo.nickname + "向你发送好友申请！", null, null);
        btn_apply.gameObject.SetActive(false);
    }
}
