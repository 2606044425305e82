// Stand-in for UnityEngine.AndroidJavaObject, part of the headless engine stand-in. There is no
// Android host here: construction and calls are recorded in AndroidJavaObject.Calls (an addition),
// e.g. "new com.example.Activity()" and "com.example.Activity.SendChannelId(this is unity)".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Addition: every construction and call, in order (cleared by Engine.Reset).
        public static readonly List<string> Calls = new List<string>();

        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Calls.Add("new " + className + "(" + Join(args) + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName + "(" + Join(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName + "(" + Join(args) + ")");
            return default(T);
        }

        public void Dispose()
        {
        }

        private static string Join(object[] args)
        {
            return args == null ? "" : string.Join(", ", args);
        }
    }
}
