// Stand-in for the TopOn (AnyThink) ad SDK's bundled JSON mapper
// AnyThinkAds.ThirdParty.LitJson.JsonMapper, part of the headless engine stand-in; hands on to LitJson.
namespace AnyThinkAds.ThirdParty.LitJson
{
    public class JsonMapper
    {
        public static string ToJson(object obj)
        {
            return global::LitJson.JsonMapper.ToJson(obj);
        }
    }
}
