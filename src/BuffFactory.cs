/*
 * Builds the client buff object for a start message. The config found by BuffId picks the class:
 * type 1 gives a plain BuffExec and type 2 a BuffPropChange.
 */
using UnityEngine;

public class BuffFactory : Singleton<BuffFactory>
{
    public const int Buff_SkillChange = 1;
    public const int Buff_PropChange = 2;

    public BuffExec CreateBuff(usercmd.MsgStartBuff data)
    {
        BuffConfig buffCfg = BuffConfig.Get((int)data.BuffId);
        if (buffCfg == null)
        {
            Debuger.LogWarning("[BuffFactory.CreateBuff() => buff创建失败, buff配置id:" + data.BuffId + "]");
            return null;
        }

        BuffExec buffExec = null;

        // Any other BuffType returns null without a warning.
        switch (buffCfg.BuffType)
        {
            case Buff_SkillChange:
                buffExec = new BuffExec(data, buffCfg);
                break;
            case Buff_PropChange:
                buffExec = new BuffPropChange(data, buffCfg);
                break;
        }

        return buffExec;
    }
}
