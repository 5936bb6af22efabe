/*
 * Runs the game's ads through two SDKs. MoPub handles banners and interstitials, and ironSource
 * handles rewarded videos and sends its own interstitial callbacks. Awake keeps a single instance
 * alive across scenes and sets up MoPub; Start then sets up ironSource and may create the first
 * banner in the Intro scene. Interstitial pacing is shared through RALVENIXGameConstants:
 * isInterstitialRequested and isInterstitialLoaded move between requested, loaded and cleared as
 * CheckForInterstitial runs and the SDK callbacks fire. Meanwhile the static interstitialTimer
 * grows in FixedUpdate and is reset when an ad closes or a reward is paid. Banner creation and
 * interstitial requests are skipped whenever unlockAllMode, removeAds or unlockAllOutfits is set.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A persistent singleton that owns ad setup, banner visibility, interstitial pacing and rewarded
/// video rewards. Its state lives in static fields and in the RALVENIXGameConstants flags.
/// </summary>
public class RALVENIXAdHelper : MonoBehaviour
{
	#region singleton
	/// <summary>
	/// Set by the first Awake to run. Any later copy destroys its own GameObject and never replaces
	/// this reference.
	/// </summary>
	public static RALVENIXAdHelper instance;
	#endregion

	/// <summary>
	/// Seconds of fixed-step game time collected while isIngameTimeStarted is true.
	/// CheckForInterstitial compares it with RALVENIXGameConstants.InterstitialTimer. It goes back
	/// to 0 when an interstitial is dismissed or closed, or when a reward is paid.
	/// </summary>
	public static float interstitialTimer;

	/// <summary>
	/// Read in Start. It is copied to PlayerPrefs "adid" and RALVENIXGameConstants.advertising_ID,
	/// and passed to ironSource as the user id.
	/// </summary>
	public static string advertisingID;

	bool limitTracking;
	/// <summary>
	/// Static, so it outlives scene loads. Start checks it so the Intro banner is created at most
	/// once while it stays true.
	/// </summary>
	public static bool isBannerCreated;
    /// <summary>
    /// Gates the FixedUpdate timer, so interstitial pacing only advances while this is true.
    /// </summary>
    public static bool isIngameTimeStarted;

    /// <summary>
    /// Maps a network name to its banner ad unit IDs, including the exit-ad IDs. InitializeMoPUB
    /// merges every value list into one array to load banner plugins.
    /// </summary>
    private Dictionary<string, string[]> _bannerDict = new Dictionary<string, string[]>
    {
        {
            "MoPub",
            new[]
            {
                RALVENIXGameConstants.mopubBannerPhoneID,
                RALVENIXGameConstants.mopubBannerTabID,
				RALVENIXGameConstants.mopubExitAdPhoneID,
				RALVENIXGameConstants.mopubExitAdTabID
			}
        }
    };

    /// <summary>
    /// Same shape as the banner map, holding the phone and tablet interstitial unit IDs that are
    /// merged and loaded in InitializeMoPUB.
    /// </summary>
    private Dictionary<string, string[]> _interstitialDict = new Dictionary<string, string[]>
    {
        {
            "MoPub",
            new[]
            {
                RALVENIXGameConstants.mopubInterstitialPhoneID,
                RALVENIXGameConstants.mopubInterstitialTabID
			}
        }
    };

    public static bool GA_ReviveUsed;

    /// <summary>
    /// Runs each time the component is enabled, so every subscription added here needs a matching
    /// removal in OnDisable to avoid a handler firing twice.
    /// </summary>
    void OnEnable()
    {
        // Listen to all impression-related events
        MoPubManager.OnAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent += onAdFailedEvent;
        MoPubManager.OnAdClickedEvent += onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent += onAdCollapsedEvent;

		// Listen to SDK initialization event
		MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;

		// Listen to consent-related events
		MoPubManager.OnConsentStatusChangedEvent += OnConsentStatusChangedEvent;

        // Listen to Interstitial impression-related events
        MoPubManager.OnInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent += onInterstitialExpiredEvent;

		//Supersonic
		//Add Rewarded Video Event Listeners
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;

		//Add Interstitial Events
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialShowSuccessEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialShowFailEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
	}

	/// <summary>
	/// Removes the banner, SDK-init, interstitial and ironSource handlers that OnEnable added.
	/// </summary>
	void OnDisable()
    {
        // Remove all event handlers
        MoPubManager.OnAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent -= onAdFailedEvent;
        MoPubManager.OnAdClickedEvent -= onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent -= onAdCollapsedEvent;

		// Remove SDK initialization event
		MoPubManager.OnSdkInitializedEvent -= OnSdkInitializedEvent;

        MoPubManager.OnInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent -= onInterstitialExpiredEvent;

		//Supersonic
		//Remove Rewarded Video Event Listeners
		IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent -= VideoStartEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent -= VideoEndEvent;

		//Remove Interstitial Events
		IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialShowSuccessEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialShowFailEvent;
		IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
	}

	// Init

	void Awake()
    {
        // Only the first instance survives. A copy, for example from reloading the scene that
        // holds this object, removes itself before it can start a second MoPub setup.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        // Keeps the object, its static state and its SDK subscriptions across scene loads. Because
        // of this, OnLevelWasLoaded fires on it for every scene.
        DontDestroyOnLoad(gameObject);

        Ad_ID();
        Debug.Log("STARTING MOPUB COROUTINE");
        // The coroutine has no waiting yield, so it runs to the end inside this StartCoroutine
        // call, still within Awake.
        StartCoroutine(InitializeMoPUB());
    }
    IEnumerator InitializeMoPUB()
    {
        Debug.Log("INSIDE MOPUB COROUTINE");
        // Starts from empty arrays and unions each network's list in. An ID that appears twice
        // ends up once, so if the phone and tablet IDs were equal the array would hold a single
        // entry.
        string[] adUnitsBanner = new string[0];
        string[] adUnitsInterstitial = new string[0];
        foreach (var values in _bannerDict.Values)
        {
            adUnitsBanner = adUnitsBanner.Union(values).ToArray();
        }
        foreach (var values in _interstitialDict.Values)
        {
            adUnitsInterstitial = adUnitsInterstitial.Union(values).ToArray();
        }
        // The SDK is initialized with the phone banner unit ID as its configuration unit.
        MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
        {
            AdUnitId = RALVENIXGameConstants.mopubBannerPhoneID
        });

        // Both log lines read IsSdkInitialized at the same moment, so they always print the same
        // value.
        Debug.Log("MOPUB COROUTINE INITIALIZED BEFORE: " + MoPubAndroid.IsSdkInitialized.ToString());
        Debug.Log("MOPUB COROUTINE INITIALIZED AFTER: " + MoPubAndroid.IsSdkInitialized.ToString());
        Debug.Log("MOPUB COROUTINE Initialize ADS:::::::::::::::");
        // Plugins are loaded in the same frame as the init call. The SDK-initialized callback
        // arrives later and only loads the consent dialog.
        MoPubAndroid.LoadBannerPluginsForAdUnits(adUnitsBanner);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(adUnitsInterstitial);

        // Tells Messenger listeners of "DownloadResponse" that ad setup has been issued.
        Messenger.Broadcast("DownloadResponse", "Ad Initialized");
        yield break;
    }

	void OnDestroy()
    {
    }

    // Use this for initialization
    void Start()
	{
		string userID = advertisingID;

		// Logs the advertising ID as a GA event before it is stored and handed to ironSource.
		GAHelper.LogEvent("Advertising ID", "ID", advertisingID, 1);
		GAHelper.UserProperty("advertising_id", "00000000-0000-0000-0000-000000000000");
		PlayerPrefs.SetString("adid", advertisingID);
		RALVENIXGameConstants.advertising_ID = advertisingID;

		//Supersonic
		string appKey = RALVENIXGameConstants.IRONSOURCE_APPLICATION_KEY;

		// The user id is set before init, and it is the same advertisingID value stored above.
		IronSource.Agent.setUserId(userID);

		// ironSource is initialized for rewarded video and interstitial units. Rewarded videos
		// shown later go through IronSource.Agent.
		IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
		IronSource.Agent.validateIntegration();
		IronSource.Agent.setAdaptersDebug(false);

		// Ads run only when none of the three ad-free flags is set.
		if ((RALVENIXGameConstants.unlockAllMode == false) && (RALVENIXGameConstants.removeAds == false) && (RALVENIXGameConstants.unlockAllOutfits == false))
        {
			// Only Intro gets a banner from Start, guarded by isBannerCreated. Every other scene
			// gets its banner from OnLevelWasLoaded.
			if (SceneManager.GetActiveScene ().name == "Intro" && isBannerCreated == false) {
				MoPubAndroid.CreateBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, MoPubBase.AdPosition.TopCenter);

				isBannerCreated = true;
			}

			// With no network the flag is cleared, so isBannerCreated ends false whenever the
			// device was offline at Start, even right after CreateBanner was called.
			if (Application.internetReachability == NetworkReachability.NotReachable)
				isBannerCreated = false;
		}
	}

	void Ad_ID()
	{
	}

	#region BANNER

	/// <summary>
	/// Picks the phone or tablet banner unit from DeviceSize.isPhone. It does not check the ad-free
	/// flags, so callers must.
	/// </summary>
	public static void ToggleBanner(bool isOn)
    {
        if (DeviceSize.isPhone())
        {
            MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerPhoneID, isOn);
        }
        else
        {
            MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerTabID, isOn);
        }
    }
	public static void ToggleExitBanner(bool isOn)
	{
	}
	#endregion

	/// <summary>
	/// Unity calls this after each scene load on this persistent object. Each non-Intro scene
	/// creates a banner, which is then shown or hidden. For example, loading a play scene while
	/// tutorialVisible is true creates the banner but hides it.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		Debug.Log("ActiveScene " + SceneManager.GetActiveScene().name);
		if((RALVENIXGameConstants.unlockAllMode == false) && (RALVENIXGameConstants.removeAds == false) && (RALVENIXGameConstants.unlockAllOutfits == false))
		{
			Debug.Log("Banner create");
			if (SceneManager.GetActiveScene().name != "Intro")
			{
				MoPubAndroid.CreateBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID,
				                                 MoPubBase.AdPosition.TopCenter);
			}
		
			// The banner is hidden in Intro, during the tutorial, or while a GameObject named
			// consentPopup exists; otherwise it is shown.
			if(SceneManager.GetActiveScene().name == "Intro" || RALVENIXGameConstants.tutorialVisible == true || GameObject.Find("consentPopup") != null) {
				ToggleBanner(false);
				ToggleExitBanner(false);
			}
			else {
				ToggleBanner(true);
				ToggleExitBanner(false);
			}
			ToggleExitBanner(false);
		}
	}

	/// <summary>
	/// Each call does at most one thing: request, show, or nothing. From cleared flags, the first
	/// call requests. Once a loaded callback sets isInterstitialLoaded, a later call shows the ad
	/// if the timer has reached the limit. The close or dismiss callback then clears the flags,
	/// resets the timer and calls again, which requests the next ad.
	/// </summary>
	public static void CheckForInterstitial(string currentInterstitial = "")
	{	
		// In ad-free mode no ad is requested. The only effect is a promo counter bump while the
		// end screen is active.
		if((RALVENIXGameConstants.unlockAllMode == true) || (RALVENIXGameConstants.removeAds == true) || (RALVENIXGameConstants.unlockAllOutfits == true))
		{
			if(PromotionsManager.isEndScreen)
			{
				PromoCaching.incrementPromoCounter();
			}
		}
		else
		{
			// Neither requested nor loaded, so a new request is made. While a request is pending
			// and not yet loaded, the call does nothing.
			if (!RALVENIXGameConstants.isInterstitialRequested && !RALVENIXGameConstants.isInterstitialLoaded)
			{
				// The requested flag is set only when online. Offline, the request is still sent
				// but the flag stays false, so the next call sends another one.
				if (Application.internetReachability != NetworkReachability.NotReachable)
					RALVENIXGameConstants.isInterstitialRequested = true;
				Debug.Log("RALVENIXAdHelper - request interstitial");
				MoPubAndroid.RequestInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);
				
				
				//Counting to google analytics with firebase
				
				RALVENIXGameConstants.InterstitialCounter++;
				// The counter rises in the request branch, so interstitial_impression counts
				// requests sent, including offline ones, not ads shown.
				GAHelper.UserProperty("interstitial_impression", RALVENIXGameConstants.InterstitialCounter);
			}
			else if (RALVENIXGameConstants.isInterstitialLoaded)
			{
				Debug.Log("ADDDDDD     SHOW APPPPP RATOR:::::::::::::" + RALVENIXGameConstants.AppRatorShown.ToString());
				// An interstitial is shown only once interstitialTimer has built up to the
				// configured RALVENIXGameConstants.InterstitialTimer and the app rating prompt is
				// not showing. For example, with a limit of 60, about 60 seconds of in-game time
				// must pass after the last reset.
				if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer && !RALVENIXGameConstants.AppRatorShown)
				{


					if(interstitialTimer >= RALVENIXGameConstants.InterstitialTimer) {
						// The promo counter goes up once for each interstitial shown, just as it
						// does in ad-free mode on the end screen.
						PromoCaching.incrementPromoCounter();
						Debug.Log("RALVENIXAdHelper - Show interstitial");
						// The flags are not cleared here. They stay loaded until the dismiss,
						// close or fail callback clears them and resets the timer.
						MoPubAndroid.ShowInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);
					}
					else  {
						Debug.Log("RALVENIXAdHelper -  Timer : " + interstitialTimer);
					}
				}
			}
		}


	}

	/// <summary>
	/// currentReward is the ironSource placement name. RewardedVideoAdRewardedEvent later matches
	/// it against DoubleBonus_ID, REWARDBOX_ID and CollectNow_ID to decide the payout.
	/// </summary>
	public static void ShowRewardedVideo(string currentReward = "") {
		
		// Offline, only a double-bonus request is logged. The no-internet panel is then opened and
		// the method returns before checking ad availability.
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			if(currentReward == RALVENIXGameConstants.DoubleBonus_ID) {
				if(GameDatas.instance.onlineContest == true) {
					// The level is EventCount parsed plus one, so EventCount "4" logs "SE:5".
					// int.Parse throws a FormatException if EventCount is not an integer string.
					GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount)+1), "No Internet", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("double_coins", "level",(int.Parse(GameDatas.instance.EventCount)+1), false);
				}else{
					GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "No Internet", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_diary", false);
					// The GA label uses the raw contestId while the Firebase level adds one, so
					// contestId 2 logs "SD2" and level 3.
					GAHelper.LogFireBaseEvent("double_coins", "level",(int)(GameDatas.instance.contestId + 1), false);
				}
				GAHelper.LogFireBaseEvent("double_coins", "no_internet", "1", false);
				
			}
			GameMethods.loadAdditive("PopUp","NoInternetPanel");
			return;
		}
			// The source is logged before availability is checked, so it is recorded even when no
			// video can be shown.
			if(currentReward == RALVENIXGameConstants.REWARDBOX_ID) {
				GAHelper.LogFireBaseEvent("double_coins", "source", "gift_box", false);
				
				
			}else if(currentReward == RALVENIXGameConstants.DoubleBonus_ID) {
				GAHelper.LogFireBaseEvent("double_coins", "source", "end_screen", false);
				
			}
			if (IronSource.Agent.isRewardedVideoAvailable())
			{
			GAHelper.LogEvent("Watch a Video","Tap");

			// Collect-now taps skip the double-coins logging. Every other placement, including the
			// reward box, logs it.
			if(currentReward != RALVENIXGameConstants.CollectNow_ID) {
				if(GameDatas.instance.onlineContest == true) {
					GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount)+1), "Video Watched", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("double_coins", "level",(int.Parse(GameDatas.instance.EventCount)+1), false);
				}else{
					GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "Video Watched", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("double_coins", "level",(int)(GameDatas.instance.contestId + 1), false);
				}
				// The null-conditional gives a null event name when no InGameScript instance
				// exists.
				GAHelper.LogFireBaseEvent("double_coins", "event_name", InGameScript.instance?.EventName, false);
			}
			// Both counters rise when the video is requested, not when it completes or pays out.
			RALVENIXGameConstants.VideoCount++;
				RALVENIXGameConstants.RewardVideoCounter++;

			//Counting to google analytics with firebase

			GAHelper.UserProperty("watched_video", RALVENIXGameConstants.VideoCount);
				GAHelper.UserProperty("rewarded_impression",RALVENIXGameConstants.RewardVideoCounter);

			// The reward is not given here. It arrives later through RewardedVideoAdRewardedEvent
			// with this placement name.
			IronSource.Agent.showRewardedVideo(currentReward);
		} else {
			// When no video is available, collect-now logs under reset_gift_by_video, and every
			// other placement logs a double_coins no-ads event.
			if(currentReward == RALVENIXGameConstants.CollectNow_ID) {
				GAHelper.LogFireBaseEvent("reset_gift_by_video", "no_ads_available" , "1", true);
			}else{
				if(GameDatas.instance.onlineContest == true) {
					GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount)+1), "No Ads Available", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("double_coins", "level",(int.Parse(GameDatas.instance.EventCount)+1), false);
				}else{
					GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "No Ads Available", 1L);
					GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("double_coins", "level",(int)(GameDatas.instance.contestId + 1), false);
				}
				GAHelper.LogFireBaseEvent("double_coins", "event_name", InGameScript.instance?.EventName, false);
			GAHelper.LogFireBaseEvent("double_coins", "no_ads_available" , "1", true);
			}

			// Both the unavailable cases end with the same Prime31 Android alert.
			Prime31.EtceteraAndroid.showAlert ("No Video Available.", "Please Try Again Later.", "OK");
		}
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step. At a 0.02 s step, 50 calls add
	/// 1.0 per second of game time, and the timer stops while Time.timeScale is 0.
	/// </summary>
	void FixedUpdate () {
		if(isIngameTimeStarted == true) {
			interstitialTimer += Time.deltaTime;
		}
	}

	#region MoPub API events
	/// <summary>
	/// After MoPub finishes initializing, the consent dialog is loaded. Consent results come back
	/// through OnConsentStatusChangedEvent.
	/// </summary>
	private void OnSdkInitializedEvent(string adUnitId)
    {
        Debug.Log("OnSdkInitializedEvent: " + adUnitId);
		MoPubAndroid.LoadConsentDialog();
    }
    private void onAdLoadedEvent(string adUnitId, float height)
    {
        Debug.Log("onAdLoadedEvent. height: " + height);
        // This uses the same hide rule as OnLevelWasLoaded for Intro and consentPopup, but not the
        // tutorial check, so a banner that loads during the tutorial is shown.
        if (SceneManager.GetActiveScene().name == "Intro" || GameObject.Find("consentPopup") != null)
            MoPubAndroid.ShowBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, false);
        else
            MoPubAndroid.ShowBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, true);

        // The scene name is only logged.
        string sceneName = SceneManager.GetActiveScene().name;
        Debug.Log("OnLevelWasLoaded sceneName " + sceneName);

    }

    /// <summary>
    /// Banner failures, clicks, expands and collapses are only logged, and none of them triggers a
    /// new banner request.
    /// </summary>
    private void onAdFailedEvent(string adUnitId, string errorMsg)
    {
        Debug.Log("onAdFailedEvent: " + errorMsg);
    }

    private void onAdClickedEvent(string adUnitId)
    {
        Debug.Log("onAdClickedEvent: " + adUnitId);
    }

    private void onAdExpandedEvent(string adUnitId)
    {
        Debug.Log("onAdExpandedEvent: " + adUnitId);
    }

    private void onAdCollapsedEvent(string adUnitId)
    {
        Debug.Log("onAdCollapsedEvent: " + adUnitId);
    }

    private void onInterstitialLoadedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialLoadedEvent: " + adUnitId);
        // Loaded and not requested means the next CheckForInterstitial takes the show branch.
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
    }

    /// <summary>
    /// Sound is restored if the player has it on. The flags are then cleared and
    /// CheckForInterstitial sends a new request straight away, so each failure leads to one new
    /// request while ads are enabled.
    /// </summary>
    private void onInterstitialFailedEvent(string adUnitId, string errorMsg)
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            SoundManager.ToggleSound(true);
        }
        Debug.Log("onInterstitialFailedEvent: " + errorMsg);
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
    }

    private void onInterstitialShownEvent(string adUnitId)
    {
        // Game sound is muted locally while the interstitial is on screen. The dismiss, fail and
        // expire handlers turn it back on only when isSoundOn is set.
        SoundManager.ToggleSoundLocal(false);
        Debug.Log("onInterstitialShownEvent: " + adUnitId);
    }

    private void onInterstitialClickedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialClickedEvent: " + adUnitId);
    }

    private void onInterstitialDismissedEvent(string adUnitId)
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            SoundManager.ToggleSound(true);
        }
        Debug.Log("onInterstitialDismissedEvent: " + adUnitId);
        // Resetting the timer means the next interstitial waits the full interval. For example,
        // with a 60 s limit, it waits another 60 s of counted game time.
        interstitialTimer = 0f;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        // The call happens after the flags are cleared, so it requests the next ad at once.
        CheckForInterstitial();
    }

    /// <summary>
    /// Expiry clears the loaded and requested flags, so the call below goes down the request
    /// branch and asks for a new ad.
    /// </summary>
    private void onInterstitialExpiredEvent(string adUnitId)
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            SoundManager.ToggleSound(true);
        }
        Debug.Log("onInterstitialExpiredEvent: " + adUnitId);
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
    }
    #endregion

    // Listener for the successful loading of a rewarded video ad
    private void onRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
    }

    // Listener for failure of attempt to  load a rewarded ad
    private void onRewardedVideoFailedEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedEvent: " + errorMsg);
    }

    // Listener for a rewarded video ad expiring
    private void onRewardedVideoExpiredEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoExpiredEvent: " + adUnitId);
    }

    // Listener for a rewarded video ad that initializes successfully
    private void onRewardedVideoShownEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoShownEvent: " + adUnitId);
    }

    // Listener for failure of attempt to play back a loaded rewarded video ad
    private void onRewardedVideoFailedToPlayEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedToPlayEvent: " + errorMsg);
    }

    // Listener for a rewarded video ad being closed
    private void onRewardedVideoClosedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoClosedEvent: " + adUnitId);
    }

    // Listener for a rewarded video ad causing the app to leave the application
    private void onRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLeavingApplicationEvent: " + adUnitId);
    }

	void RewardedVideoInitSuccessEvent()
	{
		Debug.Log("Init rewarded video Success ");
	}


	/************* RewardedVideoAPI Delegates *************/
	void RewardedVideoAdOpenedEvent ()
	{
		// Muted while the rewarded video plays. The close and reward handlers restore sound only
		// if isSoundOn is set.
		SoundManager.ToggleSoundLocal(false);
		Debug.Log("RewardedVideoAdOpenedEvent");

	}
	void RewardedVideoAdClosedEvent ()
	{
		if (RALVENIXGameConstants.isSoundOn)
			SoundManager.ToggleSound(true);
		
		Debug.Log("RewardedVideoAdClosedEvent");
	}
	void VideoAvailabilityChangedEvent (bool available)
	{
		// Availability changes are only logged. ShowRewardedVideo asks ironSource directly on
		// every tap.
		Debug.Log("VideoAvailabilityChangedEvent");
	}
	void VideoStartEvent()
	{
		Debug.Log("VideoStartEvent");
	}
	void VideoEndEvent ()
	{
		Debug.Log("VideoEndEvent");
	}

	//Invoked when the user completed the video and should be rewarded.
	//	If using server-to-server callbacks you may ignore this events and wait for the callback from the ironSource server.
	//
	//	@param placement - the Placement the user completed a video from.
	void RewardedVideoAdRewardedEvent (IronSourcePlacement placement)
	{
		if (RALVENIXGameConstants.isSoundOn)
			SoundManager.ToggleSound(true);

		Debug.Log("RewardedVideoAdRewardedEvent:::: " + placement.getPlacementName() + placement.getRewardName());
		GAHelper.LogFireBaseEvent("double_coins", "get_coins", RALVENIXGameConstants.EarnedCoin, false);



		// Resetting the timer after a reward keeps an interstitial from following straight after
		// the video.
		interstitialTimer = 0;

		// The placement name selects the payout. A name that matches none of the three IDs gives
		// no reward, though the coin event above is still logged.
		if(placement.getPlacementName() == RALVENIXGameConstants.DoubleBonus_ID)
		{
			ScoreHandlerScript.instance.RewardDoubleCoins ();
		}else if(placement.getPlacementName() == RALVENIXGameConstants.REWARDBOX_ID) {
			if(RewardInterface.instance != null) {
				RewardInterface.instance.GiveDoubleCoins ();
			}
		}else if(placement.getPlacementName() == RALVENIXGameConstants.CollectNow_ID) {
			// For collect-now, the steps run in order: log the conversion, update the reward
			// button, switch the reward from video-unlockable to available, then open the reward
			// screen.
			EvreToWrapper.instance.ConversionOnWatchVideoToGift (!GameDatas.instance.onlineContest,"rewards");
			ScoreHandlerScript.instance?.handleRewardButton ();
			RewardInterface.instance.isRewardsUnlockablebyVideo = false;
			RewardSystem.instance.isRewardAvailablebyVideo = true;
			RewardInterface.instance.ShowRewardScreen (true);
		}
	}

	// Interstitial

	void InterstitialInitSuccessEvent()
	{
		Debug.Log("InterstitialInitSuccessEvent");
	}

	/// <summary>
	/// Clears both flags so that a later CheckForInterstitial can send a fresh request.
	/// </summary>
	void InterstitialLoadFailedEvent (IronSourceError error)
	{
		Debug.Log("InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
		RALVENIXGameConstants.isInterstitialLoaded = false;
		RALVENIXGameConstants.isInterstitialRequested = false;

		// Matches the SDK's error description text. Only that exact initialization message
		// triggers another ironSource init with the app key and advertising_ID.
		if(error.getDescription().Contains("loadInterstitial can't be called before the Interstitial ad unit initialization completed successfully"))
		{
			Debug.Log("initialization completed successfully");
			IronSource.Agent.init(RALVENIXGameConstants.IRONSOURCE_APPLICATION_KEY, RALVENIXGameConstants.advertising_ID);
		}
	}

	void InterstitialShowSuccessEvent ()
	{
		Debug.Log("InterstitialShowSuccessEvent");
	}

	/// <summary>
	/// The flags are cleared before CheckForInterstitial runs, so the call requests a new ad
	/// instead of retrying the one that failed.
	/// </summary>
	void InterstitialShowFailEvent(IronSourceError error)
	{
		RALVENIXGameConstants.isInterstitialLoaded = false;
		RALVENIXGameConstants.isInterstitialRequested = false;
		CheckForInterstitial();
		Debug.Log("Supersonic InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
	}

	void ISAvailability(bool available)
	{
	}

	void InterstitialAdClickedEvent ()
	{

		Debug.Log("InterstitialAdClickedEvent");

	}
	/// <summary>
	/// Handled like the MoPub dismiss: flags cleared, timer reset, then the next request.
	/// </summary>
	void InterstitialAdClosedEvent()
	{
		Debug.Log("Supersonic InterstitialAdClosedEvent");

		RALVENIXGameConstants.isInterstitialLoaded = false;
		RALVENIXGameConstants.isInterstitialRequested = false;
		interstitialTimer = 0;
		CheckForInterstitial();
	}

	void InterstitialInitFailEvent(IronSourceError error)
	{
		Debug.Log("InterstitialInitFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
	}

	/// <summary>
	/// ironSource writes the same shared flags as MoPub, but CheckForInterstitial requests and
	/// shows only through MoPub.
	/// </summary>
	void InterstitialReadyEvent()
	{
		RALVENIXGameConstants.isInterstitialLoaded = true;
		RALVENIXGameConstants.isInterstitialRequested = false;
		Debug.Log("Supersonic  InterstitialReadyEvent");
	}

	void InterstitialAdOpenedEvent ()
	{
		Debug.Log("InterstitialAdOpenedEvent");
	}

    /// <summary>
    /// Returns false until the MoPub SDK is initialized and reports a GDPR value. After that it
    /// returns the reported value.
    /// </summary>
    public static bool IsGDPRApplicable()
    {
		if (MoPubAndroid.IsSdkInitialized)
		{
			if (MoPubAndroid.IsGdprApplicable.HasValue)
			{
				Debug.Log("Mopub: SDK Initialized. <GDPR>");
				Debug.Log("Mopub: GDPR applicable has value : " + MoPubAndroid.IsGdprApplicable + ". <GDPR>");
				return MoPubAndroid.IsGdprApplicable.Value;
			}
		}
		return false;
    }

    /// <summary>
    /// Any consent status change passes whether personal info may be collected to ironSource and
    /// marks the MoPub GDPR step as done.
    /// </summary>
    private void OnConsentStatusChangedEvent(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
	{
		Debug.Log("OnConsentStatusChangedEvent:::::::::::::::");
		IronSource.Agent.setConsent(canCollectPersonalInfo);
		RALVENIXGameConstants.MopubGDPRConsentDone = true;
	}

	/// <summary>
	/// Pays out by placement name exactly like RewardedVideoAdRewardedEvent, but takes the name as
	/// a string and logs it through PRISATORGameJUCall first. A null name throws at the first
	/// Equals call.
	/// </summary>
	public void YXRewardedVideoAdRewarded(string placementname) {

		PRISATORGameJUCall.GetInstance ().logi ("RALVENIXAdHelper YXRewardedVideoAdRewarded placementname:" + placementname);
		if (RALVENIXGameConstants.isSoundOn)
			SoundManager.ToggleSound(true);

		GAHelper.LogFireBaseEvent("double_coins", "get_coins", RALVENIXGameConstants.EarnedCoin, false);


		
		
		// Reset for the same reason as in RewardedVideoAdRewardedEvent, so no interstitial follows
		// straight after the reward.
		interstitialTimer = 0;
		
		// string.Equals compares ordinally, the same as the == checks in
		// RewardedVideoAdRewardedEvent.
		if(placementname.Equals(RALVENIXGameConstants.DoubleBonus_ID))
		{
			ScoreHandlerScript.instance.RewardDoubleCoins ();
		}else if(placementname.Equals(RALVENIXGameConstants.REWARDBOX_ID)) {
			if(RewardInterface.instance != null) {
				RewardInterface.instance.GiveDoubleCoins ();
			}
		}else if(placementname.Equals(RALVENIXGameConstants.CollectNow_ID)) {
			EvreToWrapper.instance.ConversionOnWatchVideoToGift (!GameDatas.instance.onlineContest,"rewards");
			ScoreHandlerScript.instance.handleRewardButton ();
			RewardInterface.instance.isRewardsUnlockablebyVideo = false;
			RewardSystem.instance.isRewardAvailablebyVideo = true;
			RewardInterface.instance.ShowRewardScreen (true);
		}
	}
	//Supersonic Events Done
}
