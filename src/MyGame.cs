/*
 * Startup component whose Awake loads the GameDB asset, fills the static fields that other code
 * reads through MyGame, then initializes StrData. Create builds the data holders and the sound
 * manager, takes the UIManager singleton, and calls its init last, after every other static is
 * assigned.
 */
using gungame;
using UnityEngine;

public class MyGame : MonoBehaviour
{
    public static GameDB GameDB;
    public static GameConstData gameConst;
    public static CurrencyData currency;
    public static GunData gun;
    public static SkinData skin;
    public static UIManager uiManager;
    public static SoundManager soundManager;
    public static ActivityData activity;
    public static AnalyticsData analytics;
    public static CommonItemData commonItem;
    public MyGame()
    { }

    void Awake()
    {
        Create();
        StrData.init();
    }

    bool pause;
    void OnApplicationPause(bool isPause)
    {

    }

    void OnApplicationFocus(bool isFocus)
    {

    }

    void Create()
    {
        // The as cast yields null if the asset is missing or is not a GameDB.
        GameDB = Resources.Load("AssetsBundle/Data", typeof(GameDB)) as GameDB;
        gun = new GunData();
        skin = new SkinData();
        currency = new CurrencyData();
        uiManager = UIManager.Instance;
        soundManager = new SoundManager();
        activity = new ActivityData();
        analytics = new AnalyticsData();
        commonItem = new CommonItemData();
        gameConst = new GameConstData();
        uiManager.init();

        Debug.Log("Init Finished");
    }
}
