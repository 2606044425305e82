// Stand-in for UnityEngine.Debug and UnityEngine.LogType, part of the headless engine stand-in.
// Every message goes to Application.logMessageReceived; nothing is printed here.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Emit(Text(message), "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Emit(Text(message), "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Emit(Text(message), "", LogType.Error);
        }

        // An exception from a lifecycle method, coroutine, Invoke or trigger message: reported as an
        // error so the frame goes on.
        internal static void ReportException(Exception exception)
        {
            Application.Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Error);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
