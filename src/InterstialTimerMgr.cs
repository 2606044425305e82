using UnityEngine;


/// <summary>
/// timeToShowInterstitialAd becomes true 60 s after Awake or the last ResetTimer.
/// </summary>
public class InterstialTimerMgr : MonoSingleton<InterstialTimerMgr>
{
    public bool timeToShowInterstitialAd { get; private set; }

    private float adtime;

    void Awake()
    {
        timeToShowInterstitialAd = false;
        adtime = 60;
        ResetTimer();
    }

    public void ResetTimer()
    {
        timeToShowInterstitialAd = false;
        // A pending start from an earlier reset is dropped. Invoke counts adtime in seconds.
        CancelInvoke("StartTimer");
        Invoke("StartTimer", adtime);
    }

    public void StartTimer()
    {
        timeToShowInterstitialAd = true;
    }
}
