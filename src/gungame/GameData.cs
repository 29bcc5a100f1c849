/*
 * Owns the locally archived stores, here only the time record, and runs their startup in a fixed
 * order. Init sets defaults, Load overwrites them from saved bytes, a day change triggers
 * ResetNewDay on each store, and today's day is then recorded. AutoSave writes only the stores
 * marked dirty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class GameData
    {
        StoreTimeData storeTimeData;
        List<StoreData> storeDataList = new List<StoreData>();
        public Action onCurrencyChanged;

        public GameData()
        {
            storeDataList.Add(storeTimeData = new StoreTimeData("TimeData"));
            foreach (StoreData store in storeDataList)
            {
                store.Init();
            }

            foreach (StoreData store in storeDataList)
            {
                store.Load();
            }

            // This must be checked before UpdateLastDay overwrites the stored day; with stored
            // 19000 and today 19001 the stores reset, then 19001 is stored and the record is
            // marked dirty.
            if (IsNewDay())
            {
                foreach (StoreData store in storeDataList)
                {
                    store.ResetNewDay();
                }
            }
            UpdateLastDay();
        }

        public void NotifyCurrencyChanged()
        {
            if (onCurrencyChanged != null)
            {
                onCurrencyChanged();
            }
        }

        public void AutoSave()
        {
            foreach (StoreData store in storeDataList)
            {
                store.AutoSave();
            }
        }

        #region Time
        public bool IsNewDay()
        {
            return storeTimeData.IsNewDay();
        }

        public void UpdateLastDay()
        {
            storeTimeData.UpdateLastDay();
        }
        #endregion
    }
}
