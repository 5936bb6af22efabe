/*
 * Keeps a reward timer tied to a network clock. InitializeDate fetches the time from worldClockUrl
 * and stores the gap between that time and the device clock in GlobalTimeOffset. Start runs that
 * fetch once through InitializeTimer, then calls UpdateNowTime every second to advance `now` and
 * re-check availability. The last claim time is kept in PlayerPrefs in round-trip "O" format and
 * compared with `now` against RewardIntervalTime hours. The static onInitialize delegate reports
 * whether the fetch failed.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using NiobiumStudios;
using UnityEngine.UI;
using Prime31;
using Prime31.ZestKit;
using DG.Tweening;
using Firebase;
using Firebase.Messaging;

public class RewardSystem : MonoBehaviour
{
    public WorldClock worldClock;

    public string errorMessage;
    public bool isErrorConnect;
    public System.DateTime now;
    int connectionRetries;

    public delegate void OnInitialize(bool error=false, string errorMessage="");
    public static OnInitialize onInitialize;
    public bool isInitialized;

    bool _rewardAvailable;

    /// <summary>
    /// Setting true also turns on isRewardsUnlockablebyVideo on RewardInterface.instance when that
    /// instance exists; setting false leaves that flag as it is.
    /// </summary>
    public bool isRewardAvailable {
        get
        {
            return _rewardAvailable;
        }
        set
        {
            if (value && RewardInterface.instance)
            {
                RewardInterface.instance.isRewardsUnlockablebyVideo = true;
            }
            _rewardAvailable = value;
        }
    }

    /// <summary>
    /// Kept in P31Prefs rather than a field, so the value persists across sessions; ResetTimer
    /// clears it.
    /// </summary>
    public bool isRewardAvailablebyVideo
    {
        get { return P31Prefs.getBool("isRewardAvailablebyVideo"); }
        set { P31Prefs.setBool("isRewardAvailablebyVideo",value); }

    }

    /// <summary>
    /// On success GlobalTimeOffset is server time minus device time: a server time of 12:05 with a
    /// device time of 12:00 gives +5 minutes. On a request error the method reruns itself, so with
    /// maxRetries 3 up to four requests are made. After that it sets isErrorConnect and falls back
    /// to the device clock with a zero offset. Every path ends with isInitialized true.
    /// </summary>
    public IEnumerator InitializeDate()
    {
        if (useWorldClockApi)
        {
            WWW request = new WWW(worldClockUrl);
            while (!request.isDone)
            {
                yield return null;
            }
            if (!string.IsNullOrEmpty(request.error))
            {
                if (connectionRetries >= maxRetries)
                {
                    isErrorConnect = true;
                    Debug.LogError("Error Loading World Clock:" + request.error);
                    errorMessage = request.error;
                    GlobalTimeOffset = TimeSpan.Zero;
                    isInitialized = true;
                    now = DateTime.Now;
                    yield break;
                }
                else
                {
                    connectionRetries++;
                    Debug.LogError("Error Loading World Clock. Retrying connection " + connectionRetries);
                    // The nested call shares connectionRetries, so the count carries across
                    // attempts; it is never reset here, so later fetches start from the old count.
                    yield return StartCoroutine(InitializeDate());
                    yield break;
                }
            }
            var result = request.text;
            worldClock = JsonUtility.FromJson<WorldClock>(result);
            var worldTime = worldClock.currentDateTime;
            now = DateTime.Parse(worldTime);
            GlobalTimeOffset = now - System.DateTime.Now;
            isInitialized = true;
        }
        else //No Connection Testing OffLine Play
        {
            GlobalTimeOffset = TimeSpan.Zero;
            now = DateTime.Now;
            isInitialized = true;

        }
    }
    public bool isActualTimeSet;
    /// <summary>
    /// While isActualTimeSet is false this starts one fetch and sets the flag at once, so later
    /// ticks start no more fetches. Otherwise it derives `now` from the device clock plus the
    /// stored offset. During a fetch, the check that follows still sees the earlier `now`.
    /// </summary>
    public void UpdateNowTime()
    {
        if (!isActualTimeSet)
        {
            StartCoroutine(InitializeDate());
            isActualTimeSet = true;
        }
        else
        {
            now = DateTime.Now + GlobalTimeOffset;
        }
        CheckifRewardsAvailable();
    }
    [Header("Time Settings")]
    public string worldClockUrl = "http://time.example/feeds/utcnow";
    public string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
    public bool useWorldClockApi=true;
    public int maxRetries = 3;
    public DateTime lastRewardTime;
    public TimeSpan GlobalTimeOffset;

    const string LAST_REWARD_TIME = "LastRewardTime";
    const string FMT = "O";

    /// <summary>
    /// Waits for the whole fetch, retries included, before notifying. On failure, listeners get the
    /// error message and availability is not checked.
    /// </summary>
    IEnumerator InitializeTimer()
    {
        yield return StartCoroutine(InitializeDate());
        if (isErrorConnect)
            onInitialize(true, errorMessage);
        else
        {
            CheckifRewardsAvailable();
            onInitialize();
        }
    }

    float hours;
    void OnEnable()
    {
        onInitialize += OnInitialized;
    }

    void OnDisable()
    {
        onInitialize -= OnInitialized;
    }
    /// <summary>
    /// Reads `hours` as left by the last CheckifRewardsAvailable call. An error notification
    /// changes nothing.
    /// </summary>
    void OnInitialized(bool error=false, string errorMessage="")
    {
        if ((!error )&&(hours>=RALVENIXGameConstants.RewardIntervalTime))
        {
            isRewardAvailable = true;
        }
    }
    /// <summary>
    /// With the world clock API on, the fetch started here waits on its request before touching
    /// `now`, so the claim time saved next is the earlier `now`. With the API off, it is the fresh
    /// device time.
    /// </summary>
    public void ResetTimer()
    {
        StartCoroutine(InitializeDate());
        PlayerPrefs.SetString(LAST_REWARD_TIME, now.ToString(FMT));
        isRewardAvailablebyVideo = false;
        ScoreHandlerScript.instance.handleRewardCollected();
    }

    /// <summary>
    /// Returns the interval minus the time since the saved claim. With a 24 h interval and a claim
    /// 20 h before `now`, it returns 4 h. The result goes negative once the interval has passed,
    /// and with no saved claim it is the full interval.
    /// </summary>
    public TimeSpan GetRemainingTime()
    {

        TimeSpan defautTime = TimeSpan.FromHours(RALVENIXGameConstants.RewardIntervalTime);

        string lastRewardTimeString = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

        if (!string.IsNullOrEmpty(lastRewardTimeString))
        {
            lastRewardTime = DateTime.ParseExact(lastRewardTimeString, FMT, CultureInfo.InvariantCulture);
            TimeSpan elapsed = now - lastRewardTime;
            return defautTime - elapsed;
        }

        return defautTime;
    }
    /// <summary>
    /// Losing focus clears isActualTimeSet, so the UpdateNowTime call on regaining focus fetches
    /// the time again.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
            isActualTimeSet = false;
        else
            UpdateNowTime();
    }
    /// <summary>
    /// Resuming clears isActualTimeSet, so the next one-second tick fetches again; pausing calls
    /// UpdateNowTime at once.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {

        if (!isPause)
            isActualTimeSet = false;
        else
            UpdateNowTime();
    }

    /// <summary>
    /// No saved claim means the reward is open. Otherwise fractional elapsed hours are compared
    /// with RewardIntervalTime: a claim 25 h back with a 24 h interval makes it available.
    /// ParseExact throws if the stored string is not in round-trip format.
    /// </summary>
    public void CheckifRewardsAvailable()
    {
        string lastRewardTimeString = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

        if (!string.IsNullOrEmpty(lastRewardTimeString))
        {
            lastRewardTime = DateTime.ParseExact(lastRewardTimeString, FMT, CultureInfo.InvariantCulture);
            TimeSpan elapsed = now - lastRewardTime;
            // Signed value, so a saved time in the future (a clock set back) does not count toward
            // the interval.
            hours = (float)elapsed.TotalHours;
            if (hours >= RALVENIXGameConstants.RewardIntervalTime)
            {
                isRewardAvailable = true;
            }
            else
            {
                isRewardAvailable = false;
            }
        }
        else {
            isRewardAvailable = true;
        }
    }
    public static RewardSystem instance;
    /// <summary>
    /// The first instance to wake survives scene loads; any later copy destroys its whole
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

 
    void Start () {
        // isActualTimeSet starts false, so the first repeating tick starts a second fetch
        // alongside InitializeTimer's. Both fetches share connectionRetries.
        StartCoroutine(InitializeTimer());
        InvokeRepeating("UpdateNowTime", 1.0f, 1.0f);

    }
	
}
