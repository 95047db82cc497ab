// Stand-in for NGUI: EventDelegate, written from the game's calls: a callback, or a target
// MonoBehaviour and the name of its parameterless method, kept in lists such as UIButton.onClick,
// UIToggle.onChange and UITweener.onFinished. A callback is in a list at most once; a one-shot
// entry leaves its list when it runs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot = false;

    readonly Callback m_Callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        m_Callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    bool Calls(Callback call)
    {
        return m_Callback != null && m_Callback.Equals(call);
    }

    void Run()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return;
        }
        if (target == null || string.IsNullOrEmpty(methodName))
            return;
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(methodName, any, null, System.Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(method.IsStatic ? null : target, null);
                return;
            }
        }
        Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType());
    }

    /// <summary>Runs the entries of the list in order; an entry that an earlier one took out of the list does not run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate entry in list.ToArray())
        {
            if (entry == null || !list.Contains(entry))
                continue;
            if (entry.oneShot)
                list.Remove(entry);
            entry.Run();
        }
    }

    /// <summary>The list then holds only the callback.</summary>
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return;
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>Adds the callback unless the list already holds it; returns its entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
            return null;
        EventDelegate entry = list.Find(e => e != null && e.Calls(callback));
        if (entry == null)
        {
            entry = new EventDelegate(callback);
            entry.oneShot = oneShot;
            list.Add(entry);
        }
        return entry;
    }

    public static void Add(List<EventDelegate> list, EventDelegate entry)
    {
        if (list != null && entry != null && !list.Contains(entry))
            list.Add(entry);
    }

    /// <summary>Takes the callback's entry out of the list; false when it held none.</summary>
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        return list.RemoveAll(e => e != null && e.Calls(callback)) > 0;
    }
}
