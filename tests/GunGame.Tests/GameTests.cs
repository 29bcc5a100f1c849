/*
 * Plays the Game scene end to end from sessions made by StartTests.Registered: the gun and skin
 * shop, rewarded videos, shooting runs, the finish popup, the ranking and the daily missions.
 * Commands go to s.Do as text ("click path", "tap", "wait seconds"), and each call returns the
 * screen as "path: value" lines, matched directly or read through Number. Cloned list items are
 * picked by a bracketed index after "(Clone)". Clicking a button that is absent or not yet
 * available throws ArgumentException, which several tests use to prove a button is gone.
 * PlayOnce's finished run is the starting point for the later tests, whose results are checked in
 * s.Me.userData and s.Server's tables.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GunGame.Tests
{
    /// <summary>G3–G6, G8–G12: the Game scene's shop, play, ranking and missions.</summary>
    [Collection("Engine")]
    public class GameTests
    {
        const string Main = "Canvas/Panel_Main/Main/";
        const string Guns = "Canvas/Panel_Main/Main/Down/Scroll View/Viewport/Content/Item_Gun(Clone)";
        const string Skins = "Canvas/Panel_Main/Skin/Scroll View/Viewport/Content/Item_Skin(Clone)";
        const string TopBar = "Canvas/Item_TopBar/Root/";
        const string Finish = "Canvas/Popup_Finish/";

        /// <summary>
        /// Reads the first whole number after the path's colon, skipping any non-digit prefix:
        /// ".../Text_ScoreMax: Best: 42" gives 42. The path is escaped so its brackets and dots
        /// match literally. With no match the group is empty and int.Parse throws.
        /// </summary>
        static int Number(string screen, string path)
        {
            return int.Parse(Regex.Match(screen, Regex.Escape(path) + @": \D*(\d+)").Groups[1].Value);
        }

        /// <summary>Plays one run: two shots, then the gun falls out and Popup_Finish shows.</summary>
        static string PlayOnce(Session s)
        {
            // Button_Guide is clicked before tapping, as G8 shows shots need, and two taps 0.3 s
            // apart fire two shots. The screen after four more seconds is the one callers read
            // Popup_Finish from.
            s.Do("click " + Main + "Down/Button_Play", "click Canvas/Panel_Game/Button_Guide", "tap", "wait 0.3", "tap");
            return s.Do("wait 4");
        }

        [Fact]
        public void G3_EachGunShowsItsStatsPriceAndPlayOrBuy()
        {
            using (Session s = StartTests.Registered())
            {
                // Row 2 is a locked gun, so the bottom bar offers Button_Buy at 2000 and no
                // Button_Play. Row 0 below is owned and shows the opposite.
                string bear = s.Do("click " + Guns + "[2]/Toggle");
                Assert.Contains("Item_Gun_Data_Weight/Text_Value: 3\n", bear);
                Assert.Contains("Item_Gun_Data_FIreRate/Text_Value: 2\n", bear);
                Assert.Contains("Item_Gun_Data_Ammo/Text_Value: 10\n", bear);
                Assert.Contains(Main + "Down/Button_Buy/Text: 2000", bear);
                Assert.DoesNotContain("Button_Play", bear);

                string bunny = s.Do("click " + Guns + "[0]/Toggle");
                Assert.Contains("Item_Gun_Data_Ammo/Text_Value: 7\n", bunny);
                Assert.Contains(Main + "Down/Button_Play/Text: Play", bunny);
                Assert.DoesNotContain("Button_Buy", bunny);
            }
        }

        [Fact]
        public void G4_BuyingAGunNeedsCoinsAndTakesItsPrice()
        {
            using (Session s = StartTests.Registered("Buyer", null, "MORE_CURRENCIES"))
            {
                // Row 1 is the gun stored as Cat. Without coins the buy only shows Insufficient
                // gold, which is gone two seconds later, and the gun stays locked.
                string screen = s.Do("click " + Guns + "[1]/Toggle", "click " + Main + "Down/Button_Buy");
                Assert.Contains("Canvas/Popup_Message/0: Insufficient gold", screen);
                Assert.DoesNotContain("Insufficient gold", s.Do("wait 2"));
                Assert.False((bool)s.Me.userData["guns"]["Cat"]["isUnlock"]);

                // After Button_AddCoin the same buy succeeds: 9500 coins remain and Play replaces
                // Buy.
                screen = s.Do("click " + Main + "Button_AddCoin", "click " + Main + "Down/Button_Buy");
                Assert.Contains(TopBar + "Coin/Text_Number: 9500", screen);
                Assert.Contains(Main + "Down/Button_Play/Text: Play", screen);
                Assert.True((bool)s.Me.userData["guns"]["Cat"]["isUnlock"]);
                Assert.Equal(9500, (int)s.Me.userData["money"]);
            }
        }

        [Fact]
        public void G5_SkinsAreBoughtForCoinsOrGemsOrUnlockedByVideos()
        {
            using (Session s = StartTests.Registered("Skinner", null, "MORE_CURRENCIES"))
            {
                string screen = s.Do("click " + Main + "Button_AddCoin", "click " + Main + "Button_Skin");
                Assert.Equal(3, Regex.Matches(screen, "Item_Skin\\(Clone\\)/Button_Buy/Item_Base/Text_Info").Count);

                // Skins[n] matches entry n of skinUnlockValueList. The coin skin leaves 9800 and
                // records 200, the gem skin is refused and stays 0, and the video skin records 1
                // of 3.
                screen = s.Do("click " + Skins + "[1]/Button_Buy");
                Assert.Contains(TopBar + "Coin/Text_Number: 9800", screen);
                Assert.Contains("Canvas/Popup_Message/0: Insufficient gems", s.Do("click " + Skins + "[2]/Button_Buy"));
                Assert.Contains("Item_Base/Text_Info: 1/3", s.Do("click " + Skins + "[3]/Button_Buy"));
                Assert.Equal(new[] { 0, 200, 0, 1 }, s.Me.userData["guns"]["Bunny"]["skinUnlockValueList"].Select(v => (int)v));

                Assert.Contains(Main + "Down/Button_Play/Text: Play", s.Do("click Canvas/Panel_Main/Skin/Button_Back"));
            }
        }

        [Fact]
        public void G6_VideoRewardAddsGemsInTheDataRange()
        {
            using (Session s = StartTests.Registered())
            {
                // One video adds 5 to 10 gems. The top bar, the popup's X label and
                // userData["demond"] must show the same number, so the player starts with none.
                string screen = s.Do("click " + Main + "Button_Video");
                int gems = Number(screen, TopBar + "Gem/Text_Number");
                Assert.InRange(gems, 5, 10);
                Assert.Contains("Canvas/Popup_Get_Item/Info/Item_Base/Text_Info: X" + gems, screen);
                Assert.Equal(gems, (int)s.Me.userData["demond"]);
                Assert.DoesNotContain("Popup_Get_Item", s.Do("click Canvas/Popup_Get_Item/Info/Button_Accept"));
            }
        }

        [Fact]
        public void G8_ShotsLiftTheGunUntilItFallsOut()
        {
            using (Session s = StartTests.Registered())
            {
                // Without the guide click nothing is fired: after five seconds the score is 0 and
                // the ammo is a full green 7/7.
                string screen = s.Do("click " + Main + "Down/Button_Play", "wait 5");
                Assert.DoesNotContain("Popup_Finish", screen);
                Assert.Contains("Canvas/Panel_Game/Text_Score: 0", screen);
                Assert.Contains("Item_Ammo/Text_Value: <color=#00FF00FF>7</color><color=#FFFFFFFF>/7</color>", screen);
                Assert.Contains("Canvas/Panel_Game/Button_Guide/Text: Tap to shoot", screen);

                s.Do("click Canvas/Panel_Game/Button_Guide");
                // Eight taps, one more than the seven rounds, empty the magazine, so the counter
                // turns red at 0.
                for (int i = 0; i < 8; i++) screen = s.Do("tap", "wait 0.1");
                Assert.Contains("Item_Ammo/Text_Value: <color=#FF0000FF>0</color>", screen);
                int score = Number(screen, "Canvas/Panel_Game/Text_Score");
                Assert.True(score > 0);

                // Eight more seconds let the gun fall out; on a first run the best equals this
                // score.
                screen = s.Do("wait 8");
                Assert.Contains(Finish + "Text_Score: " + score + "\n", screen);
                Assert.Contains(Finish + "Text_ScoreMax: Best: " + score + "\n", screen);
            }
        }

        [Fact]
        public void G9_ContinueGoesOnFromTheBestHeightWithFullAmmo()
        {
            using (Session s = StartTests.Registered())
            {
                int score = Number(PlayOnce(s), Finish + "Text_Score");
                // Continue closes the popup and refills to 7 rounds. Half a second later the score
                // already exceeds the finished one, so play does not restart from 0.
                string screen = s.Do("click " + Finish + "Button_Continue");
                Assert.DoesNotContain("Popup_Finish", screen);
                Assert.Contains("Item_Ammo/Text_Value: <color=#00FF00FF>7</color>", screen);
                Assert.True(Number(s.Do("wait 0.5"), "Canvas/Panel_Game/Text_Score") > score);
            }
        }

        [Fact]
        public void G10_AcceptUploadsTheBestTheRankAndTheDailyJump()
        {
            using (Session s = StartTests.Registered())
            {
                int score = Number(PlayOnce(s), Finish + "Text_Score");
                // Straight after the run Accept cannot be clicked. Five seconds later it can, and
                // it stores the score in userData, in ranks[1] and as progress[uid][8].
                Assert.Throws<ArgumentException>(() => s.Do("click " + Finish + "Button_Accept"));
                string screen = s.Do("wait 5", "click " + Finish + "Button_Accept");
                Assert.Contains(TopBar + "Text_Score: Best: " + score, screen);
                Assert.Equal(score, (int)s.Me.userData["score"]);
                Assert.Equal(score, s.Server.ranks[1].Single(e => e.uid == s.Me.uid).point);
                Assert.Equal(score, s.Server.progress[s.Me.uid][8]);
            }
        }

        [Fact]
        public void G11_RankingListsSeededPlayersAndThisOne()
        {
            using (Session s = StartTests.Registered("Ranked"))
            {
                // The score is set by hand on both sides instead of playing. A score of 70 must
                // put the player fourth, between the seeded Carol and Dave, and the
                // Item_Ranking_Mine row repeats rank 4 and score 70.
                s.Me.userData["score"] = 70;
                s.Server.ranks[1].Add(new GameServer.RankEntry { uid = s.Me.uid, point = 70 });
                string screen = s.Do("click " + Main + "Button_Ranking");
                string[] names = Regex.Matches(screen, @"Content/Item_Ranking\(Clone\)/Info/Text_Name: (\w+)").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(new[] { "Alice", "Bob", "Carol", "Ranked", "Dave", "Erin", "Frank" }, names);
                Assert.Contains("Item_Ranking_Mine(Clone)/Info/Text_Rank: 4\n", screen);
                Assert.Contains("Item_Ranking_Mine(Clone)/Info/Text_Score: 70\n", screen);
                Assert.Contains(Main + "Down/Button_Play/Text: Play", s.Do("click Canvas/Panel_Ranking/Info/Button_Back"));
            }
        }

        [Fact]
        public void G12_AReachedDailyGradingIsClaimedOnce()
        {
            const string Tabs = "Canvas/Panel_Mission/Info/Tabs/Scroll View/Viewport/Content/Item_MissionTab(Clone)";
            const string Items = "Canvas/Panel_Mission/Info/Items/Scroll View/Viewport/Content/Item_Mission(Clone)";
            using (Session s = StartTests.Registered())
            {
                int score = Number(PlayOnce(s), Finish + "Text_Score");
                s.Do("wait 5", "click " + Finish + "Button_Accept");
                // The accepted run supplies the Jump progress read here. Tab names match either
                // the On or the Off label, since one tab is selected.
                string screen = s.Do("click " + Main + "Button_Mission");
                Assert.Equal(new[] { "Coins", "Jump", "Candy", "Stars" }, Regex.Matches(screen, @"Item_MissionTab\(Clone\)/Text_Name_O(?:n|ff): (\w+)").Select(m => m.Groups[1].Value));
                Assert.Contains("Info/Text_Value: 0/10", screen);

                // Tab 1 is Jump: its first row reads the run's score against a goal of 20.
                screen = s.Do("click " + Tabs + "[1]/Toggle");
                Assert.Contains("Info/Text_Name: Jump 5 m", screen);
                Assert.Contains("Info/Text_Value: " + score + "/20", screen);

                // Claiming row 0 pays 50 coins and records id 81 once in claimed[uid][8]. Clicking
                // it again throws, since it can no longer be clicked.
                screen = s.Do("click " + Items + "[0]/Info/Button_Get");
                Assert.Contains("Canvas/Popup_Get_Item/Info/Item_Base/Text_Info: X50", screen);
                Assert.Equal(50, (int)s.Me.userData["money"]);
                Assert.Equal(new[] { 81 }, s.Server.claimed[s.Me.uid][8]);
                Assert.Throws<ArgumentException>(() => s.Do("click " + Items + "[0]/Info/Button_Get"));

                // Candy, then Stars before Candy's missions come: only Stars' rows are listed.
                Player.Host.Find(Tabs + "[2]/Toggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                screen = s.Do("click " + Tabs + "[3]/Toggle");
                Assert.Equal(new[] { "Collect 3 stars", "Collect 10 stars", "Collect 20 stars" }, Regex.Matches(screen, @"Item_Mission\(Clone\)/Info/Text_Name: (.+)").Select(m => m.Groups[1].Value));
            }
        }
    }
}
