/*
 * Maps message ids to handlers that turn a protobuf body into the registered type before calling
 * the typed handler.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityNetwork
{
    /// <summary>
    /// 消息号 -> (消息类型, 处理函数) 的注册表, 每个 NetManager 一份.
    /// </summary>
    public class MessageData
    {
        private readonly Dictionary<int, Action<byte[]>> m_handles = new Dictionary<int, Action<byte[]>>();

        public void RegHandle<T>(int id, Action<T> handler) where T : new()
        {
            // Registering an id again replaces its handler; a null body is read as empty, which
            // gives a new T with default fields.
            m_handles[id] = (data) => handler(ProtoBuf.Serializer.Merge(new MemoryStream(data ?? new byte[0]), new T()));
        }

        /// <summary>把消息体解成注册的类型并调用处理函数(主线程).</summary>
        public void Dispatch(int id, byte[] data)
        {
            Action<byte[]> handle;
            if (!m_handles.TryGetValue(id, out handle))
            {
                Debuger.LogWarning("[MessageData.Dispatch() => 未注册的消息 id:" + id + "]");
                return;
            }
            handle(data);
        }
    }
}
