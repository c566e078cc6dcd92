// 一个房间: 玩家, 格子上的箱子/道具/炸弹, 定时事件, 攒到下一次 Tick 一起发的帧消息; 调用时已持有 Server.Lock
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf.Meta;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        public readonly Server Server;
        public readonly RoomMap Map;
        public bool Open = true;            // 个人登录进开放的房间
        public readonly Dictionary<uint, RoomPlayer> Players = new Dictionary<uint, RoomPlayer>();
        public readonly Dictionary<uint, MsgSceneObj> Boxes = new Dictionary<uint, MsgSceneObj>();
        public readonly Dictionary<uint, MsgSceneItem> Items = new Dictionary<uint, MsgSceneItem>();
        public readonly Dictionary<uint, MsgBomb> Bombs = new Dictionary<uint, MsgBomb>();
        private uint nextId = 1;
        private readonly List<KeyValuePair<RoomPlayer, FrameMsg>> frame = new List<KeyValuePair<RoomPlayer, FrameMsg>>();
        private readonly List<KeyValuePair<DateTime, Action>> timers = new List<KeyValuePair<DateTime, Action>>();

        public Room(Server server, RoomMap map)
        {
            Server = server;
            Map = map;
            foreach (int[] b in map.Boxes)
            {
                uint id = NewId();
                Boxes[id] = new MsgSceneObj { id = id, templateid = (uint)map.BoxNpc, cellx = b[0], cellz = b[1] };
            }
            foreach (int[] p in map.Props)
            {
                uint id = NewId();
                Items[id] = new MsgSceneItem { id = id, templateid = (uint)p[0], cellx = p[1], cellz = p[2] };
            }
            After(1000, Top);
        }

        // 玩家, 箱子, 道具, 炸弹共用一套 id
        public uint NewId()
        {
            return nextId++;
        }

        public void OnMsg(RoomPlayer p, int id, byte[] body)
        {
            if (p.Watched != null)
            {
                WatcherMsg(p, id);
                return;
            }
            switch (id)
            {
                case 6: Move(p, TcpConn.Parse<MsgMove>(body)); Eat(p); break;
                case 9: Relife(p); break;
                case 12: Send(p, 12, new ClientHeartBeat()); break;
                case 13: BombAdd(p, TcpConn.Parse<ReqBombAdd>(body)); break;
                case 26: Push(p, TcpConn.Parse<MsgSceneObjPush>(body)); break;
                case 32: LoadScene(p, TcpConn.Parse<MsgLoadScene>(body)); break;
                case 34: CastSkill(p, TcpConn.Parse<MsgSkillCastReq>(body)); break;
                case 47: ToSpeak(p); break;
                default: Server.Log("房间消息未处理: " + id); break;
            }
        }

        public void Send(RoomPlayer p, int id, object msg)
        {
            p.Conn.Send(id, msg);
            ToWatchers(p, id, msg);
        }

        // 发给场景已载入的玩家
        public void SendAll(int id, object msg, RoomPlayer except = null)
        {
            foreach (RoomPlayer p in Receivers)
            {
                if (p.Loaded && p != except)
                {
                    Send(p, id, msg);
                }
            }
        }

        // 攒进下一次 Tick 发出的 FrameMsgSync
        public void Frame(int cmd, object msg, RoomPlayer except = null)
        {
            var ms = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(ms, msg);
            frame.Add(new KeyValuePair<RoomPlayer, FrameMsg>(except, new FrameMsg { cmd = (uint)cmd, Data = ms.ToArray() }));
        }

        public void After(int ms, Action action)
        {
            timers.Add(new KeyValuePair<DateTime, Action>(DateTime.Now.AddMilliseconds(ms), action));
        }

        public void Tick()
        {
            DateTime now = DateTime.Now;
            for (int i = 0; i < timers.Count; i++)
            {
                if (timers[i].Key <= now)
                {
                    Action a = timers[i].Value;
                    timers.RemoveAt(i--);
                    a();
                }
            }
            if (frame.Count == 0)
            {
                return;
            }
            foreach (RoomPlayer p in Receivers)
            {
                var sync = new FrameMsgSync();
                foreach (var f in frame)
                {
                    if (f.Key != p)
                    {
                        sync.List.Add(f.Value);
                    }
                }
                if (p.Loaded && sync.List.Count > 0)
                {
                    Send(p, 20, sync);
                }
            }
            frame.Clear();
        }

        // 同一账号再进来时顶掉旧的; 出生在没人的出生点
        public void Enter(RoomPlayer p)
        {
            foreach (RoomPlayer old in new List<RoomPlayer>(Players.Values))
            {
                if (old.Account == p.Account)
                {
                    Leave(old);
                    old.Conn.Close();
                }
            }
            p.Room = this;
            p.Id = NewId();
            int[] born = Map.Spawns.Find(FreeSpawn) ?? Map.Spawns[Random.Shared.Next(Map.Spawns.Count)];
            p.X = Map.PosX(born[0]);
            p.Z = Map.PosZ(born[1]);
            Players[p.Id] = p;
        }

        private bool FreeSpawn(int[] s)
        {
            foreach (RoomPlayer p in Players.Values)
            {
                if (Map.CellX(p.X) == s[0] && Map.CellZ(p.Z) == s[1])
                {
                    return false;
                }
            }
            return true;
        }

        public void Leave(RoomPlayer p)
        {
            Watchers.Remove(p);
            if (Players.Remove(p.Id) && p.Loaded)
            {
                SendAll(4, new MsgRemovePlayer { id = p.Id });
            }
        }

        private void LoadScene(RoomPlayer p, MsgLoadScene msg)
        {
            if (p.Loaded)
            {
                return;
            }
            p.Skills = msg.skills;
            p.Loaded = true;
            var res = new MsgSceneResult { Self = p.ToMsg() };
            foreach (RoomPlayer o in Players.Values)
            {
                if (o.Loaded && o != p)
                {
                    res.Others.Add(o.ToMsg());
                }
            }
            res.Objs.AddRange(Boxes.Values);
            res.Sitems.AddRange(Items.Values);
            res.Bombs.AddRange(Bombs.Values);
            Send(p, 33, res);
            SendAll(3, new MsgAddPlayer { player = p.ToMsg() }, p);
            VoiceInfo(p);
        }

        public MsgSceneObj BoxAt(int x, int z)
        {
            foreach (MsgSceneObj b in Boxes.Values)
            {
                if (b.cellx == x && b.cellz == z)
                {
                    return b;
                }
            }
            return null;
        }

        // 玩家走不进的格子 (墙, 箱子, 炸弹)
        public bool Blocked(int x, int z)
        {
            return Map.Wall(x, z) || BoxAt(x, z) != null || BombAt(x, z) != null;
        }

        // 客户端自己走, 约每 0.1 秒报一次位置 (方向为 0 是停下); 走不到的位置拉回上次的位置
        private void Move(RoomPlayer p, MsgMove m)
        {
            if (!p.Loaded || p.Dead)
            {
                return;
            }
            if (!CanWalk(p.X, p.Z, m.Realposx, m.Realposz))
            {
                Send(p, 44, new MsgForceSetPlayerPosition { Id = p.Id, posx = p.X, posz = p.Z, X = m.X, Z = m.Z });
                return;
            }
            p.X = m.Realposx;
            p.Z = m.Realposz;
            if (m.X != 0 || m.Z != 0)
            {
                p.DirX = m.X;
                p.DirZ = m.Z;
                Frame(7, new MsgPlayerMove { Id = p.Id, nextposx = p.X, nextposz = p.Z }, p);
            }
            else
            {
                Frame(8, new MsgPlayerStop { Id = p.Id, nextposx = p.X, nextposz = p.Z, X = p.DirX, Z = p.DirZ }, p);
            }
        }

        // 沿途每 0.2 格查一次; 起点所在的格子不挡自己
        public bool CanWalk(int x0, int z0, int x1, int z1)
        {
            int sx = Map.CellX(x0), sz = Map.CellZ(z0);
            int steps = Math.Max(Math.Abs(x1 - x0), Math.Abs(z1 - z0)) / 20 + 1;
            for (int i = 1; i <= steps; i++)
            {
                int cx = Map.CellX(x0 + (x1 - x0) * i / steps), cz = Map.CellZ(z0 + (z1 - z0) * i / steps);
                if ((cx != sx || cz != sz) && Blocked(cx, cz))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
