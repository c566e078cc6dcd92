/*
 * Row type for the skill table. The parameterless Get returns the whole table built by
 * ConfigManager.GetTable, and Get(id) asks ConfigManager.GetSkillConfig for a single entry.
 */
using System.Collections.Generic;

/// <summary>
/// 技能配置 (Xml/SkillConfig)
/// </summary>
public class SkillConfig
{
    public int Id;
    public string SkillName;
    public string Descrption;
    public string SkillIcon;
    public string SkillPreview;
    //技能动作, 0为无动作
    public int SkillAction;
    public float SkillActTime;
    public string SkillEffectName;
    public float SkillEffectPreTime;
    //目标类型, 4为炸弹
    public int SkillTargetType;

    /// <summary>
    /// The key selector c =&gt; c.Id makes each row's Id field its dictionary key, so two rows with
    /// the same Id cannot both be keys.
    /// </summary>
    public static Dictionary<int, SkillConfig> Get()
    {
        return Singleton<ConfigManager>.Instance.GetTable<int, SkillConfig>(c => c.Id);
    }

    public static SkillConfig Get(int id)
    {
        return Singleton<ConfigManager>.Instance.GetSkillConfig(id);
    }
}
