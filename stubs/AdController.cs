// Stand-in for the ad SDK (not the SDK itself): every rewarded video is shown and fully watched,
// so the success callback runs.
public delegate void AdCallBack();

public enum enSDKType
{
    CSJ,
}

public enum enAdType
{
    Rewarded,
}

public class AdController
{
    public static AdController adControllerInsta = new AdController();

    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adId)
    {
    }

    public void ShowRewardBasedVideoAd(AdCallBack success, AdCallBack notFinished, AdCallBack noAd)
    {
        success();
    }
}
