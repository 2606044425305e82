// Stand-in for UnityEngine.AndroidJavaObject, part of the headless engine stand-in. There is no
// Android host here: construction and calls do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }
    }
}
