// Stand-in for the Unity engine, not Unity: UnityAction and UnityEvent with 0, 1 and 2 arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase<TCall> where TCall : Delegate
    {
        protected List<TCall> calls = new List<TCall>();

        public void AddListener(TCall call)
        {
            calls.Add(call);
        }

        public void RemoveListener(TCall call)
        {
            calls.Remove(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        /// <summary>
        /// For Instantiate: keeps the listeners whose target is a copied component, pointed at its copy.
        /// </summary>
        internal UnityEvent CopyFor(Dictionary<object, object> copies)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in calls)
            {
                // Unity's Instantiate copies only listeners set in the Inspector; this also keeps
                // runtime AddListener calls whose target is a copied component.
                if (call.Target is Component && copies.TryGetValue(call.Target, out object target))
                {
                    copy.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
                }
            }
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in calls.ToArray())
            {
                call(arg0, arg1);
            }
        }
    }
}
