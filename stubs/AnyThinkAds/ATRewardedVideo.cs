// Stand-in for the TopOn (AnyThink) ad SDK's rewarded video API AnyThinkAds.Api.ATRewardedVideo and
// its listener, part of the headless engine stand-in. Callbacks are delivered synchronously.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        private static readonly ATRewardedVideo instance = new ATRewardedVideo();
        private readonly ATPlacements placements = new ATPlacements();
        private ATRewardedVideoListener listener;

        public static ATRewardedVideo Instance
        {
            get { return instance; }
        }

        public void setListener(ATRewardedVideoListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// extra is ignored here, unlike the SDK, which reads its settings for the load.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            bool filled = placements.Load(placementId);
            if (listener == null)
            {
                return;
            }
            if (filled)
            {
                listener.onRewardedVideoAdLoaded(placementId);
            }
            else
            {
                listener.onRewardedVideoAdLoadFail(placementId, ATNoFill.Code, ATNoFill.Message);
            }
        }

        public bool hasAdReady(string placementId)
        {
            return placements.IsReady(placementId);
        }

        public string checkAdStatus(string placementId)
        {
            return placements.Status(placementId);
        }

        // A ready ad is used up and watched to the end: play start, reward, play end, close (or, when
        // notWatched, play start and close).
        public void showAd(string placementId)
        {
            bool wasReady = placements.Consume(placementId);
            if (listener == null)
            {
                return;
            }
            if (!wasReady)
            {
                listener.onRewardedVideoAdPlayFail(placementId, ATNoFill.Code, "no ad ready");
                return;
            }
            ATCallbackInfo info = new ATCallbackInfo(placementId, "RewardedVideo");
            // The whole playback fires within this one call here; in the SDK these callbacks
            // arrive over the video's run, with close only when the user dismisses it.
            listener.onRewardedVideoAdPlayStart(placementId, info);
            if (ATSDKAPI.notWatched)
            {
                listener.onRewardedVideoAdPlayClosed(placementId, false, info);
                return;
            }
            listener.onReward(placementId, info);
            listener.onRewardedVideoAdPlayEnd(placementId, info);
            listener.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}
