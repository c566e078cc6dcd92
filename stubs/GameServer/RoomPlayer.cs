// 房间里的一个玩家: 连接, 位置与朝向 (百分之一单位), 炸弹数与威力
using System;
using System.Collections.Generic;
using System.Linq;
using usercmd;

namespace GameServer
{
    public class RoomPlayer
    {
        public Room Room;
        public TcpConn Conn;
        public Account Account;
        public string Name;
        public uint Id, Conv, Carrer, Team, KillNum, DeadNum;
        public uint BombNum = 1, PowerNum = 1;
        public int X, Z, DirX, DirZ;
        public bool Loaded, Dead;          // Loaded: 场景已载入, 别人看得见他, 收房间消息
        public DateTime Born = DateTime.Now;   // 这条命开始的时间 (死亡信息里的存活时间)
        public List<uint> Skills = new List<uint>();
        public RoomPlayer Watched;          // 观战者在看的玩家, 玩家为空

        public MsgPlayer ToMsg()
        {
            var m = new MsgPlayer
            {
                Id = Id, Uid = Account.Id, name = Name, tname = Team, Carrer = Carrer, KillNum = KillNum,
                Realposx = X, Realposz = Z, BDead = Dead, BombNum = BombNum, PowerNum = PowerNum,
                IsSpeaked = Room.Speaked.Contains(Account.Id),
            };
            m.Buffs.AddRange(Room.Buffs.Values.Where(b => b.PlayerId == Id));
            return m;
        }
    }
}
