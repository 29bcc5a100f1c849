/*
 * Drives one skin cell in a gun's skin list. InitValue fills the icon, the price and the locked or
 * unlocked look for a gun id and skin index, and puts the toggle in the ToggleGroup passed in the
 * Data, so at most one cell is on at a time. Turning the toggle on, or pressing buy, reports the
 * id and index through the select callback. Buy then asks MyGame.skin to purchase and, on success,
 * fires the buy callback. Init must run before InitValue, because InitValue writes to the
 * components that Init looks up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using gungame;

public class ItemSkin : IScreen
{
    Image imageIcon;
    Image imageUnlock;
    Button buttonBuy;
    Toggle toggle;
    ItemBase itemBasePrice;

    GunID id;
    int index;

    /// <summary>
    /// Arguments for InitValue: the gun and skin index this cell shows and the ToggleGroup it
    /// joins.
    /// </summary>
    public class Data
    {
        public GunID id;
        public int index;

        public ToggleGroup toggleGroup;

        public Data(GunID id,int index, ToggleGroup group)
        {
            this.id = id;
            this.index = index;
            this.toggleGroup = group;
        }
    }

    Action<GunID, int> onSelectCallback;

    Action onBuyCallback;

    public override void Init(GameObject item)
    {
        imageIcon = item.getComponent<Image>("Image_Icon");
        imageUnlock = item.getComponent<Image>("Image_Unlock");
        buttonBuy = item.getComponent<Button>("Button_Buy");
        toggle = item.getComponent<Toggle>("Toggle");
        itemBasePrice = item.addComponent<ItemBase>("Button_Buy/Item_Base");

        InitEvents();
    }

    void InitEvents()
    {
        toggle.onValueChanged.AddListener(delegate (bool isSelect) {
            // Only the switch to on is handled; the off event that a ToggleGroup sends to the
            // previously selected cell is ignored.
            if (isSelect)
            {
                MyGame.soundManager.playButtonDefault();
                OnSelect();
            }
        });

        buttonBuy.onClick.AddListener(delegate () {
            // Selecting before buying makes the bought skin the chosen one; on a cell not yet
            // selected, setting isOn fires the toggle handler, which plays the sound and selects.
            if (toggle.isOn)
            {
                MyGame.soundManager.playButtonDefault();
                OnSelect();
            }
            else
            {
                Select();
            }
            MyGame.skin.Buy(id, index, BuySuccess);
        });
    }

    void BuySuccess()
    {
        OnBuy();
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        id = data.id;
        index = data.index;

        imageIcon.sprite = SpriteManager.Instance.GetSkinIcon(data.id, data.index);
        imageIcon.SetNativeSize();

        string price = MyGame.skin.GetShowValue(data.id, data.index);
        Sprite spriteIcon = SpriteManager.Instance.GetCurrencyIcon(MyGame.skin.GetUnlockType(data.id, data.index));
        ItemBase.Data d0 = new ItemBase.Data(spriteIcon, price, string.Empty, true);
        itemBasePrice.InitValue(d0);

        // An unlocked skin swaps the buy button for the unlocked mark; the price is filled in
        // above either way.
        bool isUnlock = MyGame.skin.IsUnlock(data.id, data.index);
        buttonBuy.gameObject.SetActive(!isUnlock);
        imageUnlock.gameObject.SetActive(isUnlock);

        toggle.group = data.toggleGroup;
    }

    public override void Hide()
    {
        
    }

    public override void Show()
    {
        
    }

    /// <summary>
    /// Each setter keeps one callback and replaces any earlier one; until it is set, OnSelect and
    /// OnBuy do nothing.
    /// </summary>
    public void SetOnSelectEvent(Action<GunID, int> callback)
    {
        this.onSelectCallback = callback;
    }

    void OnSelect()
    {
        if (onSelectCallback != null)
        {
            onSelectCallback(id, index);
        }
    }

    public void SetOnBuyEvent(Action callback)
    {
        this.onBuyCallback = callback;
    }

    void OnBuy()
    {
        if (onBuyCallback != null)
        {
            onBuyCallback();
        }
    }

    public void Select()
    {
        toggle.isOn = true;
    }
}
