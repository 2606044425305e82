// Stand-in for UnityEngine.Input, part of the headless engine stand-in. The host feeds it:
// SetMouseButton, SetAxis and the mousePosition setter are additions. GetMouseButtonDown/Up are
// true during the one frame after the change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] pendingDown = new bool[3];
        private static readonly bool[] pendingUp = new bool[3];
        private static readonly bool[] down = new bool[3];
        private static readonly bool[] up = new bool[3];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button)
        {
            return held[Check(button)];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[Check(button)];
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        // Addition: press or release a mouse button (touch) before the next frame.
        public static void SetMouseButton(int button, bool isHeld)
        {
            Check(button);
            if (held[button] == isHeld)
            {
                return;
            }
            held[button] = isHeld;
            if (isHeld)
            {
                pendingDown[button] = true;
            }
            else
            {
                pendingUp[button] = true;
            }
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = pendingDown[i];
                up[i] = pendingUp[i];
                pendingDown[i] = false;
                pendingUp[i] = false;
            }
        }

        internal static void Clear()
        {
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = false;
                pendingDown[i] = false;
                pendingUp[i] = false;
                down[i] = false;
                up[i] = false;
            }
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        private static int Check(int button)
        {
            if (button < 0 || button >= held.Length)
            {
                throw new ArgumentException("Invalid mouse button index.");
            }
            return button;
        }
    }
}
