/*
 * Holds an Android Java object created in Awake and the channel id that the ad and analytics setup
 * read; Start schedules a SendChannelId call on that object after a delay of 50.
 */
using UnityEngine;
public class Unity2AndroidManager : MonoSingleton<Unity2AndroidManager>
{
    AndroidJavaObject _ajc;
    void Awake()
    {
        _ajc = new AndroidJavaObject("com.zalnodex.masterhook.jvliang.ActivityControl");
    }
    public void Shake()
    {
    }

    public void GotoSplashActivity()
    {
    }
    private static string channelId;
    public static string ChannelId
    {
        get
        {
            // An unset or empty field falls back to BuildConfig.GetChannelId, so reads made before
            // GetChannelId runs still return a channel.
            if (string.IsNullOrEmpty(channelId)) {
                return BuildConfig.GetChannelId();
            }
            else
            {
                return channelId;
            }
        }
        set { channelId = value; }
    }

    public void GetChannelId(string channelId)
    {
        ChannelId = channelId;
        Print.Log("-------------channelId  " + ChannelId);
    }

    private void Start()
    {
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            _ajc.Call("SendChannelId", "this is unity");
        }, 50L);




    }




}
