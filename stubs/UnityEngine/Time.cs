// Stand-in for UnityEngine.Time, part of the headless engine stand-in: a simulated clock that
// Engine.Step advances by a fixed 1/60 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }

        public static float deltaTime { get { return 1f / 60f; } }

        public static int frameCount { get { return Engine.frameCount; } }
    }
}
