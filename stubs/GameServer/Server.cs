// 游戏服务器的替身: 登录/HTTP, 组队与房间服务器, 状态只在内存里
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        public readonly ServerOptions Options;
        public Action<string> Log = s => { };
        public int HttpPort { get; private set; }
        public int TeamPort { get; private set; }
        public int RoomPort { get; private set; }

        // 所有状态都由 Lock 保护
        public readonly object Lock = new object();
        public readonly Dictionary<ulong, Account> Accounts = new Dictionary<ulong, Account>();
        public readonly Dictionary<string, Account> Sessions = new Dictionary<string, Account>();
        public readonly Dictionary<string, Account> TeamKeys = new Dictionary<string, Account>();
        public readonly Dictionary<string, RoomTicket> RoomKeys = new Dictionary<string, RoomTicket>();
        public readonly Dictionary<ulong, TcpConn> TeamOnline = new Dictionary<ulong, TcpConn>();
        public DateTime TeamOpenAt;
        private ulong nextId = 10001;

        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly HashSet<TcpClient> clients = new HashSet<TcpClient>();
        private readonly HttpFront http;
        private readonly TeamServer team;
        public readonly RoomServer RoomServer;

        public Server(ServerOptions options)
        {
            Options = options ?? new ServerOptions();
            http = new HttpFront(this);
            team = new TeamServer(this);
            RoomServer = new RoomServer(this);
        }

        public void Start()
        {
            TeamOpenAt = DateTime.Now.AddSeconds(Options.TeamOpenDelay);
            HttpPort = PortOf(Listen(Options.HttpPort, http.Serve));
            TeamPort = PortOf(Listen(Options.TeamPort, c => new TcpConn(c, Log).Run(team.OnMsg, team.OnClose)));
            RoomPort = RoomServer.Start(Options.RoomPort);
        }

        public void Stop()
        {
            lock (clients)
            {
                foreach (var l in listeners)
                {
                    l.Stop();
                }
                foreach (var c in clients)
                {
                    c.Close();
                }
                clients.Clear();
            }
            RoomServer.Stop();
        }

        public TcpListener Listen(int port, Action<TcpClient> serve)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            listeners.Add(l);
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient c;
                    try
                    {
                        c = await l.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    lock (clients)
                    {
                        clients.Add(c);
                    }
                    _ = Task.Run(() =>
                    {
                        try
                        {
                            serve(c);
                        }
                        finally
                        {
                            c.Close();
                            lock (clients)
                            {
                                clients.Remove(c);
                            }
                        }
                    });
                }
            });
            return l;
        }

        public static int PortOf(TcpListener l)
        {
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        // name 为空时是游客账号, 账号名取它的 Id
        public Account NewAccount(string name, string password)
        {
            ulong id = nextId++;
            if (name == null)
            {
                name = id.ToString();
                while (FindAccount(name) != null)
                {
                    name = "_" + name;
                }
            }
            var acc = new Account { Id = id, Name = name, Password = password };
            Accounts[id] = acc;
            return acc;
        }

        public Account FindAccount(string name)
        {
            foreach (var a in Accounts.Values)
            {
                if (a.Name == name)
                {
                    return a;
                }
            }
            return null;
        }

        public Account GetAccount(ulong id)
        {
            Account a;
            Accounts.TryGetValue(id, out a);
            return a;
        }

        // 关系列表与组队好友列表共用的玩家状态 (PlayerGameState): 2 房间里的玩家, 4 观战, 1 在线 (已登录组队服务器), 0 离线
        public uint State(Account a)
        {
            if (RoomServer.Rooms.Exists(r => r.Players.Values.Any(p => p.Account == a)))
            {
                return 2;
            }
            if (RoomServer.Rooms.Exists(r => r.Watchers.Any(p => p.Account == a)))
            {
                return 4;
            }
            return TeamOnline.ContainsKey(a.Id) ? 1u : 0u;
        }

        public static string NewKey()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
