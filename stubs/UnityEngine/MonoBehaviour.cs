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
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.Method(GetType(), methodName);
            if (m == null) return null;
            return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
        }
        Coroutine Begin(IEnumerator e, string name)
        {
            if (e == null || gameObject == null || !gameObject.activeInHierarchy) return null;
            var c = new Coroutine { owner = this, method = name };
            c.stack.Push(e);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, c => c.method == methodName);
        public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(this, c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(this, c => c.stack.Contains(routine));
        public void StopAllCoroutines() => Engine.StopRoutines(this, null);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.timers.Add((this, methodName, Engine.time + time, repeatRate, Engine.frameCount));
        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.mb == this);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.mb == this && t.name == methodName);
        public bool IsInvoking() => Engine.timers.Any(t => t.mb == this);
        public bool IsInvoking(string methodName) => Engine.timers.Any(t => t.mb == this && t.name == methodName);

        internal void CallByName(string name, object value)
        {
            var m = Engine.Method(GetType(), name);
            if (m != null) Engine.Safe(() => m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
        }
        public static void print(object message) => Debug.Log(message);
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

        internal bool Ready(bool endOfFrame)
        {
            switch (wait)
            {
                case WaitForEndOfFrame: return endOfFrame;
                case WaitForSeconds: return Engine.time >= until - 1e-4;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // Runs until the next yield that waits; nested IEnumerators run inside.
        internal void Step()
        {
            frame = Engine.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool more = false;
                Engine.Safe(() => more = top.MoveNext());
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

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double end;
        public WaitForSecondsRealtime(float time) { end = Engine.unscaled + time; }
        public override bool keepWaiting => Engine.unscaled < end - 1e-4;
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> f;
        public WaitUntil(Func<bool> predicate) { f = predicate; }
        public override bool keepWaiting => !f();
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> f;
        public WaitWhile(Func<bool> predicate) { f = predicate; }
        public override bool keepWaiting => f();
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1 : 0;
        public bool allowSceneActivation = true;
    }
}
