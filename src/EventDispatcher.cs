/*
 * Keeps one multicast delegate per event type string; adding combines a listener onto it, removing
 * subtracts it, and dispatch invokes the delegate for evt.Type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 全局事件派发: 按事件类型字符串登记监听, 派发时按登记顺序调用
/// </summary>
public class EventDispatcher : Singleton<EventDispatcher>
{
    private Dictionary<string, Action<BaseEvent>> _dictListener = new Dictionary<string, Action<BaseEvent>>();

    public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        Action<BaseEvent> old;
        _dictListener.TryGetValue(type, out old);
        // A missing entry gives null, and null + listener is just listener; adding the same
        // listener twice makes it run twice.
        _dictListener[type] = old + listener;
    }

    public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        Action<BaseEvent> old;
        if (_dictListener.TryGetValue(type, out old))
        {
            // Removing the last listener stores null instead of deleting the key, which is why
            // DispatchEvent checks for null.
            _dictListener[type] = old - listener;
        }
    }

    public void DispatchEvent(BaseEvent evt)
    {
        Action<BaseEvent> listener;
        //监听者在回调中增删不影响本次派发
        if (_dictListener.TryGetValue(evt.Type, out listener) && listener != null)
        {
            listener(evt);
        }
    }
}
