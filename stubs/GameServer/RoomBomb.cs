// 房间的炸弹: 放炸弹, 十字爆炸 (墙挡住, 箱子炸掉后挡住, 箱子掉道具), 炸死玩家, 吃道具, 推箱子, 复活
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        private static readonly XmlElement bombCfg = Table("BombConfig")[0];
        private static readonly List<XmlElement> propCfg = Table("PropConfig");
        // 炸弹 id -> 放的人, 放时他死过的次数 (死后放的炸弹才还给他), 炸开的格数
        private readonly Dictionary<uint, (RoomPlayer Owner, uint Life, uint Power)> fuses = new Dictionary<uint, (RoomPlayer, uint, uint)>();
        // 客户端的爆炸每 0.05 秒往前走一格 (BombMgr 的 splitTime)
        private const int SplitMs = 50;

        // 服务器程序旁 Xml/<表名>.xml 的每条 <item> (含只给服务器用的属性)
        public static List<XmlElement> Table(string name)
        {
            var xml = new XmlDocument();
            xml.Load(Path.Combine(AppContext.BaseDirectory, "Xml", name + ".xml"));
            return xml.DocumentElement.GetElementsByTagName("item").Cast<XmlElement>().ToList();
        }

        public static int Attr(XmlElement item, string name)
        {
            return int.Parse(item.GetAttribute(name));
        }

        public MsgBomb BombAt(int x, int z)
        {
            return Bombs.Values.FirstOrDefault(b => Map.CellX(b.Realposx) == x && Map.CellZ(b.Realposz) == z);
        }

        private bool InCell(RoomPlayer p, int x, int z)
        {
            return p.Loaded && !p.Dead && Map.CellX(p.X) == x && Map.CellZ(p.Z) == z;
        }

        // 炸弹放在所在格子的中心, 用掉一个; 没有炸弹了就不放
        private void BombAdd(RoomPlayer p, ReqBombAdd m)
        {
            int x = Map.CellX(m.Realposx), z = Map.CellZ(m.Realposz);
            if (!p.Loaded || p.Dead || p.BombNum == 0 || Blocked(x, z))
            {
                return;
            }
            p.BombNum--;
            var b = new MsgBomb { id = NewId(), ownerid = p.Id, templateid = (uint)Attr(bombCfg, "Id"), Realposx = Map.PosX(x), Realposz = Map.PosZ(z) };
            Bombs[b.id] = b;
            fuses[b.id] = (p, p.DeadNum, (uint)(Attr(bombCfg, "Power") + p.PowerNum - 1));
            SendAll(13, new MsgBombAdd { bombs = { b } });
            After(Attr(bombCfg, "ExplodeTime"), () => Explode(b.id));
        }

        // 向四方各炸威力格: 墙挡住, 箱子炸掉并挡住; 炸到的玩家死; 炸弹还给没死过的主人
        private void Explode(uint id)
        {
            MsgBomb b;
            if (!Bombs.Remove(id, out b))
            {
                return;
            }
            var f = fuses[id];
            fuses.Remove(id);
            SendAll(15, new MsgBombExp { Id = id, radius = f.Power });
            int x0 = Map.CellX(b.Realposx), z0 = Map.CellZ(b.Realposz);
            var cells = new List<int[]> { new[] { x0, z0 } };
            foreach (int[] d in new[] { new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, -1 }, new[] { 0, 1 } })
            {
                for (int i = 1; i <= f.Power && !Map.Wall(x0 + d[0] * i, z0 + d[1] * i); i++)
                {
                    cells.Add(new[] { x0 + d[0] * i, z0 + d[1] * i });
                    MsgSceneObj box = BoxAt(x0 + d[0] * i, z0 + d[1] * i);
                    if (box != null)
                    {
                        // 箱子马上不算了; 炸掉的消息等客户端的爆炸走到它 (再多一格的时间) 之后才发, 爆炸才停在箱子上
                        Boxes.Remove(box.id);
                        After(SplitMs * (i + 2), () => KillBox(box));
                        break;
                    }
                }
            }
            if (!f.Owner.Dead && f.Owner.DeadNum == f.Life && f.Owner.BombNum < 10)
            {
                f.Owner.BombNum++;
            }
            foreach (RoomPlayer p in Players.Values.ToList())
            {
                if (cells.Any(c => InCell(p, c[0], c[1])))
                {
                    Kill(p, f.Owner);
                }
            }
        }

        // 箱子炸掉后按 PropConfig 的 DropRate (百分比) 掉一个道具
        private void KillBox(MsgSceneObj box)
        {
            SendAll(16, new MsgKillCellObj { Id = box.id });
            int roll = Random.Shared.Next(100);
            XmlElement prop = propCfg.FirstOrDefault(e => (roll -= Attr(e, "DropRate")) < 0);
            if (prop != null)
            {
                var item = new MsgSceneItem { id = NewId(), templateid = (uint)Attr(prop, "Id"), cellx = box.cellx, cellz = box.cellz };
                Items[item.id] = item;
                SendAll(17, new MsgAddSceneItem { sitems = { item } });
            }
        }

        // 死者的炸弹数与威力回到 1 (客户端也这样); 账号上记下谁炸死了他
        private void Kill(RoomPlayer p, RoomPlayer killer)
        {
            p.Dead = true;
            p.DeadNum++;
            p.BombNum = p.PowerNum = 1;
            if (killer != p)
            {
                killer.KillNum++;
                p.Account.Enemies[killer.Account.Id] = p.Account.Enemies.GetValueOrDefault(killer.Account.Id) + 1;
            }
            SendAll(10, new MsgDeath { Id = p.Id, killid = killer.Id });
            Send(p, 23, new DeathBox { Id = p.Id, killName = killer.Name, LiveTime = (uint)(DateTime.Now - p.Born).TotalSeconds, DeadNum = p.DeadNum, KillNum = p.KillNum });
        }

        // 走到道具的格子上就吃掉: 炸弹 +1 (最多 10) 或威力 +1 (最多 3), 上限与客户端一样
        private void Eat(RoomPlayer p)
        {
            MsgSceneItem item = Items.Values.FirstOrDefault(i => InCell(p, i.cellx, i.cellz));
            if (item == null)
            {
                return;
            }
            Items.Remove(item.id);
            int effect = Attr(propCfg.First(e => Attr(e, "Id") == item.templateid), "EffectType");
            if (effect == 1 && p.BombNum < 10)
            {
                p.BombNum++;
            }
            else if (effect == 2 && p.PowerNum < 3)
            {
                p.PowerNum++;
            }
            SendAll(18, new MsgRemoveSceneItem { DelInfos = { new SItemDelInfo { id = item.id, eater = p.Id } } });
        }

        // 箱子在推的人 Way 方向的下一格 (1 左, 2 右, 3 上即格子 z-1, 4 下), 它再往前一格空着 (无墙, 箱子, 炸弹, 活人) 才移过去
        private void Push(RoomPlayer p, MsgSceneObjPush m)
        {
            MsgSceneObj box;
            int dx = m.Way == 1 ? -1 : m.Way == 2 ? 1 : 0, dz = m.Way == 3 ? -1 : m.Way == 4 ? 1 : 0;
            if (dx + dz == 0 || !Boxes.TryGetValue(m.Id, out box) || !InCell(p, box.cellx - dx, box.cellz - dz))
            {
                return;
            }
            int x = box.cellx + dx, z = box.cellz + dz;
            if (Blocked(x, z) || Players.Values.Any(o => InCell(o, x, z)))
            {
                return;
            }
            box.cellx = x;
            box.cellz = z;
            SendAll(26, new MsgSceneObjPush { Id = box.id, Way = m.Way });
        }

        // 死了的玩家复活: 放到没人的出生点, 告诉所有人
        private void Relife(RoomPlayer p)
        {
            if (!p.Loaded || !p.Dead)
            {
                return;
            }
            int[] born = Map.Spawns.Find(FreeSpawn) ?? Map.Spawns[Random.Shared.Next(Map.Spawns.Count)];
            p.X = Map.PosX(born[0]);
            p.Z = Map.PosZ(born[1]);
            p.Dead = false;
            p.Born = DateTime.Now;
            SendAll(9, new MsgRelife { Id = p.Id, Realposx = p.X, Realposz = p.Z });
        }
    }
}
