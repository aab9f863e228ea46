// Stand-in for Unity's UnityEngine.PlayerPrefs: key/value settings kept as JSON in a file under the persistent data path.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    /// <summary>Small settings that survive a restart; each change is written at once.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The stored values; each is an int or a string.</summary>
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonMapper.ToObject<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        /// <summary>Forgets the loaded values, so the next use reads the file again.</summary>
        internal static void ClearCache() => store = null;

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void DeleteAll() { store = new Store(); Save(); }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.strings.Remove(key);
        }

        static void Save() => File.WriteAllText(FilePath, JsonMapper.ToJson(Data));
    }
}
