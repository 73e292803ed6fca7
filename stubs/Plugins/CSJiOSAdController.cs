// Stand-in for the native iOS ad plug-in (the rewarded-video fallback): plays nothing and calls back
// at once.
public class CSJiOSAdController
{
    static CSJiOSAdController adController = new CSJiOSAdController();

    /// <summary>
    /// As AndroidAdController.rewardOutcome, for this plug-in's videos.
    /// </summary>
    public static int rewardOutcome;

    public static CSJiOSAdController GetAdController()
    {
        return adController;
    }

    public void ShowRewardVideoAd(AdCallBack doReward, AdCallBack doNotFinished, AdCallBack doNoAd)
    {
        AndroidAdController.CallBack(rewardOutcome, doReward, doNotFinished, doNoAd);
    }
}
