// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityAction: a list of calls; the prefab's persistent calls first, then the listeners added at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>A call with no arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A call set up in a prefab: a public method with no arguments on a component of the target object.</summary>
    [Serializable]
    public class PersistentCall
    {
        public GameObject target;
        public string methodName;

        internal void Invoke()
        {
            if (target == null) return;
            foreach (Component component in target.GetComponents<Component>())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    return;
                }
            }
        }
    }

    /// <summary>An event with no arguments, as a Button's onClick.</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<PersistentCall> persistentCalls;
        [NonSerialized] private List<UnityAction> listeners;

        public void AddListener(UnityAction call)
        {
            if (listeners == null) listeners = new List<UnityAction>();
            listeners.Add(call);
        }

        /// <summary>Removes the listeners added at run time; the persistent calls stay.</summary>
        public void RemoveAllListeners()
        {
            if (listeners != null) listeners.Clear();
        }

        /// <summary>Runs the persistent calls, then the listeners, as they stand when it starts.</summary>
        public void Invoke()
        {
            if (persistentCalls != null)
                foreach (PersistentCall call in persistentCalls.ToArray()) call.Invoke();
            if (listeners != null)
                foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
