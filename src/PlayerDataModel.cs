/*
 * Pairs a server player message with the role config for its career, and edits the message's buff
 * list in place as buffs start and end.
 */
using usercmd;

public class PlayerDataModel
{
    public PlayerDataModel(MsgPlayer value)
    {
        m_playerData = value;
        m_roleCfg = Singleton<ConfigManager>.Instance.GetRoleConfig((int)m_playerData.Carrer);
    }



    //角色本身（服务器）数据
    public MsgPlayer m_playerData
    {
        get;
        private set;
    }

    //角色职业配置数据
    public RoleConfig m_roleCfg
    {
        get;
        private set;
    }

    public void RemoveBuff(MsgEndBuff buff)
    {
        // Removes only the first buff with a matching ID; with no match the list is left
        // unchanged.
        int count = m_playerData.Buffs.Count;
        if(count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if(m_playerData.Buffs[i].Id == buff.Id)
                {
                    m_playerData.Buffs.RemoveAt(i);
                    return;
                }
            }
        }
    }

    public void AddBuff(MsgStartBuff msg)
    {
        // Duplicates are not checked, so the same buff can be listed twice.
        m_playerData.Buffs.Add(msg);
    }
}
