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
        game.ingameCoinStore.coinPackPrefab = Prefab("CoinPack", typeof(CoinPackHandler));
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
        // Read by Start before the level's coins are counted.
        score.scoreLine = Child(score.gameObject, "scoreLine", typeof(Text), typeof(MyGame.TextLocalize)).GetComponent<Text>();
        score.coinAnim = Child(score.gameObject, "coinAnim", typeof(ParticleSystem));
        // The daily reward blips stay hidden until the date check shows them.
        score.dailyRewardBlip = Child(score.gameObject, "dailyRewardBlip");
        score.dailyRewardBlip2 = Child(score.gameObject, "dailyRewardBlip2");
        score.dailyRewardBlip.SetActive(false);
        score.dailyRewardBlip2.SetActive(false);
        // The gift box button of the end screen (it logs "End Screen Reward Shown").
        GameObject gift = Child(score.gameObject, "RewardButton", typeof(Image), typeof(Button), typeof(RewardButton));
        gift.GetComponent<Button>().image = gift.GetComponent<Image>();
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
        Child<SoundScript>(settings);
    }

    static void Tutorial()
    {
        Root<TutorialHandler>();
    }

    static void Rewards()
    {
        RewardInterface rewards = Root<RewardInterface>();
        // One gift box button a prize; a box passes its coins and index when tapped.
        rewards.BoxesPanel = Child(rewards.gameObject, "BoxesPanel");
        rewards.Rboxes = new RewardBox[RALVENIXGameConstants.Rewards.Length];
        for (int i = 0; i < rewards.Rboxes.Length; i++)
        {
            GameObject box = Child(rewards.BoxesPanel, "Box_" + i, typeof(Image), typeof(Button), typeof(RewardBox));
            box.GetComponent<Button>().image = box.GetComponent<Image>();
            box.GetComponent<Image>().sprite = Resources.Load<Sprite>("Box_" + i + ".png"); // shown again on the won panel
            rewards.Rboxes[i] = box.GetComponent<RewardBox>();
        }
    }

    static void DailyReward()
    {
        Root<NiobiumStudios.DailyRewardsInterface>();
    }

    static void PromotionPopUp()
    {
        PromotionsManager promotions = Root<PromotionsManager>();
        // An upsell offer slot, hidden until an offer fills it; its button buys the offer numbered after '_'.
        GameObject slot = Child(promotions.gameObject, "Offer_1");
        slot.SetActive(false);
        promotions.multipleOffers = new[] { slot };
        promotions.multipleOfferImage = new[] { Child(slot, "OfferImage", typeof(RawImage), typeof(Button)).GetComponent<RawImage>() };
    }

    static void AssetPurchase()
    {
        AssetPurchase purchase = Root<AssetPurchase>();
        purchase.ingameCoinStore = Child<IngameCoinStore>(purchase);
        purchase.ingameCoinStore.coinPackPrefab = Prefab("CoinPack", typeof(CoinPackHandler));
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
