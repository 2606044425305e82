// Stand-in for the TopOn (AnyThink) ad SDK's value types AnyThinkAds.Api.ATCallbackInfo, ATSize,
// ATNativeAdView and the loading-extra key constants, part of the headless engine stand-in.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        private readonly string placementId;
        private readonly string format;

        internal ATCallbackInfo(string placementId, string format)
        {
            this.placementId = placementId;
            this.format = format;
        }

        /// <summary>
        /// Only the unit id and format are filled here; the SDK's callback info also carries
        /// details of the ad source that filled the ad.
        /// </summary>
        public Dictionary<string, object> toDictionary()
        {
            Dictionary<string, object> info = new Dictionary<string, object>();
            info.Add("adunit_id", placementId);
            info.Add("adunit_format", format);
            return info;
        }
    }

    public class ATSize
    {
        public int width;
        public int height;
        public bool usesPixel;

        public ATSize(int width, int height, bool usesPixel = false)
        {
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATNativeAdView
    {
    }

    public class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public const string kATBannerAdLoadingExtraAdaptiveWidth = "adaptive_width";
        public const string kATBannerAdLoadingExtraAdaptiveOrientation = "adaptive_orientation";
        public const int kATBannerAdLoadingExtraAdaptiveOrientationPortrait = 1;
        public const string kATBannerAdShowingPisitionBottom = "bottom";
    }

    public class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    // Which placements of one ad format hold a loaded ad; emptied when the engine resets.
    internal class ATPlacements
    {
        private readonly HashSet<string> ready = new HashSet<string>();

        internal ATPlacements()
        {
            UnityEngine.Engine.OnReset += ready.Clear;
        }

        // Returns whether the load filled.
        internal bool Load(string placementId)
        {
            if (ATSDKAPI.noFill)
            {
                ready.Remove(placementId);
                return false;
            }
            ready.Add(placementId);
            return true;
        }

        internal bool IsReady(string placementId)
        {
            return ready.Contains(placementId);
        }

        // Returns whether an ad was ready; it is used up either way.
        internal bool Consume(string placementId)
        {
            return ready.Remove(placementId);
        }

        internal string Status(string placementId)
        {
            Dictionary<string, object> status = new Dictionary<string, object>();
            // isLoading is fixed false because loads here finish within the call; in the SDK it is
            // true while a load is under way.
            status.Add("isLoading", false);
            status.Add("isReady", IsReady(placementId));
            return global::LitJson.JsonMapper.ToJson(status);
        }
    }

    internal static class ATNoFill
    {
        internal const string Code = "4001";
        internal const string Message = "no fill";
    }
}
