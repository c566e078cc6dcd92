// 服务器替身里留言板上的一条留言
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Note
    {
        public ulong Mid;                   // 留言 id, 越大越新
        public ulong Uid;                   // 留言者
        public string Content;
        public string Reply = string.Empty; // 留言板主人的回复
        public DateTime Time;
        public readonly HashSet<ulong> Stars = new HashSet<ulong>();  // 点赞的人
    }
}
