/*
 * Moves work between threads: RunAsync runs an action on the thread pool and logs any exception,
 * and QueueOnMainThread collects actions that Tick runs on the main thread each frame.
 */
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// 工作线程与主线程之间的切换: RunAsync 在工作线程执行, QueueOnMainThread 的动作由 Tick 在主线程每帧执行.
/// </summary>
public static class Loom
{
    private static readonly List<Action> s_actions = new List<Action>();

    public static void RunAsync(Action action)
    {
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debuger.LogError("[Loom.RunAsync() => " + e + "]");
            }
        });
    }

    public static void QueueOnMainThread(Action action)
    {
        lock (s_actions)
        {
            s_actions.Add(action);
        }
    }

    public static void Tick()
    {
        Action[] running;
        lock (s_actions)
        {
            // Copying and clearing under the lock lets the actions run outside it, so an action
            // may queue another one, which then runs on the next Tick.
            running = s_actions.ToArray();
            s_actions.Clear();
        }
        for (int i = 0; i < running.Length; i++)
        {
            running[i]();
        }
    }
}
