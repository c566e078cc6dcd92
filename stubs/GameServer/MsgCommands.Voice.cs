// 登录服务器的语音屏蔽指令 (163 屏蔽, 164 取消) 与被关注推送
using System.Collections.Generic;
using usercmd;

namespace GameServer
{
    public partial class MsgCommands
    {
        // u: 说话人, rid: 语音房间号; 之后他说话时发给我的 RetSpeakUser 带 IsBaned 1
        private object BanVoice(Account me, HttpRequest q, bool ban)
        {
            Room room = server.RoomServer.Rooms.Find(r => r.RoomId == (uint)q.L("rid"));
            if (room == null)
            {
                return Err(6);
            }
            HashSet<ulong> bans;
            if (!room.VoiceBans.TryGetValue(me.Id, out bans))
            {
                room.VoiceBans[me.Id] = bans = new HashSet<ulong>();
            }
            if (ban)
            {
                bans.Add(q.U("u"));
            }
            else
            {
                bans.Remove(q.U("u"));
            }
            return Err(0);
        }

        // 被关注的人在组队服务器上时推送 (MsgType 3)
        private void PushFollowed(Account me, Account acc)
        {
            TcpConn conn;
            if (server.TeamOnline.TryGetValue(acc.Id, out conn))
            {
                conn.Send(13, new RetPushMsgCmd { MsgType = 3, FUser = new RetPushMsgCmd.FollowUser { Id = me.Id, Account = me.Name } });
            }
        }
    }
}
