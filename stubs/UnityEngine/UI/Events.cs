// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent): listeners are kept and really called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract partial class UnityEventBase
    {
        /// <summary>
        /// Holds only listeners added in code; unlike Unity, there are no persistent calls set in
        /// the Inspector.
        /// </summary>
        internal readonly List<Delegate> m_Calls = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
        protected Delegate[] Calls => m_Calls.ToArray();
        public void RemoveAllListeners() => m_Calls.Clear();
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() { foreach (UnityAction c in Calls) c(); }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls) c(arg0); }
    }
}
