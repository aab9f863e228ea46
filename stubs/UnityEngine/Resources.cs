// Stand-in for Unity's UnityEngine.Resources: text, prefab (JSON) and asset (JSON) files from the Resources folder beside the assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    /// <summary>Loads what the game keeps under Resources/ by path without extension; a missing file gives null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>TextAsset from path.txt, GameObject (or a component of it) from path.prefab, ScriptableObject
        /// from path.asset; art (sprites, sounds) is a placeholder of that name.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (IsArt(t)) return Placeholder(t, Path.GetFileName(path));
            Object found = null;
            if (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) found = Cached(path, ".prefab");
            if (found == null && (t == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(t))) found = Cached(path, ".asset");
            if (found == null && (t == typeof(Object) || t == typeof(TextAsset))) found = Cached(path, ".txt");
            if (found is GameObject go && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
            return t.IsInstanceOfType(found) ? found : null;
        }

        static Object Cached(string path, string extension)
        {
            string file = Path.Combine(Root, path + extension);
            if (cache.TryGetValue(file, out Object found) && found) return found;
            if (!File.Exists(file)) return null;
            string name = Path.GetFileName(path), text = File.ReadAllText(file);
            found = extension == ".txt" ? new TextAsset(text) { name = name }
                : extension == ".prefab" ? AssetReader.ReadPrefab(JsonMapper.ToObject(text), name)
                : (Object)AssetReader.ReadAsset(JsonMapper.ToObject(text), name);
            return cache[file] = found;
        }

        internal static bool IsArt(Type t) => t == typeof(Sprite) || t == typeof(AudioClip);

        /// <summary>A blank art object that carries only its name.</summary>
        internal static Object Placeholder(Type t, string name)
        {
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        internal static void ClearCache() => cache.Clear();
    }
}
