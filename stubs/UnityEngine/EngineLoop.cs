// Stand-in for the Unity engine's player loop: EngineLoop runs one frame per RunFrame call (the Player
// calls it about 30 times a second, tests call it directly). Order in a frame: time advances; Start of
// behaviours not yet started; FixedUpdate; Update; due Invokes; coroutines; LateUpdate; OnGUI;
// coroutines waiting for the end of the frame; due Destroys; a level load (Application.LoadLevel:
// every root object not kept by DontDestroyOnLoad is destroyed); OnApplicationQuit once after
// Application.Quit. Life-cycle methods are found by reflection at any visibility; an exception in one
// is written to standard error (as Unity logs it), kept in LastException, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
            public int Frame;
            public bool Cancelled;
        }

        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        static string s_pendingLevel;
        static bool s_quitSent;

        /// <summary>The folder Resources.Load reads (src/Resources).</summary>
        public static string ResourcesPath { get; set; } = "Resources";

        /// <summary>Set by Application.Quit: the Player stops its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The last exception thrown by game code that the loop caught and logged.</summary>
        public static Exception LastException { get; private set; }

        /// <summary>The scene's root GameObjects (loaded prefabs are not in the scene).</summary>
        public static IEnumerable<GameObject> RootObjects
        {
            get { return s_roots.FindAll(go => !go.m_destroyed); }
        }

        /// <summary>Runs one frame.</summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    if (CallMethod(mb, "Start", null, false) is IEnumerator routine)
                        StartCoroutine(mb, routine, "Start");
                }
            // FixedUpdate runs exactly once per RunFrame, whatever deltaTime is. Unity runs it
            // zero or more times per frame to keep a fixed time step.
            CallAll("FixedUpdate");
            CallAll("Update");
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.Cancelled || e.Owner.m_destroyed)
                    e.Cancelled = true;
                else if (Time.time >= e.Due && Time.frameCount > e.Frame)
                {
                    if (e.Repeat >= 0f)
                        e.Due += Math.Max(e.Repeat, 0.0001f);
                    else
                        e.Cancelled = true;
                    CallMethod(e.Owner, e.Method, null, false);
                }
            }
            s_invokes.RemoveAll(e => e.Cancelled);
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done || c.m_endOfFrame)
                    continue;
                if (c.m_owner.m_destroyed)
                    c.m_done = true;
                else if (Time.frameCount >= c.m_waitFrame && Time.time >= c.m_waitTime && (c.m_waitUntil == null || c.m_waitUntil()))
                    Step(c);
            }
            CallAll("LateUpdate");
            // OnGUI is called once per frame here. Unity calls it once for each GUI event, so at
            // least twice a frame (layout and repaint).
            CallAll("OnGUI");
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.m_endOfFrame)
                {
                    if (c.m_owner.m_destroyed)
                        c.m_done = true;
                    else
                        Step(c);
                }
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (var d in s_destroys.ToArray())
                if (Time.time >= d.Value)
                {
                    s_destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            if (s_pendingLevel != null)
            {
                Application.loadedLevelName = s_pendingLevel;
                s_pendingLevel = null;
                Time.LevelLoaded();
                foreach (GameObject root in s_roots.ToArray())
                    if (!root.m_dontDestroyOnLoad)
                        DestroyNow(root);
            }
            if (QuitRequested && !s_quitSent)
            {
                s_quitSent = true;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (!mb.m_destroyed)
                        CallMethod(mb, "OnApplicationQuit", null, false);
            }
        }

        /// <summary>Destroys every object and clears the loop's state (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray())
                DestroyNow(root);
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_pendingLevel = null;
            s_quitSent = false;
            QuitRequested = false;
            LastException = null;
            Time.Reset();
            Random.seed = Random.DefaultSeed;
            Application.loadedLevelName = string.Empty;
            Resources.Clear();
            PlayerPrefs.Clear();
            GUI.Clear();
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.isActiveAndEnabled)
                    CallMethod(mb, method, null, false);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            LastException = e;
            Console.Error.WriteLine(e);
        }

        // ---- objects ----

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_roots.ToArray())
                AddTree(root, list);
            return list;
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            if (go.m_destroyed)
                return;
            list.Add(go);
            foreach (Transform child in go.m_transform.m_children)
                AddTree(child.m_gameObject, list);
        }

        internal static bool IsBaseClass(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        internal static void Register(GameObject go, bool sync)
        {
            if (go.m_transform.m_parent == null && !go.m_asset)
                s_roots.Add(go);
            if (sync)
                SyncActivation(go);
        }

        internal static void AddBehaviour(MonoBehaviour mb) { s_behaviours.Add(mb); }

        internal static void ParentChanged(GameObject go, bool wasRoot)
        {
            if (wasRoot)
                s_roots.Remove(go);
            if (go.m_transform.m_parent == null && !go.m_asset && !go.m_destroyed)
                s_roots.Add(go);
            SyncActivation(go);
        }

        // Brings every behaviour under go in line with its activity: Awake, OnEnable, OnDisable.
        internal static void SyncActivation(GameObject go)
        {
            var list = new List<GameObject>();
            AddTree(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.m_components.ToArray())
                    SyncComponent(c);
        }

        internal static void SyncComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.m_destroyed)
                return;
            if (!mb.m_awoken && mb.m_gameObject.activeInHierarchy)
            {
                mb.m_awoken = true;
                CallMethod(mb, "Awake", null, false);
            }
            bool active = mb.m_gameObject.activeInHierarchy;
            bool enable = active && mb.m_awoken && mb.m_enabled && !mb.m_destroyed;
            if (enable && !mb.m_onEnabled)
            {
                mb.m_onEnabled = true;
                CallMethod(mb, "OnEnable", null, false);
            }
            else if (!enable && mb.m_onEnabled)
            {
                mb.m_onEnabled = false;
                CallMethod(mb, "OnDisable", null, false);
            }
            if (!active)
                StopCoroutines(mb, co => true);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                AddTree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_onEnabled)
                        {
                            mb.m_onEnabled = false;
                            CallMethod(mb, "OnDisable", null, false);
                        }
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
                            CallMethod(mb, "OnDestroy", null, false);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_components)
                        c.m_destroyed = true;
                    g.m_destroyed = true;
                }
                Transform parent = go.m_transform.m_parent;
                if (parent != null)
                    parent.m_children.Remove(go.m_transform);
                else
                    s_roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_onEnabled)
                    {
                        mb.m_onEnabled = false;
                        CallMethod(mb, "OnDisable", null, false);
                    }
                    if (mb.m_awoken)
                        CallMethod(mb, "OnDestroy", null, false);
                }
                comp.m_destroyed = true;
                comp.m_gameObject?.m_components.Remove(comp);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        internal static void LoadLevel(string name) { s_pendingLevel = name; }

        // ---- reflection calls ----

        static MethodInfo[] FindMethods(Type type, string name)
        {
            var key = (type, name);
            if (!s_methods.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition)
                            list.Add(m);
                found = list.ToArray();
                s_methods[key] = found;
            }
            return found;
        }

        // Calls target's method of that name: with value when one parameter takes it (or withArg), else
        // without parameters. Returns the method's result; null when there is no such method.
        internal static object CallMethod(Component target, string name, object value, bool withArg)
        {
            TryCall(target, name, value, withArg, out object result);
            return result;
        }

        // SendMessage's call: true when target has the method.
        internal static bool CallMessage(Component target, string name, object value)
        {
            return TryCall(target, name, value, value != null, out _);
        }

        static bool TryCall(Component target, string name, object value, bool withArg, out object result)
        {
            result = null;
            MethodInfo[] methods = FindMethods(target.GetType(), name);
            if (methods.Length == 0)
                return false;
            MethodInfo pick = null;
            object[] args = null;
            if (withArg)
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        pick = m;
                        args = new[] { value };
                        break;
                    }
                }
            if (pick == null)
                pick = Array.Find(methods, m => m.GetParameters().Length == 0);
            if (pick == null)
                return false;
            try
            {
                result = pick.Invoke(target, args);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat, Frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
                if (e.Owner == owner && (method == null || e.Method == method))
                    e.Cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_invokes.Exists(e => !e.Cancelled && e.Owner == owner && (method == null || e.Method == method));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_coroutines)
                if (c.m_owner == owner && match(c))
                    c.m_done = true;
        }

        static void Step(Coroutine c)
        {
            c.m_endOfFrame = false;
            c.m_waitUntil = null;
            c.m_waitTime = 0f;
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || c.m_done)
            {
                c.m_done = true;
                return;
            }
            object y = c.m_routine.Current;
            // Any yield that none of the branches below matches, WaitForFixedUpdate included,
            // resumes in the next frame's coroutine pass after Update. Unity resumes a
            // WaitForFixedUpdate right after FixedUpdate instead.
            c.m_waitFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w)
                c.m_waitTime = Time.time + w.m_seconds;
            else if (y is WaitForEndOfFrame)
                c.m_endOfFrame = true;
            else if (y is Coroutine inner)
                c.m_waitUntil = () => inner.m_done;
            else if (y is WWW www)
                c.m_waitUntil = () => www.isDone;
            else if (y is AsyncOperation op)
                c.m_waitUntil = () => op.isDone;
            else if (y is IEnumerator nested)
            {
                Coroutine child = StartCoroutine(c.m_owner, nested, null);
                c.m_waitUntil = () => child == null || child.m_done;
            }
        }
    }
}
