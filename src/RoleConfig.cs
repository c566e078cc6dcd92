using System.Collections.Generic;

/// <summary>
/// 职业配置 (Xml/RoleConfig)
/// </summary>
public class RoleConfig
{
    public int Id;
    //模型名
    public string Model;
    public float Scale;
    //模型颜色
    public string Color;
    //默认技能 "技能1|技能2"
    public string Skills;

    public static Dictionary<int, RoleConfig> Get()
    {
        return Singleton<ConfigManager>.Instance.GetTable<int, RoleConfig>(c => c.Id);
    }
}
