/// <summary>
/// Buff配置 (Xml/BuffConfig)
/// </summary>
public class BuffConfig
{
    public int Id;
    //1技能类 2属性变更类
    public int BuffType;
    public int BuffAction;
    public string BuffEffect;
    public string BuffEndEffect;
    //客户端特殊表现 BuffClientStatu
    public int ClientStatus;

    public static BuffConfig Get(int id)
    {
        return Singleton<ConfigManager>.Instance.GetBuffConfig(id);
    }
}
