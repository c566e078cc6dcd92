/// <summary>
/// 行为树选择节点类型
/// </summary>
public enum BHTreeSelectorType
{
    None,
    Ctrl,       //受控
    Death,      //死亡
    Idle,       //闲置
    Move,       //移动
    Skill,      //技能
}
