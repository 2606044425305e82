// Stand-in for UnityEngine.Application, part of the headless engine stand-in.
// Additions: persistentDataPath has a setter; Quit() sets isQuitRequested.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string dataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
        private static string createdPath;

        // Receives every Debug.Log / LogWarning / LogError.
        public static event LogCallback logMessageReceived;

        // Addition: true once Quit() was called (cleared by Engine.Reset).
        public static bool isQuitRequested;

        public static string persistentDataPath
        {
            get
            {
                if (createdPath != dataPath)
                {
                    Directory.CreateDirectory(dataPath);
                    createdPath = dataPath;
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
                createdPath = null;
            }
        }

        public static string unityVersion { get { return "2019.4.40f1"; } }

        public static void Quit()
        {
            isQuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback == null)
            {
                return;
            }
            foreach (LogCallback c in callback.GetInvocationList())
            {
                try
                {
                    c(condition, stackTrace, type);
                }
                catch (Exception)
                {
                    // A failing log handler must not break the caller, as in Unity.
                }
            }
        }
    }
}
