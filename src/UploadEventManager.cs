/*
 * Starts Umeng analytics after a 1000 delay on the shared timeManager, using the channel id held
 * at that moment, and sends named events through UploadEvent; the string constants are the event
 * ids callers pass in.
 */
using System.Collections.Generic;
using UnityEngine;

public class UploadEventManager : MonoSingleton<UploadEventManager>
{
    void Awake()
    {

    }

    private void Start()
    {
        // ChannelId is read when this scheduled action runs, not at Start, so a value set through
        // GetChannelId before then is the one used.
        ModuleManager.Instance.timeManager.AddSchedule(() => {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Unity2AndroidManager.ChannelId);
            Umeng.Analytics.SetLogEnabled(Print.isDebug);
            Print.Log("Unity2AndroidManager.ChannelId---  " + Unity2AndroidManager.ChannelId);
        }, 1000);




    }

    //友盟基本功能事件
    //预设类
    //常看类
    public const string home_show = "home.show";
    public const string home_click = "home.click";
    public const string get_shop_skin = "get.shop.skin";
    public const string click_turntable_times = "click.turntable.times";
    public const string click_signin = "click.signin";
    //竞技类Free 
    public const string click_chose_game_mode = "click.chose.game.mode";
    public const string click_chose_random_mode = "click.chose.random.mode";
    public const string click_finish_popup = "click.finish.popup";
    public const string click_finish_active_mode = "click.finish.active.mode";
    public const string click_finish_random_mode = "click.finish.random.mode";
    //广告展示
    public const string show_ad_reward = "show.ad.reward";
    public const string show_ad_interstitial = "show.ad.interstitial";

    /// <summary>
    /// A null attributes dictionary uses the single-argument Event overload; otherwise the
    /// attributes are sent with the id.
    /// </summary>
    public void UploadEvent(string eventId, Dictionary<string, string> attributes = null)
    {
        if (attributes == null)
        {
            Umeng.Analytics.Event(eventId);
            return;
        }
        Umeng.Analytics.Event(eventId, attributes);
    }

}
