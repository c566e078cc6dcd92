/*
 * Millisecond timers measured in real time. AddTimer records a due time and returns an id, and
 * DelTimer forgets it. Each Tick collects the due timers into a separate list, runs them earliest
 * first, reschedules repeating ones and drops one-shot ones. Because callbacks run while that list
 * is walked rather than the dictionary, they may add or delete timers freely. A timer added during
 * a Tick first runs on a later Tick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 毫秒定时器: AddTimer(延迟, 间隔, 回调), 间隔为0只执行一次; 由 MainEntry 每帧调用 Tick, 按真实时间计时
/// </summary>
public static class TimerHeap
{
    private class TimerData
    {
        public uint m_id;
        public double m_nextMs;
        public int m_intervalMs;
        public Action m_callBack;
    }

    private static uint _nextId = 1;
    private static Dictionary<uint, TimerData> _dictTimer = new Dictionary<uint, TimerData>();
    //每帧复用的到期列表
    private static List<TimerData> _lstDue = new List<TimerData>();

    private static double NowMs
    {
        // realtimeSinceStartup is unscaled, so timers keep running while Time.timeScale is 0.
        get { return Time.realtimeSinceStartup * 1000.0; }
    }

    public static uint AddTimer(uint startMs, int intervalMs, Action callBack)
    {
        TimerData timer = new TimerData();
        // Ids start at 1 and only grow, so 0 never names a live timer.
        timer.m_id = _nextId++;
        timer.m_nextMs = NowMs + startMs;
        timer.m_intervalMs = intervalMs;
        timer.m_callBack = callBack;
        _dictTimer.Add(timer.m_id, timer);
        return timer.m_id;
    }

    public static void DelTimer(uint id)
    {
        _dictTimer.Remove(id);
    }

    public static void Tick()
    {
        double now = NowMs;
        _lstDue.Clear();
        foreach (TimerData timer in _dictTimer.Values)
        {
            if (timer.m_nextMs <= now)
                _lstDue.Add(timer);
        }
        //先到期的先执行
        _lstDue.Sort((a, b) => a.m_nextMs != b.m_nextMs ? a.m_nextMs.CompareTo(b.m_nextMs) : a.m_id.CompareTo(b.m_id));
        for (int i = 0; i < _lstDue.Count; i++)
        {
            TimerData timer = _lstDue[i];
            //前面的回调可能已删除它
            if (!_dictTimer.ContainsKey(timer.m_id))
                continue;
            if (timer.m_intervalMs > 0)
            {
                // A repeating timer keeps its phase; after a stall it skips ahead instead of
                // firing once per missed slot. Example: due at 1000, interval 100, now 1350. 1100
                // is still <= 1350, so the next due time becomes 1450.
                timer.m_nextMs += timer.m_intervalMs;
                if (timer.m_nextMs <= now)
                    timer.m_nextMs = now + timer.m_intervalMs;
            }
            else
            {
                // A zero or negative interval means one-shot. It is removed before its callback,
                // so DelTimer on its own id inside the callback is harmless.
                _dictTimer.Remove(timer.m_id);
            }
            // If a callback throws, the remaining due timers wait for the next Tick.
            timer.m_callBack();
        }
    }
}
