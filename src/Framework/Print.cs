using UnityEngine;

/// <summary>
/// Debug output that can be switched off for release builds.
/// </summary>
public static class Print
{
    public static bool isDebug = true;

    public static void Log(object message)
    {
        if (isDebug)
        {
            Debug.Log(message);
        }
    }
}
