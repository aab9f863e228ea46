// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers, and the layer names the project sets up (Resources/Settings/Layers.txt).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A bit mask of layers; converts to and from int.</summary>
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        static Dictionary<string, int> layersByName;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The index of the named layer, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            Load();
            int layer;
            return layerName != null && layersByName.TryGetValue(layerName, out layer) ? layer : -1;
        }

        /// <summary>Reads the layer table once: lines "index TAB name".</summary>
        static void Load()
        {
            if (layersByName != null) return;
            var byName = new Dictionary<string, int>();
            TextAsset file = Resources.Load<TextAsset>("Settings/Layers");
            if (file != null)
            {
                foreach (string line in file.text.Split('\n'))
                {
                    string[] cells = line.TrimEnd('\r').Split('\t');
                    int index;
                    if (cells.Length < 2 || !int.TryParse(cells[0], out index)) continue;
                    byName[cells[1]] = index;
                }
            }
            layersByName = byName;
        }
    }
}
