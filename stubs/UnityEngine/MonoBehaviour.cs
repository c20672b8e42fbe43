// Stand-in for the Unity engine: MonoBehaviour, coroutines, yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Method(GetType(), methodName);
            return m == null ? null : Begin((IEnumerator)m.Invoke(this, null), methodName);
        }
        Coroutine Begin(IEnumerator e, string name)
        {
            // An inactive object gives null here without any message, whereas Unity logs an error
            // when a coroutine cannot start.
            if (e == null || gameObject == null || !gameObject.activeInHierarchy) return null;
            var c = new Coroutine { owner = this, method = name };
            c.stack.Push(e);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, c => c.method == methodName);
        public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(this, c => c == routine);
        public void StopAllCoroutines() => Engine.StopRoutines(this, null);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.timers.Add((this, methodName, Engine.time + time, repeatRate, Engine.frameCount));
        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.mb == this);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.mb == this && t.name == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal bool done;
        internal int frame;

        // null, WWW: the next frame; WaitForEndOfFrame is resumed by the frame's end instead.
        internal bool Ready() => wait switch { WaitForEndOfFrame => false, WaitForSeconds => Engine.time >= until - 1e-4, Coroutine c => c.done, _ => true };

        // Runs until the next yield that waits; nested IEnumerators run inside.
        internal void Step()
        {
            frame = Engine.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool more = false, ok = false;
                Engine.Safe(() => { more = top.MoveNext(); ok = true; });
                if (!ok) done = true;
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; foreach (var r in Engine.routines.ToList()) if (r.wait == this && !r.done) r.Step(); return; }
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator inner) { stack.Push(inner); continue; }
                if (wait is WaitForSeconds s) until = Engine.time + s.seconds;
                return;
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// This derives from WaitForSeconds, so it waits on the same engine clock. In Unity it is a
    /// CustomYieldInstruction that ignores Time.timeScale.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds { public WaitForSecondsRealtime(float time) : base(time) { } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
