/*
 * Runs the countdown for an online contest level and decides what happens when it expires.
 * CallTimer starts PlayTimer repeating once per second, which counts timeTick down and updates the
 * clock text and dial. The first expiry offers extra seconds for coins; the second shows a plain
 * time-up popup. Either popup starts a second countdown, StartResponseTimer, which ends the level
 * if the player does nothing. Buying time goes through BuyTime, then removePurchaseSuccess
 * restarts the countdown, and leaveState records which exit path LeaveGame should take.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeKeeper : MonoBehaviour
{
	public Sprite submitButtonGraySprite;
	public Sprite submitButtonSprite;

	public Text timer;
	public Text responseTimer;
	public int startTimeInSeconds;
	public GameObject timeOutPopup;
	public GameObject submitButton;
	public GameObject leavePopup;
	public GameObject purchaseSuccessPopup;
	public EventLeavingState leaveState;
	public Image clockTicker;
	public Sprite[] clockTickSprites;
	public GameObject timeObject;
	public GameObject timeUpGOB;
	public GameObject blinkTimer;
	public GameObject parentObject;

	public Text timeUpText;
	public Text submitText;
    public Text submitText2;
	public Text missingOutfitText;
	public Text orText;
    /// <summary>
    /// 0 before any expiry, 1 after the first (buy-time offer), 2 after the second (time-up);
    /// PlayTimer and LeaveGame pick their branches from it.
    /// </summary>
    public int timePurchaseCount = 0;

    /// <summary>
    /// Seconds left on the popup's response countdown; the 5 here is replaced by
    /// ResponseTimeForMultiplayer whenever a popup opens.
    /// </summary>
    private int responseTime = 5;
    private bool isTimeVisible = true;
	/// <summary>
	/// Seconds left on the main countdown; it reaches -1 at the tick that triggers expiry, and
	/// focus loss can push it lower.
	/// </summary>
	private int timeTick;
    
    public static TimeKeeper instance;

    /// <summary>
    /// Set true by CallTimer and false at each expiry.
    /// </summary>
    public static bool isTimerOn;

	/// <summary>
	/// Time the app lost focus, read back when focus returns.
	/// </summary>
	public System.DateTime deviceTime;

    void Awake()
    {
        // Destroy(this) removes only this duplicate component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
		startTimeInSeconds = RALVENIXGameConstants.multiplayerTimer;
    }

    public void StartTimer()
    {
		Debug.Log ("START TIMER::::" + GameDatas.instance.onlineContest);
		// Offline play hides the clock and never starts the countdown.
		parentObject.SetActive(GameDatas.instance.onlineContest);
        timer.gameObject.SetActive(GameDatas.instance.onlineContest);
		leaveState = EventLeavingState.None;
		if (GameDatas.instance.onlineContest)
        {
            CallTimer(startTimeInSeconds);
        }
    }

    void StartResponseTimer()
    {
        //if newcontentalert is visible dont reduce response timer
        if (GameObject.Find("newContentAlert") != null || GameObject.Find("cancelDownload") != null || InGameScript.instance.IsSubmitting)
        {
            return;
        }
        else
        {
            responseTime--;
        }

        // Once the countdown drops below zero the repeat is cancelled. If the purchase panel is
        // open, the end screen is not shown here and the code falls through to display the
        // negative value.
        if (responseTime < 0)
        {
            CancelInvoke("StartResponseTimer");
            RALVENIXGameConstants.showTimeUpLoseScreen = true;
            if ((GameObject.Find("PurchasePanel") == null))
            {
                ShowEndScreen();
                return;
            }
        }

        // Integer division already drops the fraction; e.g. 75 gives "01:15".
        string minutes = Mathf.Floor(responseTime / 60).ToString("00");
        string seconds = (responseTime % 60).ToString("00");

        responseTimer.text = string.Format("{0}:{1}", minutes, seconds);

    }

	public void ShowEndScreen(){
		// The participation counters rise only when the event is not flagged isCracked. The played
		// count is capped at 100 afterwards.
		if (!InGameScript.instance.myEvent.isCracked) {
			RALVENIXGameConstants.EventsParticipated++;
			RALVENIXGameConstants.MultiPlayerLevelsPlayed++;
		}
		InGameScript.instance.myEvent.levelComplete(0);
		// A score of 250 adds 25 to the running multiplayer total.
		RALVENIXGameConstants.totalMultiplayerScore = RALVENIXGameConstants.totalMultiplayerScore + GameDatas.instance.myCurrentScore/10;
		if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100) {
			RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
		}
		InGameScript.instance.myEvent.setBackToDefault ();
		InGameScript.instance.botEvent.setBackToDefault ();
		GameMethods.changeScene ("ScoreScene", "MaineMenu", "Scene");
	}

	void OnApplicationFocus(bool hasFocus){
		if (!hasFocus) {        
			// Losing focus stores the wall-clock time. On return, the elapsed seconds are taken
			// off the countdown, so time away still counts. For example, 7.6 s away rounds to 8.
			deviceTime = DateTime.Now;
		} else {
			TimeSpan difference = DateTime.Now.Subtract(deviceTime);
			double actualSeconds = difference.TotalSeconds;
			timeTick -= Mathf.RoundToInt ((float)(actualSeconds/1));
			GameDatas.instance.timeSpent += Mathf.RoundToInt ((float)(actualSeconds/1));

			// The response countdown is reduced only while the time-out popup is showing.
			if (timeOutPopup.activeSelf) {
				responseTime -= Mathf.RoundToInt ((float)(actualSeconds / 1));
			}

		}
	}

    void PlayTimer()
    {
        if (GameObject.Find("newContentAlert") != null || GameObject.Find("cancelDownload") != null || InGameScript.instance.IsSubmitting)
        {
            return;
        }
        else
        {
            timeTick--;
        }
        // timeSpent grows only on ticks that were not paused.
        GameDatas.instance.timeSpent++;
		// The first expiry (count 0) shows the buy-time offer and sets the count to 1.
		// checkForSubmission runs before the increment, so orText ("or") is shown and the player
		// may buy time or submit. submitText is then hidden again.
		if (timePurchaseCount != 1 && timeTick < 0)
        {
            GAHelper.LogFireBaseEvent("buy_time_seen", "event_name", InGameScript.instance.EventName, false);
            GAHelper.LogFireBaseEvent("buy_time_seen", "position_no", int.Parse(GameDatas.instance.EventCount) + 1, true);

            CancelInvoke("PlayTimer");
			leaveState = EventLeavingState.Abandon;
			checkForSubmission();
			timeUpText.text = "Get " + RALVENIXGameConstants.additionalMultiplayerSeconds + " seconds more for "  + RALVENIXGameConstants.additionalMultiplayerTimeCost + " Coins!";
			submitText.gameObject.SetActive (false);
			timeOutPopup.SetActive(true);
            isTimerOn = false;
            timePurchaseCount++;
            responseTime = RALVENIXGameConstants.ResponseTimeForMultiplayer;
            InvokeRepeating("StartResponseTimer", 0.1f, 1);
        }
        else if (timePurchaseCount == 1 && timeTick < 0)
        {
			timePurchaseCount++;
			GAHelper.LogFireBaseEvent ("time_up_shown", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("time_up_shown", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);

            CancelInvoke("PlayTimer");
			leaveState = EventLeavingState.Abandon;

			submitText.gameObject.SetActive(true);
            checkForSubmission();
            timeUpGOB.gameObject.SetActive(false);
            timeOutPopup.SetActive(true);
			submitButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -95f);
            isTimerOn = false;
            responseTime = RALVENIXGameConstants.ResponseTimeForMultiplayer;
            InvokeRepeating("StartResponseTimer", 0.1f, 1);
        }
        else
        {
			string minutes = Mathf.Floor(timeTick / 60).ToString("00");
			string seconds = (timeTick % 60).ToString("00");

			timer.text = string.Format("{0}:{1}", minutes, seconds);
			InGameScript.instance.tipPanelTimeDetails.text = "You have " + minutes + ":" + seconds + " seconds to complete this challenge";
			// The dial shows the elapsed fraction; with 300 s total and 120 left, it is
			// (300-120)/300 = 0.6, which selects sprite 1. Above 0.75 the last sprite is used and
			// the blinking indicator is switched on.
			clockTicker.fillAmount = ((float)startTimeInSeconds - (float)timeTick) / startTimeInSeconds;
			if (clockTicker.fillAmount <= 0.4f)
			{
				clockTicker.sprite = clockTickSprites[0];
			}
			else if (clockTicker.fillAmount > 0.4f && clockTicker.fillAmount <= 0.6f)
			{
				clockTicker.sprite = clockTickSprites[1];
			}
			else if (clockTicker.fillAmount > 0.6f && clockTicker.fillAmount <= 0.75f)
			{
				clockTicker.sprite = clockTickSprites[2];
			}
			else
			{
				clockTicker.sprite = clockTickSprites[3];
				if (!blinkTimer.gameObject.activeSelf)
				{
					blinkTimer.gameObject.SetActive(true);
				}
			}
        }
	}

    public void checkForSubmission()
    {
		// checkForMissingOutfit is called before the submit flags are read.
		InGameScript.instance.checkForMissingOutfit ();
		// Submission is enabled only when the creation can be submitted, no locked item is
		// applied, and neither lock popup is open. Otherwise the button is grayed, disabled, and
		// the missing-outfit text is shown.
		if (InGameScript.instance.submitCreation && !InGameScript.instance.lockedItemApplied  && !InGameScript.instance.lockedPopUpPanel.activeSelf && !InGameScript.instance.lockedPopUpShoePanel.activeSelf) {
			ChangeSubmitButtonSprite (true);
			submitButton.GetComponent<Button> ().interactable = true;
			missingOutfitText.gameObject.SetActive (false);
			submitText.gameObject.SetActive (true);
            submitText2.gameObject.SetActive(true);
            if (timePurchaseCount >= 1) {
				orText.gameObject.SetActive (false);
			} else {
				orText.gameObject.SetActive (true);
			}

		} else {
			ChangeSubmitButtonSprite (false);
			submitButton.GetComponent<Button> ().interactable = false;
            submitText2.gameObject.SetActive(false);
            submitText.gameObject.SetActive (false);
			missingOutfitText.gameObject.SetActive (true);
			orText.gameObject.SetActive (false);
		}
    }

    /// <summary>
    /// True selects the normal sprite, false the gray one.
    /// </summary>
    public void ChangeSubmitButtonSprite(bool isSubmitButtonClicked)
    {
        if (!isSubmitButtonClicked)
        {
            submitButton.GetComponent<Button>().image.sprite = submitButtonGraySprite;
        }
        else
        {
            submitButton.GetComponent<Button>().image.sprite = submitButtonSprite;
        }
    }

    public void BuyTime(int timeToCall)
    {
        // Restarts the main countdown at the given number of seconds.
        CallTimer(timeToCall);
    }

    public void BuyTime()
    {
		
        // The response countdown is stopped before the coin check, so it cannot end the level
        // during either purchase path. Neither branch restarts it.
        CancelInvoke("StartResponseTimer");

        // On success, coins are deducted and the success popup opens. The countdown resumes only
        // when removePurchaseSuccess runs.
        if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.additionalMultiplayerTimeCost)
        {
			GAHelper.LogFireBaseEvent ("buy_time_bought", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("buy_time_bought", "coins_spent", RALVENIXGameConstants.additionalMultiplayerTimeCost, false);
			GAHelper.LogFireBaseEvent ("buy_time_bought", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);

			GAHelper.spendVirtualCurrency (RALVENIXGameConstants.additionalMultiplayerTimeCost, "buy_time");
            RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.additionalMultiplayerTimeCost;
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            timeOutPopup.SetActive(false);
            purchaseSuccessPopup.SetActive(true);
			EvreToWrapper.instance.ConversionBuyTimeInMultiplayer (RALVENIXGameConstants.additionalMultiplayerTimeCost, RALVENIXGameConstants.additionalMultiplayerSeconds, "gameplay_screen");
        }
        else
        {
            // Without enough coins, the cost is passed to the menu, the PopUp scene is unloaded,
            // and the coin-purchase popup opens.
            MainMenuScript.coinAmount = RALVENIXGameConstants.additionalMultiplayerTimeCost;
            GameMethods.unloadAdditive("PopUp");
            InGameScript.instance.showPurchaseCoinPopup();
        }

    }
    public void removePurchaseSuccess()
    {
        purchaseSuccessPopup.SetActive(false);
        // startTimeInSeconds is replaced by the bought seconds so the dial starts again from empty
        // over the new period.
        RALVENIXGameConstants.purchasedTime = RALVENIXGameConstants.additionalMultiplayerSeconds;
        startTimeInSeconds = RALVENIXGameConstants.additionalMultiplayerSeconds;
        CallTimer(RALVENIXGameConstants.additionalMultiplayerSeconds);
    }
    public void DontBuyTime()
    {
        leavePopup.SetActive(true);
        // GoBack makes LeaveGame return to the main menu instead of scoring the level.
        leaveState = EventLeavingState.GoBack;
		GAHelper.LogFireBaseEvent ("abondon_level", "event_name", InGameScript.instance.EventName, false);
		GAHelper.LogFireBaseEvent ("abondon_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
		GAHelper.LogFireBaseEvent ("abondon_level", "action", "ingame_back_button", true);
    }

    public void LeaveGame()
    {
        switch (leaveState)
        {
            // Abandon, set on expiry, finishes the level with score 0 against a bot score of 1 and
            // goes to the score scene.
            case EventLeavingState.Abandon:
                GameDatas.instance.myCurrentScore = 0;
                InGameScript.instance.myEvent.levelComplete(GameDatas.instance.myCurrentScore);
                GameDatas.instance.botScore = 1;
                GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");
                leaveState = EventLeavingState.None;
                break;
            case EventLeavingState.GoBack:
                BackButtonScript.instance.removelockedItem();
                SceneManager.UnloadSceneAsync("Ingame");
                MainMenuScript.fromIngame = true;
				MainMenuScript.doOpenStyleEvent = true;
				GAHelper.LogFireBaseEvent ("abondon_level", "event_name", InGameScript.instance.EventName, false);
				GAHelper.LogFireBaseEvent ("abondon_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
				GAHelper.LogFireBaseEvent ("abondon_level", "action", "yes_button", true);
				// If the player quits from the time-out popup, a count of 2 means the plain
				// time-up popup was showing; otherwise it was the buy-time offer.
				if (instance.timeOutPopup.activeSelf)
				{
					if (timePurchaseCount == 2)
					{	
						GAHelper.LogFireBaseEvent ("time_up_quit", "event_name", InGameScript.instance.EventName, false);
						GAHelper.LogFireBaseEvent ("time_up_quit", "level", int.Parse (GameDatas.instance.EventCount) + 1, true);
					}
					else
					{
						GAHelper.LogFireBaseEvent ("buy_time_quit", "event_name", InGameScript.instance.EventName, false);
						GAHelper.LogFireBaseEvent ("buy_time_quit", "level", int.Parse (GameDatas.instance.EventCount) + 1, true);
					}
				}
                RALVENIXGameConstants.DontTriggerEvent = true;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
                leaveState = EventLeavingState.None;
                break;
            default:
                leaveState = EventLeavingState.None;
                break;
        }

    }

    /// <summary>
    /// The value can be negative once the countdown has expired.
    /// </summary>
    public int GetTimeRemaining()
    {
        return timeTick;
    }

    /// <summary>
    /// Only hides or shows the clock; the countdown keeps running.
    /// </summary>
    public void ToggleTime()
    {
        isTimeVisible = !isTimeVisible;
        timeObject.SetActive(isTimeVisible);
    }

	void CallTimer(int timeToCall)
	{
		isTimerOn = true;
		timeTick = timeToCall;
		// The first tick fires after 0.1 s, then once every second.
		InvokeRepeating("PlayTimer", (float)0.1, (float)1);

	}

}
