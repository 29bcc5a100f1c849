/*
 * Serves activity data. Static settings are indexed by ActivityID from the game DB, and per-player
 * points come from GameInfoManager. Point uploads and mission lookups go to the server through
 * Messager, and results come back through callbacks kept in fields. Titles and descriptions exist
 * only for the four daily activities.
 */
using NetEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gungame
{
    public class ActivityData
    {
        Dictionary<ActivityID, DBActivity> activityBaseData;

        Action onUploadPoint;
        Action<DataActivityMission[]> onGetMissions;

        public ActivityData()
        {
            // Built once from DBActivities; a duplicate ID makes Dictionary.Add throw.
            activityBaseData = new Dictionary<ActivityID, DBActivity>();
            foreach (DBActivity activity in MyGame.GameDB.DBActivities)
                activityBaseData.Add(activity.ID, activity);
        }

        DBActivity GetActivity(ActivityID id)
        {
            if (activityBaseData.ContainsKey(id))
                return activityBaseData[id];
            // Returns null for an id missing from the game DB rather than throwing.
            return null;
        }

        public string GetIcon(ActivityID id)
        {
            DBActivity data = GetActivity(id);
            return data.icon;
        }

        public int GetPoint(ActivityID id)
        {
            int typeID = (int)id;
            return GameInfoManager.instance.getActivityInfo(typeID).point;
        }

        public void UploadPoint(ActivityID id, int add, Action callback)
        {
            // Kept in one field, so each call replaces the callback of any upload still waiting
            // for a reply; AnalyticsData makes its calls one after another.
            onUploadPoint = callback;

            int point = 0;
            int typeID = (int)id;
            DataActivity dataActivity = GameInfoManager.instance.getActivityInfo(typeID);
            // Adds to the cached point first, then uploads the new total; for example, a point of
            // 5 with add 3 stores and uploads 8.
            point = dataActivity.point += add;
            if (point > 0)
            {
                Messager.Instance.ActivityTargetCompleteUploadPoint(typeID, point, OnUploadPointSuccess, null);
            }
            else
            {
                // A total of zero or less is not sent, but the callback still runs at once so that
                // callers' chains continue.
                OnUploadPointSuccess(null);
            }
        }

        void OnUploadPointSuccess(string s)
        {
            if(onUploadPoint!=null)
            {
                onUploadPoint();
            }
        }

        public bool IsDailyMission(ActivityID id)
        {
            return id == ActivityID.DailyCandy || id == ActivityID.DailyCoins
                || id == ActivityID.DailyJump || id == ActivityID.DailyStar;
        }

        public string GetTitle(ActivityID id)
        {
            // Ids other than the four daily ones stay STR.NONE and return that table entry.
            STR index = STR.NONE;
            switch (id)
            {
                case ActivityID.DailyCoins: index = STR.COIN; break;
                case ActivityID.DailyJump: index = STR.JUMP; break;
                case ActivityID.DailyCandy: index = STR.CANDY; break;
                case ActivityID.DailyStar: index = STR.STAR; break;
            }
            return StrData.GetStr(index);
        }

        public string GetInfo(ActivityID id)
        {
            STR index = STR.NONE;
            switch (id)
            {
                case ActivityID.DailyCoins: index = STR.ACTIVITY_DAILY_COINS; break;
                case ActivityID.DailyJump: index = STR.ACTIVITY_DAILY_JUMP; break;
                case ActivityID.DailyCandy: index = STR.ACTIVITY_DAILY_CANDY; break;
                case ActivityID.DailyStar: index = STR.ACTIVITY_DAILY_STAR; break;
            }
            return StrData.GetStr(index);
        }

        public void GetMissions(ActivityID id, Action<DataActivityMission[]> callback)
        {
            onGetMissions = callback;
            GetMission(id);
        }

        void ResultMission(DataActivityMission[] data)
        {
            if (onGetMissions != null)
                onGetMissions(data);
        }

        void GetMission(ActivityID id)
        {
            // Each reply goes to the callback of its own request, not to the newest one.
            Action<DataActivityMission[]> callback = onGetMissions;
            Messager.Instance.ActivityTargetCompleteAwardInfo((int)id, delegate(string s)
            {
                // The callback is put back into the field because ResultMission reads only
                // onGetMissions.
                onGetMissions = callback;
                OnGetMissionSuccess(s);
            }, null);
        }

        void OnGetMissionSuccess(string s)
        {
            // The reply is parsed as DataActivityMissionList, and only its arrayData goes to the
            // caller.
            DataActivityMission[] data = JsonParser.ToObject<DataActivityMissionList>(s).arrayData;
            ResultMission(data);
        }
    }
}
