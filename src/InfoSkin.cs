/*
 * Lists one gun's skins as toggle items and tracks the chosen one. SetCurrentGunID must be called
 * before the panel is enabled, because enabling rebuilds the list for that gun. Picking an item
 * previews the skin on the model but stores it as the gun's selection only when that skin is
 * unlocked. A purchase rebuilds the list.
 */
using gungame;
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoSkin : IScreen
{
    private GameObject content;
    private Button buttonBack;
    private ScrollRectRefresh scrollRectRefresh;
    private List<ItemSkin> itemSkins;

    private GunID currentGunID;

    private Action onBack;

    public override void Init(GameObject item)
    {
        scrollRectRefresh = UIUtils.getComponent<ScrollRectRefresh>(item, "Scroll View");
        content = UIUtils.getGameObject(item, "Scroll View/Viewport/Content");
        buttonBack = UIUtils.getComponent<Button>(item, "Button_Back");
        InitEvents();
    }

    public override void InitValue(object data)
    {
       
    }

    public override void Show()
    {

    }

    public override void Hide()
    {

    }

    private void OnEnable()
    {
        CreateItems(currentGunID);
    }

    /// <summary>
    /// -1 means nothing was picked since the panel was enabled, so GetCurrentIndex falls back to
    /// the stored selection; disabling the panel resets it.
    /// </summary>
    private int currentIndex = -1;

    private void OnDisable()
    {
        currentIndex = -1;
    }

    private void InitEvents()
    {
        buttonBack.onClick.AddListener(()=> {
            gameObject.SetActive(false);
            OnBack();
        });
    }

    private void CreateItems(GunID id)
    {
        ToggleGroup tg = content.GetComponent<ToggleGroup>();
        if (tg == null)
        {
            tg = content.AddComponent<ToggleGroup>();
        }

        if (itemSkins == null)
        {
            itemSkins = new List<ItemSkin>();
        }
        else
        {
            // Old items are destroyed before new ones are loaded; Unity defers Destroy to the end
            // of the frame, while the list itself is cleared at once.
            foreach (ItemSkin item in itemSkins)
            {
                Destroy(item.gameObject);
            }
            itemSkins.Clear();
        }
        List<DBSkin> skins = MyGame.skin.GetSkins(id);
        for (int i = 0; i < skins.Count; i++)
        {
            // All items share one ToggleGroup, so turning one on turns the others off.
            ItemSkin.Data data = new ItemSkin.Data(id, i, tg);
            ItemSkin item = MyGame.uiManager.loadItem<ItemSkin>(content.transform, UIConst.ITEM_SKIN, data);
            item.SetOnSelectEvent(OnSelect);
            item.SetOnBuyEvent(OnBuy);
            if (i == GetCurrentIndex())
            {
                item.Select();
            }
            itemSkins.Add(item);
        }
        scrollRectRefresh.Init(itemSkins.Count);
        scrollRectRefresh.Refresh(GetCurrentIndex());
    }

    private int GetCurrentIndex()
    {
        // Example: picking locked skin 3 while the stored selection is 1 makes this return 3 until
        // the panel is disabled, then 1 again.
        return currentIndex != -1 ? currentIndex : MyGame.skin.GetSelectIndex(currentGunID);
    }

    private void OnSelect(GunID id, int index)
    {
        currentIndex = index;
        ModelManager.Instance.ChangeSkin(id, index);

        if (MyGame.skin.IsUnlock(id, index))
        {
            MyGame.skin.SetSelectIndex(id, index);
        }
    }

    private void OnBuy()
    {
        // Rebuilding refreshes each item after a purchase; currentIndex is kept, so the same skin
        // is selected again.
        CreateItems(currentGunID);
    }

    public void SetCurrentGunID(GunID id)
    {
        currentGunID = id;
    }

    public void SetOnBackEvent(Action callback)
    {
        onBack = callback;
    }

    private void OnBack()
    {
        if (onBack != null)
        {
            onBack();
        }
    }

}
