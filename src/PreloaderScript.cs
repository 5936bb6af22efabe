/*
 * Boots the app. Awake picks a frame rate from device memory, sets up ByteBuffer, and schedules
 * the Intro scene two seconds later. Start does once-per-launch bookkeeping: session count,
 * analytics user properties, consecutive-day tracking, the flash update check and title music.
 * OnEnable hooks Android notification callbacks that log which local notification line opened the
 * app.
 */
using MyGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using I2.Loc;
using UnityEngine.UI;
using Facebook.Unity;
using Facebook.MiniJSON;
using PenguinysSpaceMessage;
using UnityEngine.Networking;
using Firebase.Analytics;
using Prime31;
using ProtoBuf;


public class PreloaderScript : MonoBehaviour
{
    public bool isSignInCalled = false;

    public Slider progressBar;


    public static PreloaderScript instance;
    
    /// <summary>
    /// Adds percent to the current slider value, so calls accumulate rather than set the value.
    /// </summary>
    public void UpdateProgress(float percent)
    {
        progressBar.value = progressBar.value + percent;
        if (Mathf.CeilToInt(progressBar.value) >= 100 && (SceneManager.GetActiveScene().name == GameScenes.Preloader.ToString()))
        {
        }
    }



    void Awake()
    {
        Debug.Log("yyxx: PreloaderScript Awake");

        instance = this;

        // Systems with more than 1280 MB of memory get 60 fps, and the rest get 45.
        if (SystemInfo.systemMemorySize > 1280)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 45;
        }

        // The size is set before Initialize is called.
        ByteBuffer.SetSize(85);
        ByteBuffer.Initialize();

        Debug.Log("Application.persistentDataPath:::::" + Application.persistentDataPath);
        // Called by name through Invoke after two seconds, so renaming LoadIntro breaks this call
        // silently.
        Invoke("LoadIntro", 2);
    }

    public void UpdateProgressBar(string response)
    {
        Debug.Log("UpdateProgressBar:::::::::::::" + response);
    }

    void OnEnable()
    {
        EtceteraAndroid.checkForNotifications();
        EtceteraAndroidManager.notificationReceivedEvent += OnNotificationReceived;
    }

    /// <summary>
    /// Only the three known extras strings log an event, each under its matching notification line.
    /// Any other value is ignored.
    /// </summary>
    public void OnNotificationReceived(string extras)
    {
        if (extras == "dataForGA1")
        {
            GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine1, 1);
        }

        else if (extras == "dataForGA2")
        {
            GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine2, 1);
        }

        else if (extras == "dataForGA3")
        {
            GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine3, 1);
        }

    }


    public void alertButtonClickedEvent(string buttonName)
    {
        // Quits whichever button was pressed.
        Application.Quit();
    }


    void Start()
    {
        RALVENIXGameConstants.sessionCount++;
        // Logs internet_on only if the grace-play popup was shown before and the network is now
        // available.
        if (PlayerPrefs.GetInt("GRACEPLAY_SHOWN") == 1)
        {
            if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
            {
                GAHelper.LogFireBaseEvent("graceplay_popup", "internet_on", "1", true);
            }
        }


        GAHelper.LogFireBaseEvent("app_open");
        GAHelper.LogFireBaseEvent("session_count", "Count", RALVENIXGameConstants.sessionCount, true);
        GAHelper.UserProperty("session_count", RALVENIXGameConstants.sessionCount);

        if (RALVENIXGameConstants.IAP_VIEW_COUNT > 0)
        {
            GAHelper.UserProperty("IAP_viewed", 1);
        }

        if (PlayerPrefs.GetInt("IAP_clicked") == 1)
        {
            GAHelper.UserProperty("intent_iap", 1);
        }
        else
        {
            GAHelper.UserProperty("intent_iap", 0);
        }

        GAHelper.LogEvent("Sessions", "Count", RALVENIXGameConstants.sessionCount.ToString(), 1);
        // Seeds the stored date on first launch so the consecutive-day check has a value to
        // compare against.
        if (!PlayerPrefs.HasKey("lastSavedDateString"))
        {
            PlayerPrefs.SetString("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString());
        }

        double dateInterval = 1;
        dateInterval = DateMaster.instance.ConsecutiveDays();
        // A result of 1 extends the streak, and a result above 1 logs and resets it. Any other
        // result, such as 0, leaves the streak unchanged.
        if (dateInterval == 1)
        {
            RALVENIXGameConstants.ConsecutiveDay++;
            GAHelper.UserProperty("consec_days_played", RALVENIXGameConstants.ConsecutiveDay);
            string keyDate = PlayerPrefs.GetString("lastSavedDateString");

            // The stored date is rewritten only on this branch, when it differs from today.
            if (keyDate != System.DateTime.Now.Date.ToBinary().ToString())
                PlayerPrefs.SetString("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString());
        }
        else if (dateInterval > 1)
        {
            // Logs the streak value under days_since_lastplay just before resetting it to 0.
            GAHelper.UserProperty("days_since_lastplay", RALVENIXGameConstants.ConsecutiveDay);
            RALVENIXGameConstants.ConsecutiveDay = 0;
        }
        if (RALVENIXGameConstants.multiPlayerUnlocked)
        {
            GAHelper.UserProperty("unlock_style_event", 1);
        }
        else
        {
            GAHelper.UserProperty("unlock_style_event", 0);
        }

        if (RALVENIXGameConstants.votingUnlocked)
        {
            GAHelper.UserProperty("unlock_voting", 1);
        }
        else
        {
            GAHelper.UserProperty("unlock_voting", 0);
        }

        RALVENIXGameConstants.EventTriggered = true;
        GameDatas.instance.handleFlashUpdateScenario();

        // Looping is set before the title track starts, and the sound is muted afterwards if the
        // player turned it off.
        SoundManager.Instance.GetComponent<AudioSource>().loop = true;
        SoundManager.PlaySound(GameSounds.title);
        if (RALVENIXGameConstants.isSoundOn == false)
        {
            SoundManager.ToggleSound(false);
        }
    }

    public void LoadIntro()
    {
        SceneManager.LoadSceneAsync(GameScenes.Intro.ToString());
    }
}
