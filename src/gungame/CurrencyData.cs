/*
 * Keeps coin and gem balances in the cached player data and syncs each change to the server. Add
 * and Consume edit the value, then upload that single field as a name/value pair. On success the
 * call's own callback runs, followed by the shared change event. Static currency settings come
 * from the game DB by CurrencyID, and a one-way PlayerPrefs flag is kept alongside.
 */
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class CurrencyData
    {
        Dictionary<CurrencyID, DBCurrency> currencies;

        Action onCalculateCurrencyCallback;
        Action onCurrencyChanged;

        const string REVIEW = "IsReview";

        public CurrencyData()
        {
            currencies = new Dictionary<CurrencyID, DBCurrency>();
            // A duplicate id in DBCurrencies makes Dictionary.Add throw.
            foreach (DBCurrency currency in MyGame.GameDB.DBCurrencies)
            {
                currencies.Add(currency.id, currency);
            }
        }

        public DBCurrency GetData(CurrencyID id)
        {
            // The indexer throws KeyNotFoundException for an id that is not in the game DB.
            return currencies[id];
        }

        public int GetCount(CurrencyID id)
        {
            switch (id)
            {
                case CurrencyID.Coin: return PlayerManager.Instance.SelfInfo.userData.money;
                case CurrencyID.Gem: return PlayerManager.Instance.SelfInfo.userData.demond;
            }
            // Only Coin and Gem have balances; every other id, such as Video, reads 0.
            return 0;
        }

        public void AddCurrency(CurrencyID id, int count, Action callback = null)
        {
            // One field holds the callback, so overlapping calls share whichever callback was set
            // last.
            onCalculateCurrencyCallback = callback;
            switch (id)
            {
                case CurrencyID.Coin: PlayerManager.Instance.SelfInfo.userData.money += count; break;
                case CurrencyID.Gem: PlayerManager.Instance.SelfInfo.userData.demond += count; break;
            }
            UpdateCurrency(id);
        }

        /// <summary>
        /// No balance check is made here; GunData.Buy and SkinData.Buy compare GetCount with the
        /// price first. Example: money 50 minus 30 stores and uploads 20.
        /// </summary>
        public void ConsumeCurrency(CurrencyID id, int count, Action callback)
        {
            onCalculateCurrencyCallback = callback;
            switch (id)
            {
                case CurrencyID.Coin: PlayerManager.Instance.SelfInfo.userData.money -= count; break;
                case CurrencyID.Gem: PlayerManager.Instance.SelfInfo.userData.demond -= count; break;
            }
            UpdateCurrency(id);
        }

        void UpdateCurrency(CurrencyID id)
        {
            string[] names = null;
            string[] values = null;
            switch (id)
            {
                case CurrencyID.Coin:
                    names = new string[] { MemberInfoGetting.GetMemberName<int>(() => PlayerManager.Instance.SelfInfo.userData.money) + "" };
                    values = new string[] { PlayerManager.Instance.SelfInfo.userData.money + "" };
                    break;
                case CurrencyID.Gem:
                    names = new string[] { MemberInfoGetting.GetMemberName<int>(() => PlayerManager.Instance.SelfInfo.userData.demond) + "" };
                    values = new string[] { PlayerManager.Instance.SelfInfo.userData.demond + "" };
                    break;
            }
            // Ids other than Coin and Gem leave both arrays null, so nothing is uploaded and the
            // stored callback never runs.
            if (names != null && values != null)
            {
                Messager.Instance.RoleUploadKVChip(names, values, OnUpdateCurrencySuccess, null);
            }
        }

        void OnUpdateCurrencySuccess(string s)
        {
            if (onCalculateCurrencyCallback != null)
                onCalculateCurrencyCallback();
            // The per-call callback runs before the shared change event.
            OnCurrencyChanged();
        }

        public void SetOnCurrencyChangeEvent(Action callback)
        {
            onCurrencyChanged = callback;
        }

        public void OnCurrencyChanged()
        {
            if (onCurrencyChanged != null)
                onCurrencyChanged();
        }

        public string GetIcon(CurrencyID id)
        {
            return GetData(id).icon;
        }

        public bool IsShowReview()
        {
            // GetInt returns 0 for a missing key, so this stays true until the method below stores
            // 1.
            return PlayerPrefs.GetInt(REVIEW) == 0;
        }

        public void Review()
        {
            PlayerPrefs.SetInt(REVIEW, 1);
        }
    }
}
