using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Xml;
using System;
using MyGame;
using UnityEngine.SceneManagement;
using NiobiumStudios;
using Prime31;
using P31RestKit;

#if UNITY_XIAOMI
using Xiaomi.Unity.IAP;
#else
using UnityEngine.Purchasing;
using Stores;
#endif

public class ScoreHandlerScript : MonoBehaviour
{
	private string[] titleTexts = {"Awesome!",
		"Wow!",
		"Superb!",
		"Congrats!"};

	private string[] textOption1 = { "Wow, the client loved it!",
		"We received a fab response!",
		"Superb, she loved the look!"};

	private string[] textOption2 = { "That was good! Keep going!",
		"Nice styling!",
		"Good work! Let's keep it up!"};

	private string[] textOption3 = { "The client is not too pleased!",
		"Let’s try styling better!",
		"It was okay, let’s try again!"};

	public GameObject scoreSceneCanvas;

	public Sprite[] StarState_0,StarState_1;
	public Text doubleCoinSingle, doubleCoinMultiplayer, mainScore, currentScore, multiplayerCurrentScore, scoreLine,styleTip, coinsEarned,multiplayerCoinsEarned, totalCoin, multiplayerBonusCoin;
	public GameObject evretoSaleIndicator;
	public GameObject loadingPopup, timerLoseTextPatch, coinEarnedPatch, winningBonusPatch;
	public GameObject profileTutorial,unlockPanel,mainPanel,bestScorePanel,appRater;
	public GameObject leftArrow,rightArrow,alsoPlay,onlinePanel,offlinePanel;
	public GameObject multiplayerDoubleCoin, doubleCoin, dailyRewardBtn, dailyRewardBlip, dailyRewardBlip2,GOByoyo;
	public GameObject backButton,coinAnim,model,eventPatch,offline_coinDoubled,online_coinDouble;
	public Text unlockTitleText, unlockContentText, eventName, winloseText, youHavedEarnedOffline;
	public UnityEngine.UI.Image googlePlayerImage, googlePlayerTutorial,lineOffline, coinImage;
	public GameObject reward_Available, reward_Available_online, reward_Unavailable, reward_Unavailable_offline;

	public string yoyoClickURL = "https://play.google.com/store/apps/details?id=air.com.ralnovan.starfashiondesigner&referrer=utm_source%3Dyoyo%26utm_campaign%3DSFD_in_INT FS";

	public static bool isSetting = false;
	public UnityEngine.UI.Image unlockImage;
	public UnityEngine.UI.RawImage yoyoRawImage;

	public List<RawImage> bestScorePatchArr;
	public bool showingApprater;

	public SpriteRenderer propSprite;
    public SpriteRenderer model_face;
    public SpriteRenderer model_body;
	public SpriteRenderer inGameBG;
	public SpriteRenderer dressSprite,topSprite,pantSprite,pantSkirtSprite,shoesSprite,longshoesSprite,bagSprite,hairSprite,accessorySprite,accessoryBodySprite,accessoryFaceSprite,beachSprite,jewellerySprite;
	public SpriteRenderer inner_top,inner_bottom,default_shoe,default_hair,eyesSprite,lipsSprite,default_eyes,default_lips;
	public List<Sprite> unlockedSprites;

	//added for random view top only
	private List<Table>[] bestOutFits = new List<Table>[5];

	public int currentBest;

	public Sprite []OfflinelevelHeaderImageArr = new Sprite[150];
	public int multiplayerCoinsRewarded, coinsRewarded, coinMultiplier,winningBonusCoin;
	public int doubleCoinReward;

	public static ScoreHandlerScript instance;

	public string layerCategory;
	public TextAsset xmlFile;
	double timeDiff;
	DateTime now;
	int retries;

	public GameObject offerSinglePlayer;
	public GameObject offerMultiplayer;
	public GameObject scorePatch;

    #region Resolution Independent Reward Button Routines
    private WorldClock worldClock;
    #endregion

    public Sprite mySprite;

	public GameObject buyButtonExpanded,buyButtonLock;
	bool isButtonExpanded = true;

	void Awake()
	{
		InvokeRepeating("CheckForEvretoOffers", 0f, 0.5f);

		instance = this;

		RALVENIXGameConstants.AppRatorShown = false;
		RALVENIXGameConstants.PNSPopupShown = false;

		PromotionsManager.isEndScreen = true;

		if (!EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK"))	{
			offerSinglePlayer.SetActive (false);
			offerMultiplayer.SetActive (false);
		} else {
			if (PromotionsManager.runningOffer > 0) {
			} else {
				offerSinglePlayer.SetActive (false);
				offerMultiplayer.SetActive (false);
			}
		}
	}


	void Start()
	{
		PRISATORGameJUCall.GetInstance ().FindObjHide (null,"MyCanvas/ResultPanel/Online/Panel/Prmotions");
		PRISATORGameJUCall.GetInstance ().FindObjHide (null,"MyCanvas/ResultPanel/Offline/Prmotions");
		EvreToWrapper.instance.UpdateEvreToUserProfile ();

		Debug.LogError("EVENT IDS " + GameDatas.instance.SinglePlayerEventID + ", " + GameDatas.instance.MultiPlayerEventID);
		FBWrapper.instance.AchievedLevel ((GameDatas.instance.onlineContest) ? "Multiplayer" : "Fashion Diary", GameDatas.instance.contestId + 1);
		showPlayerImage ();

		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty) {
			GameDatas.instance.EventCount = "0";
		}
		dailyRewardBtn.SetActive(false);
		StartCoroutine (CalculateCurrentDate ());
		GAHelper.LogEvent ("End Screen", "Tap");
		GAHelper.LogRichEvent ("End Screen");
		EtceteraAndroid.hideProgressDialog();
		if (GameDatas.instance.onlineContest)
		{
			onlinePanel.SetActive(true);
			offlinePanel.SetActive(false);

			if(RALVENIXGameConstants.showTimeUpLoseScreen)
			{
				coinEarnedPatch.SetActive(false);
				winloseText.text = "You Lose!";
				coinsRewarded = 0;
				winloseText.text = string.Empty;
				winningBonusCoin = 0;
				multiplayerDoubleCoin.SetActive (false);
				winningBonusPatch.SetActive (false);
				timerLoseTextPatch.SetActive(true);
				scorePatch.SetActive (false);
				online_coinDouble.SetActive (false);

				//adding score
				multiplayerCurrentScore.text = System.Math.Round(GameDatas.instance.myCurrentScore/10, 1).ToString();
				multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString ();

				//adding GAs
				GAHelper.LogFireBaseEvent ("submit_level", "result", "lose", false);
				GAHelper.LogFireBaseEvent ("submit_level", "reason", "time_up", false);
			}

			else{
				scorePatch.SetActive (true);
				timerLoseTextPatch.SetActive(false);
				RALVENIXGameConstants.multiplayerTotalScore += Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10);
				multiplayerCurrentScore.text = System.Math.Round(GameDatas.instance.myCurrentScore/10, 1).ToString();

				int eventCount = int.Parse(GameDatas.instance.EventCount);
				eventCount++;
				coinMultiplier = GameDatas.instance.multiplayerCoinMultiplier[eventCount.ToString()]["coin_multiplier_per_level"].AsInt;

				if (coinMultiplier <= 0) {
					coinMultiplier = 50;
				}
				multiplayerCoinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10) * coinMultiplier;
				multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString();
				if (GameDatas.instance.myCurrentScore > GameDatas.instance.botScore) {

					multiplayerBonusCoin.gameObject.SetActive (false);
					winningBonusPatch.SetActive (false);
					winningBonusCoin = multiplayerCoinsRewarded * RALVENIXGameConstants.BonusMultiplier;
					multiplayerCoinsEarned.text = (winningBonusCoin + multiplayerCoinsRewarded).ToString ();
					winloseText.gameObject.AddComponent<MyGame.TextLocalize>().key = "you_won_" + UnityEngine.Random.Range(1,3);

					//GA
					GAHelper.LogFireBaseEvent ("submit_level", "result", "win", false);
				} else {
					winloseText.gameObject.AddComponent<MyGame.TextLocalize>().key = "you_lose_" + UnityEngine.Random.Range(1,3);
					winningBonusCoin = 0;
					//GA
					GAHelper.LogFireBaseEvent ("submit_level", "result", "lose", false);
					winningBonusPatch.SetActive (false);
					RALVENIXGameConstants.Multiplayer_Win_Counter++;

					if (RALVENIXGameConstants.Multiplayer_Win_Counter >= 10)
					{
						GooglePlus.Achievement (RALVENIXGameConstants.IFS_VOTE_10_DESIGNS);
						RALVENIXGameConstants.voteTenDesign = true;
					}						
				}
			}

			RALVENIXGameConstants.lastPlayedLevel = "SE - Level" + (int.Parse (GameDatas.instance.EventCount) + 1);
			GAHelper.LogEvent ("End Screen - SE", "Tap");

			coinsRewarded = multiplayerCoinsRewarded + winningBonusCoin;

			doubleCoinReward = Mathf.CeilToInt(coinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random ().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);

			multiplayerBonusCoin.text = winningBonusCoin.ToString() + " Winning Bonus!";

			styleTip.text = string.Empty;

			RALVENIXGameConstants.coinBalance += coinsRewarded;
			RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
			RALVENIXGameConstants.EarnedCoin += coinsRewarded;

			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();

			//ADD GA
			GAHelper.LogFireBaseEvent ("submit_level", "chapter_name", "style_events", false);
			GAHelper.LogFireBaseEvent ("submit_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
			GAHelper.LogFireBaseEvent ("submit_level", "assest_id", RALVENIXGameConstants.outfitID, false);
			GAHelper.LogFireBaseEvent ("submit_level", "time_spent", GameDatas.instance.timeSpent, false);
			GAHelper.LogFireBaseEvent ("submit_level", "coin_earned", coinsRewarded, false);
			GAHelper.LogFireBaseEvent ("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("submit_level", "score", Mathf.CeilToInt (GameDatas.instance.myCurrentScore / 10), false);
			GAHelper.LogFireBaseEvent ("submit_level", "bot_score", Mathf.CeilToInt (GameDatas.instance.botScore / 10), false);
			GAHelper.LogFireBaseEvent ("submit_level", "event_name", InGameScript.instance.EventName.ToString (), false);
			GAHelper.LogFireBaseEvent ("total_coins_earned", "levels", coinsRewarded, true);

			if (RALVENIXGameConstants.ftue_end_level != 1) {                
				GAHelper.LogFireBaseEvent ("ftue_end_level", "level", (GameDatas.instance.contestId + 1).ToString(), false);
				RALVENIXGameConstants.ftue_end_level = 1;
			}

			GAHelper.UserProperty ("total_coins_earned", coinsRewarded);
			GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
		}
		else
		{
			RALVENIXGameConstants.lastPlayedLevel = "SD - Level" + (GameDatas.instance.contestId + 1);
			GAHelper.LogEvent ("End Screen - SD", "Tap");
			onlinePanel.SetActive(false);
			offlinePanel.SetActive(true);
			StartCoroutine (showScore ((Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10))));

			RALVENIXGameConstants.totalScore += (Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10));

			if (Mathf.CeilToInt (GameDatas.instance.myCurrentScore / 10) >= 8) {

				if (RALVENIXGameConstants.scoredAboveEight == false) {
					GooglePlus.Achievement (RALVENIXGameConstants.IFS_SCORE_ABOVE_8);
					RALVENIXGameConstants.scoredAboveEight = true;
				}

				scoreLine.GetComponent<MyGame.TextLocalize> ().key = "scoregreaterthan7_" + new System.Random ().Next (1, 3);
			} else if (Mathf.CeilToInt (GameDatas.instance.myCurrentScore / 10) >= 5 && Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10) < 8) {
				scoreLine.GetComponent<MyGame.TextLocalize> ().key = "scoregreaterthan4_" + new System.Random ().Next (1, 1);
			} else {
				scoreLine.GetComponent<MyGame.TextLocalize> ().key = "scorelessthan4_" + new System.Random ().Next (1, 3);
			}

			coinMultiplier = GameDatas.instance.coinMultiplier[(GameDatas.instance.contestId + 1).ToString()]["coin_multiplier_per_level"].AsInt;

			if(coinMultiplier <= 0)
			{
				coinMultiplier = 50;
			}

			coinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10) * coinMultiplier;

			coinsEarned.text = (coinsRewarded).ToString();
			styleTip.text = string.Empty;

			RALVENIXGameConstants.coinBalance += coinsRewarded;
			RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
			RALVENIXGameConstants.EarnedCoin += coinsRewarded;

			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();

			GAHelper.LogEvent ("SD Submit - Level " + (GameDatas.instance.contestId + 1).ToString(), "Tap");

			GAHelper.LogFireBaseEvent ("submit_level", "coin_earned", coinsRewarded, false);
			GAHelper.LogFireBaseEvent ("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("submit_level", "score", Mathf.CeilToInt (GameDatas.instance.myCurrentScore / 10), false);
			GAHelper.LogFireBaseEvent ("submit_level", "event_name", InGameScript.instance.EventName.ToString (), false);
			GAHelper.LogFireBaseEvent ("submit_level", "time_spent", GameDatas.instance.timeSpent, false);
			GAHelper.LogFireBaseEvent ("total_coins_earned", "levels", coinsRewarded, true);

			GAHelper.UserProperty ("total_coins_earned", coinsRewarded);
			GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);

			bestOutFits = new List<Table>[5];
			loadHigherModels ();

			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent ("screen", "end_screen", "style_events", false);
			}
			else
			{
				GAHelper.LogFireBaseEvent ("screen", "end_screen", "style_diary", true);
			}

			doubleCoinReward = Mathf.CeilToInt(coinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random ().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);

			coinAnim.SetActive(true);
			coinAnim.GetComponent<ParticleSystem>().Play();
			eventName.text = InGameScript.instance.EventName;
		}

		EvreToWrapper.instance.ConversionOnLevelEnd (GameDatas.instance.contestId + 1, coinsRewarded, !GameDatas.instance.onlineContest);

		// Resolution Independent Reward Button Routines
		handleRewardButton ();

		doubleCoinSingle.text = doubleCoinReward.ToString();
		doubleCoinMultiplayer.text = doubleCoinReward.ToString();

		mainScore.text = RALVENIXGameConstants.coinBalance.ToString();

		if (!EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK"))
			RALVENIXGameConstants.offlineLevelPlayedCount++;

		if (GameDatas.instance.onlineContest) 
		{
			RALVENIXGameConstants.FBOnlinePlayedLevelCount++;
			GAHelper.UserProperty ("events_played", RALVENIXGameConstants.FBOnlinePlayedLevelCount);
			GOByoyo.SetActive (false);
		}
		else
		{
			RALVENIXGameConstants.FBOfflinePlayedLevelCount++;
			GAHelper.UserProperty ("style_diary_played", RALVENIXGameConstants.FBOfflinePlayedLevelCount);
			GOByoyo.SetActive (false);
		}

		showAppRator();

		//level bonus
		if (!GameDatas.instance.onlineContest) 
		{
			if (RALVENIXGameConstants.LevelBonus != 0 && RALVENIXGameConstants.LevelsPlayed < 100 && RALVENIXGameConstants.LevelsPlayed % 5 == 0 && !PlayerPrefsX.GetBool ("Bonus_" + GameDatas.instance.contestId + 1)) 
			{
				PlayerPrefsX.SetBool("Bonus_" + GameDatas.instance.contestId + 1,true);
				coinAnim.SetActive(false);
				GameMethods.loadAdditive ("PopUp", "levelBonus");
			}
		}

		// S.E. unlock
		if (!RALVENIXGameConstants.multiPlayerUnlocked && RALVENIXGameConstants.multiplayerUnlockViaLevel != 0
			&& RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.multiplayerUnlockViaLevel) {

			GAHelper.LogEvent ("Unlock - SE", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
			GAHelper.LogEvent ("Unlock - SE", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Unlock - SE", "Unlock Through", "Levels", 1);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "style_events", false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "levels", true);

			RALVENIXGameConstants.multiPlayerUnlocked = true;

			if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1) {
				RALVENIXGameConstants.winnerUnlocked = true;
			}

			GameMethods.loadAdditive ("PopUp", "unlockStyleEvent");
		}

		// S.D. unlock
		if (!RALVENIXGameConstants.SinglePlayerUnlocked && RALVENIXGameConstants.SinglePlayeUnlockViaLevel != 0
			&& RALVENIXGameConstants.EventsParticipated >= RALVENIXGameConstants.SinglePlayeUnlockViaLevel) {

			GAHelper.LogEvent ("Unlock - SD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
			GAHelper.LogEvent ("Unlock - SD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Unlock - SD", "Unlock Through", "Levels", 1);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "levels", true);

			RALVENIXGameConstants.SinglePlayerUnlocked = true;
			GameMethods.loadAdditive ("PopUp", "unlockStyleDiary");
		}

		if(!RALVENIXGameConstants.ProfileTutorialShown)
		{
			RALVENIXGameConstants.ProfileTutorialShown = true;
		}

		//PNS
		if (RALVENIXGameConstants.LevelsPlayed >= 4 &&  PNSManager.PNSActivated == 0)
		{
            try
            {
                RALVENIXGameConstants.PNSPopupShown = true;
                PNSManager.instance.EnablePNSScript();
            }
            catch
            {
            }            
        }

		// for interstitial
		RALVENIXAdHelper.CheckForInterstitial (""); 
		RALVENIXGameConstants.showTimeUpLoseScreen = false;

		if(!DeviceSize.isPhone())
		{
			inGameBG.transform.localScale = new UnityEngine.Vector3(1.1f,1.1f,1.1f);
		}

		PlayerPrefs.Save();
	}

	public void removeProfileTutorial()
	{
		profileTutorial.SetActive(false);
	}

    public void loadModel()
    {
        model_body.sprite = ResourceLoader.Load("All_Character/Model_" + InGameScript.instance.myEvent.Model_No);
        if (InGameScript.instance.myEvent.Model_No >3)
            default_lips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
    }

	public void OnClickSettingButton()
	{
		isSetting = true;
		RALVENIXGameConstants.SettingSource = "end_screen";
		GAHelper.LogFireBaseEvent ("open_setting", "source", RALVENIXGameConstants.SettingSource,true);
		GAHelper.LogFireBaseEvent ("open_setting", "tap","tap",false);
		GameMethods.loadAdditive ("Settings", "");
	}

	void CheckForEvretoOffers()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
		}
		else
		{
			evretoSaleIndicator.SetActive(false);
		}
	}

	public void manageBestOutfitButton()
	{
		model.SetActive(true);
		inGameBG.gameObject.SetActive(true);
		bestScorePanel.SetActive(true);
		putbg();
		mainPanel.SetActive(false);
		for (int idxLoop = 0; idxLoop < 5; idxLoop++) {
			currentBest = idxLoop;
			removeAssets ();
			loadimages ();

			leftArrow.SetActive (false);
			rightArrow.SetActive (false);
			backButton.SetActive (false);
			RenderTexture rt = new RenderTexture (500, 800, 24);
			Camera.main.targetTexture = rt;
			Texture2D screenShot = new Texture2D (500, 800, TextureFormat.RGB24, false);
			Camera.main.Render ();
			RenderTexture.active = rt;
			screenShot.ReadPixels (new Rect (0, 0, 500, 800), 0, 0);
			Camera.main.targetTexture = null;
			RenderTexture.active = null;
			Destroy (rt);
			byte[] bytes = screenShot.EncodeToPNG ();
			string filename = ScreenShotName (500, 800, idxLoop);
			System.IO.File.WriteAllBytes (filename, bytes);
			byte[] bestScoreBytes = System.IO.File.ReadAllBytes (Application.persistentDataPath + "/BESTSCORE/BestScore_" + GameDatas.instance.contestId + "_" + idxLoop + ".png");
			Texture2D bestScoreTexture = new Texture2D (2, 2, TextureFormat.RGBA32, false);
			bestScoreTexture.LoadImage (bestScoreBytes);
			bestScorePatchArr [idxLoop].texture = bestScoreTexture;
		}
		if (currentBest == 0) {
			leftArrow.SetActive (false);
			rightArrow.SetActive (true);
		} else if (currentBest == 4) {
			leftArrow.SetActive (true);
			rightArrow.SetActive (false);
		} else {
			leftArrow.SetActive (true);
			rightArrow.SetActive (true);
		}

		backButton.SetActive (true);
		bestScorePanel.SetActive(false);
		mainPanel.SetActive(true);
		currentBest = 0;
		model.SetActive(false);
		inGameBG.gameObject.SetActive(false);
		coinAnim.SetActive(true);
		coinAnim.GetComponent<ParticleSystem>().Play();
		eventName.text = InGameScript.instance.EventName;
	}

	IEnumerator CalculateCurrentDate()
	{
		WWW www = new WWW("http://time.example/feeds/utcnow");
		while(!www.isDone)
		{
			yield return null;
		}
		int maxRetries = 3;
		if (String.IsNullOrEmpty (www.error)) {
			worldClock = JsonUtility.FromJson<WorldClock> (www.text);
			string json = worldClock.currentDateTime;

			var date = DateTime.Parse (json);
			now = date;
			now = now.AddSeconds (DateTime.Now.Second);

			timeDiff = (now - RALVENIXGameConstants.RewardStoredDate).TotalDays;

			if (timeDiff >= 1) {
				if (PlayerPrefs.GetInt ("currentDay") < 30) {
					dailyRewardBlip.SetActive (true);
					dailyRewardBlip2.SetActive (true);
				} else {
					dailyRewardBlip.SetActive (false);
					dailyRewardBlip2.SetActive (false);
				}
			}

			else{
				dailyRewardBlip.SetActive (false);
				dailyRewardBlip2.SetActive (false);
			}
		} else 
		{
			if(retries < maxRetries)
			{
				retries++;
				yield return StartCoroutine (CalculateCurrentDate ());
			}
			else
			{
				now = System.DateTime.Now;
			}
		}
	}



	public void openDailyRewards()
	{
		RALVENIXGameConstants.RewardStoredDate = now;
		dailyRewardBlip.SetActive (false);
		dailyRewardBlip2.SetActive (false);
		GAHelper.LogEvent ("Select Daily Reward","Tap");
		GAHelper.LogEvent ("Select Daily Reward","Source","Reward Button",1);
		GAHelper.LogFireBaseEvent ("select_daily_rewards","source","end_screen",false);

		RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
		if(FindObjectOfType<DailyRewardsInterface>()==null)
		{
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
			SceneManager.LoadScene("DailyReward",LoadSceneMode.Additive);
		}
		else
		{
			FindObjectOfType<DailyRewardsInterface>().canvas.gameObject.SetActive(true);
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
		}
	}

	public void doubleCoins()
	{
		RALVENIXGameConstants.DoubleCoinCounter++;
		GAHelper.UserProperty ("double_coin", RALVENIXGameConstants.DoubleCoinCounter);
		RALVENIXAdHelper.ShowRewardedVideo (RALVENIXGameConstants.DoubleBonus_ID);
	}

	public void RewardDoubleCoins()
	{

		PRISATORGameJUCall.GetInstance ().logi ("ScoreHandlerScript RewardDoubleCoins ");
		try {
			RALVENIXGameConstants.coinBalance += doubleCoinReward;
			RALVENIXGameConstants.coinsEarnedOverall += doubleCoinReward;
			RALVENIXGameConstants.EarnedCoin += doubleCoinReward;

			GAHelper.LogFireBaseEvent ("double_coins", "event_name", InGameScript.instance.EventName.ToString (), false);
			GAHelper.LogFireBaseEvent ("double_coins", "level", GameDatas.instance.contestId + 1, false);
			GAHelper.LogFireBaseEvent ("double_coins", "get_coins", doubleCoinReward, true);

			GAHelper.LogFireBaseEvent ("total_coins_earned", "video", doubleCoinReward, true);
			EvreToWrapper.instance.ConversionOnWatchVideoToCoins (doubleCoinReward, !GameDatas.instance.onlineContest, "level_end");
			GAHelper.UserProperty ("total_coins_earned", doubleCoinReward);
			GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);

			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();

			coinsEarned.text = (2 * coinsRewarded).ToString ();

			doubleCoin.SetActive (false);
			coinEarnedPatch.SetActive (false);
			multiplayerDoubleCoin.SetActive (false);
			offline_coinDoubled.SetActive (true);
			online_coinDouble.SetActive (true);
			youHavedEarnedOffline.gameObject.SetActive (false);
			lineOffline.gameObject.SetActive (false);
			coinsEarned.gameObject.SetActive (false);
			coinImage.gameObject.SetActive (false);
		} catch {
		}
	}

	public void hideUnlockPanel(){
		unlockPanel.SetActive(false);
	}

	public void hideBestScorePanel(){
		bestScorePanel.SetActive(false);
		inGameBG.gameObject.SetActive(false);
		mainPanel.SetActive(true);
		model.SetActive(false);
	}

	public void onRateClick()
	{
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
			RALVENIXGameConstants.FeedbackSource = "rateus_popup";
			GAHelper.LogFireBaseEvent ("rateus", "action", "ratenow",true);
			GAHelper.LogFireBaseEvent ("feedback", "source", RALVENIXGameConstants.FeedbackSource, false);

			RALVENIXGameConstants.RateUsDone = true;
			Application.OpenURL (RALVENIXGameConstants.AppRateURL);
			appRater.SetActive (false);
			mainPanel.SetActive (true);
		}
	}

	public void onFeedBackSubmitClick()
	{
			appRater.SetActive (false);
			mainPanel.SetActive (true);
	}

	public void hideAppRater()
	{
		GAHelper.LogFireBaseEvent ("rateus", "popup", "close",true);
		mainPanel.SetActive(true);
		appRater.SetActive(false);
	}

	private void loadHigherModels( )
	{
		print ("GameDatas.instance.xmls********************" + GameDatas.instance.xmls[1]);
		XmlNodeList XNList;
		XNList = GameDatas.instance.xmls;
		for (int i = 0; i < XNList.Count; i++) {
			string EventID = XNList [i].ChildNodes.Item (0).InnerText.Trim ();

			if (GameDatas.instance.SinglePlayerEventID == int.Parse (EventID)) {

				XmlNodeList look=XNList [i].ChildNodes.Item (10).ChildNodes;
				int count = 0;
				for (int n = 0; n < 5; n++) {
					bestOutFits [n] = new List<Table> ();

					string[] splits = look.Item (count).InnerText.Split ('|');
					foreach (string data in splits) {
						Table t = new Table (data);
						t.setPaths ();
						bestOutFits [n].Add (t);
					}
					count++;
				}
				break;
			}
		}
	}



	void putbg(){

		if (GameDatas.instance.onlineContest == false) {
			string bg = "BGS/backgrounds_" +(GameDatas.instance.SinglePlayerEventID+1)+ ".jpg";
			inGameBG.sprite=ResourceLoader.LoadJPG(bg);

		} else {
			inGameBG.sprite = LoadPNG (GameDatas.instance.onlineInGameBG);
		}
	}
	public Sprite LoadPNG(string filePath)
	{
		Texture2D tex = null;
		if(File.Exists(filePath))
		{
			byte[] fileData;	
			fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
		}
		if(tex != null)
			return Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));

		else 
			return null;
	}


	private void loadImageFromTable(Table t)
	{

		switch(t.getCategory())
		{
		case MyGame.Category.Dress:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.dressCount)
					{
						dressSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						dressSprite.sprite = ResourceLoader.loadPersistantFile(path,dressSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						if( layerCategory == "stockings"){
							dressSprite.sortingOrder = 1;
						}else{
							dressSprite.sortingOrder = 7;
						}

						dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						dressSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (dressSprite.sprite !=null) {
						inner_top.enabled = false;
						inner_bottom.enabled =false;
					}
				}
			}catch{}
			break;

		case MyGame.Category.Top:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.topCount)
					{
						topSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						topSprite.sprite = ResourceLoader.loadPersistantFile(path,topSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						topSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (topSprite.sprite !=null) {
						inner_top.enabled = false;
					}
				}
			}catch{}
			break;

		case MyGame.Category.Pant:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					pantSprite.sortingOrder = 4;

					if(layerCategory == "bottom")
					{
						pantSprite.enabled = true;
						pantSkirtSprite.enabled = false;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.pantCount)
						{
							pantSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							pantSprite.sprite = ResourceLoader.loadPersistantFile(path,pantSprite);
						}
					}
					else if(layerCategory == "stockings")
					{
						pantSprite.sortingOrder = 1;
						pantSprite.enabled = true;
						pantSkirtSprite.enabled = false;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.pantCount)
						{
							pantSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							pantSprite.sprite = ResourceLoader.loadPersistantFile(path,pantSprite);
						}
					}
					else
					{
						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.pantCount)
						{
							pantSkirtSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(path,pantSkirtSprite);
						}

						pantSprite.enabled = false;
						pantSkirtSprite.enabled = true;
					}
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						pantSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						pantSkirtSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (pantSprite.sprite !=null && pantSprite.enabled) {
						inner_bottom.enabled =false;
					}

					if (pantSkirtSprite.sprite !=null && pantSkirtSprite.enabled) {
						inner_bottom.enabled =false;
					}
				}
			}catch{}
			break;

		case MyGame.Category.Shoes:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));

					if(layerCategory == "longshoes")
					{
						longshoesSprite.enabled = true;
						shoesSprite.enabled = false;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.shoesCount)
						{
							longshoesSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							longshoesSprite.sprite = ResourceLoader.loadPersistantFile(path,longshoesSprite);
						}
					}
					else
					{
						longshoesSprite.enabled = false;
						shoesSprite.enabled = true;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.shoesCount)
						{
							shoesSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							shoesSprite.sprite = ResourceLoader.loadPersistantFile(path,shoesSprite);
						}
					}
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						shoesSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						longshoesSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}

					if (shoesSprite.sprite !=null && shoesSprite.enabled) {
						default_shoe.enabled = false;
					}

					if (longshoesSprite.sprite !=null && longshoesSprite.enabled) {
						default_shoe.enabled = false;
					}
				}
			}catch{}
			break;

		case MyGame.Category.Bag:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.bagCount)
					{
						bagSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						bagSprite.sprite = ResourceLoader.loadPersistantFile(path,bagSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						bagSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
				}
			}catch{}
			break;

		case MyGame.Category.Hair:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.hairCount)
					{
						hairSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						hairSprite.sprite = ResourceLoader.loadPersistantFile(path,hairSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						hairSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}

					default_hair.enabled = false;

				}
			}catch{}
			break;

		case MyGame.Category.Accessory:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));

					if(layerCategory == "headaccessory")
					{
						accessoryFaceSprite.enabled = true;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryFaceSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path,accessoryFaceSprite);
						}	
					}
					else if(layerCategory == "bodyaccessory")
					{
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = true;		

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryBodySprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path,accessoryBodySprite);
						}
					}
					else
					{
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = true;
						accessoryBodySprite.enabled = false;

						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessorySprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessorySprite.sprite = ResourceLoader.loadPersistantFile(path,accessorySprite);
						}
					}
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						accessoryFaceSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						accessorySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						accessoryBodySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
				}
			}catch{}
			break;

		case MyGame.Category.Beach:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);

					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.beachCount)
					{
						beachSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						beachSprite.sprite = ResourceLoader.loadPersistantFile(path,beachSprite);
					}

					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						beachSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (beachSprite.sprite !=null) {
						inner_top.enabled = false;
						inner_bottom.enabled =false;
					}
				}
			}catch{}
			break;
		case MyGame.Category.Jewellery:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.jewelleryCount)
					{
						jewellerySprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						jewellerySprite.sprite = ResourceLoader.loadPersistantFile(path,jewellerySprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						jewellerySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

					}
				}
			}catch{}
			break;

		case MyGame.Category.Prop:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(!int.Parse(imageData[1]).Equals(0))
					{
						if(int.Parse(imageData[1]) <= RALVENIXGameConstants.propCount)
						{
							propSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							propSprite.sprite = ResourceLoader.loadPersistantFile(path,propSprite);
						}
						if(GameDatas.instance.dressCords[imageName]!=null)
						{
							propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
							propSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
						}
					}
				}
			}catch{}
			break;

		case MyGame.Category.Eyes:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.eyesCount)
					{
						eyesSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						eyesSprite.sprite = ResourceLoader.loadPersistantFile(path,eyesSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						eyesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						eyesSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					default_eyes.enabled = false;
				}
			}catch{}
			break;

		case MyGame.Category.Lips:
			try{
				string path =t.getImagePath();
				if(path !=null)
				{
					string imageName = path.Substring (path.LastIndexOf("/")+1);
					string []imageData= imageName.Split(new String[]{"_"},StringSplitOptions.None);
					if(int.Parse(imageData[1]) <= RALVENIXGameConstants.lipsCount)
					{
						lipsSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						lipsSprite.sprite = ResourceLoader.loadPersistantFile(path,lipsSprite);
					}
					layerCategory = (InGameScript.instance.Item(int.Parse(imageData[1]),imageData[0].ToLower()));
					if(GameDatas.instance.dressCords[imageName]!=null)
					{
						lipsSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat,GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat,0);
						lipsSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					default_lips.enabled = false;
				}
			}catch{}
			break;
		}
	}

	IEnumerator showScore(int cScore){
		int tScore = 0;
		while (tScore <= cScore) {
			currentScore.text = "" + tScore.ToString ("#");
			tScore++;
			yield return new WaitForSeconds (0.03f);
		}
	}
	void Update()
	{
		if (loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded == true) {
			GameMethods.changeScene ("Ingame", MenuStates.InGameOfflineMenu.ToString(), "Scene");
		}
	}
	public void onClickReplay()
	{
		if (GameDatas.instance.onlineContest) 
		{
			processTheXml ();
			GAHelper.LogEvent ("SE Start - Event " + (int.Parse (GameDatas.instance.EventCount) + 1), "Tap");
			GAHelper.LogFireBaseEvent ("select_se_level", "position", int.Parse (GameDatas.instance.EventCount) + 1, false);
			GAHelper.LogFireBaseEvent ("select_se_level", "event_name", InGameScript.instance.EventName.ToString (), true);
			RALVENIXGameConstants.LEVELSTARTSOURCE = "replay";

			if (GameDatas.instance.isSpecialEvent == "no") {
				XmlNodeList XNList;
				XNList = GameDatas.instance.OnlineXML;
				for (int i = 0; i < XNList.Count; i++) {				
					string EventID = XNList [i].ChildNodes.Item (0).InnerText.Trim ();
					if (GameDatas.instance.MultiPlayerEventID == int.Parse (EventID)) {
						XmlNodeList look=XNList [i].ChildNodes.Item (10).ChildNodes;
						int randomNo=new System.Random ().Next(0,9);

						GameDatas.instance.BotLook = new List<Table>[1];
						GameDatas.instance.BotLook[0] = new List<Table>();

						string[] splits = look.Item (randomNo).InnerText.Split ('|');
						foreach (string data in splits) {
							Table t=new Table(data);
							t.setPaths ();
							if (!GameDatas.instance.BotLook [0].Contains (t)) {
								GameDatas.instance.BotLook[0].Add(t);
							}
						}
						break;
					}
				}
			} else {
				int lc = new System.Random ().Next(1, 10);
				string look = GameDatas.instance.specialEventData[((GameDatas.instance.contestId).ToString())]["BotLook"][lc.ToString()];
				GameDatas.instance.BotLook = new List<Table>[1];
				GameDatas.instance.BotLook[0] = new List<Table>();
				string[] splits = look.Split('|');
				foreach (string data in splits) 
				{
					Table t = new Table(data);
					t.setPaths();
					if (!GameDatas.instance.BotLook [0].Contains (t)) 
					{
						GameDatas.instance.BotLook[0].Add(t);
					}
				}
			}
		}
		else
		{
			processTheXml ();
			GAHelper.LogFireBaseEvent ("start_level", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent ("start_level", "level", GameDatas.instance.contestId + 1, false);
			GAHelper.LogFireBaseEvent ("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("start_level", "source", "replay", true);
			GAHelper.LogEvent ("SD Replay - Level" + (GameDatas.instance.contestId+1), "Tap");
			GAHelper.LogEvent ("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");
		}
		GameMethods.changeScene ("Ingame", MenuStates.InGameOfflineMenu.ToString(), "Scene");
	}

	void processTheXml()
	{
		if (GameDatas.instance.onlineContest) 
		{
			GameDatas.instance.xmls = GameDatas.instance.OnlineXML;
		}
		else
		{
			GameDatas.instance.xmls = GameDatas.instance.OfflineXML;
		}
	}

	public void onClickNext()
	{
		processTheXml ();
		Debug.Log("CONTEST ID = " + (GameDatas.instance.contestId + 1) + "GRACEPLAY ID = " + RALVENIXGameConstants.GracePlay);

		if ((GameDatas.instance.contestId + 1) >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK"))
		{
			GameMethods.loadAdditive ("PopUp", "gracePlayPanel");
			return;
		}

		if (GameDatas.instance.contestId < 99)
		{

			GameDatas.instance.contestId++;

			int eventId = int.Parse (GameDatas.instance.singleplayer_levelOrder [(GameDatas.instance.contestId + 1).ToString ()] ["event_no"]);
			GameDatas.instance.SinglePlayerEventID = eventId;

			mySprite = OfflinelevelHeaderImageArr [eventId];
			GameDatas.mainEventHeaderSprite = mySprite;

			if (GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null) {

				string[] arr = ((string)GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Hot"]).Split (new string[]{ "," }, StringSplitOptions.None);
				GameDatas.instance.recommended = arr;

				string[] mustHaveItems = ((string)GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Perfect"]).Split (new string[]{ "," }, StringSplitOptions.None);
				GameDatas.instance.mustHave = mustHaveItems;
			}
			GAHelper.LogFireBaseEvent ("select_sd_level", "event_name",GameDatas.instance.xmls[GameDatas.instance.SinglePlayerEventID].ChildNodes.Item (2).InnerText.Trim ().ToString (),false);
			GAHelper.LogFireBaseEvent ("select_sd_level", "level",GameDatas.instance.contestId + 1,true);
			GAHelper.LogEvent ("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");

			GAHelper.LogFireBaseEvent ("start_level", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent ("start_level", "level", GameDatas.instance.contestId + 1, false);
			GAHelper.LogFireBaseEvent ("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
			GAHelper.LogFireBaseEvent ("start_level", "source", "end_screen", false);
			GAHelper.LogFireBaseEvent ("start_level", "event_name",  GameDatas.instance.xmls[GameDatas.instance.SinglePlayerEventID].ChildNodes.Item (2).InnerText.Trim ().ToString (), false);

            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG("BGS/backgrounds_"+(GameDatas.instance.SinglePlayerEventID+1)+".jpg");

			GameMethods.changeScene ("Ingame", MenuStates.InGameOfflineMenu.ToString(), "Scene");
		}
		else
		{
			onBackPressed ();
		}
	}

	public void makeOnlineXml()
	{
		try{
			XmlDocument doc=new XmlDocument();
			doc.XmlResolver = null;
			TextReader textReader=new StreamReader(Application.persistentDataPath + "/onlineDetails.txt");
			string fileContents = string.Empty;
			String t = string.Empty;

			while ((t = textReader.ReadLine()) != null)
			{
				fileContents += t;
			}
			doc.LoadXml(fileContents);
			XmlNodeList XNList = doc.GetElementsByTagName ("event");
			GameDatas.instance.xmls = XNList;
			textReader.Close ();
		}
		catch
		{
		}
	}

	public void onClickNextOnline()
	{
		processTheXml ();
		RALVENIXGameConstants.ShowLog("GameDatas.instance.contestId::::::::::::" + GameDatas.instance.contestId);
		if (GameDatas.instance.contestId < 99)
		{
			GameDatas.instance.contestId++;

			int eventId = int.Parse (GameDatas.instance.multiplayer_levelOrder [(GameDatas.instance.contestId + 1).ToString ()] ["event_no"]);
			GameDatas.instance.MultiPlayerEventID = eventId - 1;
			GameDatas.instance.SinglePlayerEventID = eventId - 1;

			int _eventCount = int.Parse (GameDatas.instance.EventCount);
			_eventCount++;
			GameDatas.instance.EventCount = _eventCount.ToString ();

			Debug.Log ("hndsnklcfnvdklsn ::::::::" + (GameDatas.instance.SinglePlayerEventID + 1));
			mySprite = OfflinelevelHeaderImageArr [int.Parse (GameDatas.instance.multiplayer_eventheader_map [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["header_no"]) - 1];
			GameDatas.mainEventHeaderSprite = OfflinelevelHeaderImageArr [int.Parse (GameDatas.instance.multiplayer_eventheader_map [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["header_no"]) - 1];

			if (GameDatas.instance.multiplayerOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] != null) {

				string[] arr = ((string)GameDatas.instance.multiplayerOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Hot"]).Split (new string[]{ "," }, StringSplitOptions.None);
				GameDatas.instance.recommended = arr;

				string[] mustHaveItems = ((string)GameDatas.instance.multiplayerOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Perfect"]).Split (new string[]{ "," }, StringSplitOptions.None);
				GameDatas.instance.mustHave = mustHaveItems;
			}

			XmlNodeList XNList;
			XNList = GameDatas.instance.xmls;

			RALVENIXGameConstants.ShowLog ("xmls.Count;;;;" + XNList.Count);
			for (int i = 0; i < XNList.Count; i++) {
				string EventID = XNList [i].ChildNodes.Item (0).InnerText.Trim ();
				RALVENIXGameConstants.ShowLog ("GameDatas.instance.MultiPlayerEventID:::::::::::::::::" + GameDatas.instance.MultiPlayerEventID + ":" + int.Parse (EventID));
				if (GameDatas.instance.MultiPlayerEventID == int.Parse (EventID)) {
					
					XmlNodeList look = XNList [i].ChildNodes.Item (10).ChildNodes;
					int randomNo = new System.Random ().Next (0, look.Count);

					GameDatas.instance.BotLook = new List<Table>[1];
					GameDatas.instance.BotLook [0] = new List<Table> ();

					string[] splits = look.Item (randomNo).InnerText.Split ('|');
					GameDatas.instance.eventName = XNList [i].ChildNodes.Item (2).InnerText.Trim ();
					foreach (string data in splits) {
						Table t = new Table (data);
						t.setPaths ();
						if (!GameDatas.instance.BotLook [0].Contains (t)) {
							GameDatas.instance.BotLook [0].Add (t);
						}
					}
					break;
				}
			}

			RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG("BGS/backgrounds_"+(string)GameDatas.instance.multiplayer_bg_map [(GameDatas.instance.SinglePlayerEventID + 1).ToString()] ["bg_no"]+".jpg");

			SearchOpponent.SetEventDetails (GameDatas.instance.SinglePlayerEventID.ToString (), GameDatas.instance.SinglePlayerEventID.ToString (), "0", GameDatas.instance.eventName, mySprite);
			MainMenuScript.doOpenWinner = false;
			MainMenuScript.doOpenVoting = false;
			MainMenuScript.doOpenStyleEvent = false;
			MainMenuScript.doOpenStyleDiary = false;
			RALVENIXGameConstants.clickedOnStyleEvent = false;
			RALVENIXGameConstants.clickedOnStyleDiary = false;
			RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
			RALVENIXGameConstants.clickedOnWinners = false;

			MainMenuScript.fromIngame = true;
			GameDatas.instance.onlineContest = true;
			RALVENIXGameConstants.clickedOnStyleEvent = true;
			GAHelper.LogFireBaseEvent ("select_se_level", "event_name", GameDatas.instance.eventName, false);
			GAHelper.LogFireBaseEvent ("select_se_level", "level", _eventCount + 1, true);

			if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK"))
			{
				RALVENIXGameConstants.LEVELSTARTSOURCE = "end_screen";

				GameMethods.loadAdditive ("OpponentSearch", "");
			}
			else
			{
				// Nothing starts offline, so the next tap goes on to this same event.
				GameDatas.instance.contestId--;
				GameDatas.instance.EventCount = (_eventCount - 1).ToString ();
			}
		}
		else
		{
			onBackPressed ();
		}
	}

	public void onClickHome()
	{
		GAHelper.LogFireBaseEvent ("home_level", "select", "home", false);
		if(GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent ("home_level", "chapter_name", "style_events", false);
			GAHelper.LogFireBaseEvent ("home_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
		}
		else
		{
			GAHelper.LogFireBaseEvent ("home_level", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent ("home_level", "level", GameDatas.instance.contestId + 1, false);
		}
		GAHelper.LogFireBaseEvent ("home_level", "event_name", InGameScript.instance.EventName.ToString (), true);


		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		RALVENIXGameConstants.clickedOnStyleEvent = false;
		RALVENIXGameConstants.clickedOnStyleDiary = false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
		RALVENIXGameConstants.clickedOnWinners = false;

		GAHelper.LogEvent ("Select Home", "Tap");
		GameDatas.instance.onlineContest = false;
		SceneManager.UnloadScene("ScoreScene");
		SceneManager.LoadScene("MainMenu");

		RALVENIXAdHelper.CheckForInterstitial (""); 
	}

	public void onClickStyleDiary()
	{
		GAHelper.LogFireBaseEvent ("home_level", "select", "select_level", false);
		GAHelper.LogFireBaseEvent ("home_level", "chapter_name", "style_diary", false);
		GAHelper.LogFireBaseEvent ("home_level", "level", GameDatas.instance.contestId + 1, false);
		GAHelper.LogFireBaseEvent ("home_level", "event_name", InGameScript.instance.EventName.ToString (), true);
		GAHelper.LogEvent ("Select Level", "Tap");
		GameDatas.instance.onlineContest = false;

		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		RALVENIXGameConstants.clickedOnStyleEvent = false;
		RALVENIXGameConstants.clickedOnStyleDiary = false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
		RALVENIXGameConstants.clickedOnWinners = false;

		RALVENIXGameConstants.clickedOnStyleDiary = true;
		MainMenuScript.fromIngame = true;
		onBackPressed ();
		RALVENIXAdHelper.CheckForInterstitial (""); 
	}

	public void onBackPressed()
	{
		BackButtonScript.instance.backButtonPressed ();
	}


	public void onClickStyleEvent()
	{
		GAHelper.LogFireBaseEvent ("home_level", "select", "select_level", false);
		GAHelper.LogFireBaseEvent ("home_level", "chapter_name", "style_events", false);
		GAHelper.LogFireBaseEvent ("home_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
		GAHelper.LogFireBaseEvent ("home_level", "event_name", InGameScript.instance.EventName.ToString (), true);
		GAHelper.LogEvent ("Select Level", "Tap");
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		RALVENIXGameConstants.clickedOnStyleEvent = false;
		RALVENIXGameConstants.clickedOnStyleDiary = false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
		RALVENIXGameConstants.clickedOnWinners = false;
		MainMenuScript.fromIngame = true;
		GameDatas.instance.onlineContest = true;
		RALVENIXGameConstants.clickedOnStyleEvent = true;
		onBackPressed ();
		RALVENIXAdHelper.CheckForInterstitial (""); 
	}

	public void removeAssets()
	{
		accessorySprite.sprite =null;
		accessoryBodySprite.sprite =null;
		accessoryFaceSprite.sprite =null;
		bagSprite.sprite =null;
		beachSprite.sprite =null;
		inner_top.enabled =true;
		inner_bottom.enabled =true;
		dressSprite.sprite =null;
		hairSprite.sprite =ResourceLoader.Load("Hair/Hair_1");
		default_hair.enabled =true;
		jewellerySprite.sprite = null;
		pantSprite.sprite =null;
		pantSkirtSprite.sprite =null;
		shoesSprite.sprite =null;
		longshoesSprite.sprite =null;
		default_shoe.enabled =true;
		topSprite.sprite =null;
		eyesSprite.sprite =null;
		default_eyes.enabled =true;
		lipsSprite.sprite =null;
		default_lips.enabled =true;
	}

	public void onClickSeeMoreOutfits(int currentIndex)
	{
		coinAnim.SetActive (false);
		GAHelper.LogEvent ("Select OTPB", "Last Played level", (GameDatas.instance.contestId + 1).ToString (), 1);
		GAHelper.LogFireBaseEvent ("select_sop", "level",GameDatas.instance.contestId + 1,false);
		GAHelper.LogFireBaseEvent ("select_sop", "source","end_screen",true);
		bestScorePanel.SetActive (true);
		model.SetActive (true);
		eventPatch.SetActive (true);
		buyButtonExpanded.SetActive (true);
		buyButtonLock.SetActive (true);
		inGameBG.gameObject.SetActive (true);
		mainPanel.SetActive (false);

		currentBest = currentIndex;
		removeAssets ();
		loadimages ();
		putbg ();
	}

	void loadimages()
	{
		if (currentBest == 0) {
			leftArrow.SetActive (false);
			rightArrow.SetActive (true);
		} else if (currentBest == 4) {
			leftArrow.SetActive (true);
			rightArrow.SetActive (false);
		} else {
			leftArrow.SetActive (true);
			rightArrow.SetActive (true);
		}

		Debug.Log("Total Outfits  : " + bestOutFits.Length + "  :  " + currentBest + " : " + bestOutFits[currentBest]);
		foreach(Table t in bestOutFits[currentBest])
		{
			loadImageFromTable(t);
		}
	}



	// creates a name of the file to be saved for screenshot
	static string ScreenShotName(int width, int height,int id) 
	{
		string strPath = string.Format("{0}/BESTSCORE/", Application.persistentDataPath);

		if(!System.IO.Directory.Exists(strPath))
		{
			System.IO.Directory.CreateDirectory(strPath);
		}
		return string.Format("{0}/BESTSCORE/BestScore_{1}_{2}.png",Application.persistentDataPath,GameDatas.instance.contestId, id.ToString());
	}

	public void onClickLeftArrow()
	{
		if (currentBest > 0) {
			currentBest--;
			removeAssets ();
			loadimages ();
		}
	}

	public void onClickRightArrow()
	{
		if (currentBest < 4) {
			currentBest++;
			removeAssets ();
			loadimages ();
		}
	}

	public void Yoyo()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{			
			GAHelper.LogEvent ("Promo Clicked", "Image URL", yoyoClickURL, 1);
			GAHelper.LogRichEvent ("Promo Clicked");
			GAHelper.LogFireBaseEvent ("promo_clicked", "image_url", yoyoClickURL, false);
			GAHelper.LogFireBaseEvent ("promo_clicked", "session", RALVENIXGameConstants.sessionCount, false);
			GAHelper.LogFireBaseEvent ("promo_clicked", "days_since_install", DateMaster.instance.returnDays().ToString(), false);

			if (VotingDetail.instance != null) {
				GAHelper.LogFireBaseEvent ("promo_clicked", "last_played_chapter", "vote", false);
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent ("promo_clicked", "last_played_chapter", "style_events", false);
				GAHelper.LogFireBaseEvent ("promo_clicked", "last_played_level", int.Parse (GameDatas.instance.EventCount) + 1, false);
			}
			else
			{
				GAHelper.LogFireBaseEvent ("promo_clicked", "last_played_chapter", "style_diary", false);
				GAHelper.LogFireBaseEvent ("promo_clicked", "last_played_level", GameDatas.instance.contestId + 1, false);
			}
			Application.OpenURL (yoyoClickURL);
		}
		else
		{
			GameMethods.loadAdditive ("PopUp", "NoInternetPanel");
		}
	}

	public void LoadYoYo ()
	{
		if(RALVENIXYoYocaching.yoyoLoaded)
		{
			int currentYoYo = PlayerPrefs.GetInt ("currentyoyocount", 0);
			if (currentYoYo > PlayerPrefs.GetInt ("yoyoCount", 0) - 1) {
				currentYoYo = 0;
			}
			if (File.Exists (Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString () + ".yoyo")) {
				byte[] promoBytes = File.ReadAllBytes (Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString () + ".yoyo");
				Texture2D promoTexture = new Texture2D (1, 1, TextureFormat.RGBA32, false);
				promoTexture.LoadImage (promoBytes);
				yoyoRawImage.texture = promoTexture;
				print ("currentYoYo0;;;;;;;;:::::::::::::::::::::" + currentYoYo);
				if (PlayerPrefs.GetString ("yoyo_click_url" + currentYoYo.ToString ()) != string.Empty) {
					yoyoClickURL = PlayerPrefs.GetString ("yoyo_click_url" + currentYoYo.ToString ());
				}
				print ("yoyoClickURL:::::::::::::::::::::::::::" + yoyoClickURL);
				currentYoYo++;
				PlayerPrefs.SetInt ("currentyoyocount", currentYoYo);
			}
		}
	}


	public void openStore()
	{
		PRISATORGameJUCall.GetInstance ().logi ("ScoreHandlerScript openStore");
		RALVENIXGameConstants.storeAccessed = "End Screen";
		GameMethods.loadAdditive ("Store", "");
	}

	public void openSpecialOffer()
	{
		PromotionsManager.isUpsellPopup = true;
		GameMethods.loadAdditive ("PromotionPopUp", "");
	}

	public void onRemindLaterClick()
	{
		RALVENIXGameConstants.RateUsDone = true;
		RALVENIXGameConstants.FeedbackSource = "rateus_popup";
		GAHelper.LogFireBaseEvent ("rateus", "action", "feedback",true);
		GAHelper.LogFireBaseEvent ("feedback", "source", RALVENIXGameConstants.FeedbackSource, false);
		GAHelper.LogFireBaseEvent ("feedback","action", "shown",true);
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {

			GameMethods.loadAdditive ("PopUp", "feedBack");
		}
		appRater.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void openFeedBack()
	{
		GAHelper.LogEvent ("Open Feedback", "Submit popup");
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {

			GameMethods.loadAdditive ("PopUp", "feedBack");
		}
	}

	public void onClickVote()
	{
		if (EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK")) {

			if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.votingUnlocked == true) {
				MainMenuScript.MainMenuScreenNum = 3;
				GAHelper.LogEvent ("SE - Select Vote for Designs", "Tap");
				RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
				OnlineEventsListsManager.screenNumber = 2;
				GameMethods.loadAdditive ("Loading", "");} 
			else {

				if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock) {
					MainMenuScript.MainMenuScreenNum = 3;
					GAHelper.LogEvent ("Select - VFD Locked", "Tap");
					GameMethods.loadAdditive ("PopUp", "unlockVote");
				} else {

					MainMenuScript.MainMenuScreenNum = 3;
					MainMenuScript.coinAmount = RALVENIXGameConstants.votingUnlock;
					GameMethods.unloadAdditive ("PopUp");
					GameMethods.loadAdditive ("PopUp", "notEnoughCoin");
				}
			}
		}
		else
		{
			EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
			GAHelper.LogEvent ("Select - VFD", "Property", "No Internet Connection Pop", 1);
		}
	}

	public void openProfile()
	{
		removeProfileTutorial ();
		RALVENIXGameConstants.openProfile = true;

		if (GameDatas.instance.onlineContest) 
		{
			GAHelper.LogFireBaseEvent ("open_profile", "source", "se_end_screen", true);
		}
		else
		{
			GAHelper.LogFireBaseEvent ("open_profile", "source", "sd_end_screen", true);
		}
		GameMethods.loadAdditive ("Loading", "");
	}

	public void ToggleBuyButton()
	{
		isButtonExpanded = !isButtonExpanded;
		buyButtonExpanded.SetActive (isButtonExpanded);
	}

	public void buyOpponentAssets()
	{
		GameDatas.instance.purchasableItems = new List<Table>[1];
		GameDatas.instance.purchasableItems [0] = bestOutFits [currentBest];
		RALVENIXGameConstants.BotLookAccessed = "sd_end";
		GameMethods.loadAdditive ("AssetPurchase", "");
	}

	public void showPlayerImage(){

		string fileNameWithExtension = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/')+1);
		if (ResourceLoader.loadProfile (Application.persistentDataPath+"/"+fileNameWithExtension)) {
			UnityEngine.UI.Image profilePic = googlePlayerTutorial;
			Sprite imageToReplace =ResourceLoader.loadProfile (Application.persistentDataPath+"/"+fileNameWithExtension);
			googlePlayerImage.sprite = imageToReplace;
			profilePic.sprite = imageToReplace;
		}
	}

	public void openBonus()
	{
		GameMethods.loadAdditive ("Rewards", "");
	}

	public void showAppRator(){

		switch(DateMaster.instance.returnDays()) {
		case 1:
			RALVENIXGameConstants.RateUs_CountDay_1++;
			break;
		case 2:
			RALVENIXGameConstants.RateUs_CountDay_2++;
			break;
		case 3:
			RALVENIXGameConstants.RateUs_CountDay_3++;
			break;
		default:
			break;
		}

		if (RALVENIXGameConstants.RateUsPopupCount <= RALVENIXGameConstants.APP_RATER_LEVEL) {
			Debug.Log ("ReturnDays " + DateMaster.instance.returnDays ());
			Debug.Log (RALVENIXGameConstants.RateUsDone);
			switch (DateMaster.instance.returnDays ()) {
			case 1:
				Debug.Log("RALVENIXGameConstants.RateUs_CountDay_1::::" + RALVENIXGameConstants.RateUs_CountDay_1);
				Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_1::::" + RALVENIXGameConstants.RateUs_PopupShownDay_1);
				if (RALVENIXGameConstants.RateUs_CountDay_1 >= RALVENIXGameConstants.APP_RATER_LEVEL && RALVENIXGameConstants.RateUs_PopupShownDay_1 == false && RALVENIXGameConstants.RateUsDone == false) {
					GAHelper.LogFireBaseEvent ("rateus", "popup", "shown",true);
					RALVENIXGameConstants.RateUs_PopupShownDay_1 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
					appRater.SetActive (true);
				}
				break;
			case 2:
				Debug.Log("RALVENIXGameConstants.RateUs_CountDay_2::::" + RALVENIXGameConstants.RateUs_CountDay_2);
				Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_2::::" + RALVENIXGameConstants.RateUs_PopupShownDay_2);
				if (RALVENIXGameConstants.RateUs_CountDay_2 >= RALVENIXGameConstants.APP_RATER_LEVEL && RALVENIXGameConstants.RateUs_PopupShownDay_2 == false && RALVENIXGameConstants.RateUsDone == false) {
					
					GAHelper.LogFireBaseEvent ("rateus", "popup", "shown",true);
					RALVENIXGameConstants.RateUs_PopupShownDay_2 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
					appRater.SetActive (true);
				}
				break;
			case 3:
				Debug.Log("RALVENIXGameConstants.RateUs_CountDay_3::::" + RALVENIXGameConstants.RateUs_CountDay_3);
				Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_3::::" + RALVENIXGameConstants.RateUs_PopupShownDay_3);
				if (RALVENIXGameConstants.RateUs_CountDay_3 >= RALVENIXGameConstants.APP_RATER_LEVEL && RALVENIXGameConstants.RateUs_PopupShownDay_3 == false && RALVENIXGameConstants.RateUsDone == false) {		
					GAHelper.LogFireBaseEvent ("rateus", "popup", "shown",true);
					RALVENIXGameConstants.RateUs_PopupShownDay_3 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
					appRater.SetActive (true);
				}
				break;
			}
		}

	}
	public void handleRewardButton()
	{
	}

	public void handleRewardCollected()
	{
	}
}
