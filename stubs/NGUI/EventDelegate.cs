// 替身: NGUI 的 EventDelegate —— 包一个无参回调, 列表中逐个执行
using System.Collections.Generic;

/// <summary>
/// Wraps only a parameterless callback, whereas NGUI's EventDelegate can also name a target method
/// and pass it parameters.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool isValid { get { return mCallback != null; } }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    // 同一回调不重复添加
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        foreach (EventDelegate del in list)
            if (del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (!list.Contains(ev)) list.Add(ev);
    }

    // 执行时回调增删列表不影响本次; oneShot 的执行后移除
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }
}
