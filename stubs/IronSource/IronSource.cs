// Stand-in for the ironSource SDK: a rewarded video completes at once and raises the SDK's own events; interstitials never load.
using System;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public void init(string appKey, params string[] adUnits) { Debug.Log("ironSource: init " + string.Join(",", adUnits)); }

    public void setUserId(string userId) { Debug.Log("ironSource: setUserId " + userId); }

    public void validateIntegration() { Debug.Log("ironSource: validateIntegration"); }

    public void setAdaptersDebug(bool enabled) { }

    public void setConsent(bool consent) { Debug.Log("ironSource: setConsent " + consent); }

    /// <summary>
    /// Always true in this stub, where the real SDK reports whether a rewarded video has loaded and
    /// is ready to show.
    /// </summary>
    public bool isRewardedVideoAvailable() { return true; }

    // Plays the video at once: opened, started, ended, rewarded, closed, in the SDK's order.
    public void showRewardedVideo(string placementName)
    {
        Debug.Log("ironSource: showRewardedVideo " + placementName);
        // The reward is fixed at one "coins" here, where the real SDK takes the reward name and
        // amount from the placement's settings.
        IronSourceEvents.RaiseRewardedVideo(new IronSourcePlacement(placementName, "coins", 1));
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
}

public class IronSourcePlacement
{
    readonly string placementName;
    readonly string rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public string getPlacementName() { return placementName; }

    public string getRewardName() { return rewardName; }
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    public int getCode() { return code; }

    public string getDescription() { return description; }
}

public class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;

    internal static void RaiseRewardedVideo(IronSourcePlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
