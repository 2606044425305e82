using UnityEngine;


/// <summary>
/// timeToShowNative becomes true 60 s after Awake or the last ResetTimer.
/// </summary>
public class NativeAdTimerManager : MonoSingleton<NativeAdTimerManager>
{
    public bool timeToShowNative { get; private set; }
    private float adtime;

    void Awake()
    {
        timeToShowNative = false;
        adtime = 60;
        ResetTimer();
    }

    public void ResetTimer()
    {
        timeToShowNative = false;
        // A pending start from an earlier reset is dropped, so the 60 s count from this one.
        CancelInvoke("StartTimer");
        Invoke("StartTimer", adtime);
    }

    public void StartTimer()
    {
        timeToShowNative = true;
    }
}
