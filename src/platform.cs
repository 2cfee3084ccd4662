/// <summary>
/// The build's platform: the folder under StreamingAssets and under the cache that every
/// resource path starts with. The client is built for Android (its restart, client download URL
/// and plug-ins are Android's).
/// </summary>
public class platform
{
    public static string platformString = "Android";
}
