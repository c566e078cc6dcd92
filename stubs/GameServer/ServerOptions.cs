// 服务器替身的启动参数 (端口为 0 时由系统选一个空闲端口)
namespace GameServer
{
    public class ServerOptions
    {
        public int HttpPort = 18001;
        public int TeamPort = 18002;
        public int RoomPort = 18003;
        public int TeamOpenDelay = 0;      // 组队服务器在启动多少秒后开放
        public string NoticeDir = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Notice");  // /notice/ 下的公告文件
        public int RoomTime = 300;         // 个人房间一局的秒数
        public int ScrollNotice = 0;       // 启动后这么多秒内登录组队服务器的人收到滚动公告 (0: 不发)

        public static ServerOptions Parse(string[] args)
        {
            var o = new ServerOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--http": o.HttpPort = int.Parse(v); break;
                    case "--team": o.TeamPort = int.Parse(v); break;
                    case "--room": o.RoomPort = int.Parse(v); break;
                    case "--team-open": o.TeamOpenDelay = int.Parse(v); break;
                    case "--notice": o.NoticeDir = v; break;
                    case "--scroll-notice": o.ScrollNotice = int.Parse(v); break;
                    case "--room-time": o.RoomTime = int.Parse(v); break;
                    default: throw new System.ArgumentException("未知参数: " + args[i]);
                }
            }
            if (args.Length % 2 != 0)
            {
                throw new System.ArgumentException("参数缺少值: " + args[args.Length - 1]);
            }
            return o;
        }
    }
}
