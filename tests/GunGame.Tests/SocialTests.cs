using System;
using System.Linq;
using Xunit;

namespace GunGame.Tests
{
    /// <summary>N6–N11: friends, requests, enemies, ranks and mail in the Main scene.</summary>
    [Collection("Engine")]
    public class SocialTests
    {
        const string Friends = "Main/panel_friend/add_friendItem/Pfb_FriendItem";
        const string Adds = "Main/panel_friendAdd/add_friendItem/Pfb_FriendAddItem";

        /// <summary>
        /// Replaces this player's whole friend list on the server, so the given uids become the
        /// only friends.
        /// </summary>
        static void BefriendSeeded(Session s, params long[] uids)
        {
            s.Server.friends[s.Me.uid] = uids.ToList();
        }

        [Fact]
        public void N6_GivingEnergyTurnsFriendsToGiven()
        {
            using (Session s = MenuTests.Created())
            {
                BefriendSeeded(s, 10002, 10003);
                string screen = s.Do("send Main/panel_menu OnClick_Friend");
                Assert.Contains(Friends + "0/text_name: Bob\n", screen);
                Assert.Contains(Friends + "1/text_name: Carol\n", screen);
                // Friend 1 still has its give button before any energy is given.
                Player.Host.Find(Friends + "1/btn_give");

                // Giving to friend 0 swaps its give button for the given marker, and Find on that
                // button is then expected to throw.
                Assert.Equal("获得1体力", Session.LastWarning(s.Do("send " + Friends + "0 OnClick_Give")));
                Player.Host.Find(Friends + "0/text_given");
                Assert.Throws<ArgumentException>(() => Player.Host.Find(Friends + "0/btn_give"));

                // Give-all covers the remaining friend, and the server records both uids as given
                // to.
                Assert.Equal("获得1体力", Session.LastWarning(s.Do("send Main/panel_friend OnClick_GiveAll")));
                Player.Host.Find(Friends + "1/text_given");
                Assert.Equal(new[] { 10002L, 10003L }, s.Server.energyGiven[s.Me.uid].Keys.OrderBy(k => k));
            }
        }

        [Fact]
        public void N7_AddFriendByCodeAndRecommendations()
        {
            using (Session s = MenuTests.Created())
            {
                // Opening the add panel shows the player's own code and the names of three
                // recommended players.
                string screen = s.Do("send Main/panel_menu OnClick_Friend", "send Main/panel_friend OnClick_FriendAdd");
                Assert.Contains("Main/panel_friendAdd/text_myCode: " + s.Me.code + "\n", screen);
                string[] first = s.Server.recommend[s.Me.uid].Select(u => s.Server.players[u].nickname).ToArray();
                Assert.Equal(3, first.Length);
                Assert.All(first, n => Assert.Contains("/text_name: " + n + "\n", screen));

                // Refreshing must replace the recommendations with a different set of names.
                s.Do("send Main/panel_friendAdd OnClick_RefreshApplyList");
                Assert.NotEqual(first, s.Server.recommend[s.Me.uid].Select(u => s.Server.players[u].nickname).ToArray());

                // Code E5F6 belongs to seeded player 10005, whose request list must now hold one
                // from Ann; an unknown code shows the server's error text as the warning.
                Assert.Equal("申请成功！", Session.LastWarning(s.Do("type Main/panel_friendAdd/input_code E5F6", "send Main/panel_friendAdd OnClick_AddFriend")));
                Assert.Contains(s.Server.applies[10005], a => (long)a["fromUid"] == s.Me.uid);
                Assert.Equal("no player with code NOPE", Session.LastWarning(s.Do("type Main/panel_friendAdd/input_code NOPE", "send Main/panel_friendAdd OnClick_AddFriend")));

                long one = s.Server.recommend[s.Me.uid][0];
                // Applying to a recommended player also queues one instant message naming Ann for
                // that player.
                Assert.Equal("申请成功！", Session.LastWarning(s.Do("send " + Adds + "0 OnClick_Apply")));
                Assert.Equal("Ann向你发送好友申请！", s.Server.inTime[one].Single());

                // Add-all applies to every current recommendation, after which the first row has
                // lost its apply button.
                s.Do("send Main/panel_friendAdd OnClick_AddAll");
                foreach (long uid in s.Server.recommend[s.Me.uid])
                    Assert.Contains(s.Server.applies[uid], a => (long)a["fromUid"] == s.Me.uid);
                Assert.Throws<ArgumentException>(() => Player.Host.Find(Adds + "0/btn_apply"));
            }
        }

        [Fact]
        public void N8_AgreeingMakesFriendsAndRefusingDrops()
        {
            using (Session s = MenuTests.Created())
            {
                // Adds a request from 10004 next to Alice's seeded one, so two rows show: Alice
                // first, then Dave.
                s.Server.applies[s.Me.uid].Add(new Newtonsoft.Json.Linq.JObject { ["fromUid"] = 10004L, ["date"] = "2026-12-01 10:00:00" });
                string screen = s.Do("send Main/panel_menu OnClick_Friend", "send Main/panel_friend OnClick_FriendMsg");
                Assert.Contains("Pfb_FriendMsgItem0/text_name: Alice\n", screen);
                Assert.Contains("Pfb_FriendMsgItem1/text_name: Dave\n", screen);

                // Agreeing with true removes the row and makes the friendship on both sides, so
                // Ann appears in 10001's list.
                screen = s.Do("send Main/panel_friendMsg/add_friendItem/Pfb_FriendMsgItem0 OnClick_FriendApply true");
                Assert.Contains("Pfb_FriendMsgItem0/text_name: Dave\n", screen);
                Assert.DoesNotContain("Alice", screen);
                Assert.Contains(s.Me.uid, s.Server.friends[10001]);

                // Refusing with false drops Dave's request without adding him, so 10001 stays the
                // only friend.
                Assert.DoesNotContain("Pfb_FriendMsgItem", s.Do("send Main/panel_friendMsg/add_friendItem/Pfb_FriendMsgItem0 OnClick_FriendApply false"));
                Assert.Equal(new[] { 10001L }, s.Server.friends[s.Me.uid]);
                Assert.Contains(Friends + "0/text_name: Alice\n", s.Do("send Main/panel_menu OnClick_Friend"));
            }
        }

        [Fact]
        public void N9_EnemiesCountEachAdding()
        {
            using (Session s = MenuTests.Created())
            {
                s.Do("send Main/panel_menu OnClick_Enemy", "type Main/panel_enemy/input_enemyUid 10002");
                // Adding the same uid twice keeps one row and raises its count from 1 to 2.
                Assert.Contains("Pfb_EnemyItem0/text_num: 1\n", s.Do("send Main/panel_enemy OnClick_AddEnemy"));
                string screen = s.Do("send Main/panel_enemy OnClick_AddEnemy");
                Assert.Contains("Pfb_EnemyItem0/text_name: Bob\n", screen);
                Assert.Contains("Pfb_EnemyItem0/text_num: 2\n", screen);
                // The player's own uid is refused with the server's message.
                Assert.Equal("no such player", Session.LastWarning(s.Do("type Main/panel_enemy/input_enemyUid " + s.Me.uid, "send Main/panel_enemy OnClick_AddEnemy")));
            }
        }

        [Fact]
        public void N10_WorldAndFriendRanksAndAnUploadedScore()
        {
            using (Session s = MenuTests.Created())
            {
                BefriendSeeded(s, 10006);
                string screen = s.Do("send Main/panel_menu OnClick_Rank");
                // The world rank puts Alice first and Ann, who has no score yet, at row 7.
                Assert.Contains("Pfb_RankWroldItem0/text_name: Alice\n", screen);
                Assert.Contains("Pfb_RankWroldItem7/text_name: Ann\n", screen);

                // The friend rank lists the seeded friend Frank at row 0 and Ann at row 1.
                screen = s.Do("send Main/panel_rank OnClick_Friend");
                Assert.Contains("Pfb_RankFriendData0/text_name: Frank\n", screen);
                Assert.Contains("Pfb_RankFriendData1/text_name: Ann\n", screen);

                s.Do("send Main/panel_rank OnClick_World", "type Main/panel_rank/input_point 90");
                // Uploading 90 sets matchValue on the server, and reopening the rank panel moves
                // Ann to row 2 with 90 points.
                Assert.Equal("分数上传成功！", Session.LastWarning(s.Do("send Main/panel_rank OnClick_UploadRank")));
                Assert.Equal(90L, s.Me.matchValue);
                screen = s.Do("send Main/panel_menu OnClick_Rank");
                Assert.Contains("Pfb_RankWroldItem2/text_name: Ann\n", screen);
                Assert.Contains("Pfb_RankWroldItem2/text_point: 90\n", screen);
            }
        }

        [Fact]
        public void N11_TheWelcomeMailsAttachmentIsGotOnceThenTheMailDeleted()
        {
            const string Item = "Main/panel_mail/tf_AddItem/Pfb_MailItem0";
            using (Session s = MenuTests.Created())
            {
                // A new player's mail list starts with the welcome mail, whose icon is
                // obj_mailIcon0.
                string screen = s.Do("send Main/panel_menu OnClikc_Mail");
                Assert.Contains(Item + "/text_title: 欢迎\n", screen);
                Assert.Contains(Item + "/text_name: 系统\n", screen);
                Player.Host.Find(Item + "/obj_mailIcon0");

                screen = s.Do("click " + Item);
                Assert.Contains("Main/panel_mailInfo/text_info: 欢迎来到游戏，请收下礼物！\n", screen);
                Assert.Contains("Main/panel_mailInfo/itemList/", screen);

                // Getting the attachment adds 100 money and 5 energy on the server, shows the
                // award popup and turns the icon into obj_mailIcon1.
                screen = s.Do("send Main/panel_mailInfo OnClick_Get");
                Assert.Contains("Main/panel_menu/panel_playerInfo/text_money: 100\n", screen);
                Assert.Contains("Obj_GetAward", screen);
                Assert.Equal(100, (int)s.Me.userData["money"]);
                Assert.Equal(5, (int)s.Me.userData["energy"]);
                Player.Host.Find(Item + "/obj_mailIcon1");

                s.Do("click " + Item);
                // When the mail is reopened after the get it has no get button, so the attachment
                // cannot be taken twice.
                Assert.Throws<ArgumentException>(() => Player.Host.Find("Main/panel_mailInfo/btn_get"));
                // Deleting removes the row and empties this player's mail list on the server.
                Assert.DoesNotContain("Pfb_MailItem0", s.Do("send Main/panel_mailInfo OnClick_Delete"));
                Assert.Empty(s.Server.mails[s.Me.uid]);
            }
        }
    }
}
