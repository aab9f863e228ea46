// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject, and one that can be enabled.
using System;

namespace UnityEngine
{
    /// <summary>A part of a GameObject; reaches its object, transform and siblings.</summary>
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transformField;

        public override string name { get => gameObjectField.name; set => gameObjectField.name = value; }

        public bool CompareTag(string tag) => gameObjectField.CompareTag(tag);

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
        public T[] GetComponents<T>() => gameObjectField.GetComponents<T>();
        public Component[] GetComponents(Type type) => gameObjectField.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();

        /// <summary>Whether the engine treats it as enabled (always, unless it is a disabled Behaviour).</summary>
        internal virtual bool IsEnabled => true;
    }

    /// <summary>A component that can be switched on and off; OnEnable/OnDisable follow.</summary>
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && !destroyed && gameObjectField.activeInHierarchy)
                    EngineHost.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }

        internal override bool IsEnabled => m_Enabled;
    }
}
