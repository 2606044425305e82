/*
 * Sends the player back to the splash activity when the app regains focus more than 10 seconds
 * after losing it, unless the flag has blocked it.
 */
using UnityEngine;

public class SplashTimerMgr : MonoSingleton<SplashTimerMgr>
{
    private bool isTimeToShowSplash = true;

    /// <summary>
    /// Set whenever focus is lost, and also at creation, so a first focus gain is measured from
    /// then.
    /// </summary>
    private System.DateTime shiTime = System.DateTime.Now;

    public void SetisTimeToShowSplash(bool isTimeToShowSplash)
    {
        this.isTimeToShowSplash = isTimeToShowSplash;
    }

    /// <summary>
    /// Blocks the splash for 2 s and then allows it again.
    /// </summary>
    public void BlockSplashForTwoSeconds()
    {
        isTimeToShowSplash = false;
        // Invoke finds the method by its string name, so renaming SetisTimeToShowSplashTrue1
        // silently stops the re-enable.
        Invoke("SetisTimeToShowSplashTrue1", 2f);
        
    }

    void SetisTimeToShowSplashTrue1()
    {
        isTimeToShowSplash = true;
    }




    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            shiTime = System.DateTime.Now;
        }
        else
        {
            System.DateTime nowTime = System.DateTime.Now;
            System.TimeSpan span = nowTime.Subtract(shiTime).Duration();
            if (span.TotalSeconds > 10 && isTimeToShowSplash)
            {
                MonoSingleton<ModuleManager>.Instance.unity2AndroidManager.GotoSplashActivity();
            }
        }
    }
}
