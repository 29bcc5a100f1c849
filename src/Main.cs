/*
 * Central UI hub: a scene singleton holding references to every panel, which other scripts reach
 * through Main.instance. Awake hides all panels and keeps the screen awake, then Start shows only
 * the login panel. Each Show method activates its panel first and then calls that panel's Init,
 * passing along an activity id or mail data where one is needed. None of the Show methods hides
 * another panel, so panels opened from the menu appear over it; GotoMenu is the one transition
 * that hides login.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; any script reading it before this component's Awake runs gets null.
    /// </summary>
    public static Main instance;

    public Panel_Login panel_login;//登录界面
    public Panel_CreatePlayer panel_creatPlayer;//创建角色界面
    public Panel_Pay panel_pay;//支付界面
    public Panel_Menu panel_menu;//主界面
    public Panel_Friend panel_friend;//好友界面
    public Panel_FriendAdd panel_friendAdd;//好友添加界面
    public Panel_FriendMsg panel_friendMsg;//好友消息界面
    public Panel_Enemy panel_enemy;//仇人界面
    public Panel_Rank panel_rank;//排行榜界面
    public Panel_Mail panel_mail;//邮件界面
    public Panel_MailInfo panel_mailInfo;//邮件详细
    public Panel_ActivityPuzzle panel_activityPuzzle;//活动-拼图
    public Panel_GivePic panel_givePic;//送图界面
    public Panel_PublishPuzzle panel_publishPuzzle;//发布拼图、拼图收到入口
    public Panel_PublishPuzzleList panel_publishPuzzleList;
    public Panel_MatchEnd panel_matchEnd;//匹配结束
    public Panel_ActivityRank panel_activityRank;//活动 -  积分排行
    public Panel_ActivityMission panel_ActivityMission;//活动 -  任务目标排行

    void Awake()
    {
        instance = this;

        // Every panel starts hidden whatever its state in the scene, so after Start the login
        // panel is the only one shown.
        panel_login.gameObject.SetActive(false);
        panel_creatPlayer.gameObject.SetActive(false);
        panel_pay.gameObject.SetActive(false);
        panel_menu.gameObject.SetActive(false);
        panel_friend.gameObject.SetActive(false);
        panel_friendAdd.gameObject.SetActive(false);
        panel_friendMsg.gameObject.SetActive(false);
        panel_enemy.gameObject.SetActive(false);
        panel_rank.gameObject.SetActive(false);
        panel_mail.gameObject.SetActive(false);
        panel_mailInfo.gameObject.SetActive(false);
        panel_activityPuzzle.gameObject.SetActive(false);
        panel_givePic.gameObject.SetActive(false);
        panel_publishPuzzle.gameObject.SetActive(false);
        panel_publishPuzzleList.gameObject.SetActive(false);
        panel_matchEnd.gameObject.SetActive(false);
        panel_activityRank.gameObject.SetActive(false);
        panel_ActivityMission.gameObject.SetActive(false);
        // Stops the device from dimming or locking the screen while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Main Start");
        ShowPanelLogin();
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void ShowPanelPay()
    {
        // Activation comes before Init so Init runs on an active object, since Unity will not
        // start coroutines on an inactive one; the other Show methods keep the same order.
        panel_pay.gameObject.SetActive(true);
        panel_pay.InitData();
    }

    //跳转到主界面
    public void GotoMenu()
    {
        // Login is hidden before the menu is shown and initialised.
        panel_login.gameObject.SetActive(false);
        panel_menu.gameObject.SetActive(true);
        panel_menu.Init();
    }

    public void ShowPanelRank()
    {
        panel_rank.gameObject.SetActive(true);
        // The rank panel always opens on the world ranking.
        panel_rank.Init(Panel_Rank.RANK_TYPE_WORLD);
    }

    public void ShowPanelMail()
    {
        panel_mail.gameObject.SetActive(true);
        panel_mail.Init();
    }

    public void ShowPanelMailInfo(NetEngine.DataMail _data)
    {
        panel_mailInfo.gameObject.SetActive(true);
        // The mail data passed in is forwarded unchanged to the detail panel.
        panel_mailInfo.Init(_data);
    }

    public void ShowPanelFriend()
    {
        panel_friend.gameObject.SetActive(true);
        panel_friend.Init();
    }

    public void ShowPanelFriendAdd()
    {
        panel_friendAdd.gameObject.SetActive(true);
        panel_friendAdd.Init();
    }

    public void ShowPanelFriendMsg()
    {
        panel_friendMsg.gameObject.SetActive(true);
        panel_friendMsg.Init();
    }

    public void ShowPanelEnemy()
    {
        panel_enemy.gameObject.SetActive(true);
        panel_enemy.Init();
    }

    public void ShowPanelLogin()
    {
        // Unlike the others, login gets no Init call; it is only made visible.
        panel_login.gameObject.SetActive(true);
    }

    public void ShowPanelCreatePlayer()
    {
        panel_creatPlayer.gameObject.SetActive(true);
        panel_creatPlayer.Init();
    }

    public void ShowPanelActivityPuzzle(int _activityId)
    {
        panel_activityPuzzle.gameObject.SetActive(true);
        // The activity id selects which activity the panel loads; the give-picture, rank and
        // mission panels take it the same way.
        panel_activityPuzzle.Init(_activityId);
    }

    public void ShowPanelGivePic(int _activityId)
    {
        panel_givePic.gameObject.SetActive(true);
        panel_givePic.Init(_activityId);
    }

    public void ShowPanelPublishPuzzle()
    {
        panel_publishPuzzle.gameObject.SetActive(true);
        panel_publishPuzzle.Init();
    }

    public void ShowPanelPublishPuzzleList()
    {
        panel_publishPuzzleList.gameObject.SetActive(true);
        panel_publishPuzzleList.Init();
    }

    public void ShowMatchEnd()
    {
        panel_matchEnd.gameObject.SetActive(true);
        panel_matchEnd.Init();
    }

    public void ShowActivityRank(int _activityId)
    {
        panel_activityRank.gameObject.SetActive(true);
        panel_activityRank.Init(_activityId);
    }

    public void ShowActivityMission(int _activityId)
    {
        panel_ActivityMission.gameObject.SetActive(true);
        panel_ActivityMission.Init(_activityId);
    }
}
