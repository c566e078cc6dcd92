/*
 * Tracks fixed scenery NPCs built from map grid cells and server-driven NPCs that server messages
 * create, move and kill. Both kinds register in a shared grid-index map, _dictCollideNpc, which
 * CollisionCheckMgr queries through GetCollideNpc; the first NPC on a cell owns it. MoveNpc and
 * KillNpc keep that map in step with the server, releasing a cell only when this NPC owns it.
 * SelectNpcAndPush picks the nearest NPC in front of the hero and sends a rate-limited push
 * request, and the move that answers it clears the stored joystick direction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using usercmd;

public class NpcMgr : Singleton<NpcMgr>
{
    #region 字段

    /// <summary>
    /// Fixed NPCs by Uid, kept so Clear can dispose them.
    /// </summary>
    private Dictionary<ulong, FixedNpc> _dictFixedNpc;
    /// <summary>
    /// Server NPCs by Uid; lookups take a uint, which widens to the ulong key.
    /// </summary>
    private Dictionary<ulong, Npc> _dictSvrNpc;
    /// <summary>
    /// Grid index to the NPC blocking that cell, fixed and server NPCs alike, one per cell.
    /// </summary>
    private Dictionary<int, FixedNpc> _dictCollideNpc;
    /// <summary>
    /// Realtime value that must pass before another push request is sent.
    /// </summary>
    private float _fltWaitTime;
    /// <summary>
    /// Id of the NPC last asked to be pushed, or 0 when no request is pending.
    /// </summary>
    private uint _reqPushNpcID;

    #endregion

    #region Cons Func

    public NpcMgr()
    {
        this._dictFixedNpc = new Dictionary<ulong, FixedNpc>();
        this._dictSvrNpc = new Dictionary<ulong, Npc>();
        this._dictCollideNpc = new Dictionary<int, FixedNpc>();
    }

    #endregion

    #region NPC创建销毁

    public void CreateFixedNpc(MapGridData value)
    {
        int cellCount = value.m_gridCellList.Count;
        GridCellData gridCellData;
        for (int i = 0; i < cellCount; i++)
        {
            gridCellData = value.m_gridCellList[i];
            // Only UnDestroy cells become fixed NPCs, and each one is also offered to the collide
            // map.
            if (gridCellData.m_cellType == GridCellData.GridCellType.UnDestroy)
            {
                FixedNpcDataModel initData = new FixedNpcDataModel();
                initData.InitData(gridCellData.m_cellObj, gridCellData.m_cellX, gridCellData.m_cellZ);
                FixedNpc fixedNpc = UnitFactory.Instance.CreateUnit<FixedNpc, FixedNpcDataModel>(UnitType.FixedNpc, initData);
                this._dictFixedNpc.Add(fixedNpc.Uid, fixedNpc);
                AddCollideNpc(fixedNpc);
            }
        }
    }

    private void AddCollideNpc(FixedNpc npc)
    {
        int index = npc.m_astarNode.m_intGridIndex;
        // A second NPC on a taken cell is logged and left out of the map, though it still stays in
        // its own dictionary.
        if (_dictCollideNpc.ContainsKey(index))
        {
            Debuger.LogWarning("[NpcMgr.AddCollideNpc() => 相同格子位置index:" + index + "创建多个NPC..]");
            return;
        }
        _dictCollideNpc.Add(index, npc);
    }

    public void CreateNpc(List<usercmd.MsgSceneObj> value, bool needWarnning = false)
    {
        if (value == null || value.Count == 0)
        {
            return;
        }
        for (int i = 0; i < value.Count; i++)
        {
            CreateNpc(value[i], needWarnning);
        }
    }

    public void CreateNpc(usercmd.MsgSceneObj value, bool needWarnning = false)
    {
        NpcDataModel initData = new NpcDataModel();
        initData.InitData(value, needWarnning);
        Npc npc = UnitFactory.Instance.CreateUnit<Npc, NpcDataModel>(UnitType.Npc, initData);
        // The unit is created before the duplicate check, so a duplicate uid disposes the new unit.
        if (_dictSvrNpc.ContainsKey(npc.Uid))
        {
            Debuger.LogWarning("[NpcMgr.CreateNpc() => 创建相同uid的NPC对象,uid:" + npc.Uid + "]");
            npc.Dispose();
            return;
        }
        _dictSvrNpc.Add(npc.Uid, npc);
        AddCollideNpc(npc);
    }

    public void KillNpc(uint uid)
    {
        Npc npc = GetNpc(uid);
        if (npc == null)
        {
            return;
        }
        
        // The explosion effect is created first, while the NPC still has its cell and config.
        BombMgr.Instance.CreateNpcExplode(npc);

        // Only this NPC's own entry is removed; a cell held by another NPC keeps blocking.
        int index = npc.m_astarNode.m_intGridIndex;
        if (GetCollideNpc(index) == npc)
        {
            _dictCollideNpc.Remove(index);
        }

        _dictSvrNpc.Remove(uid);
        npc.Dispose();
    }

    public void MoveNpc(usercmd.MsgSceneObjPush value)
    {
        Npc npc = GetNpc(value.Id);
        if (npc == null)
        {
            return;
        }

        Vector3 pos = npc.position;
        int cellX = npc.m_astarNode.m_cellX;
        int cellZ = npc.m_astarNode.m_cellZ;
        // Way 1 and 2 step x and the cell column by -1 and +1. Way 3 and 4 move world z by +1 and
        // -1 while cellZ moves the other way, so Way 3 from cell (5, 8) goes to (5, 7) with pos.z
        // one higher. Any other Way leaves the cell unchanged, so the target is the NPC's own cell
        // and is normally rejected below.
        if (value.Way == 2)
        {
            pos.x++;
            cellX++;
        }
        else if (value.Way == 1)
        {
            pos.x--;
            cellX--;
        }
        else if (value.Way == 3)
        {
            pos.z++;
            cellZ--;
        }
        else if (value.Way == 4)
        {
            pos.z--;
            cellZ++;
        }

        int index = SceneInterface.Instance.GetIndex(cellX, cellZ);
        if (_dictCollideNpc.ContainsKey(index))
        {
            Debuger.LogWarning("[SceneInterface.MoveNpc() => npc移动对的目标位置有NPC对象，targetCellX:" + cellX + ", targetCellZ:" + cellZ + ", dir:" + value.Way + "]");
            return;
        }

        // The old cell is freed only once the target is free; if the target is taken the NPC stays
        // put and keeps blocking its old cell. A cell held by another NPC is left to it.
        if (GetCollideNpc(npc.m_astarNode.m_intGridIndex) == npc)
            _dictCollideNpc.Remove(npc.m_astarNode.m_intGridIndex);
        _dictCollideNpc.Add(index, npc);
        npc.MoveTo(pos, cellX, cellZ);

        // When this move answers the hero's own push request, the remembered joystick direction is
        // cleared and the request is marked done.
        if(_reqPushNpcID == value.Id)
        {
            JoyStickMgr.Instance.ClearLastJoyStickDir();
            _reqPushNpcID = 0;
        }
       
    }

    /// <summary>
    /// Does nothing when no NPC lies within 0.8 of the hero and inside the 90-degree forward cone.
    /// </summary>
    public void SelectNpcAndPush()
    {
        //选择最近NPC
        Npc npc = OnSelectNpcInPush(90, 0.8f);

        if (npc != null)
        {
            //建筑物检测方向作更改才可以发推送
            uint way = MathInterface.Instance.GetPointDirection(PlayerMgr.Instance.m_hero.position, npc.position);
            // A way of 0 sends nothing.
            if (way == 0)
            {
                return;
            }

            //0.5秒发一次请求            
            if (SceneInterface.Instance.CheckTimeout(_fltWaitTime))
            {
                // The id is stored before the request goes out so MoveNpc can match the server's
                // answer.
                _reqPushNpcID = (uint)npc.Uid;
                NetworkUpdater.instance.ReqPushNpc(_reqPushNpcID, way);

                _fltWaitTime = Time.realtimeSinceStartup + 0.5f;
            }

        }
    }

    /// <summary>
    /// Uses the same nearest-pick as the bomb push search, but the angle test always applies and
    /// range uses IsInRangeCircle; equal distances keep the first NPC found.
    /// </summary>
    private Npc OnSelectNpcInPush(float angle, float radius)
    {
        if (_dictSvrNpc == null || _dictSvrNpc.Count == 0)
        {
            return null;
        }
        Hero hero = PlayerMgr.Instance.m_hero;
        List<Npc> npcList = new List<Npc>();
        foreach (Npc one in this._dictSvrNpc.Values)
        {
            if (MathInterface.Instance.IsInRangeCircle(hero.m_circle, one.m_circle, radius))
            {
                if (MathInterface.Instance.IsInAngleForward(angle, hero.forward, hero.position, one.m_circle))
                {
                    npcList.Add(one);
                }
            }
        }

        Dictionary<float, Npc> dictDis = new Dictionary<float, Npc>();
        List<float> listDis = new List<float>();

        foreach (Npc npc in npcList)
        {
            float dis = Vector3.Distance(hero.m_circle.m_vec3Center, npc.m_circle.m_vec3Center);
            if (!dictDis.ContainsKey(dis))
            {
                dictDis.Add(dis, npc);
                listDis.Add(dis);
            }
        }

        listDis.Sort();
        if (listDis.Count > 0 && dictDis.ContainsKey(listDis[0]))
        {
            return dictDis[listDis[0]];
        }

        return null;
    }

    #endregion

    #region NPC操作

    /// <summary>
    /// Logs a warning and returns null for an unknown uid; KillNpc and MoveNpc stop on that null.
    /// </summary>
    public Npc GetNpc(uint uid)
    {
        if (!_dictSvrNpc.ContainsKey(uid))
        {
            Debuger.LogWarning("[NpcMgr.KillNpc() => 未找到id:" + uid + "的NPC...]");
            return null;
        }

        return _dictSvrNpc[uid];
    }

    /// <summary>
    /// Null means no NPC blocks the cell.
    /// </summary>
    public FixedNpc GetCollideNpc(int index)
    {
        if (_dictCollideNpc.ContainsKey(index))
        {
            return _dictCollideNpc[index];
        }

        return null;
    }

    #endregion

    #region 实时更新 & 清理

    public void Update()
    {
        if(_dictSvrNpc != null && _dictSvrNpc.Count > 0)
        {
           Dictionary<ulong, Npc>.ValueCollection values = _dictSvrNpc.Values;
            foreach (Npc item in values)
            {
                item.Update();
            }
        }
    }

    public void Clear()
    {
        if (_dictFixedNpc != null && _dictFixedNpc.Count > 0)
        {
            Dictionary<ulong, FixedNpc>.ValueCollection values = _dictFixedNpc.Values;
            foreach (FixedNpc item in values)
            {
                item.Dispose();
            }
            _dictFixedNpc.Clear();
        }

        if (_dictSvrNpc != null && _dictSvrNpc.Count > 0)
        {
            Dictionary<ulong, Npc>.ValueCollection values = _dictSvrNpc.Values;
            foreach (Npc item in values)
            {
                item.Dispose();
            }
            _dictSvrNpc.Clear();
        }

        // The collide map only points at NPCs already disposed above, so it is simply emptied.
        _dictCollideNpc.Clear();
    }

    #endregion
}
