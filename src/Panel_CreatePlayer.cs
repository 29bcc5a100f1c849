/*
 * Collects a name and head index for a new player and registers them. The account key is the
 * device id joined with the test account, the same key Panel_Login looks up. After registration
 * the reply becomes the player info, new-player data is set up and saved, and then the activity
 * list is fetched; the menu opens whether that fetch succeeds or fails.
 */
using NetEngine;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Panel_CreatePlayer: MonoBehaviour {
    public Image img_head;
    public Text text_headName;
    public InputField input_name;
    int headIndex;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }
    public void Init()
    {
        headIndex = 0;
        text_headName.text = "玩家头像" + headIndex;
    }
    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
    public void OnClick_ChangeHead()
    {
        ChangeHeadManager.instance.ShowChangeHead(headIndex, Event_ChangeHead);
    }
    public void Event_ChangeHead(int _index)
    {
        headIndex = _index;
        text_headName.text = "玩家头像" + headIndex;
    }
    public void OnClick_ChangeName()
    {
        // Random.Range with int arguments excludes the upper bound, so names run from Test0 to
        // Test998.
        int randomNum = UnityEngine.Random.Range(0, 999);
        input_name.text = "Test" + randomNum;
    }
    public void OnClick_CreatePlayer()
    {
        if (input_name.text != null && input_name.text != string.Empty)
        {
            string imei = NetEngineManager.instance.getImei();
            string testAccount = NetEngineManager.instance.GetTestAccount();
            // The head index is sent as a string.
            Messager.Instance.RoleRegistry(imei + testAccount, input_name.text, "" + headIndex, OnCreatePlayerSuccess);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "请输入昵称！");
        }
    }
    void OnCreatePlayerSuccess(string s)
    {
        PlayerInfo info = JsonParser.ToObject<PlayerInfo>(s);
        PlayerManager.Instance.SelfInfo = info;
        // Default data is set up on SelfInfo before it is saved by the next call.
        PlayerManager.Instance.InitNewPlayerData();
        OnClick_Close();
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnUpdateNewPlayerDataSuccess);
    }
    void OnUpdateNewPlayerDataSuccess(string s)
    {
        Messager.Instance.ActivityList(OnGetActivityListSuccess, delegate(string _s) { Main.instance.GotoMenu(); });
    }
    void OnGetActivityListSuccess(string s)
    {
        DataActivityList data = JsonParser.ToObject<DataActivityList>(s);
        // An empty list leaves the stored activity list unchanged.
        if (data.arrayData.Length > 0)
        {
            GameInfoManager.instance.DataActivityList = data.arrayData;
        }
        Main.instance.GotoMenu();
    }
}
