// 引擎替身: 帧循环与宿主接口 (EngineHost), Time, Input, KeyCode
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourceFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static Vector3 MousePosition { get; set; }
        public static bool QuitRequested { get; private set; }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static double s_last;

        internal static void QueueDestroy(Object obj) { s_destroyQueue.Add(obj); }

        public static void PressKey(KeyCode key) { Input.Press(key, true); }
        public static void ReleaseKey(KeyCode key) { Input.Press(key, false); }

        // 一帧: 新行为的 Start, Update, 协程, LateUpdate, 帧末协程, 帧末销毁
        public static void RunFrame()
        {
            double now = s_clock.Elapsed.TotalSeconds;
            // deltaTime is the wall-clock time since the last frame, capped at Unity's default
            // maximumDeltaTime of 1/3 s, and there is no timeScale here to apply.
            Time.deltaTime = Time.frameCount == 0 ? 0.02f : Math.Min((float)(now - s_last), 0.3333333f);
            s_last = now;
            // Time.time adds up the capped delta, and fixedTime then catches up in fixedDeltaTime
            // steps. No FixedUpdate messages are sent, unlike Unity, which calls FixedUpdate once
            // per step.
            Time.time += Time.deltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time) Time.fixedTime += Time.fixedDeltaTime;
            Time.frameCount++;
            Input.NextFrame();

            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_objects.RemoveAll(g => g.m_destroyed);
            var list = s_behaviours.ToArray();
            foreach (var b in list)
                if (!b.m_started && b.Running) { b.m_started = true; b.Call("Start", null, false); }
            foreach (var b in list) if (b.m_started && b.Running) b.Call("Update", null, false);
            TickCoroutines(false);
            foreach (var b in list) if (b.m_started && b.Running) b.Call("LateUpdate", null, false);
            TickCoroutines(true);

            var dead = s_destroyQueue.ToArray();
            s_destroyQueue.Clear();
            foreach (var o in dead) Object.DestroyImmediate(o);
        }

        static void TickCoroutines(bool endOfFrame)
        {
            for (int i = 0; i < s_coroutines.Count; i++) s_coroutines[i].Tick(endOfFrame);
            s_coroutines.RemoveAll(c => c.done);
        }

        // 退出: 每个行为的 OnApplicationQuit, 保存 PlayerPrefs; 宿主看 QuitRequested 结束循环
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var b in s_behaviours.ToArray()) if (!b.m_destroyed) b.Call("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)EngineHost.s_clock.Elapsed.TotalSeconds; } }
    }

    public static class Input
    {
        static readonly object s_lock = new object();
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_nextDown = new HashSet<KeyCode>(), s_nextUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }

        internal static void Press(KeyCode key, bool down)
        {
            lock (s_lock)
            {
                if (down ? s_held.Add(key) : s_held.Remove(key)) (down ? s_nextDown : s_nextUp).Add(key);
            }
        }
        // 按下/松开只在其后的第一帧里算 Down/Up
        internal static void NextFrame()
        {
            lock (s_lock)
            {
                s_down = s_nextDown; s_up = s_nextUp;
                s_nextDown = new HashSet<KeyCode>(); s_nextUp = new HashSet<KeyCode>();
            }
        }

        public static bool GetKey(KeyCode key) { lock (s_lock) return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { lock (s_lock) return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { lock (s_lock) return s_up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyOf(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyOf(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyOf(name)); }

        static KeyCode KeyOf(string name)
        {
            string n = name.ToLowerInvariant();
            KeyCode k;
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
            }
            if (Enum.TryParse(n.Replace(" ", ""), true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    /// <summary>
    /// Holds only a subset of Unity's KeyCode values, with the same numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    }
}
