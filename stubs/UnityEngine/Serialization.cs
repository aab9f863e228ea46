// Stand-in for Unity's serialization: which fields are serialized, Instantiate's deep copy, and the prefab/asset JSON reader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using LitJson;

namespace UnityEngine
{
    /// <summary>Serialized fields: public or [SerializeField], not static/readonly/[NonSerialized], of a type Unity serializes.</summary>
    static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(flags).Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)));
            return cache[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections, such as arrays of arrays or lists of lists, count as
            // serializable here because the element check recurses; Unity does not serialize such
            // fields.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>A new instance by its parameterless constructor (field initializers run), else blank.</summary>
        internal static object Create(Type t)
            => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
    }

    /// <summary>Instantiate: clones a tree, copies serialized fields, points references inside it at the clones, then wakes it.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Shell(source, map);
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            List<GameObject> tree = EngineHost.Tree(root);
            foreach (GameObject g in tree)
            {
                g.isAsset = false;
                EngineHost.Register(g);
            }
            EngineHost.Awaken(tree.SelectMany(g => g.components).ToList());
            return original is GameObject ? root : map[original];
        }

        /// <summary>The clone's objects and components, unregistered and silent, each mapped from its source.</summary>
        static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true, source.transformField.GetType())
            {
                activeSelfField = source.activeSelfField, tag = source.tag, layer = source.layer,
            };
            map[source] = go;
            map[source.transformField] = go.transformField;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = EngineHost.CreateComponent(go, c.GetType());
            foreach (Transform child in source.transformField.children)
            {
                Transform clone = Shell(child.gameObject, map).transformField;
                clone.parentField = go.transformField;
                go.transformField.children.Add(clone);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            if (source is GameObject) return;
            foreach (FieldInfo f in Serialized.Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), map, 0));
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, even when it holds a plain [Serializable]
            // class; Unity's serializer does not keep null for such classes and gives the clone a
            // new default instance instead.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine")) return value;
            // Past ten levels of nesting the value becomes null with no message; Unity also stops
            // at a depth limit of ten, but it logs a warning when it does.
            if (depth > 10) return null;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            object result = Serialized.Create(t);
            foreach (FieldInfo f in Serialized.Fields(t)) f.SetValue(result, Copy(f.GetValue(value), map, depth + 1));
            return result;
        }
    }

    /// <summary>Reads the prefab and asset JSON (see the team spec) into silent asset objects.</summary>
    static class AssetReader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A prefab: one GameObject tree, not in any scene.</summary>
        internal static GameObject ReadPrefab(JsonData json, string fileName)
        {
            var fields = new List<(object target, JsonData values)>();
            GameObject root = ReadNode(json, null, fileName, fields);
            foreach (var (target, values) in fields) SetFields(target, values, root);
            return root;
        }

        /// <summary>A ScriptableObject with its fields.</summary>
        internal static ScriptableObject ReadAsset(JsonData json, string fileName)
        {
            var so = (ScriptableObject)Serialized.Create(FindType((string)json["type"]));
            so.name = fileName;
            if (Has(json, "fields")) SetFields(so, json["fields"], null);
            return so;
        }

        static bool Has(JsonData json, string key) => json.IsObject && ((IDictionary)json).Contains(key) && json[key] != null;

        static GameObject ReadNode(JsonData node, Transform parent, string fallbackName, List<(object, JsonData)> fields)
        {
            JsonData components = Has(node, "components") ? node["components"] : null;
            Type[] componentTypes = components == null ? new Type[0]
                : Enumerable.Range(0, components.Count).Select(i => FindType((string)components[i]["type"])).ToArray();
            Type transformType = componentTypes.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);

            var go = new GameObject(Has(node, "name") ? (string)node["name"] : fallbackName, true, transformType);
            if (Has(node, "active")) go.activeSelfField = (bool)node["active"];
            if (Has(node, "tag")) go.tag = (string)node["tag"];
            if (Has(node, "layer")) go.layer = (int)Number(node["layer"]);
            Transform t = go.transformField;
            if (Has(node, "position")) t.m_LocalPosition = (Vector3)ReadValue(node["position"], typeof(Vector3), null);
            if (Has(node, "rotation")) t.m_LocalRotation = (Quaternion)ReadValue(node["rotation"], typeof(Quaternion), null);
            if (Has(node, "scale")) t.m_LocalScale = (Vector3)ReadValue(node["scale"], typeof(Vector3), null);
            if (parent != null)
            {
                t.parentField = parent;
                parent.children.Add(t);
            }
            for (int i = 0; i < componentTypes.Length; i++)
            {
                object target = typeof(Transform).IsAssignableFrom(componentTypes[i]) ? t : EngineHost.CreateComponent(go, componentTypes[i]);
                if (Has(components[i], "fields")) fields.Add((target, components[i]["fields"]));
            }
            if (Has(node, "children"))
                foreach (JsonData child in (IList)node["children"]) ReadNode(child, t, "GameObject", fields);
            return go;
        }

        /// <summary>A type by full name in any loaded assembly ("Outer.Inner" finds a nested type too).</summary>
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            for (string n = name; found == null && n != null; n = n.LastIndexOf('.') is int i && i > 0 ? n.Substring(0, i) + "+" + n.Substring(i + 1) : null)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((found = a.GetType(n)) != null) break;
            return types[name] = found ?? throw new TypeLoadException("No type named " + name + " for a prefab or asset");
        }

        /// <summary>Sets the serialized fields (or, failing that, writable properties) named by the JSON keys.</summary>
        static void SetFields(object target, JsonData values, GameObject root)
        {
            Type type = target.GetType();
            foreach (string key in values.Keys)
            {
                FieldInfo f = Serialized.Fields(type).FirstOrDefault(x => x.Name == key);
                if (f != null) { f.SetValue(target, ReadValue(values[key], f.FieldType, root)); continue; }
                PropertyInfo p = type.GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite) p.SetValue(target, ReadValue(values[key], p.PropertyType, root));
                else Debug.LogError(type.FullName + " has no serialized field " + key);
            }
        }

        static double Number(JsonData j)
        {
            if (j.IsInt) return (int)j;
            if (j.IsLong) return (long)j;
            if (j.IsDouble) return (double)j;
            return double.Parse(j.ToString(), CultureInfo.InvariantCulture);
        }

        static float[] Numbers(JsonData j) => Enumerable.Range(0, j.Count).Select(i => (float)Number(j[i])).ToArray();

        static object ReadValue(JsonData j, Type t, GameObject root)
        {
            if (j == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return j.IsString ? (string)j : j.ToString();
            if (t == typeof(bool)) return j.IsBoolean ? (bool)j : Number(j) != 0;
            if (t.IsEnum) return j.IsString ? Enum.Parse(t, (string)j) : Enum.ToObject(t, (long)Number(j));
            if (t.IsPrimitive) return Convert.ChangeType(Number(j), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) { float[] v = Numbers(j); return new Vector2(v[0], v[1]); }
            if (t == typeof(Vector3)) { float[] v = Numbers(j); return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f); }
            if (t == typeof(Quaternion)) { float[] v = Numbers(j); return Quaternion.Euler(v[0], v[1], v[2]); }
            if (t == typeof(Color)) { float[] v = Numbers(j); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f); }
            if (t.IsArray)
            {
                Array array = Array.CreateInstance(t.GetElementType(), j.Count);
                for (int i = 0; i < j.Count; i++) array.SetValue(ReadValue(j[i], t.GetElementType(), root), i);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < j.Count; i++) list.Add(ReadValue(j[i], t.GetGenericArguments()[0], root));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t) && j.IsString) return ReadReference((string)j, t, root);
            object result = Serialized.Create(t);
            SetFields(result, j, root);
            return result;
        }

        /// <summary>"res:Path" loads a resource; art takes a placeholder by name; else a path in the prefab ("" = root).</summary>
        static Object ReadReference(string s, Type t, GameObject root)
        {
            if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
            if (Resources.IsArt(t)) return Resources.Placeholder(t, s);
            Transform found = root?.transformField.Find(s);
            if (found == null)
            {
                Debug.LogError("Prefab " + root?.name + ": no object at path '" + s + "' for a " + t.Name);
                return null;
            }
            return t == typeof(GameObject) ? found.gameObject : found.gameObject.GetComponent(t) as Object;
        }
    }
}
