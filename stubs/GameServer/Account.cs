// 服务器替身内存中的一个账号
using System;
using System.Collections.Generic;
using usercmd;

namespace GameServer
{
    public class Account
    {
        public ulong Id;
        public string Name;                 // 账号名
        public string Password;             // 客户端发来的 md5, 游客为空
        public string Nick = string.Empty;  // 最近一次登录组队/房间用的玩家名
        public uint Icon;
        public uint Money;
        public string Sign = string.Empty;
        public string Tel = string.Empty;   // 绑定的手机号
        public string CodeTel, Code;        // 最近一次发出的短信验证码及其手机号
        public bool TelVerified;            // 已用发往绑定手机的验证码验证过
        public uint PlayNum, FirstNum, KillNum, DeadNum, Scores;
        public DateTime TeamRoomEnd;        // 所在组队房间的结束时间, 断线后可重回
        public readonly HashSet<ulong> Follows = new HashSet<ulong>();
        public readonly HashSet<ulong> Stars = new HashSet<ulong>();
        public readonly HashSet<ulong> Bans = new HashSet<ulong>();
        public readonly Dictionary<ulong, uint> Enemies = new Dictionary<ulong, uint>();  // 杀过我的人 -> 次数
        public readonly Dictionary<string, int> Seen = new Dictionary<string, int>();     // 各列表上次查看时的人数
        public readonly Dictionary<ulong, DateTime> FollowTime = new Dictionary<ulong, DateTime>();  // 关注的人 -> 关注时间
        public readonly Dictionary<ulong, string> Remarks = new Dictionary<ulong, string>();         // 我给别人的备注名
        public readonly List<RetMatchList.MatchData> Matches = new List<RetMatchList.MatchData>();   // 比赛记录, 每局结束时追加 (Time 为 Unix 秒)
        public readonly List<Note> Notes = new List<Note>();                                          // 我的留言板, 新的在后
    }
}
