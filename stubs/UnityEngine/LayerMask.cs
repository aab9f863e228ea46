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
        static Dictionary<int, string> namesByLayer;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The index of the named layer, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            Load();
            int layer;
            return layerName != null && layersByName.TryGetValue(layerName, out layer) ? layer : -1;
        }

        /// <summary>The name of the layer, or an empty string when the layer has none.</summary>
        public static string LayerToName(int layer)
        {
            Load();
            string name;
            return namesByLayer.TryGetValue(layer, out name) ? name : "";
        }

        /// <summary>The mask of the named layers; unknown names add nothing.</summary>
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        /// <summary>Reads the layer table once: lines "index TAB name".</summary>
        static void Load()
        {
            if (layersByName != null) return;
            var byName = new Dictionary<string, int>();
            var byLayer = new Dictionary<int, string>();
            TextAsset file = Resources.Load<TextAsset>("Settings/Layers");
            if (file != null)
            {
                foreach (string line in file.text.Split('\n'))
                {
                    string[] cells = line.TrimEnd('\r').Split('\t');
                    int index;
                    if (cells.Length < 2 || !int.TryParse(cells[0], out index)) continue;
                    byName[cells[1]] = index;
                    byLayer[index] = cells[1];
                }
            }
            namesByLayer = byLayer;
            layersByName = byName;
        }
    }
}
