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
        arrayLengths["iOSIntroScreenManager.introSprites"] = 1;
        arrayLengths["iOSIntroScreenManager.tabletSprite"] = 1;
    }

    static void MainMenu()
    {
        MainMenuScript menu = Root<MainMenuScript>("MainMenu");
        menu.offlineEventXML = Res("OfflineEvents");
        menu.onlineEventXML = Res("OnlineEvents");
        menu.privacyPolicy = Child<PrivacyPolicyScript>(menu);
        menu.modeSceneImageHandler = Child<ModeSceneImageHandler>(menu);
        Hidden(menu, "permissionPopup");
        arrayLengths["ModeSceneImageHandler.singlePlayerImage"] = 2;
        arrayLengths["ModeSceneImageHandler.MultiplayerImage"] = 2;
        GameObject reward = Child(menu.gameObject, "RewardButton", typeof(Image), typeof(Button), typeof(RewardButton));
        reward.GetComponent<Button>().image = reward.GetComponent<Image>();
    }

    static void OfflineEventsLists()
    {
        OfflineEventsListsManager list = Root<OfflineEventsListsManager>("StyleDiary");
        list.scroll = Child<ScrollerClass>(list);
        Child<HandleOfflinePage>(list);
        Hidden(list, "loadingPopup", "oopsPanel:OopsPanel");
        list.offlineLevelPrefab = Prefab("EventButton", typeof(Button), typeof(EventButtonUtility));
        EventButtonUtility button = list.offlineLevelPrefab.GetComponent<EventButtonUtility>();
        button.txtEvent = Localized(button, "txtEvent");
        button.txtDescription = Localized(button, "txtDescription");
    }

    static void Loading()
    {
        Root("Loading", typeof(LoadingScript), typeof(LoadingAssetsTextDisplay));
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
        game.uiPanel = Child(game.gameObject, "Ingame_UIPanel");
        Child(Child(game.gameObject, "LowerDesignPanel"), "Shiftable_Container");
        game.inGameTipPanel = Child(game.gameObject, "TipPanel");
        Child(game.inGameTipPanel, "Brief", typeof(Animator));
        Hidden(game, "lockedPopUpPanel:LockedPanel", "lockedPopUpShoePanel:LockedPanelShoes", "otherCategoryPanel:otherCategoryaPanel",
            "previewPanel", "timeRestylePanel:TimerRestyleAlert");
        foreach (string text in new[] { "txtEventName", "txtDetails", "eventNameDisplayOnPreviewScreenOffline", "txtEventNameOnline", "txtDetailsOnline", "noItem" })
            typeof(InGameScript).GetField(text).SetValue(game, Localized(game, text));
        game.sideButtonPrefab = Prefab("SideButton", typeof(Button), typeof(CanvasOptions));
        game.lowerTabPrefab = Prefab("LowerTab", typeof(Button), typeof(CanvasCategory));
        game.lowerTabPrefab.GetComponent<CanvasCategory>().myText = Localized(game.lowerTabPrefab.transform, "myText");
        game.lowerContentPanel = Prefab("ThumbPanel", typeof(GridLayoutGroup));
        game.lowerThumbPrefab = Prefab("Thumbnail", typeof(Button), typeof(ThumbnailScript));
        Hidden(game.lowerThumbPrefab.GetComponent<ThumbnailScript>(), "tagRecomnded", "tagMusthave");
        Child(game.previewPanel, "LowerPanel");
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
        Child(score.gameObject, "ResultPanel");
        score.scoreLine = Localized(score, "scoreLine");
        score.coinAnim = Child(score.gameObject, "coinAnim", typeof(ParticleSystem));
        Hidden(score, "loadingPopup", "profileTutorial:ProfileTutorial", "bestScorePanel:BestScorePanel", "appRater:AppRateBox");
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
        PopUp popUp = Root<PopUp>();
        Hidden(popUp, "gracePlayPanel", "unlockStyleEvent", "unlockVote", "unlockWinner", "notEnoughCoin", "feedBack", "levelBonus");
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
        Root<NoInternetAlert>("NoInternetPanel");
    }

    static void AppRater()
    {
        Root<AppRaterHelper>();
    }
}
