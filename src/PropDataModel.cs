/*
 * Pairs a server scene item with the prop config found by its template ID; both are fixed at
 * construction.
 */
using usercmd;

public class PropDataModel
{
    public PropDataModel(MsgSceneItem value)
    {
        m_propData = value;
        m_propCfg = Singleton<ConfigManager>.Instance.GetPropConfig((int)m_propData.templateid);
    }

    public MsgSceneItem m_propData
    {
        get;
        private set;
    }
    public PropConfig m_propCfg
    {
        get;
        private set;
    }
}
