// Stand-in for Unity's MonoBehaviour: coroutines and Invoke on simulated time (run by EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal Coroutine m_WaitFor;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Messages.CallWithArg(this, methodName, value, value != null);
            if (r is IEnumerator e) return Coroutines.Start(this, e, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) Coroutines.Stop(c);
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (ReferenceEquals(c.m_Root, routine)) Coroutines.Stop(c);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutines.Stop(routine); }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) Coroutines.Stop(c); }

        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Invokes.Cancel(this, null); }
        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
        public bool IsInvoking() { return Invokes.Has(this, null); }
        public bool IsInvoking(string methodName) { return Invokes.Has(this, methodName); }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_MethodName = methodName, m_Root = routine };
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            s_All.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c.m_Done) return;
            c.m_Done = true;
            c.m_Owner.m_Coroutines.Remove(c);
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(c); return; }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { Stop(c); return; }
                    continue;
                }
                object y = top.Current;
                c.m_WaitFor = null;
                c.m_ResumeFrame = Time.frameCount + 1;
                c.m_ResumeTime = 0;
                if (y is WaitForSeconds w) { c.m_ResumeTime = Time.s_Time + w.m_Seconds; return; }
                if (y is Coroutine other) { if (other.m_Done) continue; c.m_WaitFor = other; return; }
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                // Any other yielded value, including null, WaitForEndOfFrame and
                // WaitForFixedUpdate, resumes on the next frame in this stub, whereas Unity
                // resumes WaitForEndOfFrame at the end of the current frame and WaitForFixedUpdate
                // after the next physics step.
                return;
            }
        }

        // Resumes what is due this frame; one that waits for a coroutine finishing in this pass resumes in the same frame.
        internal static void RunFrame()
        {
            bool again = true;
            var resumed = new HashSet<Coroutine>();
            while (again)
            {
                again = false;
                foreach (Coroutine c in s_All.ToArray())
                {
                    if (c.m_Done || resumed.Contains(c)) continue;
                    if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { Stop(c); continue; }
                    if (c.m_WaitFor != null) { if (!c.m_WaitFor.m_Done) continue; }
                    else if (Time.frameCount < c.m_ResumeFrame || Time.s_Time + 1e-6 < c.m_ResumeTime) continue;
                    resumed.Add(c);
                    Advance(c);
                    again = true;
                }
            }
            s_All.RemoveAll(c => c.m_Done);
        }
    }

    internal static class Invokes
    {
        class Entry { public MonoBehaviour owner; public string method; public double due; public float repeat; public bool dead; }
        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Clear() { s_Entries.Clear(); }
        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Entries.Add(new Entry { owner = owner, method = method, due = Time.s_Time + time, repeat = repeat });
        }
        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries) if (e.owner == owner && (method == null || e.method == method)) e.dead = true;
            s_Entries.RemoveAll(e => e.dead);
        }
        internal static bool Has(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries) if (!e.dead && ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }
        internal static void RunFrame()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.dead || Time.s_Time + 1e-6 < e.due) continue;
                if (e.owner.m_Destroyed) { e.dead = true; continue; }
                if (e.repeat > 0f) e.due += e.repeat; else e.dead = true;
                Messages.Call(e.owner, e.method);
            }
            s_Entries.RemoveAll(e => e.dead);
        }
    }
}
