using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Shows the localized string for textKey in the Text on the same object, each time it is
    /// enabled. Strings come from Resources "Localization/Strings", one "key\tvalue" a line.
    /// </summary>
    public class XJText : MonoBehaviour
    {
        private static Dictionary<int, string> stringDictionary;

        public int textKey;

        void OnEnable()
        {
            SetValue();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a key the strings file lacks.
        /// </summary>
        public void SetValue()
        {
            if (stringDictionary == null)
            {
                stringDictionary = new Dictionary<int, string>();
                TextAsset content = Resources.Load("Localization/Strings", typeof(TextAsset)) as TextAsset;
                foreach (string line in content.text.Split('\n'))
                {
                    string newLine = line.Trim();
                    if (newLine.Length > 0)
                    {
                        string[] s = line.Trim(' ', '\r').Split('\t');
                        stringDictionary[int.Parse(s[0])] = s[1];
                    }
                }
            }

            GetComponent<Text>().text = stringDictionary[textKey];
        }
    }
}
