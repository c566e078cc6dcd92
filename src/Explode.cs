/*
 * Drives one explosion cell and the spread of the blast across the grid. InitBase copies the
 * remaining spread count, direction and timings from the ExplodeDataModel and turns the timings
 * into absolute deadlines. Each frame, once the split deadline passes, CheckSplit has ChangeCell
 * request the next cell in its direction, or all four for direction 13. CheckTime clears
 * m_blIsAlive when the lifetime ends. Each requested cell carries the count minus one and the same
 * split delay, so the blast grows one cell per delay.
 */
using UnityEngine;

public class Explode : UnitBase
{
    #region private members
    /// <summary>
    /// Counts how many more cells the blast may extend beyond this one. A centre with 3 yields
    /// neighbours with 2, then 1, then 0, so it reaches three cells out and the last cell spawns
    /// nothing.
    /// </summary>
    private int _continueNum = 0;

    private float _flWaitTime = 0;
    private float _flSplitTime = 0;
    private float _flAliveTime = 0;
    private float _flCurSplitTime = 0;

    private uint _direction;
    /// <summary>
    /// Cleared after the first split, so each explode spreads at most once.
    /// </summary>
    private bool _bIsContinue = true;
    #endregion

    public Explode(UnitType type)
        : base(type)
    { }

    public ExplodeDataModel m_explodeDataModel
    {
        get;
        private set;
    }

    public override void InitData<T>(T arg)
    {
        m_explodeDataModel = arg as ExplodeDataModel;
        InitBase();
        LoadModel();
    }

    protected override void LoadModel()
    {
        base.LoadModel();

        // Only direction 13 takes the ExplodeCenter model; every other direction uses ExplodeEdge.
        m_resName = m_explodeDataModel.m_uintDirection == 13 ? m_explodeDataModel.m_bombCfg.ExplodeCenter : m_explodeDataModel.m_bombCfg.ExplodeEdge;
        _resModel = Singleton<GameUnitResPool>.Instance.GetUnitRes(m_resName);
        AddResModelToContainer(1, 1);

        // Takes the yaw from MoveWayToAngle: way 2 gives 90, 4 gives 180, 1 gives -90, and
        // anything else gives 0.
        transform.localEulerAngles = Singleton<SceneInterface>.Instance.MoveWayToVec3(m_explodeDataModel.m_uintDirection);
    }

    protected override void InitBase()
    {
        base.InitBase();

        _continueNum = m_explodeDataModel.m_intLastCount;
        _flAliveTime = m_explodeDataModel.m_bombCfg.DelayTime;
        _flCurSplitTime = m_explodeDataModel.m_flSplitTime;
        _direction = m_explodeDataModel.m_uintDirection;

        // Both deadlines are absolute realtimeSinceStartup values that CheckTimeout compares
        // against.
        _flWaitTime = Time.realtimeSinceStartup + _flAliveTime;
        _flSplitTime = Time.realtimeSinceStartup + _flCurSplitTime;
        _bIsContinue = true;

        m_bornPosition = m_explodeDataModel.m_vectPosition;
    }

    /// <summary>
    /// 往下一个检测的地方拆爆裂边缘
    /// </summary>
    private void ChangeCell(Vector3 pos, uint way)
    {
        // pos is a copy of a struct, so stepping it one unit here affects only this call.
        if (way == 1)
        {
            pos.x--;
        }
        else if (way == 4)
        {
            pos.z--;
        }
        else if (way == 2)
        {
            pos.x++;
        }
        else if (way == 3)
        {
            pos.z++;
        }

        //验证下一格是否可以爆炸
        if (Singleton<SceneInterface>.Instance.CheckPosInMap(pos) && _continueNum > 0)
        {
            int cellX = 0; int cellZ = 0;
            Singleton<SceneInterface>.Instance.GetCell(pos, ref cellX, ref cellZ);
            AStarNode node = Singleton<SceneInterface>.Instance.GetAStarNode(cellX, cellZ);
            if (node == null)
            {
                return;
            }
            // A cell holding a colliding unit ends the chain. A unit of type Npc gets an explode
            // with count 0; any other type gets none.
            FixedNpc npc = Singleton<NpcMgr>.Instance.GetCollideNpc(node.m_intGridIndex);
            if (npc != null)
            {
                if (npc.Type == UnitType.Npc)
                {
                    Singleton<BombMgr>.Instance.CreateExplode(pos, 0, m_explodeDataModel.m_bombCfg, _flCurSplitTime, way);
                }
            }
            else
            {
                #region 对角移动的一帧刚好到在不可移动的方格上
                // When pos is at least a hundredth off its cell centre, the neighbouring cell it
                // leans toward is also tested. With startX 0, cell 3 is centred at x 3, so pos.x
                // 3.4 makes cell 4 the one checked.
                Vector3 gridPos = Singleton<SceneInterface>.Instance.CellPosToVector3(cellX, cellZ);
                int intGridposx = (int)(gridPos.x * 100);
                int intGridposz = (int)(gridPos.z * 100);
                int intCheckPosx = (int)(pos.x * 100);
                int intCheckPosz = (int)(pos.z * 100);
                int tmpcellX = cellX;
                int tmpcellZ = cellZ;

                if (intGridposx < intCheckPosx)
                {
                    // CheckOutX is true for a valid column, so the neighbour is used only when it
                    // lies inside the grid.
                    tmpcellX = Singleton<SceneInterface>.Instance.CheckOutX(tmpcellX + 1)? tmpcellX + 1 : tmpcellX;
                }
                else if(intGridposx > intCheckPosx)
                {
                    tmpcellX = Singleton<SceneInterface>.Instance.CheckOutX(tmpcellX - 1) ? tmpcellX - 1 : tmpcellX;
                }

                if (intGridposz < intCheckPosz)
                {
                    // Cell z counts downward as world z grows, so a larger pos.z moves to cellZ -
                    // 1.
                    tmpcellZ = Singleton<SceneInterface>.Instance.CheckOutZ(tmpcellZ - 1) ? tmpcellZ - 1 : tmpcellZ;
                }
                else if(intGridposz > intCheckPosz)
                {
                    tmpcellZ = Singleton<SceneInterface>.Instance.CheckOutZ(tmpcellZ + 1) ? tmpcellZ + 1 : tmpcellZ;
                }

                // With no neighbour to test, the blast continues with one less count.
                if (tmpcellZ == cellZ && tmpcellX == cellX)
                {
                    Singleton<BombMgr>.Instance.CreateExplode(pos, _continueNum - 1, m_explodeDataModel.m_bombCfg, _flCurSplitTime, way);
                }
                else
                {
                    node = Singleton<SceneInterface>.Instance.GetAStarNode(tmpcellX, tmpcellZ);
                    npc = Singleton<NpcMgr>.Instance.GetCollideNpc(node.m_intGridIndex);
                    if (npc != null)
                    {
                        if (npc.Type == UnitType.Npc)
                        {
                            Singleton<BombMgr>.Instance.CreateExplode(pos, 0, m_explodeDataModel.m_bombCfg, _flCurSplitTime, way);
                        }
                    }
                    else
                    {
                        Singleton<BombMgr>.Instance.CreateExplode(pos, _continueNum - 1, m_explodeDataModel.m_bombCfg, _flCurSplitTime, way);
                    }
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// 检查拆爆裂口
    /// </summary>
    private void CheckSplit()
    {
        if (_bIsContinue && Singleton<SceneInterface>.Instance.CheckTimeout(_flSplitTime))
        {
            if (_direction == 13)
            {
                ChangeCell(position, 3);
                ChangeCell(position, 2);
                ChangeCell(position, 4);
                ChangeCell(position, 1);
            }
            else
            {
                ChangeCell(position, _direction);
            }

            _bIsContinue = false;
        }
    }

    /// <summary>
    /// 存活时间检查
    /// </summary>
    private void CheckTime()
    {
        if (m_blIsAlive && Singleton<SceneInterface>.Instance.CheckTimeout(_flWaitTime))
        {
            m_blIsAlive = false;
        }
    }

    public override void Update()
    {
        base.Update();

        CheckSplit();

        CheckTime();
    }
}
