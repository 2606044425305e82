// Stand-in for UnityEngine.Screen, part of the headless engine stand-in: a fixed 1080x1920 portrait screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }
}
