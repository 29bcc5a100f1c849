/*
 * Runs the endless prop track and the per-run prop counts. Play stacks ten segments, each placed
 * at the previous segment's end point, and every segment that scrolls off triggers UpdateProp to
 * add one more. Segment prefabs come from groups A to E, unlocked as the score rises, while
 * GetProp also serves single props, where the Random type follows score-based patterns kept by a
 * counter and a toggle. AddCount tracks collected props and reports coin totals through a
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using gungame;

public class PropManager : MonoBehaviour
{
    public GameObject coin;
    public GameObject speedUp;
    public GameObject ammo;
    public GameObject obstacle;

    public GameObject bird;
    public GameObject star;

    public PropController[] AGroup;
    public PropController[] BGroup;
    public PropController[] CGroup;
    public PropController[] DGroup;
    public PropController[] EGroup;

    public GameObject testProp;

    float columnWidth;
    float columnLeftPosX;
    float columnLeftMiddlePosX;
    float columnMiddlePosX;
    float columnRightMiddlePosX;
    float columnRightPosX;

    const int COLUMN_COUNT = 5;

    /// <summary>
    /// Holds A to E in that order; GetGroup relies on these positions.
    /// </summary>
    List<PropController[]> groups;

    /// <summary>
    /// The most recently created segment; the next one is placed at its end point.
    /// </summary>
    PropController currentPropController;

    public static PropManager Instance;

    System.Action<int> onCoinChanged;

    Dictionary<PropType, int> props = new Dictionary<PropType, int>();

    /// <summary>
    /// 已经生成了几组道具
    /// </summary>
    int propGroupCount;


    PropType nextPropType = PropType.Ammo;

    /// <summary>
    /// 油门和障碍物切换
    /// </summary>
    bool isChangeProp = false;

    void Awake()
    {
        Instance = this;
        InitGroup();
        InitColumnPos();
    }

    void InitColumnPos()
    {
        float squareWidth = CameraManager.Instance.GetLimitX() * 2;
        // The playable width spans -limitX to +limitX and is split into five equal columns whose
        // centers are stored below: with limitX 2.5 the width is 1 and the centers are -2, -1, 0,
        // 1 and 2.
        columnWidth = (squareWidth) / COLUMN_COUNT;

        columnLeftPosX = -columnWidth * 2;
        columnLeftMiddlePosX = -columnWidth;
        columnMiddlePosX = 0;
        columnRightMiddlePosX = columnWidth;
        columnRightPosX = columnWidth * 2;
    }

    public float GetColumnWidth()
    {
        return columnWidth;
    }

    public float GetColumnPos(PropColumn column)
    {
        switch (column)
        {
            case PropColumn.Left:
                return columnLeftPosX;
            case PropColumn.LeftMiddle:
                return columnLeftMiddlePosX;
            case PropColumn.Middle:
                return columnMiddlePosX;
            case PropColumn.RightMiddle:
                return columnRightMiddlePosX;
            case PropColumn.Right:
                return columnRightPosX;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void Play()
    {
        //预先生成初始道具
        for (int i = 0; i < 10; i++)
        {
            Create(GetPrefab());
        }
    }

    /// <summary>
    /// 游戏重新开始
    /// </summary>
    public void Reset()
    {
        // Destroy takes effect at the end of the frame, so childCount stays constant and indexing
        // by i reaches every child.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        ResetCount();
    }

    /// <summary>
    /// 创建道具
    /// </summary>
    void Create(GameObject prefab)
    {
        GameObject cloned = Instantiate<GameObject>(prefab);
        // Assigning parent keeps the clone's world position, which SetPos then overrides.
        cloned.transform.parent = transform;

        PropController controller = cloned.GetComponent<PropController>();
        // Each segment that leaves the screen spawns exactly one replacement, keeping the number
        // of live segments steady.
        controller.SetOnOutEvent(UpdateProp);
        if (currentPropController == null)
        {
            // The first segment starts at (0, 5, 0); later ones continue from the previous
            // segment's end.
            controller.SetPos(Vector3.up * 5);
        }
        else
        {
            controller.SetPos(currentPropController.GetEndPos());
        }
        currentPropController = controller;
    }

    /// <summary>
    /// 更新道具行
    /// </summary>
    void UpdateProp()
    {
        Create(GetPrefab());
    }

    /// <summary>
    /// 添加一个道具
    /// </summary>
    public void AddCount(PropType type, int count = 1)
    {
        if (props.ContainsKey(type))
        {
            // A type seen for the first time is added with count as its starting value.
            props[type] += count;
        }
        else
        {
            props.Add(type, count);
        }

        if (type == PropType.Coin)
        {
            CoinChanged();
        }
    }

    public int GetCount(PropType type)
    {
        if (props.ContainsKey(type))
        {
            return props[type];
        }
        return 0;
    }

    void ResetCount()
    {
        props.Clear();
    }

    /// <summary>
    /// 玩家拿到的金币改变
    /// </summary>
    /// <param name="callback"></param>
    public void SetOnCoinChangedEvent(System.Action<int> callback)
    {
        onCoinChanged = callback;
    }

    void CoinChanged()
    {
        if (onCoinChanged != null)
        {
            //在已有的金币上，再加本局拿到的金币，显示时 才是总数
            onCoinChanged(MyGame.currency.GetCount(CurrencyID.Coin) + GetCount(PropType.Coin));
        }
    }

    public GameObject GetProp(PropType type)
    {
        switch (type)
        {
            case PropType.Coin:
                return coin;
            case PropType.SpeedUp:
                return speedUp;
            case PropType.Ammo:
                return ammo;
            case PropType.Obstacle:
                return obstacle;
            case PropType.Random:
                return GetRandomProp();

            case PropType.Bird:
                return bird;
            case PropType.Star:
                return star;
            default:
                return null;
        }
    }

    /// <summary>
    /// 随机生成道具
    /// </summary>
    /// <returns></returns>
    GameObject GetRandomProp()
    {
        // Debug prop testing returns the configured prop without advancing the counter.
        if (gungame.GameDebug.Instance.PROP_TEST)
            return GetProp(gungame.GameDebug.Instance.propType);

        // The counter is bumped first, so it reads 1 on the first call after a reset or pattern
        // switch.
        propGroupCount++;

        int score = PlayManager.Instance.GetScore();
        if (score < 50)
        {
            return GetAmmo();
        }

        if (score < 200)
        {
            return GetSpeedupOrAmmo();

        }

        if (score < 250)
        {
            return GetSpeedup();
        }

        if (score < 450)
        {
            return GetSpeedupOrObstacle(4, false);
        }

        if (score < 500)
        {
            return GetSpeedup();

        }

        // From 500 on the pattern repeats every 250 points: the first 200 use obstacles and birds,
        // the last 50 speed-up. Score 520 gives 20 and the obstacle pattern; 700 gives 200 and
        // speed-up.
        if (score % 250 < 200)
        {
            return GetSpeedupOrObstacle(5, true);
        }
        return GetSpeedup();
    }

    /// <summary>
    /// 切换生成方式
    /// </summary>
    void ChangeProp()
    {
        // Resetting the counter restarts the modulo cycle of whichever pattern runs next.
        propGroupCount = 0;
        isChangeProp = !isChangeProp;
    }

    /// <summary>
    /// 大部分是金币，间隔生成子弹
    /// </summary>
    /// <returns></returns>
    GameObject GetAmmo()
    {
        // With the counter bumped to 1, 2, 3, 4, this yields coin, coin, coin, ammo, then starts
        // over.
        if (propGroupCount % 4 == 0)
        {
            propGroupCount = 0;
            return ammo;
        }
        return coin;
    }

    /// <summary>
    /// 有油门和子弹生成方式
    /// </summary>
    /// <returns></returns>
    GameObject GetSpeedup()
    {
        if (propGroupCount % 4 == 0)
        {
            // Flips isChangeProp too, so the toggle state carried into later score bands depends
            // on how often this ran.
            ChangeProp();
            return GetAmmoOrStar();
        }
        return speedUp;
    }

    /// <summary>
    /// 油门的生成方式
    /// </summary>
    /// <returns></returns>
    GameObject GetSpeedupOrAmmo()
    {
        // Alternates two phases: three coins then ammo or star and a flip, then two coins then
        // speed-up and a flip; a full cycle is seven props.
        if (!isChangeProp)
        {
            if (propGroupCount % 4 == 0)
            {
                ChangeProp();
                return GetAmmoOrStar();
            }
        }
        else
        {
            if (propGroupCount % 3 == 0)
            {
                ChangeProp();
                return speedUp;
            }
        }
        return coin;
    }


    /// <summary>
    /// 油门和道具的生成方式
    /// </summary>
    /// <param name="ammoRate">子弹生成间隔</param>
    /// <param name="hasBird">有无鸟</param>
    /// <returns></returns>
    GameObject GetSpeedupOrObstacle(int ammoRate, bool hasBird)
    {
        //油门和障碍物生成方式
        if (!isChangeProp)
        {
            if (propGroupCount % ammoRate == 0)
            {
                ChangeProp();

                // When isAmmoMoreThanHalf reports true the player gets speed-up instead of ammo or
                // star.
                return PlayManager.Instance.GetGunController().isAmmoMoreThanHalf() ? speedUp : GetAmmoOrStar();
            }
        }
        else
        {
            // After the switch, every third call gives an obstacle, or a bird when hasBird is set
            // and GameUtils.Random(70) says so.
            if (propGroupCount % 3 == 0)
            {
                ChangeProp();
                if (hasBird)
                {
                    return GameUtils.Random(70) ? bird : obstacle;
                }
                return obstacle;
            }
        }
        return coin;
    }

    GameObject GetAmmoOrStar()
    {
        return GameUtils.Random() ? ammo : star;
    }


    /// <summary>
    /// 随机生成道具
    /// </summary>
    /// <returns></returns>
    GameObject GetPrefab()
    {
        // Prop testing mode uses testProp for every segment.
        if (gungame.GameDebug.Instance.PROP_TEST)
        {
            return testProp;
        }

        PropController[] propControllers = GetGroup();
        // The integer Random.Range excludes its upper bound, so every segment in the group can be
        // picked.
        int index = Random.Range(0, propControllers.Length);
        return propControllers[index].gameObject;
    }



    /// <summary>
    /// 初始化道具组
    /// </summary>
    void InitGroup()
    {
        groups = new List<PropController[]>();
        groups.Add(AGroup);
        groups.Add(BGroup);
        groups.Add(CGroup);
        groups.Add(DGroup);
        groups.Add(EGroup);
    }

    /// <summary>
    /// 随机生成道具
    /// </summary>
    /// <returns></returns>
    PropController[] GetGroup()
    {
        int score = PlayManager.Instance.GetScore();

        int group = 0;
        // Below 100 only group A is used; each later band of 100 points adds the next group, up to
        // A to E from 400.
        if (score < 100)
        {
            group = 0;
        }
        else if (score < 200)
        {
            // The plus one is needed because the upper bound is exclusive: this picks index 0 or
            // 1, A or B.
            group = Random.Range(0, groups.IndexOf(BGroup) + 1);
        }
        else if (score < 300)
        {
            group = Random.Range(0, groups.IndexOf(CGroup) + 1);
        }
        else if (score < 400)
        {
            group = Random.Range(0, groups.IndexOf(DGroup) + 1);
        }
        else if (score >= 400)
        {
            group = Random.Range(0, groups.IndexOf(EGroup) + 1);
        }
        return groups[group];
    }
}
