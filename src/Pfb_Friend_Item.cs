/*
 * One friend row showing the name, an avatar label and an energy-gift state. giveStatus decides
 * which of the give button, the given text or the get button is visible. Giving energy sends a
 * request; the reply shows any energy gained and switches the row to the state the server returns.
 */
using UnityEngine;
using NetEngine;
using UnityEngine.UI;

public class Pfb_Friend_Item : MonoBehaviour
{
    public Text text_headName;
    public Text text_name;
    public Button btn_give;
    public Text text_given;
    public Button btn_get;

    private DataFriend dataFriend;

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

    public void Init(DataFriend _data)
    {
        dataFriend = _data;

        text_headName.text = "玩家头像" + _data.face;
        text_name.text = _data.nickname;

        SetGiveState(dataFriend.giveStatus);
    }

    public void SetGiveState(int state)
    {
        // All three are hidden first. State 1 shows give, 2 shows the given text, 3 shows get, and
        // any other value leaves none visible.
        btn_give.gameObject.SetActive(false);
        text_given.gameObject.SetActive(false);
        btn_get.gameObject.SetActive(false);
        switch (state)
        {
            case 1:
                btn_give.gameObject.SetActive(true);
                break;
            case 2:
                text_given.gameObject.SetActive(true);
                break;
            case 3:
                btn_get.gameObject.SetActive(true);
                break;
        }
    }

    public void OnClick_Give()
    {
        Messager.Instance.FriendGiveEnergy(dataFriend.uid, FriendGiveEnergySuccess, null);
    }

    public void FriendGiveEnergySuccess(string s)
    {
        DataFriendGiveEnergy data = JsonParser.ToObject<DataFriendGiveEnergy>(s);
        if (data.energyCount > 0)
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0,"获得" + data.energyCount + "体力");
        }
        // Only the first entry of giveStatus is used, so the reply must contain at least one.
        SetGiveState(data.giveStatus[0]);
    }
}
