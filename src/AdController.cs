/*
 * Keeps a table of which ad types have been set up for each SDK and routes ad requests to the
 * platform ad controllers, logging Umeng analytics events around rewarded videos. InitAd records
 * each SDK and ad type pair in adDatas before forwarding the setup, and the fallback path reads
 * the same table later. ShowRewardBasedVideoAd stores the caller's three callbacks in fields. It
 * gives the platform its own DoUserReward and DoNoRewardVedioAd wrappers, which call the stored
 * callbacks and then log an event.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdController
{
    /// <summary>
    /// Shared instance that the panels call through, so the adDatas table and stored callbacks are
    /// common to every caller.
    /// </summary>
    public static AdController adControllerInsta = new AdController();

    //所有SDK及广告类型
    Dictionary<enSDKType, List<enAdType>> adDatas = new Dictionary<enSDKType, List<enAdType>>();
    /// <summary>
    /// These three fields hold only the callbacks from the latest ShowRewardBasedVideoAd call, and
    /// each new request overwrites the previous ones.
    /// </summary>
    private AdCallBack doUserReward;//获取到广告奖励
    private AdCallBack doNoUserReward;//放弃了广告奖励
    private AdCallBack doNoRewardVedioAd;//获取不到激励视频方法

    /// <summary>
    /// 获取广告设备标识IDFA
    /// </summary>
    /// <param name="doIDFA">回调</param>
    public void RequestIDFA(AdCallBack doIDFA)
    {
        AdmobController.GetAdController().RequestIDFA(doIDFA);
    }
    /// <summary>
    /// 初始化广告
    /// </summary>
    /// <param name="sdkType">SDK类型</param>
    /// <param name="adType">广告类型</param>
    /// <param name="appId">广告App ID</param>
    /// <param name="adUnitId">广告ID</param>
    /// <param name="appKey">广告秘钥</param>
    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adUnitId, string appKey = "")
    {
        // Only one banner is allowed across all SDKs. If any SDK already has Banner registered, a
        // second banner from any SDK is rejected before the table changes.
        if (adType == enAdType.Banner)
        {
            foreach (var item in adDatas)
            {
                if (item.Value.Contains(enAdType.Banner))
                {
                    Debug.LogError("Banner被重复初始化，只能选择一种Banner");
                    return;
                }
            }
        }
        // Registering the same SDK and ad type twice logs an error and returns, so the platform
        // setup below runs once per pair.
        if (adDatas.ContainsKey(sdkType))
        {
            if (adDatas[sdkType].Contains(adType))
            {
                Debug.LogError("重复初始化，sdkType=" + sdkType + ",adType=" + adType);
                return;
            }
            else
            {
                adDatas[sdkType].Add(adType);
            }
        }
        else
        {
            adDatas.Add(sdkType, new List<enAdType>() { adType });
        }
        // The pair is recorded before the platform call, so the table lists it even if the
        // platform setup later fails.
        AndroidAdController ad = AndroidAdController.GetAdController();
        ad.InitAd(sdkType, adType, appId, adUnitId, appKey);
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterstitialAd()
    {
        AndroidAdController ad = AndroidAdController.GetAdController();
        ad.ShowInteractionAd();
    }

    /// <summary>
    /// 展示插屏全屏广告
    /// </summary>
    public void ShowFullScreenAd()
    {
        AndroidAdController ad = AndroidAdController.GetAdController();
        ad.ShowFullScreenAd();
    }

    /// <summary>
    /// 展示激励视频广告
    /// </summary>
    /// <param name="doUserReward">获取到激励广告奖励</param>
    /// <param name="doNoUserReward">放弃了激励广告奖励</param>
    /// <param name="doNoRewardVedioAd">没有获取到激励广告奖励</param>
    public void ShowRewardBasedVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        // The callbacks are stored so the wrapper methods can reach them when the platform reports
        // back later.
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;
        Umeng.Analytics.Event("QingQiuGuangGao");
        AndroidAdController ad = AndroidAdController.GetAdController();
        // The abandon callback goes straight through with no event, while success and no-ad go
        // through the wrappers that log analytics.
        ad.ShowRewardVideoAd(DoUserReward, doNoUserReward, DoNoRewardVedioAd);
    }

    /// <summary>
    /// 获取到激励广告奖励后执行的方法
    /// </summary>
    public void DoUserReward()
    {
        if (doUserReward != null)
        {
            doUserReward();
        }
        Umeng.Analytics.Event("WanChengGuanKan");
    }

    /// <summary>
    /// 没有获取到激励广告后执行，尝试备用激励广告
    /// </summary>
    public void DoNoAdmobRewardVedioAd()
    {
        // Fallback when the first rewarded video is unavailable. If Admob was registered with the
        // Full type, a rewarded video is requested from CSJiOSAdController using the same
        // wrappers. Otherwise the no-ad path runs.
        if (adDatas.ContainsKey(enSDKType.Admob) && adDatas[enSDKType.Admob].Contains(enAdType.Full))
        {
            CSJiOSAdController ad = CSJiOSAdController.GetAdController();
            ad.ShowRewardVideoAd(DoUserReward, doNoUserReward, DoNoRewardVedioAd);
        }
        else
        {
            DoNoRewardVedioAd();
        }
    }

    /// <summary>
    /// 没有获取到激励广告后执行的方法
    /// </summary>
    public void DoNoRewardVedioAd()
    {
        if (doNoRewardVedioAd != null)
        {
            doNoRewardVedioAd();
        }
        Umeng.Analytics.Event("WuGuangGao");
    }

    /// <summary>
    /// 关闭Banner
    /// </summary>
    public void StopBanner()
    {
        AndroidAdController ad = AndroidAdController.GetAdController();
        ad.StopBanner();
    }
}
