/// <summary>
/// 个人主页页签: 资料, 比赛, 留言
/// </summary>
public enum TabType
{
    Info,
    Match,
    Note,
}
