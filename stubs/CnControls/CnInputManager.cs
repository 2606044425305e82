// Stand-in for the CnControls on-screen joystick asset's input reader (CnControls.CnInputManager),
// part of the headless engine stand-in. The host sets the joystick axes; unset axes read 0.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CnInputManager()
        {
            Engine.OnReset += axes.Clear;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // Stand-in addition: the host's joystick input.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}
