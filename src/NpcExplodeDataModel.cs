/*
 * Plain parameters for an NpcExplode: grid cell, lifetime in seconds and pooled resource name, all
 * set at once through InitData because the setters are private.
 */
using usercmd;


//爆炸后产生的Npc的数据模型
public class NpcExplodeDataModel
{
    public NpcExplodeDataModel()
    { }

    //该npcExplode所在格子信息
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

    //显示效果
    public float m_flAliveTime
    {
        get;
        private set;
    }
    public string m_resName
    {
        get;
        private set;
    }
    public void InitData(int cellX,int cellZ,float aliveTime,string resName)
    {
        m_cellX = cellX;
        m_cellZ = cellZ;
        m_flAliveTime = aliveTime;
        m_resName = resName;
    }
}
