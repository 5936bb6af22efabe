/*
 * Keeps the game's shared settings and player progress as static members of one MonoBehaviour, so
 * any script can reach them through the class name without holding an instance. Plain static
 * fields carry session flags and fixed configuration such as item counts, prices, store slots,
 * URLs and ad or purchase identifiers, and they go back to their initial values whenever the
 * process restarts. The static properties persist instead: every get and set goes straight to
 * Unity PlayerPrefs, Prime31 P31Prefs or PlayerPrefsX under a fixed key, with a built-in default
 * returned until something is stored. Several counter and unlock setters compare against the
 * stored value first, and only when it differs do they write it and then call
 * EvreToWrapper.instance.UpdateEvreToUserProfile. The coin setters clamp negative input to zero,
 * and a few values take their default from another property, so those pairs must be read together.
 */
using System;
using UnityEngine;
using MoPub;
using UnityEngine.Purchasing;
using Facebook.Unity;
using UnityEngine.UI;
using System.Linq;
using Prime31;
using UnityEngine.SceneManagement;

/// <summary>
/// All members are static, so callers use forms like RALVENIXGameConstants.coinBalance; no property
/// caches anything in memory, and a value written through one property is seen at once by any later
/// read of the same key.
/// </summary>
public class RALVENIXGameConstants : MonoBehaviour
{
    public static bool PNSPopupShown = false;
	public static bool InterstitialShown,AppRatorShown;
	/// <summary>
	/// Three comma-separated store keys with no spaces, so splitting on ',' yields exactly three
	/// entries; the same keys also appear inside the longer StoreOrderData list further down.
	/// </summary>
	public static string IngameCoinPackOrder = "store_buyall,store_hotdeal,store_bargain";


	public static int APP_RATER_LEVEL = 3;

    /// <summary>
    /// Plain static int with no backing store, so any change made at run time lasts only until the
    /// process restarts.
    /// </summary>
    public static int LowEndDeviceEventCount = 100;

	public static int SinglePlayerPos = 1;
   	public static int MultiPlayerPos = 2;

    /// <summary>
    /// Plain static, not persisted; it keeps the initial 60 after each restart unless something
    /// assigns it again.
    /// </summary>
    public static int IdleFocusTime = 60;

    public static bool isSignInPopupAppeared = false;
    /// <summary>
    /// Not persisted; unlike the CoinPack properties, this amount cannot be kept across restarts
    /// through PlayerPrefs.
    /// </summary>
    public static int IAP_COIN_TO_BE_ADDED = 5000;

    public static bool directCloudLoad;
    public static bool allowContinue,shouldLoadCloud;

    /// <summary>
    /// Session-only total; it starts at 0 on each launch, unlike the persisted coin properties such
    /// as CoinsEarned.
    /// </summary>
    public static int rewardSystemCoinsEarned;
    
    public static bool RewardsOpen;
    public static string REWARDBOX_ID = "Double_Reward";
    public static string DoubleBonus_ID = "Double_Bonus";
    public static string CollectNow_ID = "Collect_Now";
    /// <summary>
    /// Holds, as one comma-separated string, the same five coin values that the Rewards array holds
    /// as ints; the two are independent, so editing one leaves the other unchanged and both need
    /// the edit to stay in step.
    /// </summary>
    public static string RewardBoxCoinList = "100,150,200,250,300";
    
    public static bool ComboPurchased;
    
	public static string SettingSource = string.Empty;
    public static string FeedbackSource = string.Empty;

    /// <summary>
    /// Read from PlayerPrefs on each access; 0.1167 comes back until a value is stored under
    /// RewardInterval, and after any set the stored value replaces that default for every later
    /// read.
    /// </summary>
    public static float RewardIntervalTime
    {
        get
        {
            return PlayerPrefs.GetFloat("RewardInterval", 0.1167f);
        }
        set
        {
            PlayerPrefs.SetFloat("RewardInterval", value);
        }
    }

    /// <summary>
    /// Has no setter and keeps no value of its own: each read recomputes from
    /// Pause_Interstitial_Timer, so to change it, change the seconds value.
    /// </summary>
    public static double Pause_Interstital_Timer_Minutes
    {
        get
        {
            // The 60f divisor forces a float division before widening to double: 120 seconds gives
            // 2.0 and 90 gives 1.5, whereas an int divisor would have turned 90 into 1.
            double minutes = Pause_Interstitial_Timer / 60f;
            return minutes;
        }
    }

    /// <summary>
    /// Seconds, defaulting to 120 until a value is stored; Pause_Interstital_Timer_Minutes above
    /// reads this same key.
    /// </summary>
    public static int Pause_Interstitial_Timer
    {
        get
        {
            return PlayerPrefs.GetInt("Pause_Interstitial_Timer", 120);
        }
        set
        {
            PlayerPrefs.SetInt("Pause_Interstitial_Timer", value);
        }
    }

    public static int bestscoreCount
    {
        get
        {
            return PlayerPrefs.GetInt("bestscoreCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("bestscoreCount", value);
        }
    }

    public static int CONTESTID
    {
        get
        {
            return PlayerPrefs.GetInt("CONTESTID", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CONTESTID", value);
        }
    }

    public static string PNSRegistrationID
    {
        get
        {
            return PlayerPrefs.GetString("PNSRegistrationID");
        }
        set
        {
            PlayerPrefs.SetString("PNSRegistrationID", value);
        }
    }

    /// <summary>
    /// Persists the date as the decimal text of DateTime.ToBinary, which packs the ticks and the
    /// DateTime Kind into one 64-bit value; FromBinary reverses that on each read.
    /// </summary>
    public static DateTime RewardStoredDate
    {
        get
        {
            // A fixed past date serves as the default, so an install that has never stored a
            // reward date reads that old date rather than failing.
            DateTime storedDate = new DateTime(1985, 8, 18);
            // The default is encoded the same way as a stored value, so the parse below runs on
            // both paths; text under this key that is not a valid Int64 makes Convert.ToInt64
            // throw, and nothing here catches it.
            string binaryDate = PlayerPrefs.GetString("RewardStoredDate", storedDate.ToBinary().ToString());
            storedDate = DateTime.FromBinary(Convert.ToInt64(binaryDate));
            return storedDate;
        }
        set
        {
            // A Local-kind date such as DateTime.Now encodes with the top bit set, so the stored
            // text is a negative number; Convert.ToInt64 reads the sign back and FromBinary
            // restores the Kind.
            PlayerPrefs.SetString("RewardStoredDate", value.ToBinary().ToString());
        }
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Each CoinPack property reads its own PlayerPrefs key with a built-in default, so pack
    /// amounts work before anything is stored, and a stored value overrides the default from then
    /// on.
    /// </summary>
    public static int CoinPack_1
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_1", 1000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_1", value);
        }
    }

    public static int CoinPack_2
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_2", 5000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_2", value);
        }
    }

    public static int CoinPack_3
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_3", 15000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_3", value);
        }
    }

    public static int CoinPack_4
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_4", 35000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_4", value);
        }
    }

    public static int CoinPack_5
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_5", 75000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_5", value);
        }
    }

    public static int CoinPack_6
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_6", 500000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_6", value);
        }
    }

    /// <summary>
    /// Defaults do not grow with the pack number: pack 7 defaults to 200000, below pack 6's 500000,
    /// so the number is not a size order.
    /// </summary>
    public static int CoinPack_7
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_7", 200000);
        }
        set
        {
            PlayerPrefs.SetInt("CoinPack_7", value);
        }
    }

    /// <summary>
    /// Same 500000 default as CoinPack_6 but under its own key, so changing one pack amount leaves
    /// the other as it was.
    /// </summary>
    public static int Special_Pack
    {
        get
        {
            return PlayerPrefs.GetInt("Special_Pack", 500000);
        }
        set
        {
            PlayerPrefs.SetInt("Special_Pack", value);
        }
    }

    /// <summary>
    /// Returns 5 until a value is stored; as with the other PlayerPrefs ints, storing 0 is kept as
    /// 0 and does not bring the default back.
    /// </summary>
    public static int PopupSessionCount
    {
        get
        {
            return PlayerPrefs.GetInt("PopupSessionCount", 5);
        }
        set
        {
            PlayerPrefs.SetInt("PopupSessionCount", value);
        }
    }

    /// <summary>
    /// Five coin amounts at indexes 0 to 4; an index of 5 or more, or below 0, throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] Rewards = new int[5] { 100, 150, 200, 250, 300 };
    public static int interimDoubleCoinsEarned = 0;
    /// <summary>
    /// Comma-separated form of the two names in MainmenuPosition, in the same order; like the other
    /// list strings, it is not linked to its array.
    /// </summary>
    public static string rewardsystemClickedFrom = "singleplayer,multiplayer";
    /// <summary>
    /// Has no initializer, so it is null, not empty, until assigned; code reading it first must
    /// allow for null.
    /// </summary>
    public static string MainmenuPositionList;
    /// <summary>
    /// Two entries, so valid indexes are 0 and 1, while SinglePlayerPos and MultiPlayerPos above
    /// hold 1 and 2.
    /// </summary>
    public static string[] MainmenuPosition = new string[2] { "singleplayer", "multiplayer" };
    public static int SinglePlayerLevelPool = 5;
    public static bool isSignInCalled = false;
    public static string BASE_URL = "https://s02.gameservice.example";
	public static int BonusMultiplier = 2;
	public static bool DontTriggerEvent;
	public static int PromoteUpsellCoinpack = 1;
	public static int ResponseTimeForMultiplayer = 10;
	public static bool showVoteWinPanel;
	public static bool showTimeUpLoseScreen;
    public static bool isFloating;
    public static string outfitID = string.Empty;
    public static string LEVELSTARTSOURCE = string.Empty;
    /// <summary>
    /// Sixteen price strings, the same count as purchaseIDs; the text includes the currency sign,
    /// so it is ready to display as it stands rather than to parse as a number.
    /// </summary>
    public static string[] DynamicPrices = new string[16] { "$0.99", "$0.99", "$2.99", "$4.99", "$7.99", "$11.99", "$24.99", "$49.99", "$24.99", "$19.99", "$8.99", "$8.99", "$8.99", "$8.99", "$8.99", "$8.99" };

	public static bool openProfile = false;

    /// <summary>
    /// The twelve item counts below sum to 638 and follow the order of the names in allItem, from
    /// dress to lips.
    /// </summary>
    public static int dressCount = 48;
    public static int topCount = 62;
    public static int pantCount = 60;
    public static int beachCount = 31;
    public static int hairCount = 36;
    public static int shoesCount = 92;
    public static int bagCount = 15;
    public static int jewelleryCount = 121;
    public static int accessoryCount = 92;
    public static int propCount = 10;
    public static int eyesCount = 36;
    public static int lipsCount = 35;
    /// <summary>
    /// Twelve category names in the same order as the count fields above, so index 0 is "dress"
    /// beside dressCount and index 11 is "lips" beside lipsCount.
    /// </summary>
    public static string[] allItem = new string[] { "dress", "top", "pant", "beach", "hair", "shoes", "bag", "jewellery", "accessory", "prop", "eyes", "lips" };

    /// <summary>
    /// Six event names, indexes 0 to 5.
    /// </summary>
    public static string[] eventTypes = new string[] { "Formal", "Casual", "Events", "Sporty", "Beach", "Party" };
    /// <summary>
    /// Same three values as RewardCoinMultiplier, in text form; the two fields are independent, and
    /// a change to one is not copied to the other.
    /// </summary>
    public static string RewardCoinMultiplierList = "1.0,1.0,1.0";
    /// <summary>
    /// Three float multipliers, all 1, so multiplying an amount by any of them leaves it unchanged
    /// until new values are assigned.
    /// </summary>
    public static float[] RewardCoinMultiplier = new float[3] { 1f, 1f, 1f };

    public static int IngameInterstitial = 0;

    public static string PrivacyPolicyUrl = "http://www.gamestudio.example/corporate/privacy-policy-mobile.asp";
    /// <summary>
    /// Ends with an underscore so a suffix can be appended to form one key per level; appending 5,
    /// for example, gives "isofflinelevelunlocked_5".
    /// </summary>
    public static string KEY_LEVEL_UNLOCKED = "isofflinelevelunlocked_";
    public static string KEY_VALUE_UNLOCK = "unlocked";
    /// <summary>
    /// This key text differs from the "totalCoinSpent" key that the totalCoinSpent property writes,
    /// so the two do not address the same stored value.
    /// </summary>
    public static string TOTAL_COINS_SPENT = "total_coins_spent";
    public static string TOTAL_COIN_BALANCE = "total_coins_balance";
    /// <summary>
    /// Likewise differs from the "totalClosetValue" key used by the totalClosetValue property.
    /// </summary>
    public static string TOTAL_CLOSET_VALUE = "total_closet_value";
    /// <summary>
    /// When set, the also-play banners stay hidden.
    /// </summary>
    public static bool inRENVOLINProgram;

	/// <summary>
	/// Session-only page number starting at 1; currentPageNum is a separate, persisted value with
	/// the same default, and nothing here keeps the two equal.
	/// </summary>
	public static int pageNum=1;
	/// <summary>
	/// Not persisted, unlike Pause_Interstitial_Timer, which lives in PlayerPrefs with a default of
	/// 120.
	/// </summary>
	public static int InterstitialTimer=60;
    public static int interstitialFreq = 3;
    public static bool isInterstitialLoaded = false;
    public static int votingRewardCoin = 20;
	public static bool isShowingWritePermission = true;
	public const string Android_IAP_Key		= "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public static string SceneType = string.Empty;
    public static string storeAccessed = "MainMenu";
	public static string BotLookAccessed = "sd_end";
    /// <summary>
    /// Store slots run from 0 to 7 in the order of the StoreOrderData entries; store_noadsPosition
    /// and store_moreOfferPosition below both hold 7, so they name the same slot.
    /// </summary>
    public static int store_buyallPosition = 0;
    public static int store_valuepackPosition = 1;
    public static int store_supersalePosition = 2;
    public static int store_hotdealPosition = 3;
    public static int store_stealPosition = 4;
    public static int store_bargainPosition = 5;
    public static int store_budgetPosition = 6;
    public static int store_noadsPosition = 7;

	public static int store_moreOfferPosition = 7;
	/// <summary>
	/// Slot 8 comes right after the last of the 0 to 7 positions above.
	/// </summary>
	public static int FB_SlotInStore = 8;
	/// <summary>
	/// JSON object keyed by two-letter language code, the same form as the "en" default of
	/// GameLanguage; feedbackPopupText below uses the same seven keys.
	/// </summary>
	public static string feedbackButtonText = "{\"en\": \"FEEDBACK\",\"fr\": \"RETOURS\",\"es\": \"FEEDBACK\",\"it\": \"FEEDBACK\",\"de\": \"BEWERTUNG\",\"pt\": \"COMENTÁRIOS\",\"id\": \"MASUKAN\"}";
	public static string feedbackPopupText = "{\"en\": \"Please give us your feedback to make the game better!\",\"fr\": \"Veuillez ne nous donner vos commentaires a faire mieux le jeu!\",\"es\": \"Por favor envíenos sus comentarios para hacer el juego mejor!\", \"it\": \"Si prega di procedere per fornirci il vostro feedback per rendere il gioco migliore!\",          \"de\": \"Bitte geben Sie uns Ihr Feedback, um das Spiel besser!\",  \"pt\": \"Por favor nao de o seu feedback para tornar o jogo melhor!\",  \"id\": \"Mohon masukan kamu agar kami dapat memperbaiki game ini!\" }";
    public static bool isPhoneX = false;
	/// <summary>
	/// Persists in P31Prefs, and its setter only acts when the new value differs from the stored
	/// one.
	/// </summary>
	public static bool multiPlayerUnlocked
	{
		get
		{
			return Prime31.P31Prefs.getBool ("multiPlayerUnlocked");
		}
		set
		{
			// Reading the current value first means setting the same value again neither rewrites
			// the pref nor triggers another profile update; going from false to true writes and
			// notifies once, and a second true does nothing.
			if (value != multiPlayerUnlocked)
			{
				Prime31.P31Prefs.setBool ("multiPlayerUnlocked", value);
				// Runs after the write, so a profile update that reads this property sees the new
				// value; it needs EvreToWrapper.instance to be available whenever the value
				// actually changes.
				EvreToWrapper.instance.UpdateEvreToUserProfile ();
			}
		}
	}

	/// <summary>
	/// Unlike multiPlayerUnlocked, this setter writes on every call and sends no profile update.
	/// </summary>
	public static bool votingUnlocked
	{
		get
		{
			return Prime31.P31Prefs.getBool ("votingUnlocked");
		}
		set
		{
			Prime31.P31Prefs.setBool ("votingUnlocked", value);
		}
	}

	public static bool winnerUnlocked
	{
		get
		{
			return Prime31.P31Prefs.getBool ("winnerUnlocked");
		}
		set
		{
			Prime31.P31Prefs.setBool ("winnerUnlocked", value);
		}
	}


    public static bool unlockAllOutfits
    {
        get
        {
            return PlayerPrefsX.GetBool("unlockAllOutfits", false);
        }
        set
        {
            PlayerPrefsX.SetBool("unlockAllOutfits", value);
        }
    }

    public static bool removeAds
    {
        get
        {
            return Prime31.P31Prefs.getBool("removeAds");
        }
        set
        {
            Prime31.P31Prefs.setBool("removeAds", value);
        }
    }

    public static bool inNBOProgram
    {
        get
        {
            return Prime31.P31Prefs.getBool("inNBOProgram");
        }
        set
        {
            Prime31.P31Prefs.setBool("inNBOProgram", value);
        }
    }

    /// <summary>
    /// Kept under a key separate from dontShowGPGSignIn, so nothing here stops both from being true
    /// at once; the code that reads them decides which one wins.
    /// </summary>
    public static bool showGPGSignIn
    {
        get
        {
            return Prime31.P31Prefs.getBool("showGPGSignIn");
        }
        set
        {
            Prime31.P31Prefs.setBool("showGPGSignIn", value);
        }
    }

    public static bool dontShowGPGSignIn
    {
        get
        {
            return Prime31.P31Prefs.getBool("dontShowGPGSignIn");
        }
        set
        {
            Prime31.P31Prefs.setBool("dontShowGPGSignIn", value);
        }
    }

    public static bool unlockAllMode
    {
        get
        {
            return PlayerPrefsX.GetBool("unlockAllMode", false);
        }
        set
        {
            PlayerPrefsX.SetBool("unlockAllMode", value);
        }
    }

    public static int RatePopupCount
    {
        get
        {
            return PlayerPrefs.GetInt("RatePopupCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RatePopupCount", value);
        }
    }

    public static int Multiplayer_Win_Counter
    {
        get
        {
            return PlayerPrefs.GetInt("Multiplayer_Win_Counter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Multiplayer_Win_Counter", value);
        }
    }

    public static int offlineLevelPlayedCount
    {
        get
        {
            return PlayerPrefs.GetInt("offlineLevelPlayedCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("offlineLevelPlayedCount", value);
        }
    }

    /// <summary>
    /// PlayerPrefs-backed counter with a change guard: setting 4 to 5 writes and notifies the
    /// profile, and setting 5 again does nothing at all.
    /// </summary>
    public static int GamePlayCount
    {
        get
        {
            return PlayerPrefs.GetInt("GamePlayCount", 0);
        }
        set
        {
            if (value != GamePlayCount)
            {
                PlayerPrefs.SetInt("GamePlayCount", value);
                EvreToWrapper.instance.UpdateEvreToUserProfile();
            }
        }
    }

    /// <summary>
    /// Stored in P31Prefs as an int; multiplayerTotalScore and the float totalMultiplayerScore
    /// further down are separate keys.
    /// </summary>
    public static int totalScore
    {
        get
        {
            return Prime31.P31Prefs.getInt("totalScore", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("totalScore", value);
        }
    }

    public static int multiplayerTotalScore
    {
        get
        {
            return Prime31.P31Prefs.getInt("multiplayerTotalScore", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("multiplayerTotalScore", value);
        }
    }

    public static int TotalAvgScore
    {
        get
        {
            return Prime31.P31Prefs.getInt("TotalAvgScore", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("TotalAvgScore", value);
        }
    }

    public static int noInternetCount
    {
        get
        {
            return PlayerPrefs.GetInt("noInternetCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("noInternetCount", value);
        }
    }

    /// <summary>
    /// Same change guard as GamePlayCount, but the value lives in P31Prefs; incrementing with
    /// LevelsPlayed++ writes and notifies once per real change.
    /// </summary>
    public static int LevelsPlayed
    {
        get
        {
            return Prime31.P31Prefs.getInt("LevelsPlayed", 0);
        }
        set
        {
            if (value != LevelsPlayed)
            {
                Prime31.P31Prefs.setInt("LevelsPlayed", value);
                EvreToWrapper.instance.UpdateEvreToUserProfile();
            }
        }
    }

    /// <summary>
    /// Shares its stored key with MultiPlayerLevelsPlayed further down; this setter notifies the
    /// profile on change but does not cap the value, while the other caps at 100 and never
    /// notifies.
    /// </summary>
    public static int MultiplayerLevelsPlayed
    {
        get
        {
            return Prime31.P31Prefs.getInt("MultiplayerLevelsPlayed", 0);
        }
        set
        {
            // The comparison goes through the MultiPlayerLevelsPlayed getter, which reads the same
            // key, so it checks the value this setter is about to replace.
            if (value != MultiPlayerLevelsPlayed)
            {
                Prime31.P31Prefs.setInt("MultiplayerLevelsPlayed", value);
                EvreToWrapper.instance.UpdateEvreToUserProfile();
            }
        }
    }

    public static int EventsParticipated
    {
        get
        {
            return Prime31.P31Prefs.getInt("EventsParticipated", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("EventsParticipated", value);
        }
    }


    /// <summary>
    /// Float total under its own key, separate from the int multiplayerTotalScore above, so a score
    /// written to one is not seen through the other.
    /// </summary>
    public static float totalMultiplayerScore
    {
        get
        {
            return Prime31.P31Prefs.getFloat("totalMultiplayerScore", 0);
        }
        set
        {
            Prime31.P31Prefs.setFloat("totalMultiplayerScore", value);
        }
    }

    public static int TotalMultiplayerWin
    {
        get
        {
            return Prime31.P31Prefs.getInt("TotalMultiplayerWin", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("TotalMultiplayerWin", value);
        }
    }

    /// <summary>
    /// The default is not a constant: until LevelBonus is stored it returns whatever LevelBonusCoin
    /// currently holds.
    /// </summary>
    public static int LevelBonus
    {
        get
        {
            // With nothing stored for either key this yields 0; if LevelBonusCoin has been set to
            // 50, it yields 50 until LevelBonus is written, after which LevelBonusCoin no longer
            // affects it.
            return PlayerPrefs.GetInt("LevelBonus", LevelBonusCoin);
        }
        set
        {
            PlayerPrefs.SetInt("LevelBonus", value);
        }
    }

    /// <summary>
    /// The player's coin total in P31Prefs, with a setter that never stores a negative amount.
    /// </summary>
    public static int coinBalance
    {
        get
        {
            // Before the first write, the balance is IngameCoin's current value, 2500 unless
            // IngameCoin was stored; once any balance is written, even 0, the stored value is used
            // and IngameCoin no longer matters here.
            return Prime31.P31Prefs.getInt("coinBalance", IngameCoin);
        }
        set
        {
            // Negative input is stored as 0, so spending 300 from 200 leaves 0 rather than -100;
            // an int sum that wraps past int.MaxValue also arrives negative and is stored as 0.
            if (value <= 0)
            {

                value = 0;
            }
            Prime31.P31Prefs.setInt("coinBalance", value);
        }

    }


    /// <summary>
    /// Same zero clamp as coinBalance, but the default is 0 rather than IngameCoin.
    /// </summary>
    public static int EarnedCoin
    {
        get
        {
            return Prime31.P31Prefs.getInt("EarnedCoin", 0);
        }
        set
        {
            if (value <= 0)
            {

                value = 0;
            }
            Prime31.P31Prefs.setInt("EarnedCoin", value);
        }

    }

    /// <summary>
    /// Same zero clamp as coinBalance and EarnedCoin, with a default of 0.
    /// </summary>
    public static int BoughtCoin
    {
        get
        {
            return Prime31.P31Prefs.getInt("BoughtCoin", 0);
        }
        set
        {
            if (value <= 0)
            {

                value = 0;
            }
            Prime31.P31Prefs.setInt("BoughtCoin", value);
        }

    }

    /// <summary>
    /// PlayerPrefs count defaulting to 242 until written.
    /// </summary>
    public static int lockedItemCount
    {
        get
        {
            return PlayerPrefs.GetInt("lockedItemCount", 242);
        }
        set
        {
            PlayerPrefs.SetInt("lockedItemCount", value);

        }

    }
    /// <summary>
    /// Thirty entries of the form "coins:N" at indexes 0 to 29; each numbered comment marks the
    /// 1-based day that begins the next run of seven, so day 8 is index 7.
    /// </summary>
    [HideInInspector]
    public static string[] dailyRewards = new string[]{
        "coins:200",
        "coins:250",
        "coins:300",
        "coins:350",
        "coins:400",
        "coins:450",
        "coins:500",
        //8
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        //15
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        //22
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        "coins:500",
        //29
        "coins:500",
        "coins:500"
    };

    /// <summary>
    /// Returns the reward text for a zero-based day index, taking it from a saved array when one
    /// exists and from dailyRewards otherwise; -1 is treated as 0.
    /// </summary>
    public static string GetDailyReward(int day)
    {

        // A stored array takes precedence over the built-in list, so once "DailyRewards" holds
        // entries, edits to dailyRewards no longer affect what this returns.
        var SavedArray = PlayerPrefsX.GetStringArray("DailyRewards");
		if (SavedArray != null && SavedArray.Length > 0)
		{
			print ("Current day --------------- " + day);
			// Only -1 is remapped; -2 or lower reaches the indexer unchanged and throws
			// IndexOutOfRangeException.
			if (day == -1)
				day = 0;

			// The saved array is fetched again here and again on the next line, so each call reads
			// it three times; a day at or beyond its length throws IndexOutOfRangeException.
			print (PlayerPrefsX.GetStringArray ("DailyRewards")[day]);
			return PlayerPrefsX.GetStringArray ("DailyRewards")[day];
		}
		else
			return dailyRewards [day == -1 ? 0 : day];
    }

    /// <summary>
    /// The three RateUs_CountDay properties are independent PlayerPrefs counters, each defaulting
    /// to 0 under its own numbered key.
    /// </summary>
    public static int RateUs_CountDay_1
    {
        get
        {
            return PlayerPrefs.GetInt("RateUs_CountDay_1", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_CountDay_1", value);
        }
    }    
    
    /// <summary>
    /// Clamps only below zero, so 0 and positive values are stored as given; it lives in P31Prefs,
    /// apart from coinsEarnedOverall and EarnedCoin.
    /// </summary>
    public static int CoinsEarned
    {
        get
        {
            return Prime31.P31Prefs.getInt("CoinsEarned", 0);
        }
        set
        {
            if (value < 0)
                value = 0;
            Prime31.P31Prefs.setInt("CoinsEarned", value);
        }
    }

    public static int RateUs_CountDay_2
    {
        get
        {
            return PlayerPrefs.GetInt("RateUs_CountDay_2", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_CountDay_2", value);
        }
    }
    public static int RateUs_CountDay_3
    {
        get
        {
            return PlayerPrefs.GetInt("RateUs_CountDay_3", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUs_CountDay_3", value);
        }
    }        
    public static int RateUsPopupCount
    {
        get
        {
            return PlayerPrefs.GetInt("RateUsPopupCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateUsPopupCount", value);
        }
    }
    /// <summary>
    /// The three RateUs_PopupShownDay flags are stored separately, so setting one leaves the other
    /// two as they were.
    /// </summary>
    public static bool RateUs_PopupShownDay_1
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_PopupShownDay_1", false);
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_PopupShownDay_1", value);
        }
    }

    public static bool RateUs_PopupShownDay_2
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_PopupShownDay_2", false);
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_PopupShownDay_2", value);
        }
    }
    public static bool RateUs_PopupShownDay_3
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUs_PopupShownDay_3", false);
        }
        set
        {
            PlayerPrefsX.SetBool("RateUs_PopupShownDay_3", value);
        }
    }


    public static bool RateUsDone
    {
        get
        {
            return PlayerPrefsX.GetBool("RateUsDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("RateUsDone", value);
        }
    }

    public static bool voteBackAlertShown
    {
        get
        {
            return PlayerPrefsX.GetBool("voteBackAlertShown", false);
        }
        set
        {
            PlayerPrefsX.SetBool("voteBackAlertShown", value);
        }
    }

    public static bool votingTutorialShown
    {
        get
        {
            return PlayerPrefsX.GetBool("votingTutorialShown", false);
        }
        set
        {
            PlayerPrefsX.SetBool("votingTutorialShown", value);
        }
    }

    public static int saveImageCounter
    {
        get
        {
            return PlayerPrefs.GetInt("saveImageCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("saveImageCounter", value);
        }
    }

    public static int sessionCount
    {
        get
        {
            return PlayerPrefs.GetInt("sessionCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("sessionCount", value);
        }
    }

    public static int votedImageCounter
    {
        get
        {
            return PlayerPrefs.GetInt("votedImageCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("votedImageCounter", value);
        }
    }

    public static int submitImageCounter
    {
        get
        {
            return PlayerPrefs.GetInt("submitImageCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("submitImageCounter", value);
        }
    }

    /// <summary>
    /// The stored key "V1_3ContentUpdated" lacks the underscore that the property name has before
    /// "Content"; anything reading the raw key must use that spelling.
    /// </summary>
    public static bool V1_3_ContentUpdated
    {
        get
        {
            return PlayerPrefsX.GetBool("V1_3ContentUpdated", false);
        }
        set
        {
            PlayerPrefsX.SetBool("V1_3ContentUpdated", value);
        }
    }

    /// <summary>
    /// The only PlayerPrefsX flag here with an explicit default of true, so a fresh install reads
    /// sound as on until false is stored.
    /// </summary>
    public static bool isSoundOn
    {
        get
        {
            return PlayerPrefsX.GetBool("isSoundOn", true);
        }
        set
        {
            PlayerPrefsX.SetBool("isSoundOn", value);
        }
    }

    /// <summary>
    /// Defaults to 0 before any version is stored; latest_version further down is a separate,
    /// non-persisted float.
    /// </summary>
    public static float INSTALLED_VERSION
    {
        get
        {
            return PlayerPrefs.GetFloat("INSTALLED_VERSION", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("INSTALLED_VERSION", value);
        }
    }

    public static bool voteFirstTime
    {
        get
        {
            return PlayerPrefsX.GetBool("voteFirstTime", false);
        }
        set
        {
            PlayerPrefsX.SetBool("voteFirstTime", value);
        }
    }

    public static bool submitEntryFirstTime
    {
        get
        {
            return PlayerPrefsX.GetBool("submitEntryFirstTime", false);
        }
        set
        {
            PlayerPrefsX.SetBool("submitEntryFirstTime", value);
        }
    }

    public static bool winnerSeen
    {
        get
        {
            return PlayerPrefsX.GetBool("winnerSeen", false);
        }

        set
        {
            PlayerPrefsX.SetBool("winnerSeen", value);
        }
    }

    public static bool voteHundredDesign
    {
        get
        {
            return PlayerPrefsX.GetBool("voteHundredDesign", false);
        }

        set
        {
            PlayerPrefsX.SetBool("voteHundredDesign", value);
        }
    }

    public static bool voteTenDesign
    {
        get
        {
            return PlayerPrefsX.GetBool("voteTenDesign", false);
        }

        set
        {
            PlayerPrefsX.SetBool("voteTenDesign", value);
        }
    }

    public static bool submitHundredDesign
    {
        get
        {
            return PlayerPrefsX.GetBool("submitHundredDesign", false);
        }

        set
        {
            PlayerPrefsX.SetBool("submitHundredDesign", value);
        }
    }

    public static bool submitTenDesign
    {
        get
        {
            return PlayerPrefsX.GetBool("submitTenDesign", false);
        }

        set
        {
            PlayerPrefsX.SetBool("submitTenDesign", value);
        }
    }

    public static bool scoredAboveEight
    {
        get
        {
            return PlayerPrefsX.GetBool("scoredAboveEight", false);
        }

        set
        {
            PlayerPrefsX.SetBool("scoredAboveEight", value);
        }
    }

    public static bool leaderBoardTopper
    {
        get
        {
            return PlayerPrefsX.GetBool("leaderBoardTopper", false);
        }

        set
        {
            PlayerPrefsX.SetBool("leaderBoardTopper", value);
        }
    }

    public static bool unlockedAll
    {
        get
        {
            return PlayerPrefsX.GetBool("unlockedAll", false);
        }

        set
        {
            PlayerPrefsX.SetBool("unlockedAll", value);
        }
    }

    /// <summary>
    /// P31Prefs count with a default of 3 until written.
    /// </summary>
    public static int GracePlay
    {
        get
        {
            return Prime31.P31Prefs.getInt("GracePlay", 3);
        }

        set
        {
            Prime31.P31Prefs.setInt("GracePlay", value);
        }
    }

    //The current "To Unlock" counter
    public static int multiplayerUnlock
    {
        get
        {
            return PlayerPrefs.GetInt("multiplayerUnlock", 10000);
        }

        set
        {
            PlayerPrefs.SetInt("multiplayerUnlock", value);
        }
    }

    /// <summary>
    /// PlayerPrefs value defaulting to 35; SinglePlayeUnlockViaLevel uses its own key with a
    /// default of 40.
    /// </summary>
    public static int multiplayerUnlockViaLevel
    {
        get
        {
            return PlayerPrefs.GetInt("multiplayerUnlockViaLevel", 35);
        }

        set
        {
            PlayerPrefs.SetInt("multiplayerUnlockViaLevel", value);
        }
    }

    /// <summary>
    /// Defaults to 500 until stored.
    /// </summary>
    public static int votingUnlock
    {
        get
        {
            return PlayerPrefs.GetInt("votingUnlock", 500);
        }

        set
        {
            PlayerPrefs.SetInt("votingUnlock", value);
        }
    }

    public static int showUnlockPopup
    {
        get
        {
            return PlayerPrefs.GetInt("showUnlockPopup", 0);
        }

        set
        {
            PlayerPrefs.SetInt("showUnlockPopup", value);
        }
    }

    public static int winnerUnlock
    {
        get
        {
            return PlayerPrefs.GetInt("winnerUnlock", 0);
        }

        set
        {
            PlayerPrefs.SetInt("winnerUnlock", value);
        }
    }

    /// <summary>
    /// Also serves as the default for coinBalance, so changing it before the first balance write
    /// changes the starting balance; after that write it has no effect on coinBalance.
    /// </summary>
    public static int IngameCoin
    {
        get
        {
            return PlayerPrefs.GetInt("IngameCoin", 2500);
        }

        set
        {
            PlayerPrefs.SetInt("IngameCoin", value);
        }
    }


    /// <summary>
    /// Defaults to 0 and is in turn the default for LevelBonus.
    /// </summary>
    public static int LevelBonusCoin
    {
        get
        {
            return PlayerPrefs.GetInt("LevelBonusCoin", 0);
        }

        set
        {
            PlayerPrefs.SetInt("LevelBonusCoin", value);
        }
    }

    public static int BonusIncrement
    {
        get
        {
            return PlayerPrefs.GetInt("BonusIncrement", 50);
        }

        set
        {
            PlayerPrefs.SetInt("BonusIncrement", value);
        }

    }

    public static Sprite bgSpt;

    /// <summary>
    /// Returns the default scene name text until a value is stored.
    /// </summary>
    public static string lastPlayedLevel
    {
        get
        {
            return PlayerPrefs.GetString("lastPlayedLevel", "SD - Level1");
        }

        set
        {
            PlayerPrefs.SetString("lastPlayedLevel", value);
        }
    }



    public static string googlePlayerAvatarUrl
    {
        get
        {
            return PlayerPrefs.GetString("googlePlayerAvatarUrl", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("googlePlayerAvatarUrl", value);
        }
    }


    /// <summary>
    /// Replaces every ':' with '_' on both read and write, so an id stored elsewhere under this key
    /// with a colon still comes back without one.
    /// </summary>
    public static string googlePlayerId
    {
        get
        {
            string playerID = PlayerPrefs.GetString("googlePlayerId", string.Empty);

            try
            {
                // Replace works on every occurrence, so "a:b:c" becomes "a_b_c".
                if (playerID.Contains(":"))
                {
                    playerID = playerID.Replace(":", "_");
                    Debug.Log("PLAYER ID: " + playerID);
                }
            }
            catch { }

            return playerID;
        }

        set
        {
            try
            {
                // A null value makes Contains throw NullReferenceException, which the empty catch
                // swallows, so nothing is saved and the earlier id stays.
                string playerID = value;

                if (playerID.Contains(":"))
                {
                    playerID = playerID.Replace(":", "_");

                }
                // The id is stored already converted, so the getter's replace finds no colon in
                // values written through this setter.
                PlayerPrefs.SetString("googlePlayerId", playerID);
                Debug.Log("PLAYER ID SAVED: " + playerID);
            }
            catch { }
        }
    }

    /// <summary>
    /// Returns "Unknown" until a name is stored.
    /// </summary>
    public static string googlePlayerName
    {
        get
        {
            return PlayerPrefs.GetString("googlePlayerName", "Unknown");
        }

        set
        {
            PlayerPrefs.SetString("googlePlayerName", value);
        }
    }

    public static bool isLoading;

    /// <summary>
    /// Two-letter code defaulting to "en", the same form as the keys in feedbackButtonText and
    /// feedbackPopupText.
    /// </summary>
    public static string GameLanguage
    {
        get
        {
            return PlayerPrefs.GetString("GameLanguage", "en");
        }

        set
        {
            PlayerPrefs.SetString("GameLanguage", value);
        }
    }

    public static bool isURLOpened;
    public static bool isDoubleCoin;
    /// <summary>
    /// Shares the "MultiplayerLevelsPlayed" key with MultiplayerLevelsPlayed above; this setter
    /// caps the count, writes on every call and sends no profile update.
    /// </summary>
    public static int MultiPlayerLevelsPlayed
    {
        get
        {
            return Prime31.P31Prefs.getInt("MultiplayerLevelsPlayed", 0);
        }

        set
        {
            // Only the upper end is capped: 150 is stored as 100 and 100 stays 100, while negative
            // values pass through unchanged.
            if (value >= 100)
                value = 100;

			// Logs on every set through the error channel, even when nothing is wrong.
			Debug.LogError ("MultiplayerLevelsPlayed AFTER --> " + value);
            Prime31.P31Prefs.setInt("MultiplayerLevelsPlayed", value);
        }
    }

    public static int LAST_PLAYED_LEVEL
    {
        get
        {
            return PlayerPrefs.GetInt("LAST_PLAYED_LEVEL", 0);
        }

        set
        {
            PlayerPrefs.SetInt("LAST_PLAYED_LEVEL", value);
        }
    }

    public static int ftue_start_level
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_start_level", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_start_level", value);
        }
    }

    public static bool isShowingLocationPermission;
    public static bool askLocationPermission;

    /// <summary>
    /// Int index stored apart from the GameLanguage string; nothing here keeps the two in step.
    /// </summary>
    public static int currentLanguage
    {
        get
        {
            return PlayerPrefs.GetInt("currentLanguage", 0);
        }

        set
        {
            PlayerPrefs.SetInt("currentLanguage", value);
        }
    }

    public static bool changedLanguage
    {
        get
        {
            return PlayerPrefsX.GetBool("changedLanguage", false);
        }

        set
        {
            PlayerPrefsX.SetBool("changedLanguage", value);
        }
    }


    public static bool ProfileTutorialShown
    {
        get
        {
            return PlayerPrefsX.GetBool("ProfileTutorialShown", false);
        }

        set
        {
            PlayerPrefsX.SetBool("ProfileTutorialShown", value);
        }
    }

    public static bool askStoragePermission;
    public static bool isCoinageDataLoaded;
    public static string BotScoreCotrollerData;

    /// <summary>
    /// Change-guarded like GamePlayCount but kept in P31Prefs; each real change writes and then
    /// notifies the profile.
    /// </summary>
    public static int IAP_VIEW_COUNT
	{
		get
		{
			return Prime31.P31Prefs.getInt("IAP_VIEW_COUNT", 0);
		}
		set
		{
			if (value != IAP_VIEW_COUNT)
			{
				Prime31.P31Prefs.setInt ("IAP_VIEW_COUNT", value);
				EvreToWrapper.instance.UpdateEvreToUserProfile ();
			}
		}
	}

    public static int VideoCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("VideoCount", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("VideoCount", value);

        }
    }

    public static int BUYCOUNTER
    {
        get
        {
            return Prime31.P31Prefs.getInt("BUYCOUNTER", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("BUYCOUNTER", value);

        }
    }

    public static int ItemUnlockCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("ItemUnlockCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("ItemUnlockCounter", value);

        }
    }

    public static int DoubleCoinCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("DoubleCoinCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("DoubleCoinCounter", value);

        }
    }

    public static int ConsecutiveDay
    {
        get
        {
            return Prime31.P31Prefs.getInt("ConsecutiveDay", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("ConsecutiveDay", value);

        }
    }

    /// <summary>
    /// Same change guard as IAP_VIEW_COUNT; setting the current count again does nothing.
    /// </summary>
    public static int RewardVideoCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("RewardVideoCounter", 0);
        }
        set
        {
			if (value != RewardVideoCounter)
			{
				Prime31.P31Prefs.setInt ("RewardVideoCounter", value);
				EvreToWrapper.instance.UpdateEvreToUserProfile ();
			}
        }
    }

    public static int InterstitialCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("InterstitialCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("InterstitialCounter", value);

        }
    }

    public static bool isInterstitialRequested;

    /// <summary>
    /// P31Prefs counter under its own key, defaulting to 0.
    /// </summary>
    public static int defaultUnlockledLevelsPlayed
    {
        get
        {
            return Prime31.P31Prefs.getInt("defaultUnlockledLevelsPlayed", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("defaultUnlockledLevelsPlayed", value);

        }
    }

    /// <summary>
    /// Persisted count defaulting to 3; Default_MP_LevelsUnlocked near the end also starts at 3 but
    /// is not persisted.
    /// </summary>
    public static int defaultLevelsUnlocked
    {
        get
        {
            return Prime31.P31Prefs.getInt("defaultLevelsUnlocked", 3);
        }
        set
        {
            Prime31.P31Prefs.setInt("defaultLevelsUnlocked", value);

        }
    }

    public static int FBOfflinePlayedLevelCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("FBOfflinePlayedLevelCount", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("FBOfflinePlayedLevelCount", value);

        }
    }

    public static int FBOnlinePlayedLevelCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("FBOnlinePlayedLevelCount", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("FBOnlinePlayedLevelCount", value);
        }
    }

    public static int ImagesVotedOn
    {
        get
        {
            return Prime31.P31Prefs.getInt("ImagesVotedOn", 0);
        }

        set
        {
            Prime31.P31Prefs.setInt("ImagesVotedOn", value);
        }
    }

    /// <summary>
    /// Defaults to 30 until stored.
    /// </summary>
    public static int RemoteConfigCacheSeconds
    {
        get
        {
            return Prime31.P31Prefs.getInt("RemoteConfigCacheSeconds", 30);
        }

        set
        {
            Prime31.P31Prefs.setInt("RemoteConfigCacheSeconds", value);
        }
    }

    public static int totalCoinSpent
    {
        get
        {
            return Prime31.P31Prefs.getInt("totalCoinSpent", 0);
        }

        set
        {
            Prime31.P31Prefs.setInt("totalCoinSpent", value);
        }
    }
    public static int UpdateAlertCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("UpdateAlertCount", 0);
        }

        set
        {

            Prime31.P31Prefs.setInt("UpdateAlertCount", value);
        }
    }
    public static int HijabHairAlertCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("HijabHairAlertCount", 0);
        }

        set
        {

            Prime31.P31Prefs.setInt("HijabHairAlertCount", value);
        }
    }
    public static int HijabJewelAlertCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("HijabJewelAlertCount", 0);
        }

        set
        {

            Prime31.P31Prefs.setInt("HijabJewelAlertCount", value);
        }
    }
    public static int HijabAccessoryAlertCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("HijabAccessoryAlertCount", 0);
        }

        set
        {

            Prime31.P31Prefs.setInt("HijabAccessoryAlertCount", value);
        }
    }
    public static int HijabDressAlertCount
    {
        get
        {
            return Prime31.P31Prefs.getInt("HijabDressAlertCount", 0);
        }

        set
        {

            Prime31.P31Prefs.setInt("HijabDressAlertCount", value);
        }
    }
    /// <summary>
    /// Each DataVersion property is a P31Prefs float under its own key with a default of 1, so on a
    /// fresh install every one reads 1.
    /// </summary>
    public static float LockItemCoinDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("LockItemCoinDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("LockItemCoinDataVersion", value);
        }
    }
    public static float CoinMultiplierDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("CoinMultiplierDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("CoinMultiplierDataVersion", value);
        }
    }
    public static float MultiplayerScoreMappingDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("MultiplayerScoreMappingDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("MultiplayerScoreMappingDataVersion", value);
        }
    }

    public static float SinglePlayerLevelOrderDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("SinglePlayerLevelOrderDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("SinglePlayerLevelOrderDataVersion", value);
        }
    }

    public static float MultiplayerCoinMultiplierDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("MultiplayerCoinMultiplierDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("MultiplayerCoinMultiplierDataVersion", value);
        }
    }

    public static float ScoreMultiplierDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("ScoreMultiplierDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("ScoreMultiplierDataVersion", value);
        }
    }

    public static float MultiplayerScoreMultiplierDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("MultiplayerScoreMultiplierDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("MultiplayerScoreMultiplierDataVersion", value);
        }
    }

    public static float OutfitCategoryDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("OutfitCategoryDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("OutfitCategoryDataVersion", value);
        }
    }
    public static float SpecialEventDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("SpecialEventDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("SpecialEventDataVersion", value);
        }
    }

    /// <summary>
    /// Stored under "OnlineOutfitCategoryDataVersion", not a key matching the property name; raw
    /// reads of this value must use that key.
    /// </summary>
    public static float MultiplayerOutfitCategoryDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("OnlineOutfitCategoryDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("OnlineOutfitCategoryDataVersion", value);
        }
    }


    /// <summary>
    /// PlayerPrefs count with the same change-then-notify guard as GamePlayCount.
    /// </summary>
    public static int outfitUnlockCount
    {
        get
        {
            return PlayerPrefs.GetInt("outfitUnlockCount", 0);
        }
        set
        {
            if (value != outfitUnlockCount)
            {
                PlayerPrefs.SetInt("outfitUnlockCount", value);
                EvreToWrapper.instance.UpdateEvreToUserProfile();
            }
        }
    }

    /// <summary>
    /// Returns the stored outfit array, first seeding it with 2000 empty strings when nothing is
    /// stored.
    /// </summary>
    public static string[] unlockedOutfits
    {
        get
        {
            // A stored array of length 0 is treated the same as none, so the seed also replaces an
            // empty array someone stored.
            if (PlayerPrefsX.GetStringArray("unlockedOutfits").Length == 0)
            {
                string[] array = new string[2000];
                for (int i = 0; i < 2000; i++)
                {
                    array[i] = string.Empty;
                }

                PlayerPrefsX.SetStringArray("unlockedOutfits", array);
            }

            // Reads the whole array from storage again on each get, after the seeding; changes
            // persist only when the array is assigned back through the setter, which writes all of
            // it.
            return PlayerPrefsX.GetStringArray("unlockedOutfits");
        }
        set
        {
            PlayerPrefsX.SetStringArray("unlockedOutfits", value);
        }
    }

    public static int coinsEarnedOverall
    {
        get
        {
            return Prime31.P31Prefs.getInt("coinsEarnedOverall", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("coinsEarnedOverall", value);
        }
    }

    public static float StorePositionDataVersion
    {
        get
        {
            return Prime31.P31Prefs.getFloat("StorePositionDataVersion", 1f);
        }
        set
        {
            Prime31.P31Prefs.setFloat("StorePositionDataVersion", value);
        }
    }

	public static int ProfileImageCounter
	{
		get
		{
			return Prime31.P31Prefs.getInt("ProfileImageCounter", 0);
		}
		set
		{
			Prime31.P31Prefs.setInt("ProfileImageCounter", value);
		}
	}

	/// <summary>
	/// Defaults to 1, not 0, until stored.
	/// </summary>
	public static int WinnerUnlockViaMultiplayer
	{
		get
		{
			return Prime31.P31Prefs.getInt("WinnerUnlockViaMultiplayer", 1);
		}
		set
		{
			Prime31.P31Prefs.setInt("WinnerUnlockViaMultiplayer", value);
		}
	}

    public static int totalClosetValue
    {
        get
        {
            return Prime31.P31Prefs.getInt("totalClosetValue", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("totalClosetValue", value);
        }
    }

    /// <summary>
    /// Both profile caps default to 16 under separate keys.
    /// </summary>
    public static int profile_SinglePlayerEventsCap
    {
        get
        {
            return PlayerPrefs.GetInt("profile_SinglePlayerEventsCap", 16);
        }
        set
        {
            PlayerPrefs.SetInt("profile_SinglePlayerEventsCap", value);
        }
    }

    public static int profile_MultiPlayerEventsCap
    {
        get
        {
            return PlayerPrefs.GetInt("profile_MultiPlayerEventsCap", 16);
        }
        set
        {
            PlayerPrefs.SetInt("profile_MultiPlayerEventsCap", value);
        }


    }

    /// <summary>
    /// Seconds, default 120; additionalMultiplayerSeconds and additionalMultiplayerTimeCost below
    /// default to 20 and 100 under their own keys.
    /// </summary>
    public static int multiplayerTimer
    {
        get
        {
            return PlayerPrefs.GetInt("multiplayerTimer", 120);
        }

        set
        {
            PlayerPrefs.SetInt("multiplayerTimer", value);
        }
    }

    public static int additionalMultiplayerSeconds
    {
        get
        {
            return PlayerPrefs.GetInt("additionalMultiplayerSeconds", 20);
        }

        set
        {
            PlayerPrefs.SetInt("additionalMultiplayerSeconds", value);
        }
    }

    public static int additionalMultiplayerTimeCost
    {
        get
        {
            return PlayerPrefs.GetInt("additionalMultiplayerTimeCost", 100);
        }

        set
        {
            PlayerPrefs.SetInt("additionalMultiplayerTimeCost", value);
        }
    }

	/// <summary>
	/// Uses the one-argument PlayerPrefsX.GetBool, so the value before any write is whatever that
	/// overload supplies.
	/// </summary>
	public static bool MoPubConsentShown
	{
		get
		{
			return PlayerPrefsX.GetBool ("MoPubConsentShown");
		}
		set
		{
			PlayerPrefsX.SetBool ("MoPubConsentShown", value);
		}
	}

	public static bool MopubGDPRConsentDone
	{
		get
		{
			return PlayerPrefsX.GetBool ("MopubGDPRConsentDone");
		}
		set
		{
			PlayerPrefsX.SetBool ("MopubGDPRConsentDone", value);
		}
	}

	/// <summary>
	/// Stored through P31Prefs, unlike the two MoPub flags above, which use PlayerPrefsX.
	/// </summary>
	public static bool MopubGDPRPopupShown
	{
		get
		{
			return P31Prefs.getBool("MopubGDPRPopupShown");
		}
		set
		{
			P31Prefs.setBool("MopubGDPRPopupShown", value);
		}
	
	}

    /// <summary>
    /// Persisted page number defaulting to 1, separate from the static pageNum field.
    /// </summary>
    public static int currentPageNum
    {
        get
        {
            return Prime31.P31Prefs.getInt("currentPageNum", 1);
        }

        set
        {
            Prime31.P31Prefs.setInt("currentPageNum", value);
        }
    }

    public static bool SinglePlayerUnlocked
    {
        get
        {
            return Prime31.P31Prefs.getBool("SinglePlayerUnlocked");
        }

        set
        {
            Prime31.P31Prefs.setBool("SinglePlayerUnlocked", value);
        }
    }

    /// <summary>
    /// Defaults to 10000, the same default as multiplayerUnlock, under a different key.
    /// </summary>
    public static int SinglePlayeUnlock
    {
        get
        {
            return PlayerPrefs.GetInt("SinglePlayeUnlock", 10000);
        }

        set
        {
            PlayerPrefs.SetInt("SinglePlayeUnlock", value);
        }
    }

    public static int SinglePlayeUnlockViaLevel
    {
        get
        {
            return PlayerPrefs.GetInt("SinglePlayeUnlockViaLevel", 40);
        }

        set
        {
            PlayerPrefs.SetInt("SinglePlayeUnlockViaLevel", value);
        }
    }

    /// <summary>
    /// Marks one item by using its identifier as the P31Prefs key and storing true; nothing here
    /// ever clears an item once marked.
    /// </summary>
    public static void UpdateItemOnCloud(string unlockedItem)
    {
        Prime31.P31Prefs.setBool(unlockedItem, true);
    }

    public static int ftue_intro
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_intro", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_intro", value);
        }
    }

    public static int ftue_ad_permission
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_ad_permission", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_ad_permission", value);
        }
    }

    public static int ftue_chapter_name_sd
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_chapter_name_sd", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_chapter_name_sd", value);
        }
    }

    public static int ftue_chapter_name_se
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_chapter_name_se", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_chapter_name_se", value);
        }
    }

    public static int ftue_tap_level
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_tap_level", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_tap_level", value);
        }
    }

    public static int ftue_end_level
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_end_level", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_end_level", value);
        }
    }

    public static int ftue_open_store
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_open_store", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_open_store", value);
        }
    }

    public static int ftue_profile
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_profile", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_profile", value);
        }
    }

    /// <summary>
    /// The stored key begins with a lowercase "i", unlike the property name, and key lookups are
    /// case-sensitive, so raw reads must match that spelling.
    /// </summary>
    public static int IsUserLogedInFBFirstTime
    {
        get
        {
            return PlayerPrefs.GetInt("isUserLogedInFBFirstTime", 0);
        }

        set
        {
            PlayerPrefs.SetInt("isUserLogedInFBFirstTime", value);
        }
    }

    public static int ftue_setting
    {
        get
        {
            return PlayerPrefs.GetInt("ftue_setting", 0);
        }

        set
        {
            PlayerPrefs.SetInt("ftue_setting", value);
        }
    }

    public static bool tutorialVisible;
    public static bool EventTriggered;
    public static bool UpdateAlertShown;
    public static bool AssetAlertShown;
    public static int AssetUploadedVersion = 0;

    public static string CurrentScene;

    public static string gamePlatform = "android";

    public static string endScreenAlsoPlay = string.Empty;
    public static string AlsoPlaySeqList = "alsoplay,alsoplay,alsoplay,alsoplay,alsoplay";
    /// <summary>
    /// Same five entries as AlsoPlaySeqList, indexes 0 to 4; the string and array are separate
    /// fields.
    /// </summary>
    public static string[] AlsoPlaySeq = new string[]{ "alsoplay", "alsoplay", "alsoplay", "alsoplay", "alsoplay" };

    public static string SinglePlayerLevelOrderDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/android/single_player_level_order.json";

    public static int pnsID = 66;

	public static string DownloadableContentURL = "http://cdn.adoption.gamestudio.example/content/fd/Android/";
	public static string DownloadedFolderName = "allAssets_v1";

	public static string ShowCaseBrandURL = "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dupdate_popup";

    public static bool showNoContestAlertForUpdate = false;

    public static string PreviousScene;

    public static GameObject CurrentPopup;
    /// <summary>
    /// Both dates are DateTime.MinValue until assigned; subtracting levelStartTime from
    /// levelOverTime gives the elapsed TimeSpan only once both are set.
    /// </summary>
    public static DateTime levelStartTime;
    public static DateTime levelOverTime;


	public static string mopubBannerPhoneID = "YOUR_MOPUB_BANNER_PHONE_AD_UNIT_ID";
	public static string mopubInterstitialPhoneID = "YOUR_MOPUB_INTERSTITIAL_PHONE_AD_UNIT_ID";
	public static string IRONSOURCE_APPLICATION_KEY = "YOUR_IRONSOURCE_APP_KEY";
	public static string interstitialLink = "http://s01.gameservice.example/games/init?game_id=fd_android_2_5";


	public static string mopubBannerTabID = "YOUR_MOPUB_BANNER_TABLET_AD_UNIT_ID";
	public static string mopubInterstitialTabID = "YOUR_MOPUB_INTERSTITIAL_TABLET_AD_UNIT_ID";
	public static string feedbackGameId = "fashion_diva_android";
	public static string _gameId = "fd";

	public static string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_AD_PHONE_AD_UNIT_ID";
	public static string mopubExitAdTabID = "YOUR_MOPUB_EXIT_AD_TABLET_AD_UNIT_ID";

	public static string advertising_ID = string.Empty;

	/// <summary>
	/// Float constant, not persisted; INSTALLED_VERSION is the stored float kept apart from it.
	/// </summary>
	public static float latest_version = 2.8f;


	public static bool clickedOnStyleEvent;
	public static bool clickedOnVoteOtherEvent;
	public static bool clickedOnStyleDiary;
	public static bool clickedOnWinners;

    public static string HARDCODED_ALSOPLAY_URL ="https://play.google.com/store/apps/details?id=air.com.ralnovan.internationalfashionstylist&referrer=utm_source%3Dalso_play%26utm_campaign%3DINT_FS_in_FD";
    public static string UpdateUrl= "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dupdate_popup";
    public static string LockedItemCoinDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/LockedItemCoin_v9.json";
    public static string CoinMultiplierDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/CoinMultiplier.json";
    public static string MultiplayerCoinMultiplierDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/MultiplayerCoinMultiplier.json";
    public static string MultiplayerScoreMappingDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/MultiplayerOfflineScoreMapping_v16.json";
    public static string MultiplayerScoreMultiplierDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/multiplayer_score_multiplier_v1.json";
    public static string ScoreMultiplierDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/ScoreMultiplier_v1.json";
    public static string OutfitCategoryDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/OutFitCategory_v10.json";
    public static string MultiplayerOutfitCategoryDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/fd/2_8/MultiplayerOutFitCategory_v5.json";
    public static string SpecialEventDataURL = "http://cdn.adoption.gamestudio.example/dynamic_values/int_fs/android/SpecialEventScoring.json";

    /// <summary>
    /// Nine comma-separated entries, indexes 0 to 8, with "store_buyall" first as
    /// store_buyallPosition gives.
    /// </summary>
    public static string StoreOrderData = "store_buyall,store_valuepack,store_supersale,store_hotdeal,store_steal,store_bargain,store_budget,connect_FB,store_moreoffers";

    #region SKUs

    public static string MoreGamesURL = "https://play.google.com/store/apps/developer?id=Ralnovan.com";
    public static string AppRateURL = "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&hl=en";
    public static string ExitAdURL = "https://play.google.com/store/apps/details?id=air.com.ralnovan.starfashiondesigner&referrer=utm_source%3Dexit%26utm_campaign%3Difs_exit";
    public static string IFS_VOTE_FIRST_TIME = "YOUR_ACHIEVEMENT_ID_VOTE_FIRST_TIME";
    public static string IFS_SUBMIT_ENTRY = "YOUR_ACHIEVEMENT_ID_SUBMIT_ENTRY";
    public static string IFS_SEE_WINNER = "YOUR_ACHIEVEMENT_ID_SEE_WINNER";
    public static string IFS_VOTE_10_DESIGNS = "YOUR_ACHIEVEMENT_ID_VOTE_10_DESIGNS";
    public static string IFS_SUBMIT_10_DESIGNS = "YOUR_ACHIEVEMENT_ID_SUBMIT_10_DESIGNS";
    public static string IFS_SUBMIT_100_DESIGNS = "YOUR_ACHIEVEMENT_ID_SUBMIT_100_DESIGNS";
    public static string IFS_VOTE_100_DESIGNS = "YOUR_ACHIEVEMENT_ID_VOTE_100_DESIGNS";
    public static string IFS_LEADERBOARD_TOPPER = "YOUR_ACHIEVEMENT_ID_LEADERBOARD_TOPPER";
    public static string IFS_SCORE_ABOVE_8 = "YOUR_ACHIEVEMENT_ID_SCORE_ABOVE_8";
    public static string IFS_UNLOCK_ALL_GARMENT = "YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_GARMENT";

    /// <summary>
    /// Sixteen product ids, matching the count of DynamicPrices; the "unlockall" id appears twice,
    /// at indexes 0 and 7.
    /// </summary>
    public static string[] purchaseIDs = new string[]
    {"com.ralnovan.fashiondiva.unlockall",
		    "com.ralnovan.fashiondiva.coinpack1",
            "com.ralnovan.fashiondiva.coinpack2",
            "com.ralnovan.fashiondiva.coinpack3",
            "com.ralnovan.fashiondiva.coinpack4",
            "com.ralnovan.fashiondiva.coinpack5",
            "com.ralnovan.fd.removeads",
            "com.ralnovan.fashiondiva.unlockall",
            "com.ralnovan.fashiondiva.coinpack6",
            "com.ralnovan.fashiondiva.coinpack7",
            "com.ralnovan.fashiondiva.offers1",
            "com.ralnovan.fashiondiva.offers2",
            "com.ralnovan.fashiondiva.offers3",
            "com.ralnovan.fashiondiva.offers4",
            "com.ralnovan.fashiondiva.offers5",
            "com.ralnovan.fashiondiva.offers6"
        };

    #endregion

    public static int totalEvents = 0;
    public static bool isStoreLoaded = false;

    public static bool DailyRewardOpen = false;
    public static bool ShowingDailyRewardsFromFreeGift = false;
    public static bool isRewardedScreenOpen = false;
    public static bool isStoreOpen = false;

	/// <summary>
	/// Session-only value starting at 3, independent of the persisted defaultLevelsUnlocked.
	/// </summary>
	public static int Default_MP_LevelsUnlocked = 3;
	public static int purchasedTime = 0;
    /// <summary>
    /// Fixed amount kept as a plain static, so it is not persisted and resets on restart.
    /// </summary>
    public static int CoinsAwardedOnFBLogin = 1000;

    public static void ShowLog(string logstr)
    {
    }
}
