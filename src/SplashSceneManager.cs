/// <summary>
/// What the splash scene knows of the build: the channel that it is published on, and whether it
/// signs in through QuickSDK.
/// </summary>
public static class SplashSceneManager
{
    public static string channelName = string.Empty;

    public static bool IsQuickSDK
    {
        get { return MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.QuickSDK; }
    }
}
