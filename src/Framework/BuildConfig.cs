/// <summary>
/// Values fixed when the build is made.
/// </summary>
public static class BuildConfig
{
    /// <summary>
    /// The distribution channel reported when the Android host sends none.
    /// </summary>
    public static string GetChannelId()
    {
        return "ocean";
    }
}
