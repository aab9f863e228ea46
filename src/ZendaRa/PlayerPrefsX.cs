using UnityEngine;

namespace ZendaRa
{
    public class PlayerPrefsX
    {
        /// <summary>
        /// Stores the array as one string under key, its entries joined by '\n'.
        /// </summary>
        public static void SetStringArray(string key, string[] value)
        {
            PlayerPrefs.SetString(key, string.Join("\n", value));
        }
    }
}
