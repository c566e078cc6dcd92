/*
 * Static item or clickable unit built from a PropDataModel. InitBase snaps it to the grid cell
 * from the server message and takes the server ID, then LoadModel fetches the pooled model named
 * in the prop config.
 */
using UnityEngine;


//场景中创建不可移动的的道具，或点击单位 => Prop,Npc(可点击NPC,可点击场景机关)
public class Prop : UnitBase
{
    public Prop(UnitType type)
        : base(type)
    { }
    public PropDataModel m_propDataModel { get; private set; }
    public override void InitData<T>(T arg)
    {
        m_propDataModel = arg as PropDataModel;
        InitBase();
        LoadModel();
    }

    protected override void LoadModel()
    {
        m_resName = m_propDataModel.m_propCfg.Res;
        _resModel = Singleton<GameUnitResPool>.Instance.GetUnitRes(m_resName);
        base.LoadModel();
    }

    protected override void InitBase()
    {
        base.InitBase();
        m_astarNode = Singleton<SceneInterface>.Instance.GetAStarNode(m_propDataModel.m_propData.cellx,m_propDataModel.m_propData.cellz);
        // The position comes from the found node's cell, not directly from the message.
        m_bornPosition = Singleton<SceneInterface>.Instance.CellPosToVector3(m_astarNode.m_cellX, m_astarNode.m_cellZ);
        _uid = m_propDataModel.m_propData.id;
    }
}
