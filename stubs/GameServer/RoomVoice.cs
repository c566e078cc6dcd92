// 房间的语音: 语音房间号, 申请说话 (同一时间一个人说, 每局第一次免费), 被我屏蔽语音的人
using System;
using System.Collections.Generic;
using usercmd;

namespace GameServer
{
    public partial class Room
    {
        public const uint SpeakTime = 7;    // 每次说话的秒数
        public const uint SpeakCost = 10;   // 免费的一次用过后每次的花费
        private static uint nextRoomId = 1;
        public readonly uint RoomId = nextRoomId++;
        public readonly HashSet<ulong> Speaked = new HashSet<ulong>();     // 本局用过免费说话的账号
        public readonly Dictionary<ulong, HashSet<ulong>> VoiceBans = new Dictionary<ulong, HashSet<ulong>>();  // 账号 -> 他屏蔽的说话人
        private RoomPlayer speaker;
        private DateTime speakEnd;

        // 进房 (场景载入后): 语音服务器地址 "ip|端口" 与语音房间号
        private void VoiceInfo(RoomPlayer p)
        {
            Send(p, 27, new RetVoiceInfo { Address = "127.0.0.1|" + Server.RoomPort, RoomId = RoomId });
        }

        // 别人正在说话时不给; 钱不够付不给 (RetCode 非 0, 客户端不提示)
        private void ToSpeak(RoomPlayer p)
        {
            uint cost = Speaked.Contains(p.Account.Id) ? SpeakCost : 0;
            if (!p.Loaded || p.Dead || (speaker != null && speaker != p && DateTime.Now < speakEnd))
            {
                Send(p, 47, new RetToSpeak { RetCode = 1 });
                return;
            }
            if (p.Account.Money < cost)
            {
                Send(p, 47, new RetToSpeak { RetCode = 2 });
                return;
            }
            p.Account.Money -= cost;
            Speaked.Add(p.Account.Id);
            speaker = p;
            speakEnd = DateTime.Now.AddSeconds(SpeakTime);
            Send(p, 47, new RetToSpeak { Time = SpeakTime, Money = cost });
            foreach (RoomPlayer o in Players.Values)
            {
                HashSet<ulong> bans;
                bool baned = VoiceBans.TryGetValue(o.Account.Id, out bans) && bans.Contains(p.Account.Id);
                if (o.Loaded)
                {
                    Send(o, 48, new RetSpeakUser { Id = p.Account.Id, Name = p.Name, IsBaned = baned ? 1u : 0u, NeedTm = SpeakTime, TotalTm = SpeakTime });
                }
            }
        }
    }
}
