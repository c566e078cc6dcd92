/// <summary>
/// 排行榜子页签(日/周/月), 按(int)发给服务器; 日榜为0, 首次打开(主页签未变)时即为日榜
/// </summary>
public enum RankSubTabType
{
    Day = 0,
    Week = 1,
    Month = 2,
}
