// Stand-in for the TopOn (AnyThink) ad SDK's Unity helper AnyThinkAds.Demo.ATManager, part of the
// headless engine stand-in. There are no tool plugins and no native view to hold.
using AnyThinkAds.Api;

namespace AnyThinkAds.Demo
{
    public class ATManager
    {
        public static ATNativeAdView anyThinkNativeAdView;

        public static void loadToolsPlugins()
        {
        }
    }
}
