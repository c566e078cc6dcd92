/*
 * Holds the parameters of one explosion. The setters are private, so after the empty constructor
 * InitData is the only way to fill them, all at once.
 */
using UnityEngine;

public class ExplodeDataModel
{
    public ExplodeDataModel()
    {}
    public BombConfig m_bombCfg
    {
        get;
        private set;
    }
    public Vector3 m_vectPosition
    {
        get;
        private set;
    }
    public int m_intLastCount
    {
        get;
        private set;
    }
    public float m_flSplitTime
    {
        get;
        private set;
    }

    public uint m_uintDirection
    {
        get;
        private set;
    }

    /// <summary>
    /// When no splitTime is given, it defaults to 0.2.
    /// </summary>
    public void InitData(BombConfig cfg,Vector3 pos,int lastCount,uint direction,float splitTime = 0.2f)
    {
        m_bombCfg = cfg;
        m_vectPosition = pos;
        m_intLastCount = lastCount;
        m_uintDirection = direction;
        m_flSplitTime = splitTime;
    }
}
