// Stand-in for Unity's UnityEngine.GameObject: active state, tag, layer, components, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>How SendMessage treats an object with no receiver.</summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>An object in a scene (or in a loaded prefab) that carries components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformField;
        internal bool activeSelfField = true;
        /// <summary>Part of a loaded prefab: in no scene, gets no messages.</summary>
        internal bool isAsset;
        internal bool keepOnLoad;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity reports an error for a tag that is
        /// not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, whereas Unity accepts only layers 0 to 31 and reports
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name) : this(name, false, typeof(Transform)) { }

        internal GameObject(string name, bool asset, Type transformType)
        {
            this.name = name;
            isAsset = asset;
            transformField = (Transform)Activator.CreateInstance(transformType, true);
            transformField.gameObjectField = this;
            components.Add(transformField);
            if (!asset) EngineHost.Register(this);
        }

        public Transform transform => transformField;

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy
            => activeSelfField && (transformField.parentField == null || transformField.parentField.gameObject.activeInHierarchy);

        /// <summary>Activates or deactivates the object; OnEnable/OnDisable run down the tree.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }

        /// <summary>
        /// A tag that is not defined simply gives false here, whereas Unity reports an error for
        /// it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component, then sends it Awake and OnEnable if the object is active.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType != typeof(RectTransform) || transformField is RectTransform) return transformField;
                return EngineHost.SwapTransform(this, componentType);
            }
            Component c = EngineHost.CreateComponent(this, componentType);
            EngineHost.Awaken(new[] { c });
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
            => GetComponentsInChildren(type, includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            CollectInChildren(transformField, type, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.GetComponents(type));
            foreach (Transform child in t.children) CollectInChildren(child, type, includeInactive, found);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformField; t != null; t = t.parentField)
            {
                Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Calls the method of that name (any access, also declared in a base) on each component;
        /// an inactive object gets no messages.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (!c.destroyed) received |= EngineHost.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active scene object of that name, or of that path ("a/b": b under a).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            bool fromRoot = name.StartsWith("/");
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transformField;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parentField; i--; }
                if (i < 0 && (!fromRoot || t == null)) return go;
            }
            return null;
        }
    }
}
