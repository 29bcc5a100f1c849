/*
 * Main menu panel. Init refreshes the player info, activity list and activity image sub-panels
 * from GameInfoManager data. Each button either asks Main to open another panel or sends a request
 * through Messager and reports the reply with a warning. A match reply opens the match-end panel,
 * and the key-value test raises the local match value and uploads only that one field.
 */
using UnityEngine;
using UnityEngine.UI;
using NetEngine;

public class Panel_Menu : MonoBehaviour {
    public Panel_PlayerInfo panel_playerInfo;
    public Panel_ActivityList panel_activityList;
    public Panel_Message panel_message;
    public Panel_ActivityImage panel_activityImage;

    DataMatch[] matchData;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Init()
    {
        panel_playerInfo.Init();
        panel_activityList.Init(GameInfoManager.instance.DataActivityList);
        // The image panel is activated before its Init runs, and hidden afterwards only if Init
        // found no activity image.
        panel_activityImage.gameObject.SetActive(true);
        panel_activityImage.Init(GameInfoManager.instance.DataActivityList);
        if (!panel_activityImage.isHaveActivityImg())
        {
            panel_activityImage.gameObject.SetActive(false);
        }
    }


    public void OnClick_Friend()
    {
        Main.instance.ShowPanelFriend();
    }

    public void OnClick_Enemy()
    {
        Main.instance.ShowPanelEnemy();
    }

    public void OnClick_Rank()
    {
        Main.instance.ShowPanelRank();
    }

    public void OnClikc_Mail()
    {
        Main.instance.ShowPanelMail();
    }

    public void OnClick_RandPic()
    {
        Messager.Instance.RandPic(NetEngineManager.ACT_PUZZLE, OnRandPicSuccess);
    }

    void OnRandPicSuccess(string s)
    {
        // An empty reply means no piece was received, and nothing is shown.
        if (s != string.Empty)
        {
            DataRandPic data = JsonParser.ToObject<DataRandPic>(s);
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "得到碎片：" + data.id);
        }
        else
        {

        }
    }

    public void OnClick_Match()
    {
        Messager.Instance.Match(6, 10, 100, true, OnMatchSuccess);
    }

    void OnMatchSuccess(string s)
    {
        print("" + s);
        DataMatchList data = JsonParser.ToObject<DataMatchList>(s);
        matchData = data.arrayData;
        // The warning lists the opponent count and then one nickname per line; for example,
        // opponents A and B give a header with 2 followed by "A\n" and "B\n".
        string str_name = "匹配到：" + matchData.Length + "个对手:\n";
        for (int i = 0;i< matchData.Length; i++)
        {
            str_name += matchData[i].nickname + "\n";
        }
        Main.instance.ShowMatchEnd();
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, str_name);
    }

    public void OnClick_SaveKVTest()
    {
        // Adds 3 locally first so the uploaded value is the new one; for example, 10 becomes 13
        // and 13 is sent.
        PlayerManager.Instance.SelfInfo.matchValue += 3;
        // key and value are parallel arrays: key[i] names the field whose new value is value[i].
        string[] key =
        {
            MemberInfoGetting.GetMemberName(() => PlayerManager.Instance.SelfInfo.matchValue) + ""
        };
        object[] value =
        {
            PlayerManager.Instance.SelfInfo.matchValue
        };
        Messager.Instance.RoleUploadKVChip(key, value, OnSaveKVTestSuccess);
    }

    void OnSaveKVTestSuccess(string s)
    {
        panel_playerInfo.Init();
    }

}
