using System.Linq;
using Xunit;

namespace GunGame.Tests
{
    /// <summary>N3, N4, N5, N16: the Main scene's menu, activities, marquee and pay.</summary>
    [Collection("Engine")]
    public class MenuTests
    {
        const string Info = "Main/panel_menu/panel_playerInfo";
        const string Image = "Main/panel_menu/panel_activityImage";

        /// <summary>
        /// Leaves the menu showing for a freshly created player; Session.Do throws if any of the
        /// three commands prints output, so a failed login or creation stops the caller at once.
        /// </summary>
        internal static Session Created(string name = "Ann")
        {
            Session s = new Session("Main");
            s.Do("send Main/panel_login OnClick_QuickLogin", "type Main/panel_creatPlayer/input_name " + name, "send Main/panel_creatPlayer OnClick_CreatePlayer");
            return s;
        }

        [Fact]
        public void N3_PlayerInfoChangesAreSavedAndShown()
        {
            using (Session s = Created())
            {
                string screen = s.Do();
                Assert.Contains(Info + "/text_uid: " + s.Me.uid + "\n", screen);
                Assert.Contains(Info + "/text_matchValue: 0\n", screen);

                // Together these steps rename the player to Annie, take 100 from money and raise
                // matchValue to 3, then pick Head5 in the head popup that the next command closes.
                s.Do("type " + Info + "/input_name Annie", "send " + Info + " OnClick_ChangeName", "send " + Info + " OnClick_SubMoney",
                    "send Main/panel_menu OnClick_SaveKVTest", "send " + Info + " OnClick_ChangeHead", "click Canvas/Panel_Pop_ChangeHead(Clone)/add_item/Head5");
                screen = s.Do("send Canvas/Panel_Pop_ChangeHead(Clone) OnClick_Close");
                Assert.Contains(Info + "/input_name: Annie\n", screen);
                Assert.Contains(Info + "/text_money: -100\n", screen);
                Assert.Contains(Info + "/text_matchValue: 3\n", screen);
                Assert.Contains(Info + "/text_headName: 玩家头像5\n", screen);
                // The same changes must reach the server record; matchValue is compared as a long,
                // and money is cast to int from the stored user data.
                Assert.Equal(new object[] { "Annie", "5", 3L, -100 }, new object[] { s.Me.nickname, s.Me.face, s.Me.matchValue, (int)s.Me.userData["money"] });
            }
        }

        [Fact]
        public void N4_ActivitiesAreListedAndTheirImagesShownAndOpened()
        {
            using (Session s = Created())
            {
                string screen = s.Do();
                // Counts the screen lines that carry an activity name, so exactly eight list items
                // must be shown.
                Assert.Equal(8, screen.Split('\n').Count(l => l.Contains("/text_activityName: ")));
                Assert.Contains("Pfb_ActivityListItem5/text_activityName: 每日跳跃\n", screen);
                Assert.Contains("Pfb_ActivityListItem5/text_activityOpenTime: 2025年12月1日\n", screen);
                Assert.Contains("Pfb_ActivityListItem5/text_activityAward: 0/3\n", screen);
                Assert.Contains(Image + "/text_name: 拼图活动\n", screen);
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(s.Data, "ActivityImg", "activity4.png")));

                // Two closes move the image panel on to another activity rather than hiding it;
                // the panel disappears at the close further down.
                Assert.Contains(Image + "/text_name: 目标任务\n", s.Do("send " + Image + " OnClick_Close", "send " + Image + " OnClick_Close"));
                // Going to the activity opens its mission panel and also advances the image panel
                // to the next activity.
                screen = s.Do("send " + Image + " OnClick_GoToActivity");
                Assert.Contains("Main/panel_ActivityMission/text_num: 总进度：0/3", screen);
                Assert.Contains(Image + "/text_name: 积分排行\n", screen);
                Assert.DoesNotContain(Image, s.Do("send " + Image + " OnClick_Close"));

                // A download goes on over the frames, and a missing image ends its download too.
                string png = System.IO.Path.Combine(s.Data, "ActivityImg", "activity1.png");
                System.IO.File.Delete(png);
                bool done = false;
                DownManager.instance.InitDown(NetEngine.Config.loginURL + "img/activity1.png", "/ActivityImg", "activity1.png", null, () => done = true);
                // Right after InitDown returns, no temporary file exists yet, so nothing has been
                // written before frames run.
                Assert.False(System.IO.File.Exists(png + ".tmp"));
                // Letting frames run completes the download, so the callback has set done and the
                // final file is in place.
                s.Do("wait 0");
                Assert.True(done && System.IO.File.Exists(png));
                done = false;
                // A URL with no image behind it must still call the completion callback.
                DownManager.instance.InitDown(NetEngine.Config.loginURL + "img/missing.png", "/ActivityImg", "missing.png", null, () => done = true);
                s.Do("wait 0");
                Assert.True(done);
            }
        }

        [Fact]
        public void N5_AMarqueeMessageComesBackWithTheNextHeartbeat()
        {
            using (Session s = Created())
            {
                Assert.Equal("上传跑马灯成功！", Session.LastWarning(s.Do("send Main/panel_menu/panel_message OnClick_ShowMsg")));
                Assert.Equal(new[] { "跑马灯0" }, s.Server.marquee);
                Assert.Contains("Main/panel_menu/panel_message/text_message: 跑马灯0\n", s.Do("wait 3"));

                // Queues a message for this player directly on the server; the next heartbeat
                // brings it back as a warning popup.
                s.Server.inTime[s.Me.uid] = new System.Collections.Generic.Queue<string>(new[] { "你好" });
                Assert.Equal("你好", Session.LastWarning(s.Do("wait 3")));
            }
        }

        [Fact]
        public void N16_OrdersStayUnpaidAndAreClosedAfterTenPolls()
        {
            using (Session s = new Session("Main"))
            {
                // No player is created here; the pay panel opens from the login panel with its
                // default goods and a quantity of 1.
                string screen = s.Do("send Main/panel_login OnClick_Pay");
                Assert.Contains("Main/panel_pay/_input1: 200钻石\n", screen);
                Assert.Contains("Main/panel_pay/_input3: 1\n", screen);
                Assert.Equal("请先完成支付！", Session.LastWarning(s.Do("send Main/panel_pay OnClick_Refund")));

                s.Do("send Main/panel_pay OnClick_Pay");
                GameServer.Order order = s.Server.orders.Values.Single();
                Assert.Equal("NOTPAY", order.state);
                // After 27 seconds the order is still unpaid; four more seconds take it to CLOSED,
                // and the last reply shows as a warning with status 1.
                s.Do("wait 27");
                Assert.Equal("NOTPAY", order.state);
                Assert.Equal("{\"status\":1,\"message\":\"NOTPAY\"}", Session.LastWarning(s.Do("wait 4")));
                Assert.Equal("CLOSED", order.state);

                // Refunding a closed order fails with status 1 and leaves the refund count at 0.
                Assert.StartsWith("{\"status\":1,", Session.LastWarning(s.Do("send Main/panel_pay OnClick_Refund")));
                Assert.Equal(0, order.refunded);
            }
        }

        [Fact]
        public void APaidOrderStopsThePollsAndIsRefundedOnce()
        {
            using (Session s = new Session("Main"))
            {
                s.Do("send Main/panel_login OnClick_Pay", "send Main/panel_pay OnClick_Pay");
                GameServer.Order order = s.Server.orders.Values.Single();
                // Marks the order paid on the server side, as an outside payment would, so the
                // next poll reports success.
                s.Host.Server.MarkPaid(s.Server.orders.Keys.Single());
                Assert.Equal("支付成功！", Session.LastWarning(s.Do("wait 3")));
                Assert.Equal("PAID", order.state);
                s.Do("wait 30");
                Assert.Equal("PAID", order.state);

                Assert.StartsWith("退款成功！退款单号：T", Session.LastWarning(s.Do("send Main/panel_pay OnClick_Refund")));
                Assert.Equal(1, order.refunded);
                // A second refund of the same order is refused with status 1.
                Assert.StartsWith("{\"status\":1,", Session.LastWarning(s.Do("send Main/panel_pay OnClick_Refund")));
            }
        }
    }
}
