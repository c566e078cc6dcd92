/*
 * Temporary unit created by an explosion. It is placed at its data's grid cell, shows a pooled
 * model named by its data, and marks itself not alive once its lifetime has run out.
 */
using UnityEngine;


//爆炸后产生的Npc
public class NpcExplode:UnitBase
{
    float _fAliveTime;
    public NpcExplode(UnitType type)
        :base(type)
    { }
    public NpcExplodeDataModel m_dataModel
    {
        get;
        private set;
    }

    public override void InitData<T>(T arg)
    {
        m_dataModel = arg as NpcExplodeDataModel;
        InitBase();
        LoadModel();
    }
    protected override void InitBase()
    {
        base.InitBase();
        // A deadline in real time since startup: started at 100 s with a lifetime of 3 it is 103
        // s, and Time.timeScale does not affect it.
        _fAliveTime = Time.realtimeSinceStartup + m_dataModel.m_flAliveTime;
        m_astarNode = Singleton<SceneInterface>.Instance.GetAStarNode(m_dataModel.m_cellX, m_dataModel.m_cellZ);
        m_bornPosition = Singleton<SceneInterface>.Instance.CellPosToVector3(m_dataModel.m_cellX, m_dataModel.m_cellZ);
    }
    protected override void LoadModel()
    {
        m_resName = m_dataModel.m_resName;
        _resModel = Singleton<GameUnitResPool>.Instance.GetUnitRes(m_resName);
        base.LoadModel();
    }
    public override void Update()
    {
        base.Update();
        CheckAlive();
    }
    void CheckAlive()
    {
        if(m_blIsAlive && Singleton<SceneInterface>.Instance.CheckTimeout(_fAliveTime))
        {
            // Only the flag is cleared; the unit is not disposed here.
            m_blIsAlive = false;
        }
    }
}
