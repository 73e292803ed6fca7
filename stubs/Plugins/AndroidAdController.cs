// Stand-in for the native Android ad plug-in: no ad SDK runs here, so each call prints what it would
// do, and a rewarded video plays nothing and calls back at once.
using UnityEngine;

public class AndroidAdController
{
    static AndroidAdController adController = new AndroidAdController();

    /// <summary>
    /// How the next rewarded videos end: 0 watched to the end, 1 not finished, 2 no ad. Only a
    /// test's own call changes it.
    /// </summary>
    public static int rewardOutcome;

    public static AndroidAdController GetAdController()
    {
        return adController;
    }

    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adUnitId, string appKey)
    {
        Debug.Log("Ad: init " + sdkType + " " + adType + " " + adUnitId);
    }

    public void ShowInteractionAd()
    {
        Debug.Log("Ad: interstitial");
    }

    public void ShowFullScreenAd()
    {
        Debug.Log("Ad: full screen");
    }

    public void StopBanner()
    {
        Debug.Log("Ad: banner stopped");
    }

    public void ShowRewardVideoAd(AdCallBack doReward, AdCallBack doNotFinished, AdCallBack doNoAd)
    {
        CallBack(rewardOutcome, doReward, doNotFinished, doNoAd);
    }

    internal static void CallBack(int outcome, AdCallBack doReward, AdCallBack doNotFinished, AdCallBack doNoAd)
    {
        Debug.Log("Ad: rewarded video, outcome " + outcome);
        AdCallBack callBack = outcome == 0 ? doReward : outcome == 1 ? doNotFinished : doNoAd;
        if (callBack != null)
        {
            callBack();
        }
    }
}
