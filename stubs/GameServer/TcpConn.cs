// 一条 TCP 连接: 4 字节小端长度, 2 字节小端消息号, protobuf 消息体
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using ProtoBuf;
using ProtoBuf.Meta;

namespace GameServer
{
    public class TcpConn
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly Action<string> log;
        public Account Account;

        public TcpConn(TcpClient c, Action<string> log)
        {
            client = c;
            stream = c.GetStream();
            this.log = log;
        }

        public void Run(Action<TcpConn, int, byte[]> onMsg, Action<TcpConn> onClose)
        {
            try
            {
                var head = new byte[4];
                while (true)
                {
                    stream.ReadExactly(head, 0, 4);
                    var buf = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
                    stream.ReadExactly(buf, 0, buf.Length);
                    onMsg(this, buf[0] | buf[1] << 8, buf.AsSpan(2).ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            catch (Exception e)
            {
                log("连接出错: " + e);
            }
            finally
            {
                Close();
                if (onClose != null)
                {
                    onClose(this);
                }
            }
        }

        public void Send(int id, object msg)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[6], 0, 6);
            RuntimeTypeModel.Default.Serialize(ms, msg);
            var b = ms.ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(b, b.Length - 4);
            b[4] = (byte)id;
            b[5] = (byte)(id >> 8);
            try
            {
                lock (sendLock)
                {
                    stream.Write(b, 0, b.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        public void Close()
        {
            client.Close();
        }

        public static T Parse<T>(byte[] body)
        {
            return Serializer.Deserialize<T>(new MemoryStream(body));
        }
    }
}
