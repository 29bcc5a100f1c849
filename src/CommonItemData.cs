/*
 * Grants a server award to the local player. Each award item becomes a Data entry, and coins and
 * gems are added to the cached user data. The whole player record is then uploaded, and only when
 * that upload succeeds are the collected items shown and the currency change event fired.
 */
using NetEngine;
using System.Collections.Generic;
using UnityEngine;

public class CommonItemData
{
    List<Data> items;

    public CommonItemData() { }

    public Sprite GetIcon(ItemType type)
    {
        return SpriteManager.Instance.GetAwardIcon(type);
    }

    void AddCommonItem(Data data)
    {
        switch (data.itemType)
        {
            case ItemType.Coin: PlayerManager.Instance.SelfInfo.userData.money += data.count; break;
            case ItemType.Gem: PlayerManager.Instance.SelfInfo.userData.demond += data.count; break;
        }
    }

    public void AddAward(DataAward award)
    {
        // The list is created on first use and cleared afterwards, so the popup shows only the
        // items of the latest award.
        if (items == null)
        {
            items = new List<Data>();
        }
        else
        {
            items.Clear();
        }

        if (award.awardItems != null && award.awardItems.Length > 0)
        {
            foreach (DataAwardItem item in award.awardItems)
            {
                // itemId is cast straight to ItemType; a Coin item with itemNum 100 raises money
                // by 100, while other types are only listed.
                Data data = new Data((ItemType)item.itemId, item.itemNum);
                items.Add(data);
                AddCommonItem(data);
            }
        }
        UpdatePlayerInfo();
    }

    public void UpdatePlayerInfo()
    {
        Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnUpdatePlayerInfoSuccess, null);
    }

    void OnUpdatePlayerInfoSuccess(string s)
    {
        MyGame.uiManager.ShowGetItems(items, null);
        MyGame.currency.OnCurrencyChanged();
    }

    public class Data
    {
        public ItemType itemType;
        public int count;

        public Data(ItemType itemType, int count)
        {
            this.itemType = itemType;
            this.count = count;
        }
    }
}
