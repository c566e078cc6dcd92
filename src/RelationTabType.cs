/// <summary>
/// 关系页签: 关注, 粉丝, 仇人(杀过我的人), 黑名单
/// </summary>
public enum RelationTabType
{
    Attent,
    Fans,
    Enemy,
    Black,
}
