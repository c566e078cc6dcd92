// 登录服务器的 HTTP 前端: /msg /accopt /changetel /login 与 /notice/ 文件
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtoBuf.Meta;
using usercmd;

namespace GameServer
{
    public class HttpFront
    {
        private readonly Server server;
        private readonly MsgCommands commands;

        public HttpFront(Server server)
        {
            this.server = server;
            commands = new MsgCommands(server);
        }

        public void Serve(TcpClient c)
        {
            var stream = c.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            string line = reader.ReadLine();
            if (line == null || line.Split(' ').Length < 3)
            {
                return;
            }
            string target = line.Split(' ')[1];
            string sid = null, h;
            while (!string.IsNullOrEmpty(h = reader.ReadLine()))
            {
                if (h.StartsWith("Cookie:", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var part in h.Substring(7).Split(';'))
                    {
                        if (part.Trim().StartsWith("sid="))
                        {
                            sid = part.Trim().Substring(4);
                        }
                    }
                }
            }
            var q = new HttpRequest();
            int qi = target.IndexOf('?');
            q.Path = qi < 0 ? target : target.Substring(0, qi);
            foreach (var kv in (qi < 0 ? string.Empty : target.Substring(qi + 1)).Split('&'))
            {
                int e = kv.IndexOf('=');
                if (e > 0)
                {
                    q.Query[WebUtility.UrlDecode(kv.Substring(0, e))] = WebUtility.UrlDecode(kv.Substring(e + 1));
                }
            }
            byte[] body = null;
            string type = "application/octet-stream";
            lock (server.Lock)
            {
                if (sid != null)
                {
                    server.Sessions.TryGetValue(sid, out q.Caller);
                }
                if (q.Path == "/msg" || q.Path == "/accopt" || q.Path == "/changetel")
                {
                    body = Encode(commands.Handle((int)q.L("c"), q));
                }
                else if (q.Path == "/login")
                {
                    body = Encoding.UTF8.GetBytes(commands.RoomLogin(q));
                    type = "application/json";
                }
            }
            if (body == null && q.Path.StartsWith("/notice/"))
            {
                body = ReadNotice(q.Path.Substring(8));
                type = "text/plain; charset=utf-8";
            }
            server.Log("http " + target);
            var head = new StringBuilder(body == null ? "HTTP/1.1 404 Not Found\r\n" : "HTTP/1.1 200 OK\r\n");
            body = body ?? new byte[0];
            head.Append("Content-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n");
            if (q.NewSession != null)
            {
                head.Append("Set-Cookie: sid=" + q.NewSession + "; Path=/\r\n");
            }
            var hb = Encoding.ASCII.GetBytes(head.Append("\r\n").ToString());
            stream.Write(hb, 0, hb.Length);
            stream.Write(body, 0, body.Length);
        }

        // 状态字节 0 后跟应答消息; 1 后跟 RetErrorMsg (RetCode 非 0)
        private static byte[] Encode(object reply)
        {
            var ms = new MemoryStream();
            var err = reply as RetErrorMsg;
            ms.WriteByte((byte)(err != null && err.RetCode != 0 ? 1 : 0));
            RuntimeTypeModel.Default.Serialize(ms, reply);
            return ms.ToArray();
        }

        private byte[] ReadNotice(string name)
        {
            if (server.Options.NoticeDir == null || name.Length == 0 || name != Path.GetFileName(name))
            {
                return null;
            }
            string file = Path.Combine(server.Options.NoticeDir, name);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
