/*
 * Registration popup. The player types a name, must tick a toggle before the accept button
 * appears, and can open a protocol page in the browser. Accepting with a non-empty name starts a
 * chain of server calls, each launched from the previous call's success callback: register the
 * role, store the returned player info and initialise new-player data, upload that player info,
 * then fetch the activity list. Only after the last call succeeds does the popup remove itself and
 * open the main panel. Failure callbacks are passed as null.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using NetEngine;

public class PopupRegister : gungame.IScreen
{
    private InputField inputName;
    private Text textPlaceholder;
    private Text textProtocolTitle;
    private Text textProtocolInfo;
    private Button buttonAccept;
    private Button buttonProtocol;
    private Button buttonBack;
    private Image imageLogo;
    private Toggle toggle;
    private GameObject registerRoot;
    private GameObject protocolRoot;

    public PopupRegister()
    {
    }

    public override void Init(GameObject item)
    {
        registerRoot = gungame.UIUtils.getGameObject(item, "Register");
        toggle = gungame.UIUtils.getComponent<Toggle>(registerRoot, "Toggle");
        inputName = gungame.UIUtils.getComponent<InputField>(registerRoot, "InputField");
        // The placeholder is a child of the input field, so it is looked up under inputName's
        // object and not the register root.
        textPlaceholder = gungame.UIUtils.getComponent<Text>(inputName.gameObject, "Placeholder");
        buttonAccept = gungame.UIUtils.getComponent<Button>(registerRoot, "Button_Accept");

        buttonProtocol = gungame.UIUtils.getComponent<Button>(registerRoot, "Button_Protocol");
        textProtocolTitle = gungame.UIUtils.getComponent<Text>(buttonProtocol.gameObject, "Text");

        imageLogo = gungame.UIUtils.getComponent<Image>(registerRoot, "Image_Logo");
        imageLogo.sprite = SpriteManager.Instance.GetLogo();
        imageLogo.SetNativeSize();

        protocolRoot = gungame.UIUtils.getGameObject(item, "Protocol");
        textProtocolInfo = gungame.UIUtils.getComponent<Text>(protocolRoot, "Scroll View/Viewport/Content/Text");
        buttonBack = gungame.UIUtils.getComponent<Button>(protocolRoot, "Button_Back");

        InitEvents();
        InitStr();
    }

    private void InitEvents()
    {
        buttonAccept.onClick.AddListener(delegate () 
        {
            MyGame.soundManager.playButtonDefault();

            // An empty name does nothing, so the chain cannot start without one.
            if (!string.IsNullOrEmpty(inputName.text))
            {
                Register();
            }
        });

        buttonProtocol.onClick.AddListener(delegate ()
        {
            Application.OpenURL("http://www.privacy-terms.example/privacy.html");
        });

        buttonBack.onClick.AddListener(delegate ()
        {            
            // Switches from the protocol view back to the registration view.
            protocolRoot.gameObject.SetActive(false);
            registerRoot.gameObject.SetActive(true);
        });

        toggle.onValueChanged.AddListener(delegate (bool show)
        {            
            // The accept button is visible only while the toggle is on. Unticking it hides the
            // button again.
            buttonAccept.gameObject.SetActive(show);
        });
    }

    private void InitStr()
    {
        textPlaceholder.text = gungame.StrData.GetStr(STR.ENTER_YOUR_NAME);
        textProtocolTitle.text = gungame.StrData.GetStr(STR.PRTOCOL_TITLE);
        textProtocolInfo.text = gungame.StrData.GetStr(STR.USER_PROTOCOL);
    }

    public override void InitValue(object aData) 
    {
    }

    public override void Hide()
    {
    }

    public override void Show()
    {
    }

    private void Register()
    {
        string imei = NetEngineManager.instance.getImei();
        string testAccount = NetEngineManager.instance.GetTestAccount();
        // The account key is the device id concatenated with the test-account string. The third
        // argument is the string "0", since string.Empty + 0 yields "0".
        Messager.Instance.RoleRegistry(imei + testAccount, inputName.text, string.Empty + 0, OnRegisterSuccess, null);
    }    
    
    private void OnRegisterSuccess(string s)
    {
        PlayerInfo info = JsonParser.ToObject<PlayerInfo>(s);
        // SelfInfo must be set before UpdatePlayerInfo, which uploads
        // PlayerManager.Instance.SelfInfo.
        PlayerManager.Instance.SelfInfo = info;
        PlayerManager.Instance.InitNewPlayerData();
        UpdatePlayerInfo();
    }

    private void UpdatePlayerInfo()
    {
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnUpdateNewPlayerDataSuccess, null);
    }

    void OnUpdateNewPlayerDataSuccess(string s)
    {
        GetActivityList();
    }

    private void GetActivityList()
    {
        Messager.Instance.ActivityList(OnGetActivityListSuccess, null);
    }

    private void OnGetActivityListSuccess(string s)
    {
        DataActivityList data = JsonParser.ToObject<DataActivityList>(s);
        // An empty activity array leaves any previously stored list in place, but the flow still
        // continues to the main panel.
        if (data.arrayData.Length > 0)
        {
            GameInfoManager.instance.DataActivityList = data.arrayData;
        }
        Remove();
        MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
    }
}
