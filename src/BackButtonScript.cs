/*
 * Handles the Escape key for the whole game by closing whatever screen or popup is on top, or
 * moving back one scene. One instance survives scene loads and polls Escape each frame.
 * backButtonPressed walks a long, ordered chain of checks against active objects found by name and
 * against loaded or active scenes, and only the first match acts, so the order of the branches
 * sets which screen counts as topmost. Branches pass state to the next screen through static flags
 * on RALVENIXGameConstants, MainMenuScript and GameDatas before calling GameMethods.changeScene.
 * The coroutines below run on this persistent object so they outlive the scene they start from;
 * each shows a loading overlay until the new main menu exists, then opens one of its sections.
 */
using System;
using External.Json;
using GirlsDressUp;
using NiobiumStudios;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackButtonScript : MonoBehaviour {
	/// <summary>
	/// Holds the first instance that woke; any later copy destroys its own GameObject in Awake, so
	/// one handler reacts to Escape.
	/// </summary>
	public static BackButtonScript instance;

	void Awake() {

		if (instance == null) {
			instance = this;
		} else {
			Destroy (this.gameObject);
		}
	}

	void Start(){
		// Passing the component makes Unity keep its whole GameObject alive across scene loads,
		// which the coroutines below rely on.
		DontDestroyOnLoad (this);
	}

    void Update() {

	
		// GetKeyDown is true only on the frame the key goes down, so holding Escape triggers a
		// single back action.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			backButtonPressed ();
		} 

				
	}
	public void backButtonPressed(){
		try
		{
		// While the consent popup exists, back does nothing, and none of the checks below run.
		if (GameObject.Find("consentPopup")!= null) {
			return;
		}
		// The additive OpponentSearch scene outranks every other screen; when the end screen flag
		// is set, the method calls itself again so the same press also handles whatever match
		// comes next.
		if(SceneManager.GetSceneByName("OpponentSearch").isLoaded){
			SceneManager.UnloadSceneAsync("OpponentSearch");
			Debug.Log("PromotionsManager.isEndScreen:::"+PromotionsManager.isEndScreen);
			if(PromotionsManager.isEndScreen){
				Debug.Log("INSIDE END SCREEN");
				backButtonPressed();
			}
			return;
		}
			// GameObject.Find returns only active objects, so each test means the panel is
			// currently shown; the first branch that matches runs and the rest are skipped.
			if(GameObject.Find("RewardScreenPanel")!=null || GameObject.Find("CoinsWonPanel")!= null){
				RewardInterface.instance.Goback ();
			}else if(GameObject.Find("NoInternetPanel")!=null)
				{
				GameMethods.unloadAdditive("NoInternet");
			}else if(GameObject.Find("needNetwork")!=null)
				{
				GameMethods.unloadAdditive("PopUp");
			
			}else if(GameObject.Find("EnoughCoinAlert")!= null)
		{
				AssetPurchase.instance.enoughCoinPopup.SetActive(false);
		}else if (GameObject.Find ("CompareExit") != null) {
			CompareScreen.instance.onClickNo ();
		}else if(GameObject.Find("PurchaseBotLook")!= null)
		{
			GameMethods.unloadAdditive("AssetPurchase");
		}
			else if (UnityEngine.SceneManagement.SceneManager.GetSceneByName("MoreDesigns").isLoaded)
			{
				UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("MoreDesigns");
				return;
			}
			else if (UnityEngine.Object.FindObjectOfType<DailyRewardsInterface>() != null && RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift)
			{
				RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = false;
				UnityEngine.Object.FindObjectOfType<DailyRewardsInterface>().canvas.gameObject.SetActive(false);
			}
			else if ((GameObject.Find ("UpSell") != null) || (GameObject.Find ("IAP") != null) || (GameObject.Find ("AlsoPlay") != null) || (GameObject.Find ("MultipleUpsellOffers") != null)) {
			GameMethods.unloadAdditive ("PromotionPopUp");
			RALVENIXGameConstants.isFloating = false;
		}
		else if(GameObject.Find("PurchasePanel")!= null){
				GameMethods.unloadAdditive("Store");
				// Closing the store during a game whose time-up lose screen is pending shows that
				// end screen instead of returning to play.
				if (InGameScript.instance != null && RALVENIXGameConstants.showTimeUpLoseScreen)
				{
					TimeKeeper.instance.ShowEndScreen();
				}

			}
		else if(SceneManager.GetActiveScene().name == "CompareScreen"){
			CompareScreen.instance.onBackClick ();
		}else if(GameObject.Find("ProfileTutorial")!= null){
		ScoreHandlerScript.instance.removeProfileTutorial ();
	} else if(GameObject.Find("PurchasePanel")!= null){
		GameMethods.unloadAdditive ("Store");
	} else if( GameObject.Find ("ProfileSharePanel") != null) {
			ProfilePage.instance.closeSharePanel ();
	} else
		if( GameObject.Find ("ProfilePanel") != null) {
			// Before the profile scene is unloaded, the screen underneath reprocesses its XML
			// data: the main menu only outside an online contest, the online events list using
			// onlineDetails.txt.
			if (SceneManager.GetActiveScene ().name == "MainMenu" && !GameDatas.instance.onlineContest && MainMenuScript.instance!=null) {
				MainMenuScript.instance.processTheXml ();
			} else if (SceneManager.GetActiveScene ().name == "OnlineEventsLists" && OnlineEventsListsManager.instance!=null) {
				MainMenuScript.instance.processOnlineXml ();
				OnlineEventsListsManager.instance.makeOnlineXml ("onlineDetails.txt");
			}
			GameMethods.unloadAdditive ("Profile");
		} 
			else if( GameObject.Find ("VoteAlertPanel") != null) {
			// This run of branches covers popups that all live in the additive PopUp scene, so
			// each one just unloads that scene.
			GameMethods.unloadAdditive ("PopUp");

		} else if( GameObject.Find ("SignInPanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		} else if( GameObject.Find ("NoContestPanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		} else if( GameObject.Find ("NoImageToVotePanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("gracePlayPanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("voteBackAlertPanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		} else if( GameObject.Find ("VotingTutorialPanel") != null) {
			VotingDetail.instance.removeTutorial ();

		} else if( GameObject.Find ("NoImageToWinPanel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("unlockStyleDiary") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("unlockStyleEvent") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("unlockVote") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("unlockWinner") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("notEnoughCoin") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("feedBack") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("levelBonus") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}
		else if( GameObject.Find ("NotEnoughSpace") != null) {
		GameMethods.unloadAdditive ("PopUp");

		}
			else if( GameObject.Find ("newContentAlert") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}
		else if( GameObject.Find ("showCaseBrand") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("HijabAlertJewel") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if( GameObject.Find ("HijabAlertHair") != null) {
			GameMethods.unloadAdditive ("PopUp");

		}else if (SceneManager.GetActiveScene().name == "PopUp") {
			// Catches the PopUp scene when it is the active scene but none of the named panels
			// above matched.
			GameMethods.unloadAdditive ("PopUp");

		} else if (GameObject.Find ("Loading") != null) {
			GameMethods.unloadAdditive ("Loading");
		}
		else if(SceneManager.GetActiveScene().name == "Winner"){
			// The Winner scene is unloaded synchronously, then flags are set for the main menu
			// before switching to it with the Intro and Scene arguments.
			UnityEngine.SceneManagement.SceneManager.UnloadScene ("Winner");
			RALVENIXGameConstants.DontTriggerEvent = true;
			RALVENIXGameConstants.clickedOnWinners = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		}else if(SceneManager.GetActiveScene().name == "Voting") {
			UnityEngine.SceneManagement.SceneManager.UnloadScene ("Voting");
			RALVENIXGameConstants.DontTriggerEvent = true;
			RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
			// Runs on this persistent object so it keeps going after the scene change; it waits
			// for the main menu and then opens voting.
			StartCoroutine (enumClickOnVote ());
		}
			else if( GameObject.Find ("Vote_Winners") != null) {
			// Screen number 1 is the same value enumClickStyleDiary sets before opening the style
			// diary.
			MainMenuScript.MainMenuScreenNum = 1;
			RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		} else if( GameObject.Find ("Winner") != null) {
			RALVENIXGameConstants.showVoteWinPanel = false;
			GameMethods.unloadAdditive ("Winner");

		} else if( GameObject.Find ("ReadyForMorePanel") != null) {
			GameObject.Find ("ReadyForMorePanel").SetActive (false);

		} else if( GameObject.Find ("TutorialPanel") != null) {
			Debug.Log ("TutorialPanel::::::::::::::::::::::::::::::::");
			GameMethods.unloadAdditive ("Tutorial");
			MainMenuScript.instance.mainMenuPanel.SetActive (true);
			RALVENIXGameConstants.tutorialVisible = false;
		}else if( GameObject.Find ("SettingsPanel") != null) {
			GameMethods.unloadAdditive ("Settings");

		}else if( GameObject.Find ("FirstTimePopUp") != null) {
			GameObject.Find ("FirstTimePopUp").SetActive (false);

		} else if( GameObject.Find ("TutorialPanel_offline") != null) {
			GameObject.Find ("TutorialPanel_offline").SetActive (false);

		} else if( GameObject.Find ("OopsPanel") != null) {
			GameObject.Find ("OopsPanel").SetActive (false);

		} else if (GameObject.Find ("StyleEvents") != null) {
			DownloadingContent.instance.getOnlineContest ();
			MainMenuScript.MainMenuScreenNum = 1;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		} 	
			else if (GameObject.Find ("StyleDiary") != null) {
			MainMenuScript.MainMenuScreenNum = 1;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");

		} else if( GameObject.Find ("UpdateAlertPopUp") != null) {
			GameObject.Find ("UpdateAlertPopUp").SetActive (false);

		} else if( GameObject.Find ("PermissionPoup") != null){

		}
		else if (GameObject.Find("MainMenu") != null)
		{
	// Main menu with nothing open above it goes back to Intro and hides the banner ad.
	GameMethods.changeScene("Intro", string.Empty, "Scene");
	RALVENIXAdHelper.ToggleBanner(false);
	}
				else if (GameObject.Find("TimeNoCoinPopup"))
				{
					InGameScript.instance.PurchaseCoinPopup.SetActive(false);
				}
				else if (GameObject.Find("TimerRestyleAlert"))
				{
					InGameScript.instance.timeRestylePanel.SetActive(false);
				}
				else if (GameObject.Find("LeaveGamePopup"))
				{
					TimeKeeper.instance.leavePopup.SetActive(false);
					// Resetting the leave state to None cancels the pending leave choice along
					// with hiding its popup.
					TimeKeeper.instance.leaveState = EventLeavingState.None;
				}
				else if (GameObject.Find("Permission_Write_Poup"))
				{
					InGameScript.instance.onPermissionPopupClosed();
				}
		else if (GameObject.Find ("SharePanel")) {
			InGameScript.instance.hideSharePanel ();
		
		}else if (GameObject.Find ("PerfectSnapPanel")) {
			InGameScript.instance.onClickPerfectSnapBtn ();

		}else if (GameObject.Find ("LockedPanel")) {
			// The first child of LowerDesignPanel is shown again before the locked panel is
			// hidden.
			GameObject.Find ("LowerDesignPanel").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.Find ("LockedPanel").SetActive(false);
				InGameScript.instance.hideLockScreen ();

		}else if (GameObject.Find ("LockedPanelShoes")) {
			GameObject.Find ("LockedPanelShoes").SetActive (false);
				InGameScript.instance.hideLockScreen ();

		}else if (GameObject.Find ("otherCategoryaPanel")) {
			GameObject.Find ("otherCategoryaPanel").SetActive (false);

		}else if (GameObject.Find ("LowerPanel")) {
			InGameScript.instance.hidePreviewPanel ();

		}
		else if ((GameObject.Find ("FinishStylingPanel"))) {
			InGameScript.instance.hidePreviewPanel ();

		}
		else if ((GameObject.Find ("TipPanel"))) {
			InGameScript.instance.tipBachPatch.SetActive(false);
			GameObject.Find ("TipPanel").SetActive (false);
			

		}
			else if (SceneManager.GetActiveScene().name == "Store") {
				GameMethods.unloadAdditive("Store");
			} else if (GameObject.Find ("Ingame_UIPanel") != null && !GameDatas.instance.onlineContest) {
			// Outside an online contest, leaving the game clears any applied locked item, unloads
			// Ingame and flags the main menu to open the style diary.
			removelockedItem ();
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync ("Ingame");
			MainMenuScript.fromIngame = true;
			MainMenuScript.doOpenStyleDiary = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");

		}else if(GameObject.Find ("Ingame_UIPanel") != null && GameDatas.instance.onlineContest) {
			// In an online contest back does not leave directly; it shows the leave popup with
			// state GoBack, and that popup decides.
			TimeKeeper.instance.leavePopup.SetActive(true);
			TimeKeeper.instance.leaveState = EventLeavingState.GoBack;

		} else if (GameObject.Find ("AppRateBox")!= null) {
			ScoreHandlerScript.instance.hideAppRater ();
		}else if (GameObject.Find ("BestScorePanel")!= null) {
			ScoreHandlerScript.instance.hideBestScorePanel ();
		}
		else if (GameObject.Find ("ResultPanel")!= null && !GameDatas.instance.onlineContest) {
			Debug.Log ("INSODDEEEEFEGDFGjhfdjhvkljbvcml"+GameObject.Find ("ResultPanel"));
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync ("ScoreScene");
			MainMenuScript.doOpenStyleDiary = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		} else if (GameObject.Find ("ResultPanel")!= null && GameDatas.instance.onlineContest) {
				UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync ("ScoreScene");
				MainMenuScript.doOpenStyleEvent = true;
				RALVENIXGameConstants.clickedOnStyleEvent = false;
				GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		}

		}
		catch (Exception e) {
			// Any exception in the chain, such as a singleton that does not exist in the current
			// scene, is logged and swallowed, so the press does nothing and Update keeps running.
			Debug.LogError ("Error : " +e.Message);
		}
	}
	/// <summary>
	/// Unloads the score and popup scenes, returns to the main menu and then opens the online
	/// events section through enumClickOnlineContest.
	/// </summary>
	public void showStyleEvents(){
		UnityEngine.SceneManagement.SceneManager.UnloadScene ("ScoreScene");
		GameMethods.unloadAdditive ("PopUp");
		MainMenuScript.doOpenStyleEvent = false;
		GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		StartCoroutine (enumClickOnlineContest ());
	}
	public void removelockedItem(){
		
		// Acts only when the grey preview button is showing and a locked item was applied, then
		// calls setValues with the current category and -1.
		if (InGameScript.instance.PreviewButtonGrey.gameObject.activeSelf && InGameScript.instance.lockedItemApplied) {

			InGameScript.instance.myEvent.setValues (InGameScript.instance.currentCategory, -1);

		}
	}
	public IEnumerator enumClickOnlineContest(){
		// Screen number 2 is set before the loading overlay; the loop yields once per frame until
		// the new main menu has set its instance, then the overlay is removed and online events
		// open.
		MainMenuScript.MainMenuScreenNum = 2;
		GameMethods.loadAdditive ("Loading", "");
		while (MainMenuScript.instance == null) {
			yield return new WaitForEndOfFrame ();
		}

		GameMethods.unloadAdditive ("Loading");
 
		MainMenuScript.instance.onClickOnlineEvents ();
	}

	public IEnumerator enumClickOnWinner(){
		// Same wait pattern as enumClickOnlineContest, with screen number 4, ending in the winners
		// section.
		MainMenuScript.MainMenuScreenNum = 4;
		GameMethods.loadAdditive ("Loading", "");
		while (MainMenuScript.instance == null) {
			yield return new WaitForEndOfFrame ();
		}

		GameMethods.unloadAdditive ("Loading");

		MainMenuScript.instance.onClickWin ();
	}

	public IEnumerator enumClickOnVote(){
		// Same wait pattern with screen number 3, ending in the voting section.
		MainMenuScript.MainMenuScreenNum = 3;
		GameMethods.loadAdditive ("Loading", "");
		while (MainMenuScript.instance == null) {
			yield return new WaitForEndOfFrame ();
		}

		GameMethods.unloadAdditive ("Loading");

		MainMenuScript.instance.onClickVote ();
	}

	public IEnumerator enumClickStyleDiary(){
		// Same wait pattern with screen number 1, ending in the style diary.
		MainMenuScript.MainMenuScreenNum = 1;
		GameMethods.loadAdditive ("Loading", "");
		while (MainMenuScript.instance == null) {
			yield return new WaitForEndOfFrame ();
		}

		GameMethods.unloadAdditive ("Loading");
 
		MainMenuScript.instance.onClickStyleDiary ();
	}

	/// <summary>
	/// Returns "Intro" when the previous scene was MainMenu and an empty string for any other
	/// previous scene.
	/// </summary>
	public string handlePreviousScreen(){
		if (RALVENIXGameConstants.PreviousScene == "MainMenu") {
			return "Intro";
		}else return string.Empty;


	}
}
