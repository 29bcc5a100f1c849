/*
 * Handles quick login, using the device id plus the test account as the account key. If the server
 * finds the player, their info is stored and the activity list is fetched before going to the
 * menu; if not, the device id is saved and the create-player panel opens.
 */
using NetEngine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_Login : MonoBehaviour
{
    public Button btn_quickLogin;
    string imei;
    // Use this for initialization

    void Awake()
    {
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnClick_QuickLogin()
    {
        imei = NetEngineManager.instance.getImei();

        string testAccount = NetEngineManager.instance.GetTestAccount();
        Messager.Instance.FindByUserId(imei + testAccount, QuickLoginSuccess, QuickLoginFail);
    }
    public void OnClick_Pay()
    {
        Main.instance.ShowPanelPay();
    }
    void QuickLoginSuccess(string s)
    {
        PlayerInfo info = JsonParser.ToObject<PlayerInfo>(s);
        PlayerManager.Instance.SelfInfo = info;
        // The menu opens even when the activity list request fails.
        Messager.Instance.ActivityList(GetActivityListSuccess, delegate(string _s) { Main.instance.GotoMenu(); });
    }
    void QuickLoginFail(string s)
    {
        NetEngineManager.instance.saveImei(imei);
        Main.instance.ShowPanelCreatePlayer();
    }
    void GetActivityListSuccess(string s)
    {
        DataActivityList data = JsonParser.ToObject<DataActivityList>(s);
        // An empty list keeps any activity list already stored.
        if (data.arrayData.Length > 0)
        {
            GameInfoManager.instance.DataActivityList = data.arrayData;
        }
        Main.instance.GotoMenu();
    }
}
