/*
 * Keeps one scene-surviving instance that holds activity and match data for other code to read.
 * Setting DataActivityList stores the array and fills in a starting point for entries whose point
 * is -1, chosen by subType. Lookups by activityId return the matching entry or null. The time
 * methods format openTime and closeTime through DateTimeUtils. instance comes only from the static
 * constructor, because Awake does not set it.
 */
using UnityEngine;

namespace NetEngine {
    public class GameInfoManager : MonoBehaviour {
        public static GameInfoManager instance;

        /// <summary>
        /// Read and written only through DataActivityList, so the default points are applied on
        /// every assignment.
        /// </summary>
        DataActivity[] dataActivityList;//活动数据
        public DataMatch[] MatchData;

        static GameInfoManager()
        {
            if (null == instance)
            {
                GameObject g = new GameObject("GameInfoManager");
                DontDestroyOnLoad(g);
                instance = g.AddComponent<GameInfoManager>();
            }
        }

        void Awake() {
            
        }

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void InitData() {
        }

        public DataActivity[] DataActivityList
        {
            get
            {
                return dataActivityList;
            }
            // value must not be null, because the loop reads its Length.
            set
            {
                dataActivityList = value;
                for (int i = 0; i < dataActivityList.Length; i++)
                {
                    // Entries with point -1 get a starting value. The counting subtypes get 0 and
                    // "level" gets 1. For example, "kill_monster" with -1 becomes 0. Any other
                    // subtype keeps -1.
                    if (dataActivityList[i].point == -1)
                    {
                        switch (dataActivityList[i].subType)
                        {
                            case NetEngineManager.ACT_SUBTYPE_GOODS_COUNT:
                            case NetEngineManager.ACT_SUBTYPE_KILL_MONSTER:
                            case NetEngineManager.ACT_SUBTYPE_RES_COUNT:
                                dataActivityList[i].point = 0;
                                break;
                            case NetEngineManager.ACT_SUBTYPE_LEVEL:
                                dataActivityList[i].point = 1;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 活动是否开启
        /// </summary>
        /// <param name="_activityId"></param>
        /// <returns></returns>
        public bool IsActivityOpen(int _activityId) {
            // Returns true whenever it returns, after logging the time left. An unknown id makes
            // data null, so reading closeTime throws.
            DataActivity data = getActivityInfo(_activityId);
            Debug.Log("endTime : " + DateTimeUtils.DistanceEndTime(data.closeTime));
            Debug.Log("endTime : " + DateTimeUtils.DistanceEndTime_To_String0(data.closeTime));
            return true;
        }

        //获得活动开启时间
        public string getActivityBeginTime(int _activityId)
        {
            // As with IsActivityOpen, an id that is not found leads to a null-reference exception
            // here and in getActivityEndTime.
            DataActivity data = getActivityInfo(_activityId);
            return DateTimeUtils.DistanceEndTime_To_String0(data.openTime);
        }

        //获得活动结束时间
        public string getActivityEndTime(int _activityId)
        {
            DataActivity data = getActivityInfo(_activityId);
            return DateTimeUtils.DistanceEndTime_To_String0(data.closeTime);
        }

        /// <summary>
        /// 获得活动信息
        /// </summary>
        /// <param name="_activityId"></param>
        /// <returns></returns>
        public DataActivity getActivityInfo(int _activityId) {
            // A linear scan with no early exit, so when ids repeat, the last match wins. A null
            // list or no match returns null.
            DataActivity dataAct = null;
            if (dataActivityList != null)
            {
                for (int i = 0; i < dataActivityList.Length; i++)
                {
                    if (dataActivityList[i].activityId == _activityId)
                    {
                        dataAct = dataActivityList[i];
                    }
                }
            }

            return dataAct;
        }
    }
}
