// Stands in for the Unity engine (UnityEngine.Events): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners added at run time, called in the order added. A listener added while the event is being
    /// invoked is called from the next Invoke on.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> _listeners;

        internal void Add(Delegate listener)
        {
            if (listener != null) (_listeners ?? (_listeners = new List<Delegate>())).Add(listener);
        }

        internal Delegate[] Snapshot() => _listeners?.ToArray() ?? new Delegate[0];
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (var d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
