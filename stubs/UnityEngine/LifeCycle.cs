// Stand-in for Unity's object life cycle: scene registry, messages by name, Awake/OnEnable/OnDisable/OnDestroy, destroy at frame end.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>A snapshot of the live scene objects, in creation order.</summary>
        internal static GameObject[] LiveObjects() => objects.ToArray();

        /// <summary>The method of that name on the type or a base (any access), taking the argument or none.</summary>
        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            if (methodCache.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo fallback = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == (withArg ? 1 : 0)) { found = m; break; }
                    if (withArg && n == 0 && fallback == null) fallback = m;
                }
            found ??= fallback;
            methodCache[(type, name, withArg)] = found;
            return found;
        }

        /// <summary>Calls the message on the object if it has it. Exceptions are logged, as Unity does, and the frame goes on.</summary>
        internal static bool Send(Object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg != null);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Creates a component on the object without any message.</summary>
        internal static Component CreateComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = go;
            go.components.Add(c);
            return c;
        }

        /// <summary>Makes the object's Transform a RectTransform, keeping its place and values.</summary>
        internal static Transform SwapTransform(GameObject go, Type transformType)
        {
            Transform old = go.transformField;
            var t = (Transform)Activator.CreateInstance(transformType, true);
            t.gameObjectField = go;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.parentField = old.parentField;
            if (t.parentField != null) t.parentField.children[t.parentField.children.IndexOf(old)] = t;
            foreach (Transform child in old.children) { child.parentField = t; t.children.Add(child); }
            t.awoken = old.awoken;
            go.components[go.components.IndexOf(old)] = t;
            go.transformField = t;
            old.destroyed = true;
            return t;
        }

        /// <summary>Awake (first time) then OnEnable (if enabled) on each component whose object is active.</summary>
        internal static void Awaken(IEnumerable<Component> components)
        {
            foreach (Component c in components)
            {
                if (c.destroyed || c.gameObjectField.isAsset || !c.gameObjectField.activeInHierarchy) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake", null);
                }
                if (!c.destroyed && c.IsEnabled && c.gameObjectField.activeInHierarchy) Send(c, "OnEnable", null);
            }
        }

        /// <summary>The object's tree, itself first.</summary>
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            void Add(Transform t)
            {
                list.Add(t.gameObject);
                foreach (Transform child in t.children) Add(child);
            }
            Add(root.transformField);
            return list;
        }

        static List<Component> ComponentsOf(IEnumerable<GameObject> gos)
        {
            var list = new List<Component>();
            foreach (GameObject g in gos) list.AddRange(g.components);
            return list;
        }

        /// <summary>The components of the object and of the descendants that are active under it.</summary>
        static List<Component> ActiveComponents(GameObject go)
        {
            var list = new List<Component>(go.components);
            foreach (Transform child in go.transformField.children)
                if (child.gameObject.activeSelfField) list.AddRange(ActiveComponents(child.gameObject));
            return list;
        }

        /// <summary>The object's active state in the hierarchy flipped: OnEnable (after a first Awake) or OnDisable down its tree.</summary>
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            List<Component> list = ActiveComponents(go);
            if (nowActive)
            {
                Awaken(list);
                return;
            }
            foreach (Component c in list)
            {
                if (c.destroyed || !c.awoken) continue;
                if (c.IsEnabled) Send(c, "OnDisable", null);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
        }

        /// <summary>The destroys asked for this frame, and those their OnDestroy asks for.</summary>
        static void RunDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object obj in batch) if (obj) DestroyNow(obj);
            }
        }

        /// <summary>Destroys at once: OnDisable, then OnDestroy, then the object equals null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = Tree(go);
                List<Component> active = go.activeInHierarchy ? ActiveComponents(go) : new List<Component>();
                List<Component> all = ComponentsOf(tree);
                if (!go.isAsset)
                {
                    foreach (Component c in active) if (!c.destroyed && c.awoken && c.IsEnabled) Send(c, "OnDisable", null);
                    foreach (Component c in all) if (!c.destroyed && c.awoken) Send(c, "OnDestroy", null);
                }
                go.transformField.parentField?.children.Remove(go.transformField);
                go.transformField.parentField = null;
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                foreach (Component c in all) Forget(c);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                GameObject owner = c.gameObjectField;
                if (c.awoken && !owner.isAsset)
                {
                    if (c.IsEnabled && owner.activeInHierarchy) Send(c, "OnDisable", null);
                    Send(c, "OnDestroy", null);
                }
                owner.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                CancelInvokes(mb);
            }
        }
    }
}
