/*
 * Front end for the ad SDK wrapper held in ModuleManager. Awake schedules Init, and Init
 * subscribes to the reward and interstitial ad events and takes toponAdv as the BaseAdv that every
 * Load and Show method forwards to. Until Init has run, baseAdv is null and each of those methods
 * returns without doing anything. PostIsOpenAdv is separate: it builds a JSON request body and
 * posts it as a coroutine on this object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AdvManager : MonoSingleton<AdvManager>
{
    /// <summary>
    /// Runs after an interstitial reports success, once the interstitial timer has been reset. A
    /// null action is skipped.
    /// </summary>
    public System.Action InterstitialAction;
    public bool isOpenAdv;
    string configAK = "YOUR_CONFIG_AK";
    private BaseAdv baseAdv;


    /// <summary>
    /// Stays true until the first ShowBanner call that reaches the SDK, after which ReShowBanner is
    /// used instead.
    /// </summary>
    bool isFirst = true;

    void Awake()
    {
        isOpenAdv = true;
        // Init is deferred through the time manager with a delay of 2000 rather than run here, so
        // ad calls made before then are dropped by the null checks.
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(
            () => {
                Init();
            }), 2000);
    }

    public void PostIsOpenAdv(System.Action<string> action = null)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> postData = new Dictionary<string, object>();
        Dictionary<string, object> extras = new Dictionary<string, object>();
        extras.Add("av", "1.0.1");
        extras.Add("cl", "ocean");
        postData.Add("ak", configAK);
        postData.Add("extras", extras);
        // The resulting JSON shape is
        // {"data":{"ak":configAK,"extras":{"av":"1.0.1","cl":"ocean"}}}.
        data.Add("data", postData);


        // The body is serialized by the json manager and turned into bytes with Encoding.Default.
        byte[] bodyRaw = Encoding.Default.GetBytes(MonoSingleton<ModuleManager>.Instance.jsonManager.ObjectToJson(data));
        string url = "https://config.example/api/v1/getGameConfig";


        // The coroutine runs on this MonoBehaviour, so deactivating or destroying its GameObject
        // stops the request; the optional action is handed to PostByString unchanged.
        StartCoroutine(MonoSingleton<ModuleManager>.Instance.netWorkMamager.PostByString(url, bodyRaw, action));
    }

    public void Init()
    {
        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.RewardFail);
        // A failed reward opens a tips window with a fixed short notice.
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.RewardFail, (value) =>
        {
            (MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("暂无广告");
        });

        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.InterstialSuccess);
        // On interstitial success the interstitial timer is reset first, then InterstitialAction
        // runs.
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.InterstialSuccess, (value) =>
        {
            MonoSingleton<ModuleManager>.Instance.interstialTimerMgr.ResetTimer();
            InterstitialAction?.Invoke();
        });

        MonoSingleton<ModuleManager>.Instance.adEvent.RemoveEventListener(AdEventId.InterstitalFail);
        // A failed interstitial immediately asks for another through LoadInters, so each failure
        // event leads to a new load request.
        MonoSingleton<ModuleManager>.Instance.adEvent.AddEventListener(AdEventId.InterstitalFail, (value) => {
            LoadInters();
        });



        // baseAdv is assigned only here; from this point the Load and Show methods stop returning
        // early.
        baseAdv = MonoSingleton<ModuleManager>.Instance.toponAdv;
        baseAdv.Init();
    }

    public void LoadBanner()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.LoadBanner();
    }

    public void LoadInters()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.LoadInters();
    }

    public void LoadVideo()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.LoadVideo();
    }

    public void ShowBanner()
    {
        if (baseAdv == null)
        {
            return;
        }
        if(isFirst)
        {
            baseAdv.ShowBanner();
            isFirst = false;
        }
        else
        {
            baseAdv.ReShowBanner();
        }
    }

    public void HideBanner()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.HideBanner();
    }

    public void ShowInters()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.ShowInters();
    }

    public void ShowVideo()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.ShowVideo();
    }

    public void LoadNavite()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.LoadNative();
    }

    public void CleanNativeView()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.CleanNativeView();
    }

    public void ShowNative()
    {
        if (baseAdv == null)
        {
            return;
        }
        baseAdv.ShowNative();
    }
}
