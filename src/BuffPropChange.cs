/*
 * Adds bomb count and power changes to the base buff. For the hero only, positive values from the
 * start message go to BattleDataModel with false and values from the end message with true, and
 * then the base steps run.
 */
using UnityEngine;

public class BuffPropChange : BuffExec
{
    public BuffPropChange(usercmd.MsgStartBuff data, BuffConfig cfg) : base(data, cfg) { }

    public override void OnBegin()
    {
        //修改炸弹数量和威力
        if (m_buffDataModel.BombNum > 0 || m_buffDataModel.PowerNum > 0)
        {
            //记录变更值
            if (m_player is Hero)
            {
                Singleton<BattleDataModel>.Instance.BuffChangeBombNumAndPowerNum(m_buffDataModel.BombNum, m_buffDataModel.PowerNum, false);
            }
        }

        base.OnBegin();
    }

    public override void OnEnd(usercmd.MsgEndBuff msg)
    {
        //修改炸弹数量和威力
        if (msg.BombNum > 0 || msg.PowerNum > 0)
        {
            if (m_player is Hero)
            {
                Singleton<BattleDataModel>.Instance.BuffChangeBombNumAndPowerNum(msg.BombNum, msg.PowerNum, true);
            }
        }

        base.OnEnd(msg);
    }
}
