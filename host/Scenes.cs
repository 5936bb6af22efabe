// The scene table's scenes: one method a scene, named after it, creating its root objects and inspector values.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static void Preloader()
    {
        GameDatas data = Root<GameDatas>();
        data.dbFile = Res("starFD.db");
        data.itemLayerText = Res("ItemLayers");
        data.dressCoordsText = Res("dressCoords");
        data.bot_score_controller_text = Res("bot_score_controller");
        data.multiplayer_eventheader_map_text = Res("multiplayer_eventheader_map");
        data.multiplayer_bg_map_text = Res("multiplayer_bg_map");
        data.singleplayer_levelOrder_text = Res("single_player_level_order");
        data.multiplayer_levelOrder_text = Res("multiplayer_level_order");
        data.multiplayerOfflineScoreMapText = Res("MultiplayerOfflineScoreMapping");
        data.itemCoinageText = Res("LockedItemCoin");
        data.coinMultiplierText = Res("CoinMultiplier");
        data.multiplayerCoinMultiplierText = Res("MultiplayerCoinMultiplier");
        data.offlineOutFitCategoryText = Res("OutFitCategory");
        data.multiplayerOutFitCategoryText = Res("MultiplayerOutfitCategory");
        data.specialEventDataText = Res("SpecialEventScoring");
        data.scoreMultiplierText = Res("ScoreMultiplier");
        data.multiplayerScoreMultiplierText = Res("multiplayer_score_multiplier");
        Root<RemoteConfigHelper>();
        Root<PreloaderScript>();
        Root("SoundManager", typeof(AudioSource), typeof(SoundManager));
        Root<DateMaster>();
        Root<BackButtonScript>();
        Root<ThreadedWWWManager>();
        Root<AssetDownloadHelper>();
        Root<DownloadingContent>();
        Root<LoadDynamicData>();
        Root<OnlineAPIHelper>();
        Root<WebRequestHandler>();
        Root<GooglePlus>();
        Root<FBWrapper>();
        Root<EvreToWrapper>();
        Root<UnityIAPManager>();
        Root<PNSManager>();
        Root<RALVENIXAdHelper>();
        Root<PromoCaching>();
        Root<RewardSystem>();
        Root<MessengerHelper>();
        Root<LocalNotificationManager>();
    }

    static void Intro()
    {
        Root("Intro", typeof(IntroScript), typeof(FillProgressBar), typeof(LoadingAssetsTextDisplay), typeof(iOSIntroScreenManager));
    }

    static void MainMenu()
    {
        MainMenuScript menu = Root<MainMenuScript>();
        menu.offlineEventXML = Res("OfflineEvents");
        menu.onlineEventXML = Res("OnlineEvents");
        menu.privacyPolicy = Child<PrivacyPolicyScript>(menu);
        menu.modeSceneImageHandler = Child<ModeSceneImageHandler>(menu);
        Child<RewardButton>(menu);
        Child<HandleOfflinePage>(menu);
    }

    static void OfflineEventsLists()
    {
        OfflineEventsListsManager list = Root<OfflineEventsListsManager>();
        list.scroll = Child<ScrollerClass>(list);
    }

    static void Loading()
    {
        LoadingScript loading = Root("Loading", typeof(LoadingScript), typeof(LoadingAssetsTextDisplay)).GetComponent<LoadingScript>();
        // Start shows one of five tips and keys the loading text.
        arrayLengths["LoadingScript.loadingTextAtr"] = 5;
        loading.loadingText = Child(loading.gameObject, "loadingText", typeof(Text), typeof(MyGame.TextLocalize)).GetComponent<Text>();
    }

    static void OnlineEventsLists()
    {
        // The scroller wakes first: the vote and winners lists reach it through ScrollerClass.instance from the manager's Awake.
        ScrollerClass scroll = Root<ScrollerClass>();
        OnlineEventsListsManager list = Root<OnlineEventsListsManager>();
        list.scroll = scroll;
        list.headTxtWinner = Child(list.gameObject, "headTxtWinner", typeof(Text), typeof(MyGame.TextLocalize)).GetComponent<Text>();
        // The vote (screen 2) and winners (screen 3) lists: one button a VotingDetails.txt / WinnerDetails.txt event.
        list.voteButtonPrefab = Prefab("VoteButton", typeof(Button), typeof(VoteButtonUtility));
        list.winnerButtonPrefab = Prefab("WinnerButton", typeof(Button), typeof(WinnerButtonUtility));
    }

    static void OpponentSearch()
    {
        Root<SearchOpponent>();
    }

    static void Ingame()
    {
        InGameScript game = Root<InGameScript>();
        game.timeKeep = Child<TimeKeeper>(game);
        game.ingameCoinStore = Child<IngameCoinStore>(game);
        game.togglePreviewLockPopup = Child<TogglePreviewLockedPopup>(game);
        Child<ScoreCalculator>(game);
        Child<ResourceLoader>(game);
    }

    static void CompareScreen()
    {
        Root<CompareScreen>();
    }

    static void ScoreScene()
    {
        ScoreHandlerScript score = Root<ScoreHandlerScript>();
        Child<AlsoPlayManager>(score);
        Child<EndScreenOffer>(score);
    }

    static void Voting()
    {
        VotingDetail voting = Root<VotingDetail>();
        voting.voteImgPrefab = Prefab("VoteImage", typeof(Image));
        // Five hearts to rate a look; the end screen shows once the votes are sent.
        voting.voteSelectedState = new System.Collections.Generic.List<Image>();
        for (int i = 1; i <= 5; i++) voting.voteSelectedState.Add(Child<Image>(voting, "heart_" + i));
        voting.voteEndScreen = Child(voting.gameObject, "voteEndScreen");
        voting.voteEndScreen.SetActive(false);
    }

    static void Winner()
    {
        WinnerDetail winner = Root<WinnerDetail>();
        winner.winnerImagePrefab = Prefab("WinnerImage", typeof(WinnerBuilder));
        // One page toggle a leaderboard place (ten places).
        winner.toggleButton = new System.Collections.Generic.List<GameObject>();
        for (int i = 1; i <= 10; i++) winner.toggleButton.Add(Child(winner.gameObject, "toggle_" + i));
    }

    static void PopUp()
    {
        PopUp popup = Root<PopUp>();
        // The feedback panel, hidden until activatePanel opens it; it also carries the Feedback form script.
        popup.feedBack = Child(popup.gameObject, "feedBack");
        popup.feedBack.SetActive(false);
        Feedback form = popup.feedBack.AddComponent<Feedback>();
        form.feedbackText = popup.feedbackText = Child(popup.feedBack, "feedbackText", typeof(InputField)).GetComponent<InputField>();
        form.submitButton = popup.submitButton = Child(popup.feedBack, "submitButton", typeof(Button), typeof(Image)).GetComponent<Button>();
        form.gender = popup.gender = Choice(popup.feedBack, "gender");
        form.age = popup.age = Choice(popup.feedBack, "age");
    }

    // A dropdown whose first child is its label.
    static Dropdown Choice(GameObject parent, string name)
    {
        Dropdown choice = Child(parent, name, typeof(Dropdown)).GetComponent<Dropdown>();
        choice.captionText = Child<Text>(choice, "Label");
        return choice;
    }

    static void Profile()
    {
        Root<ProfilePage>();
    }

    // MoreDesigns has no script in src: an empty scene.
    static void MoreDesigns()
    {
    }

    static void Settings()
    {
        Settings settings = Root<Settings>();
        Child<SoundScript>(settings);
    }

    static void Tutorial()
    {
        Root<TutorialHandler>();
    }

    static void Rewards()
    {
        Root<RewardInterface>();
    }

    static void DailyReward()
    {
        Root<NiobiumStudios.DailyRewardsInterface>();
    }

    static void PromotionPopUp()
    {
        Root<PromotionsManager>();
    }

    static void AssetPurchase()
    {
        AssetPurchase purchase = Root<AssetPurchase>();
        purchase.ingameCoinStore = Child<IngameCoinStore>(purchase);
    }

    static void Store()
    {
        Root("Store", typeof(Store), typeof(StoreShuffle));
    }

    static void NoInternet()
    {
        Root<NoInternetAlert>();
    }

    static void AppRater()
    {
        Root<AppRaterHelper>();
    }
}
