// Stand-in for the TopOn (AnyThink) ad SDK's native ad API AnyThinkAds.Api.ATNativeAd and its
// listener, part of the headless engine stand-in. Callbacks are delivered synchronously.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATNativeAdListener
    {
        void onAdLoaded(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
        void onAdImpressed(string placementId, ATCallbackInfo callbackInfo);
        void onAdClicked(string placementId, ATCallbackInfo callbackInfo);
        void onAdVideoStart(string placementId);
        void onAdVideoEnd(string placementId);
        void onAdVideoProgress(string placementId, int progress);
        void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATNativeAd
    {
        private static readonly ATNativeAd instance = new ATNativeAd();
        private readonly ATPlacements placements = new ATPlacements();
        private ATNativeAdListener listener;

        public static ATNativeAd Instance
        {
            get { return instance; }
        }

        public void setListener(ATNativeAdListener listener)
        {
            this.listener = listener;
        }

        public void loadNativeAd(string placementId, Dictionary<string, object> extra)
        {
            bool filled = placements.Load(placementId);
            if (listener == null)
            {
                return;
            }
            if (filled)
            {
                listener.onAdLoaded(placementId);
            }
            else
            {
                listener.onAdLoadFail(placementId, ATNoFill.Code, ATNoFill.Message);
            }
        }

        public bool hasAdReady(string placementId)
        {
            return placements.IsReady(placementId);
        }

        // Nothing is drawn, so there is no view to remove; the loaded ad stays ready.
        public void cleanAdView(string placementId, ATNativeAdView adView)
        {
        }
    }
}
