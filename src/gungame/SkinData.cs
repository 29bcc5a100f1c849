/*
 * Groups skins per gun from the game DB in DB order, so a skin's index is its position in its
 * gun's list. A skin unlocks when its progress in the player's skinUnlockValueList reaches the DB
 * unlockValue. A coin or gem purchase adds the whole price at once, and each watched ad adds one.
 * Buying runs payment, then the progress upload, then the caller's callback; the selected skin per
 * gun is kept in PlayerPrefs.
 */
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class SkinData
    {
        //all skins list
        Dictionary<GunID, List<DBSkin>> guns;

        //the current skin we want to buy
        GunID currentID;
        int currentIndex;
        public const string SELECT_SKIN = "Select_Skin_";

        Action onBuy;
        Action onUpdatePlayerInfoCallback;

        public SkinData()
        {
            guns = new Dictionary<GunID, List<DBSkin>>();

            //parse data into classification
            foreach (DBSkin skin in MyGame.GameDB.DBSkins)
            {
                if (!guns.ContainsKey(skin.id))
                {
                    guns.Add(skin.id, new List<DBSkin>());
                }
                // A new list is made for each gun id when it is first seen, keeping DB order
                // within the gun.
                guns[skin.id].Add(skin);
            }
        }

        public List<DBSkin> GetSkins(GunID id)
        {
            // Throws KeyNotFoundException for a gun with no skins; GetSkinCount returns 0 instead.
            return guns[id];
        }

        DBSkin GetData(GunID id, int index)
        {
            return GetSkins(id)[index];
        }

        public string GetIcon(GunID id, int index)
        {
            return GetData(id, index).icon;
        }

        public string GetMesh(GunID id, int index)
        {
            return GetData(id, index).meshName;
        }

        public CurrencyID GetUnlockType(GunID id, int index)
        {
            return GetData(id, index).unlockType;
        }

        int GetUnlockValue(GunID id, int index)
        {
            return GetData(id, index).unlockValue;
        }

        int GetNowValue(GunID id, int index)
        {
            return GetNetData(id).skinUnlockValueList[index];
        }

        public string GetShowValue(GunID id, int index)
        {
            if (GetUnlockType(id, index) == CurrencyID.Video)
            {
                // Ad skins show progress, for example 1/3 after one of three ads; other skins show
                // only the price.
                return GetNowValue(id, index) + "/" + GetUnlockValue(id, index);
            }
            else
            {
                return GetUnlockValue(id, index).ToString();
            }
        }

        DBGunForNet GetNetData(GunID id)
        {
            return PlayerManager.Instance.SelfInfo.userData.guns[id];
        }

        public bool IsUnlock(GunID id, int index)
        {
            if (GameDebug.Instance.UNLOCK_SKIN)
            {
                return true;
            }
            // Example: unlockValue 3 with progress 2 is locked; one more ad makes 3 and unlocks
            // the skin.
            return GetNowValue(id, index) >= GetUnlockValue(id, index);
        }

        public int GetSkinCount(GunID id)
        {
            if (guns.ContainsKey(id))
            {
                return guns[id].Count;
            }
            return 0;
        }


        public void Buy(GunID id, int index, Action callback)
        {
            // Kept in fields because OnBuy takes no arguments and reads the skin again from
            // currentID and currentIndex.
            onBuy = callback;

            currentID = id;
            currentIndex = index;

            CurrencyID currencyID = GetUnlockType(id, index);
            int price = GetUnlockValue(id, index);
            // If funds or ads are lacking, only a message is shown and the callback never runs;
            // any other currency type does nothing.
            switch (currencyID)
            {
                case CurrencyID.Coin:
                case CurrencyID.Gem:
                    // Coins or gems are deducted and uploaded first, and OnBuy runs only from that
                    // upload's success callback.
                    if (MyGame.currency.GetCount(currencyID) >= price)
                    {
                        MyGame.currency.ConsumeCurrency(currencyID, price, OnBuy);
                    }
                    else
                    {
                        MyGame.uiManager.ShowMessage(StrData.GetStr(currencyID == CurrencyID.Coin ? STR.INSUFFICIENT_GOLD : STR.INSUFFICIENT_DIAMOND));
                    }
                    break;
                case CurrencyID.Video:
                    if (UnityAdsManager.CanShow())
                    {
                        UnityAdsManager.Show(OnBuy);
                    }
                    else
                    {
                        MyGame.uiManager.ShowMessage(StrData.GetStr(STR.NO_ADS));
                    }
                    break;
            }
        }

        void OnBuy()
        {
            CurrencyID currencyID = GetUnlockType(currentID, currentIndex);
            int price = GetUnlockValue(currentID, currentIndex);
            switch (currencyID)
            {
                case CurrencyID.Coin:
                case CurrencyID.Gem:
                    // Adding the full price lifts progress from 0 to unlockValue in one step, for
                    // example from 0 to 500 for a 500-coin skin.
                    AddSkinValue(currentID, currentIndex, OnBuySuccess, price);
                    break;
                case CurrencyID.Video:
                    // Each completed ad adds the default value of 1.
                    AddSkinValue(currentID, currentIndex, OnBuySuccess);
                    break;
            }
        }

        void OnBuySuccess()
        {
            if (onBuy != null)
            {
                onBuy();
            }
        }

        public void AddSkinValue(GunID id, int index, Action callback, int value = 1)
        {
            // Changes the cached server data first; UpdatePlayerInfo then uploads the whole player
            // record and runs the callback on success.
            GetNetData(id).skinUnlockValueList[index] += value;
            UpdatePlayerInfo(callback);
        }

        void UpdatePlayerInfo(Action callback)
        {
            onUpdatePlayerInfoCallback = callback;
            Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnUpdatePlayerInfoSuccess, null);
        }

        void OnUpdatePlayerInfoSuccess(string s)
        {
            if (onUpdatePlayerInfoCallback != null)
                onUpdatePlayerInfoCallback();
        }

        public void SetSelectIndex(GunID id, int index)
        {
            PlayerPrefs.SetInt(SELECT_SKIN + id.ToString(), index);
        }

        public int GetSelectIndex(GunID id)
        {
            // GetInt returns 0 when the key is unset, so every gun starts on its first skin; the
            // key is the prefix plus the enum name.
            return PlayerPrefs.GetInt(SELECT_SKIN + id.ToString());
        }
    }
}
