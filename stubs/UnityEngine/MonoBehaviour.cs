// 引擎替身: UnityEngine.MonoBehaviour 的生命周期消息与协程 (WaitForSeconds, WaitForEndOfFrame, AsyncOperation, Coroutine)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_onEnabled, m_started;
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        // 可跑 Start/Update: 已 Awake, 启用, 物体在场景中且激活
        internal bool Running { get { return !m_destroyed && m_awoken && m_enabled && m_go.Live; } }

        internal void Wake()
        {
            if (m_destroyed) return;
            if (!m_awoken) { m_awoken = true; Call("Awake", null, false); }
            if (m_enabled && !m_onEnabled && !m_destroyed && m_go.Live) { m_onEnabled = true; Call("OnEnable", null, false); }
        }
        internal void Sleep()
        {
            if (!m_onEnabled) return;
            m_onEnabled = false;
            Call("OnDisable", null, false);
        }

        // 按名字反射调用(任意可见性); 异常像引擎那样记到控制台后继续
        internal void Call(string name, object arg, bool withArg)
        {
            var type = GetType();
            MethodInfo m;
            string key = type.FullName + ":" + name + (withArg ? "/1" : "");
            lock (s_methods)
            {
                if (!s_methods.TryGetValue(key, out m))
                {
                    for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (mi.Name == name && mi.GetParameters().Length <= (withArg ? 1 : 0)) { m = mi; break; }
                    s_methods[key] = m;
                }
            }
            if (m == null) return;
            try
            {
                var r = m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { arg } : null);
                if (r is IEnumerator) StartCoroutine((IEnumerator)r);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
        }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error. This stub
        /// always registers it and runs it to its first yield at once, and only the next Tick ends
        /// it if the object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            EngineHost.s_coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineHost.s_coroutines) if (c.owner == this && c.root == routine) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in EngineHost.s_coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // 异步操作: 在 doneFrame 那一帧(或之后)完成
    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame;
        public bool isDone { get { return Time.frameCount >= doneFrame; } }
        /// <summary>
        /// progress is only 0 or 1 here, while Unity reports values in between as the operation
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal Coroutine() { }

        // 每帧调用两次: 普通阶段与帧末阶段
        internal void Tick(bool endOfFrame)
        {
            if (done) return;
            if (owner.m_destroyed || !owner.m_go.activeInHierarchy) { done = true; return; }
            if (wait is WaitForEndOfFrame) { if (!endOfFrame) return; }
            else if (endOfFrame || frame == Time.frameCount) return;
            else if (wait is WaitForSeconds) { if (Time.time < until) return; }
            else if (wait is AsyncOperation) { if (!((AsyncOperation)wait).isDone) return; }
            else if (wait is WWW) { if (!((WWW)wait).isDone) return; }
            else if (wait is Coroutine) { if (!((Coroutine)wait).done) return; }
            Advance();
        }

        internal void Advance()
        {
            frame = Time.frameCount;
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                wait = y;
                if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            done = true;
        }
    }
}
