// /login 发出的进房凭证, 房间服务器凭 key 认人
namespace GameServer
{
    public class RoomTicket
    {
        public Account Account;
        public string Name;
        public int Model;
        public ulong Oid;
        public Room Room;       // 进哪个房间, 空时进开放的房间
        public uint Team;       // 组队模式的队伍 id (队名的语言 id), 0 为不组队
    }
}
