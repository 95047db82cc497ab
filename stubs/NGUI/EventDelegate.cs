// Stand-in for NGUI: EventDelegate (a callback, or a target MonoBehaviour plus a method name,
// kept in List<EventDelegate> fields such as UIButton.onClick and UITweener.onFinished).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCachedCallback;
    public bool oneShot = false;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCachedCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCachedCallback = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCachedCallback = null; }
    }

    public bool isValid
    {
        get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    /// <summary>Runs the callback, or the target's parameterless method of that name.</summary>
    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
                BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (mi != null)
            {
                mi.Invoke(mi.IsStatic ? null : mTarget, null);
                return true;
            }
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback)
        {
            return mCachedCallback != null && mCachedCallback.Equals(obj);
        }
        EventDelegate del = obj as EventDelegate;
        if (del == null) return false;
        if (mCachedCallback != null || del.mCachedCallback != null)
        {
            return mCachedCallback != null && mCachedCallback.Equals(del.mCachedCallback);
        }
        return mTarget == del.mTarget && mMethodName == del.mMethodName;
    }

    public override int GetHashCode() { return 0; }

    /// <summary>Runs every delegate of the list; one-shot ones are removed first.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                del.Execute();
                continue;
            }
            del.Execute();
            // A handler may have removed itself or others.
            if (i < list.Count && list[i] == del) ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.isValid) return true;
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(callback)) return d;
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(ev)) return;
        }
        EventDelegate copy = ev.mCachedCallback != null ? new EventDelegate(ev.mCachedCallback) : new EventDelegate(ev.mTarget, ev.mMethodName);
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Equals(ev))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
