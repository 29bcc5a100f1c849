/*
 * Runs the main menu: a scrolling row of guns, the selected gun's model, stats and play or buy
 * button, a skin sub-view, and buttons for ads, ranking, missions and review rewards. Init finds
 * the widgets, builds one ItemGun per gun in a shared ToggleGroup, and selects the one whose list
 * position matches MyGame.gun.GetUsedID(). Picking a gun goes through OnSelectGun, which stores it
 * in currentGun and calls UpdateShow; MyGame.gun also calls UpdateShow with a gun when its data
 * changes. Many button handlers read currentGun, which only OnSelectGun sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using gungame;

public class PanelMain : IScreen {

    GameObject content;
    GameObject down;
    InfoSkin infoSkin;

    Button buttonVideo;
    Button buttonRanking;
    Button buttonMission;
    Button buttonSkin;
    Button buttonReview;

    Button buttonAddCoin;

    Button buttonPlay;
    Button buttonBuy;

    Button buttonAny;

    Text textPlay;
    Text textPrice;

    ItemGunData itemGunDataWeight;
    ItemGunData itemGunDataFireRate;
    ItemGunData itemGunDataAmmo;

    ScrollRectRefresh scrollRectRefresh;

    /// <summary>
    /// The gun last picked in the list; it stays null until OnSelectGun first runs.
    /// </summary>
    DBGun currentGun;

    /// <summary>
    /// selectedIndex holds the value of GetUsedID; CreateItems matches it against list positions
    /// and Show passes it to the scroll view. itemCount is the number of guns built.
    /// </summary>
    int selectedIndex;
    int itemCount;

    public override void Init(GameObject item)
    {
        buttonAny = item.getComponent<Button>("BG/Button_Any");

        GameObject main = item.getGameObject("Main");
        buttonVideo = main.getComponent<Button>("Button_Video");
        buttonRanking = main.getComponent<Button>("Button_Ranking");
        buttonMission = main.getComponent<Button>("Button_Mission");
        buttonSkin = main.getComponent<Button>("Button_Skin");

        buttonReview = main.getComponent<Button>("Button_Review");
        buttonAddCoin = main.getComponent<Button>("Button_AddCoin");

        down = main.getGameObject("Down");
        content = down.getGameObject("Scroll View/Viewport/Content");  
        scrollRectRefresh = down.transform.Find("Scroll View").gameObject.GetComponent<ScrollRectRefresh>();

        buttonPlay = down.getComponent<Button>("Button_Play");
        buttonBuy = down.getComponent<Button>("Button_Buy");
        textPlay = buttonPlay.gameObject.getComponent<Text>("Text");
        textPrice = buttonBuy.gameObject.getComponent<Text>("Text");

        infoSkin = item.addComponent<InfoSkin>("Skin");
        // The skin view starts hidden; buttonSkin shows it and hides Down, and its back event
        // reverses that in OnInfoDisable.
        infoSkin.gameObject.SetActive(false);

        itemGunDataWeight = item.addComponent<ItemGunData>("Data/Item_Gun_Data_Weight");
        itemGunDataFireRate = item.addComponent<ItemGunData>("Data/Item_Gun_Data_FIreRate");
        itemGunDataAmmo = item.addComponent<ItemGunData>("Data/Item_Gun_Data_Ammo");

        InitStrs();
        CreateItems();
        InitEvents();

        MyGame.gun.SetOnUpdateEvent(UpdateShow);
    }

    public override void InitValue(object data)
    {
        
    }

    void InitStrs()
    {
        textPlay.text = StrData.GetStr(STR.PLAY);
    }

    void InitEvents()
    {

        buttonAny.onClick.AddListener(delegate()
        {
            ModelManager.Instance.ChangeFace(currentGun.id);
        });

        buttonVideo.onClick.AddListener(delegate () {
            MyGame.soundManager.playButtonDefault();
            if (UnityAdsManager.CanShow())
            {
                // RewardVideoGem runs only after the ad finishes; when no ad is available the
                // player just gets a message.
                UnityAdsManager.Show(RewardVideoGem);
            }
            else
            {
                MyGame.uiManager.ShowMessage(StrData.GetStr(STR.NO_ADS));
            }
        });

        buttonRanking.onClick.AddListener(delegate () {
            MyGame.soundManager.playButtonDefault();
            MyGame.uiManager.ShowPanel(UIConst.PANEL_RANKING);
        });

        buttonMission.onClick.AddListener(delegate () {
            MyGame.soundManager.playButtonDefault();
            MyGame.uiManager.ShowPanel(UIConst.PANEL_MISSION);
        });

        buttonSkin.onClick.AddListener(delegate () {
            down.gameObject.SetActive(false);
            infoSkin.gameObject.SetActive(true);
        });

        buttonReview.onClick.AddListener(delegate () {
            MyGame.soundManager.playButtonDefault();
            IOSToolManager.Review();
            RewardGem();
        });

        buttonAddCoin.onClick.AddListener(delegate () {
            // This button is shown only when GameDebug's MORE_CURRENCIES is set (see Show); each
            // press adds 10000 coins.
            MyGame.currency.AddCurrency(CurrencyID.Coin, 10000);
        });

        buttonPlay.onClick.AddListener(delegate () {
            PlayManager.Instance.SetData(currentGun);
            PlayManager.Instance.Play();
            MyGame.uiManager.ShowPanel(UIConst.PANEL_GAME);

            // Records the played gun as the used one and re-reads it, so the next Show scrolls to
            // the value GetUsedID now returns.
            MyGame.gun.SetUsedID(currentGun.id);
            selectedIndex = MyGame.gun.GetUsedID();

            MyGame.soundManager.playButtonDefault();
        });

        buttonBuy.onClick.AddListener(delegate () {
            MyGame.soundManager.playButtonDefault();
            MyGame.gun.Buy(currentGun);
        });

        infoSkin.SetOnBackEvent(OnInfoDisable);
    }

    void OnInfoDisable()
    {
        down.gameObject.SetActive(true);
        // Leaving the skin view puts the gun back in its selected skin, read from MyGame.skin for
        // currentGun.
        ModelManager.Instance.ChangeSkin(currentGun.id, MyGame.skin.GetSelectIndex(currentGun.id), false);
    }

    public override void Show()
    {
        BGMManager.Big();

        UIManager.Instance.ShowTopBar(true);
        // The scroll view is set up for itemCount entries and then moved to selectedIndex.
        scrollRectRefresh.Init(itemCount);
        scrollRectRefresh.Refresh(selectedIndex);

        UpdateButtonReviewShow();

        buttonAddCoin.gameObject.SetActive(GameDebug.Instance.MORE_CURRENCIES);
    }

    void UpdateShow(DBGun gun)
    {
        ModelManager.Instance.ChangeBG(gun.id);
        BGMManager.Change(gun);

        // Play and buy are exclusive: an owned gun shows play, and any other gun shows buy with
        // its price.
        textPrice.text = gun.price.ToString();
        buttonPlay.gameObject.SetActive(MyGame.gun.IsGunOwned(gun.id));
        buttonBuy.gameObject.SetActive(!MyGame.gun.IsGunOwned(gun.id));
        ModelManager.Instance.ChangeModel(gun);

        // ShowData reads currentGun, not the gun passed in, so the stats shown are those of the
        // gun last picked in the list.
        ShowData();
    }

    void ShowData()
    {
        ItemGunData.Data d0 = new ItemGunData.Data(currentGun.weight, STR.WEIGHT);
        itemGunDataWeight.InitValue(d0);

        ItemGunData.Data d1 = new ItemGunData.Data(currentGun.fireRate, STR.FIRE_RATE);
        itemGunDataFireRate.InitValue(d1);

        ItemGunData.Data d2 = new ItemGunData.Data(currentGun.ammo, STR.AMMO);
        itemGunDataAmmo.InitValue(d2);      
    }

    public override void Hide()
    {

    }

    void CreateItems()
    {
        List<DBGun> guns = MyGame.gun.GetGuns();

        selectedIndex = MyGame.gun.GetUsedID();
        itemCount = guns.Count;

        // One ToggleGroup is shared by every gun item, so at most one gun is on at a time.
        ToggleGroup group = content.AddComponent<ToggleGroup>();
        for (int i = 0; i < guns.Count; i++)
        {
            ItemGun.Data data = new ItemGun.Data(guns[i], group);
            ItemGun item = MyGame.uiManager.loadItem<ItemGun>(content.transform, UIConst.ITEM_GUN, data);
            item.SetSelectEvent(OnSelectGun);

            if (i == selectedIndex)
            {
                item.Select();
            }
        }
    }

    void OnSelectGun(DBGun gun)
    {
        currentGun = gun;
        UpdateShow(gun);
        infoSkin.SetCurrentGunID(gun.id);

        IOSToolManager.TapticSingle();
    }

    void RewardVideoGem()
    {
        int minA = MyGame.gameConst.GetData().VIDEO_REWARD_MIN;
        int maxA = MyGame.gameConst.GetData().VIDEO_REWARD_MAX;
        // Random.Range with ints excludes its upper bound, so maxA + 1 makes VIDEO_REWARD_MAX
        // reachable: with 5 and 10 the reward is 5 to 10 gems.
        int num = UnityEngine.Random.Range(minA, maxA + 1);

        CommonItemData.Data d0 = new CommonItemData.Data(ItemType.Gem, num);
        MyGame.uiManager.ShowGetItem(d0, null);

        MyGame.currency.AddCurrency(CurrencyID.Gem, num);
    }

    void RewardGem()
    {
        // The review reward is a fixed 20 gems. The popup is shown before AddCurrency, and
        // RewardGemSuccess runs only through its callback.
        int num = 20;
        CommonItemData.Data d0 = new CommonItemData.Data(ItemType.Gem, num);
        MyGame.uiManager.ShowGetItem(d0, null);

        MyGame.currency.AddCurrency(CurrencyID.Gem, num, RewardGemSuccess);
    }

    void RewardGemSuccess()
    {
        MyGame.currency.Review();
        UpdateButtonReviewShow();
    }

    void UpdateButtonReviewShow()
    {
        // Sets the review button inactive in every case, so Show and a finished review reward both
        // leave it hidden.
        buttonReview.gameObject.SetActive(false);
    }
}
