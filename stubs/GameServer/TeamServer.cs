// 组队服务器的替身: 凭 HTTP 命令 39 发的 key 登录
using System;
using System.Collections.Generic;
using System.Linq;
using usercmd;

namespace GameServer
{
    public class TeamServer
    {
        private readonly Server server;

        public TeamServer(Server server)
        {
            this.server = server;
        }

        public void OnMsg(TcpConn conn, int id, byte[] body)
        {
            lock (server.Lock)
            {
                if (id == 1)
                {
                    Login(conn, TcpConn.Parse<ReqTeamLogin>(body));
                }
                else if (conn.Account == null)
                {
                    conn.Close();
                }
                else
                {
                    TeamMsg(conn.Account, id, body);
                }
            }
        }

        public void OnClose(TcpConn conn)
        {
            lock (server.Lock)
            {
                TcpConn cur;
                if (conn.Account != null && server.TeamOnline.TryGetValue(conn.Account.Id, out cur) && cur == conn)
                {
                    server.TeamOnline.Remove(conn.Account.Id);
                    invites.Remove(conn.Account.Id);
                    Leave(conn.Account);
                }
            }
        }

        private void Login(TcpConn conn, ReqTeamLogin msg)
        {
            Account acc;
            if (msg.Key == null || !server.TeamKeys.Remove(msg.Key, out acc))
            {
                server.Log("组队登录 key 无效");
                conn.Close();
                return;
            }
            acc.Nick = msg.Name ?? string.Empty;
            conn.Account = acc;
            server.TeamOnline[acc.Id] = conn;
            conn.Send(1, new RetTeamLogin { RemTime = (uint)Math.Max(0, Math.Ceiling((acc.TeamRoomEnd - DateTime.Now).TotalSeconds)) });
            server.Log("组队登录: " + acc.Name + " " + acc.Nick);
            SendNotice(conn);
        }

        // ---- 组队: 队伍, 好友, 邀请, 开始游戏 ----
        public readonly List<List<Account>> Teams = new List<List<Account>>();          // 每个队伍的成员, 队长在前
        private readonly Dictionary<ulong, ulong> invites = new Dictionary<ulong, ulong>();  // 未回应的邀请: 被邀请人 -> 队长

        private void TeamMsg(Account acc, int id, byte[] body)
        {
            switch (id)
            {
                case 2: FriendList(acc); break;
                case 3: Invite(acc, TcpConn.Parse<ReqTeamInvite>(body)); break;
                case 4: DoInvite(acc, TcpConn.Parse<ReqDoInvite>(body)); break;
                case 5: Send(acc, 5, Members(TeamOf(acc))); break;
                case 6: StartGame(acc); break;
                case 7: ChangeName(acc, TcpConn.Parse<ReqChangeName>(body).Name); break;
                case 8: Dissolve(acc); break;
                case 10: break;
                case 14: Create(acc); break;
                default: server.Log("组队消息未处理: " + id); break;
            }
        }

        private void Send(Account acc, int id, object msg)
        {
            TcpConn conn;
            if (server.TeamOnline.TryGetValue(acc.Id, out conn))
            {
                conn.Send(id, msg);
            }
        }

        private List<Account> TeamOf(Account acc)
        {
            return Teams.Find(t => t.Contains(acc));
        }

        private static RetTeamInviteList Members(List<Account> t)
        {
            var ret = new RetTeamInviteList();
            foreach (Account a in t ?? new List<Account>())
            {
                ret.Members.Add(new RetTeamInviteList.MemberData { Id = a.Id, Account = a.Name, Name = a.Nick, Icon = a.Icon, IsLeader = a == t[0] });
            }
            return ret;
        }

        // 成员有变: 新的成员列表发给每个成员
        private void SendMembers(List<Account> t)
        {
            RetTeamInviteList m = Members(t);
            foreach (Account a in t)
            {
                Send(a, 5, m);
            }
        }

        // 已是队长就还是这个队伍, 否则离开原队伍另建一个
        private void Create(Account acc)
        {
            List<Account> t = TeamOf(acc);
            if (t == null || t[0] != acc)
            {
                Leave(acc);
                Teams.Add(new List<Account> { acc });
            }
            Send(acc, 14, new RetCreateTeam());
        }

        // 离开队伍: 有队员的队长离开即解散, 只剩自己的队伍直接去掉
        private void Leave(Account acc)
        {
            List<Account> t = TeamOf(acc);
            if (t != null && t[0] == acc && t.Count > 1)
            {
                Dissolve(acc);
            }
            else if (t != null)
            {
                t.Remove(acc);
                if (t.Count == 0)
                {
                    Teams.Remove(t);
                }
                SendMembers(t);
            }
        }

        // 只有队长能解散, 通知所有成员
        private void Dissolve(Account acc)
        {
            List<Account> t = TeamOf(acc);
            if (t != null && t[0] == acc)
            {
                Teams.Remove(t);
                foreach (Account a in t)
                {
                    Send(a, 8, new RetDissolveTeam());
                }
            }
        }

        private void ChangeName(Account acc, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                Send(acc, 7, new RetChangeName { RetCode = 1 });
                return;
            }
            acc.Nick = name;
            Send(acc, 7, new RetChangeName());
            List<Account> t = TeamOf(acc);
            if (t != null)
            {
                SendMembers(t);
            }
        }

        // 在线好友: 互相关注且登录着组队服务器的人
        private void FriendList(Account acc)
        {
            var ret = new RetOnlineFriendList();
            foreach (ulong id in acc.Follows)
            {
                Account f = server.GetAccount(id);
                if (f != null && f.Follows.Contains(acc.Id) && server.TeamOnline.ContainsKey(id))
                {
                    ret.Players.Add(new RetOnlineFriendList.FriendData { Id = id, Account = f.Name, State = State(f) });
                }
            }
            Send(acc, 2, ret);
        }

        // PlayerGameState: 3 已被邀请, 再按 Server.State (2 游戏中, 4 观战), 5 队伍中, 1 在线
        private uint State(Account f)
        {
            if (invites.ContainsKey(f.Id))
            {
                return 3;
            }
            uint state = server.State(f);
            return state == 1 && TeamOf(f) != null ? 5u : state;
        }

        // 队员也可邀请, 邀请都以队长的名义发出
        private void Invite(Account acc, ReqTeamInvite msg)
        {
            List<Account> t = TeamOf(acc);
            if (t == null)
            {
                return;
            }
            foreach (ulong id in msg.Ids)
            {
                Account f = server.GetAccount(id);
                if (f != null && !t.Contains(f) && server.TeamOnline.ContainsKey(id))
                {
                    invites[id] = t[0].Id;
                    Send(f, 3, new RetTeamInvite { LeaderId = t[0].Id, InvType = msg.InvType, InvName = acc.Name });
                }
            }
        }

        // Op 1 接受邀请 (离开原队伍, 加入), 2 拒绝邀请或离开队伍
        private void DoInvite(Account acc, ReqDoInvite msg)
        {
            ulong leader;
            bool invited = invites.TryGetValue(acc.Id, out leader) && leader == msg.LeaderId;
            if (invited)
            {
                invites.Remove(acc.Id);
            }
            List<Account> t = Teams.Find(x => x[0].Id == msg.LeaderId);
            uint code = 0;
            if (msg.Op == 1)
            {
                code = t == null || !invited ? 33u : t.Count >= 5 ? 28u : 0u;
                if (code == 0)
                {
                    Leave(acc);
                    t.Add(acc);
                    SendMembers(t);
                }
            }
            else if (!invited && t != null && t.Contains(acc))
            {
                Leave(acc);
            }
            Send(acc, 4, new RetDoInvite { RetCode = code });
        }

        // 队长开始: 队伍进一个新的组队房间, 每个成员收到房间地址与进房 key
        private void StartGame(Account acc)
        {
            List<Account> t = TeamOf(acc);
            if (t == null || t[0] != acc)
            {
                return;
            }
            Room room = Room.StartTeam(server);
            foreach (Account a in t)
            {
                string key = Server.NewKey();
                server.RoomKeys[key] = new RoomTicket { Account = a, Name = a.Nick, Model = 4, Room = room, Team = 1 };
                a.TeamRoomEnd = room.TeamEnd;
                Send(a, 6, new RetStartGame { Address = server.RoomServer.Address(), Key = key });
            }
        }

        // ---- 滚动公告: 启动后 ScrollNotice 秒内登录的人收到公告与剩余秒数 ----
        private readonly DateTime started = DateTime.Now;

        private void SendNotice(TcpConn conn)
        {
            double left = (started.AddSeconds(server.Options.ScrollNotice) - DateTime.Now).TotalSeconds;
            if (left > 0)
            {
                conn.Send(12, new RetSendNotice { LastTm = (uint)Math.Ceiling(left) });
            }
        }
    }
}
