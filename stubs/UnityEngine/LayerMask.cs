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

        public static int NameToLayer(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
