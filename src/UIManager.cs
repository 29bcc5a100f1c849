/*
 * Central access point for the UI. It maps screen names to component types, attaches a screen's
 * component to the matching child of the Canvas object on first use, and caches panels and popups
 * so later calls reuse them. It also instantiates item prefabs from Resources and keeps one
 * current panel. At startup it runs the login flow: it looks up the device account, then either
 * loads the activity list and opens the main panel or opens the registration popup. init must run
 * before ShowMessage, because init creates the message popup.
 */
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Every name passed to load must appear here, or the dictionary lookup throws.
    /// </summary>
    IDictionary<string, Type> mScreenMap = new Dictionary<string, Type>();
    /// <summary>
    /// Holds screens created through loadScreen. load itself does not cache, so calling it twice
    /// adds a second component to the same object.
    /// </summary>
    IDictionary<string, gungame.IScreen> mScreens = new Dictionary<string, gungame.IScreen>();
    static UIManager s_Instance = null;

    private gungame.IScreen mCurScreen;
    private ItemTopBar mTopBarItem;
    private PopupMessage mPopupMessage;
    public EventSystem eventSystem;

    private UIManager()
    {
        mScreenMap.Add(UIConst.PANEL_MAIN, typeof(PanelMain));
        mScreenMap.Add(UIConst.PANEL_GAME, typeof(PanelGame));
        mScreenMap.Add(UIConst.PANEL_RANKING, typeof(PanelRanking));
        mScreenMap.Add(UIConst.PANEL_MISSION, typeof(PanelMission));

        mScreenMap.Add(UIConst.POPUP_MESSAGE, typeof(PopupMessage));
        mScreenMap.Add(UIConst.POPUP_FINISH, typeof(PopupFinish));
        mScreenMap.Add(UIConst.POPUP_REGISTER, typeof(PopupRegister));
        mScreenMap.Add(UIConst.POPUP_GET_ITEM, typeof(PopupGetItem));

        mScreenMap.Add(UIConst.ITEM_TOP_BAR, typeof(ItemTopBar));

    }

    public static UIManager Instance
    {
        get
        {
            return GetInstance();
        }
    }

    private static UIManager GetInstance()
    {
        if (s_Instance == null)
        {
            // The first time Instance is read while none is stored, the manager creates its own
            // GameObject.
            GameObject go = new GameObject();
            go.name = "UIManager";
            s_Instance = go.AddComponent<UIManager>();
        }

        return s_Instance;
    }

    public void init()
    {
        eventSystem = FindObjectOfType<EventSystem>();

        mPopupMessage = (PopupMessage)load(UIConst.POPUP_MESSAGE);
        mPopupMessage.gameObject.SetActive(true);
        mPopupMessage.Show();
        QuickLogin();
    }

    public System.Type GetScreenName(string name)
    {
        return mScreenMap[name];
    }

    public gungame.IScreen load(string name)
    {
        GameObject panelRoot = GameObject.Find("Canvas");
        return getIScreen(panelRoot, name);
    }

    private gungame.IScreen loadGuide(string name)
    {
        GameObject panelRoot = GameObject.Find("Canvas_Guide");
        return getIScreen(panelRoot, name);
    }

    private gungame.IScreen getIScreen(GameObject root, string name)
    {
        // The screen object must be a direct child of root whose name matches the screen name
        // exactly.
        GameObject go = root.transform.Find(name).gameObject;
        System.Type t = GetScreenName(name);
        gungame.IScreen script = go.AddComponent(t) as gungame.IScreen;
        // SetRoot is called before Init.
        script.SetRoot(go);
        script.Init(go);
        return script;
    }

    private GameObject loadUIInstance(Transform parent, string name)
    {
        GameObject item = Resources.Load("UI/" + name) as GameObject;
        GameObject go = GameObject.Instantiate(item);
        // Passing false keeps the prefab's local layout relative to the new parent rather than its
        // world position; the scale is then reset to 1.
        go.transform.SetParent(parent, false);
        go.transform.localScale = Vector3.one;
        return go;
    }

    public T loadItem<T>(Transform parent, string name, object data) where T : gungame.IScreen
    {
        return loadUIInstance<T>(parent, "Items/" + name, data);
    }

    private T loadUIInstance<T>(Transform parent, string name, object data) where T : gungame.IScreen
    {
        GameObject go = loadUIInstance(parent, name);
        T script = go.AddComponent<T>();
        script.Init(go);
        // Items created without data keep whatever Init set and can be filled later through
        // InitValue.
        if (data != null)
        {
            script.InitValue(data);
        }
        return script;
    }

    private gungame.IScreen loadScreen(string screenId)
    {
        gungame.IScreen script = null;
        if (!mScreens.TryGetValue(screenId, out script))
        {
            script = load(screenId);
            mScreens.Add(screenId, script);
        }
        return script;
    }

    public void ShowPanel(string screenId)
    {
        // Hiding a null current screen does nothing, so the first panel shown needs no special
        // case. Popups are not tracked here and stay open.
        removeScreen(mCurScreen);
        gungame.IScreen script = loadScreen(screenId);
        mCurScreen = script;
        script.gameObject.SetActive(true);
        // Every panel switch hides the top bar, so a panel that needs it must show it again.
        ShowTopBar(false);
        script.Show();
    }

    public void removeScreen(gungame.IScreen screen)
    {
        if(screen == null)
        {
            return;
        }
        screen.gameObject.SetActive(false);
        screen.Hide();
    }

    public void ShowPopup(string popupName, object data = null)
    {
        gungame.IScreen script = loadScreen(popupName);
        script.gameObject.SetActive(true);
        // Passing data re-initializes a cached popup each time it is shown; null keeps its
        // previous values.
        if (data != null)
        {
            script.InitValue(data);
        }
        script.Show();
    }

    public void ShowMessage(string text)
    {
        mPopupMessage.AddNotify(text);
    }

    public void ShowGetItem(CommonItemData.Data item, string nextPanel = null)
    {
        PopupGetItem popup = (PopupGetItem)loadScreen(UIConst.POPUP_GET_ITEM);
        popup.Show(item, nextPanel);
    }

    public void ShowGetItems(List<CommonItemData.Data> items, string nextPanel = null)
    {
        PopupGetItem popup = (PopupGetItem)loadScreen(UIConst.POPUP_GET_ITEM);
        popup.Show(items, nextPanel);
    }

    public void ShowTopBar(bool isShow)
    {
        if (mTopBarItem == null)
        {
            mTopBarItem = (ItemTopBar)load(UIConst.ITEM_TOP_BAR);
        }
        mTopBarItem.gameObject.SetActive(isShow);
    }

    //自动登入
    private string imei;
    private void QuickLogin()
    {
        imei = NetEngine.NetEngineManager.instance.getImei();
        string testAccount = NetEngine.NetEngineManager.instance.GetTestAccount();
        // The account key is the device id with the test account appended. The success and failure
        // callbacks continue the flow.
        Messager.Instance.FindByUserId(imei + testAccount, QuickLoginSuccess, QuickLoginFail);
    }
    
    private void QuickLoginSuccess(string s)
    {
        NetEngine.PlayerManager.Instance.SelfInfo = JsonParser.ToObject<PlayerInfo>(s);
        GetActivityList();
    }

    private void QuickLoginFail(string s)
    {
        // When the lookup fails, the device id is stored and the registration popup opens.
        NetEngine.NetEngineManager.instance.saveImei(imei);
        ShowPopup(UIConst.POPUP_REGISTER);
    }

    private void GetActivityList()
    {
        Messager.Instance.ActivityList(GetActivityListSuccess, delegate(string s) { MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN); });
    }

    /// <summary>
    /// An empty activity list leaves the previously stored list unchanged; the main panel opens
    /// either way, and also when the request fails.
    /// </summary>
    private void GetActivityListSuccess(string s)
    {
        DataActivityList resultData = JsonParser.ToObject<DataActivityList>(s);
        if (resultData.arrayData.Length > 0)
        {
            GameInfoManager.instance.DataActivityList = resultData.arrayData;
        }

        MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
    }
}
