/*
 * Wraps a server bomb message together with its config. When no config is passed, it is looked up
 * by the message's template ID, and a missing entry only logs a warning, leaving the config null.
 */
using usercmd;

//炸弹数据模型
public class BombDataModel
{
    public BombDataModel(MsgBomb value,BombConfig cfg = null)
    {
        m_msgBombData = value;
        if(cfg == null)
        {
            //根据MsgBombData.templetid获取配置数据
            m_bombCfg = Singleton<ConfigManager>.Instance.GetBombConfig((int)value.templateid);
            if(m_bombCfg == null)
            {
                Debuger.LogWarning("[BombDataModel.BombDataModel() => 找不到BombID:" + value.templateid + "配置...]");
            }
        }
        else
            m_bombCfg = cfg;
    }

    //该炸弹（服务器）数据
    public MsgBomb m_msgBombData
    {
        get;
        private set;
    }

    //该炸弹配置信息
    public BombConfig m_bombCfg
    {
        get;
        private set;
    }
}
