// Stand-in for the TopOn (AnyThink) ad SDK's banner API AnyThinkAds.Api.ATBannerAd and its
// listener, part of the headless engine stand-in. Callbacks are delivered synchronously.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATBannerAdListener
    {
        void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo);
        void onAdAutoRefreshFail(string placementId, string code, string message);
        void onAdClick(string placementId, ATCallbackInfo callbackInfo);
        void onAdClose(string placementId);
        void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo);
        void onAdImpress(string placementId, ATCallbackInfo callbackInfo);
        void onAdLoad(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
    }

    public class ATBannerAd
    {
        private static readonly ATBannerAd instance = new ATBannerAd();
        private readonly ATPlacements placements = new ATPlacements();
        private readonly HashSet<string> shown = new HashSet<string>();
        private ATBannerAdListener listener;

        private ATBannerAd()
        {
            UnityEngine.Engine.OnReset += shown.Clear;
        }

        public static ATBannerAd Instance
        {
            get { return instance; }
        }

        public void setListener(ATBannerAdListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// The extra settings, such as the banner size keys, are ignored here, unlike the SDK,
        /// which reads them for the load.
        /// </summary>
        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            bool filled = placements.Load(placementId);
            if (listener == null)
            {
                return;
            }
            if (filled)
            {
                listener.onAdLoad(placementId);
            }
            else
            {
                listener.onAdLoadFail(placementId, ATNoFill.Code, ATNoFill.Message);
            }
        }

        /// <summary>
        /// position is dropped here, while the SDK places the banner at that position.
        /// </summary>
        public void showBannerAd(string placementId, string position)
        {
            showBannerAd(placementId);
        }

        public void showBannerAd(string placementId)
        {
            if (placements.IsReady(placementId))
            {
                shown.Add(placementId);
            }
        }

        public void hideBannerAd(string placementId)
        {
            shown.Remove(placementId);
        }

        public void cleanBannerAd(string placementId)
        {
            shown.Remove(placementId);
            placements.Consume(placementId);
        }

        // Stand-in addition: whether the placement's banner is on screen.
        public bool isBannerShown(string placementId)
        {
            return shown.Contains(placementId);
        }
    }
}
