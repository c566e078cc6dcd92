// 登录服务器的社交指令: 资料, 战绩, 关注/粉丝/好友, 仇人, 黑名单, 备注, 排行榜, 留言板
using System;
using System.Collections.Generic;
using System.Linq;
using usercmd;

namespace GameServer
{
    public partial class MsgCommands
    {
        private const int NotePage = 5;     // 留言每页条数
        private ulong nextMid = 1;

        private static object NeedMe(HttpRequest q, Func<Account, HttpRequest, object> f)
        {
            return q.Caller == null ? Err(7) : f(q.Caller, q);
        }

        private object DetailInfo(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            var me = q.Caller;
            string remark;
            return new RetDetailInfo
            {
                Id = acc.Id, Account = acc.Name, Password = me == acc ? acc.Password : string.Empty, Icon = acc.Icon,
                Money = acc.Money, Sign = acc.Sign, PlayNum = acc.PlayNum, FirstNum = acc.FirstNum, KillNum = acc.KillNum,
                DeadNum = acc.DeadNum, Scores = acc.Scores, CanModify = me == acc, IsFollow = me != null && me.Follows.Contains(acc.Id),
                FollowNum = (uint)acc.Follows.Count, FansNum = (uint)Fans(acc).Count(), StarNum = (uint)acc.Stars.Count,
                BanListNum = (uint)acc.Bans.Count, IsBanList = me != null && me.Bans.Contains(acc.Id),
                Remark = me != null && me.Remarks.TryGetValue(acc.Id, out remark) ? remark : string.Empty,
            };
        }

        // 最近的比赛在前
        private object MatchList(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            var ret = new RetMatchList();
            ret.Datas.AddRange(acc.Matches.AsEnumerable().Reverse().Take(20));
            return ret;
        }

        // 各关系人数, 以及上次查看列表后新增的人数
        private object RelationStat(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            int follow = acc.Follows.Count, fans = Fans(acc).Count(), black = acc.Enemies.Count, star = acc.Stars.Count, bans = acc.Bans.Count;
            return new RetRelationStat
            {
                FollowNum = (uint)follow, FollowAddNum = Added(acc, "follow", follow), FansNum = (uint)fans, FansAddNum = Added(acc, "fans", fans),
                BlackNum = (uint)black, BlackAddNum = Added(acc, "black", black), StarNum = (uint)star, StarAddNum = Added(acc, "star", star),
                BansNum = (uint)bans, BansAddNum = Added(acc, "bans", bans), FriendNum = (uint)Friends(acc).Count(),
            };
        }

        // 关注我的人, 最近关注的在前
        private IEnumerable<Account> Fans(Account acc)
        {
            return server.Accounts.Values.Where(a => a.Follows.Contains(acc.Id)).OrderByDescending(a => a.FollowTime.GetValueOrDefault(acc.Id));
        }

        private IEnumerable<Account> Friends(Account acc)
        {
            return acc.Follows.Select(server.GetAccount).Where(a => a != null && a.Follows.Contains(acc.Id));
        }

        // 人数减少过时 (被取消关注) 已看人数跟着减少
        private static uint Added(Account acc, string list, int count)
        {
            int seen;
            acc.Seen.TryGetValue(list, out seen);
            acc.Seen[list] = Math.Min(seen, count);
            return (uint)Math.Max(0, count - seen);
        }

        // 自己的操作不算新增
        private static void SeenOwn(Account acc, string list, int delta)
        {
            int seen;
            acc.Seen.TryGetValue(list, out seen);
            acc.Seen[list] = Math.Max(0, seen + delta);
        }

        private static void SeenAll(Account acc, string list, int count)
        {
            acc.Seen[list] = count;
        }

        private object AddStar(Account me, HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            return Err(acc == me ? 6u : acc.Stars.Add(me.Id) ? 0u : 59u);
        }

        // 按 u (id) 或 a (账号名) 关注
        private object Follow(Account me, HttpRequest q)
        {
            var acc = q.S("a").Length > 0 ? server.FindAccount(q.S("a")) : server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            if (acc == me)
            {
                return Err(16);
            }
            if (!me.Follows.Add(acc.Id))
            {
                return Err(68);
            }
            me.FollowTime[acc.Id] = DateTime.Now;
            SeenOwn(me, "follow", 1);
            PushFollowed(me, acc);
            return Err(0);
        }

        private object UnFollow(Account me, HttpRequest q)
        {
            ulong id = q.U("u");
            if (!me.Follows.Remove(id))
            {
                return Err(6);
            }
            me.FollowTime.Remove(id);
            SeenOwn(me, "follow", -1);
            return Err(0);
        }

        // p = "min,max": 列表中的一段
        private static IEnumerable<T> Page<T>(IEnumerable<T> list, HttpRequest q)
        {
            string[] p = q.S("p").Split(',');
            int min, max;
            if (p.Length != 2 || !int.TryParse(p[0], out min) || !int.TryParse(p[1], out max))
            {
                return list;
            }
            return list.Skip(min).Take(Math.Max(0, max - min));
        }

        private RelationUser ToRelationUser(Account a)
        {
            return new RelationUser { Id = a.Id, Account = a.Name, Icon = a.Icon, State = server.State(a), Msg = string.Empty };
        }

        // 关注列表或好友 (互相关注) 列表, 最近关注的在前
        private object FollowList(HttpRequest q, bool friendOnly)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            var list = (friendOnly ? Friends(acc) : acc.Follows.Select(server.GetAccount).Where(a => a != null))
                .OrderByDescending(a => acc.FollowTime.GetValueOrDefault(a.Id));
            var users = Page(list, q).Select(ToRelationUser).ToList();
            SeenAll(acc, "follow", acc.Follows.Count);
            if (friendOnly)
            {
                var ret = new RetFriendList();
                ret.Players.AddRange(users);
                return ret;
            }
            var follows = new RetFollowList();
            follows.Players.AddRange(users);
            return follows;
        }

        // 上次查看后新关注我的人标为新粉丝
        private object FansList(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            var fans = Fans(acc).ToList();
            int added = (int)Added(acc, "fans", fans.Count);
            var ret = new RetFansList();
            ret.players.AddRange(Page(fans.Select((a, i) => new RetFansList.FanUser
            {
                Id = a.Id, Account = a.Name, Icon = a.Icon, State = server.State(a), IsNew = i < added ? 1u : 0u,
            }), q));
            SeenAll(acc, "fans", fans.Count);
            return ret;
        }

        // 杀过我的人 (先杀我的在前)
        private object EnemyList(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            var ret = new RetBlackList();
            foreach (var kv in acc.Enemies)
            {
                var a = server.GetAccount(kv.Key);
                if (a != null)
                {
                    ret.players.Add(new RetBlackList.BlackUser { Id = a.Id, Account = a.Name, Icon = a.Icon, BeKillNum = kv.Value, State = server.State(a) });
                }
            }
            SeenAll(acc, "black", acc.Enemies.Count);
            return ret;
        }

        private object AddBan(Account me, HttpRequest q)
        {
            var acc = server.GetAccount(q.U("toid"));
            if (acc == null)
            {
                return Err(11);
            }
            if (acc == me)
            {
                return Err(6);
            }
            if (me.Bans.Add(acc.Id))
            {
                SeenOwn(me, "bans", 1);
            }
            return Err(0);
        }

        private object DelBan(Account me, HttpRequest q)
        {
            if (!me.Bans.Remove(q.U("toid")))
            {
                return Err(6);
            }
            SeenOwn(me, "bans", -1);
            return Err(0);
        }

        private object BanList(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("toid"));
            if (acc == null)
            {
                return Err(11);
            }
            var ret = new RetBanInfoList();
            ret.Data.AddRange(acc.Bans.Select(server.GetAccount).Where(a => a != null)
                .Select(a => new RetBanInfoList.BanInfoMsg { Id = a.Id, Account = a.Name, Icon = a.Icon }));
            SeenAll(acc, "bans", acc.Bans.Count);
            return ret;
        }

        // 空备注名即删除备注
        private object SetRemark(Account me, HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            string t = q.S("t").Trim();
            if (t.Length == 0)
            {
                me.Remarks.Remove(acc.Id);
            }
            else
            {
                me.Remarks[acc.Id] = t;
            }
            return Err(0);
        }

        // t: 0 今天, 1 本周 (周一起), 2 本月
        private static uint PeriodStart(long t)
        {
            DateTime d = DateTime.Today;
            d = t == 0 ? d : t == 1 ? d.AddDays(-(((int)d.DayOfWeek + 6) % 7)) : new DateTime(d.Year, d.Month, 1);
            return (uint)new DateTimeOffset(d).ToUnixTimeSeconds();
        }

        // 击杀榜: 按这段时间内各局的击杀数排, 总数为累计击杀
        private object KillRank(HttpRequest q)
        {
            uint from = PeriodStart(q.L("t"));
            var ret = new RetEatNumRankList();
            ret.Players.AddRange(server.Accounts.Values
                .Select(a => new RetEatNumRankList.EatUser
                {
                    Id = a.Id, Account = a.Name, Icon = a.Icon, AllEatNum = a.KillNum,
                    IncEatNum = (uint)a.Matches.Where(m => m.Time >= from).Sum(m => m.KillNum),
                })
                .Where(u => u.IncEatNum > 0).OrderByDescending(u => u.IncEatNum).ThenByDescending(u => u.AllEatNum).Take(50));
            return ret;
        }

        // 粉丝榜: 按这段时间内新增的粉丝数排, 总数为现有粉丝数
        private object FansRank(HttpRequest q)
        {
            var from = DateTimeOffset.FromUnixTimeSeconds(PeriodStart(q.L("t"))).LocalDateTime;
            var ret = new RetFansNumRankList();
            ret.Players.AddRange(server.Accounts.Values
                .Select(a =>
                {
                    var fans = Fans(a).ToList();
                    return new RetFansNumRankList.FansUser
                    {
                        Id = a.Id, Account = a.Name, Icon = a.Icon, AllFanNum = (uint)fans.Count,
                        IncFanNum = (uint)fans.Count(f => f.FollowTime.GetValueOrDefault(a.Id) >= from),
                    };
                })
                .Where(u => u.IncFanNum > 0).OrderByDescending(u => u.IncFanNum).ThenByDescending(u => u.AllFanNum).Take(50));
            return ret;
        }

        private RecentMessage ToMessage(Note n, Account me)
        {
            var a = server.GetAccount(n.Uid);
            return new RecentMessage
            {
                Mid = n.Mid.ToString(), Uid = n.Uid, Account = a != null ? a.Name : string.Empty, Icon = a != null ? a.Icon : 0,
                Content = n.Content, Reply = n.Reply, Time = (uint)new DateTimeOffset(n.Time).ToUnixTimeSeconds(),
                StarNum = (uint)n.Stars.Count, IsStar = me != null && n.Stars.Contains(me.Id),
            };
        }

        // 比 mid 早的一页留言 (mid 为空时从最新的开始), 新的在前
        private object OlderNotes(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            ulong mid = q.S("mid").Length == 0 ? ulong.MaxValue : q.U("mid");
            var ret = new RetRecentMessages();
            ret.Msgs.AddRange(acc.Notes.Where(n => n.Mid < mid).Reverse().Take(NotePage).Select(n => ToMessage(n, q.Caller)));
            return ret;
        }

        // 比 mid 新的留言, 新的在前
        private object NewerNotes(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            ulong mid = q.U("mid");
            var ret = new RetNewMessages();
            ret.Msgs.AddRange(acc.Notes.Where(n => n.Mid > mid).Reverse().Select(n => ToMessage(n, q.Caller)));
            return ret;
        }

        // 被留言板主人拉黑的人不能留言
        private object LeaveNote(Account me, HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            if (q.S("t").Trim().Length == 0 || acc.Bans.Contains(me.Id))
            {
                return Err(6);
            }
            acc.Notes.Add(new Note { Mid = nextMid++, Uid = me.Id, Content = q.S("t"), Time = DateTime.Now });
            return Err(0);
        }

        private Account BoardOf(HttpRequest q, out Note note)
        {
            ulong mid = q.U("mid");
            foreach (var a in server.Accounts.Values)
            {
                note = a.Notes.FirstOrDefault(n => n.Mid == mid);
                if (note != null)
                {
                    return a;
                }
            }
            note = null;
            return null;
        }

        // 只有留言板主人能回复, 每条回复一次
        private object ReplyNote(Account me, HttpRequest q)
        {
            Note note;
            if (BoardOf(q, out note) != me || note.Reply.Length > 0 || q.S("t").Trim().Length == 0)
            {
                return Err(6);
            }
            note.Reply = q.S("t");
            return Err(0);
        }

        // 留言板主人或留言者可以删除
        private object DeleteNote(Account me, HttpRequest q)
        {
            Note note;
            var board = BoardOf(q, out note);
            if (board == null || (board != me && note.Uid != me.Id))
            {
                return Err(6);
            }
            board.Notes.Remove(note);
            return Err(0);
        }

        private object StarNote(Account me, HttpRequest q)
        {
            Note note;
            return BoardOf(q, out note) == null ? Err(6) : Err(note.Stars.Add(me.Id) ? 0u : 59u);
        }

        private object UnStarNote(Account me, HttpRequest q)
        {
            Note note;
            return BoardOf(q, out note) == null || !note.Stars.Remove(me.Id) ? Err(6) : Err(0);
        }
    }
}
