// Stand-in for the Umeng analytics SDK (not the SDK itself): nothing is sent.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
        }
    }
}

// Stand-in for the store channel list of the build.
public enum enChannelId
{
    TapTap,
}

// Stand-in for the app store's rating dialog (not the store): there is no store to open.
public static class DialogController
{
    public static void ShowPingLun(string appId)
    {
    }
}
