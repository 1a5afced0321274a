// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent; engine not available here).
// Listeners added at run time; a listener that throws is logged and the others still run.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Run-time listeners are not part of a copy (Instantiate copies the event object).
        [NonSerialized] List<Delegate> calls;
        [NonSerialized] UnityEventBase owner;
        List<Delegate> Calls
        {
            get { if (!ReferenceEquals(owner, this)) { calls = new List<Delegate>(); owner = this; } return calls; }
        }
        protected void Add(Delegate d) { if (d != null) Calls.Add(d); }
        public void RemoveAllListeners() => Calls.Clear();
        protected void Fire(Action<Delegate> call)
        {
            foreach (var d in Calls.ToArray())
                try { call(d); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() => Fire(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) => Fire(d => ((UnityAction<T0>)d)(arg0));
    }
}
