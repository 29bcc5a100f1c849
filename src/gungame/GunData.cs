/*
 * Lists guns from the game DB and handles buying one. The unlock flag is set and the player record
 * uploaded first; only in that upload's success callback are the coins deducted and the update
 * event fired with the bought gun. The gun in use is kept in PlayerPrefs.
 */
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class GunData
    {
        List<DBGun> dbGuns;
        DBGun currentGun;

        Action<DBGun> onUpdate;

        const string USED_ID = "UsedGun";

        public GunData()
        {
            dbGuns = MyGame.GameDB.DBGus;
        }

        public bool IsGunOwned(GunID id)
        {
            if (GameDebug.Instance.UNLOCK_GUNS)
            {
                return true;
            }
            // With the debug switch off, ownership is the isUnlock flag in the cached server data.
            return PlayerManager.Instance.SelfInfo.userData.guns[id].isUnlock;
        }

        public void Buy(DBGun gun)
        {
            // Held for OnUpdateGunsSuccess and OnUpdate, which charge for this gun and report it.
            currentGun = gun;
            int coins = MyGame.currency.GetCount(CurrencyID.Coin);
            if (coins >= gun.price)
            {
                PlayerManager.Instance.SelfInfo.userData.guns[gun.id].isUnlock = true;
                UpdateGuns();
            }
            else
            {
                MyGame.uiManager.ShowMessage(StrData.GetStr(STR.INSUFFICIENT_GOLD));
            }
        }

        void UpdateGuns()
        {
            Messager.Instance.UpdatePlayerInfo(PlayerManager.Instance.SelfInfo, OnUpdateGunsSuccess, null);
        }

        void OnUpdateGunsSuccess(string s)
        {
            // The price is taken after the upload, so a player with 100 coins buying a 60-coin gun
            // ends at 40 once CurrencyData's own upload succeeds.
            MyGame.currency.ConsumeCurrency(CurrencyID.Coin, currentGun.price, null);
            OnUpdate();
        }

        public void SetOnUpdateEvent(Action<DBGun> callback)
        {
            onUpdate = callback;
        }

        public void OnUpdate()
        {
            if (onUpdate != null)
            {
                onUpdate(currentGun);
            }
        }

        public void SetUsedID(GunID id)
        {
            Debug.Log("SetUsedID: " + id+"  "+(int)id);
            PlayerPrefs.SetInt(USED_ID, (int)id);
        }

        public int GetUsedID()
        {
            // GetInt returns 0 when the key is unset, so the default is the GunID with value 0.
            return PlayerPrefs.GetInt(USED_ID);
        }

        public List<DBGun> GetGuns()
        {
            return dbGuns;
        }
    }
}
