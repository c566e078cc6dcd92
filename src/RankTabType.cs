/// <summary>
/// 排行榜主页签: 击杀榜, 粉丝榜
/// </summary>
public enum RankTabType
{
    Killer,
    Fans,
}
