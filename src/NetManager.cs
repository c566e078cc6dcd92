/*
 * Runs one server connection; instance and instanceTeam are two separate connections, each with
 * its own handler registry. Connect starts a background thread that connects and then reads frames
 * into m_recvQueue. Update, called each frame on the main thread, passes the queued messages to
 * MessageData and treats a close mark or a receive timeout as OnClosed. The lock on m_recvQueue
 * also guards m_client, m_blConnected and m_lastRecvTick between the two threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityNetwork;

/// <summary>
/// 一条服务器连接: TCP 帧 = 4字节小端长度(其后内容) + 2字节小端消息号 + protobuf; 收线程入队, Update 在主线程分发.
/// ConnectUDP 之后消息另以 UDP 报文(4字节小端 conv + 2字节小端消息号 + protobuf)发出, 回包仍走 TCP.
/// </summary>
public class NetManager
{
    public static NetManager instance { get; private set; } = new NetManager();
    public static NetManager instanceTeam { get; private set; } = new NetManager();

    private const float HeartInterval = 2f;          // 心跳间隔(秒), 乘 HaertTimeScale
    private const long NetCheckTimeOut = 10000;      // StartTimeNetCheck 后多久收不到消息算断线(毫秒)
    public const uint HttpFailCode = 79995;          // 本地 HTTP 失败码, ErrCodeTips 对它不提示
    /// <summary>
    /// Queued in place of a message id to tell the main thread that the receive loop has ended;
    /// real ids are read as ushort and are never negative.
    /// </summary>
    private const int CloseMark = -1;
    private static readonly HttpClient s_http = new HttpClient();

    private readonly MessageData m_msgData = new MessageData();
    private readonly Queue<KeyValuePair<int, byte[]>> m_recvQueue = new Queue<KeyValuePair<int, byte[]>>();
    private readonly object m_sendLock = new object();
    private TcpClient m_client;
    private volatile bool m_blConnected;
    private UdpClient m_udp;
    private uint m_conv;
    private Action m_onClose;
    private Type m_httpErrorType = typeof(usercmd.RetErrorMsg);
    /// <summary>
    /// Counts the HTTP requests with a loading screen that are still running, so the screen closes
    /// only when the last of them returns.
    /// </summary>
    private int m_loadingCount;
    private bool m_blNetCheck;
    private long m_lastRecvTick;

    public MessageData getMessageData { get { return m_msgData; } }
    public bool isConnected { get { return m_blConnected; } }
    public bool LoginOk { get; set; }
    public bool isConnectedLoginOK { get { return isConnected && LoginOk; } }
    public float SendHeartTime { get; private set; }
    public float HaertTimeScale { get; set; } = 1f;
    // 下一次 httpRequest 是否显示加载界面; 每次请求后恢复为 true
    public bool NeedLoading { get; set; } = true;

    public void setSendHeartTime()
    {
        // Example: with HaertTimeScale 1 the next heartbeat is due 2 s from now, and with 0.5 it
        // is due after 1 s.
        SendHeartTime = Time.realtimeSinceStartup + HeartInterval * HaertTimeScale;
    }

    public void listenClose(Action onClosed)
    {
        m_onClose = onClosed;
    }

    public void RegHttpErrorType(Type t)
    {
        m_httpErrorType = t;
    }

    /// <summary>开始连接(后台线程), 调用方轮询 isConnected.</summary>
    public bool Connect(string ip, int port)
    {
        // Dropping the old connection first also throws away its queued messages and stops its
        // thread from delivering more.
        Disconnect(true);
        TcpClient client = new TcpClient();
        client.NoDelay = true;
        m_client = client;
        Thread th = new Thread(() => ReceiveLoop(client, ip, port));
        th.IsBackground = true;
        th.Start();
        return true;
    }

    private void ReceiveLoop(TcpClient client, string ip, int port)
    {
        try
        {
            client.Connect(ip, port);
        }
        catch (Exception e)
        {
            Debuger.LogWarning("[NetManager.Connect() => 连接失败 " + ip + ":" + port + " " + e.Message + "]");
            return;
        }
        lock (m_recvQueue)
        {
            // A Disconnect or a newer Connect during the connect attempt has replaced m_client, so
            // this old client closes itself without touching shared state.
            if (client != m_client)
            {
                client.Close();
                return;
            }
            m_lastRecvTick = Environment.TickCount64;
            m_blConnected = true;
        }
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[4];
            while (true)
            {
                ReadFull(stream, head, 4);
                // The length counts the 2-byte id plus the body: a length of 12 means the id and a
                // 10-byte body. A value under 2 cannot hold an id.
                int len = BitConverter.ToInt32(head, 0);
                if (len < 2)
                {
                    throw new IOException("帧长度错误: " + len);
                }
                byte[] frame = new byte[len];
                ReadFull(stream, frame, len);
                byte[] body = new byte[len - 2];
                Buffer.BlockCopy(frame, 2, body, 0, body.Length);
                lock (m_recvQueue)
                {
                    if (client != m_client)
                    {
                        return;
                    }
                    // Every frame, heartbeats included, refreshes the time that the net check
                    // compares against.
                    m_lastRecvTick = Environment.TickCount64;
                    m_recvQueue.Enqueue(new KeyValuePair<int, byte[]>(BitConverter.ToUInt16(frame, 0), body));
                }
            }
        }
        catch (Exception e)
        {
            lock (m_recvQueue)
            {
                // Only the current connection reports the loss; a stream closed by Disconnect ends
                // here silently because m_client has already changed.
                if (client == m_client)
                {
                    Debuger.LogWarning("[NetManager.ReceiveLoop() => 连接断开: " + e.Message + "]");
                    m_blConnected = false;
                    m_recvQueue.Enqueue(new KeyValuePair<int, byte[]>(CloseMark, null));
                }
            }
        }
    }

    private static void ReadFull(NetworkStream stream, byte[] buf, int len)
    {
        int off = 0;
        while (off < len)
        {
            // Read may return fewer bytes than asked for, so it loops until len bytes have
            // arrived; 0 means the other side closed.
            int n = stream.Read(buf, off, len - off);
            if (n <= 0)
            {
                throw new IOException("远端关闭连接");
            }
            off += n;
        }
    }

    /// <summary>主动断开, 不触发关闭回调; clearMsg 丢弃未处理的消息.</summary>
    public void Disconnect(bool clearMsg)
    {
        TcpClient client;
        lock (m_recvQueue)
        {
            client = m_client;
            m_client = null;
            m_blConnected = false;
            if (clearMsg)
            {
                m_recvQueue.Clear();
            }
        }
        // Closing outside the lock breaks the receive thread out of Read; its catch block then
        // finds that m_client has changed and stays silent.
        if (client != null)
        {
            client.Close();
        }
        LoginOk = false;
        m_blNetCheck = false;
        DisconnectUDP(true);
    }

    public void ConnectUDP(string ip, int port, uint conv)
    {
        DisconnectUDP(true);
        m_udp = new UdpClient();
        m_udp.Connect(ip, port);
        m_conv = conv;
    }

    public void DisconnectUDP(bool b)
    {
        if (m_udp != null)
        {
            m_udp.Close();
            m_udp = null;
        }
    }

    /// <summary>发消息; onlyTcp 为 true 时不另发 UDP 报文(心跳).</summary>
    public void Send(int id, object msg, bool onlyTcp = false)
    {
        MemoryStream ms = new MemoryStream();
        // Six placeholder bytes reserve the length and id fields, which are filled in after
        // serialising, once the size is known.
        ms.Write(new byte[6], 0, 6);
        ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg);
        byte[] data = ms.ToArray();
        // Example: a 10-byte protobuf body gives a 16-byte buffer whose length field is 12, the id
        // plus the body, which is what ReceiveLoop expects.
        BitConverter.GetBytes(data.Length - 4).CopyTo(data, 0);
        BitConverter.GetBytes((ushort)id).CopyTo(data, 4);
        // m_client is read only once, so a Disconnect on another thread cannot set it to null
        // between the check and the write.
        TcpClient client = m_client;
        if (client != null && m_blConnected)
        {
            try
            {
                lock (m_sendLock)
                {
                    client.GetStream().Write(data, 0, data.Length);
                }
            }
            catch (Exception e)
            {
                Debuger.LogWarning("[NetManager.Send() => 发送失败 id:" + id + " " + e.Message + "]");
            }
        }
        else
        {
            Debuger.LogWarning("[NetManager.Send() => 未连接, 丢弃消息 id:" + id + "]");
        }
        if (m_udp != null && !onlyTcp)
        {
            // This overwrites the length field in the same buffer, which is why the TCP write must
            // come first; the UDP datagram starts with conv instead.
            BitConverter.GetBytes(m_conv).CopyTo(data, 0);
            try
            {
                m_udp.Send(data, data.Length);
            }
            catch (Exception e)
            {
                Debuger.LogWarning("[NetManager.Send() => UDP发送失败 id:" + id + " " + e.Message + "]");
            }
        }
    }

    /// <summary>每帧在主线程调用: 分发收到的消息, 处理断线和网络检查.</summary>
    public void Update()
    {
        while (true)
        {
            KeyValuePair<int, byte[]> item;
            lock (m_recvQueue)
            {
                // Each message is taken out under the lock but dispatched outside it, so handlers
                // can Send, Connect or Disconnect without blocking the receive thread.
                if (m_recvQueue.Count == 0)
                {
                    break;
                }
                item = m_recvQueue.Dequeue();
            }
            if (item.Key == CloseMark)
            {
                // OnClosed clears the queue, so any messages behind the close mark are dropped and
                // the loop ends.
                OnClosed();
            }
            else
            {
                m_msgData.Dispatch(item.Key, item.Value);
            }
        }
        // Example: with the check on and no frame received for more than 10000 ms, the connection
        // is treated as lost even if the socket is still open.
        if (m_blNetCheck && m_blConnected && Environment.TickCount64 - m_lastRecvTick > NetCheckTimeOut)
        {
            Debuger.LogWarning("[NetManager.Update() => 超时未收到服务器消息, 断开]");
            OnClosed();
        }
    }

    private void OnClosed()
    {
        Disconnect(true);
        if (m_onClose != null)
        {
            m_onClose.Invoke();
        }
    }

    /// <summary>战斗场景建好后开始: 立即发心跳, 之后太久收不到消息就按断线处理.</summary>
    public void StartTimeNetCheck()
    {
        m_lastRecvTick = Environment.TickCount64;
        m_blNetCheck = true;
        // Zero puts the next heartbeat time in the past, so a heartbeat is due at once.
        SendHeartTime = 0f;
    }

    /// <summary>分发 FrameMsgSync 里的一条子消息, 与单独收到时相同.</summary>
    public void DoFrameMsg(int cmd, byte[] data)
    {
        m_msgData.Dispatch(cmd, data);
    }

    public void httpRequest<T>(string url, int cmd, Action<T, usercmd.RetErrorMsg> cb, params object[] kv)
    {
        HttpGet(url, cmd, kv, (ok, ms) =>
        {
            if (ok)
            {
                // ok means the first reply byte was 0; the rest is merged into a new T, so T needs
                // a public parameterless constructor.
                cb(ProtoBuf.Serializer.Merge(ms, (T)Activator.CreateInstance(typeof(T))), null);
            }
            else
            {
                // A network failure arrives as a null stream, which ReadError turns into
                // HttpFailCode.
                cb(default(T), ReadError(ms));
            }
        });
    }

    public void httpRequest(string url, int cmd, Action<usercmd.RetErrorMsg> cb, params object[] kv)
    {
        HttpGet(url, cmd, kv, (ok, ms) => cb(ReadError(ms)));
    }

    private usercmd.RetErrorMsg ReadError(MemoryStream ms)
    {
        if (ms == null)
        {
            return new usercmd.RetErrorMsg { RetCode = HttpFailCode };
        }
        // A registered type not derived from RetErrorMsg makes the as-cast return null.
        object err = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, Activator.CreateInstance(m_httpErrorType), m_httpErrorType);
        return err as usercmd.RetErrorMsg;
    }

    /// <summary>
    /// GET url?c=cmd&amp;k=v... 在工作线程执行; 回包首字节 0 = 正常消息, 1 = 错误消息.
    /// onReply(ok, body) 在主线程调用, 网络失败时 body 为 null.
    /// </summary>
    private void HttpGet(string url, int cmd, object[] kv, Action<bool, MemoryStream> onReply)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(url);
        sb.Append("?c=").Append(cmd);
        // kv is read as key, value pairs, and a key at the end without a value is ignored: cmd 5
        // with ("uid", 12) gives ?c=5&uid=12.
        for (int i = 0; i + 1 < kv.Length; i += 2)
        {
            sb.Append('&').Append(Uri.EscapeDataString(kv[i].ToString()))
              .Append('=').Append(Uri.EscapeDataString(Convert.ToString(kv[i + 1])));
        }
        string fullUrl = sb.ToString();
        // The flag is read and reset before the worker starts, so it applies to this request only.
        bool loading = NeedLoading;
        NeedLoading = true;
        if (loading)
        {
            m_loadingCount++;
            Singleton<LoadingMgr>.Instance.ShowLoadingContent("正在请求数据");
        }
        Loom.RunAsync(() =>
        {
            byte[] body = null;
            try
            {
                body = s_http.GetByteArrayAsync(fullUrl).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Debuger.LogWarning("[NetManager.httpRequest() => 请求失败 c=" + cmd + " " + e.Message + "]");
            }
            Loom.QueueOnMainThread(() =>
            {
                // Only requests that showed the loading screen count down here, which keeps the
                // count in step with the increment above.
                if (loading && --m_loadingCount == 0)
                {
                    Singleton<LoadingMgr>.Instance.CloseLoading();
                }
                // An empty reply is handled like a network failure, because it has no flag byte.
                if (body == null || body.Length == 0)
                {
                    onReply(false, null);
                    return;
                }
                // The stream starts after the flag byte: reply bytes 0, 8, 1 mean ok with body 8,
                // 1.
                onReply(body[0] == 0, new MemoryStream(body, 1, body.Length - 1));
            });
        });
    }
}
