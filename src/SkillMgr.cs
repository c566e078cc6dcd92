//只有英雄才有权限使用技能
public class SkillMgr
{
    public SkillMgr()
    {
    }
    static SkillMgr m_instance = null;
    /// <summary>
    /// The single instance is created on first access to Instance and reused for every later call.
    /// </summary>
    public static SkillMgr Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new SkillMgr();
            }
            return m_instance;
        }
    }


    public void OnBeginSkill()
    {

    }
    public void OnEndSkill()
    {

    }

    public void Update()
    {

    }

    //请求释放技能
    public void ReqCastSkill()
    {


    }
}
