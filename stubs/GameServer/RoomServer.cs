// 房间服务器的替身: TCP 收发房间消息, UDP 收同一消息的另一份; 凭 /login 发的 key 登录, 个人登录都进开放的房间
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using usercmd;

namespace GameServer
{
    public class RoomServer
    {
        private const int TickMs = 50;
        private readonly Server server;
        public readonly List<Room> Rooms = new List<Room>();
        private readonly Dictionary<TcpConn, RoomPlayer> conns = new Dictionary<TcpConn, RoomPlayer>();
        private TcpListener listener;
        private UdpClient udp;
        private Timer timer;
        private uint nextConv = 1;
        public int FailConnects;            // 之后这么多次 /login 给出连不上的房间地址 (房间连接失败)

        public RoomServer(Server server)
        {
            this.server = server;
        }

        public int Start(int port)
        {
            listener = server.Listen(port, c =>
            {
                var conn = new TcpConn(c, server.Log);
                lock (server.Lock)
                {
                    conns[conn] = null;
                }
                conn.Run(OnMsg, OnClose);
            });
            port = Server.PortOf(listener);
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            UdpClient u = udp;
            Task.Run(() => ReceiveUdp(u));
            timer = new Timer(_ => Tick(), null, TickMs, TickMs);
            return port;
        }

        // 房间服务器关掉: 不再接受连接, 断开所有房间连接
        public void Stop()
        {
            listener.Stop();
            udp.Close();
            timer.Dispose();
            lock (server.Lock)
            {
                foreach (TcpConn c in conns.Keys)
                {
                    c.Close();
                }
                Rooms.Clear();
            }
        }

        public string Address()
        {
            if (FailConnects > 0)
            {
                FailConnects--;
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                l.Stop();
                return "127.0.0.1:" + Server.PortOf(l);
            }
            return "127.0.0.1:" + server.RoomPort;
        }

        public Room OpenRoom()
        {
            Room r = Rooms.Find(x => x.Open);
            if (r == null)
            {
                r = new Room(server, RoomMap.Load(1));
                Rooms.Add(r);
            }
            return r;
        }

        private void OnMsg(TcpConn conn, int id, byte[] body)
        {
            lock (server.Lock)
            {
                RoomPlayer p;
                conns.TryGetValue(conn, out p);
                if (id == 1 && p == null)
                {
                    Login(conn, TcpConn.Parse<MsgLogin>(body));
                }
                else if (p == null)
                {
                    conn.Close();
                }
                else
                {
                    p.Room.OnMsg(p, id, body);
                }
            }
        }

        private void OnClose(TcpConn conn)
        {
            lock (server.Lock)
            {
                RoomPlayer p;
                if (conns.Remove(conn, out p) && p != null)
                {
                    p.Room.Leave(p);
                }
            }
        }

        private void Login(TcpConn conn, MsgLogin msg)
        {
            RoomTicket t;
            if (msg.key == null || !server.RoomKeys.Remove(msg.key, out t))
            {
                server.Log("房间登录 key 无效");
                conn.Send(1, new MsgLoginResult { ok = false });
                conn.Close();
                return;
            }
            var p = new RoomPlayer { Conn = conn, Account = t.Account, Name = msg.name ?? t.Name, Carrer = msg.carrer, Team = t.Team, Conv = nextConv++ };
            conns[conn] = p;
            t.Account.Nick = p.Name;
            Room room = t.Room ?? OpenRoom();
            if (t.Model == 2)
            {
                room.Watch(p, t.Oid);
            }
            else
            {
                room.Enter(p);
            }
            conn.Send(1, new MsgLoginResult { ok = true, Address = "127.0.0.1:" + server.RoomPort, conv = p.Conv, MapId = room.Map.Id });
            server.Log("房间登录: " + t.Account.Name + " " + p.Name + " id " + p.Id);
        }

        // 客户端每条消息 TCP 与 UDP 各发一份 (conv, 消息号, 内容): 只按 TCP 那份处理, UDP 这份只认一下是谁
        private void ReceiveUdp(UdpClient u)
        {
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] d;
                try
                {
                    d = u.Receive(ref from);
                }
                catch (Exception)
                {
                    return;
                }
                uint conv = d.Length >= 6 ? BitConverter.ToUInt32(d, 0) : 0;
                lock (server.Lock)
                {
                    if (FindConv(conv) == null)
                    {
                        server.Log("UDP 未知 conv: " + conv);
                    }
                }
            }
        }

        private RoomPlayer FindConv(uint conv)
        {
            foreach (RoomPlayer p in conns.Values)
            {
                if (p != null && p.Conv == conv)
                {
                    return p;
                }
            }
            return null;
        }

        private void Tick()
        {
            lock (server.Lock)
            {
                foreach (Room r in Rooms.ToArray())
                {
                    try
                    {
                        r.Tick();
                    }
                    catch (Exception e)
                    {
                        server.Log("房间出错: " + e);
                    }
                }
            }
        }
    }
}
