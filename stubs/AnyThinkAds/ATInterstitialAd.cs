// Stand-in for the TopOn (AnyThink) ad SDK's interstitial API AnyThinkAds.Api.ATInterstitialAd and
// its listener, part of the headless engine stand-in. Callbacks are delivered synchronously.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATInterstitialAdListener
    {
        void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message);
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdLoadFail(string placementId, string code, string message);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToShow(string placementId);
    }

    public class ATInterstitialAd
    {
        private static readonly ATInterstitialAd instance = new ATInterstitialAd();
        private readonly ATPlacements placements = new ATPlacements();
        private ATInterstitialAdListener listener;

        public static ATInterstitialAd Instance
        {
            get { return instance; }
        }

        public void setListener(ATInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// extra is ignored here, unlike the SDK, which reads its settings for the load.
        /// </summary>
        public void loadInterstitialAd(string placementId, Dictionary<string, string> extra)
        {
            bool filled = placements.Load(placementId);
            if (listener == null)
            {
                return;
            }
            if (filled)
            {
                listener.onInterstitialAdLoad(placementId);
            }
            else
            {
                listener.onInterstitialAdLoadFail(placementId, ATNoFill.Code, ATNoFill.Message);
            }
        }

        public bool hasInterstitialAdReady(string placementId)
        {
            return placements.IsReady(placementId);
        }

        public string checkAdStatus(string placementId)
        {
            return placements.Status(placementId);
        }

        // A ready ad is used up and plays through: show, then close (or, when notWatched, fails to
        // show).
        public void showInterstitialAd(string placementId)
        {
            bool wasReady = placements.Consume(placementId);
            if (listener == null)
            {
                return;
            }
            if (!wasReady || ATSDKAPI.notWatched)
            {
                listener.onInterstitialAdFailedToShow(placementId);
                return;
            }
            ATCallbackInfo info = new ATCallbackInfo(placementId, "Interstitial");
            // Close follows show at once here; in the SDK it comes only when the user dismisses
            // the ad.
            listener.onInterstitialAdShow(placementId, info);
            listener.onInterstitialAdClose(placementId, info);
        }
    }
}
