// 组队服务器的替身: 凭 HTTP 命令 39 发的 key 登录
using System;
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

        // ---- 滚动公告 (issue 14): 启动后 ScrollNotice 秒内登录的人收到公告与剩余秒数 ----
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
