// The scene table's scenes: one method a scene, named after it, creating its root objects and inspector values.
using UnityEngine;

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
        Root<FetchInterstitialLinkData>();
    }

    // The loading texts of a LoadingAssetsTextDisplay, one a language it picks from.
    static void LoadingTexts(GameObject go)
    {
        var display = go.GetComponent<LoadingAssetsTextDisplay>();
        display.textsEnglish = new[] { "Getting the runway ready..." };
        display.textsFrench = new[] { "Préparation du podium..." };
        display.textsItalian = new[] { "Preparazione della passerella..." };
        display.textsSpanish = new[] { "Preparando la pasarela..." };
        display.textsPortuguese = new[] { "Preparando a passarela..." };
        display.textsGerman = new[] { "Der Laufsteg wird vorbereitet..." };
        display.textsIndonesian = new[] { "Menyiapkan landasan pacu..." };
    }

    static void Intro()
    {
        LoadingTexts(Root("Intro", typeof(IntroScript), typeof(FillProgressBar), typeof(LoadingAssetsTextDisplay), typeof(iOSIntroScreenManager)));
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
        LoadingTexts(Root("Loading", typeof(LoadingScript), typeof(LoadingAssetsTextDisplay)));
    }

    static void OnlineEventsLists()
    {
        OnlineEventsListsManager list = Root<OnlineEventsListsManager>();
        list.scroll = Child<ScrollerClass>(list);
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
        Root<VotingDetail>();
    }

    static void Winner()
    {
        Root<WinnerDetail>();
    }

    static void PopUp()
    {
        Root<PopUp>();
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
        Child(settings.gameObject, "SoundScript", typeof(UnityEngine.UI.Image), typeof(SoundScript));
    }

    static void Tutorial()
    {
        Root<TutorialHandler>();
        Root<DynamicAlsoPlay>();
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
