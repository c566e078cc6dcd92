// 服务器替身的入口: 按命令行参数启动, Ctrl+C 退出
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerOptions opts;
            try
            {
                opts = ServerOptions.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("用法: GameServer [--http 18001] [--team 18002] [--room 18003] [--team-open 秒] [--notice 目录] [--scroll-notice 秒] [--room-time 秒]");
                return 2;
            }
            var server = new Server(opts);
            server.Log = Console.WriteLine;
            server.Start();
            Console.WriteLine("服务器已启动: http 127.0.0.1:{0} 组队 127.0.0.1:{1} 房间 127.0.0.1:{2}", server.HttpPort, server.TeamPort, server.RoomPort);
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.Wait();
            server.Stop();
            return 0;
        }
    }
}
