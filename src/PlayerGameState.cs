/*
 * Player states as the server numbers them. RelationPanel uses the numeric value as an index into
 * its STATE_LANG keys, so the values must stay contiguous from 0.
 */
namespace common
{
    /// <summary>
    /// 玩家状态(服务器编号, 离线最小)
    /// </summary>
    public enum PlayerGameState
    {
        Offline = 0,    //离线
        Online = 1,     //在线
        Playing = 2,    //游戏中
        TeamInv = 3,    //在队伍中且被邀请
        Watching = 4,   //观战
        Team = 5,       //队伍中
        CreateRoom = 6, //在房间中且被邀请
    }
}
