/*
 * Holds the local player's server profile, a PlayerInfo whose PlayerData save includes a per-gun
 * unlock table. A static constructor creates a persistent PlayerManager GameObject, and its Awake
 * gives it an empty PlayerInfo. Other code reads or replaces that profile through SelfInfo and
 * calls UpdatePlayerInfo to pass it to the onUpdatePlayerInfo listeners. InitNewPlayerData builds
 * a fresh save from the gun, skin and constant holders created in MyGame.Create, so it must run
 * after that.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NetEngine
{
    public class PlayerInfo
    {
        public long uid;//		玩家UID
        public string userId;//		设备唯一标识 32位字符串
        public string code;//		玩家code，唯一标识符，一定存在
        public string nickname;//		玩家昵称
        public string face;//		玩家头像
        public long matchValue;//		玩家匹配值
        public PlayerData userData;//	用户自定义数据
    }

    public class PlayerData
    {
        public int level;//		等级
        public int money;//		金币
        public int demond;//		钻石
        public int energy;//		体力
        public int score;
        public Dictionary<GunID, DBGunForNet> guns;
    }

    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager Instance;
        static PlayerManager()
        {
            // If we don't have an instance of the singleton yet, add it
            if (Instance == null)
            {
                GameObject go = new GameObject("PlayerManager");
                DontDestroyOnLoad(go);
                Instance = go.AddComponent<PlayerManager>();
            }
        }

        public delegate void OnUpdatePlayerInfo(PlayerInfo player);
        public OnUpdatePlayerInfo onUpdatePlayerInfo;

        public void Awake()
        {
            selfInfo = new PlayerInfo();
        }

        public void UpdatePlayerInfo()
        {
            // Does nothing when nobody has subscribed or when SelfInfo has been set to null.
            if (onUpdatePlayerInfo != null && selfInfo != null)
            {
                onUpdatePlayerInfo(selfInfo);
            }
        }

        PlayerInfo selfInfo;

        public PlayerInfo SelfInfo
        {
            get
            {
                return selfInfo;
            }
            set
            {
                selfInfo = value;
            }
        }

        public void InitNewPlayerData()
        {
            // Replaces any existing userData; energy and score stay at 0.
            SelfInfo.userData = new PlayerData();
            //自定义数据初始化
            SelfInfo.userData.level = 1;
            SelfInfo.userData.money = 0;
            SelfInfo.userData.demond = 0;

            Dictionary<GunID, DBGunForNet> gunList = new Dictionary<GunID, DBGunForNet>();
            var guns = MyGame.gun.GetGuns();
            foreach (var gun in guns)
            {
                // Dictionary.Add throws on a repeated gun id, so GetGuns must list each id once; a
                // gun with three skins gets counters [0, 0, 0].
                gunList.Add(gun.id, new DBGunForNet(MyGame.skin.GetSkinCount(gun.id)));
            }
            // Throws KeyNotFoundException if DEFAULT_GUN is not among the listed guns; every other
            // gun starts with isUnlock false.
            gunList[MyGame.gameConst.GetData().DEFAULT_GUN].isUnlock = true;
            SelfInfo.userData.guns = gunList;
        }
    }
}
