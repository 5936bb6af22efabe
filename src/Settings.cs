/*
 * Drives the settings screen. Awake syncs the dropdown and language toggles to the saved language
 * index while GameDatas.isSetting blocks changelanguage, then fills the feedback label from a JSON
 * table keyed by language code. A language toggle opens a confirmation alert and records its
 * index. OK passes that index to changelanguage, which updates the shared language constants and
 * reloads localization and online contest data. It then either reloads the main menu or refreshes
 * the score screen. Other handlers log analytics, open the feedback popup or tutorial, or close
 * the scene, and ShowFBLoginOrLogout keeps the Facebook controls hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI ;


/// <summary>
/// Settings screen. The toggles in currentSelectedLanguage use the same numbering as
/// RALVENIXGameConstants.currentLanguage, changeFeedbackText and the cases in changelanguage: 0 en,
/// 1 fr, 2 it, 3 es, 4 pt, 5 de, 6 id, 7 ru, 8 tr, 9 ja, 10 zh. Reordering one of these breaks the
/// others.
/// </summary>
public class Settings : MonoBehaviour {
	public Dropdown languageSelected;
	public Sprite iosGameCenterSprite;
	public Sprite androidPlayServicesSprite;
	public Image playServicesButton;
	public Text feedbackButtonText;
	public Sprite fbLoginFirstTime;
	public Sprite fbLoginAfterFirstTime;
 	public Text fbLoginText;
	public Text coinRewardedTextFB;
	public Text succesullyFBLoginFirstPaneltxt;
	public Text fb_connect_and_get_text;
	public GameObject fbLoginButton;
	public GameObject CoinAddedPanelWithFB;
	public GameObject canvas;
	public GameObject icloudText;
	public GameObject languageAlertPanel;
	public GameObject settingPanel ;
	public GameObject btnRestore;
	public RectTransform settingsBG;
	public RectTransform commonSettingsGroup; 
	public RectTransform brandingGroup;
	public RectTransform soundButtonRectTransform;
	public GameObject moreGameButtonGO;

	/// <summary>
	/// Language index picked by the last toggle handler; OnClickOkButton hands it to
	/// changelanguage.
	/// </summary>
	int index;


	public List<Toggle> currentSelectedLanguage = new List<Toggle>();
	/// <summary>
	/// Language code captured in Awake. Toggle handlers compare against it, so picking the language
	/// already in use opens no alert.
	/// </summary>
	string currentLanguage = string.Empty;


	void Awake()
	{
		// isSetting is raised before the dropdown and toggles change, so any handler that reaches
		// changelanguage returns early. It is lowered once the UI matches the saved language.
		GameDatas.isSetting = true;
		languageSelected.value = RALVENIXGameConstants.currentLanguage;
		currentLanguage = RALVENIXGameConstants.GameLanguage;
		RALVENIXGameConstants.ShowLog ("Current Language = " + currentLanguage);
		// Only the toggle at the saved index is turned on. For example, index 3 turns on the
		// fourth toggle and clears the rest.
		for (int a = 0; a < currentSelectedLanguage.Count; a++) {
			if (a == RALVENIXGameConstants.currentLanguage)
				UISetExtensions.Set (currentSelectedLanguage [a], true, false);
			else
				UISetExtensions.Set (currentSelectedLanguage [a], false, false);
		}
		GameDatas.isSetting = false;
		changeFeedbackText();
		icloudText.SetActive(false);
		btnRestore.SetActive(false);
		ChangePlayServicesImage();
	}

	void Start () {
		
		PRISATORGameJUCall.GetInstance ().logi ("Settings Start");

		PRISATORGameJUCall.GetInstance().FindObjHide (null, "MyCanvas/Panel/SettingsPanel/Container/CommonSettingsGroup/RateUsBtn");
		PRISATORGameJUCall.GetInstance().FindObjHide (null, "MyCanvas/Panel/SettingsPanel/Container/CommonSettingsGroup/PrivacyButton");
		PRISATORGameJUCall.GetInstance().FindObjHide (null, "MyCanvas/Panel/SettingsPanel/Container/CommonSettingsGroup/JaldaRiaBtn");



		ShowFBLoginOrLogout();

		moreGameButtonGO.SetActive (false);

		// Only x is reset; y and z keep the layout's values.
		Vector3 smp = soundButtonRectTransform.localPosition;
		smp.x = 0;
		soundButtonRectTransform.localPosition = smp;
	}

	void ChangePlayServicesImage(){
		// The Android sprite is used on every platform. The first-time event is logged once, and
		// setting the flag to 1 skips it on later opens.
		playServicesButton.sprite = androidPlayServicesSprite;
		if(RALVENIXGameConstants.ftue_setting != 1){
			GAHelper.LogFireBaseEvent("ftue_setting", "tap", "tap", true);
			RALVENIXGameConstants.ftue_setting =1;
		}
	}
	
	public void changeFeedbackText()
	{
		// Reparses the JSON on each call and stores it in GameDatas.instance.feedbackButton. The
		// key follows the language index, so 10 picks zh and 9 picks ja.
		GameDatas.instance.feedbackButton = SimpleJSON.JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
		if(RALVENIXGameConstants.currentLanguage == 1)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["fr"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 0)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["en"];
		}

		else if(RALVENIXGameConstants.currentLanguage == 5)
		{	
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["de"];
		}

		else if(RALVENIXGameConstants.currentLanguage == 2)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["it"];
		}

		else if(RALVENIXGameConstants.currentLanguage == 3)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["es"];
		}

		else if(RALVENIXGameConstants.currentLanguage == 4)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["pt"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 6)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["id"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 7)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["ru"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 8)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["tr"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 9)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["ja"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 10)
		{
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["zh"];
		}
		
		
		
		
		else{
			// Any index outside 0 to 10 falls back to the English text.
			feedbackButtonText.text = (string) GameDatas.instance.feedbackButton ["en"];
		}
	}
	public void Close()
	{
		GAHelper.LogFireBaseEvent ("open_setting", "action", "close", false);
		GAHelper.LogFireBaseEvent ("open_setting", "source", RALVENIXGameConstants.SettingSource, true);
		// Closing unloads this scene rather than changing scene, after logging the close action
		// and its source.
		SceneManager.UnloadSceneAsync ("Settings");
	}

	public void onMoreGamesClick()
	{
	}

	public void onRateUsClick()
	{
	}

	public void showAchievements()
	{
	}

	public void openFeedBack(){
	
	GAHelper.LogEvent("Open Feedback", "Setting Screen");
		GAHelper.LogFireBaseEvent ("open_setting", "action", "feedback", false);
		GAHelper.LogFireBaseEvent ("open_setting", "source", RALVENIXGameConstants.SettingSource, true);
		// The feedback popup loads additively, and only when the network check passes.
		if(EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK"))
		GameMethods.loadAdditive("PopUp","feedBack");
	}

	public void onClickStartTutorial()
	{
		GAHelper.LogFireBaseEvent ("open_setting", "action", "tutorial", false);
		GAHelper.LogFireBaseEvent ("open_setting", "source", RALVENIXGameConstants.SettingSource, true);
		// isSetting stays true after the tutorial starts, so changelanguage ignores calls until it
		// is cleared, as Awake does.
		GameDatas.isSetting = true;
		startTutorial ();
	}

	public void startTutorial()
	{
		GameMethods.loadAdditive("Tutorial",string.Empty);
		// The first-run flag is cleared whether the tutorial is reached from the button or called
		// directly.
		UserPrefs.setFirstRunFalse ();
	}

	public void openPrivacy()
	{
		

	}


	public void EnglishSelectedLanguage()
	{

		// Each language handler acts only when its toggle turned on and differs from
		// currentLanguage. Toggles also fire when switched off, and isOn filters that out. It
		// hides the settings panel, shows the confirm alert and stores the index for
		// OnClickOkButton.
		if (currentSelectedLanguage [0].isOn && currentLanguage != "en") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 0;
		}
	}
	public void FranchSelectedLanguage()
	{
		if (currentSelectedLanguage [1].isOn && currentLanguage != "fr") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 1;
		}
	}
	public void ItalianSelectedLanguage()
	{
		if (currentSelectedLanguage [2].isOn && currentLanguage != "it") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 2;
		}
	}
	public void SpanishSelectedLanguage()
	{
		if (currentSelectedLanguage [3].isOn && currentLanguage != "es") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 3;
		}
	}
	public void PortugueseSelectedLanguage()
	{
		if (currentSelectedLanguage [4].isOn && currentLanguage != "pt") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 4;
		}
	}
	public void GermanSelectedLanguage()
	{
		if (currentSelectedLanguage [5].isOn && currentLanguage != "de") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 5;
		}

	}
	public void IndonesianSelectedLanguage()
	{
		if (currentSelectedLanguage [6].isOn && currentLanguage != "id") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 6;
		}

	}
	public void RussianSelectedLanguage()
	{
		if (currentSelectedLanguage [7].isOn && currentLanguage != "ru") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 7;
		}

	}
	public void TurkishSelectedLanguage()
		{
		if (currentSelectedLanguage [8].isOn && currentLanguage != "tr") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 8;
		}
	}
	public void JapaneseSelectedLanguage()
		{
		if (currentSelectedLanguage [9].isOn && currentLanguage != "ja") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 9;
		}
	}
	public void MandarinSelectedLanguage()
	{
		if (currentSelectedLanguage [10].isOn && currentLanguage != "zh") {
			settingPanel.SetActive (false);
			languageAlertPanel.SetActive (true);
			index = 10;
		}
	}
	public void OnClickOkButton()
	{
		changelanguage (index);
	}
	public void OnClickNoButton()
	{
		// Declining leaves the language unchanged. The toggles go back to the saved index and the
		// settings panel returns.
		for (int a = 0; a < currentSelectedLanguage.Count; a++) {
			if (a == RALVENIXGameConstants.currentLanguage)
				UISetExtensions.Set (currentSelectedLanguage [a], true, false);
			else
				UISetExtensions.Set (currentSelectedLanguage [a], false, false);
		}
		settingPanel.SetActive (true);
		languageAlertPanel.SetActive (false);
	}
	public void changelanguage (int languageValue)
	{
		RALVENIXGameConstants.ShowLog("Calling ::::::::::::::::" + GameDatas.isSetting);
		// Ignored while isSetting is true. That covers Awake's toggle setup, the tutorial, and the
		// time after a change made below.
		if(!GameDatas.isSetting ){
			int index = languageValue;
			// currentLanguage is written before TextLocalization.Init and the switch, so it
			// changes even if a case throws.
			RALVENIXGameConstants.currentLanguage = index;
			RALVENIXGameConstants.ShowLog("RALVENIXGameConstants.currentLanguage::::" + RALVENIXGameConstants.currentLanguage + "::::index::::::::::" + index);
			TextLocalization.Init ();
			// Cases match the index as a string, and an index above 10 matches none. The steps
			// after the switch still run, and they index currentSelectedLanguage with
			// languageValue, so it must be a valid toggle position.
			switch (index.ToString ()) {
			case "0":
				// Missing and null reference errors are logged and swallowed. A throw skips the
				// rest of that case, such as setting GameLanguage or SelectLanguage, but not the
				// steps after the switch.
				try {
					GAHelper.LogEvent ("Change Language", "Language", "English", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "English", true);
					RALVENIXGameConstants.GameLanguage = "en";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("English");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "1":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Francais", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Francais", true);
					RALVENIXGameConstants.GameLanguage = "fr";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("French");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "2":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Italiano", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Italiano", true);
					RALVENIXGameConstants.GameLanguage = "it";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Italian");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "3":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Espanol", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Espanol", true);
					RALVENIXGameConstants.GameLanguage = "es";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Spanish");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "4":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Portugues", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Portugues", true);
					RALVENIXGameConstants.GameLanguage = "pt";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Portuguese");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "5":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Deutsche", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Deutsche", true);
					RALVENIXGameConstants.GameLanguage = "de";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("German");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "6":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Indonesian", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Indonesian", true);
					RALVENIXGameConstants.GameLanguage = "id";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Indonesian");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "7":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Russian", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Russian", true);
					RALVENIXGameConstants.GameLanguage = "ru";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Russian");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "8":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Turkish", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Turkish", true);
					RALVENIXGameConstants.GameLanguage = "tr";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Turkish");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "9":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Japanese", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Japanese", true);
					RALVENIXGameConstants.GameLanguage = "ja";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Japanese");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;
			case "10":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Mandarin", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Mandarin", true);
					RALVENIXGameConstants.GameLanguage = "zh";
					DownloadingContent.instance.getOnlineContest ();
					TextLocalization.SelectLanguage ("Mandarin");
				} catch(MissingReferenceException e) {
					RALVENIXGameConstants.ShowLog ("Error Message");
				} catch(NullReferenceException e){
					RALVENIXGameConstants.ShowLog ("Error Message");
				}
				break;		
			}
			
			RALVENIXGameConstants.changedLanguage = true;
			// With isSetting raised, the toggle set just below and any later call return early
			// from changelanguage.
			GameDatas.isSetting = true;
			UISetExtensions.Set (currentSelectedLanguage [languageValue], true, false);
			RALVENIXGameConstants.ShowLog ("ScoreHandlerScript.isSetting : " + ScoreHandlerScript.isSetting);
			// Outside the score screen the main menu reloads. From the score screen, its canvas is
			// cycled off and on so its components re-run OnEnable, this scene is unloaded and the
			// score-side flag is cleared.
			if(!ScoreHandlerScript.isSetting){
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
			}
			else{
				ScoreHandlerScript.instance.scoreSceneCanvas.SetActive (false);
				ScoreHandlerScript.instance.scoreSceneCanvas.SetActive (true);
				SceneManager.UnloadSceneAsync ("Settings");
				ScoreHandlerScript.isSetting = false;
			}
		}
	}

	public void FBLoginOrLogout()
	{
	}
	
	/// <summary>
	/// Success and failure both just refresh the Facebook controls.
	/// </summary>
	void FBLoginSuccess ()
	{
		ShowFBLoginOrLogout ();
	}
	public void OffFBcoinAddedPanel()
	{
		// Closes the reward panel and logs the acknowledgement.
		CoinAddedPanelWithFB.SetActive(false);
		GAHelper.LogFireBaseEvent ("fb_sign_in_successfull", "popup", "ok", true);
	}
	void FBLoginFailed ()
	{
		ShowFBLoginOrLogout ();
	}
	
	public void ShowFBLoginOrLogout ()
	{	fbLoginButton.SetActive (false);
		
		// Hides the Facebook login button and both reward texts.
		fbLoginButton.SetActive (false);
		fb_connect_and_get_text.gameObject.SetActive (false);
		coinRewardedTextFB.gameObject.SetActive (false);
	}
}
