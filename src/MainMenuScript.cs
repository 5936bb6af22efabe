/*
 * Runs the main menu scene. Awake registers the first instance, parses the bundled event XML into
 * GameDatas, applies mode order and unlock flags from RALVENIXGameConstants, and then jumps to at
 * most one pending destination (vote, winners, style event, style diary), chosen from static flags
 * set before the scene loaded. Start and Awake start half-second repeating timers that keep coin
 * labels and offer indicators current. Each mode button checks network, unlock state and coin
 * balance, then loads a scene, an additive Loading scene or a popup. The file readers fill
 * GameDatas lists and set xmlNodeCount, which callers read straight after the call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using UnityEngine.UI;
using System;

public class MainMenuScript : MonoBehaviour {

	public ModeSceneImageHandler modeSceneImageHandler;
	/// <summary>
	/// Static so it survives scene loads; the vote path sets it to 3 and the winners path to 4
	/// before loading the additive "Loading" scene.
	/// </summary>
	public static int MainMenuScreenNum = 1;
	/// <summary>
	/// These flags are read and cleared in Awake; only doOpenStyleDiary and doOpenStyleEvent can
	/// trigger a jump, while doOpenVoting and doOpenWinner are only reset in this class.
	/// </summary>
	public static bool doOpenStyleDiary =false;
	public static bool doOpenStyleEvent=false;
	public static bool doOpenVoting=false;
	public static bool doOpenWinner=false;
    /// <summary>
    /// When true, onClickStyleDiary skips its analytics events and resets this flag to false.
    /// </summary>
    public static bool fromIngame=false;

    public GameObject IAPUpsellYOYO;

	//pannel instances
	public GameObject offlinePlayPanel;
	public GameObject mainMenuPanel;
	public GameObject permissionPopup;
	public GameObject offlinePlayTutorialPanel;
	public GameObject firstTimePopUp;
	public GameObject contentHolderStyleDiary;
	public GameObject eventButtonPrefab, styleButtonPrefab, voteButtonPrefab, winnerButtonPrefab;
	public GameObject leftArrowSD, rightArrowSD;
	public GameObject updatePanel,oopsPanel;

	/// <summary>
	/// Set only when still null, so the first MainMenuScript to wake keeps the slot;
	/// ShowWonEventList and showVotingScene call through it.
	/// </summary>
	public static MainMenuScript instance = null;

    public Text totalCoinMainMenu, totalCoinsEvents, headTxt;

	public List<GameObject> eventsList=new List<GameObject>();

	/// <summary>
	/// Set by handleHeaderText; getWinners asks the server for wins only while this is still empty.
	/// </summary>
	public string myText = string.Empty;

	public TextAsset offlineEventXML,onlineEventXML;

	public int totalReward;
	public int  currentStyleDiaryPage;

	public GameObject btnOffline, btnOnline,btnVote,btnWinner ;
	public GameObject offlineLockpatch,offlineUnlockpatch;
	public GameObject onlineLockpatch,onlineUnlockpatch;
	public GameObject voteLockPatch,voteUnlockPatch;
	public GameObject winLockPatch,winUnlockPatch;
	/// <summary>
	/// Zeroed at the start of makeResultXml and makeOnlineXml and set to the parsed event count at
	/// the end; callers branch on it immediately after.
	/// </summary>
	public int xmlNodeCount ;
	/// <summary>
	/// Used for every grant and rationale check; ShowNativePermissionPopup passes the same
	/// permission as a literal.
	/// </summary>
	private String locationPermission = "android.permission.ACCESS_COARSE_LOCATION";
	/// <summary>
	/// Guards the rationale branch of AskLocationPermission, so that branch prompts at most once
	/// per instance.
	/// </summary>
	public bool HasAskedForPermission ;
	/// <summary>
	/// Price of the section being opened, stored for the unlock or not-enough-coin popup to read.
	/// </summary>
	public static int coinAmount;
	/// <summary>
	/// styleDiaryClicked is set when the style diary popup is for missing coins; styleEventClicked
	/// is set true by the style event path and false by the vote and winner paths.
	/// </summary>
	public static bool styleDiaryClicked, styleEventClicked;
	public Image playServicesButton;
	public Sprite androidPlayServicesSprite,androidPlayServicesSpriteSettings,iosGameCenterSprite;
	public RawImage upsellYOYORawImage;
	public Image googlePlayerImage,googlePlayerDiaryImage;

	public PrivacyPolicyScript privacyPolicy;

	//=============================EvreTo Related=============================
	[Header("EvreTo Related")]
	public GameObject evretoSaleIndicator;

	/// <summary>
	/// Order matters: convertTexttoXML needs GameDatas.instance and both text assets, and
	/// checkModePosition must run before checkForUnlock because it marks the top mode unlocked.
	/// </summary>
	private void Awake()
    {
		Debug.Log("yyxx: MainMenuScript Awake: ");
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript Awake 1");
		if (instance == null)
        {
			instance = this;
		}
		convertTexttoXML ();

        RALVENIXGameConstants.AppRatorShown = false;
        RALVENIXGameConstants.PNSPopupShown = false;
        // The first MainmenuPosition entry decides the order; these 1-based slots are later logged
        // as position_no in select_content events.
        if (RALVENIXGameConstants.MainmenuPosition[0] == "multiplayer")
        {
            RALVENIXGameConstants.MultiPlayerPos = 1;
            RALVENIXGameConstants.SinglePlayerPos = 2;
        }
        else
        {
            RALVENIXGameConstants.MultiPlayerPos = 2;
            RALVENIXGameConstants.SinglePlayerPos = 1;
        }

        showPlayerImage();
        // On the first launch only, the balance is seeded from IngameCoin before the coin labels
        // are filled below.
        if (UserPrefs.isFirstRun()){
			UserPrefs.setFirstRunFalse();
			RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.IngameCoin;
			checkForTutorial();
		}
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript Awake 2");

        totalCoinsEvents.text = totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
		// An unlock cost of 0 means the mode is free; when WinnerUnlockViaMultiplayer is 1, a free
		// multiplayer also unlocks the winner list.
		if(RALVENIXGameConstants.multiplayerUnlock == 0) {
						RALVENIXGameConstants.multiPlayerUnlocked = true;
						if(RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1) {
								RALVENIXGameConstants.winnerUnlocked = true;
						}
		}

		if(RALVENIXGameConstants.SinglePlayeUnlock == 0) {
						RALVENIXGameConstants.SinglePlayerUnlocked = true;
		}

		if(RALVENIXGameConstants.votingUnlock == 0) {
						RALVENIXGameConstants.votingUnlocked = true;
		}

		// Winners are free on their own only when their cost is 0 and they are not tied to
		// multiplayer.
		if(RALVENIXGameConstants.winnerUnlock == 0 && RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 0) {
						RALVENIXGameConstants.winnerUnlocked = true;
		}

		// One-shot request: the flag is cleared after asking, so a later Awake does not ask again.
		if(RALVENIXGameConstants.isShowingLocationPermission){
			AskLocationPermission ();
			RALVENIXGameConstants.isShowingLocationPermission = false;
		}

        checkModePosition();
        checkForUnlock ();
		// The automatic upsell needs all of these: not already shown (the static flag is set right
		// below), no permission or privacy popup visible, past the first session, the remote
		// switch equal to 1, a running offer and cached upsell content.
		if (!PromotionsManager.showUpsellPopUp &&!(permissionPopup.activeSelf || privacyPolicy.ralvenixPrivacyPopup.activeSelf) && RALVENIXGameConstants.sessionCount > 1 && PromotionsManager.FirebaseShowUpsellYOYO == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded) {
			PromotionsManager.showUpsellPopUp = true;
			GAHelper.LogFireBaseEvent ("upsell_popup_shown", "source", "auto", false);
			PromotionsManager.isUpsellPopup = true;
			GameMethods.loadAdditive ("PromotionPopUp");
		}

		// Only the first matching branch runs. Every jump branch clears all pending click and open
		// flags so the next Awake does not repeat it. Vote and winners go through the Loading
		// scene with screen numbers 2 and 3.
		if(RALVENIXGameConstants.clickedOnVoteOtherEvent) {
			MainMenuScreenNum = 3;
			OnlineEventsListsManager.screenNumber = 2;
			doOpenWinner = doOpenVoting  = doOpenStyleEvent =  doOpenStyleDiary = false;
			RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
			RALVENIXGameConstants.showVoteWinPanel = false;
			GameMethods.loadAdditive("Loading");
		}else if(RALVENIXGameConstants.clickedOnWinners) {
			MainMenuScreenNum = 4;
			OnlineEventsListsManager.screenNumber = 3;
			RALVENIXGameConstants.showVoteWinPanel = false;
			GameMethods.loadAdditive("Loading");
			doOpenWinner = doOpenVoting  = doOpenStyleEvent =  doOpenStyleDiary = false;
			RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
		}else if((RALVENIXGameConstants.clickedOnStyleEvent || doOpenStyleEvent)) {
			RALVENIXGameConstants.showVoteWinPanel = false;
			doOpenWinner = doOpenVoting  = doOpenStyleEvent =  doOpenStyleDiary = false;
			RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
			onClickOnlineEvents();
		}else if((RALVENIXGameConstants.clickedOnStyleDiary || doOpenStyleDiary)) {
			doOpenWinner = doOpenVoting  = doOpenStyleEvent =  doOpenStyleDiary = false;
			RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
			RALVENIXGameConstants.clickedOnStyleDiary = false;
			onClickStyleDiary();
		}else if(!permissionPopup.activeSelf){
			checkAssetAvailable ();
		}

		ChangePlayServicesImage();

		// Shows the unlock promotion on every (PopupSessionCount+1)th session, e.g.
		// PopupSessionCount 3 fires at sessions 4, 8 and 12. It also needs showUnlockPopup set to
		// 1, multiplayer still locked and enough coins to pay for it.
		if(RALVENIXGameConstants.sessionCount%(RALVENIXGameConstants.PopupSessionCount+1) == 0 && RALVENIXGameConstants.showUnlockPopup == 1 && !RALVENIXGameConstants.multiPlayerUnlocked && RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock) {
			GameMethods.loadAdditive("PopUp", "fireabasePromotion");
		}
		// Re-checks network and offers every 0.5 s, starting at once, so the upsell button follows
		// connectivity.
		InvokeRepeating("handleUpsellPopup",0.0f,0.5f);

		if (RALVENIXGameConstants.showNoContestAlertForUpdate) {
			PRISATORGameJUCall.GetInstance().logi("MainMenuScript Awake showNoContestAlertForUpdate");
			RALVENIXGameConstants.showNoContestAlertForUpdate = false;
			GameMethods.loadAdditive ("PopUp", "needNetwork");
		}
		AssetDownloadHelper.instance.PauseQueue(false);
	}

	
	/// <summary>
	/// Run every 0.5 s from Start so both labels follow balance changes made elsewhere, such as in
	/// the store.
	/// </summary>
	void UpdateCoinText(){
		totalCoinsEvents.text = totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
	}

	/// <summary>
	/// The mode named first in MainmenuPosition is marked unlocked, placed at sibling index 0 and
	/// anchored at y 80.3; the other goes to index 1 at y -270. FlipImage gets true only when
	/// multiplayer is on top.
	/// </summary>
	public void checkModePosition()
    {
        if (RALVENIXGameConstants.MainmenuPosition[0] == "multiplayer")
        {
            RALVENIXGameConstants.multiPlayerUnlocked = true;
            
            btnOnline.transform.SetSiblingIndex(0);
            btnOffline.transform.SetSiblingIndex(1);

            btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 80.3f);
            btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, -270f);
			modeSceneImageHandler.FlipImage (true);
        }
        else
        {
            RALVENIXGameConstants.SinglePlayerUnlocked = true;
            
            btnOnline.transform.SetSiblingIndex(1);
            btnOffline.transform.SetSiblingIndex(0);

            btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x,-270f );
			btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 80.3f);
			modeSceneImageHandler.FlipImage (false);
		}
    }

	/// <summary>
	/// Calls the network check with false here, whereas the offline branches of the click handlers
	/// call it again with true. The button shows only when online and EvreToWrapper reports at
	/// least one available offer.
	/// </summary>
	public void handleUpsellPopup(){
		if (!EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK")) {
				IAPUpsellYOYO.SetActive (false);
		} else {
						if (EvreToWrapper.instance.GetAllAvailableOffers ().Count > 0) {
								IAPUpsellYOYO.SetActive (true);
						} else {
								IAPUpsellYOYO.SetActive (false);
						}
		}

	}

	/// <summary>
	/// Unlike the automatic path in Awake, this manual open also sets isFloating and logs the
	/// evreto_offers event before loading the popup scene.
	/// </summary>
	public void openUpsellPopup(){
		GAHelper.LogFireBaseEvent ("upsell_popup_shown", "evreto_offers", "yes", false);
		GAHelper.LogFireBaseEvent ("upsell_popup_shown", "source", "\t", true);
		PromotionsManager.isUpsellPopup = true;
		RALVENIXGameConstants.isFloating = true;
		GameMethods.loadAdditive ("PromotionPopUp");
	}

	// Use this for initialization
	void Start () {
		// Hides the achievement button by its hierarchy path, relative to the canvas root.
		PRISATORGameJUCall.GetInstance().FindObjHide(null, "MyCanvas/Panel/MainMenu/Header/Achievement_Button");
		OnlineAPIHelper.instance.getVoteWinnerListData();

        totalCoinsEvents.text = totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
		// Sets the title music to loop before playing it.
		SoundManager.Instance.GetComponent<AudioSource> ().loop = true;
		SoundManager.PlaySound(GameSounds.title);
		checkForUnlock ();
		
		// Refreshes the sale indicator every 0.5 s from the first frame.
		InvokeRepeating ("CheckForEvretoOffers", 0, 0.5f);

		// Winner data is not requested while the permission popup is up, matching the same guard
		// in Awake.
		if (!permissionPopup.activeSelf) {
			getWinners();
		}

		// The first refresh is at 0.5 s because Start has just set both labels.
		InvokeRepeating ("UpdateCoinText", 0.5f, 0.5f);

		GAHelper.LogFireBaseEvent ("screen", "chapterselectscreen", "shown", true);

	}


	/// <summary>
	/// With no reachability the indicator is hidden without asking the wrapper; otherwise it
	/// mirrors whether any special offer exists.
	/// </summary>
	private void CheckForEvretoOffers () {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
		} else {
			evretoSaleIndicator.SetActive(false);
		}
	}

	void ChangePlayServicesImage()
	{
		// Assigns the Android sprite on every platform.
		playServicesButton.sprite = androidPlayServicesSprite;
	}

    public void checkForTutorial()
    {
    }

	/// <summary>
	/// myText empty means no header text has arrived through handleHeaderText yet, so the win list
	/// is requested.
	/// </summary>
	public void getWinners()
    {
		if(myText == string.Empty)
        {
			OnlineAPIHelper.instance.getWins();
		}

	}

    public void showSetting()
    {
    }

    /// <summary>
    /// Loads WonEvents.txt from persistent data into resultXML and opens the winners popup only if
    /// it holds at least one event node.
    /// </summary>
    public void ShowWonEventList()
    {	
		instance.makeResultXml ("WonEvents.txt");
		if(GameDatas.instance.resultXML.Count > 0)
        {
            GameMethods.loadAdditive("PopUp", "winnersList");
		}

	}

	public void showAchievements(){
		GAHelper.LogEvent ("Achievements", "Tap");
		GooglePlus.AchievementDashboard ();
	}

	/// <summary>
	/// unlockAllMode first shows the unlocked patches for online, vote and winners. The per-mode
	/// flags follow. An unlocked multiplayer hides both online patches, which overrides the earlier
	/// result for that pair, and the offline patches change only through SinglePlayerUnlocked. Only
	/// the events coin label is refreshed.
	/// </summary>
	public void checkForUnlock()
    {

		if (RALVENIXGameConstants.unlockAllMode)
        {
			onlineLockpatch.SetActive(false);
			voteLockPatch.SetActive(false);
			winLockPatch.SetActive(false);
			onlineUnlockpatch.SetActive(true);
			voteUnlockPatch.SetActive(true);
			winUnlockPatch.SetActive(true);
		}
		if (RALVENIXGameConstants.multiPlayerUnlocked)
        {
			onlineLockpatch.SetActive(false);
			onlineUnlockpatch.SetActive(false);
		}
		if (RALVENIXGameConstants.SinglePlayerUnlocked)
        {
			offlineLockpatch.SetActive(false);
			offlineUnlockpatch.SetActive(true);
		}
		if (RALVENIXGameConstants.votingUnlocked)
        {
			voteLockPatch.SetActive (false);
			voteUnlockPatch.SetActive (true);
		}
		if (RALVENIXGameConstants.winnerUnlocked)
        {
			winLockPatch.SetActive (false);
			winUnlockPatch.SetActive (true);
		}
        totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();

    }

	public void onClickSettingBtn()
    {
		GAHelper.LogEvent("Open Settings", "Tap");

        // The source tag is set before logging so the settings screen and the event agree on
        // "chapter_select".
        RALVENIXGameConstants.SettingSource = "chapter_select";
        GAHelper.LogFireBaseEvent("open_setting", "source", RALVENIXGameConstants.SettingSource, true);
		GameMethods.loadAdditive("Settings");
	}

	public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        // The source sent depends on whether the offline level list panel is currently open.
        if (offlinePlayPanel.activeSelf) {
			GAHelper.LogFireBaseEvent("open_profile", "source", "sd_levelselect_screen", true);
		} else {
			GAHelper.LogFireBaseEvent("open_profile", "source", "home_ screen", true);
		}
		GameMethods.loadAdditive("Loading");
	}

    public void checkUpdateAlert()
    {
    }

    public void checkAssetAvailable()
    {
    }


    public void onUpdateButtonClick()
    {
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript onUpdateButtonClick ");
    }

    public void hideSettingsMenu()
    {
    }

    public void hideUpdateAlert()
    {
        GAHelper.LogFireBaseEvent("update_popup", "action", "close", false);
    }

    public void hideVoteWinList()
    {
    }

	void addButtonToOnlineContest()
    {
    }

	void addButtonToStyleDiary()
    {
		// Lays out the style diary buttons from eventButtonPrefab through the shared ScrollerClass
		// in its "styleDiary" mode.
		ScrollerClass.instance.alignButtons(contentHolderStyleDiary,eventButtonPrefab,100,"styleDiary");
    }

    public void onClickStyleDiary()
    {
		
		try{

			// The first-time chapter event is logged once; the flag is then set to 1 so later
			// clicks skip it.
			if(RALVENIXGameConstants.ftue_chapter_name_sd != 1) {
				GAHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "style_diary", true);
				RALVENIXGameConstants.ftue_chapter_name_sd = 1;
			}
					
			// Frees unused assets and refreshes the patches before deciding, so the choice below
			// uses current unlock flags.
			Resources.UnloadUnusedAssets();
			checkForUnlock ();
			if(RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.SinglePlayerUnlocked) {
					Debug.LogError("Its coming here...");
					GameDatas.instance.onlineContest = false;
					// onlineContest is set false just before, so processTheXml fills xmls from the
					// offline XML.
					processTheXml();
				    if(!fromIngame){
						GAHelper.LogEvent("Select - SD", "Tap");
						GAHelper.LogFireBaseEvent("select_content","content_type","unlocked", false);
						GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary", false);
                        GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.SinglePlayerPos, true);
					}
					else{
						fromIngame = false;
					}
					GameMethods.changeScene("OfflineEventsLists", "MainMenu", "Scene");
			}else if(RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.SinglePlayeUnlock) {
					coinAmount = RALVENIXGameConstants.SinglePlayeUnlock;
					GAHelper.LogFireBaseEvent("select_content","content_type","locked", false);
					GAHelper.LogFireBaseEvent("select_content","item_id","style_diary", false);
				    GAHelper.LogFireBaseEvent("select_content","position_no",RALVENIXGameConstants.SinglePlayerPos, true);
                    GAHelper.LogEvent("Select - SD Locked", "Tap");
					GameMethods.loadAdditive("PopUp", "unlockStyleDiary");
			}else {
				GAHelper.LogFireBaseEvent("select_content","content_type","locked", false);
				GAHelper.LogFireBaseEvent("select_content","item_id","style_diary", false);
				GAHelper.LogFireBaseEvent("select_content","position_no",RALVENIXGameConstants.SinglePlayerPos, true);
					coinAmount = RALVENIXGameConstants.SinglePlayeUnlock;
					styleDiaryClicked = true;
					GameMethods.unloadAdditive("PopUp");
					GameMethods.loadAdditive("PopUp", "notEnoughCoin");
			}
		
		}catch{

			}
    }



	public void displayOopsPanel()
	{
		oopsPanel.SetActive (true);

	}

	public void hideOopsPanel()
	{
		oopsPanel.SetActive (false);
		// Closing the oops panel also rebuilds the style diary buttons.
		addButtonToStyleDiary ();
	}


	public void onClickVote()
    {
		Resources.UnloadUnusedAssets();
		// Each vote visit starts from page 1.
		RALVENIXGameConstants.pageNum = 1;
		// Unlocked goes through Loading with screen numbers 3 and 2. Otherwise the balance against
		// votingUnlock picks the unlock popup or the not-enough-coin popup.
		if (EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK")) {
				if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.votingUnlocked) {
						MainMenuScreenNum = 3;
						OnlineEventsListsManager.screenNumber = 2;
						GameMethods.loadAdditive ("Loading");
				} else {
						if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock) {
								GAHelper.LogEvent ("Select - VFD Locked", "Tap");
								GAHelper.LogFireBaseEvent ("select_content", "content_type", "locked", false);
								GAHelper.LogFireBaseEvent ("select_content", "item_id", "vote", false);
								GameMethods.loadAdditive ("PopUp", "unlockVote");
						} else {
								coinAmount = RALVENIXGameConstants.votingUnlock;
								styleEventClicked = false;
								GameMethods.unloadAdditive ("PopUp");
								GameMethods.loadAdditive ("PopUp", "notEnoughCoin");
						}
				}
		} else {
				// The check is repeated with true in this offline branch, unlike the silent check
				// above.
				EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
				GAHelper.LogEvent ("Select - VFD", "Property", "No Internet Connection Pop", 1);
				GAHelper.LogFireBaseEvent ("select_content", "content_type", "no_internet", false);
				GAHelper.LogFireBaseEvent ("select_content", "item_id", "vote", false);
		}

	}

	public void handleHeaderText(string val)
    {
		myText = val;
	}

	public void onClickWin()
    {
		Resources.UnloadUnusedAssets();
		// Same flow as onClickVote, but with winnerUnlock and screen numbers 4 and 3.
		if (EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK")) {
				if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.winnerUnlocked) {
						MainMenuScreenNum = 4;
						OnlineEventsListsManager.screenNumber = 3;
						GameMethods.loadAdditive ("Loading");
				} else {
						if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.winnerUnlock) {
								GAHelper.LogEvent ("Select - SW Locked", "Tap");
								GAHelper.LogFireBaseEvent ("select_content", "content_type", "locked", false);
								GAHelper.LogFireBaseEvent ("select_content", "item_id", "winner", false);
								GameMethods.loadAdditive ("PopUp", "unlockWinner");
						} else {
								coinAmount = RALVENIXGameConstants.winnerUnlock;
								styleEventClicked = false;
								GameMethods.unloadAdditive ("PopUp");
								GameMethods.loadAdditive ("PopUp", "notEnoughCoin");
						}
				}
		} else {
				EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
				GAHelper.LogFireBaseEvent ("select_content", "content_type", "no_internet", false);
				GAHelper.LogFireBaseEvent ("select_content", "item_id", "winner", false);
				GAHelper.LogEvent ("Select - SW", "Property", "No Internet Connection Pop", 1);
		}
	}

	public void showVoteEventList()
    {	
		// Reads VotingDetails.txt into xmls; the empty-contest popup shows when it holds no event
		// nodes.
		makeOnlineXml ("VotingDetails.txt");
		if(xmlNodeCount > 0) {
			addVoteEvents();

		} else{
					GameMethods.loadAdditive("PopUp", "NoContestPanel");
		}
	}

	public void showVotingScene()
    {
		// Reads VotingImgDetails.txt; the Voting scene opens only when there is at least one image
		// node to vote on.
		instance.makeOnlineXml ("VotingImgDetails.txt");
		if(xmlNodeCount > 0) {
			GameMethods.changeScene("Voting","MainMenu","Scene");
		} else{
			GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");

		}
	}

	public void showLeaderBoard(){
		GameMethods.changeScene("Winner","MainMenu","Scene");
	}


	public void addVoteEvents()
    {

	}

	public void showPastEventList()
    {
		// Reads WinnerDetails.txt into xmls; with no event nodes the no-winner popup opens.
		makeOnlineXml ("WinnerDetails.txt");
		if(xmlNodeCount > 0) {
			addPastEvents();
		} else{
			GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
		}
		
	}

	public void addPastEvents()
    {

	}

    public void onClickOnlineEvents()
    {
		try{
			if(RALVENIXGameConstants.ftue_chapter_name_se != 1) {
				GAHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "style_events", true);
				RALVENIXGameConstants.ftue_chapter_name_se = 1;
			}

			Resources.UnloadUnusedAssets();
			checkForUnlock();
			// Both fields are set to the same new empty array, clearing any earlier event's lists
			// before the online list loads.
			GameDatas.instance.recommended = GameDatas.instance.mustHave = new String[0];
			if(EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK")) {
					// Unlocked loads the online list through Loading with screen 1. Otherwise the
					// balance against multiplayerUnlock picks the unlock popup or the
					// not-enough-coin popup, with styleEventClicked set only in the latter.
					if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.multiPlayerUnlocked) {
							GameDatas.instance.onlineContest = true;
							processTheXml();
							OnlineEventsListsManager.screenNumber = 1;
							Debug.Log("RALVENIXGameConstants.DontTriggerEvent:::::::::::::::::::::::::::"+RALVENIXGameConstants.DontTriggerEvent);
							// DontTriggerEvent suppresses the unlocked analytics for one call and
							// is always reset afterwards.
							if(!RALVENIXGameConstants.DontTriggerEvent){
									GAHelper.LogFireBaseEvent("select_content","content_type","unlocked", false);
									GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", false);
									GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos, false);
							}
							RALVENIXGameConstants.DontTriggerEvent = false;
							GameMethods.loadAdditive("Loading");
					} else {
							if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock) {

									GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", false);
									GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", false);
									GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos, false);
									GAHelper.LogEvent("Select - SE Locked", "Tap");
									coinAmount = RALVENIXGameConstants.multiplayerUnlock;
									GameMethods.loadAdditive("PopUp", "unlockStyleEvent");
							} else {
									GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", false);
									GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", false);
									GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos, false);
									coinAmount = RALVENIXGameConstants.multiplayerUnlock;
									styleEventClicked = true;
									GameMethods.unloadAdditive("PopUp");
									GameMethods.loadAdditive("PopUp", "notEnoughCoin");
							}
					}
			} else {
				Debug.LogError("Network Not available");
				GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet", false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", false);
				GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos, false);
				EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
				GAHelper.LogEvent ("Select - SE", "Property", "No Internet Connection Pop", 1);
			}
		}catch(Exception e){
			Debug.LogError("Something went wrong : "+e.Message);
		}
    }

	public void onbackPressed()
    {
		BackButtonScript.instance.backButtonPressed();
	}

    public void getToMainMenuFromOfflinePlay()
    {
        offlinePlayPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }

    public void getToMainMenuFromOnlinePlay()
    {
        mainMenuPanel.SetActive(true);

    }

    public void removeOfflinePLayTutorial()
    {
        offlinePlayTutorialPanel.SetActive(false);
        offlinePlayPanel.SetActive(true);
    }


    public void changePageStyleDiary(bool toRight)
    {
    }

	/// <summary>
	/// Parses the bundled TextAsset again on each call. onlineContest picks the source, and the
	/// chosen event list is stored both in its own field and in xmls.
	/// </summary>
	public void processTheXml(){
		XmlDocument xmlDoc = new XmlDocument();
		if(GameDatas.instance.onlineContest) {
			xmlDoc.LoadXml (onlineEventXML.text);
			XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
			GameDatas.instance.OnlineXML = eventNodes;
			GameDatas.instance.xmls = GameDatas.instance.OnlineXML;
		}else {
			xmlDoc.LoadXml (offlineEventXML.text);
			XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
			GameDatas.instance.OfflineXML = eventNodes;
			GameDatas.instance.xmls = GameDatas.instance.OfflineXML;
		}
	}

	/// <summary>
	/// Fills OnlineXML and OfflineXML from the bundled assets, reusing one XmlDocument for both
	/// loads.
	/// </summary>
	public void convertTexttoXML(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml (onlineEventXML.text);
		XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
		GameDatas.instance.OnlineXML = eventNodes;
		xmlDoc.LoadXml (offlineEventXML.text);
		eventNodes = xmlDoc.GetElementsByTagName ("event");
		GameDatas.instance.OfflineXML = eventNodes;
	}

	public void processOnlineXml(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml (onlineEventXML.text);
		XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
		GameDatas.instance.OnlineXML = eventNodes;
	}        

	/// <summary>
	/// Reads persistentDataPath/fileName into resultXML. xmlNodeCount is zeroed first, so if the
	/// file is missing or the XML is bad, the exception leaves it at 0.
	/// </summary>
	public void makeResultXml (string fileName)
    {
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external resources referenced by the file are not fetched while
		// parsing.
		xmlDoc.XmlResolver = null;
		xmlNodeCount = 0;
		TextReader tr = new StreamReader(Application.persistentDataPath+"/"+fileName);
		String fileContents = String.Empty;
		String line;
		while((line = tr.ReadLine()) != null) 
		{
			// Lines are joined with no separator, so text broken across lines is glued together,
			// e.g. "a" and "b" become "ab".
			fileContents += line;
		}
		xmlDoc.LoadXml (fileContents);
		XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
		GameDatas.instance.resultXML = eventNodes;
		xmlNodeCount = eventNodes.Count;
		tr.Close();
	}

	/// <summary>
	/// Same reading steps as makeResultXml, but the event list goes to GameDatas.xmls, which the
	/// vote, winner and online lists read.
	/// </summary>
	public void makeOnlineXml (string fileName)
    {
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlNodeCount = 0;
		TextReader tr = new StreamReader(Application.persistentDataPath+"/"+fileName);
		String fileContents = String.Empty;
		String line;
		while((line = tr.ReadLine()) != null) 
		{
			fileContents += line;
		}
		xmlDoc.LoadXml (fileContents);
		XmlNodeList eventNodes = xmlDoc.GetElementsByTagName ("event");
		GameDatas.instance.xmls = eventNodes;
		xmlNodeCount = eventNodes.Count;
		tr.Close();
	}

    public void openPrivacy()
    {
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript openPrivacy");
    }

    public void openStore()
    {
		// Tags the store with its entry point. The label update below shows the balance at
		// opening, and later changes arrive through UpdateCoinText.
		RALVENIXGameConstants.storeAccessed = "MainMenu";
        GameMethods.loadAdditive("Store");
        totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();

    }

    public void openFeedBack()
    {
        GAHelper.LogEvent("Open Feedback", "Setting Screen");
		GameMethods.loadAdditive("PopUp", "feedBack");
    }

	public void AskLocationPermission(){
		// The first branch handles a permission that was never granted and never asked for, judged
		// by the LocationPermissionAsked key. The second handles an Android rationale case not yet
		// asked in this instance. Both request directly when the GDPR popup has already been
		// shown, and otherwise show the privacy popup first.
		if (!Prime31.EtceteraAndroid.checkSelfPermission (locationPermission) && !PlayerPrefs.HasKey ("LocationPermissionAsked")) {
			HasAskedForPermission = true;
			if (RALVENIXGameConstants.MopubGDPRPopupShown) {
				RequestPermission ();
			} else {
				privacyPolicy.showPopup ();
			}
		} else if (!Prime31.EtceteraAndroid.checkSelfPermission (locationPermission) && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale (locationPermission) && !HasAskedForPermission) {
			HasAskedForPermission = true;
			if (RALVENIXGameConstants.MopubGDPRPopupShown) {
				RequestPermission ();
			} else {
				privacyPolicy.showPopup ();
			}
		}

		// The consent popup is shown independently of the permission branches whenever it has not
		// been shown yet.
		if (!RALVENIXGameConstants.MoPubConsentShown) {
			privacyPolicy.showMoPubConsent ();
		}
	}
	public void RequestPermission(){
		// Both custom popups are hidden before the native dialog so they do not stay behind it.
		privacyPolicy.ralvenixPrivacyPopup.SetActive (false);
		permissionPopup.SetActive (false);
		ShowNativePermissionPopup ();
	}

	public void ShowNativePermissionPopup(){
		// Requests the permission only when it is not already granted.
		if (!Prime31.EtceteraAndroid.checkSelfPermission (locationPermission)) {
			Prime31.EtceteraAndroid.requestPermissions (new string[]{ "android.permission.ACCESS_COARSE_LOCATION" }, 575757);

		} else {
			if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission)) {
				Prime31.EtceteraAndroid.requestPermissions (new string[]{ "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
			}
		}
	}

	public void onPermissionPopupClosed(){
		// After the permission popup closes, the back action runs first and then the tutorial
		// check.
		onbackPressed ();
		checkForTutorial ();
	}


	public void onMoreGamesClick(){
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript onMoreGamesClick");
	}

    public void onRateUsClick(){
		PRISATORGameJUCall.GetInstance().logi("MainMenuScript onRateUsClick");
    }

    /// <summary>
    /// Destroy takes effect at frame end, so removing the object from eventsList is what keeps it
    /// out of the layout loop. The loop reads eventsList up to itemCount, so the list must hold at
    /// least that many entries.
    /// </summary>
    public void ModifyEventList(GameObject GOB)
    {
        Destroy(GOB);
        eventsList.Remove(GOB);
        ScrollerClass.instance.itemCount--;
        ScrollerClass.instance.rowRectTransform = eventButtonPrefab.GetComponent<RectTransform>();
        // Column width is the container width split by columnCount, e.g. 1000 / 2 gives 500. Row
        // height is the prefab height scaled to that width, unless the mode fixes it below.
        float column_width = ScrollerClass.instance.containerRectTransform.rect.width / ScrollerClass.instance.columnCount;
        float scale = column_width / ScrollerClass.instance.rowRectTransform.rect.width;
        float row_height = ScrollerClass.instance.rowRectTransform.rect.height * scale;

        // For style Event Content Resize
        if (ScrollerClass.instance.mode == "styleEvent")
        {
            row_height = 739f;
        }
        // For vote Event Content Resize
        else if (ScrollerClass.instance.mode == "voting")
        {
            row_height = 480f;
        }
        // Rows round up on an odd count: itemCount 5 with columnCount 2 gives 5/2 = 2, then 5 % 2
        // == 1 adds one, for 3 rows.
        int rowCount = ScrollerClass.instance.itemCount / ScrollerClass.instance.columnCount;
        if (ScrollerClass.instance.itemCount % 2 == 1)
        {
            rowCount += 1;
        }

        float containerHeight = row_height * rowCount;
        // The container is sized symmetrically around its centre, e.g. 3 rows of 739 give offsets
        // of -1108.5 and 1108.5, and then anchored at y -637.
        ScrollerClass.instance.containerRectTransform.offsetMin = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -containerHeight / 2);
        ScrollerClass.instance.containerRectTransform.offsetMax = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMax.x, containerHeight / 2);
        ScrollerClass.instance.containerRectTransform.anchoredPosition = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -637f);
        int rowCnt = 0;
        // rowCnt rises at each index that is a multiple of columnCount, so the first row already
        // uses 1. With 2 columns and width 1000, item 3 lands in row 2 with x = -500 + 500 = 0,
        // and its top edge sits row_height below the previous row.
        for (int j = 0; j < ScrollerClass.instance.itemCount; j++)
        {
            if (eventsList[j] != null)
            {
                // next row
                if (j % ScrollerClass.instance.columnCount == 0)
                    rowCnt++;


                RectTransform rect = eventsList[j].GetComponent<RectTransform>();

                float x = -ScrollerClass.instance.containerRectTransform.rect.width / 2 + column_width * (j % ScrollerClass.instance.columnCount);
                float y = ScrollerClass.instance.containerRectTransform.rect.height / 2 - row_height * rowCnt;
                rect.offsetMin = new Vector2(x, y);

                x = rect.offsetMin.x + column_width;
                y = rect.offsetMin.y + row_height;


                rect.offsetMax = new Vector2(x, y);
            }
        }

    }

    /// <summary>
    /// Same relayout as ModifyEventList, but it does nothing for a null object, measures from
    /// voteButtonPrefab and always uses a 600 row height.
    /// </summary>
    public void ModifyVoteEventList(GameObject GOB)
    {
        if (GOB != null)
        {
            Destroy(GOB);
            eventsList.Remove(GOB);
            ScrollerClass.instance.itemCount--;
            ScrollerClass.instance.rowRectTransform = voteButtonPrefab.GetComponent<RectTransform>();
            float column_width = ScrollerClass.instance.containerRectTransform.rect.width / ScrollerClass.instance.columnCount;
            float scale = column_width / ScrollerClass.instance.rowRectTransform.rect.width;
            float row_height = ScrollerClass.instance.rowRectTransform.rect.height * scale;

            row_height = 600f;


            int rowCount = ScrollerClass.instance.itemCount / ScrollerClass.instance.columnCount;
            if (ScrollerClass.instance.itemCount % 2 == 1)
            {
                rowCount += 1;
            }

            float containerHeight = row_height * rowCount;
            ScrollerClass.instance.containerRectTransform.offsetMin = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -containerHeight / 2);
            ScrollerClass.instance.containerRectTransform.offsetMax = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMax.x, containerHeight / 2);
            ScrollerClass.instance.containerRectTransform.anchoredPosition = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -637f);
            int rowCnt = 0;
            for (int j = 0; j < ScrollerClass.instance.itemCount; j++)
            {
                if (eventsList[j] != null)
                {
                    // next row
                    if (j % ScrollerClass.instance.columnCount == 0)
                        rowCnt++;


                    RectTransform rect = eventsList[j].GetComponent<RectTransform>();

                    float x = -ScrollerClass.instance.containerRectTransform.rect.width / 2 + column_width * (j % ScrollerClass.instance.columnCount);
                    float y = ScrollerClass.instance.containerRectTransform.rect.height / 2 - row_height * rowCnt;
                    rect.offsetMin = new Vector2(x, y);

                    x = rect.offsetMin.x + column_width;
                    y = rect.offsetMin.y + row_height;


                    rect.offsetMax = new Vector2(x, y);
                }
            }
        }



    }

    public void CheatCoins()
    {
        // Adds 100000 coins and updates the main label; the events label catches up on the next
        // UpdateCoinText tick.
        RALVENIXGameConstants.coinBalance += 100000;
        totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    public void displayOnlineList()
    {

		// onlineContest is set before reading onlineDetails.txt; without any event nodes the
		// no-contest popup opens.
		GameDatas.instance.onlineContest = true;
        makeOnlineXml("onlineDetails.txt");
        if (xmlNodeCount > 0)
        {
            addButtonToOnlineContest();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }
    }

    private float tempPosition;
    Vector2 newOffsetMin;
    Vector2 newOffsetMax;

	public void showPlayerImage(){

		// Takes the text after the last '/', e.g. ".../p/avatar.jpg" gives "avatar.jpg". With no
		// '/', LastIndexOf returns -1, so the whole string is used.
		string fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring (RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf ('/') + 1);
		// The profile is loaded once for the check and again for the assignment; both images get
		// the same sprite only when the load returns non-null.
		if (ResourceLoader.loadProfile (Application.persistentDataPath +"/" + fileName) != null) {
			googlePlayerImage.sprite = googlePlayerDiaryImage.sprite = ResourceLoader.loadProfile (Application.persistentDataPath + "/" +fileName);
		}
	}

	public void refreshCoinUI(){
		// Skips the update when the label reference is null.
		if (totalCoinsEvents != null) {
			totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}


}
