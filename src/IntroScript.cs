using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using Firebase.RemoteConfig;

public class IntroScript : MonoBehaviour
{
    public GameObject exitPanel;

    private bool bExitPopupShown;
    public Text versionText;

    void Awake()
    {
        MoPubAndroid.LoadConsentDialog();
    }

    void OnEnable()
    {
        if (!GooglePlus.IsSignedIn() && !RALVENIXGameConstants.isSignInCalled)
        {
            if (RALVENIXGameConstants.inNBOProgram && RALVENIXGameConstants.dontShowGPGSignIn)
            {
                return;
            }
            RALVENIXGameConstants.isSignInCalled = true;
            GooglePlus.SignIn();
        }
    }
    // Use this for initialization
    void Start()
    {
		exitPanel.SetActive (false);

        versionText.gameObject.SetActive(false);
        GameDatas.instance.initializeDB();

        AssetDownloadHelper.instance.PauseQueue(false);
    }

    public void gameOnExit()
	{
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Application.OpenURL(RALVENIXGameConstants.ExitAdURL);
        }
    }

	// Update is called once per frame
	void Update () {
		if (!bExitPopupShown) 
		{
			RALVENIXAdHelper.ToggleExitBanner (false);
		}

		if (RALVENIXGameConstants.isLoading)
			return;
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (!bExitPopupShown) 
			{
				noExit ();
				RALVENIXAdHelper.ToggleExitBanner (true);
				bExitPopupShown = true;
			} else 
			{
				bExitPopupShown = false;
				RALVENIXAdHelper.ToggleExitBanner (false);
				noExit ();
			}
		}
	}

	public void noExit()
	{
		if (exitPanel.activeSelf) 
		{
			exitPanel.SetActive (false);
		} else 
		{
			exitPanel.SetActive (true);
		}
		bExitPopupShown = exitPanel.activeSelf;
		RALVENIXAdHelper.ToggleExitBanner (false);
	}

	public void yesExit()
	{
		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit ();
		#endif
	}

    public static void onTapped()
    {
        FillProgressBar.SessionCounter = 1;
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            GAHelper.LogEvent("Internet On", "Tap");
        }
        else
        {
            GAHelper.LogEvent("Internet Off", "Tap");
        }
        GAHelper.LogFireBaseEvent("install_day_count", "count" ,(int)DateMaster.instance.returnInstallationDay(), true);
        GAHelper.LogEvent("Start Game", "Tap");
        GAHelper.LogRichEvent("Start Game");
        if (RALVENIXGameConstants.ftue_intro != (int)GameConstants.initFTUE.ToEnd)
        {
            GAHelper.LogFireBaseEvent("ftue_intro_screen", "tap", "tap", false);
            RALVENIXGameConstants.ftue_intro = (int)GameConstants.initFTUE.ToEnd;
        }

        MainMenuScript.fromIngame = false;

        MainMenuScript.doOpenWinner = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        GameDatas.isSetting = false;

        GameMethods.changeScene("MainMenu", "Intro", "Scene");
        RALVENIXAdHelper.ToggleBanner(true);
        RALVENIXAdHelper.ToggleExitBanner(false);
    }
}
