/*
 * Runs the additively loaded rewards screen: gift boxes whose coin values come shuffled from
 * RALVENIXGameConstants.Rewards, a countdown shown while no reward is available, and a coins-won
 * panel with an optional doubling. Start waits for RewardSystem.instance to be initialised, then
 * ShowRewardScreen reshuffles box positions and values and enables the boxes only when a reward is
 * available by interval or by video. A box click arrives through RewardBox as RewardBoxOpened,
 * which credits coins through UpdateCoinsWonPanel and resets the RewardSystem timer, and
 * GiveDoubleCoins credits the same amount again. Coin totals live in static RALVENIXGameConstants
 * fields shared with other screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Prime31;

public class RewardInterface : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; RewardBox listeners call through it, so the most recently awakened
    /// RewardInterface receives every box click.
    /// </summary>
    public static RewardInterface instance;
    public Sprite[] BoxOpen = new Sprite[0];
    public Text Title;
    public GameObject TimeRemainingPanel;
    public GameObject evretoSaleIndicator;
    public Text TimerText;
    public Button CollectNowButton,DoubleItButton;
    /// <summary>
    /// Inspector default only; Start replaces it with RALVENIXGameConstants.Rewards before any box
    /// is filled.
    /// </summary>
    public int[] RewardCoins = { 100, 150, 200, 250, 300};


    public List<GameObject> boxParents = new List<GameObject>();
    public List<Vector2> boxPositions = new List<Vector2>();
    
    public GameObject BoxesPanel,deactiveBoxPanel;

    public ParticleSystem CoinAnimation, ConfettiAnimation;
    public GameObject RewardScreenPanel;
    public GameObject CoinsWonPanel;
    public Image BoxWon;
    public Text CoinsWon,CoinsWonCaptionText;
    public Text TotalCoinsDisplay;

    public int TotalRewardCoinsEarned;
    /// <summary>
    /// Assigned in the Inspector; a box's position in this array becomes its index, which
    /// RewardBoxOpened gets back as boxNo.
    /// </summary>
    public RewardBox[] Rboxes;
    public RewardBox[] Rboxes2;
    /// <summary>
    /// Coins from the last opened box, kept so GiveDoubleCoins can credit the same amount again.
    /// </summary>
    private int _coinsWon;
    private int _totalcoinsearned;

    /// <summary>
    /// Each read makes a new draw from the int overload of Random.Range, whose upper bound is
    /// excluded, with bounds taken from the smallest and largest reward.
    /// </summary>
    private int CoinIncrementStep
    {
        get { return Random.Range(Mathf.Min(RewardCoins) / 100, Mathf.Max(RewardCoins) / 10000); }
    }
    

    private bool _isrewardavailable_byinterval
    {
        get { return RewardSystem.instance.isRewardAvailable; }
    }
    
    private bool _isrewardavailable_byvideo
    {
        get { return RewardSystem.instance.isRewardAvailablebyVideo; }
    }

    /// <summary>
    /// Read live on each access, so it reflects the latest CheckifRewardsAvailable result.
    /// </summary>
    public bool IsRewardAvailable
    {
        get { return _isrewardavailable_byvideo || _isrewardavailable_byinterval; }
    }

    /// <summary>
    /// Defaults to true: when PlayerPrefs has no such key, true is written through P31Prefs before
    /// the value is read.
    /// </summary>
    public bool isRewardsUnlockablebyVideo
    {
        get
        {
            if(!PlayerPrefs.HasKey("isRewardsUnlockablebyVideo"))
                P31Prefs.setBool("isRewardsUnlockablebyVideo", true);
            return P31Prefs.getBool("isRewardsUnlockablebyVideo");
        }
        set
        {
            P31Prefs.setBool("isRewardsUnlockablebyVideo", value);
        }
    }
    
    private void Awake()
    {
        instance = this;
        Rboxes2 = deactiveBoxPanel.GetComponentsInChildren<RewardBox>();
    }

    // Use this for initialization
    void Start()
    {
        RALVENIXGameConstants.RewardsOpen = true;
        TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();
        // Replaces the Inspector defaults, so the shuffle below reorders the shared
        // RALVENIXGameConstants.Rewards array itself.
        RewardCoins = RALVENIXGameConstants.Rewards;
        Debug.Log("RewardCoinsLLLL" + RewardCoins);
        
        // ShowRewardScreen reads RewardSystem's availability flags, so the screen is built only
        // once the system reports it is initialised.
        if (!RewardSystem.instance.isInitialized)
        {
            StartCoroutine(CheckIfRewardSystemInitialised());
        }
        else
        {
            ShowRewardScreen();
        }
        
    }
    private void CheckForEvretoOffers()
    {
        // Offline, the sale indicator is hidden without asking EvreToWrapper.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
        }
        else
        {
            evretoSaleIndicator.SetActive(false);
        }
    }

    IEnumerator CheckIfRewardSystemInitialised()
    {
        // Checked once per frame by WaitUntil; if RewardSystem never initialises, the screen is
        // never built.
        yield return new WaitUntil(() =>RewardSystem.instance.isInitialized == true);
        ShowRewardScreen();
    }

    void InitialiseRewardBoxes()
    {
        // Box positions are shuffled first, and that step also disables all boxes until
        // ShowRewardScreen enables them.
        ShuffleBoxes();
        ShuffleRewards();
        for (int i = 0; i < Rboxes.Length; i++)
        {
            // Boxes beyond the reward count keep their previous coins and index, and extra rewards
            // go unused; with 5 boxes and 3 rewards, boxes 3 and 4 are left unchanged.
            if (i < RewardCoins.Length)
            {
                Rboxes[i].coins = RewardCoins[i];
                Rboxes[i].index = i;
            }
            
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Counts down only while the waiting panel is visible; at zero, ShowRewardScreen re-checks
        // availability and hides this panel if a reward has become available.
        if (TimeRemainingPanel.activeInHierarchy)
        {
            var t = RewardSystem.instance.GetRemainingTime();
            if (t <= System.TimeSpan.Zero)
            {
                ShowRewardScreen();
            }
            // Only the Hours component is shown, so days are dropped; 1 h 5 min 9 s prints as
            // 01:05:09.
            TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }

    }

    /// <summary>
    /// In-place Fisher–Yates shuffle: slot i swaps with a random slot from i to the last, because
    /// the int Random.Range excludes its maximum. With five rewards, slot 0 can swap with any slot
    /// from 0 to 4, while slot 4 can only swap with itself.
    /// </summary>
    void ShuffleRewards()
    {
        for (int i = 0; i < RewardCoins.Length; i++)
        {
            int tmp = RewardCoins[i];
            int r = Random.Range(i, RewardCoins.Length);
            RewardCoins[i] = RewardCoins[r];
            RewardCoins[r] = tmp;
        }
    }

    

    private void ShuffleBoxes()
    {
        // Positions are assigned to boxParents in list order, so boxPositions needs at least as
        // many entries as boxParents.
        ListShuffle.Shuffle(boxPositions);
        for (int i = 0; i < boxParents.Count; i++)
        {
            boxParents[i].transform.GetComponent<RectTransform>().anchoredPosition = boxPositions[i];
        }

        RewardBoxesEnable(false);
    }

    /// <summary>
    /// Shows exactly one of the two panels and sets every box button's interactable flag to match.
    /// </summary>
    void RewardBoxesEnable(bool enable)
    {
        Debug.Log("<Reward box>   enable::::::::" + enable);
        if (enable)
        {
            deactiveBoxPanel.SetActive(false);
            BoxesPanel.SetActive(true);
        }
        else
        {
            BoxesPanel.SetActive(false);
            deactiveBoxPanel.SetActive(true);
        }

        for (int i = 0; i < Rboxes.Length; i++)
            Rboxes[i].BoxButton.interactable = enable;
    }

    public void CloseCoinsWonPanel()
    {
        ShowRewardScreen();
    }

    /// <summary>
    /// Rebuilds the box screen each time it is shown: it hides both panels and reshuffles boxes and
    /// rewards. It then shows either the boxes (reward available) or the countdown, plus the
    /// video-unlock button when that option is on. The byvideo argument is only logged.
    /// </summary>
    public void ShowRewardScreen(bool byvideo = false)
    {
        try
        {
            ConfettiAnimation.gameObject.SetActive(false);
            Debug.Log(
                "<Reward box> ShowRewardScreen::::::" + byvideo + "   _isrewardavailable_byvideo:" + _isrewardavailable_byvideo + "   _isrewardavailable_byinterval:" + _isrewardavailable_byinterval + "   RALVENIXGameConstants.RewardIntervalTime :  " + RALVENIXGameConstants.RewardIntervalTime);
            // An availability granted by video is left as it is; otherwise RewardSystem
            // re-evaluates the interval before IsRewardAvailable is read below.
            if (!_isrewardavailable_byvideo)
                RewardSystem.instance.CheckifRewardsAvailable();
            RewardScreenPanel.SetActive(false);
            CoinsWonPanel.SetActive(false);
            // Re-shown on every rebuild, so each new box opening can be doubled once.
            DoubleItButton.gameObject.SetActive(true);
            InitialiseRewardBoxes();


            TimeRemainingPanel.SetActive(!IsRewardAvailable);
            CollectNowButton.gameObject.SetActive(!IsRewardAvailable && isRewardsUnlockablebyVideo);

            RewardBoxesEnable(IsRewardAvailable);
            Title.gameObject.SetActive(IsRewardAvailable);
            RewardScreenPanel.SetActive(true);
            
            InvokeRepeating("CheckForEvretoOffers", 0.0f, 0.5f);
        }
        catch
        {
            // On any exception, only the box values and positions are rebuilt.
            InitialiseRewardBoxes();
        }
    }



    /// <summary>
    /// Receives a RewardBox click with that box's coins and index. Analytics and conversion events
    /// go out first. The box sprite is then copied to the won panel and the running total is zeroed
    /// so the panel shows just this box, before the coins are credited and the RewardSystem timer
    /// is reset.
    /// </summary>
    public void RewardBoxOpened(int coins, int boxNo)
    {

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_events");
            // The logged level is one more than the parsed EventCount or contestId, so a count of
            // 0 is reported as level 1.
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", int.Parse(GameDatas.instance.contestId.ToString()) + 1);
        }
        GAHelper.LogFireBaseEvent("gift_box_coins_collected", "event_name", InGameScript.instance?.EventName);
        GAHelper.LogFireBaseEvent("gift_box_coins_collected", "coins", coins, true);
        EvreToWrapper.instance.ConversionOnGiftOpened(coins, !GameDatas.instance.onlineContest, "gift_box");
        // Zeroed before UpdateCoinsWonPanel so CoinsWon shows only this box's coins;
        // GiveDoubleCoins then adds on top of it.
        TotalRewardCoinsEarned = 0;
        BoxWon.sprite = Rboxes[boxNo].BoxButton.image.sprite;
        // The open-box sprite and confetti follow half a second after the closed box appears.
        Invoke("ChangeSprite", 0.5f);
        RewardScreenPanel.SetActive(false);
        _coinsWon = coins;

        DoubleItButton.gameObject.SetActive(true);
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box", coins, true);
        UpdateCoinsWonPanel(coins);
        try
        {
            // Any exception from ResetTimer is ignored; by this point the coins have already been
            // credited.
            RewardSystem.instance.ResetTimer();
        }
        catch
        {
        }
        
    }

    /// <summary>
    /// Maps the closed box sprite's name to its open sprite through a fixed BoxOpen index. A name
    /// outside the five cases keeps the current sprite, and SetNativeSize resizes the image to
    /// whichever sprite it ends with.
    /// </summary>
    public void ChangeSprite()
    {
        string s;
        s = (BoxWon.sprite).name;
        Debug.Log("BoxWon.sprite:::::" + (BoxWon.sprite).name);


        switch (s)
        {

            case "Gift_BlueShine":
                BoxWon.sprite = BoxOpen[0];
                break;

            case "Gift_RedShine":
                BoxWon.sprite = BoxOpen[1];
                break;

            case "Gift_YellowShine":
                BoxWon.sprite = BoxOpen[2];
                break;

            case "Gift_PinkShine":
                BoxWon.sprite = BoxOpen[3];
                break;

            case "Gift_GreenShine":
                BoxWon.sprite = BoxOpen[4];
                break;
        }

        ConfettiAnimation.gameObject.SetActive(true);
        ConfettiAnimation.Play();



        BoxWon.SetNativeSize();
    }

    public void UpdateCoinsWonPanel(int Woncoins)
    {
        // Stopping by name ends a count-up started earlier by this method before the new one
        // begins.
        StopCoroutine("TotalCoinUpdateAnimation");
        // The coroutine runs synchronously up to its first yield, so it reads coinBalance before
        // the increment below: with a balance of 1000 and 200 won, it counts from 1000 toward
        // 1200.
        StartCoroutine("TotalCoinUpdateAnimation", Woncoins);
        CoinsWonPanel.SetActive(true);
        TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();
        // The win is added to several shared totals: the reward-system tally, this screen's total,
        // the coin balance, CoinsEarned and the private running sum.
        RALVENIXGameConstants.rewardSystemCoinsEarned += Woncoins;
        TotalRewardCoinsEarned += Woncoins;
        Debug.Log("TotalRewardCoinsEarned:::::::::::" + TotalRewardCoinsEarned);
        CoinsWon.text = TotalRewardCoinsEarned.ToString();
        RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance + Woncoins;
        if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        RALVENIXGameConstants.CoinsEarned = RALVENIXGameConstants.CoinsEarned + Woncoins;
        _totalcoinsearned = _totalcoinsearned + Woncoins;
        
        
    }

    /// <summary>
    /// Counts the display up frame by frame while CoinAnimation is emitting; once emission stops,
    /// the display jumps straight to the target. Either way, the target balance is shown and the
    /// particles are stopped at the end.
    /// </summary>
    IEnumerator TotalCoinUpdateAnimation(int coins)
    {

        int OriginalcoinBalance = RALVENIXGameConstants.coinBalance;
        int Earnedcoin = coins;
        int targetcoinbalance = OriginalcoinBalance + coins;
        Debug.Log("targetcoinbalance::::::::::::::::::::::" + targetcoinbalance + "     coins::::" + coins+"    RALVENIXGameConstants.coinBalance:"+ RALVENIXGameConstants.coinBalance);
        while (coins > 0)
        {
            coins -= CoinIncrementStep;
            OriginalcoinBalance += CoinIncrementStep;
            TotalCoinsDisplay.text = OriginalcoinBalance.ToString();
            if (CoinAnimation.isEmitting)
            {
                yield return 0;
            }
            else
            {
                TotalCoinsDisplay.text = targetcoinbalance.ToString();
                CoinAnimation.Stop();
                yield return 0;
                break;
                
            }
        }
        TotalCoinsDisplay.text = targetcoinbalance.ToString();
        CoinAnimation.Stop();
    }
    
    /// <summary>
    /// Only sends analytics and starts the rewarded video; the reward timer is not changed here.
    /// </summary>
    public void WatchVideoToResetRewardTimer()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "event_name", InGameScript.instance?.EventName);
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
        }
        else
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "event_name", InGameScript.instance?.EventName);
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "level", int.Parse(GameDatas.instance.contestId.ToString()) + 1, true);
        }
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.CollectNow_ID);
    }

    private void OnApplicationFocus(bool focus)
    {

    }

    public void WatchVideoToDoubleCoins()
    {
        // Only starts the rewarded video; no coins are credited here.
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.REWARDBOX_ID);
    }




    /// <summary>
    /// Credits the last box's coins a second time, so a 200-coin box ends with 400 in CoinsWon and
    /// 400 added to the balance. The double button stays hidden until ShowRewardScreen re-shows it.
    /// </summary>
    public void GiveDoubleCoins()
    {
        PRISATORGameJUCall.GetInstance().logi("RewardInterface GiveDoubleCoins _coinsWon::::" + _coinsWon);
        var _originalWonCoins = _coinsWon;
        GAHelper.LogFireBaseEvent("double_coins", "get_coins", _coinsWon, true);
        EvreToWrapper.instance.ConversionOnWatchVideoToCoins(_originalWonCoins, !GameDatas.instance.onlineContest,
            "gift_box");
        CoinsWonCaptionText.text = "TOTAL WON";
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box_double", _originalWonCoins, true);
        UpdateCoinsWonPanel(_originalWonCoins);

        DoubleItButton.gameObject.SetActive(false);
        // Toggling the object off and on before Play restarts the confetti from the beginning.
        ConfettiAnimation.gameObject.SetActive(false);
        ConfettiAnimation.gameObject.SetActive(true);
        ConfettiAnimation.Play();
        // After five seconds, the box screen is rebuilt through CloseCoinsWonPanel.
        Invoke("CloseCoinsWonPanel", 5.0f);
    }



    public void CloseRewardInterface()
    {
        // Clears the shared flag set in Start, then unloads the additively loaded Rewards scene.
        RALVENIXGameConstants.RewardsOpen = false;
        SceneManager.UnloadSceneAsync("Rewards");
    }

    public void Goback()
    {
        // Back from the coins-won panel returns to the box screen; back from the box screen leaves
        // the rewards scene.
        if (CoinsWonPanel.activeInHierarchy)
        {
            CloseCoinsWonPanel();
        }
        else
        {
            CloseRewardInterface();
        }
    }

    public void openStore()
    {
        GameMethods.loadAdditive("Store");
    }
}
