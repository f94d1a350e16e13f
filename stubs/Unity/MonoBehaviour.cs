// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions, Invoke, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started, pending;

        public Coroutine StartCoroutine(IEnumerator routine) => Start(routine, null);

        // Calls the named method (an IEnumerator) and runs it; StopCoroutine(name) stops it.
        public Coroutine StartCoroutine(string methodName)
        {
            var method = Host.FindMethod(GetType(), methodName, 0);
            if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Start((IEnumerator)method.Invoke(this, null), methodName);
        }

        Coroutine Start(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine, methodName = methodName };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this && c.root == routine).ToList()) c.Stop();
        }
        // By name: only the coroutines started by name (as Unity).
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToList()) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this).ToList()) c.Stop();
        }

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.now + time, frame = Host.frame });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;       // what the routine waits for
        internal int waitFrame;     // frame in which it yielded
        internal double resumeAt;   // for WaitForSeconds(Realtime): no time scale, both on the simulated clock

        internal void Stop() { done = true; stack.Clear(); }

        // Runs the routine until its next yield (nested enumerators run in place).
        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                waitFrame = Host.frame;
                if (y is WaitForSeconds s) resumeAt = Host.now + s.seconds;
                if (y is WaitForSecondsRealtime r) resumeAt = Host.now + r.seconds;
                return;
            }
        }

        internal bool Ready()
        {
            if (Host.frame <= waitFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _:
                case WaitForSecondsRealtime _: return Host.now >= resumeAt - 1e-6;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case WWW w: return w.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    /// <summary>
    /// This stub resumes a routine yielding this on the next simulated frame, like yield null,
    /// while Unity resumes it after the next physics step.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime => (float)Host.delta;
    }
}
