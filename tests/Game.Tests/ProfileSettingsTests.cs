using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileSettingsTests : GameTest
{
    public ProfileSettingsTests()
    {
        // Tests add permissions here before starting the game; clearing keeps one test's withheld
        // permission from reaching the next.
        EtceteraAndroid.WithheldPermissions.Clear();
        // Application sits in the UnityEngine namespace, whose statics GameTest does not restore,
        // so URLs recorded by an earlier test would otherwise remain.
        Application.OpenedUrls.Clear();
        StartServer();
    }

    // From the main menu or the score screen: the next Style Diary level, submitted as it is; ends on the score screen.
    static void PlayDiaryLevel(bool fromScoreScreen = false)
    {
        if (fromScoreScreen) Player.Press("ScoreHandlerScript", "onClickReplay");
        else
        {
            Player.Press("MainMenuScript", "onClickStyleDiary");
            // From the diary list, this opens the level last played; with no progress, that is the
            // first one after the default-unlocked levels.
            Player.Press("OfflineEventsListsManager", "openLastPlayedLevel");
        }
        // The waits let the Ingame scene load before the submit press, and let the score screen
        // appear after it.
        Player.Wait(0.1f);
        Player.Press("InGameScript", "onClickSendToClient");
        Player.Wait(0.1f);
    }

    /// <summary>
    /// Must be called from the score screen; the 1.6 s wait is the time the other tests also allow
    /// for the looks list to fill.
    /// </summary>
    static void OpenProfileLooks()
    {
        Player.Press("ScoreHandlerScript", "openProfile");
        Player.Wait(0.1f);
        Player.Press("ProfilePage", "openLooks");
        Player.Wait(1.6f);
    }

    /// <summary>
    /// Looks at every loaded scene, not only the active one, since Profile, Settings and Tutorial
    /// are checked while another scene stays active.
    /// </summary>
    static bool Loaded(string scene) { return UnityEngine.SceneManagement.SceneManager.GetSceneByName(scene).isLoaded; }

    static string[] Files(string folder)
    {
        string path = Path.Combine(Application.persistentDataPath, folder);
        // A missing folder gives an empty array, so Assert.Empty holds before the game has created
        // the folder.
        return Directory.Exists(path) ? Directory.GetFiles(path) : new string[0];
    }

    [Fact]
    public void TheProfileShowsThePlayedLookAndReplaysIt()
    {
        ToMainMenu();
        PlayDiaryLevel();
        Player.Press("ScoreHandlerScript", "openProfile");
        Player.Wait(0.1f);
        Assert.True(Loaded("Profile"));
        // The profile opens without passing through the Loading scene.
        Assert.False(Loaded("Loading"));
        // The level list marks the default-unlocked levels before the last one as played; then the one played.
        Assert.Equal("3", ProfilePage.instance.levelsPlayed.text);
        Player.Press("ProfilePage", "openStyleEvent");
        Player.Wait(0.6f);
        Assert.True(ProfilePage.instance.styleEventLooksPanel.activeSelf);
        Assert.True(ProfilePage.instance.lookAlertStyleEvent.gameObject.activeSelf);

        Player.Press("ProfilePage", "openLooks");
        Player.Wait(1.6f);
        // One diary level played gives exactly one saved look.
        Assert.Single(ProfilePage.instance.ParentOutfitHolderStyleDiary.GetComponentsInChildren<CreationScript>());
        Assert.False(ProfilePage.instance.lookAlertStyleDiary.gameObject.activeSelf);

        Player.Press("CreationScript", "openFullScreenView");
        Assert.True(ProfilePage.instance.sharePanel.activeSelf);
        // The replay target is the level just played, index 2; ReplayStyleDiary below records it
        // in replayedLevelIndex.
        Assert.Equal(2, ProfilePage.instance.singlePlayerLevelToReplay);
        Player.Press("ProfilePage", "MoreDesigns");
        Assert.True(Loaded("MoreDesigns"));

        Player.Press("ProfilePage", "ReplayStyleDiary");
        Player.Wait(0.1f);
        Assert.Equal("Ingame", ActiveScene);
        Assert.Equal(new[] { 2 }, GameDatas.instance.replayedLevelIndex);
    }

    [Fact]
    public void SavingTheLookAsksForStorageOnceThenFillsTheGallery()
    {
        // Withholding storage makes the first camera press show the game's own permission popup
        // instead of saving.
        EtceteraAndroid.WithheldPermissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Player.Press("OfflineEventsListsManager", "openLastPlayedLevel");
        Player.Wait(0.1f);

        Player.Press("InGameScript", "onclickCameraBtn");
        Assert.True(InGameScript.instance.permissionPopup.activeSelf);
        Assert.Empty(Files("FD_Gallery"));
        // The native popup grants the permission, so the second camera press saves the look.
        Player.Press("InGameScript", "ShowNativePermissionPopup");
        Player.Press("InGameScript", "onclickCameraBtn");
        Player.Wait(0.6f);

        Assert.Single(Files("FD_Gallery"));
        // The first saved look is numbered 1 in the gallery copy.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gallery/FDGallery/FD_1.png")));
    }

    [Fact]
    public void APlayedLookIsSharedFromTheProfile()
    {
        ToMainMenu();
        PlayDiaryLevel();
        OpenProfileLooks();
        Player.Press("CreationScript", "openFullScreenView");

        // Sharing saves the look into FD_Gallery and sets leaderBoardTopper; the offline test
        // expects neither.
        Player.Press("ProfilePage", "ShowNativeShare");
        Assert.Single(Files("FD_Gallery"));
        Assert.True(RALVENIXGameConstants.leaderBoardTopper);
        Player.Press("ProfilePage", "SocialShareFacebook");
        Player.Press("ProfilePage", "ShareInstagram");
        // The share buttons stay visible after the Facebook and Instagram presses.
        Assert.True(ProfilePage.instance.shareButtons.activeSelf);
    }

    [Fact]
    public void OfflineNothingIsShared()
    {
        ToMainMenu();
        PlayDiaryLevel();
        OpenProfileLooks();
        Player.Press("CreationScript", "openFullScreenView");
        // Reachability is cut only after the full-screen view is open, so only the share step sees
        // the game offline.
        Application.internetReachability = NetworkReachability.NotReachable;

        Player.Press("ProfilePage", "ShowNativeShare");
        Assert.Empty(Files("FD_Gallery"));
        Assert.False(RALVENIXGameConstants.leaderBoardTopper);
    }

    [Fact]
    public void SoundTurnsOffAndOnInTheSettings()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        // Player.Find returns the component untyped; the cast gives access to its sprites.
        var sound = (SoundScript)Player.Find("SoundScript");
        AudioSource music = SoundManager.Instance.GetComponent<AudioSource>();

        Player.Press("SoundScript", "toggleSound");
        Assert.False(RALVENIXGameConstants.isSoundOn);
        Assert.Equal(0, music.volume);
        // Assert.Same compares sprite references, so the button must show exactly the soundOff
        // asset.
        Assert.Same(sound.soundOff, sound.GetComponent<Image>().sprite);
        Player.Press("SoundScript", "toggleSound");
        Assert.True(RALVENIXGameConstants.isSoundOn);
        Assert.Equal(1, music.volume);

        Player.Press("Settings", "Close");
        Assert.False(Loaded("Settings"));
    }

    [Fact]
    public void MutedSoundStaysMutedOnTheNextStart()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        Player.Press("SoundScript", "toggleSound");

        // The game restarts without the GameTest constructor, so the data folder stays and the
        // check is whether the mute survives a restart.
        Runtime.Reset();
        Start(0.1f);
        Assert.Equal(0, SoundManager.Instance.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void PickingFrenchChangesTheTexts()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        var settings = (Settings)Player.Find("Settings");
        Assert.Equal("FEEDBACK", settings.feedbackButtonText.text);

        // The toggle is set first, as a tap would, before the handler runs; index 1 is French, as
        // in the index order of the theory below.
        settings.currentSelectedLanguage[1].isOn = true;
        Player.Press("Settings", "FranchSelectedLanguage");
        // Picking a language asks for confirmation first; nothing changes until OK.
        Assert.True(settings.languageAlertPanel.activeSelf);
        Player.Press("Settings", "OnClickOkButton");
        // After OK, the Settings scene unloads and the main menu is the active scene.
        Player.Wait(0.1f);
        Assert.False(Loaded("Settings"));
        Assert.Equal("MainMenu", ActiveScene);
        Assert.Equal("fr", RALVENIXGameConstants.GameLanguage);

        Player.Press("MainMenuScript", "onClickSettingBtn");
        // Reopening Settings gives a new component, so it has to be found again.
        settings = (Settings)Player.Find("Settings");
        Assert.Equal("RETOURS", settings.feedbackButtonText.text);
        Assert.True(settings.currentSelectedLanguage[1].isOn);
    }

    [Fact]
    public void ALanguagePickedAndCancelledChangesNothing()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        var settings = (Settings)Player.Find("Settings");
        // Index 5 is German.
        settings.currentSelectedLanguage[5].isOn = true;
        Player.Press("Settings", "GermanSelectedLanguage");

        // Cancelling returns to the settings panel, moves the toggle back to English at index 0
        // and keeps the language code at "en".
        Player.Press("Settings", "OnClickNoButton");
        Assert.True(settings.settingPanel.activeSelf);
        Assert.True(settings.currentSelectedLanguage[0].isOn);
        Assert.False(settings.currentSelectedLanguage[5].isOn);
        Assert.Equal("en", RALVENIXGameConstants.GameLanguage);
    }

    // The index order of Settings.changelanguage: the language code, the strings, and the same language on the next start.
    [Theory]
    [InlineData(0, "en", "Closet")]
    [InlineData(1, "fr", "Dressing")]
    [InlineData(2, "it", "Guardaroba")]
    [InlineData(3, "es", "Armario")]
    [InlineData(4, "pt", "Guarda-roupa")]
    [InlineData(5, "de", "Kleiderschrank")]
    [InlineData(6, "id", "Lemari")]
    [InlineData(7, "ru", "Гардероб")]
    [InlineData(8, "tr", "Gardırop")]
    [InlineData(9, "ja", "クローゼット")]
    [InlineData(10, "zh", "衣橱")]
    public void TheLanguageIndexPicksCodeAndStrings(int index, string code, string closet)
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        // changelanguage takes the index as a string argument.
        Player.Press("Settings", "changelanguage", index.ToString());
        Assert.Equal(code, RALVENIXGameConstants.GameLanguage);
        Assert.Equal(closet, TextLocalization.Get("closetbutton"));

        PlayerPrefs.SetString("GameLanguage", "");  // the next start derives the code from the index again
        Runtime.Reset();
        Start(0.1f);
        // The index itself is what persists as currentLanguage across the restart.
        Assert.Equal(index, RALVENIXGameConstants.currentLanguage);
        Assert.Equal(code, RALVENIXGameConstants.GameLanguage);
        Assert.Equal(closet, TextLocalization.Get("closetbutton"));
    }

    [Fact]
    public void TheTutorialReplaysFromTheSettingsToTheEnd()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        // The tutorial loads as its own scene and raises tutorialVisible until it closes.
        Player.Press("Settings", "onClickStartTutorial");
        Assert.True(Loaded("Tutorial"));
        Assert.True(RALVENIXGameConstants.tutorialVisible);

        // The six taps in this order walk every panel and end on the final screen.
        foreach (string tap in new[] { "panel1Tapped", "panel2Tapped", "panel3Tapped", "panel3_1Tapped", "panel4Tapped", "panel5Tapped" })
            Player.Press("TutorialHandler", tap);
        Assert.True(TutorialHandler.instance.finalScreen.activeSelf);
        Player.Press("TutorialHandler", "finalPressed");
        Player.Wait(0.1f);
        Assert.False(Loaded("Tutorial"));
        Assert.False(RALVENIXGameConstants.tutorialVisible);
        Assert.True(MainMenuScript.instance.mainMenuPanel.activeSelf);
    }

    // Each tap shows the next panel of the chain and only that one; skip closes the tutorial from any panel.
    [Fact]
    public void TutorialPanelsFollowTheirOrderAndSkipCloses()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickSettingBtn");
        Player.Press("Settings", "onClickStartTutorial");
        TutorialHandler tutorial = TutorialHandler.instance;
        GameObject[] panels = { tutorial.panel1, tutorial.panel2, tutorial.panel3, tutorial.panel3_1, tutorial.panel4, tutorial.panel5 };
        string[] taps = { "panel1Tapped", "panel2Tapped", "panel3Tapped", "panel3_1Tapped", "panel4Tapped" };
        for (int step = 0; step < panels.Length; step++)
        {
            // Where collects the indexes of active panels; comparing them with a one-element array
            // proves only panel step is shown.
            Assert.Equal(new[] { step }, Enumerable.Range(0, panels.Length).Where(i => panels[i].activeSelf));
            // There are five taps for six panels, so the loop ends with panel5 showing, and skip
            // is pressed from there.
            if (step < taps.Length) Player.Press("TutorialHandler", taps[step]);
        }

        Player.Press("TutorialHandler", "skipPressed");
        Player.Wait(0.1f);
        Assert.False(Loaded("Tutorial"));
        Assert.False(RALVENIXGameConstants.tutorialVisible);
    }

    [Fact]
    public void ThePrivacyPolicyIsShownReadAndAccepted()
    {
        // Coarse location starts withheld, so the later granted state shows that the game asked
        // for it.
        EtceteraAndroid.WithheldPermissions.Add("android.permission.ACCESS_COARSE_LOCATION");
        ToMainMenu();
        PrivacyPolicyScript privacy = MainMenuScript.instance.privacyPolicy;
        Assert.True(privacy.ralvenixPrivacyPopup.activeSelf);

        Player.Press("PrivacyPolicyScript", "openPrivayPolicyURL");
        Player.Press("PrivacyPolicyScript", "openTermsOfServiceURL");
        // OpenedUrls keeps the order of the presses: privacy first, then terms.
        Assert.Equal(new[] { privacy.privacyUrl, privacy.termsOfServiceUrl }, Application.OpenedUrls);
        Player.Press("PrivacyPolicyScript", "AcceptRALVENIXPrivayPolicy");
        Assert.False(privacy.ralvenixPrivacyPopup.activeSelf);
        // Accepting hides the popup and sets MopubGDPRPopupShown.
        Assert.True(RALVENIXGameConstants.MopubGDPRPopupShown);
        // The permission request comes after a delay, hence the 1.1 s wait before checking it.
        Player.Wait(1.1f);
        Assert.True(EtceteraAndroid.checkSelfPermission("android.permission.ACCESS_COARSE_LOCATION"));
    }

    // Closed without accepting, the policy is not shown again: the next start asks for the permission itself.
    [Fact]
    public void AClosedPolicyIsNotShownAgain()
    {
        EtceteraAndroid.WithheldPermissions.Add("android.permission.ACCESS_COARSE_LOCATION");
        ToMainMenu();
        // Closing without accepting neither requests the permission nor shows the popup again.
        Player.Press("PrivacyPolicyScript", "closePrivacyPopup");
        Assert.False(MainMenuScript.instance.privacyPolicy.ralvenixPrivacyPopup.activeSelf);
        Assert.False(EtceteraAndroid.checkSelfPermission("android.permission.ACCESS_COARSE_LOCATION"));

        Runtime.Reset();
        ToMainMenu();
        Assert.False(MainMenuScript.instance.privacyPolicy.ralvenixPrivacyPopup.activeSelf);
        // After the restart the popup stays hidden and the permission is granted during the path
        // to the main menu.
        Assert.True(EtceteraAndroid.checkSelfPermission("android.permission.ACCESS_COARSE_LOCATION"));
    }

    // The rate box comes on the first day's third finished level; rating opens the store page.
    [Fact]
    public void TheThirdLevelOfTheDayAsksForARating()
    {
        ToMainMenu();
        // The first level comes from the menu and the next two are replays from the score screen,
        // three finished levels in all.
        PlayDiaryLevel();
        PlayDiaryLevel(true);
        Assert.False(ScoreHandlerScript.instance.appRater.activeSelf);
        PlayDiaryLevel(true);
        Assert.True(ScoreHandlerScript.instance.appRater.activeSelf);

        Player.Press("ScoreHandlerScript", "onRateClick");
        // Exactly one URL is opened, the rate URL.
        Assert.Equal(new[] { RALVENIXGameConstants.AppRateURL }, Application.OpenedUrls);
        Assert.True(RALVENIXGameConstants.RateUsDone);
        Assert.False(ScoreHandlerScript.instance.appRater.activeSelf);
    }

    // Online ratings: a contest without a score leaves the divisor, and none at all shows 0.
    [Theory]
    [InlineData(new[] { 8f, 6f, 0f }, "7")]
    [InlineData(new float[0], "0")]
    public void TheProfileAveragesTheContestRatings(float[] ratings, string shown)
    {
        ToMainMenu();
        // levelComplete records a rating for contest i directly, without playing it. For {8, 6,
        // 0}, the zero is left out: (8 + 6) / 2 = 7.
        for (int i = 0; i < ratings.Length; i++) new EventInfo(MyGame.EventCategory.OnlineContest, i).levelComplete(ratings[i]);
        Player.Press("MainMenuScript", "openProfile");
        Player.Wait(0.1f);
        Assert.Equal(shown, ProfilePage.instance.averageRate.text);
    }

    // The average diary score is rounded up; the closet value sums the prices of the unlocked items that have one.
    [Fact]
    public void TheProfileSumsScoresAndCloset()
    {
        ToMainMenu();
        float[] scores = { 7, 8, 0 };
        for (int i = 0; i < scores.Length; i++) new EventInfo(MyGame.EventCategory.StyleDiary, i).levelComplete(scores[i]);
        // The played count and the unlocked outfits are set directly, not earned through play.
        RALVENIXGameConstants.LevelsPlayed = scores.Length;
        RALVENIXGameConstants.unlockedOutfits = new[] { "dress_1", "bottoms_2", "dress_20" };
        RALVENIXGameConstants.outfitUnlockCount = 3;

        Player.Press("MainMenuScript", "openProfile");
        Player.Wait(0.1f);
        // Here the zero score does count toward the divisor: (7 + 8 + 0) / 3 = 5.
        Assert.Equal("5", ProfilePage.instance.averageScore.text);
        Assert.Equal("3", ProfilePage.instance.levelsPlayed.text);
        Assert.Equal(3, ProfilePage.instance.unlockItemContent.GetComponentsInChildren<UnlockOutfitScript>().Length);
        // All three unlocked items are listed, but the expected value adds only dress_1 and
        // bottoms_2, read from itemCoinage, so the test does not depend on actual prices.
        Assert.Equal((GameDatas.instance.itemCoinage["dress_1"]["coins"].AsInt + GameDatas.instance.itemCoinage["bottoms_2"]["coins"].AsInt).ToString(), ProfilePage.instance.closetValue.text);
    }

    // Saved looks show four to a page, newest first; "load more" adds the rest.
    [Fact]
    public void LooksPageByFour()
    {
        ToMainMenu();
        // The first play starts from the menu; the other four are replays from the score screen,
        // giving five looks.
        for (int i = 0; i < 5; i++) PlayDiaryLevel(i > 0);
        OpenProfileLooks();
        Transform holder = ProfilePage.instance.ParentOutfitHolderStyleDiary.transform;
        Assert.Equal(4, holder.GetComponentsInChildren<CreationScript>().Length);
        Assert.True(ProfilePage.instance.btnLoadMore.activeSelf);

        Player.Press("ProfilePage", "LoadMoreEvents");
        Player.Wait(1.6f);
        // Load more brings in the fifth look and hides the button, since nothing is left.
        Assert.Equal(5, holder.GetComponentsInChildren<CreationScript>().Length);
        Assert.False(ProfilePage.instance.btnLoadMore.activeSelf);
    }

    // A tall phone: the intro takes the tall art and marks the notched layout; the mode screen, the settings panel
    // and the profile's closet fit themselves on their scenes.
    [Fact]
    public void TheScreenFittingScriptsFollowTheScreen()
    {
        // Screen sizes are statics in the UnityEngine namespace, which GameTest does not restore,
        // so the finally block puts them back.
        int width = Screen.width, height = Screen.height;
        Screen.width = 1125;
        Screen.height = 2436;
        try
        {
            // The 2.5 s start reaches the intro, which picks its sprites from the screen ratio.
            Start(2.5f);
            var intro = (iOSIntroScreenManager)Player.Find("iOSIntroScreenManager");
            Assert.True(RALVENIXGameConstants.isPhoneX);
            Assert.Same(intro.ratio2IntroSprites[0], intro.introImage.sprite);
            Player.Press("IntroScript", "onTapped");
            Player.Wait(0.2f);
            ModeSceneImageHandler mode = MainMenuScript.instance.modeSceneImageHandler;
            Assert.Same(mode.singlePlayerImage[0], mode.singlePlayer.sprite);

            Player.Press("MainMenuScript", "onClickSettingBtn");
            // The helper's aspect is height over width, 2436 / 1125, about 2.165.
            Assert.Equal(2436f / 1125f, ((AspectRatioHelper)Player.Find("AspectRatioHelper")).aspect);
            Player.Press("MainMenuScript", "openProfile");
            Player.Wait(0.1f);
            Assert.Equal(new Vector2(100, 100), ProfilePage.instance.closetScroller.GetComponent<RectTransform>().sizeDelta);
        }
        finally
        {
            Screen.width = width;
            Screen.height = height;
            RALVENIXGameConstants.isPhoneX = false;
        }
    }
}
