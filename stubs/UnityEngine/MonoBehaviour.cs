// Stand-in for the Unity engine: Behaviour, MonoBehaviour (life cycle, Invoke, coroutines) and the
// yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// AsyncOperation). The frame loop that drives them is EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                EngineLoop.SyncComponent(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;     // Awake ran
        internal bool m_onEnabled;  // OnEnable ran and OnDisable not since
        internal bool m_started;    // Start ran


        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = EngineLoop.CallMethod(this, methodName, value, true);
            if (result is IEnumerator routine)
                return EngineLoop.StartCoroutine(this, routine, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.m_routine == routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.m_methodName == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_done;
        internal int m_waitFrame;          // resume in a frame numbered at least this
        internal float m_waitTime;         // and at Time.time at least this
        internal bool m_endOfFrame;        // resume at the end of the frame
        internal Func<bool> m_waitUntil;   // nested coroutine, WWW, AsyncOperation

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// EngineLoop gives this yield no special handling: the coroutine resumes next frame after
    /// Update, not after FixedUpdate as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // Done when isDone; AsyncOperations made by the stand-in finish on the next frame.
    public class AsyncOperation : YieldInstruction
    {
        internal int m_doneFrame;

        public AsyncOperation() { m_doneFrame = Time.frameCount + 1; }

        public virtual bool isDone { get { return Time.frameCount >= m_doneFrame; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
    }
}
