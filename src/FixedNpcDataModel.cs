/// <summary>
/// Stores an NPC's config, looked up by ID in InitData, and the grid cell it occupies; NpcDataModel
/// extends it with the server scene object.
/// </summary>
public class FixedNpcDataModel
{
    public FixedNpcDataModel()
    {}

    public NPCConfig m_npcCfg
    {
        get;
        private set;
    }

    //所在格子信息
    public int m_cellX
    {
        get;
        private set;
    }
    public int m_cellZ
    {
        get;
        private set;
    }

    public void InitData(int cfgID,int cellX,int cellZ)
    {
        m_npcCfg = Singleton<ConfigManager>.Instance.GetNPC(cfgID);
        m_cellX = cellX;
        m_cellZ = cellZ;
    }
}
