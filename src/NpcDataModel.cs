/*
 * Adds the server scene object and a warning flag to the fixed NPC data; InitData passes the
 * message's template ID and cell on to the base InitData.
 */
using usercmd;


//单人，组队模式“异界卡牌”的数据模型
public class NpcDataModel : FixedNpcDataModel
{
    public NpcDataModel()
    { }

    public MsgSceneObj m_msgObj
    {
        get;
        private set;
    }
    public bool m_blNeedWarning
    {
        get;
        private set;
    }
    public void InitData(MsgSceneObj value,bool needWarning = false)
    {
        m_msgObj = value;
        m_blNeedWarning = needWarning;
        InitData((int)value.templateid, value.cellx, value.cellz);
    }
}
