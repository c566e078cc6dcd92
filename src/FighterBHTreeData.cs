/*
 * Holds the state that the behaviour tree's selectors read for one fighter: death, move direction,
 * server target and stop, control data and the current skill. The setters keep the rules, such as
 * a dead fighter taking no control data and a skill without an action being ignored.
 */
using UnityEngine;

public class FighterBHTreeData
{
    private Fighter _fighter;

    public FighterBHTreeData(Fighter fighter)
    {
        _fighter = fighter;
    }

    //是否死亡
    public bool m_blIsDead { get; private set; }

    //是否和服务器碰撞
    public bool m_blIsSrvCollision { get; set;}

    //正常移动方向
    public Vector3 m_vectNormalMoveDir { get; private set; }

    //碰撞移动方向
    public Vector3 m_vectCollisionMoveDir { get; set; }

    //服务器目标点
    public Vector3 m_vectSvrTargetPos { get; set; }

    //服务器移动速度偏移值
    public float m_fMoveSpeed = 6;

    //是否服务器强制停止移动
    public bool m_blSrvStop { get; private set; }

    public Vector3 tempClientPosOnServer;

    public FighterCtrlDataModel m_ctrlDataModel { get; private set; }

    public uint m_skillID { get; private set; }

    /// <summary>
    /// This constructor leaves _fighter null, so SetMoveData works only on data built with a
    /// fighter.
    /// </summary>
    public FighterBHTreeData()
    {
        m_vectSvrTargetPos = Vector3.zero;
    }

    public void SetMoveData(Vector3 targetPos, bool isStop, TargetPosSetState state)
    {
        if (!isStop)
        {
            m_blSrvStop = false;
            // The direction follows the server target only for server-moved fighters; otherwise
            // the client direction is left alone and only the target is stored.
            if (_fighter.m_moveBySever ||  _fighter.m_moveForceByServer)
            {
                this.m_vectNormalMoveDir = (targetPos - _fighter.position).normalized;
            }
          
        }
        else
        {
            m_blSrvStop = true;
        }
        this.m_vectSvrTargetPos = targetPos;
    }

    public void SetClientMoveData(Vector3 dir)
    {
        m_vectNormalMoveDir = dir;
    }

    public void Stop()
    {
        m_vectNormalMoveDir = Vector3.zero;
    }

    public void SetDead()
    {
        m_blIsDead = true;
        // Dying stops movement and drops control data, so the move and control selectors stop
        // matching.
        Stop();
        SetCtrlStatus(null);
    }

    public void ReLife()
    {
        m_blIsDead = false;
        m_vectNormalMoveDir = Vector3.zero;
    }

    public void SetCtrlStatus(FighterCtrlDataModel value)
    {
        //先清空
        m_ctrlDataModel = null;

        //如果已死亡，数据不会被设置
        if (m_blIsDead)
        {
            return;
        }

        m_ctrlDataModel = value;
    }

    public void SetSkillData(uint skillID)
    {
        if(skillID == 0)
        {
            m_skillID = 0;
            return;
        }

        SkillConfig skillCfg = SkillConfig.Get((int)skillID);
        // A missing config or a skill with action 0 leaves the previous skill id in place.
        if (skillCfg == null)
        {
            Debuger.LogWarning("[FighterBHTreeData.SetSkillData() => 技能释放未找到相应配置，技能ID:" + skillID + "]");
            return;
        }

        if (skillCfg.SkillAction == 0)
        {
            return;
        }

        this.m_skillID = skillID;
    }

    public bool IsMoving
    {
        get
        {
            // object.Equals compares the vectors exactly, so even a tiny direction such as
            // (0.0001, 0, 0) counts as moving.
            return !object.Equals(this.m_vectNormalMoveDir, Vector3.zero);
        }
    }
}

/// <summary>
/// 角色受状态消息控制的数据hold层
/// </summary>
public class FighterCtrlDataModel
{
    public FighterCtrlDataModel()
    {
        m_ctrlAction = null;
    }
    public string m_ctrlAction { get; set; }
}
