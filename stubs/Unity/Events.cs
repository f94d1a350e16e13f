// Stand-in for the Unity engine: UnityEvent and UnityAction (listeners called in order; an exception is logged).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// There is no RemoveListener here, unlike Unity, so listeners can only be cleared all at
        /// once.
        /// </summary>
        public void RemoveAllListeners() => listeners.Clear();

        protected void Call(params object[] args)
        {
            foreach (var l in listeners.ToArray())
            {
                try { l.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => Call();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
}
