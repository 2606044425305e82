/*
 * Wraps the AnyThink ad SDK for banner, interstitial, rewarded-video and native placements. Init
 * loads the tool plugins, starts the SDK with the channel id, then requests a banner and a
 * rewarded video. Most load and show paths return early while AdvManager.Instance.isOpenAdv is
 * false. Each ad kind registers one static listener on its first load; the listeners log SDK
 * events and pass outcomes on as AdEventId values through ModuleManager's adEvent, queued on
 * eventManager. Showing an interstitial or video turns splash off through splashTimerMgr, and the
 * matching close, fail or reward callback calls BlockSplashForTwoSeconds.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;

public class ToponAdv : MonoSingleton<ToponAdv>, BaseAdv
{
    private string appKey = "YOUR_TOPON_APP_KEY";
    private string appId = "YOUR_TOPON_APP_ID";
    private string bannerId = "YOUR_BANNER_PLACEMENT_ID";
    private int screenWidth;
    /// <summary>
    /// Created on the first loadBannerAd and registered once with ATBannerAd; being static, it is
    /// shared by every ToponAdv, and later loads reuse it instead of registering again.
    /// </summary>
    private static BannerCallback bannerCallback;
    public const string interstitalId = "YOUR_INTERSTITIAL_PLACEMENT_ID";
    /// <summary>
    /// Same pattern for interstitials: built and registered on the first loadInterstitialAd that
    /// gets past the isOpenAdv check.
    /// </summary>
    private static InterstitalCallback callback;
    public const string rewardVideoId = "YOUR_REWARDED_VIDEO_PLACEMENT_ID";
    private ATRewardedVideo rewardedVideo;

    private string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
    /// <summary>
    /// Rewarded-video listener, registered once by the first loadVideo that gets past the isOpenAdv
    /// check.
    /// </summary>
    private static ATCallbackListener callbackListener;
    /// <summary>
    /// Native listener, registered once by the first loadNative that gets past the isOpenAdv check.
    /// </summary>
    private static ATNativeCallbackListener nativeCallbackListener;

    private int Height = Screen.height;


    /// <summary>
    /// The PascalCase methods are the entry points other code calls; each forwards to its
    /// lower-case counterpart, which holds the isOpenAdv check where there is one.
    /// </summary>
    public void LoadBanner()
    {
        loadBannerAd();
    }

    public void ShowBanner()
    {
        showBannerAd();
    }

    public void LoadInters()
    {
        loadInterstitialAd();
    }

    public void LoadVideo()
    {
        loadVideo();
    }

    public void HideBanner()
    {
        hideBannerAd();
    }

    public void ReShowBanner()
    {
        reshowBannerAd();
    }

    public void ShowInters()
    {
        showInterstitialAd();
    }

    public void ShowVideo()
    {
        showVideo();
    }


    public void LoadNative()
    {
        loadNative();
    }

    public void CleanNativeView()
    {
        cleanNativeView();
    }

    public void ShowNative()
    {
    }

    /// <summary>
    /// Runs plugin loading, SDK start, then the first banner and rewarded-video requests, in that
    /// order; interstitials and native ads are requested only when LoadInters or LoadNative is
    /// called.
    /// </summary>
    public void Init()
    {
        ATManager.loadToolsPlugins();
        initSDK();
        loadBannerAd();
        loadVideo();
    }

    /// <summary>
    /// The channel id is placed in the SDK's custom map before initSDK is called, SDK logging
    /// follows Print.isDebug, and the user-location request is issued before init; its answer goes
    /// to GetLocationListener, and the init result goes to InitListener.
    /// </summary>
    public void initSDK()
    {
        Print.Log("Developer Version of the runtime: " + Application.unityVersion);
        Print.Log("Developer init sdk");
        Print.Log(" Developer Screen size : {" + Screen.width + ", " + Screen.height + "}");
        Dictionary<string, string> customData = new Dictionary<string, string>();
        // Unity2AndroidManager.ChannelId returns the value set through GetChannelId, or
        // BuildConfig's channel id while that value is empty.
        customData.Add("channel", Unity2AndroidManager.ChannelId);
        ATSDKAPI.initCustomMap(customData);

        ATSDKAPI.setLogDebug(Print.isDebug);
        Print.Log("Developer DataConsent: " + ATSDKAPI.getGDPRLevel());
        Print.Log("Developer isEUTrafic: " + ATSDKAPI.isEUTraffic().ToString());
        ATSDKAPI.getUserLocation(new GetLocationListener());
        ATSDKAPI.initSDK(appId, appKey, new InitListener());
    }

    public void showGDPRAuth()
    {
        Print.Log("Developer showGDPRAuth");
        ATSDKAPI.showGDPRAuth();
    }

    private void Start()
    {
        screenWidth = Screen.width;
    }

    /// <summary>
    /// Success and failure are only logged; Init issues its banner and video loads without waiting
    /// for or checking this result.
    /// </summary>
    private class InitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            Print.Log("Developer Develop callback SDK initSuccess");
        }

        public void initFail(string msg)
        {
            Print.Log("Developer callback SDK initFail:" + msg);
        }

    }

    private class GetLocationListener : ATGetUserLocationListener
    {
        public void didGetUserLocation(int location)
        {
            Print.Log("Developer callback didGetUserLocation(): " + location);
            // The consent dialog opens only for an EU location whose GDPR level is still UNKNOWN,
            // so a user who already has a level set is not asked again.
            if (location == ATSDKAPI.kATUserLocationInEU && ATSDKAPI.getGDPRLevel() == ATSDKAPI.UNKNOWN)
            {
                ATSDKAPI.showGDPRAuth();
            }
        }
    }

    /// <summary>
    /// Only onAdLoad acts: it asks advManager to show the banner, so each successful load leads
    /// straight to display; every other event is only logged.
    /// </summary>
    private class BannerCallback : ATBannerAdListener
    {
        public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdAutoRefresh :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdAutoRefreshFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdAutoRefreshFail : " + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdClick :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdClose(string placementId)
        {
            Print.Log("Developer callback onAdClose :" + placementId);
        }

        public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdCloseButtonTapped :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onAdImpress :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onAdLoad(string placementId)
        {
            Print.Log("Developer callback onAdLoad :" + placementId);
            ModuleManager.Instance.advManager.ShowBanner();
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onAdLoadFail : : " + placementId + "--code:" + code + "--msg:" + message);
        }
    }

    /// <summary>
    /// Has no isOpenAdv check of its own; showBannerAd, which onAdLoad reaches through advManager,
    /// applies that check before anything is displayed.
    /// </summary>
    public void loadBannerAd()
    {
        if (bannerCallback == null)
        {
            bannerCallback = new BannerCallback();
            ATBannerAd.Instance.setListener(bannerCallback);
        }

        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // Asks for a banner 90% of the screen width wide and 15% of that width tall; a
        // 1000-pixel-wide screen gives about 900 by 135.
        ATSize size = new ATSize((int)(Screen.width * 0.9f), (int)(Screen.width * 0.9f * 0.15f), true);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, size);
        // The adaptive width repeats the width of the size struct, and the orientation is fixed to
        // portrait.
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveWidth, size.width);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientation, ATBannerAdLoadingExtra.kATBannerAdLoadingExtraAdaptiveOrientationPortrait);
        ATBannerAd.Instance.loadBannerAd(bannerId, localExtra);
    }

    /// <summary>
    /// Shows at the bottom position. reshowBannerAd calls showBannerAd without a position,
    /// hideBannerAd hides by placement, and removeBannerAd calls cleanBannerAd with no isOpenAdv
    /// check.
    /// </summary>
    public void showBannerAd()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }
        ATBannerAd.Instance.showBannerAd(bannerId, ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom);
    }

    public void removeBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(bannerId);
    }

    public void hideBannerAd()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {

            return;
        }
        ATBannerAd.Instance.hideBannerAd(bannerId);
    }

    public void reshowBannerAd()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {

            return;
        }
        ATBannerAd.Instance.showBannerAd(bannerId);
    }

    /// <summary>
    /// Acts only on close and on failure to show; load success and load failure are just logged,
    /// and no callback here requests another interstitial.
    /// </summary>
    private class InterstitalCallback : ATInterstitialAdListener
    {
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdClick :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            // Deferred through eventManager rather than run inside the SDK callback;
            // BlockSplashForTwoSeconds runs before InterstialSuccess is dispatched, so that
            // event's handlers run after the splash call.
            ModuleManager.Instance.eventManager.AddEvent(() =>
            {
                ModuleManager.Instance.splashTimerMgr.BlockSplashForTwoSeconds();
                ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstialSuccess);
            });

            Print.Log("关闭插屏广告");

            Print.Log("Developer callback onInterstitialAdClose :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            Print.Log("Developer callback onInterstitialAdLoad :" + placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdShow :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToShow(string placementId)
        {
            // Turns splash back on, as onInterstitialAdClose does, and reports the failed show.
            ModuleManager.Instance.eventManager.AddEvent(() =>
            {
                ModuleManager.Instance.splashTimerMgr.BlockSplashForTwoSeconds();
                ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
            });
            Print.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
        }
    }

    /// <summary>
    /// A new interstitial is requested only when this method runs; the listener is registered on
    /// the first call that gets past the isOpenAdv check.
    /// </summary>
    public void loadInterstitialAd()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }

        if (callback == null)
        {
            callback = new InterstitalCallback();
            ATInterstitialAd.Instance.setListener(callback);
        }

        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");
        ATInterstitialAd.Instance.loadInterstitialAd(interstitalId, localExtra);
    }

    /// <summary>
    /// Logs readiness and SDK status for the interstitial placement; it returns nothing and changes
    /// no state.
    /// </summary>
    public void isReady()
    {
        bool isAdReady = ATInterstitialAd.Instance.hasInterstitialAdReady(interstitalId);
        Print.Log("Developer isReady interstitial...." + isAdReady);
        string status = ATInterstitialAd.Instance.checkAdStatus(interstitalId);
        Print.Log("Developer checkAdStatus interstitial...." + status);
    }

    public void showInterstitialAd()
    {
        // This return and the timer check below dispatch no AdEventId at all, so a caller waiting
        // for an interstitial result gets no event in either case; only the not-ready branch
        // reports InterstitalFail.
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }


        if (!InterstialTimerMgr.Instance.timeToShowInterstitialAd)
        {
            return;
        }



        // Splash is suppressed before showing and turned back on in onInterstitialAdClose, or in
        // onInterstitialAdFailedToShow. When no ad is ready, InterstitalFail is dispatched at once
        // and no reload starts here.
        if (ATInterstitialAd.Instance.hasInterstitialAdReady(interstitalId))
        {
            ModuleManager.Instance.splashTimerMgr.SetisTimeToShowSplash(false);
            Print.Log("--------showInterstitialAd  成功");
            ATInterstitialAd.Instance.showInterstitialAd(interstitalId);
        }
        else
        {
            Print.Log("--------showInterstitialAd  失败");
            ModuleManager.Instance.adEvent.Dispatch(AdEventId.InterstitalFail);
        }
    }


    /// <summary>
    /// Sets the placement's custom data before each load, then sends user id and extra data as
    /// local extras; loads reached from Init, from showVideo's failure branch and from VideoEnded
    /// all take this path.
    /// </summary>
    private void loadVideo()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }
        if (callbackListener == null)
        {
            callbackListener = new ATCallbackListener();
            Print.Log("Developer init video....placementId:" + rewardVideoId);
            ATRewardedVideo.Instance.setListener(callbackListener);
        }

        Dictionary<string, string> customData = new Dictionary<string, string>();
        customData.Add("placement_custom_key", "placement_custom");

        ATSDKAPI.setCustomDataForPlacementID(customData, rewardVideoId);
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        localExtra.Add("UserId", "test_user_id");
        localExtra.Add("UserExtraData", "test_user_extra_data");
        ATRewardedVideo.Instance.loadVideoAd(rewardVideoId, localExtra);
    }

    public void showVideo()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }

        // Splash is suppressed while the video plays. It is turned back on in onReward, or when the
        // video closes unrewarded or fails to play.
        if (ATRewardedVideo.Instance.hasAdReady(rewardVideoId))
        {
            ModuleManager.Instance.splashTimerMgr.SetisTimeToShowSplash(false);
            Print.Log("Developer show video....");
            Print.Log("Developer show video....成功");
            ATRewardedVideo.Instance.showAd(rewardVideoId);
        }
        else
        {
            Print.Log("Developer show video....失败");
            // Besides dispatching RewardFail at once, this branch starts a new video load through
            // ModuleManager's toponAdv, which the interstitial's not-ready branch does not do.
            ModuleManager.Instance.adEvent.Dispatch(AdEventId.RewardFail);
            ModuleManager.Instance.toponAdv.LoadVideo();
        }
    }

    /// <summary>
    /// Logs readiness and SDK status for the rewarded placement; returns nothing and changes no
    /// state.
    /// </summary>
    public void isVideoReady()
    {
        bool isAdReady = ATRewardedVideo.Instance.hasAdReady(rewardVideoId);
        Print.Log("Developer isReady video...." + isAdReady);
        string status = ATRewardedVideo.Instance.checkAdStatus(rewardVideoId);
        Print.Log("Developer checkAdStatus video...." + status);
    }

    public void cleanad()
    {
        Print.Log("Developer cleanad ....");
    }

    /// <summary>
    /// Every end of a play goes through VideoEnded: onReward with RewardSucccess, a play failure or
    /// an unrewarded close with RewardFail; load results are only logged.
    /// </summary>
    private class ATCallbackListener : ATRewardedVideoListener
    {
        public void onRewardedVideoAdLoaded(string placementId)
        {
            Print.Log("Developer onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
        }

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayStart------->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardedVideoAdPlayEnd------->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            Print.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
            VideoEnded(AdEventId.RewardFail);
        }

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            Print.Log("奖励视频关闭");
            Print.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
            // A rewarded close is left to onReward, so this branch queues work only when no reward
            // was earned; when isReward is true nothing is queued here.
            if (!isReward)
            {
                VideoEnded(AdEventId.RewardFail);
            }
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onRewardVideoAdPlayClicked------->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            VideoEnded(AdEventId.RewardSucccess);
            Print.Log("Developer onReward------->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }

        /// <summary>
        /// The queued end of a video, rewarded or not: the caller gets the result, the next video is
        /// loaded and splash is turned back on.
        /// </summary>
        private void VideoEnded(AdEventId result)
        {
            ModuleManager.Instance.eventManager.AddEvent(() =>
            {
                ModuleManager.Instance.adEvent.Dispatch(result);
                ModuleManager.Instance.toponAdv.LoadVideo();
                ModuleManager.Instance.splashTimerMgr.BlockSplashForTwoSeconds();
            });
        }
    }


    /// <summary>
    /// Requests a native ad sized from the screen height alone: width equals Screen.height and
    /// height is two thirds of it, so a 1920-pixel-tall screen asks for 1920 by 1280.
    /// </summary>
    public void loadNative()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }
        Debug.Log("Developer load native, placementId = " + mPlacementId_native_all);
        if (nativeCallbackListener == null)
        {
            nativeCallbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(nativeCallbackListener);
        }
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        ATSize size = new ATSize(Screen.height, (int)(Screen.height * 2.0f / 3.0f));
        localExtra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, size);
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, localExtra);
    }

    /// <summary>
    /// Removes the ad from ATManager.anyThinkNativeAdView; onAdCloseButtonClicked asks advManager
    /// to clean the native view.
    /// </summary>
    public void cleanNativeView()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }
        Debug.Log("Developer cleanView native....");
        ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);
    }

    /// <summary>
    /// Logs native readiness only, and does nothing while ads are switched off.
    /// </summary>
    public void nativeIsReady()
    {
        if (!AdvManager.Instance.isOpenAdv)
        {
            return;
        }
        bool isAdReady = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Print.Log("Developer isAdReady native....:" + isAdReady);
    }

    /// <summary>
    /// An impression asks advManager to load the next native ad, so every shown ad is followed by a
    /// fresh request; the close button asks advManager to clean the view, and the remaining events
    /// are logged.
    /// </summary>
    private class ATNativeCallbackListener : ATNativeAdListener
    {
        public void onAdLoaded(string placementId)
        {
            Print.Log("Developer onAdLoaded------:" + placementId);
        }
        public void onAdLoadFail(string placementId, string code, string message)
        {
            Print.Log("Developer onAdLoadFail------:" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdImpressed------:" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
            ModuleManager.Instance.advManager.LoadNavite();
        }
        public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdClicked------:" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
        }
        public void onAdVideoStart(string placementId)
        {
            Print.Log("Developer onAdVideoStart------:" + placementId);
        }
        public void onAdVideoEnd(string placementId)
        {
            Print.Log("Developer onAdVideoEnd------:" + placementId);
        }

        public void onAdVideoProgress(string placementId, int progress)
        {
            Print.Log("Developer onAdVideoProgress------:" + placementId);
        }

        public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Print.Log("Developer onAdCloseButtonClicked------:" + placementId + "->" + AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToJson(callbackInfo.toDictionary()));
            ModuleManager.Instance.advManager.CleanNativeView();
        }

    }



}
