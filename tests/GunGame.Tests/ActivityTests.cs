/*
 * Drives the menu's puzzle, point ranking, target and match activities end to end through a
 * Session from MenuTests.Created. Each test seeds tables on s.Server and issues command strings to
 * s.Do ("send path method", "click path", "type path value"). It then checks both the screen text
 * s.Do returns, as "path: value" lines, and the server and player state. Session.LastWarning picks
 * the latest warning out of that text. Player.Host.Find throws ArgumentException for an absent
 * path, so a bare Find asserts that an object exists. All tests share the "Engine" collection, so
 * they never run alongside the scene's other tests.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace GunGame.Tests
{
    /// <summary>N12–N15: the puzzle, Top and TargetComplete activities, match and the season.</summary>
    [Collection("Engine")]
    public class ActivityTests
    {
        /// <summary>
        /// An index is appended to pick an activity row: 0 opens the puzzle, 2 the target missions
        /// and 3 the point ranking.
        /// </summary>
        const string List = "Main/panel_menu/panel_activityList/add_friendItem/Pfb_ActivityListItem";
        const string Puzzle = "Main/panel_activityPuzzle";

        [Fact]
        public void N12_PuzzlePiecesAreDrawnUsedGivenWishedAndAwarded()
        {
            using (Session s = MenuTests.Created())
            {
                // The player's only friend is 10002, and 10002 lists the player back, so the first
                // row of the give panel and of the wish list are expected to be that friend, shown
                // as Bob.
                s.Server.friends[s.Me.uid] = new System.Collections.Generic.List<long> { 10002 };
                s.Server.friends[10002] = new System.Collections.Generic.List<long> { 10003, s.Me.uid };
                // The drawn piece id is the number after the warning's prefix. Ids start at 1 and
                // slots at 0, so a warning ending in 4 means slot 3.
                int id = int.Parse(Regex.Match(Session.LastWarning(s.Do("send Main/panel_menu OnClick_RandPic")), @"^得到碎片：(\d+)$").Groups[1].Value);
                int slot = id - 1;
                Assert.Contains(Puzzle + "/pfb_havePuzzle" + slot + "/text_haveNum: 1\n", s.Do("send " + List + "0 OnClick_Activity"));

                Assert.Equal("使用成功！", Session.LastWarning(s.Do("send " + Puzzle + "/pfb_havePuzzle" + slot + " OnClick_BtnUse")));
                // Find throws if the path is absent, so this line fails the test unless using the
                // piece placed its image.
                Player.Host.Find(Puzzle + "/img_puzzleItems" + slot);
                Assert.Contains(Puzzle + "/pfb_havePuzzle" + slot + "/text_haveNum: 0\n", s.Do());

                // Any slot other than the drawn one, wrapping among the ten: slot 9 gives 0.
                int other = (slot + 1) % 10;
                s.Server.puzzles[s.Me.uid].have[other] = 1;
                s.Do("send " + List + "0 OnClick_Activity", "click " + Puzzle + "/pfb_havePuzzle" + other, "send " + Puzzle + "/pfb_havePuzzle" + other + " OnClick_BtnGive");
                s.Do("send Main/panel_givePic/add_givePicItem/Pfb_GivPicItem0 OnClick_GivePic");
                // The gift moves the single copy from the player to friend 10002 on the server.
                Assert.Equal(0, s.Server.puzzles[s.Me.uid].have[other]);
                Assert.Equal(1, s.Server.puzzles[10002].have[other]);

                Assert.Equal("祈愿成功！", Session.LastWarning(s.Do("send " + Puzzle + " OnClick_Publish", "send Main/panel_publishPuzzle OnClick_Publish")));
                Assert.Equal(1, s.Server.puzzles[s.Me.uid].wish);

                // Friend 10002 now wishes for the piece in this slot (an id is its slot plus one),
                // and the player holds one copy of it. The wish list therefore offers a gift that
                // pays 10 coins.
                s.Server.puzzles[10002].wish = other + 1;
                s.Server.puzzles[s.Me.uid].have[other] = 1;
                string screen = s.Do("send " + Puzzle + " OnClick_PublishList");
                Assert.Contains("Pfb_PublishPuzzleListItem0/text_name: Bob\n", screen);
                Assert.Equal("赠送成功！获得10金币!", Session.LastWarning(s.Do("send Main/panel_publishPuzzleList/add_givePicItem/Pfb_PublishPuzzleListItem0 OnClick_PuzzleGive")));
                Assert.Equal(10, (int)s.Me.userData["money"]);
                // The wish is set again, but have[other] is not refilled after the gift above, so
                // the same gift is refused this time.
                s.Server.puzzles[10002].wish = other + 1;
                s.Do("send " + Puzzle + " OnClick_PublishList");
                Assert.Equal("赠送失败！", Session.LastWarning(s.Do("send Main/panel_publishPuzzleList/add_givePicItem/Pfb_PublishPuzzleListItem0 OnClick_PuzzleGive")));

                // With all ten slots marked used, the award can be claimed and money goes from 10
                // to 210. A second claim straight after is refused with the warning below.
                s.Server.puzzles[s.Me.uid].used = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
                screen = s.Do("send " + Puzzle + " OnClick_Get");
                Assert.Contains("Obj_GetAward", screen);
                Assert.Equal(210, (int)s.Me.userData["money"]);
                Assert.Equal("puzzle not complete", Session.LastWarning(s.Do("send " + Puzzle + " OnClick_Get")));
            }
        }

        [Fact]
        public void N13_TopBoardListsSeededPlayersAndAnUploadedPoint()
        {
            const string Item = "Main/panel_activityRank/tf_AddItem/Pfb_ActivityRankItem";
            using (Session s = MenuTests.Created())
            {
                // Before the player has a point, rows 0 and 2 show the seeded Bob and Frank.
                string screen = s.Do("send " + List + "3 OnClick_Activity");
                Assert.Contains("Main/panel_activityRank/text_name: 积分排行\n", screen);
                Assert.Contains(Item + "0/text_name: Bob\n", screen);
                Assert.Contains(Item + "2/text_name: Frank\n", screen);

                // After uploading 200, the player, Ann, appears in row 1, and the server keeps the
                // point under topPoints[4].
                screen = s.Do("type Main/panel_activityRank/input_point 200", "send Main/panel_activityRank OnClick_UploadPoint");
                Assert.Contains(Item + "1/text_name: Ann\n", screen);
                Assert.Contains(Item + "1/text_point: 200\n", screen);
                Assert.Equal(200, s.Server.topPoints[4].Find(e => e.uid == s.Me.uid).point);
            }
        }

        [Fact]
        public void N14_ATargetGradingIsReachedByAnUploadedPointAndClaimedOnce()
        {
            const string Item = "Main/panel_ActivityMission/tf_AddItem/Pfb_ActivityMission_Item";
            using (Session s = MenuTests.Created())
            {
                // Row 1 needs 50 points and starts at 0. Row 0 has no claim button yet, which Find
                // confirms by throwing.
                string screen = s.Do("send " + List + "2 OnClick_Activity");
                Assert.Contains(Item + "1/text_num: 0/50\n", screen);
                Assert.Throws<ArgumentException>(() => Player.Host.Find(Item + "0/btn_get"));

                // Uploading 60 passes row 1's goal of 50 and is stored as progress[uid][3].
                screen = s.Do("type Main/panel_ActivityMission/input_point 60", "send Main/panel_ActivityMission OnClick_UploadPoint");
                Assert.Contains(Item + "1/text_num: 60/50\n", screen);
                Assert.Equal(60, s.Server.progress[s.Me.uid][3]);

                // Claiming pays 50 coins and records id 32 once in claimed[uid][3]. Afterwards row
                // 1 has no button and row 0 now has one; the Find at the end throws if it does
                // not.
                screen = s.Do("send " + Item + "1 OnClick_Get");
                Assert.Contains("Obj_GetAward", screen);
                Assert.Equal(50, (int)s.Me.userData["money"]);
                Assert.Equal(new[] { 32 }, s.Server.claimed[s.Me.uid][3]);
                Assert.Throws<ArgumentException>(() => Player.Host.Find(Item + "1/btn_get"));
                Player.Host.Find(Item + "0/btn_get");
            }
        }

        [Fact]
        public void N15_MatchOpensTheSeasonWhoseReachedAwardsAreClaimedInTurn()
        {
            const string End = "Main/panel_matchEnd";
            using (Session s = MenuTests.Created())
            {
                // The warning's breaks are matched as a backslash followed by n, not a newline
                // character. It lists six opponents, Erin among them, and no award row exists
                // before a score is entered.
                string screen = s.Do("send Main/panel_menu OnClick_Match");
                Assert.StartsWith("匹配到：6个对手:\\n", Session.LastWarning(screen));
                Assert.Contains("Erin\\n", Session.LastWarning(screen));
                Assert.Contains(End + "/text_seasonName: 第一赛季\n", screen);
                Assert.Contains(End + "/text_maxGradingName: 新手\n", screen);
                Assert.Throws<ArgumentException>(() => Player.Host.Find(End + "/pfb_matchAward"));

                // A score of 25 is stored as matchValue and reaches 白银, whose threshold shows as
                // 20, while the award row offers 青铜 first.
                screen = s.Do("type " + End + "/input_score 25", "send " + End + " OnClick_Update");
                Assert.Equal(25L, s.Me.matchValue);
                Assert.Contains(End + "/text_maxGradingName: 白银\n", screen);
                Assert.Contains(End + "/text_maxGradingPoint: 20\n", screen);
                Assert.Contains(End + "/pfb_matchAward/text_gradingName: 青铜\n", screen);

                // Claiming 青铜 pays 50 and moves the row to 白银 with items 1:2|. Claiming that too
                // brings money to 150, so 白银 adds 100. Both names are recorded in claim order, and
                // the row then disappears.
                screen = s.Do("send " + End + "/pfb_matchAward OnClick_Get");
                Assert.Equal(50, (int)s.Me.userData["money"]);
                Assert.Contains(End + "/pfb_matchAward/text_gradingName: 白银\n", screen);
                Assert.Contains(End + "/pfb_matchAward/text_items: 1:2|\n", screen);
                s.Do("send " + End + "/pfb_matchAward OnClick_Get");
                Assert.Equal(150, (int)s.Me.userData["money"]);
                Assert.Equal(new[] { "青铜", "白银" }, s.Server.ladderClaimed[s.Me.uid]);
                Assert.Throws<ArgumentException>(() => Player.Host.Find(End + "/pfb_matchAward"));
            }
        }
    }
}
