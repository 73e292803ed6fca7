/// <summary>
/// 游戏状态
/// </summary>
public enum enGameStatus
{
    Idel,
    Game,
    GameEnd
}

/// <summary>
/// 发布渠道
/// </summary>
public enum enChannelId
{
    TapTap
}

/// <summary>
/// 广告SDK类型
/// </summary>
public enum enSDKType
{
    Admob,
    CSJ
}

/// <summary>
/// 广告类型
/// </summary>
public enum enAdType
{
    Banner,
    Interstitial,
    Rewarded,
    Full
}

/// <summary>
/// 广告回调
/// </summary>
public delegate void AdCallBack();
