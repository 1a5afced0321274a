/*
 * Global messages by event name. AddListener registers a handler with no, one or two typed
 * arguments; Broadcast calls every handler of that name in the order added. A name nobody listens
 * to, with those arguments, does nothing.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Action handler) { OnListenerAdding(eventType, handler); }
    public static void AddListener<T>(string eventType, Action<T> handler) { OnListenerAdding(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Action<T, U> handler) { OnListenerAdding(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Action callback = GetListeners<Action>(eventType);
        if (callback != null) { callback(); }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Action<T> callback = GetListeners<Action<T>>(eventType);
        if (callback != null) { callback(arg1); }
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Action<T, U> callback = GetListeners<Action<T, U>>(eventType);
        if (callback != null) { callback(arg1, arg2); }
    }

    /// <summary>
    /// 登记监听，同名事件的参数类型必须一致
    /// </summary>
    private static void OnListenerAdding(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    /// <summary>
    /// 取得该事件的监听，没人监听返回null
    /// </summary>
    private static T GetListeners<T>(string eventType) where T : class
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d) || d == null) { return null; }
        return d as T;
    }
}
