// Stand-in for Unity's UnityEngine.Object: names, destruction at the end of the frame, "destroyed equals null", Instantiate.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);
        public override int GetHashCode() => instanceId;

        static bool IsAlive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xa = IsAlive(x), ya = IsAlive(y);
            if (!xa || !ya) return !xa && !ya;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => IsAlive(o);

        /// <summary>Destroys the object at the end of the frame: OnDisable, OnDestroy, then it equals null.</summary>
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj)) EngineHost.ScheduleDestroy(obj);
        }

        /// <summary>Keeps the object's tree across scene loads; as in Unity, only a root object can be kept.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transformField.parentField == null) go.keepOnLoad = true;
        }

        /// <summary>A copy of the GameObject (or of the component's GameObject) with its whole tree, in the scene and awake;
        /// for a component, the copy's matching component.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original) => Cloner.Clone(original);

        /// <summary>Live objects of the type on active scene objects (Unity skips inactive ones).</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }
}
