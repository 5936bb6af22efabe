/*
 * Runs the intro screen. On the first visit in a process, the progress bar ticks up and the game
 * moves on to the main menu. On later visits, tap-to-continue is shown instead. The static
 * SessionCounter tells the two cases apart, and LoadMainMenu sets it so later visits take the tap
 * path.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillProgressBar : MonoBehaviour
{
    public Slider progressBar;
    public GameObject tapToContinue;
    public Button TAP_TO_CONTINUE;
    public static int SessionCounter = 0;

    void Start()
    {
        Debug.Log("yyxx: FillProgressBar Start");

        if (SessionCounter == 0)
        {
            // Starts one second after Start and repeats every second until the scene changes.
            InvokeRepeating("WaitToFill", 1f, 1f);
            progressBar.gameObject.SetActive(true);
            TAP_TO_CONTINUE.onClick.AddListener(() => IntroScript.onTapped());
        }
        else
        {
            tapToContinue.SetActive(true);
            // Clears earlier listeners first, so a tap triggers IntroScript.onTapped only once.
            TAP_TO_CONTINUE.onClick.RemoveAllListeners();
            TAP_TO_CONTINUE.onClick.AddListener(() => IntroScript.onTapped());
            progressBar.gameObject.SetActive(false);
        }
    }

    public void WaitToFill()
    {
        // Adds 35 to the slider, which is clamped to its range; while the Intro scene is active,
        // each tick schedules LoadMainMenu one second later.
        progressBar.value += 35;
        if (Mathf.CeilToInt(progressBar.value) >= 0)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                Invoke("LoadMainMenu", 1);
            }
        }
    }

    public void LoadMainMenu()
    {
        Debug.Log("yyxx: FillProgressBar LoadMainMenu");

        // Set before leaving, so the next Start on this screen takes the tap-to-continue path.
        SessionCounter = 1;

        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            GAHelper.LogEvent("Internet On", "Tap");
        }
        else
        {
            GAHelper.LogEvent("Internet Off", "Tap");
        }

        GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay(), true);
        GAHelper.LogEvent("Start Game", "Tap");
        GAHelper.LogRichEvent("Start Game");

        if (RALVENIXGameConstants.ftue_intro != 1)
        {
            GAHelper.LogFireBaseEvent("ftue_intro_screen", "tap", "tap");

            RALVENIXGameConstants.ftue_intro = 1;
        }

        // Clears every main-menu navigation flag before the scene change, so the menu opens in its
        // default state; then the banner is shown and the exit banner hidden.
        MainMenuScript.doOpenWinner =
            MainMenuScript.doOpenVoting =
            MainMenuScript.doOpenStyleEvent =
            MainMenuScript.doOpenStyleDiary =
            GameDatas.isSetting =
            MainMenuScript.fromIngame = false;

        GameMethods.changeScene("MainMenu", "Intro");
        RALVENIXAdHelper.ToggleBanner(true);
        RALVENIXAdHelper.ToggleExitBanner(false);
    }
}
