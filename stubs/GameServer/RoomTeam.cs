// 组队模式的房间: 一个队伍开始游戏时新开, 不对外开放; 每秒发队伍排行
using System;
using System.Linq;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        public const int TeamRoomTime = 300;   // 组队房间一局的秒数
        public DateTime TeamEnd;

        public static Room StartTeam(Server server)
        {
            var r = new Room(server, RoomMap.Load(1)) { Open = false, TeamEnd = DateTime.Now.AddSeconds(TeamRoomTime) };
            server.RoomServer.Rooms.Add(r);
            r.After(1000, r.TeamTop);
            return r;
        }

        // 队伍排行 (45): 剩余秒数, 每个队伍的人数与击杀数, 击杀多的在前
        private void TeamTop()
        {
            var ret = new RetTeamRankList { EndTime = (uint)Math.Max(0, Math.Ceiling((TeamEnd - DateTime.Now).TotalSeconds)) };
            foreach (var g in Players.Values.Where(p => p.Team > 0).GroupBy(p => p.Team).OrderByDescending(g => g.Sum(p => p.KillNum)))
            {
                ret.Teams.Add(new RetTeamRankList.TeamRank { Tname = g.Key, Num = (uint)g.Count(), KillNum = (uint)g.Sum(p => p.KillNum) });
            }
            SendAll(45, ret);
            if (ret.EndTime > 0)
            {
                After(1000, TeamTop);
            }
        }
    }
}
