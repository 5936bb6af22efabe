/*
 * Drives a popup screen that shows one of many panels, chosen in activatePanel from the string key
 * in GameMethods.activePanel, and handles the buttons on those panels. Most panels build their
 * text from static state in RALVENIXGameConstants and MainMenuScript, picking a sentence by the
 * number in currentLanguage and falling back to English. The unlock handlers check the price,
 * spend coins, set unlock flags, log analytics through GAHelper, refresh the coin label of
 * whichever screen is loaded, and then navigate. The feedback panel checks its input every frame
 * in Update and posts a form through a coroutine. Closing paths pass "PopUp" to
 * GameMethods.unloadAdditive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Prime31;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Fabric.Answers;
using ES3Internal;
using com.FDT.Connect3;

/// <summary>
/// A MonoBehaviour that holds inspector references to every panel, button and text of the popup.
/// activatePanel and the handlers use these references without null checks, so every object used by
/// the active panel key has to be assigned.
/// </summary>
public class PopUp : MonoBehaviour
{

		/// <summary>
		/// Panel roots that activatePanel turns on, one per case key. Code here only activates
		/// them, apart from a few that have their own hide handlers, so their starting state in the
		/// scene decides what else is visible.
		/// </summary>
		public GameObject sorryNoFeatured;
		public GameObject noInternetPanel;
		public GameObject assignmentPending;
		public GameObject needNetwork;
		/// <summary>
		/// Swapped as a pair in the unlockWinner case. The unlock button is shown for a coin
		/// purchase when WinnerUnlockViaMultiplayer is 0, and the OK button is shown otherwise.
		/// </summary>
		public GameObject unlockWinnerOkButton;
		public GameObject unlockWinnerButton;
		public GameObject NotEnoughSpace;
		/// <summary>
		/// Shown by the keys HijabAlertHair, HijabAlertAccessory and HijabAlertJewellery. The key
		/// for the jewel alert differs from this field's name and has to be passed exactly as
		/// written.
		/// </summary>
		public GameObject HijabAlertHair, HijabAlertAccessory, HijabAlertJewel;
		/// <summary>
		/// Hidden by downloadAssets at the same moment progressBar is shown.
		/// </summary>
		public GameObject fillingArea;
		/// <summary>
		/// Cancel-confirmation panel, opened by stopDownload or by the cancelDownload key.
		/// onDownloadNoClick hides it, and onDownloadYesClick stops the download.
		/// </summary>
		public GameObject cancelDownload;
		public GameObject showCaseBrand;
		public GameObject firebasePromotion;
		public GameObject newContentAlert;
		/// <summary>
		/// Footer buttons of the unlock panel. When the mode is already unlocked, the diary and
		/// event cases show play now plus OK; otherwise they show only the unlock button.
		/// </summary>
		public GameObject playnowButton, unlockButton, okayButton;

		/// <summary>
		/// Hidden when the mode is already unlocked, because there is no price left to show.
		/// </summary>
		public GameObject coinPanel;
		/// <summary>
		/// At most one of this and styleEventunlocked is turned on by activatePanel, matching
		/// whether the unlocked notice is for the diary or for events.
		/// </summary>
		public Text styleDiaryunlocked;
		/// <summary>
		/// The SignInPanel case always shows the Android text and hides the iOS text.
		/// </summary>
		public Text ios_signin_text;
		public Text android_signin_text;
		public GameObject signInPanel;
		/// <summary>
		/// Opening this panel also stores GRACEPLAY_SHOWN = 1 in PlayerPrefs.
		/// </summary>
		public GameObject gracePlayPanel;

		/// <summary>
		/// Shown by keys of the same names, with no text set from code.
		/// </summary>
		public GameObject voteAlertPanel, voteBackAlertPanel;
		public GameObject VotingTutorialPanel;
		public GameObject NoContestPanel;
		public GameObject NoImageToVotePanel;
		public GameObject NoImageToWinPanel;

		// POP UP
		public GameObject unlockStyleEvent, unlockVote, unlockWinner, notEnoughCoin, feedBack, levelBonus, winnerList;

		// FEEDBACK BUTTON
		public Text feedbackButtonText, feedbackPoupText;

		// FOR FIREBASE
		public Text firebaseText, styleEventunlocked, styleEventCoin, styleEventText1, styleEventText2, styleEventUnlockCoin, voteCoin, voteUnlockCoin, WinnerCoin, winnerUnlockCoin, BonusCoinText, totalCoin, notEnoughCoinText;

		// feedback
		public InputField feedbackText, emailText;

		/// <summary>
		/// Static, so its value outlives this popup instance. In this class it is only ever
		/// cleared, in Close.
		/// </summary>
		public static bool isFeedbackOpen = false;
		/// <summary>
		/// Update makes this button interactable and gives it the bright sprite only while the
		/// feedback text has a character other than a space.
		/// </summary>
		public Button submitButton;
		/// <summary>
		/// Recomputed from scratch every frame in Update and carries no meaning between frames.
		/// </summary>
		bool hasOneKey = false;
		// Gender dropdown
		public Dropdown gender;
		// Age dropdown
		public Dropdown age;

		/// <summary>
		/// resultHolder and resultPrefab are passed to ScrollerClass.alignButtons by addWinnerTab,
		/// as the container and the template for each winner entry.
		/// </summary>
		public GameObject resultHolder;
		public GameObject resultPrefab;

		/// <summary>
		/// Set in Awake to the PopUp that woke most recently.
		/// </summary>
		public static PopUp instance;

		// DOWNLOAD
		public Slider progressBar;
		/// <summary>
		/// Cleared when the new-content alert opens and again when a download starts.
		/// </summary>
		public Text loadingText;
		/// <summary>
		/// Made interactable when the alert opens. downloadAssets disables and then hides it, so a
		/// repeated tap cannot start a second download.
		/// </summary>
		public Button downloadButton;
		/// <summary>
		/// Hidden when the alert opens, and shown by downloadAssets in place of downloadButton.
		/// </summary>
		public Button cancelbutton;
		public Button okButton;
		/// <summary>
		/// Their click listeners are replaced at runtime in activatePanel, so the same two buttons
		/// call the diary handlers or the event handlers depending on the panel key.
		/// </summary>
		public Button unlockNowButton, PlayNowButton;
		/// <summary>
		/// In the notEnoughCoin panel only one of these is shown: styleDiaryBtn when
		/// MainMenuScript.styleEventClicked is true, styleEventBtn otherwise.
		/// </summary>
		public GameObject styleDiaryBtn;
		public GameObject styleEventBtn;

		// Sprite for DropDown
		public Sprite submitButtonGraySprite;
		/// <summary>
		/// ChangeSubmitButtonSprite swaps between this sprite and submitButtonGraySprite on the
		/// submit button's Image.
		/// </summary>
		public Sprite submitButtonSprite;

		// Backend URL
		private string uploadurl = "http://feedback-server.example/feedback/submit";

		/// <summary>
		/// Awake runs before Start, so instance is assigned before activatePanel or any button
		/// handler can run.
		/// </summary>
		void Awake ()
		{
				instance = this;
		}

		// Use this for initialization
		void Start ()
		{
				// In online-contest mode only, an empty EventCount is replaced with "0". The
				// unlock handlers later pass it to int.Parse and add one, and int.Parse throws a
				// FormatException on an empty string.
				if (GameDatas.instance.onlineContest)
						if (GameDatas.instance.EventCount == string.Empty)
								GameDatas.instance.EventCount = "0";
				// The panel key is read once here, so GameMethods.activePanel has to be set before
				// this component starts. Calling activatePanel again shows a further panel without
				// hiding the one already shown.
				activatePanel ();
				// Set only here, from the balance at open time. The handlers below that change the
				// balance update other screens' labels, not this one.
				totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();	
		}

		/// <summary>
		/// Hides only the NotEnoughSpace panel and leaves the popup scene loaded.
		/// </summary>
		public void notEnoughSpaceOkCLick ()
		{
				NotEnoughSpace.SetActive (false);
		}

		/// <summary>
		/// Maps the string in GameMethods.activePanel to one panel and prepares it. Keys are
		/// matched exactly and case-sensitively, and an unknown key shows nothing because the
		/// switch has no default case.
		/// </summary>
		public void activatePanel ()
		{
				switch (GameMethods.activePanel) {
				case "NoInternetPanel":
						noInternetPanel.SetActive (true);
						break;
				case "SorryNoFeaturedPanel":
						sorryNoFeatured.SetActive (true);
						break;
				case "assignmentPending":
						assignmentPending.SetActive (true);
						break;
				case "needNetwork":
						needNetwork.SetActive (true);
						break;
				case "VotingTutorialPanel":
						VotingTutorialPanel.SetActive (true);
						break;
				case "NotEnoughSpace":
						NotEnoughSpace.SetActive (true);
						break;
				case "HijabAlertAccessory":
						HijabAlertAccessory.SetActive (true);
						break;
				case "HijabAlertJewellery":
						HijabAlertJewel.SetActive (true);
						break;
				case "HijabAlertHair":
						HijabAlertHair.SetActive (true);
						break;
				case "cancelDownload":
						cancelDownload.SetActive (true);
						break;
				case "showCaseBrand":
						showCaseBrand.SetActive (true);
						break;
				// This case key is spelled fireabasePromotion, and callers have to pass it with
				// that spelling.
				case "fireabasePromotion":
						firebasePromotion.SetActive (true);
						break;
                // Puts the download UI back into its idle state before showing the alert: no
                // cancel or OK button, no progress bar, blank text and an active download button.
                // The analytics label tells gameplay apart from other screens by whether
                // InGameScript.instance exists.
                case "newContentAlert":
                    {
                        cancelbutton.gameObject.SetActive (false);
                        okayButton.gameObject.SetActive (false);

                        if (InGameScript.instance != null)
                        {
                            GAHelper.LogEvent ("Asset Bundle", "Shown", "Gameplay Screen", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent ("Asset Bundle", "Shown", "Auto", 1);
                        }
                    			
                        progressBar.gameObject.SetActive (false);
                        loadingText.text = string.Empty;
                        downloadButton.interactable = true;

                        newContentAlert.SetActive (true);
                	
                        break;
                    }

				case "SignInPanel":
						{
								signInPanel.SetActive (true);
								android_signin_text.gameObject.SetActive (true);
								ios_signin_text.gameObject.SetActive (false);

								break;
						}

				case "gracePlayPanel":
						{

								// The impression is logged and GRACEPLAY_SHOWN is stored as soon
								// as the panel opens, whether or not the player taps anything.
								GAHelper.LogFireBaseEvent ("graceplay_popup", "popup_shown", "1", true);

								PlayerPrefs.SetInt ("GRACEPLAY_SHOWN", 1);
								gracePlayPanel.SetActive (true);

								break;
						}

				case "voteAlertPanel":
						voteAlertPanel.SetActive (true);
						break;
				case "voteBackAlertPanel":
						voteBackAlertPanel.SetActive (true);
						break;					
				case "NoContestPanel":
						NoContestPanel.SetActive (true);
						break;
				case "NoImageToVotePanel":
						// Both no-image cases log an analytics tap before showing their panel.
						GAHelper.LogEvent ("VFD - No Image Available", "Tap");
						NoImageToVotePanel.SetActive (true);
						break;
				case "NoImageToWinPanel":
						GAHelper.LogEvent ("SW - No Image Available", "Tap");
						NoImageToWinPanel.SetActive (true);
						break;
				// Reuses the unlockStyleEvent panel. If SinglePlayerUnlocked is already true, the
				// panel becomes an unlocked notice and play now calls onClickPlayNowSTYLEDIARY.
				// Otherwise it offers the purchase, with text from manageTextStyleDiary and the
				// unlock button calling onClickUnlockStyleDiary.
				case "unlockStyleDiary":
						unlockStyleEvent.SetActive (true);
						if (RALVENIXGameConstants.SinglePlayerUnlocked == true) {
								coinPanel.SetActive (false);
								okayButton.SetActive (true);
								playnowButton.SetActive (true);
								unlockButton.SetActive (false);
								styleEventUnlockCoin.gameObject.SetActive (false);
								styleDiaryunlocked.gameObject.SetActive (true);
								styleEventunlocked.gameObject.SetActive (false);

								// RemoveAllListeners runs first so that reopening the panel does
								// not stack handlers. It removes only listeners added from code,
								// not those set in the inspector.
								PlayNowButton.onClick.RemoveAllListeners ();
								PlayNowButton.onClick.AddListener (() => onClickPlayNowSTYLEDIARY ());
						} else {
								playnowButton.SetActive (false);
								okayButton.SetActive (false);
								unlockButton.SetActive (true);
								// The cost text is blanked here and then rewritten by
								// manageTextStyleDiary from coinBalance and
								// MainMenuScript.coinAmount.
								styleEventUnlockCoin.text = string.Empty;
								styleEventunlocked.gameObject.SetActive (false);
								manageTextStyleDiary ();

								unlockNowButton.onClick.RemoveAllListeners ();
								unlockNowButton.onClick.AddListener (() => onClickUnlockStyleDiary ());
						}
						break;
				// Same layout as unlockStyleDiary, but keyed on multiPlayerUnlocked. It shows
				// styleEventunlocked and wires play now to onclickPlayNow and the unlock button to
				// onClickUnlockStyleEvent.
				case "unlockStyleEvent":
						unlockStyleEvent.SetActive (true);
						if (RALVENIXGameConstants.multiPlayerUnlocked == true) {
								coinPanel.SetActive (false);
								okayButton.SetActive (true);
								playnowButton.SetActive (true);
								unlockButton.SetActive (false);
								styleEventUnlockCoin.gameObject.SetActive (false);
								styleDiaryunlocked.gameObject.SetActive (false);
								styleEventunlocked.gameObject.SetActive (true);

								PlayNowButton.onClick.RemoveAllListeners ();
								PlayNowButton.onClick.AddListener (() => onclickPlayNow ());
						} else {

					
								playnowButton.SetActive (false);
								okayButton.SetActive (false);
								unlockButton.SetActive (true);
								styleEventUnlockCoin.text = string.Empty;
								styleEventunlocked.gameObject.SetActive (false);
								manageTextStyleEvent ();

								unlockNowButton.onClick.RemoveAllListeners ();
								unlockNowButton.onClick.AddListener (() => onClickUnlockStyleEvent ());
						}
						break;
				// Builds the cost prompt from coinBalance and votingUnlock. Example: a balance of
				// 120 and a votingUnlock of 200 produce "You've 120 coins.\nYou need 200 coins to
				// start voting..." in English.
				case "unlockVote":
						unlockVote.SetActive (true);
						voteCoin.text = "";
						// Language codes follow the branch comments: 0 English, 1 French, 2
						// Italian, 3 Spanish, 4 Portuguese and 5 German. Some blocks also handle 6
						// Indonesian, 7 Russian, 8 Turkish, 9 Japanese and 10 Chinese. A code
						// without its own branch falls through to the English else branch.
						if (RALVENIXGameConstants.currentLanguage == 1) {		//French
								voteUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + RALVENIXGameConstants.votingUnlock.ToString () + " pièces pour commencer à voter pour les tenues ! Voulez-vous le débloquer maintenant ?";
						} else if (RALVENIXGameConstants.currentLanguage == 0) {	//English
								voteUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.votingUnlock.ToString () + " coins to start voting for outfits! Would you like to unlock it now?";
						} else if (RALVENIXGameConstants.currentLanguage == 5) {		//German
								voteUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + RALVENIXGameConstants.votingUnlock.ToString () + " Münzen, um für Outfiles abzustimmen! Möchtest du jetzt freischalten?";
						} else if (RALVENIXGameConstants.currentLanguage == 2) {		//Italian
								voteUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + RALVENIXGameConstants.votingUnlock.ToString () + " monete per votare gli outfit! Vuoi sbloccare l'opzione ora?";
						} else if (RALVENIXGameConstants.currentLanguage == 3) {		//Spanish
								voteUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + RALVENIXGameConstants.votingUnlock.ToString () + " monedas para empezar a votar modelos! ¿Te gustaría desbloquearlo ahora?";
						} else if (RALVENIXGameConstants.currentLanguage == 4) {		//Portugese
								voteUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + RALVENIXGameConstants.votingUnlock.ToString () + " Moedas para começar a votar em roupas! Gostaria de fazer isso agora?";
						} else if (RALVENIXGameConstants.currentLanguage == 6) {		//Indonesian
								voteUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin.\nKamu butuh " + RALVENIXGameConstants.votingUnlock.ToString () + " koin untuk memulai voting memilih outfit! Kamu ingin membukanya sekarang?";
						} else {
								voteUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.votingUnlock.ToString () + " coins to start voting for outfits! Would you like to unlock it now?";
						}
                            
						break;
				// WinnerUnlockViaMultiplayer picks the mode. A value of 0 shows a coin price from
				// winnerUnlock with the unlock button. Any other value shows a note that winners
				// unlock with Fashion Events, with only the OK button. onClickUnlockStyleEvent
				// sets winnerUnlocked when this value is 1.
				case "unlockWinner":
						unlockWinner.SetActive (true);
						WinnerCoin.text = "";
						if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 0) {	
								unlockWinnerButton.SetActive (true);
								unlockWinnerOkButton.SetActive (false);
								if (RALVENIXGameConstants.currentLanguage == 1) {			//French
										winnerUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + RALVENIXGameConstants.winnerUnlock.ToString () + " pièces pour voir les gagnants ! Voulez-vous le débloquer maintenant ?";
								} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
										winnerUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.winnerUnlock.ToString () + " coins to see winners! Would you like to unlock it now?";
								} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
										winnerUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + RALVENIXGameConstants.winnerUnlock.ToString () + " Münzen, um den Sieger zu sehen! Möchtest du jetzt freischalten?";
								} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
										winnerUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + RALVENIXGameConstants.winnerUnlock.ToString () + " monete per vedere i vincitori! Vuoi sbloccare l'opzione ora?";
								} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
										winnerUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + RALVENIXGameConstants.winnerUnlock.ToString () + " monedas para ver a los ganadores! ¿Te gustaría desbloquearlo ahora?";
								} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
										winnerUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + RALVENIXGameConstants.winnerUnlock.ToString () + " moedas para ver os vencedores! Gostaria de fazer isso agora?";
								} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
										winnerUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin.\nKamu butuh " + RALVENIXGameConstants.winnerUnlock.ToString () + " koin untuk melihat daftar ";
								} else {
										winnerUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.winnerUnlock.ToString () + " coins to see winners! Would you like to unlock it now?";
								}
						} else {
								if (RALVENIXGameConstants.currentLanguage == 1) {			//French
										winnerUnlockCoin.text = "Les gagnants débloquent avec des événements de style!";
								} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
										winnerUnlockCoin.text = "Winners unlock with Fashion Events!";
								} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
										winnerUnlockCoin.text = "Gewinner werden mit Fashion Events freigeschaltet!";
								} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
										winnerUnlockCoin.text = "I vincitori si sbloccano con Fashion Events!";
								} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
										winnerUnlockCoin.text = "¡Los ganadores se desbloquean con Fashion Events!";
								} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
										winnerUnlockCoin.text = "Os vencedores são desbloqueados com eventos de estilo!";
								} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
										winnerUnlockCoin.text = "Pemenang buka kunci dengan Peristiwa Gaya!";
								} else {
										winnerUnlockCoin.text = "Winners unlock with Fashion Events!";
								}
								// Only the OK button is shown here, because this branch offers
								// nothing to buy.
								unlockWinnerOkButton.SetActive (true);
								unlockWinnerButton.SetActive (false);
						}
						break;

				// Shows the diary button after an events click and the events button otherwise.
				// The second text line offers a level-based route when one is configured: for an
				// events click when multiplayerUnlockViaLevel is non-zero, else for a diary click
				// when SinglePlayeUnlockViaLevel is non-zero.
				case "notEnoughCoin":
						notEnoughCoin.SetActive (true);
						if (MainMenuScript.styleEventClicked) {
								styleDiaryBtn.SetActive (true);
								styleEventBtn.SetActive (false); 
						} else {
								styleDiaryBtn.SetActive (false);
								styleEventBtn.SetActive (true);
						}

						// The events condition is tested first, so if both click flags were true,
						// only the events route text would appear.
						if ((MainMenuScript.styleEventClicked == true) && RALVENIXGameConstants.multiplayerUnlockViaLevel != 0) {
								styleEventText1.gameObject.SetActive (false);
								styleEventText2.gameObject.SetActive (true);
								if (RALVENIXGameConstants.currentLanguage == 1) {			//French
										styleEventText2.text = "OU\nJoues " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " niveaux du Fashion Diary ( Journal de Fashion) afin de déverrouiller ce mode.";
								} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
										styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " levels from Fashion Diary to unlock this mode.";
								} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
										styleEventText2.text = "ODER\nSpielen Sie " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + "-Stufen von Fashion Diary, um diesen Modus zu aktivieren.";
								} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
										styleEventText2.text = "OPPURE\nGioca i livelli " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " da Fashion Diary per sbloccare questa modalità.";
								} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
										styleEventText2.text = "O\njuega niveles " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " de Fashion Diary para desbloquear este modo.";
								} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
										styleEventText2.text = "OU\njogue níveis " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " no Fashion Diary para desbloquear este modo.";
								} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
										styleEventText2.text = "ATAU\n Mainkan tingkat " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " dari Fashion Diary untuk membuka kunci mode ini.";
								} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
										styleEventText2.text = "ИЛИ Играйте в " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " уровнях из Fashion Diary, чтобы разблокировать этот режим.";
								} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
										styleEventText2.text = "VEYA Bu modun kilidini açmak için " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " seviyelerini Moda Günlüğünden oynatın.";
								} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
										styleEventText2.text = "またはスタイルダイアリーから " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " レベルをプレイして、このモードのロックを解除してください。";
								} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
										styleEventText2.text = "或者从设计日记中再玩 " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " 级以解锁此模式";
								} else {
										styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString () + " levels from Fashion Diary to unlock this mode.";
								}
						} else if ((MainMenuScript.styleDiaryClicked == true) && RALVENIXGameConstants.SinglePlayeUnlockViaLevel != 0) {
								styleEventText1.gameObject.SetActive (false);
								styleEventText2.gameObject.SetActive (true);
								if (RALVENIXGameConstants.currentLanguage == 1) {			//French
										styleEventText2.text = "OU\nJoues " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + "niveaux du Fashion Event ( Journal de Fashion) afin de déverrouiller ce mode.";
								} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
										styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " levels from Fashion Event to unlock this mode.";
								} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
										styleEventText2.text = "ODER\nspiele " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " Level aus dem Style-Tagebuch, um diesen Modus.";
								} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
										styleEventText2.text = "OPPURE\nGioca i livelli " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " dagli Eventi di Stile per sbloccare questa modalità.";
								} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
										styleEventText2.text = "O\njuega " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " niveles de Estilo Diario para desbloquear este modo.";
								} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
										styleEventText2.text = "OU\njogue " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " níveis do modo normal para desbloquear esse modo.";
								} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
										styleEventText2.text = "ATAU\n Mainkan " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel + " Fashion Event untuk mendapatkan koin.";
								} else {
										styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString () + " levels from Fashion Event to unlock this mode.";
								}
						} else {	
								// No level-based route applies, so the default first text is shown
								// and the route text is hidden.
								styleEventText1.gameObject.SetActive (true);
								styleEventText2.gameObject.SetActive (false);
						}

						// The price in this message always comes from MainMenuScript.coinAmount,
						// so whoever loads this panel has to store the required amount there
						// first. Example: a balance of 80 and a coinAmount of 250 produce "You've
						// 80 coins.\nYou need 250 coins to unlock this mode."
						if (RALVENIXGameConstants.currentLanguage == 1) {			//French
								notEnoughCoinText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount + " pièces de monnaie pour débloquer ce mode.\n\nOn dirait que tu n'en as pas assez !";
						} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
								notEnoughCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
						} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
								notEnoughCoinText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount + " Münzen, um diesen Modus zu entsperren.\n\nSieht aus, als hättest du nicht genug!";
						} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
								notEnoughCoinText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount + " monete per sbloccare questa modalità.\n\nSembra che tu non ne abbia abbastanza!";
						} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
								notEnoughCoinText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount + " monedas para desbloquear este módulo.\n\n¡Parece que no tienes suficientes!";
						} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
								notEnoughCoinText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount + " moedas para desbloquear este modo.\n\nParece que você não tem o bastante!";
						} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
								notEnoughCoinText.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount + " koin untuk membuka mode ini.\n\n Sepertinya koin kamu masih kurang!";
						} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
								notEnoughCoinText.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет.\nВам нужно иметь " + MainMenuScript.coinAmount + " монет, чтобы разблокировать этот режим.\n\n Кажется у вас недостаточно!";
						} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
								notEnoughCoinText.text = RALVENIXGameConstants.coinBalance + " Altının Var\n" + MainMenuScript.coinAmount + " altın lazım. Bu modu açmak için altın lazım.\n\n Maalesef sende yeterince yok!";
						} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
								notEnoughCoinText.text = "必需品" + RALVENIXGameConstants.coinBalance + "\nあなたは " + MainMenuScript.coinAmount + " こんにちは！外観全体をスタイルしてから送信します。";
						} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
								notEnoughCoinText.text = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币.\n您需要 " + MainMenuScript.coinAmount + " 您没有足够的硬币来解锁此模式！";
						} else {
								notEnoughCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
						}
						break;
				// Rebuilds both dropdowns each time the panel opens. ClearOptions drops the old
				// entries, the option objects are created with English text, changeFeedbackText
				// loads the button and header strings, and the language branch overwrites the
				// labels before the options are added.
				case "feedBack":
						{
								feedBack.SetActive (true);
								gender.ClearOptions ();
								List<Dropdown.OptionData> genderItems = new List<Dropdown.OptionData>();
								Dropdown.OptionData data3 = new Dropdown.OptionData();
								data3.text = "Boy";
								Dropdown.OptionData data2 = new Dropdown.OptionData();
								data2.text = "Girl";
								Dropdown.OptionData data1 = new Dropdown.OptionData();
								data1.text = "CHOOSE";

								age.ClearOptions ();
								List<Dropdown.OptionData> ageItems = new List<Dropdown.OptionData>();
								Dropdown.OptionData ageData1 = new Dropdown.OptionData();
								ageData1.text = "Below 13";
								Dropdown.OptionData ageData2 = new Dropdown.OptionData();
								ageData2.text = "13-16";
								Dropdown.OptionData ageData3 = new Dropdown.OptionData();
								ageData3.text = "17-20";
								Dropdown.OptionData ageData4 = new Dropdown.OptionData();
								ageData4.text = "21 & Above";
								Dropdown.OptionData ageData5 = new Dropdown.OptionData();
								ageData5.text = "CHOOSE";

			
								changeFeedbackText ();
				
								// Only the placeholder, the two gender labels and the outer age
								// ranges are translated. The "13-16" and "17-20" labels stay as
								// built.
								if (RALVENIXGameConstants.currentLanguage == 1) {			//French
										data3.text = "Garçon";
										data2.text = "Fille";
										data1.text = ageData5.text = "CHOISIR";
					
										ageData1.text = "au-dessous 13";
										ageData4.text = "21 par-dessus";

								} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
					
										data3.text = "Boy";
										data2.text = "Girl";
										data1.text = ageData5.text = "CHOOSE";
					
										ageData1.text = "Below 13";
										ageData4.text = "21 & Above";

								} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
										data3.text = "Junge";
										data2.text = "Mädchen";
										data1.text = ageData5.text = "WÄHLEN";
					
										ageData1.text = "Unten 13";
										ageData4.text = "21 & Über";

								} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
										data3.text = "Ragazzo";
										data2.text = "Ragazza";
										data1.text = ageData5.text = "SCEGLI";
					
										ageData1.text = "Sotto 13";
										ageData4.text = "21 & Sopra";
						
								} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
										data3.text = "Chico";
										data2.text = "Chica";
										data1.text = ageData5.text = "ELEGIR";
					
										ageData1.text = "Abajo 13";
										ageData4.text = "21 & Encima";
								} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
										data3.text = "Garoto";
										data2.text = "Menina";
										data1.text = ageData5.text = "ESCOLHER";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
										data3.text = "Pria";
										data2.text = "Wanita";
										data1.text = ageData5.text = "PILIH";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
										data3.text = "Парень";
					
										data2.text = "Девушка";
										data1.text = ageData5.text = "PILIH";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
										data3.text = "Erkek";
										data2.text = "Kız";
										data1.text = ageData5.text = "ВЫБРАТЬ";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
										data3.text = "男の子";
										data2.text = "女の子";
										data1.text = ageData5.text = "選択";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
										data3.text = "男孩";
										data2.text = "女孩";
										data1.text = ageData5.text = "选择";
					
										ageData1.text = "Abaixo 13";
										ageData4.text = "21 & Acima";
								} else {
										data3.text = "Boy";
										data2.text = "Girl";
										data1.text = ageData5.text = "CHOOSE";
					
										ageData1.text = "Di bawah 13";
										ageData4.text = "21 & lebih tinggi";
								}

								// The add order fixes the indices that GetGender reads: 0 is the
								// placeholder, 1 the girl label and 2 the boy label. So value 1
								// maps to "F" and value 2 to "M".
								genderItems.Add (data1);
								genderItems.Add (data2);
								genderItems.Add (data3);
								// The value is set to 0 before the options are added, and
								// RefreshShownValue then redraws the caption so the placeholder
								// shows as selected.
								gender.value = 0;
								gender.AddOptions (genderItems);
								gender.RefreshShownValue ();

								// Age indices work the same way: 0 placeholder, 1 under 13, 2
								// 13-16, 3 17-20 and 4 for 21 and over. These match GetAge's
								// results from "Below13" to "Above21".
								ageItems.Add (ageData5);
								ageItems.Add (ageData1);
								ageItems.Add (ageData2);
								ageItems.Add (ageData3);
								ageItems.Add (ageData4);
								age.value = 0;
								age.AddOptions (ageItems);
								age.RefreshShownValue ();
								break;
						}
				// Shows a congratulation that quotes the current LevelBonus in a phrasing chosen
				// at random, and logs the level count and the bonus value. No coins are credited
				// here; getBonus does that.
				case "levelBonus":
						{
								levelBonus.SetActive (true);
								// A new System.Random is created on each open. Next(1, 4) returns
								// 1, 2 or 3, which selects the message case below.
								System.Random random = new System.Random ();
								int i = random.Next (1, 4);
								// LevelsPlayed and LevelBonus are logged as they stand when the
								// panel opens, before any claim changes them.
								GAHelper.LogFireBaseEvent ("claim_bonus", "level", RALVENIXGameConstants.LevelsPlayed, false);
								GAHelper.LogFireBaseEvent ("claim_bonus", "coin_value", RALVENIXGameConstants.LevelBonus, true);
								switch (i) {
								case 1:
										if (RALVENIXGameConstants.currentLanguage == 1) {			//French
												BonusCoinText.text = "Toutes nos félicitations!\n Vous avez reçu " + RALVENIXGameConstants.LevelBonus.ToString () + " pièces pour un travail bien fait!";
										} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
												BonusCoinText.text = "Congratulations!\n You've been awarded " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for a job well done!";
										} else if (RALVENIXGameConstants.currentLanguage == 5) {//German
												BonusCoinText.text = "Herzlichen Glückwunsch!\n Du bekommst  " + RALVENIXGameConstants.LevelBonus.ToString () + " Münzen für einen Job, sehr gut!";
										} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
												BonusCoinText.text = "Congratulazioni!\n Hai ottenuto " + RALVENIXGameConstants.LevelBonus.ToString () + " monete per un lavoro ben fatto!";
										} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
												BonusCoinText.text = "¡Felicidades!\n ¡Has sido recompensado con " + RALVENIXGameConstants.LevelBonus.ToString () + " monedas por un trabajo bien hecho!";
										} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
												BonusCoinText.text = "Parabéns!\n Você recebeu " + RALVENIXGameConstants.LevelBonus.ToString () + " Moedas por um trabalho bem feito!";
										} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
												BonusCoinText.text = "Selamat!\n Kamu telah meraih " + RALVENIXGameConstants.LevelBonus.ToString () + " koin atas keberhasilanmu!";
										} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
												BonusCoinText.text = "Поздравляем! \n Вы были награждены " + RALVENIXGameConstants.LevelBonus.ToString () + " монетами за хорошо выполненную работу!";
										} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
												BonusCoinText.text = "Tebrikler! \n İyi yapılan bir iş için size " + RALVENIXGameConstants.LevelBonus.ToString () + " jeton verildi!";
										} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
												BonusCoinText.text = "おめでとうございます。\nあなたは、よくやった仕事に対して" + RALVENIXGameConstants.LevelBonus.ToString () + "コインを獲得しました！";
										} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
												BonusCoinText.text = "恭喜！\n你已经获得了" + RALVENIXGameConstants.LevelBonus.ToString () + "金币，干得好！";
										} else {
												BonusCoinText.text = "Congratulations!\n You've been awarded " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for a job well done!";
										}
										break;
								case 2:
										if (RALVENIXGameConstants.currentLanguage == 1) {			//French
												BonusCoinText.text = "Superbe!\n Vous venez de gagner " + RALVENIXGameConstants.LevelBonus.ToString () + " pièces pour un style incroyable!";
										} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
												BonusCoinText.text = "Superb!\n You just earned " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for amazing styling!";
										} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
												BonusCoinText.text = "Klasse!\n Du hast gerade " + RALVENIXGameConstants.LevelBonus.ToString () + " Münzen für ein unglaubliches Styling verdient!";
										} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
												BonusCoinText.text = "Superbo!\n Hai appena guadagnato " + RALVENIXGameConstants.LevelBonus.ToString () + " monete per uno stile meraviglioso!";
										} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
												BonusCoinText.text = "¡Impresionante!\n ¡Acabas de ganar " + RALVENIXGameConstants.LevelBonus.ToString () + " monedas por tu genial estilo!";
										} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
												BonusCoinText.text = "Soberbo!\n Você acabou de ganhar " + RALVENIXGameConstants.LevelBonus.ToString () + " Moedas por um modelito maravilhoso!";
										} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
												BonusCoinText.text = "Keren!\n Kamu telah mendapatkan " + RALVENIXGameConstants.LevelBonus.ToString () + " koin untuk styling yang sensasional!";
										} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
												BonusCoinText.text = "Превосходно! \n Вы только что заработали " + RALVENIXGameConstants.LevelBonus.ToString () + " монет за потрясающий стиль!";
										} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
												BonusCoinText.text = "Süper! \n Harika bir stil için az önce " + RALVENIXGameConstants.LevelBonus.ToString () + " jeton kazandın!";
										} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
												BonusCoinText.text = "素晴らしい！\nあなたは素晴らしいスタイルのために" + RALVENIXGameConstants.LevelBonus.ToString () + "コインを獲得しました！";
										} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
												BonusCoinText.text = "精湛！\n你刚刚获得" + RALVENIXGameConstants.LevelBonus.ToString () + "硬币的惊人造型！";
										} else {
												BonusCoinText.text = "Superb!\n You just earned " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for amazing styling!";
										}
										break;
								case 3:
										if (RALVENIXGameConstants.currentLanguage == 1) {			//French
												BonusCoinText.text = "Génial!\n C'était un super style ! Voici " + RALVENIXGameConstants.LevelBonus.ToString () + " pièces pour vous!";
										} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
												BonusCoinText.text = "Wow!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for you!";
										} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
												BonusCoinText.text = "WOW!\n Was für ein unglaubliches Styling! Hier sind " + RALVENIXGameConstants.LevelBonus.ToString () + " Münzen für dich!";
										} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
												BonusCoinText.text = "Wow!\n Questo sì che era un gran look! Ecco " + RALVENIXGameConstants.LevelBonus.ToString () + " monete per te!";
										} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
												BonusCoinText.text = "¡Guau!\n ¡Eso ha sido un diseño muy bueno! ¡Ten estas " + RALVENIXGameConstants.LevelBonus.ToString () + " monedas, para ti!";
										} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
												BonusCoinText.text = "Uau!\n Isso foi excelente! Aqui estão " + RALVENIXGameConstants.LevelBonus.ToString () + " moedas para você!";
										} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
												BonusCoinText.text = "Wah!\n Wah, bagus stylingnya! Ini " + RALVENIXGameConstants.LevelBonus.ToString () + " koin untukmu!";
										} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
												BonusCoinText.text = "Вау! \n Это было великолепно! Вот тебе " + RALVENIXGameConstants.LevelBonus.ToString () + " монет!";
										} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
												BonusCoinText.text = "Vay! \n Harika bir tarzdı! İşte sizin için " + RALVENIXGameConstants.LevelBonus.ToString () + " jeton!";
										} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
												BonusCoinText.text = "うわー！\n それは素晴らしいスタイリングでした！これがあなたのための" + RALVENIXGameConstants.LevelBonus.ToString () + "コインです！";
										} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
												BonusCoinText.text = "哇！\n那很棒的造型！这里有" + RALVENIXGameConstants.LevelBonus.ToString () + "金币给你！";
										} else {
												BonusCoinText.text = "Wow!\n That was great styling! Here's " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for you!";
										}
										break;
								case 4:
										if (RALVENIXGameConstants.currentLanguage == 1) {			//French
												BonusCoinText.text = "Bon travail!\n Voici " + RALVENIXGameConstants.LevelBonus.ToString () + " pièces pour un style génial!";
										} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
												BonusCoinText.text = "Good Job!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for some great styling!";
										} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
												BonusCoinText.text = "Gute Arbeit!\n Hier sind " + RALVENIXGameConstants.LevelBonus.ToString () + " Münzen für ein großartiges Styling!";
										} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
												BonusCoinText.text = "Ottimo lavoro!\n Ecco " + RALVENIXGameConstants.LevelBonus.ToString () + " monete per uno stile grandioso!";
										} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
												BonusCoinText.text = "¡Buen trabajo!\n ¡Ten estas " + RALVENIXGameConstants.LevelBonus.ToString () + " monedas para que hagas diseños geniales!";
										} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
												BonusCoinText.text = "Bom trabalho!\n Aqui estão " + RALVENIXGameConstants.LevelBonus.ToString () + " Moedas pelo seu trabalho excelente!";
										} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
												BonusCoinText.text = "Kerja bagus!\n Ini " + RALVENIXGameConstants.LevelBonus.ToString () + " koin kamu dapat atas stylingnya yang begitu hebat!";
										} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
												BonusCoinText.text = "Хорошая работа! \n Вот " + RALVENIXGameConstants.LevelBonus.ToString () + " монет за отличный дизайн!";
										} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
												BonusCoinText.text = "İyi İş! \n İşte bazı harika stiller için " + RALVENIXGameConstants.LevelBonus.ToString () + " jeton!";
										} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
												BonusCoinText.text = "おめでとう！\nこれは素晴らしいスタイリングのための" + RALVENIXGameConstants.LevelBonus.ToString () + "コインです。";
										} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
												BonusCoinText.text = "干得好！\n这里有" + RALVENIXGameConstants.LevelBonus.ToString () + "个硬币，适合各种造型！";
										} else {
												BonusCoinText.text = "Good Job!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString () + " coins for some great styling!";
										}
										break;
								}
								break;
						}
                // addWinnerTab builds the list entries before the panel is activated, so the
                // entries are already in place when it becomes visible.
                case "winnersList":
                        {
                                addWinnerTab ();
                                winnerList.SetActive (true);
                                break;
                        }

				}

		}

		/// <summary>
		/// Parses the JSON strings RALVENIXGameConstants.feedbackButtonText and feedbackPopupText
		/// with SimpleJSON, caches the nodes on GameDatas.instance, and reads the entry under a
		/// two-letter key. Codes map as 0 en, 1 fr, 2 it, 3 es, 4 pt, 5 de and 6 id, and any other
		/// code reads "en". Example: code 5 reads ["de"] from both objects.
		/// </summary>
		public void changeFeedbackText ()
		{
				// The strings are parsed again on every call, so a changed string in
				// RALVENIXGameConstants shows the next time the feedback panel opens.
				GameDatas.instance.feedbackButton = JSON.Parse (RALVENIXGameConstants.feedbackButtonText);
				GameDatas.instance.feedbackPopup = JSON.Parse (RALVENIXGameConstants.feedbackPopupText);
				if (RALVENIXGameConstants.currentLanguage == 1) {			//French
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["fr"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["fr"];
				} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["en"];
				} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["de"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["de"];
				} else if (RALVENIXGameConstants.currentLanguage == 2) {		//Italian
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["it"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["it"];
				} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["es"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["es"];
				} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["pt"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["pt"];
				} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["id"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["id"];
				}
				else {
						feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];
						feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup ["en"];
				}
		}

		/// <summary>
		/// Changes only the sprite on the button's Image. Update sets interactable separately, so a
		/// caller wanting both the greyed look and a disabled button has to do both.
		/// </summary>
		public void ChangeSubmitButtonSprite (bool isInteractable)
		{
				if (isInteractable) {
						submitButton.GetComponent<Image> ().sprite = submitButtonSprite;
				} else {
						submitButton.GetComponent<Image> ().sprite = submitButtonGraySprite;
				}
		}




		/// <summary>
		/// On a successful network check, unloads the popup and opens ShowCaseBrandURL with
		/// Application.OpenURL. When the check fails, nothing else happens here.
		/// </summary>
		public void openBrandForm ()
		{
				if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
						GameMethods.unloadAdditive ("PopUp");
						Application.OpenURL (RALVENIXGameConstants.ShowCaseBrandURL);
				}
		}

		/// <summary>
		/// Writes the diary unlock prompt into styleEventUnlockCoin from coinBalance and
		/// MainMenuScript.coinAmount. Codes 0 to 6 have their own sentence, and any other code gets
		/// English.
		/// </summary>
		public void manageTextStyleDiary ()
		{
				if (RALVENIXGameConstants.currentLanguage == 1) {			//French
						styleEventUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount.ToString () + " pièces pour débloquer des Fashion Journal ! Voulez-vous le débloquer maintenant ?\t";
				} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
						styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString () + " coins to unlock Fashion Diary! Would you like to unlock it now?";
				} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
						styleEventUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount.ToString () + " Münzen, um Fashion-Diary freizuschalten! Möchtest du jetzt freischalten?";
				} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
						styleEventUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount.ToString () + " monete per sbloccare gli Fashion Diary! Vuoi sbloccare l'opzione ora?";
				} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
						styleEventUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount.ToString () + " monedas para desbloquear Diário do estilo! ¿Te gustaría desbloquearlo ahora?";
				} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
						styleEventUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount.ToString () + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
				} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
						styleEventUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount.ToString () + " koin untuk membuka Fashion Diary! Kamu ingin membukanya sekarang?";
				} else {
						styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString () + " coins to unlock Fashion Diary! Would you like to unlock it now?";
				}
		}

		/// <summary>
		/// Works like manageTextStyleDiary for the events prompt, but has sentences for codes 0 to
		/// 10.
		/// </summary>
		public void manageTextStyleEvent ()
		{
				if (RALVENIXGameConstants.currentLanguage == 1) {			//French
						styleEventUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount.ToString () + " pièces pour débloquer des événements de style ! Voulez-vous le débloquer maintenant ?\t";
				} else if (RALVENIXGameConstants.currentLanguage == 0) {		//English
						styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString () + " coins to unlock Fashion Events! Would you like to unlock it now?";
				} else if (RALVENIXGameConstants.currentLanguage == 5) {	//German
						styleEventUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount.ToString () + " Münzen, um Fashion-Events freizuschalten! Möchtest du jetzt freischalten?";
				} else if (RALVENIXGameConstants.currentLanguage == 2) {	//Italian
						styleEventUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount.ToString () + " monete per sbloccare gli Eventi di Stile! Vuoi sbloccare l'opzione ora?";
				} else if (RALVENIXGameConstants.currentLanguage == 3) {	//Spanish
						styleEventUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount.ToString () + " monedas para desbloquear Eventos de Estilo! ¿Te gustaría desbloquearlo ahora?";
				} else if (RALVENIXGameConstants.currentLanguage == 4) {	//Portugese
						styleEventUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount.ToString () + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
				} else if (RALVENIXGameConstants.currentLanguage == 6) {	//Indonesian
						styleEventUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount.ToString () + " koin untuk membuka Fashion Event! Kamu ingin membukanya sekarang?";
				} else if (RALVENIXGameConstants.currentLanguage == 7) {	//Russian
						styleEventUnlockCoin.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет.\nnНеобходимо " + MainMenuScript.coinAmount.ToString () + " монет, чтобы разблокировать Стильные Мероприятия! Хотите разблокировать сейчас?";
				} else if (RALVENIXGameConstants.currentLanguage == 8) {	//Turkish
						styleEventUnlockCoin.text = RALVENIXGameConstants.coinBalance + " Altının var.\nStil Etkinlikleri'ni açmak için " + MainMenuScript.coinAmount.ToString () + " altın lazım! Şimdi açmak ister misin?";
				} else if (RALVENIXGameConstants.currentLanguage == 9) {	//JAPANESE
						styleEventUnlockCoin.text = RALVENIXGameConstants.coinBalance + " 個のコインがあります。\nスタイルイベントのロックを解除するには " + MainMenuScript.coinAmount.ToString () + " 個のコインが必要です。今すぐアンロックしますか？";
				} else if (RALVENIXGameConstants.currentLanguage == 10) {	//CHINESE
						styleEventUnlockCoin.text = "您有 " + RALVENIXGameConstants.coinBalance + " 硬币。\n您需要 " + MainMenuScript.coinAmount.ToString () + " 硬币才能开始为造型投票！您想要解锁码？";
				} else {
						styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString () + " coins to unlock Fashion Events! Would you like to unlock it now?";
				}
		}

		/// <summary>
		/// Only logs and unloads the popup. It resets no flags and does not re-show the main menu
		/// panel, unlike closeUnlockPopup.
		/// </summary>
		public void closeMultiPlayerUnlockedPopup ()
		{
				Debug.Log ("CLICKED");
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// Asks ScrollerClass to lay out one entry for each item in GameDatas.instance.resultXML,
		/// under resultHolder and using resultPrefab.
		/// </summary>
		public void addWinnerTab ()
		{
                ScrollerClass.instance.alignButtons(resultHolder, resultPrefab, GameDatas.instance.resultXML.Count, "winnerList");
		}

		#region Coins

		/// <summary>
		/// Adds MainMenuScript.instance.totalReward to the balance and to both earned totals, calls
		/// ClaimPrize, sends analytics and then refreshes one coin label. It reads
		/// MainMenuScript.instance without a null check, so the main menu script has to exist.
		/// Example: a balance of 300 and a reward of 50 leave coinBalance at 350 and add 50 to
		/// coinsEarnedOverall and EarnedCoin.
		/// </summary>
		public void getReward ()
		{
				RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance + MainMenuScript.instance.totalReward;
				OnlineAPIHelper.instance.ClaimPrize ();
                                
				RALVENIXGameConstants.coinsEarnedOverall = RALVENIXGameConstants.coinsEarnedOverall + MainMenuScript.instance.totalReward;
                                
				RALVENIXGameConstants.EarnedCoin = RALVENIXGameConstants.EarnedCoin + MainMenuScript.instance.totalReward;
                                
				// The event and the total_coins_earned property both receive only this reward
				// amount, while total_coins_balance receives the new balance.
				GAHelper.LogFireBaseEvent ("total_coins_earned", "event_result", MainMenuScript.instance.totalReward, true);
				GAHelper.UserProperty ("total_coins_earned", MainMenuScript.instance.totalReward);
				GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);

                // Labels are tried in a fixed order and only the first match is updated: the
                // Ingame scene, detected by scene name, then the score screen, the profile page
                // and finally the main menu.
                if (SceneManager.GetActiveScene().name == "Ingame")
                {
                    InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
                }
                else if (ScoreHandlerScript.instance != null)
                {
                    ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
                }
                else if (ProfilePage.instance != null)
                {
                    ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
                }
                else
                {
                    MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
                }
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// GRACEPLAY_SHOWN was already saved when the panel opened, so closing only unloads the
		/// popup.
		/// </summary>
		public void onGracePlayPanelClick ()
		{
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// Adds the current LevelBonus to the balance and to both earned totals, then raises
		/// LevelBonus by BonusIncrement for the next claim. Example: a bonus of 50 with an
		/// increment of 10 adds 50 coins and leaves the next bonus at 60.
		/// </summary>
		public void getBonus ()
		{
				RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance + RALVENIXGameConstants.LevelBonus;

				RALVENIXGameConstants.coinsEarnedOverall = RALVENIXGameConstants.coinsEarnedOverall + RALVENIXGameConstants.LevelBonus;
                
				RALVENIXGameConstants.EarnedCoin = RALVENIXGameConstants.EarnedCoin + RALVENIXGameConstants.LevelBonus;
                
				RALVENIXGameConstants.LevelBonus = RALVENIXGameConstants.LevelBonus + RALVENIXGameConstants.BonusIncrement;
                
				// These calls run after the increment, so they receive the raised value, which is
				// 60 in the example above.
				GAHelper.LogFireBaseEvent ("total_coins_earned", "bonus", RALVENIXGameConstants.LevelBonus, true);
				GAHelper.UserProperty ("total_coins_earned", RALVENIXGameConstants.LevelBonus);
				GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
				// Unlike getReward, this writes straight to ScoreHandlerScript.instance with no
				// check, so the score screen has to be loaded.
				ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// Closes without crediting anything, and LevelBonus stays as it was.
		/// </summary>
		public void closeBonus ()
		{
				GameMethods.unloadAdditive ("PopUp");
		}
		#endregion

		#region Feedback
		/// <summary>
		/// Logs the dismissal and leaves the closing to BackButtonScript instead of unloading the
		/// popup directly.
		/// </summary>
		public void feedbackLaterClick ()
		{
				GAHelper.LogEvent ("Feedback - Later", "Tap");
				BackButtonScript.instance.backButtonPressed ();
		}

		/// <summary>
		/// Application.internetReachability reports only whether a network is available, not
		/// whether the server answers. With a connection, the form is sent and both dropdowns are
		/// reset to their placeholders. Without one, the NoInternet scene is loaded and the typed
		/// text is kept.
		/// </summary>
		public void feedbacSubmitClick ()
		{
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						sendfeedback (feedbackText.text, RALVENIXGameConstants.feedbackGameId);
                        // Resetting here does not change the request, because sendfeedback has
                        // already copied the gender and age into the form.
                        gender.value = 0;
                        age.value = 0;
				} else {
						GameMethods.loadAdditive ("NoInternet", string.Empty);
				}
		}

		/// <summary>
		/// Maps the gender index to a code: 1 gives "F" and 2 gives "M". The placeholder 0, or any
		/// other index, gives "X".
		/// </summary>
		private string GetGender ()
		{
				if (gender.value == 1) {
						return "F";
				} else if (gender.value == 2) {
						return "M";
				}
				return "X";
		}

		/// <summary>
		/// Maps the age index to a bucket name, for example index 3 to "17-20". Index 0, or any
		/// index outside 1 to 4, gives "NONE".
		/// </summary>
		private string GetAge ()
		{
				if (age.value == 1) {
						return "Below13";
				} else if (age.value == 2) {
						return "13-16";
				} else if (age.value == 3) {
						return "17-20";
				} else if (age.value == 4) {
						return "Above21";
				}
				return "NONE";
		}

		/// <summary>
		/// Logs age and gender, then posts a form to uploadurl with game_id, feedback, gender,
		/// age_group, the app version and the device model. The WWW request starts as soon as it is
		/// constructed, and the coroutine only waits for it to finish.
		/// </summary>
		public void sendfeedback (string feedback, string gameid)
		{
				GAHelper.LogEvent ("Feedback - Submit", "Age", GetAge (), 1);
				GAHelper.LogEvent ("Feedback - Submit", "Gender", GetGender (), 1);
				WWWForm form = new WWWForm ();		
				form.AddField ("game_id", gameid);
				form.AddField ("feedback", feedback);
				form.AddField ("gender", GetGender ());
				form.AddField ("age_group", GetAge ());
				form.AddField ("v", Application.version);
				form.AddField ("device", SystemInfo.deviceModel);
				WWW www = new WWW (uploadurl, form);
				StartCoroutine (startupdating (www));
		}

		/// <summary>
		/// Shows an Android progress dialog, waits for the request and hides the dialog. On success
		/// it shows a toast and calls Close, which also logs an asset-bundle Later event and stops
		/// downloads; on error it only logs. In both cases the text box is cleared, the gender is
		/// logged again, and a loaded score screen is notified.
		/// </summary>
		IEnumerator startupdating (WWW www)
		{
				EtceteraAndroid.showProgressDialog ("Please Wait!", "Sending Feedback..");
				// Read before feedbacSubmitClick resets the dropdowns, for the analytics below.
				string gender = GetGender ();
				// Yielding a WWW suspends the coroutine until the request either completes or
				// fails.
				yield return www;
				EtceteraAndroid.hideProgressDialog ();
				// A null error means success; the response body is only written to the log.
				if (www.error == null) {
						Debug.Log ("WWW Ok!: " + www.text);
						EtceteraAndroid.showToast ("Your Feedback was submitted.", false);
						Close ();
				} else {
						Debug.Log ("WWW Error: " + www.error);
				}
				// The text is cleared even after a failed send, so a retry means typing it again.
				feedbackText.text = string.Empty;
				GAHelper.LogEvent ("Feedback - Submit", "Gender", gender, 1);
				if (ScoreHandlerScript.instance != null) {
						ScoreHandlerScript.instance.onFeedBackSubmitClick ();
				}
		}

		#endregion
		/// <summary>
		/// Dismisses the confirmation and leaves the download running.
		/// </summary>
		public void onDownloadNoClick ()
		{
				cancelDownload.SetActive (false);
		}

		/// <summary>
		/// Confirms the cancel. It unloads the popup, clears RALVENIXGameConstants.isLoading and
		/// stops AssetDownloadHelper's pending calls, without the analytics event that Close sends.
		/// </summary>
		public void onDownloadYesClick ()
		{
				GameMethods.unloadAdditive ("PopUp");
				RALVENIXGameConstants.isLoading = false;
				AssetDownloadHelper.instance.stopallcalls ();
		}

		/// <summary>
		/// General close for the popup. It logs a Later event, clears isFeedbackOpen and isLoading,
		/// stops any asset download and unloads the popup. It does all of this even when no
		/// download is running, for example after a successful feedback send.
		/// </summary>
		public void Close ()
		{
				if (InGameScript.instance != null) {
						GAHelper.LogEvent ("Asset Bundle", "Later", "Gameplay Screen", 1);
				} else {
						GAHelper.LogEvent ("Asset Bundle", "Later", "Auto", 1);
				}
				isFeedbackOpen = false;
				RALVENIXGameConstants.isLoading = false;
				AssetDownloadHelper.instance.stopallcalls ();
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// Logs the tap and, only when the network check passes, puts the alert into its
		/// downloading state and starts AssetDownloadHelper.DownloadAllAssets.
		/// </summary>
		public void downloadAssets ()
		{
				if (InGameScript.instance != null) {
						GAHelper.LogEvent ("Asset Bundle", "Update Now", "Gameplay Screen", 1);
				} else {
						GAHelper.LogEvent ("Asset Bundle", "Update Now", "Auto", 1);
				}

				if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
						downloadButton.interactable = false;
						cancelbutton.gameObject.SetActive (true);
						downloadButton.gameObject.SetActive (false);
						progressBar.gameObject.SetActive (true);
						fillingArea.SetActive (false);
						loadingText.text = string.Empty;
						AssetDownloadHelper.instance.DownloadAllAssets ();
				}
		}

		/// <summary>
		/// Only asks for confirmation; the download keeps running until onDownloadYesClick.
		/// </summary>
		public void stopDownload ()
		{
				cancelDownload.SetActive (true);
		}

		/// <summary>
		/// Buys the diary with coins. With enough balance it logs the unlock, subtracts
		/// SinglePlayeUnlock, adds the price to totalCoinSpent, sets SinglePlayerUnlocked, unloads
		/// the popup and refreshes the main menu. Otherwise it reopens the popup on the
		/// notEnoughCoin panel. In both cases one coin label is refreshed afterwards.
		/// </summary>
		public void onClickUnlockStyleDiary ()
		{
				// The comparison is >=, so an exact balance is enough and leaves zero. For
				// example, 500 coins against a price of 500 leaves 0.
				if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.SinglePlayeUnlock) {
						GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "style_diary", false);
						if (GameDatas.instance.onlineContest) {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_events", false);
								// The logged level depends on the mode. Online contests parse
								// EventCount and add one, so "4" logs 5; offline play logs
								// contestId plus one.
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", int.Parse (GameDatas.instance.EventCount) + 1, false);
								}
						} else {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_diary", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
								}
						}
						// The coin source is tagged bought when purchased coins reach 80% of the
						// price. For a price of 500, that means a BoughtCoin of 400 or more.
						// BoughtCoin itself is not reduced by the purchase.
						if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.SinglePlayeUnlock * 0.8f) {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "bought", false);
						} else {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "earned", false);
						}

						RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance - RALVENIXGameConstants.SinglePlayeUnlock; 

						// coins_used reports the price, and coin_balance reports the balance after
						// the deduction.
						GAHelper.LogFireBaseEvent ("unlock_chapter", "coins_used", RALVENIXGameConstants.SinglePlayeUnlock, false);
						GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, false);
						GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
						GAHelper.LogEvent ("Unlock - SD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
						GAHelper.LogEvent ("Unlock - SD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
						GAHelper.LogEvent ("Unlock - SD", "Unlock Through", "Coins", 1);
						// totalCoinSpent grows by the price and is then pushed as a user property.
						RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.SinglePlayeUnlock;
						GAHelper.UserProperty ("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
                
						GAHelper.spendVirtualCurrency (RALVENIXGameConstants.SinglePlayeUnlock, "unlock_style_diary");
						// The flag is set before checkForUnlock is called below, so that call sees
						// the diary as unlocked.
						RALVENIXGameConstants.SinglePlayerUnlocked = true;
						GameMethods.unloadAdditive ("PopUp");
						// The main menu is hidden and asked to recheck unlocks only when it is
						// loaded.
						if (MainMenuScript.instance != null) {
							MainMenuScript.instance.mainMenuPanel.SetActive (false);
							MainMenuScript.instance.checkForUnlock ();
						}
				} else {
						
						GameMethods.unloadAdditive ("PopUp");
			// Reloading the popup with the notEnoughCoin key shows the shortage panel, which takes
			// its price from MainMenuScript.coinAmount.
			GameMethods.loadAdditive ("PopUp", "notEnoughCoin"); 
				}

                // Uses the same label order as getReward, except that gameplay is detected by
                // InGameScript.instance rather than by scene name.
                if (InGameScript.instance != null)
                {
						InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ScoreHandlerScript.instance != null)
                {
					ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ProfilePage.instance != null)
                {
                        ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
                }
				else if (MainMenuScript.instance != null) {
					MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				}
				// The diary is opened on both paths through MainMenuScript.instance when the main
				// menu is loaded.
				if (MainMenuScript.instance != null)
						MainMenuScript.instance.onClickStyleDiary ();
	}

		
		/// <summary>
		/// Follows the same purchase flow as onClickUnlockStyleDiary, using multiplayerUnlock and
		/// multiPlayerUnlocked. It also reports the purchase to EvreToWrapper. When
		/// WinnerUnlockViaMultiplayer is 1, it unlocks winners in the same step, which matches the
		/// note shown by the unlockWinner panel.
		/// </summary>
		public void onClickUnlockStyleEvent ()
		{
				if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock) {

						GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "style_events", false);
						if (GameDatas.instance.onlineContest)
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_events", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", int.Parse (GameDatas.instance.EventCount) + 1, false);
								}
						}
						else
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_diary", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
								}
						}
						// Same 80% rule as above: a price of 1000 counts as bought from 800
						// purchased coins upward.
						if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.multiplayerUnlock * 0.8f) {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "bought", false);
						} else {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "earned", false);
						}
						RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance - RALVENIXGameConstants.multiplayerUnlock; 
						GAHelper.LogFireBaseEvent ("unlock_chapter", "coins_used", RALVENIXGameConstants.multiplayerUnlock, false);
						GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, true);
						GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
						GAHelper.LogEvent ("Unlock - SE", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
						GAHelper.LogEvent ("Unlock - SE", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
						GAHelper.LogEvent ("Unlock - SE", "Unlock Through", "Coins", 1);
						RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.multiplayerUnlock;
						GAHelper.UserProperty ("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
						GAHelper.spendVirtualCurrency (RALVENIXGameConstants.multiplayerUnlock, "unlock_style_events");
						RALVENIXGameConstants.multiPlayerUnlocked = true;
                        EvreToWrapper.instance.ConversionOnMultiplayerUnlocked(RALVENIXGameConstants.multiplayerUnlock, "chapter_select");
						if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1) {
								RALVENIXGameConstants.winnerUnlocked = true;

						}
						GameMethods.unloadAdditive ("PopUp");
						if (MainMenuScript.instance != null)
						{
							MainMenuScript.instance.mainMenuPanel.SetActive(false);
							MainMenuScript.instance.checkForUnlock();
						}
				} else {
						GameMethods.unloadAdditive ("PopUp");
						GameMethods.loadAdditive ("PopUp", "notEnoughCoin"); 
				}

                if (InGameScript.instance != null)
                {
						InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ScoreHandlerScript.instance != null)
                {
				ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ProfilePage.instance != null)
                {
                        ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
                }
				else if (MainMenuScript.instance != null) {
					MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				}
				// Fashion Events are opened on both paths through MainMenuScript.instance when
				// the main menu is loaded.
				if (MainMenuScript.instance != null)
						MainMenuScript.instance.onClickOnlineEvents ();
		}

		/// <summary>
		/// Unloads the Loading scene and then the popup, so both overlays close with a single tap.
		/// </summary>
		public void HIDELOADING(){
				GameMethods.unloadAdditive ("Loading");
				GameMethods.unloadAdditive ("PopUp");
		}
        /// <summary>
        /// Clears every open-on-load and clicked flag, then sets only the event ones, together with
        /// fromIngame and onlineContest, before calling BackButtonScript.showStyleEvents. Clearing
        /// first ensures no earlier request stays set alongside the new one.
        /// </summary>
        public void onclickPlayNow()
        {
				MainMenuScript.doOpenWinner = false;
				MainMenuScript.doOpenVoting = false;
				MainMenuScript.doOpenStyleEvent = false;
				MainMenuScript.doOpenStyleDiary = false;
				RALVENIXGameConstants.clickedOnStyleEvent=false;
				RALVENIXGameConstants.clickedOnStyleDiary=false;
				RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
				RALVENIXGameConstants.clickedOnWinners=false;
				MainMenuScript.fromIngame = true;
				GameDatas.instance.onlineContest = true;
				RALVENIXGameConstants.clickedOnStyleEvent=true;
				BackButtonScript.instance.showStyleEvents ();
        }

		/// <summary>
		/// Switches to offline mode and leaves only the diary request flags set. It then unloads
		/// ScoreScene and the popup, resets the FirstStyleDiary preference to 0 and changes to the
		/// MainMenu scene. The flags are static, so they carry the request across the scene change.
		/// </summary>
		public void onClickPlayNowSTYLEDIARY()
        {
				GameDatas.instance.onlineContest = false;
				
				MainMenuScript.doOpenWinner = false;
				MainMenuScript.doOpenVoting = false;
				MainMenuScript.doOpenStyleEvent = false;
				MainMenuScript.doOpenStyleDiary = false;
				RALVENIXGameConstants.clickedOnStyleEvent=false;
				RALVENIXGameConstants.clickedOnStyleDiary=false;
				RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
				RALVENIXGameConstants.clickedOnWinners=false;

				RALVENIXGameConstants.clickedOnStyleDiary=true;
				MainMenuScript.doOpenStyleDiary = true;
				SceneManager.UnloadScene ("ScoreScene");
				GameMethods.unloadAdditive ("PopUp");
				MainMenuScript.doOpenStyleEvent = false;
				PlayerPrefs.SetInt ("FirstStyleDiary", 0);
				GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		}
		/// <summary>
		/// Like onClickPlayNowSTYLEDIARY, but stays in the current scene. It logs the tap, sets the
		/// diary flags and calls MainMenuScript.instance.onClickStyleDiary directly, so the main
		/// menu has to be loaded.
		/// </summary>
		public void onClickSTYLEDIARY()
        {
				GAHelper.LogEvent ("Select Level", "Tap");
				GameDatas.instance.onlineContest = false;
				
				MainMenuScript.doOpenWinner = false;
				MainMenuScript.doOpenVoting = false;
				MainMenuScript.doOpenStyleEvent = false;
				MainMenuScript.doOpenStyleDiary = false;
				RALVENIXGameConstants.clickedOnStyleEvent=false;
				RALVENIXGameConstants.clickedOnStyleDiary=false;
				RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
				RALVENIXGameConstants.clickedOnWinners=false;

				RALVENIXGameConstants.clickedOnStyleDiary=true;
				GameMethods.unloadAdditive ("PopUp");
				MainMenuScript.doOpenStyleDiary = true;
				MainMenuScript.instance.onClickStyleDiary ();
        }
		
		/// <summary>
		/// The events counterpart of onClickSTYLEDIARY. It sets onlineContest and doOpenStyleEvent
		/// and calls onClickOnlineEvents directly, so it also needs MainMenuScript.instance.
		/// </summary>
		public void onClickSTYLEEVENT()
        {
				GAHelper.LogEvent ("Select Level", "Tap");
				GameDatas.instance.onlineContest = true;
				
				MainMenuScript.doOpenWinner = false;
				MainMenuScript.doOpenVoting = false;
				MainMenuScript.doOpenStyleEvent = false;
				MainMenuScript.doOpenStyleDiary = false;
				RALVENIXGameConstants.clickedOnStyleEvent=false;
				RALVENIXGameConstants.clickedOnStyleDiary=false;
				RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
				RALVENIXGameConstants.clickedOnWinners=false;
				
				RALVENIXGameConstants.clickedOnStyleDiary=true;
				GameMethods.unloadAdditive ("PopUp");
				MainMenuScript.doOpenStyleEvent = true;
				MainMenuScript.instance.onClickOnlineEvents ();
        }

		/// <summary>
		/// Follows the same purchase flow for voting, using votingUnlock and votingUnlocked, but
		/// logs no coins_used event. Afterwards it opens voting through the main menu when that is
		/// loaded. Otherwise it sets clickedOnVoteOtherEvent and changes to MainMenu, and the
		/// static flag carries the request across the load.
		/// </summary>
		public void onClickUnlockVote ()
		{
				if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock) {

						GAHelper.LogEvent ("Unlock - VFD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
						GAHelper.LogEvent ("Unlock - VFD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);

						GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "vote", false);
						if (GameDatas.instance.onlineContest)
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_events", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", int.Parse (GameDatas.instance.EventCount) + 1, false);
								}
						}
						else
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_diary", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
								}
						}
						// With a votingUnlock of 200, 160 purchased coins or more tag the source
						// as bought.
						if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.votingUnlock * 0.8f) {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "bought", false);
						} else {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "earned", false);
						}
						RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance - RALVENIXGameConstants.votingUnlock; 	

						GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, false);
						GAHelper.spendVirtualCurrency (RALVENIXGameConstants.votingUnlock, "unlock_vote");
						RALVENIXGameConstants.totalCoinSpent = RALVENIXGameConstants.totalCoinSpent + RALVENIXGameConstants.votingUnlock;
						GAHelper.UserProperty ("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
						GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
						RALVENIXGameConstants.votingUnlocked = true;
						GameMethods.unloadAdditive ("PopUp");
						if (MainMenuScript.instance != null)
						{
							MainMenuScript.instance.checkForUnlock ();
							MainMenuScript.instance.mainMenuPanel.SetActive(false);
						}
				} else {
						GameMethods.unloadAdditive ("PopUp");
						GameMethods.loadAdditive ("PopUp", "notEnoughCoin"); 
				}
                if (InGameScript.instance != null)
                {
					InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ScoreHandlerScript.instance != null)
                {
					ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
                } else if (ProfilePage.instance != null)
                {
                        ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
                }
				else if (MainMenuScript.instance != null) {
					MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				}
				if (MainMenuScript.instance != null) {
						MainMenuScript.instance.onClickVote ();
				} else {
						RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
						GameMethods.changeScene ("MainMenu", "Intro", "Scene");
				}
		}

		/// <summary>
		/// Follows the same purchase flow for the winner list, using winnerUnlock and
		/// winnerUnlocked. This popup offers the purchase only when WinnerUnlockViaMultiplayer is
		/// 0.
		/// </summary>
		public void onClickUnlockWinner ()
		{
				if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.winnerUnlock) {
						GAHelper.LogFireBaseEvent ("unlock_chapter", "chapter_name", "winner", false);

						GAHelper.LogEvent ("Unlock - SW", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
						GAHelper.LogEvent ("Unlock - SW", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
						if (GameDatas.instance.onlineContest)
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_events", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", int.Parse (GameDatas.instance.EventCount) + 1, false);
								}
						}
						else
						{
								GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_chapter", "style_diary", false);
								if (RALVENIXGameConstants.GamePlayCount > 0) {		//If the chapter has been played already.
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", 0, false);
								} else {
										GAHelper.LogFireBaseEvent ("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1, false);
								}
						}
						// Same 80% rule as above: a winnerUnlock of 300 counts as bought from 240
						// purchased coins upward.
						if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.winnerUnlock * 0.8f) {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "bought", false);
						} else {
								GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_source", "earned", false);
						}
						RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance - RALVENIXGameConstants.winnerUnlock; 

						GAHelper.LogFireBaseEvent ("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance, false);
						GAHelper.spendVirtualCurrency (RALVENIXGameConstants.winnerUnlock, "unlock_winners");
						RALVENIXGameConstants.totalCoinSpent = RALVENIXGameConstants.totalCoinSpent + RALVENIXGameConstants.winnerUnlock;
						GAHelper.UserProperty ("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
						GAHelper.UserProperty ("total_coins_balance", RALVENIXGameConstants.coinBalance);
						RALVENIXGameConstants.winnerUnlocked = true;
						GameMethods.unloadAdditive ("PopUp");
						// The winners unlock refreshes the main menu only when it is loaded.
						if (MainMenuScript.instance != null) {
							MainMenuScript.instance.checkForUnlock ();
							MainMenuScript.instance.mainMenuPanel.SetActive (false);
						}
				} else {
						GameMethods.unloadAdditive ("PopUp");
						GameMethods.loadAdditive ("PopUp", "notEnoughCoin");    
				}

                if (InGameScript.instance != null)
                {
				InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
                }
                else if (ScoreHandlerScript.instance != null)
                {
				ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();

                }
                else if (ProfilePage.instance != null)
                {
                        ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
                }
				else if (MainMenuScript.instance != null) {
					MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				}
				// onClickWin runs on both paths; while winners stay locked it shows the
				// not-enough-coin popup with the winners price.
				if (MainMenuScript.instance != null)
						MainMenuScript.instance.onClickWin ();
		}

		/// <summary>
		/// Records where the store was opened from: locked_popup_se after an events click,
		/// locked_popup_vt otherwise. It then unloads the popup and loads the Store scene.
		/// </summary>
		public void openStore ()
		{
				if (MainMenuScript.styleEventClicked) {
						RALVENIXGameConstants.storeAccessed = "locked_popup_se";
				} else {
						RALVENIXGameConstants.storeAccessed = "locked_popup_vt";
				}
				GameMethods.unloadAdditive ("PopUp");
				GameMethods.loadAdditive ("Store", string.Empty);
		}

		/// <summary>
		/// Leaves the closing to BackButtonScript, as feedbackLaterClick does.
		/// </summary>
		public void NoContestPanelOkClick ()
		{
				BackButtonScript.instance.backButtonPressed ();
		}

		/// <summary>
		/// Leaves the closing to BackButtonScript, the same as goBack.
		/// </summary>
		public void onContinueClick ()
		{
				BackButtonScript.instance.backButtonPressed ();
		}

		/// <summary>
		/// Unloads the popup before checking the network. The first check passes false; on success
		/// it sets a vote request and changes to MainMenu, and on failure it repeats the check with
		/// true.
		/// </summary>
		public void onLeaveClick ()
		{
				GameMethods.unloadAdditive ("PopUp");
				if (EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK")) {
						RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
						GameMethods.changeScene ("MainMenu", "Intro", "Scene");
				} else {
						EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
				}
		}

		/// <summary>
		/// Starts GooglePlus sign-in only after the network check passes, then unloads the popup
		/// without waiting for the result.
		/// </summary>
		public void signIn ()
		{
				if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
						GooglePlus.SignIn ();
						GameMethods.unloadAdditive ("PopUp");
				}
		}

		/// <summary>
		/// Leaves the closing to BackButtonScript.
		/// </summary>
		public void goBack ()
		{
				BackButtonScript.instance.backButtonPressed ();
		}

		// Update is called once per frame
		void Update ()
		{
				// While the feedback panel is visible, checks every frame whether the text has any
				// character other than a space, and enables submit only then. For example, "   "
				// keeps the button disabled while " hi" enables it. Tabs and newlines count as
				// content.
				if (feedBack.activeSelf) {
						hasOneKey = false;
						char[] keyList = feedbackText.text.ToCharArray ();
						if (feedbackText.text != null) {
								for (int j = 0; j < keyList.Length; j++) {
										char key = keyList [j];
										if (key != ' ') {
												hasOneKey = true;
										}
								}
						}
						Debug.Log ("hasOneKey:::::::::" + hasOneKey);
						if (hasOneKey) {
								ChangeSubmitButtonSprite (true);
								submitButton.interactable = true;
						} else {
								ChangeSubmitButtonSprite (false);
								submitButton.interactable = false;
						}
				}
		}

		/// <summary>
		/// Unloads the popup, and when the score screen exists, runs its back action.
		/// </summary>
		public void ShowMainmenu ()
		{
                GameMethods.unloadAdditive ("PopUp");
				if (ScoreHandlerScript.instance != null) {
						ScoreHandlerScript.instance.onBackPressed ();
				}               
		}

		/// <summary>
		/// Re-shows mainMenuPanel, which the unlock handlers hide after a successful purchase, and
		/// then closes the same way as feedbackCloseClick.
		/// </summary>
		public void closeUnlockPopup ()
		{
				if (MainMenuScript.instance != null) {
						MainMenuScript.instance.mainMenuPanel.SetActive (true);
				}
				feedbackCloseClick ();
		}

		/// <summary>
		/// Clears isLoading and unloads the popup. Unlike Close, it logs nothing, leaves
		/// isFeedbackOpen unchanged and does not stop downloads.
		/// </summary>
		public void feedbackCloseClick ()
		{
				RALVENIXGameConstants.isLoading = false;
				GameMethods.unloadAdditive ("PopUp");
		}

		/// <summary>
		/// When gameplay is loaded, marks it as submitting and starts its uploadPicOnServer
		/// coroutine on this component, then unloads the popup. Any exception thrown by these steps
		/// is caught and ignored.
		/// </summary>
		public void onSignInContinueClick ()
		{
				try {
						if (InGameScript.instance != null) {
								InGameScript.instance.IsSubmitting = true;
								StartCoroutine (InGameScript.instance.uploadPicOnServer ());
						}
						GameMethods.unloadAdditive ("PopUp");
				} catch {
				}
		}
}
