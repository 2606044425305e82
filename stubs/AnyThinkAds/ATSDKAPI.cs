// Stand-in for the TopOn (AnyThink) ad SDK's entry point AnyThinkAds.Api.ATSDKAPI and its init and
// user-location listeners, part of the headless engine stand-in. No network: init succeeds at once.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();
        void initFail(string msg);
    }

    public interface ATGetUserLocationListener
    {
        void didGetUserLocation(int location);
    }

    public class ATSDKAPI
    {
        public const int UNKNOWN = 2;

        public const int kATUserLocationInEU = 1;
        public const int kATUserLocationOutOfEU = 2;

        // Stand-in addition, for tests only: when true every load reports its load-fail callback
        // and leaves the placement not ready.
        public static bool noFill;

        // Stand-in addition, for tests only: when true a ready ad is used up but not watched: a
        // rewarded video is closed before its reward, an interstitial fails to show.
        public static bool notWatched;

        private static int gdprLevel = UNKNOWN;

        public static void initCustomMap(Dictionary<string, string> customMap)
        {
        }

        public static void setCustomDataForPlacementID(Dictionary<string, string> customData, string placementId)
        {
        }

        public static void setLogDebug(bool isDebug)
        {
        }

        public static int getGDPRLevel()
        {
            return gdprLevel;
        }

        public static bool isEUTraffic()
        {
            return false;
        }

        // The headless host is never in the EU.
        public static void getUserLocation(ATGetUserLocationListener listener)
        {
            listener.didGetUserLocation(kATUserLocationOutOfEU);
        }

        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            if (listener != null)
            {
                listener.initSuccess();
            }
        }

        // No consent dialog can be shown here.
        public static void showGDPRAuth()
        {
        }
    }
}
