// Stand-in for the game server: friends, enemies, friend ranks and mail, computed from the state
// and the requests (shared/server-spec.md §4–§6). Not the real server's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Mail
    {
        public int mid;
        public string title, content, sendNickname, createtime;
        public long sendUid;
        public int status, drawId;
        public JObject drawInfo;
        public bool isGet;
    }

    public partial class Server
    {
        const int EnergyPerGive = 1;

        static string Today() { return DateTime.Now.ToString("yyyy-MM-dd"); }

        static string Stamp() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

        List<long> Friends(long uid) { return Get(State.friends, uid); }

        int GiveStatus(long from, long to)
        {
            string day;
            return Get(State.energyGiven, from).TryGetValue(to, out day) && day == Today() ? 2 : 1;
        }

        Player ByCode(string code)
        {
            Player p = Players.Values.FirstOrDefault(x => x.code == code);
            if (p == null) throw new Fail("no player with code " + code);
            return p;
        }

        /// <summary>0 when the request is made (or was already there), 1 when already friends, 2 for the caller's own code.</summary>
        int Apply(long uid, Player target)
        {
            if (target.uid == uid) return 2;
            if (Friends(uid).Contains(target.uid)) return 1;
            List<JObject> applies = Get(State.applies, target.uid);
            if (!applies.Any(a => (long)a["fromUid"] == uid))
                applies.Add(new JObject { ["fromUid"] = uid, ["date"] = Stamp() });
            return 0;
        }

        object Recommendations(long uid, bool refresh)
        {
            List<long> current;
            if (refresh || !State.recommend.TryGetValue(uid, out current))
            {
                List<long> old = State.recommend.ContainsKey(uid) ? State.recommend[uid] : new List<long>();
                List<long> candidates = Players.Keys.Where(k => k != uid && !Friends(uid).Contains(k)).OrderBy(k => old.Contains(k)).ThenBy(k => Guid.NewGuid()).ToList();
                State.recommend[uid] = current = candidates.Take(3).ToList();
            }
            return new
            {
                arrayData = current.Select(k => Players[k]).Select(p => new
                {
                    p.uid, p.nickname, p.face, p.code,
                    isSendCode = Get(State.applies, p.uid).Any(a => (long)a["fromUid"] == uid)
                }).ToArray()
            };
        }

        int GiveEnergy(long uid, IEnumerable<long> to)
        {
            int given = 0;
            foreach (long friend in to)
                if (GiveStatus(uid, friend) == 1)
                {
                    Get(State.energyGiven, uid)[friend] = Today();
                    given++;
                }
            return given;
        }

        /// <summary>Makes what a new player finds: a seeded player's friend request and the welcome mail.</summary>
        void Welcome(Player p)
        {
            JObject welcome = State.welcome;
            Apply((long)welcome["applyFrom"], p);
            Mail mail = welcome["mail"].ToObject<Mail>();
            mail.mid = State.nextMid++;
            mail.createtime = Stamp();
            Get(State.mails, p.uid).Insert(0, mail);
        }

        Mail MailOf(long uid, JToken mid)
        {
            Mail mail = Get(State.mails, uid).FirstOrDefault(m => m.mid == (int)mid);
            if (mail == null) throw new Fail("no such mail");
            return mail;
        }

        void RegisterSocial()
        {
            paths["friend/list"] = (uid, req) => new
            {
                arrayData = Friends(uid).Select(f => Players[f]).Select(p => new { p.uid, giveStatus = GiveStatus(uid, p.uid), p.nickname, p.face, p.code }).ToArray()
            };
            paths["friend/applyList"] = (uid, req) => new
            {
                arrayData = Get(State.applies, uid).Select(a => new { a = a, p = Players[(long)a["fromUid"]] })
                    .Select(x => new { friendUid = x.p.uid, x.p.nickname, x.p.face, x.p.code, date = (string)x.a["date"] }).ToArray()
            };
            paths["friend/agreedApply"] = (uid, req) =>
            {
                long from = (long)req["friendUid"];
                JObject apply = Get(State.applies, uid).FirstOrDefault(a => (long)a["fromUid"] == from);
                if (apply == null) throw new Fail("no such request");
                Get(State.applies, uid).Remove(apply);
                if ((bool)req["isAgreed"] && !Friends(uid).Contains(from))
                {
                    Friends(uid).Add(from);
                    Friends(from).Add(uid);
                }
                return null;
            };
            paths["friend/apply"] = (uid, req) =>
            {
                int result = Apply(uid, ByCode((string)req["code"]));
                if (result != 0) throw new Fail(result == 1 ? "already friends" : "that is your own code");
                return null;
            };
            paths["friend/recommendList"] = (uid, req) => Recommendations(uid, false);
            paths["friend/recommendRefresh"] = (uid, req) => Recommendations(uid, true);
            paths["friend/recommendApplyBatch"] = (uid, req) => new
            {
                arrayData = req["codes"].Select(c => (string)c).Select(code =>
                {
                    Player target = Players.Values.FirstOrDefault(x => x.code == code);
                    return new { result = target == null ? 2 : Apply(uid, target), code };
                }).ToArray()
            };
            paths["friend/giveEnergy"] = (uid, req) =>
            {
                long friend = (long)req["friendUid"];
                if (!Friends(uid).Contains(friend)) throw new Fail("not a friend");
                int given = GiveEnergy(uid, new[] { friend });
                return new { energyCount = given * EnergyPerGive, giveStatus = new[] { GiveStatus(uid, friend) } };
            };
            paths["friend/giveEnergyBatch"] = (uid, req) =>
            {
                int given = GiveEnergy(uid, Friends(uid));
                return new { energyCount = given * EnergyPerGive, giveStatus = Friends(uid).Select(f => GiveStatus(uid, f)).ToArray() };
            };
            paths["friend/rank"] = (uid, req) =>
            {
                List<RankEntry> board = Get(State.ranks, (int)req["rankType"]);
                return new
                {
                    arrayData = new[] { uid }.Concat(Friends(uid))
                        .Select(k => board.FirstOrDefault(e => e.uid == k) ?? new RankEntry { uid = k })
                        .OrderByDescending(e => e.point).Select((e, i) => RankRow(e, i + 1)).ToArray()
                };
            };
            paths["enemy/enemyList"] = (uid, req) => new
            {
                arrayData = Get(State.enemies, uid).Select(e => new { p = Players[e.Key], count = e.Value })
                    .Select(x => new { x.p.uid, x.p.nickname, x.p.face, x.p.code, x.count }).ToArray()
            };
            paths["enemy/addEnemy"] = (uid, req) =>
            {
                long enemy = (long)req["enemyUid"];
                if (enemy == uid || !Players.ContainsKey(enemy)) throw new Fail("no such player");
                Dictionary<long, int> enemies = Get(State.enemies, uid);
                int count;
                enemies.TryGetValue(enemy, out count);
                enemies[enemy] = count + 1;
                return null;
            };
            paths["mail/list"] = (uid, req) => new { arrayData = Get(State.mails, uid).ToArray() };
            paths["mail/read"] = (uid, req) =>
            {
                MailOf(uid, req["mid"]).status = 1;
                return null;
            };
            paths["mail/getAttachment"] = (uid, req) =>
            {
                Mail mail = MailOf(uid, req["mid"]);
                if (mail.drawInfo == null || mail.isGet) throw new Fail("nothing to get");
                mail.isGet = true;
                mail.status = 1;
                return mail.drawInfo;
            };
            paths["mail/del"] = (uid, req) =>
            {
                HashSet<int> mids = new HashSet<int>(req["mids"].Select(m => (int)m));
                Get(State.mails, uid).RemoveAll(m => mids.Contains(m.mid));
                return null;
            };
        }
    }
}
