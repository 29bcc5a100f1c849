/*
 * Starting point of the network layer. On Awake it records itself as instance, can wipe
 * PlayerPrefs, and calls InitData on five managers. Reading each manager's static instance runs
 * that manager's static constructor first, which creates it. startHeart sends a heartbeat every 3
 * seconds, and a reply can show a warning. The class also stores the device id in PlayerPrefs and
 * gives a test account when GameDebug allows it.
 */
using UnityEngine;
using gungame;

namespace NetEngine
{
    /// <summary>
    /// NETengine 初始化管理器
    /// </summary>
    public class NetEngineManager : MonoBehaviour

    {
        public static NetEngineManager instance;

        /// <summary>
        /// Returned by GetTestAccount only while GameDebug.Instance.TEST_ACCOUNT is true.
        /// </summary>
        public string testAccount;
        public bool isClearPrefs = false;

        public const int ACT_PUZZLE = 1;//拼图抽奖活动
        public const int ACT_MATCH = 2;//赛季奖励活动
        public const int ACT_MISSION = 3;//默认任务活动
        public const int ACT_RANK = 4;//排行榜活动

        public const string ACT_TYPE_PUZZLE = "Puzzle";
        public const string ACT_TYPE_LADDER = "Ladder";
        public const string ACT_TYPE_TOP = "Top";
        public const string ACT_TYPE_TARGETCOMPLETE = "TargetComplete";

        public const string ACT_SUBTYPE_GOODS_COUNT = "goods_count";
        public const string ACT_SUBTYPE_KILL_MONSTER = "kill_monster";
        public const string ACT_SUBTYPE_RES_COUNT = "res_count";
        public const string ACT_SUBTYPE_LEVEL = "level";
        public const string ACT_SUBTYPE_PUZZLE_DEFAULT = "puzzle_default";
        public const string ACT_SUBTYPE_LADDER_DEFAULT = "ladder_default";
        public const string KEY_IMEI = "key_Imei";



        void Awake()
        {
            instance = this;
            
            // This runs before the managers start, and it also deletes the saved KEY_IMEI value.
            if (isClearPrefs) {
                PlayerPrefs.DeleteAll();
            }
            // Each InitData builds its UI only if a canvas tagged "_UICanvas" exists at this
            // point.
            GameInfoManager.instance.InitData();
            ChangeHeadManager.instance.InitData();
            GetAwardManager.instance.InitData();
            WarningManager.instance.InitData();
            LoadingManager.instance.InitData();
        }



        // Use this for initialization
        void Start()
        {
           
        }

        // Update is called once per frame
        void Update()
        {

        }

        private const float HEART_TIME = 3.0f;
        public void startHeart() {
            // Scheduled by method name. The first call is immediate (delay 0) and then repeats
            // every HEART_TIME seconds. Calling startHeart twice schedules two repeats.
            InvokeRepeating("Th_Heart",0,HEART_TIME);
        }

        //发送一个心跳包
        public void Th_Heart() {
            Messager.Instance.Heart(OnHeartComplete,null);
        }

        void OnHeartComplete(string s){
            // The reply is parsed as Resp_Heart. Only the first inTime entry is shown, as a
            // WARNING_TYPE_1 warning, and inTime must be non-null.
            DataHeart heart = JsonParser.ToObject<Resp_Heart>(s).data;

            if (heart.inTime.Length > 0) {
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, heart.inTime[0]);
            }

            if(heart.world.Length > 0){
            }
        }


        /// <summary>
        /// 获得Imei
        /// </summary>
        /// <returns></returns>
        public string  getImei() {
            // A saved value wins over SystemInfo.deviceUniqueIdentifier. The fallback is not saved
            // here, so keeping it needs saveImei.
            string _Imei;

            if (PlayerPrefs.HasKey(NetEngineManager.KEY_IMEI))
            {
                _Imei = PlayerPrefs.GetString(NetEngineManager.KEY_IMEI);
            }
            else
            {
                _Imei = SystemInfo.deviceUniqueIdentifier;
            }

            return _Imei;
        }

        /// <summary>
        /// 保存Imei
        /// </summary>
        /// <returns></returns>
        public void saveImei(string imei)
        {
            PlayerPrefs.SetString(NetEngineManager.KEY_IMEI, imei);
        }

        public string GetTestAccount()
        {
            if (GameDebug.Instance.TEST_ACCOUNT)
            {
                return testAccount;
            }
            else
            {
                // Returns an empty string, not null, when test accounts are off.
                return string.Empty;
            }
        }



    }
}
