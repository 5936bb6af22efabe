// Stand-in for the MoPub SDK: banners, interstitials and the consent dialog only log; no ad ever loads.
using System;
using UnityEngine;

public class MoPubBase
{
    public struct SdkConfiguration
    {
        public string AdUnitId;
    }

    public enum AdPosition { TopCenter }

    public static class Consent
    {
        public enum Status { Unknown }
    }
}

public class MoPubAndroid : MoPubBase
{
    public static bool IsSdkInitialized { get; private set; }

    // GDPR does not apply here.
    public static bool? IsGdprApplicable { get { return false; } }

    /// <summary>
    /// Always Unknown in this stub, where the real SDK returns the stored consent status, which
    /// changes once the user answers the consent dialog.
    /// </summary>
    public static Consent.Status CurrentConsentStatus { get { return Consent.Status.Unknown; } }

    // Like the SDK, initialisation is reported later (end of this frame), so handlers added after the call get it.
    public static void InitializeSdk(SdkConfiguration config)
    {
        Debug.Log("MoPub: InitializeSdk " + config.AdUnitId);
        Runtime.AtEndOfFrame(() =>
        {
            IsSdkInitialized = true;
            MoPubManager.RaiseSdkInitialized(config.AdUnitId);
        });
    }

    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds) { Debug.Log("MoPub: banner units " + string.Join(",", adUnitIds)); }

    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds) { Debug.Log("MoPub: interstitial units " + string.Join(",", adUnitIds)); }

    public static void CreateBanner(string adUnitId, AdPosition position) { Debug.Log("MoPub: CreateBanner " + adUnitId + " " + position); }

    public static void ShowBanner(string adUnitId, bool shouldShow) { Debug.Log("MoPub: ShowBanner " + adUnitId + " " + shouldShow); }

    public static void DestroyBanner(string adUnitId) { Debug.Log("MoPub: DestroyBanner " + adUnitId); }

    /// <summary>
    /// Nothing answers this request here, so neither OnInterstitialLoadedEvent nor
    /// OnInterstitialFailedEvent is raised, where the real SDK raises one of them.
    /// </summary>
    public static void RequestInterstitialAd(string adUnitId) { Debug.Log("MoPub: RequestInterstitialAd " + adUnitId); }

    public static void ShowInterstitialAd(string adUnitId) { Debug.Log("MoPub: ShowInterstitialAd " + adUnitId); }

    public static void LoadConsentDialog() { Debug.Log("MoPub: LoadConsentDialog"); }

    public static void ShowConsentDialog() { Debug.Log("MoPub: ShowConsentDialog"); }
}

public class MoPubManager
{
    public static event Action<string, float> OnAdLoadedEvent;
    public static event Action<string, string> OnAdFailedEvent;
    public static event Action<string> OnAdClickedEvent;
    public static event Action<string> OnAdExpandedEvent;
    public static event Action<string> OnAdCollapsedEvent;
    public static event Action<string> OnSdkInitializedEvent;
    public static event Action<MoPubBase.Consent.Status, MoPubBase.Consent.Status, bool> OnConsentStatusChangedEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string> OnInterstitialShownEvent;
    public static event Action<string> OnInterstitialClickedEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnInterstitialExpiredEvent;

    internal static void RaiseSdkInitialized(string adUnitId) { OnSdkInitializedEvent?.Invoke(adUnitId); }
}

namespace MoPubInternal.ThirdParty.MiniJSON
{
}

namespace MoPub
{
}
