// Stand-in for the game server: the puzzle activity, the Top activity boards, match and the
// ladder season, computed from the state and the requests (shared/server-spec.md §8–§10). Not
// the real server's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Puzzle
    {
        public int[] have, used;
        public int? wish;
        public long publishTime;
        public int completeCount, awardCount;
        public List<JObject> gift = new List<JObject>();
    }

    public partial class Server
    {
        static readonly Random random = new Random();

        /// <summary>The puzzle settings: {activityId, pieces, completeCountUp, giveGold, award}.</summary>
        JObject PuzzleConfig { get { return State.puzzle; } }

        Puzzle PuzzleOf(long uid)
        {
            Puzzle p;
            if (!State.puzzles.TryGetValue(uid, out p))
            {
                int n = (int)PuzzleConfig["pieces"];
                State.puzzles[uid] = p = new Puzzle { have = new int[n], used = new int[n] };
            }
            return p;
        }

        int PicIndex(JToken picId)
        {
            int id = (int)picId;
            if (id < 1 || id > (int)PuzzleConfig["pieces"]) throw new Fail("no such piece");
            return id - 1;
        }

        object PuzzleInfo(long uid)
        {
            Puzzle p = PuzzleOf(uid);
            return new
            {
                p.awardCount, p.completeCount, completeCountUp = (int)PuzzleConfig["completeCountUp"],
                overTime = long.Parse((string)State.activities.First(a => (string)a["type"] == "Puzzle")["closeTime"]),
                p.publishTime, havePics = p.have, usePics = p.used, gift = p.gift
            };
        }

        List<RankEntry> TopBoard(int activityId)
        {
            if (!State.activities.Any(a => (int)a["activityId"] == activityId && (string)a["type"] == "Top")) throw new Fail("no such activity");
            return Get(State.topPoints, activityId);
        }

        /// <summary>The season's gradings that this match value reaches, lowest first.</summary>
        IEnumerable<JObject> Reached(long matchValue)
        {
            return State.season["gradings"].Cast<JObject>().Where(g => (int)g["point"] <= matchValue).OrderBy(g => (int)g["point"]);
        }

        void RegisterActivities()
        {
            paths["activity/puzzleInfo"] = (uid, req) => PuzzleInfo(uid);
            paths["activity/randPic"] = (uid, req) =>
            {
                int id = random.Next((int)PuzzleConfig["pieces"]) + 1;
                PuzzleOf(uid).have[id - 1]++;
                return new { id, img = "" };
            };
            paths["activity/usePic"] = (uid, req) =>
            {
                Puzzle p = PuzzleOf(uid);
                int i = PicIndex(req["picId"]);
                bool ok = p.have[i] > 0 && p.used[i] == 0;
                if (ok)
                {
                    p.have[i]--;
                    p.used[i] = 1;
                }
                return new { usePicResult = ok, isPuzzleComplete = p.used.All(u => u == 1) };
            };
            paths["activity/giftPuzzle"] = (uid, req) =>
            {
                long friend = (long)req["friendUid"];
                int i = PicIndex(req["picId"]);
                if (!Friends(uid).Contains(friend)) throw new Fail("not a friend");
                if (PuzzleOf(uid).have[i] == 0) throw new Fail("you do not hold that piece");
                PuzzleOf(uid).have[i]--;
                Puzzle theirs = PuzzleOf(friend);
                theirs.have[i]++;
                Player me = Players[uid];
                theirs.gift.Add(new JObject
                {
                    ["id"] = theirs.gift.Count + 1, ["friendUid"] = uid, ["face"] = me.face, ["nickname"] = me.nickname,
                    ["status"] = false, ["picId"] = i + 1, ["code"] = i + 1, ["createTime"] = DateTime.Now.ToString("yyyy-MM-dd")
                });
                return null;
            };
            paths["activity/publishPuzzleInfo"] = (uid, req) =>
            {
                Puzzle p = PuzzleOf(uid);
                p.wish = PicIndex(req["picId"]) + 1;
                p.publishTime = Now();
                return PuzzleInfo(uid);
            };
            paths["activity/puzzleGiveInfo"] = (uid, req) => new
            {
                awardGold = (int)PuzzleConfig["giveGold"],
                friendGiveInfos = Friends(uid).Where(f => PuzzleOf(f).wish != null).Select(f => new
                {
                    reqUid = f, reqNickname = Players[f].nickname, face = Players[f].face,
                    pic = PuzzleOf(f).wish.Value, count = PuzzleOf(uid).have[PuzzleOf(f).wish.Value - 1]
                }).ToArray()
            };
            paths["activity/puzzleGive"] = (uid, req) =>
            {
                long friend = (long)req["friendUid"];
                Puzzle theirs = PuzzleOf(friend), mine = PuzzleOf(uid);
                if (!Friends(uid).Contains(friend) || theirs.wish == null || mine.have[theirs.wish.Value - 1] == 0) return new { gold = 0 };
                int i = theirs.wish.Value - 1;
                mine.have[i]--;
                theirs.have[i]++;
                theirs.wish = null;
                return new { gold = (int)PuzzleConfig["giveGold"] };
            };
            paths["activity/award"] = (uid, req) =>
            {
                Puzzle p = PuzzleOf(uid);
                if (p.used.Any(u => u == 0)) throw new Fail("puzzle not complete");
                if (p.completeCount >= (int)PuzzleConfig["completeCountUp"]) throw new Fail("no more awards");
                p.used = new int[p.used.Length];
                p.completeCount++;
                p.awardCount++;
                return PuzzleConfig["award"];
            };
            paths["topGrading/rankList"] = (uid, req) =>
            {
                List<RankEntry> board = TopBoard((int)req["activityId"]).OrderByDescending(e => e.point).ToList();
                int at = board.FindIndex(e => e.uid == uid);
                return new
                {
                    top = board.Take(50).Select((e, i) => RankRow(e, i + 1)).ToArray(),
                    my = at < 0 ? new object[0] : new[] { RankRow(board[at], at + 1) }
                };
            };
            paths["topGrading/uploadPoint"] = (uid, req) =>
            {
                SetPoint(TopBoard((int)req["activityId"]), uid, (int)req["point"]);
                return null;
            };
            paths["match/match"] = (uid, req) =>
            {
                long mv = (long)req["matchValue"];
                long range = mv * (int)req["floatPercent"] / 100;
                return new
                {
                    arrayData = Players.Values.Where(p => (p.uid != uid || (bool)req["isIncludeMyself"]) && Math.Abs(p.matchValue - mv) <= range)
                        .OrderBy(p => Math.Abs(p.matchValue - mv)).Take((int)req["count"])
                        .Select(p => new { p.uid, p.userId, p.code, p.nickname, p.face, matchValue = (int)p.matchValue, tmpItem = 0 }).ToArray()
                };
            };
            paths["ladder/awardInfo"] = (uid, req) =>
            {
                List<string> claimed = Get(State.ladderClaimed, uid);
                List<JObject> reached = Reached(Players[uid].matchValue).ToList();
                JObject best = reached.LastOrDefault();
                return new
                {
                    seasonName = (string)State.season["seasonName"],
                    maxGradingName = best == null ? null : (string)best["gradingName"],
                    maxGradingPoint = best == null ? 0 : (int)best["point"],
                    roleGradingsAwards = reached.Select(g => new
                    {
                        gradingName = (string)g["gradingName"], isGetAward = claimed.Contains((string)g["gradingName"]), awardInfo = g["award"]
                    }).ToArray()
                };
            };
            paths["ladder/awardGet"] = (uid, req) =>
            {
                string name = (string)req["gradingName"];
                if (!Reached(Players[uid].matchValue).Any(g => (string)g["gradingName"] == name)) throw new Fail("grading not reached");
                if (Get(State.ladderClaimed, uid).Contains(name)) throw new Fail("already claimed");
                Get(State.ladderClaimed, uid).Add(name);
                return null;
            };
        }
    }
}
