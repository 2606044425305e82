// Stand-in for UnityEngine.LayerMask, part of the headless engine stand-in, with the project's
// layer table (Default 0, TransparentFX 1, Ignore Raycast 2, Water 4, UI 5, Model 8).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Model", 8 }
        };

        private int mask;

        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        public static int NameToLayer(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = default(LayerMask);
            m.mask = intVal;
            return m;
        }
    }
}
