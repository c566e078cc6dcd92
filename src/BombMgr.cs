/*
 * Keeps the client's bombs and explosion effects. Server messages create bombs through CreateBomb
 * and end them through OnMsgBombExp, which spawns an Explode at the bomb's position;
 * NpcMgr.KillNpc adds NpcExplode effects through CreateNpcExplode. Update ticks loaded units and
 * disposes dead ones, and Clear disposes everything. The hero's bomb count in BattleDataModel goes
 * down when a hero-owned bomb appears and back up when it explodes. OnCheckSelectBombAndPush picks
 * the nearest bomb in reach for a push skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using usercmd;

public class BombMgr : Singleton<BombMgr>
{
    #region 字段
    /// <summary>
    /// Live bombs keyed by Uid; CollisionCheckMgr reads this dictionary directly to add each bomb's
    /// collide box and to run bomb collision checks.
    /// </summary>
    public Dictionary<ulong, Bomb> _DicBombs;
    /// <summary>
    /// Explosion effects of both kinds, ticked and disposed here the same way as bombs.
    /// </summary>
    private List<UnitBase> _ListExplodes;

    public UInt64 m_uOnSelectID;

    #endregion

    #region Cons Func

    public BombMgr()
    {
        _DicBombs = new Dictionary<ulong, Bomb>();
        _ListExplodes = new List<UnitBase>();
    }

    #endregion

    #region 创建炸弹

    /// <summary>
    /// A null or empty list is ignored; each message goes through the single-message overload, so
    /// duplicates are filtered one by one.
    /// </summary>
    public void CreateBomb(List<usercmd.MsgBomb> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        foreach (usercmd.MsgBomb msgBomb in list)
        {
            CreateBomb(msgBomb);
        }
    }

    public void CreateBomb(usercmd.MsgBomb msg)
    {
        if (msg == null)
        {
            return;
        }
        // A message whose id is already a key is dropped, so a repeated server push does not
        // create a second unit.
        if (_DicBombs.ContainsKey(msg.id))
        {
            return;
        }
        BombDataModel model = new BombDataModel(msg);
        Bomb bomb = UnitFactory.Instance.CreateUnit<Bomb, BombDataModel>(UnitType.Bomb, model);
        _DicBombs.Add(bomb.Uid, bomb);
        // A bomb owned by the hero lowers the hero's bomb count; OnMsgBombExp adds it back when
        // that bomb explodes.
        if (msg.ownerid == PlayerMgr.HeroIDInRoom)
        {
            BattleDataModel.Instance.DecHeroBombNum(msg.id);
        }
    }
   
    /// <summary>
    /// Builds an explosion unit from the bomb config at pos, handing lastNum, splitTime and way to
    /// ExplodeDataModel, and tracks it so Update and Clear reach it.
    /// </summary>
    public void CreateExplode(Vector3 pos, int lastNum, BombConfig config, float splitTime, uint way)
    {
        ExplodeDataModel initData = new ExplodeDataModel();
        initData.InitData(config, pos, lastNum, way, splitTime);
        Explode explode = UnitFactory.Instance.CreateUnit<Explode, ExplodeDataModel>(UnitType.Explode, initData);
        this._ListExplodes.Add(explode);
    }

    public void CreateNpcExplode(Npc npc)
    {
        if (npc == null)
        {
            return;
        }
        NpcExplodeDataModel initData = new NpcExplodeDataModel();
        // The effect is placed on the NPC's grid cell and takes its duration and name from the NPC
        // config, so this must run while npc is still intact; KillNpc calls it before disposing
        // the NPC.
        initData.InitData(npc.m_astarNode.m_cellX, npc.m_astarNode.m_cellZ, npc.m_fixedNpcDataModel.m_npcCfg.EffectTime, npc.m_fixedNpcDataModel.m_npcCfg.EffectName);
        NpcExplode explode = UnitFactory.Instance.CreateUnit<NpcExplode, NpcExplodeDataModel>(UnitType.NpcExplode, initData);
        this._ListExplodes.Add(explode);
    }
    #endregion

    #region 炸弹种类操作
    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public Bomb GetBomb(ulong id)
    {
        if (this._DicBombs.ContainsKey(id))
        {
            return this._DicBombs[id];
        }
        return null;
    }
    #endregion

    #region 清理炸弹数据
    /// <summary>
    /// Every bomb and explosion is disposed before its container is emptied, so no unit outlives a
    /// Clear.
    /// </summary>
    public void Clear()
    {
        if (_DicBombs != null && _DicBombs.Count != 0)
        {
            foreach (var key in _DicBombs.Keys)
            {
                _DicBombs[key].Dispose();
            }
            _DicBombs.Clear();
        }
        if (_ListExplodes != null && _ListExplodes.Count != 0)
        {
            for (int i = 0; i < _ListExplodes.Count; i++)
            {
                _ListExplodes[i].Dispose();
            }
            _ListExplodes.Clear();
        }
    }
    #endregion


    public void OnMsgBombExp(usercmd.MsgBombExp BombExp)
    {
   
        // Messages for unknown ids are ignored, which also covers a bomb that Update has already
        // removed.
        if (BombExp != null && _DicBombs != null && _DicBombs.ContainsKey(BombExp.Id))
        {
            Bomb bomb = _DicBombs[BombExp.Id];
            BombDataModel data = bomb.m_bombDataModel;
            BombConfig cfg = data.m_bombCfg;
            if (object.Equals(data.m_msgBombData.ownerid ,PlayerMgr.HeroIDInRoom))
            {
                SoundManager.instance.PlayEffectSound(SoundType.Explode);
               
                BattleDataModel.Instance.AddHeroBombNum(false, BombExp.Id);
            }
            // The position is read before Dispose; the explosion takes the server's radius as its
            // length, with split time 0.05 and way 13.
            Vector3 pos = bomb.position;
            CreateExplode(pos, (int)BombExp.radius, cfg,0.05f,13);

            // Disposing and removing here means a later message with the same id finds nothing.
            bomb.Dispose();
            _DicBombs.Remove(BombExp.Id);
        }
    }


    public void Update()
    {
        if (_DicBombs != null && _DicBombs.Count != 0)
        {
            // Keys are copied first because removing from a dictionary while enumerating it throws
            // InvalidOperationException.
            List<ulong> keys = new List<ulong>(_DicBombs.Keys);
            foreach (ulong key in keys)
            {
                // Live bombs update only after loading finishes; dead ones are disposed and
                // dropped in the same pass.
                if (_DicBombs[key].m_blIsAlive)
                {
                    if (_DicBombs[key].m_blIsLoadFinished)
                    {
                        _DicBombs[key].Update();
                    }
                }
                else
                {
                    _DicBombs[key].Dispose();
                    _DicBombs.Remove(key);
                }
            }
        }
        if (_ListExplodes != null && _ListExplodes.Count != 0)
        {
            for (int i = 0; i < _ListExplodes.Count; i++)
            {
                if (_ListExplodes[i].m_blIsAlive)
                {
                    if (_ListExplodes[i].m_blIsLoadFinished)
                    {
                        _ListExplodes[i].Update();
                    }
                }
                else
                {
                    _ListExplodes[i].Dispose();
                    _ListExplodes.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Returns the Uid of the nearest pushable bomb, or 0 when cfg is null, its SkillTargetType is
    /// not 4, or no bomb qualifies. Skill 1007 narrows the radius from 0.8 to 0.5 and adds the
    /// 90-degree forward cone.
    /// </summary>
    public UInt64 OnCheckSelectBombAndPush(SkillConfig cfg)
    {
        UInt64 uReturn = 0;
        if (cfg == null)
        {
            return 0;
        }
        if (cfg.SkillTargetType != 4)
        {
            return 0;
        }

        bool useAngle = false;
        float fAngle = 90;
        float fRange = 0.8f;

        if (cfg.Id == 1007)
        {
            useAngle = true;
            fRange = 0.5f;
        }

        //选择最近炸弹
        Bomb bomb = OnSelectBombInPush(fAngle, fRange, useAngle);
        if (bomb != null)
        {
            uReturn = bomb.Uid;
        }

        return uReturn;
    }

    private Bomb OnSelectBombInPush(float angle, float radius,bool bUseAngle )
    {
        if (_DicBombs == null || _DicBombs.Count == 0)
        {
            return null;
        }
        Hero hero = PlayerMgr.Instance.m_hero;

        //第一步
        List<Bomb> bombList = new List<Bomb>();

        // The range test comes first, and the angle test around hero.forward applies only when
        // bUseAngle is set.
        foreach (Bomb one in _DicBombs.Values)
        {
            if (MathInterface.Instance.IsInRangeCircleMin(hero.m_circle, one.m_circle, radius))
            {
                if (bUseAngle)
                {
                    if (MathInterface.Instance.IsInAngleForward(angle, hero.forward, hero.position, one.m_circle))
                    {
                        bombList.Add(one);
                    }
                }
                else
                {
                    bombList.Add(one);
                }
            }
        }

        //第二步，距离最近
        Dictionary<float, Bomb> dictDis = new Dictionary<float, Bomb>();
        List<float> listDis = new List<float>();

        foreach (Bomb bomb in bombList)
        {
            float dis = Vector3.Distance(hero.m_circle.m_vec3Center, bomb.m_circle.m_vec3Center);
            // Distances are the keys, so a bomb at exactly the same float distance as an earlier
            // one is dropped and the first one found wins the tie.
            if (!dictDis.ContainsKey(dis))
            {
                dictDis.Add(dis, bomb);
                listDis.Add(dis);
            }
        }

        // After sorting, listDis[0] is the smallest distance; distances 0.6, 0.3 and 0.45 sort to
        // 0.3, 0.45, 0.6, and the bomb at 0.3 is returned.
        listDis.Sort();
        if (listDis.Count > 0 && dictDis.ContainsKey(listDis[0]))
        {
            return dictDis[listDis[0]];
        }

        return null;
    }
}
