// 房间的一局: 每秒的排行与剩余时间, 到时结束 (成绩, 比赛记录, 账号累计), 观战者
using System;
using System.Collections.Generic;
using System.Linq;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        public const uint KillMoney = 10;       // 每炸死一人本局得的金币
        private readonly DateTime opened = DateTime.Now;
        public readonly List<RoomPlayer> Watchers = new List<RoomPlayer>();

        // 组队房间到组队的结束时间, 其他房间开房后过 RoomTime 秒
        public DateTime EndAt
        {
            get { return TeamEnd != default(DateTime) ? TeamEnd : opened.AddSeconds(Server.Options.RoomTime); }
        }

        // 玩家与观战者 (收房间消息的人)
        private IEnumerable<RoomPlayer> Receivers
        {
            get { return Players.Values.Concat(Watchers); }
        }

        // 击杀多的在前, 同样时死得少的在前, 再按进房先后
        private List<RoomPlayer> Ranked()
        {
            return Players.Values.Where(p => p.Loaded).OrderByDescending(p => p.KillNum).ThenBy(p => p.DeadNum).ThenBy(p => p.Id).ToList();
        }

        // 每秒: 前十名, 自己 (观战者为所看的人) 的名次与击杀, 观战人数, 剩余秒数; 组队房间的排行由 TeamTop 发
        private void Top()
        {
            List<RoomPlayer> ranked = Ranked();
            uint left = (uint)Math.Max(0, Math.Ceiling((EndAt - DateTime.Now).TotalSeconds));
            foreach (RoomPlayer r in Receivers.Where(r => r.Loaded && TeamEnd == default(DateTime)))
            {
                RoomPlayer p = r.Watched ?? r;
                var top = new MsgTop { WatchRoomNum = (uint)Watchers.Count, WatchMeNum = (uint)Watchers.Count(w => w.Watched == p), Rank = (uint)ranked.IndexOf(p) + 1, KillNum = p.KillNum, EndTime = left };
                top.players.AddRange(ranked.Take(10).Select(x => x.ToMsg()));
                Send(r, 2, top);
            }
            if (left > 0)
            {
                After(1000, Top);
            }
            else
            {
                End(ranked);
            }
        }

        // 结束: 房间不再接人, 每人的成绩发给所有人 (账号没有所在地, Location 为 0), 记进账号 (比赛记录, 场数, 冠军数, 击杀, 死亡, 金币)
        private void End(List<RoomPlayer> ranked)
        {
            Open = false;
            Server.RoomServer.Rooms.Remove(this);
            var end = new MsgEndRoom();
            uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            for (int i = 0; i < ranked.Count; i++)
            {
                RoomPlayer p = ranked[i];
                Account a = p.Account;
                uint rank = (uint)i + 1, money = p.KillNum * KillMoney;
                end.players.Add(new EndPlayer { Uid = a.Id, Name = p.Name, Rank = rank, KillNum = p.KillNum, DeadNum = p.DeadNum, Money = money });
                a.Matches.Add(new RetMatchList.MatchData { Rank = rank, KillNum = p.KillNum, DeadNum = p.DeadNum, Money = money, Time = now });
                a.PlayNum++;
                a.FirstNum += rank == 1 ? 1u : 0u;
                a.KillNum += p.KillNum;
                a.DeadNum += p.DeadNum;
                a.Money += money;
            }
            SendAll(11, end);
        }

        // 账号 id 为 uid 的人在玩的房间
        public static Room Of(Server server, ulong uid)
        {
            return server.RoomServer.Rooms.Find(r => r.Players.Values.Any(p => p.Account.Id == uid));
        }

        // 观战: 不是房间里的玩家, 收所有人收的消息; 所看的人已经走了就断开
        public void Watch(RoomPlayer w, ulong uid)
        {
            w.Room = this;
            w.Watched = Players.Values.FirstOrDefault(p => p.Account.Id == uid);
            if (w.Watched == null)
            {
                w.Conn.Close();
                return;
            }
            Watchers.Add(w);
        }

        // 观战者只有心跳和载入场景: 主角是所看的人; 他已离开时随后就是 MsgRemovePlayer (客户端退出观战)
        private void WatcherMsg(RoomPlayer w, int id)
        {
            if (id == 12)
            {
                Send(w, 12, new ClientHeartBeat());
            }
            else if (id == 32 && !w.Loaded)
            {
                w.Loaded = true;
                var res = new MsgSceneResult { Self = w.Watched.ToMsg() };
                res.Others.AddRange(Players.Values.Where(o => o.Loaded && o != w.Watched).Select(o => o.ToMsg()));
                res.Objs.AddRange(Boxes.Values);
                res.Sitems.AddRange(Items.Values);
                res.Bombs.AddRange(Bombs.Values);
                Send(w, 33, res);
                if (!Players.ContainsValue(w.Watched))
                {
                    Send(w, 4, new MsgRemovePlayer { id = w.Watched.Id });
                }
            }
        }

        // 只发给一个玩家的死亡信息也发给看他的人
        private void ToWatchers(RoomPlayer p, int id, object msg)
        {
            if (id == 23)
            {
                Watchers.FindAll(w => w.Watched == p).ForEach(w => w.Conn.Send(id, msg));
            }
        }
    }
}
