/*
 * Runs the privacy consent flow. Awake preloads the MoPub consent dialog. showPopup shows the
 * game's own popup only while consent is Unknown and that popup has not been shown before;
 * otherwise it shows the MoPub dialog. Accepting marks the popup shown and, one second later,
 * requests permission and may show the MoPub dialog. Closing marks it shown and sets IronSource
 * consent to false.
 */
using UnityEngine;
using UnityEngine.UI;
using MyGame;
using MoPubInternal.ThirdParty.MiniJSON;


public class PrivacyPolicyScript : MonoBehaviour
{

    public static PrivacyPolicyScript instance;
    /// <summary>
    /// Set true while the game's popup is open, and false after accept or close.
    /// </summary>
    private bool isPolicyPopupShowing= false;
    /// <summary>
    /// Opened by openPrivayPolicyURL, and only when the network is available.
    /// </summary>
    public string privacyUrl = "http://www.studio.example/corporate/privacy-policy.asp";
    public string termsOfServiceUrl = "http://www.studio.example/corporate/terms-of-service.asp";

    public GameObject ralvenixPrivacyPopup, closeButton;

    public GameObject privacyContentIOS, privacyContentAndroid;

    private void Awake()
    {
        MoPubAndroid.LoadConsentDialog();
    }

    void Start()
    {
    }

    public void showPopup()
    {

        if (MoPubAndroid.CurrentConsentStatus == MoPubBase.Consent.Status.Unknown && RALVENIXGameConstants.MopubGDPRPopupShown == false)
        {
            isPolicyPopupShowing = true;
            GAHelper.LogFireBaseEvent("gdpr_popup_shown", "shown", "shown", true);
            ralvenixPrivacyPopup.SetActive(true);
            // Only the Android content is enabled, and the iOS content is hidden.
            privacyContentAndroid.SetActive(true);
            privacyContentIOS.SetActive(false);
        }
        else
        {
            MoPubAndroid.ShowConsentDialog();
        }
    }

    public void AcceptRALVENIXPrivayPolicy()
    {
        GAHelper.LogFireBaseEvent("gdpr_popup_shown", "action", "gdpr_popup_accept", true);
        if(RALVENIXGameConstants.ftue_ad_permission !=1)
        {
            GAHelper.LogFireBaseEvent("ftue_ad_permission", "tap", "tap", false);
            RALVENIXGameConstants.ftue_ad_permission = 1;
        }
        ralvenixPrivacyPopup.SetActive(false);
        // Set before the delayed call so that the shown-flag check in showMoPubConsent passes.
        RALVENIXGameConstants.MopubGDPRPopupShown = true;
        isPolicyPopupShowing = false;
        // Called by name through Invoke one second later.
        Invoke("OpenNativePopup", 1f);
    }

    public void OpenNativePopup()
    {
        MainMenuScript.instance.RequestPermission();
        showMoPubConsent();
    }

    public void showMoPubConsent()
    {
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            // The dialog opens only when GDPR applies, consent is still Unknown and the game's
            // popup has already been handled.
            if (RALVENIXAdHelper.IsGDPRApplicable() == true && MoPubAndroid.CurrentConsentStatus == MoPubBase.Consent.Status.Unknown && RALVENIXGameConstants.MopubGDPRPopupShown == true)
            {

                MoPubAndroid.ShowConsentDialog();
            }
        }
    }

    public void loadMainMenu()
    {
        GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay(), true);
        GAHelper.LogEvent("Start Game", "Tap");        
        GAHelper.LogRichEvent("Start Game");
        // Resets every deep-link flag on the main menu, and the settings flag, in one chained
        // assignment before the scene change.
        MainMenuScript.fromIngame = MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary= GameDatas.isSetting = false;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
        // The banner ad is turned on and the exit banner off as the main menu loads.
        RALVENIXAdHelper.ToggleBanner(true);
        RALVENIXAdHelper.ToggleExitBanner(false);
        DownloadingContent.instance.getOnlineContest();
        OnlineAPIHelper.instance.getPastBGS();
    }

    public void openPrivayPolicyURL()
    {
        GAHelper.LogFireBaseEvent("gdpr_popup_shown", "action", "gdpr_popup_pp", true);
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Application.OpenURL(privacyUrl);
        }
    }

    public void openTermsOfServiceURL()
    {
        GAHelper.LogFireBaseEvent("gdpr_popup_shown", "action", "gdpr_popup_tos", true);
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Application.OpenURL(termsOfServiceUrl);
        }
    }

    public void closePrivacyPopup()
    {
        //ironSource
        IronSource.Agent.setConsent(false);

        // Marks the popup as handled even though consent was declined, so showPopup will not show
        // it again.
        RALVENIXGameConstants.MopubGDPRPopupShown = true;
        isPolicyPopupShowing = false;
        ralvenixPrivacyPopup.SetActive(false);
    }
}
