// Stand-in for UnityEngine.Input, part of the headless engine stand-in. The host feeds it:
// SetMouseButton and the mousePosition setter are additions. GetMouseButtonUp is true during the
// one frame after the release.
using System;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] pendingUp = new bool[3];
        private static readonly bool[] up = new bool[3];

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
            // No host input moves the mouse axes, so they read 0.
            return 0f;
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
            if (!isHeld)
            {
                pendingUp[button] = true;
            }
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                up[i] = pendingUp[i];
                pendingUp[i] = false;
            }
        }

        internal static void Clear()
        {
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = false;
                pendingUp[i] = false;
                up[i] = false;
            }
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
