// 房间的技能: 放技能 (冷却), 技能带的 buff 开始与结束, 对准炸弹的技能把炸弹抛出去, 飞镖打中人时给他 buff
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        private const int FlyCellMs = 200;      // 抛出的东西每飞一格的毫秒数
        private const uint FlySpeed = 800;      // 客户端每帧 (约 1/30 秒) 飞 Speed / 100 * 0.02 个单位: 约每 0.2 秒一格
        private static readonly List<XmlElement> skillCfg = Table("SkillConfig");
        private static readonly List<XmlElement> buffCfg = Table("BuffConfig");
        public readonly Dictionary<uint, MsgStartBuff> Buffs = new Dictionary<uint, MsgStartBuff>();   // 进行中的 buff, 按 buff id
        private readonly Dictionary<(uint, uint), DateTime> skillReady = new Dictionary<(uint, uint), DateTime>();  // (玩家, 技能) -> 冷却结束

        private static XmlElement Cfg(List<XmlElement> table, uint id)
        {
            return table.FirstOrDefault(e => Attr(e, "Id") == id);
        }

        // 被禁锢 (ClientStatus 3) 时不能放技能
        private bool Detained(RoomPlayer p)
        {
            return Buffs.Values.Any(b => b.PlayerId == p.Id && Attr(Cfg(buffCfg, b.BuffId), "ClientStatus") == 3);
        }

        // 只能放进场时带的技能; 冷却中不放; 对准炸弹的技能没有能抛的炸弹时不放
        private void CastSkill(RoomPlayer p, MsgSkillCastReq m)
        {
            XmlElement cfg = Cfg(skillCfg, m.SkillId);
            DateTime ready;
            if (!p.Loaded || p.Dead || cfg == null || !p.Skills.Contains(m.SkillId) || Detained(p)
                || skillReady.TryGetValue((p.Id, m.SkillId), out ready) && ready > DateTime.Now)
            {
                Server.Log("技能不能放: " + p.Name + " " + m.SkillId);
                return;
            }
            int dx = m.Way == 1 ? -1 : m.Way == 2 ? 1 : 0, dz = m.Way == 3 ? -1 : m.Way == 4 ? 1 : 0;
            MsgBomb bomb = null;
            if (Attr(cfg, "SkillTargetType") == 4 && (dx + dz == 0 || !Bombs.TryGetValue(m.TargetId, out bomb)
                || Math.Abs(Map.CellX(bomb.Realposx) - Map.CellX(p.X)) + Math.Abs(Map.CellZ(bomb.Realposz) - Map.CellZ(p.Z)) > 1
                || Reach(Map.CellX(bomb.Realposx), Map.CellZ(bomb.Realposz), dx, dz, Attr(cfg, "Distance")) == 0))
            {
                return;
            }
            skillReady[(p.Id, m.SkillId)] = DateTime.Now.AddMilliseconds(Attr(cfg, "CD"));
            SendAll(37, new MsgSkill { PlayerId = p.Id, SkillId = m.SkillId, CD = (uint)Attr(cfg, "CD") });
            if (Attr(cfg, "BuffId") > 0)
            {
                StartBuff(p, (uint)Attr(cfg, "BuffId"));
            }
            if (bomb != null)
            {
                ThrowBomb(bomb, dx, dz, Attr(cfg, "Distance"));
            }
            else if (Attr(cfg, "HitBuffId") > 0 && dx + dz != 0)
            {
                Dart(p, dx, dz, Attr(cfg, "Distance"), (uint)Attr(cfg, "HitBuffId"));
            }
        }

        // 从格子(x,z)往 (dx,dz) 最多走 max 格, 停在墙, 箱子, 炸弹前面: 走得动的格数
        private int Reach(int x, int z, int dx, int dz, int max)
        {
            int n = 0;
            while (n < max && !Blocked(x + dx * (n + 1), z + dz * (n + 1)))
            {
                n++;
            }
            return n;
        }

        // 炸弹飞到前方能落下的最远格子 (MsgObjFly), 落地时 MsgObjEndMove; 爆炸按落点算
        private void ThrowBomb(MsgBomb b, int dx, int dz, int max)
        {
            int n = Reach(Map.CellX(b.Realposx), Map.CellZ(b.Realposz), dx, dz, max);
            b.Realposx = Map.PosX(Map.CellX(b.Realposx) + dx * n);
            b.Realposz = Map.PosZ(Map.CellZ(b.Realposz) + dz * n);
            SendAll(41, new MsgObjFly { ObjId = b.id, ObjType = 2, Realposx = b.Realposx, Realposz = b.Realposz, Speed = FlySpeed });
            var end = new MsgObjEndMove { ObjId = b.id, ObjType = 2, Realposx = b.Realposx, Realposz = b.Realposz };
            After(n * FlyCellMs, () => SendAll(40, end));
        }

        // 飞镖 (MsgObjBeginMove) 往前飞到墙或箱子前, 或打中路上第一个活着的玩家, 他得到 buff
        private void Dart(RoomPlayer p, int dx, int dz, int max, uint buffId)
        {
            int x = Map.CellX(p.X), z = Map.CellZ(p.Z), n = 0;
            RoomPlayer hit = null;
            while (hit == null && n < max && !Blocked(x + dx * (n + 1), z + dz * (n + 1)))
            {
                n++;
                hit = Players.Values.FirstOrDefault(o => o != p && InCell(o, x + dx * n, z + dz * n));
            }
            uint id = NewId();
            SendAll(39, new MsgObjBeginMove { ObjId = id, ObjType = 5, Realposx = p.X, Realposz = p.Z, X = dx * 100, Z = -dz * 100, Speed = FlySpeed });
            After(Math.Max(n, 1) * FlyCellMs, () =>
            {
                SendAll(40, new MsgObjEndMove { ObjId = id, ObjType = 5, Realposx = Map.PosX(x + dx * n), Realposz = Map.PosZ(z + dz * n) });
                if (hit != null && InCell(hit, x + dx * n, z + dz * n))
                {
                    StartBuff(hit, buffId);
                }
            });
        }

        // 属性变更 buff 加炸弹数与威力 (上限 10 与 3): 消息带这一项的新数值, buff 不改的一项为 0; 结束时减回 (其间死过就不减)
        private void StartBuff(RoomPlayer p, uint buffId)
        {
            XmlElement cfg = Cfg(buffCfg, buffId);
            uint bomb = p.BombNum, power = p.PowerNum, life = p.DeadNum;
            int addBomb = Attr(cfg, "BombNum"), addPower = Attr(cfg, "PowerNum");
            p.BombNum = Math.Min(10, p.BombNum + (uint)addBomb);
            p.PowerNum = Math.Min(3, p.PowerNum + (uint)addPower);
            uint gotBomb = p.BombNum - bomb, gotPower = p.PowerNum - power;
            var b = new MsgStartBuff { Id = NewId(), PlayerId = p.Id, BuffId = buffId, BombNum = addBomb > 0 ? p.BombNum : 0, PowerNum = addPower > 0 ? p.PowerNum : 0 };
            Buffs[b.Id] = b;
            SendAll(35, b);
            After(Attr(cfg, "Time"), () =>
            {
                Buffs.Remove(b.Id);
                if (p.DeadNum == life)
                {
                    p.BombNum -= Math.Min(p.BombNum, gotBomb);
                    p.PowerNum -= gotPower;
                }
                SendAll(36, new MsgEndBuff { Id = b.Id, PlayerId = p.Id, BombNum = addBomb > 0 ? p.BombNum : 0, PowerNum = addPower > 0 ? p.PowerNum : 0 });
            });
        }
    }
}
