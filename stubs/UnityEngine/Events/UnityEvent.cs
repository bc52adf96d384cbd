// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0>: listeners added by code, called in the order added;
// a UnityEvent also calls the persistent calls that a scene sets (a method by name on an object, with its argument).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;

        /// <summary>Calls the method on the target: a component's own method, or a GameObject's (SetActive), else a
        /// message to the GameObject's scripts. The stored argument, when there is one, replaces the event's.</summary>
        internal void Invoke(object eventArgument)
        {
            object arg = string.IsNullOrEmpty(argument) ? eventArgument : argument;
            if (!(target is Object t) || !t) return;
            MethodInfo m = t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => x.Name == method && x.GetParameters().Length <= (arg == null ? 0 : 1))
                .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (m != null) m.Invoke(t, m.GetParameters().Length == 0 ? null : Engine.ConvertArguments(m, new[] { arg }));
            else (t as GameObject)?.SendMessage(method, arg);
        }
    }

    [Serializable]
    public class UnityEvent
    {
        // Listeners added at run time are not stored: a copy made by Instantiate starts without them, as in the engine.
        [NonSerialized]
        List<UnityAction> calls;

        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public UnityEvent() { }

        public void AddListener(UnityAction call)
        {
            if (calls == null) calls = new List<UnityAction>();
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            if (calls != null) calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            if (calls != null) calls.Clear();
        }

        /// <summary>Calls every listener; one added or removed by a listener takes effect from the next Invoke.</summary>
        public void Invoke()
        {
            foreach (PersistentCall p in m_PersistentCalls) p.Invoke(null);
            if (calls == null) return;
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized]
        List<UnityAction<T0>> calls;

        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction<T0> call)
        {
            if (calls == null) calls = new List<UnityAction<T0>>();
            calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            if (calls != null) calls.RemoveAll(c => c == call);
        }

        public void RemoveAllListeners()
        {
            if (calls != null) calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (PersistentCall p in m_PersistentCalls) p.Invoke(arg0);
            if (calls == null) return;
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}
