// The scene table's scenes: one method a scene, named after it, creating its root objects and inspector values.
using System.Collections.Generic;
using System.Reflection;
using MyGame;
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
        Root<RewardSystem>();
        Root<MessengerHelper>();
        Root<LocalNotificationManager>();
        Root<FetchInterstitialLinkData>();
    }

    static void Intro()
    {
        Root("Intro", typeof(IntroScript), typeof(FillProgressBar), typeof(LoadingAssetsTextDisplay), typeof(iOSIntroScreenManager));
        // Kept across scenes; it reads the promotion data that Remote Config fetched during the Preloader.
        Root<PromoCaching>();
        arrayLengths["iOSIntroScreenManager.introSprites"] = 1;
        arrayLengths["iOSIntroScreenManager.ratio2IntroSprites"] = 1;
        arrayLengths["iOSIntroScreenManager.tabletSprite"] = 1;
    }

    static void MainMenu()
    {
        MainMenuScript menu = Root<MainMenuScript>("MainMenu");
        // Lays out the won-contests list of the PopUp scene opened over the menu.
        Root<ScrollerClass>();
        menu.offlineEventXML = Res("OfflineEvents");
        menu.onlineEventXML = Res("OnlineEvents");
        menu.privacyPolicy = Child<PrivacyPolicyScript>(menu);
        menu.modeSceneImageHandler = Child<ModeSceneImageHandler>(menu);
        Hidden(menu, "permissionPopup:PermissionPoup");
        // Shown on demand: the Style Diary panel and the patches of unlocked modes.
        Hidden(menu, "offlinePlayPanel", "offlineUnlockpatch", "onlineUnlockpatch", "voteUnlockPatch", "winUnlockPatch");
        // While special offers run: the upsell button, which opens the offers popup, and the sale mark.
        Hidden(menu, "IAPUpsellYOYO", "evretoSaleIndicator");
        menu.IAPUpsellYOYO.AddComponent<Button>().onClick.AddListener(menu.openUpsellPopup);
        menu.evretoSaleIndicator.AddComponent<Image>();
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
        LoadingScript loading = Root("Loading", typeof(LoadingScript), typeof(LoadingAssetsTextDisplay)).GetComponent<LoadingScript>();
        // Start shows one of five tips and keys the loading text.
        arrayLengths["LoadingScript.loadingTextAtr"] = 5;
        loading.loadingText = Child(loading.gameObject, "loadingText", typeof(Text), typeof(TextLocalize)).GetComponent<Text>();
    }

    static void OnlineEventsLists()
    {
        // The scroller wakes first: the vote and winners lists reach it through ScrollerClass.instance from the manager's Awake.
        ScrollerClass scroll = Root<ScrollerClass>();
        OnlineEventsListsManager list = Root<OnlineEventsListsManager>();
        list.scroll = scroll;
        list.headTxtWinner = Child(list.gameObject, "headTxtWinner", typeof(Text), typeof(MyGame.TextLocalize)).GetComponent<Text>();
        // The Style Event list and the vote/winners list: the screen shown turns its panel on; the back key finds them by name.
        Hidden(list, "onlinePlayPanel:StyleEvents", "voteWinnersPanel:Vote_Winners");
        // The vote (screen 2) and winners (screen 3) lists: one button a VotingDetails.txt / WinnerDetails.txt event.
        list.voteButtonPrefab = Prefab("VoteButton", typeof(Button), typeof(VoteButtonUtility));
        list.winnerButtonPrefab = Prefab("WinnerButton", typeof(Button), typeof(WinnerButtonUtility));
        // The Style Event list (screen 1): a pool of event buttons the scroller fills in list order; a locked
        // event shows the oops panel, which the back key finds by name.
        Hidden(list, "oopsPanel:OopsPanel");
        list.styleButtonPrefab = Prefab("StyleButton", typeof(Button), typeof(StyleEventUtility));
        StyleEventUtility button = list.styleButtonPrefab.GetComponent<StyleEventUtility>();
        button.txtEvent = Localized(button, "txtEvent");
        button.txtDescription = Localized(button, "txtDescription");
    }

    static void OpponentSearch()
    {
        SearchOpponent search = Root<SearchOpponent>();
        search.eventName = Localized(search, "eventName");
        search.eventDescription = Localized(search, "eventDescription");
        Hidden(search, "loadingPopup");
        arrayLengths["SearchOpponent.botUserImagePool"] = 5;
    }

    static void Ingame()
    {
        InGameScript game = Root<InGameScript>();
        game.timeKeep = Child<TimeKeeper>(game);
        game.ingameCoinStore = Child<IngameCoinStore>(game);
        game.ingameCoinStore.coinPackPrefab = CoinPack();
        game.togglePreviewLockPopup = Child<TogglePreviewLockedPopup>(game);
        Child<ScoreCalculator>(game);
        Child<ResourceLoader>(game);
        game.uiPanel = Child(game.gameObject, "Ingame_UIPanel");
        Child(Child(game.gameObject, "LowerDesignPanel"), "Shiftable_Container");
        game.inGameTipPanel = Child(game.gameObject, "TipPanel");
        Child(game.inGameTipPanel, "Brief", typeof(Animator));
        game.cameraEffect = Child(game.gameObject, "cameraEffect", typeof(Animator));
        Hidden(game, "lockedPopUpPanel:LockedPanel", "lockedPopUpShoePanel:LockedPanelShoes", "otherCategoryPanel:otherCategoryaPanel",
            "previewPanel", "timeRestylePanel:TimerRestyleAlert");
        Hidden(game, "permissionPopup:Permission_Write_Poup", "multiColorPanel", "sharePanel:SharePanel", "perfectSnapPanel:PerfectSnapPanel", "finishStylingPopUp:FinishStylingPanel");
        Hidden(game.ingameCoinStore, "ingameStorePatch", "ingameStoreShoePatch", "IAPText");
        foreach (string text in new[] { "txtEventName", "txtDetails", "eventNameDisplayOnPreviewScreenOffline", "txtEventNameOnline", "txtDetailsOnline", "noItem" })
            typeof(InGameScript).GetField(text).SetValue(game, Localized(game, text));
        game.sideButtonPrefab = Prefab("SideButton", typeof(Button), typeof(CanvasOptions));
        game.lowerTabPrefab = Prefab("LowerTab", typeof(Button), typeof(CanvasCategory));
        game.lowerTabPrefab.GetComponent<CanvasCategory>().myText = Localized(game.lowerTabPrefab.transform, "myText");
        game.lowerContentPanel = Prefab("ThumbPanel", typeof(GridLayoutGroup));
        game.lowerThumbPrefab = Prefab("Thumbnail", typeof(Button), typeof(ThumbnailScript));
        Hidden(game.lowerThumbPrefab.GetComponent<ThumbnailScript>(), "tagRecomnded", "tagMusthave");
        Child(game.previewPanel, "LowerPanel");
        // The contest timer: its popups stay hidden until time runs out or the player leaves; the
        // back key finds the leave popup by name.
        TimeKeeper timer = game.timeKeep;
        Hidden(timer, "timeOutPopup", "leavePopup:LeaveGamePopup", "purchaseSuccessPopup", "blinkTimer");
        Hidden(game, "PurchaseCoinPopup:TimeNoCoinPopup");
        timer.submitButton = Child(timer.gameObject, "submitButton", typeof(Image), typeof(Button));
        timer.submitButton.GetComponent<Button>().image = timer.submitButton.GetComponent<Image>();
        arrayLengths["TimeKeeper.clockTickSprites"] = 4;
    }

    static void CompareScreen()
    {
        CompareScreen compare = Root<CompareScreen>();
        Hidden(compare, "compareExitPopup:CompareExit", "winPatch");
    }

    static void ScoreScene()
    {
        ScoreHandlerScript score = Root<ScoreHandlerScript>();
        // The offer starts first: the also-play manager's Start selects it at an "iap" place of the sequence.
        Hidden(Child<EndScreenOffer>(score), "offerSinglePlayer", "offerMultiplayer");
        Child<AlsoPlayManager>(score);
        Child(score.gameObject, "ResultPanel");
        // Read by Start before the level's coins are counted.
        score.scoreLine = Localized(score, "scoreLine");
        score.coinAnim = Child(score.gameObject, "coinAnim", typeof(ParticleSystem));
        Hidden(score, "loadingPopup", "profileTutorial:ProfileTutorial", "bestScorePanel:BestScorePanel", "appRater:AppRateBox");
        // The daily reward blips stay hidden until the date check shows them.
        Hidden(score, "dailyRewardBlip", "dailyRewardBlip2");
        // The best outfit's patch and buy buttons, and the doubled coins, until shown.
        Hidden(score, "eventPatch", "buyButtonExpanded", "buyButtonLock", "offline_coinDoubled");
        // The gift box button of the end screen (it logs "End Screen Reward Shown").
        GameObject gift = Child(score.gameObject, "RewardButton", typeof(Image), typeof(Button), typeof(RewardButton));
        gift.GetComponent<Button>().image = gift.GetComponent<Image>();
        // The thumbnails of the five best outfits.
        score.bestScorePatchArr = new System.Collections.Generic.List<RawImage>();
        for (int i = 0; i < 5; i++) score.bestScorePatchArr.Add(Child<RawImage>(score, "bestScorePatch_" + i));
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
        Hidden(voting, "VotingTutorialPanel");
    }

    static void Winner()
    {
        WinnerDetail winner = Root<WinnerDetail>("Winner");
        winner.winnerImagePrefab = Prefab("WinnerImage", typeof(WinnerBuilder));
        // One page toggle a leaderboard place (ten places).
        winner.toggleButton = new System.Collections.Generic.List<GameObject>();
        for (int i = 1; i <= 10; i++) winner.toggleButton.Add(Child(winner.gameObject, "toggle_" + i));
    }

    static void PopUp()
    {
        PopUp popup = Root<PopUp>();
        Hidden(popup, "gracePlayPanel", "unlockStyleEvent", "unlockVote", "unlockWinner", "notEnoughCoin", "levelBonus");
        Hidden(popup, "sorryNoFeatured", "noInternetPanel", "assignmentPending", "needNetwork", "NotEnoughSpace", "HijabAlertHair",
            "HijabAlertAccessory", "HijabAlertJewel", "cancelDownload", "showCaseBrand", "firebasePromotion", "newContentAlert", "signInPanel:SignInPanel",
            "voteAlertPanel:VoteAlertPanel", "voteBackAlertPanel", "VotingTutorialPanel", "NoContestPanel", "NoImageToVotePanel", "NoImageToWinPanel");
        // The feedback panel, hidden until activatePanel opens it; it also carries the Feedback form script.
        popup.feedBack = Child(popup.gameObject, "feedBack");
        popup.feedBack.SetActive(false);
        Feedback form = popup.feedBack.AddComponent<Feedback>();
        form.feedbackText = popup.feedbackText = Child(popup.feedBack, "feedbackText", typeof(InputField)).GetComponent<InputField>();
        form.submitButton = popup.submitButton = Child(popup.feedBack, "submitButton", typeof(Button), typeof(Image)).GetComponent<Button>();
        form.gender = popup.gender = Choice(popup.feedBack, "gender");
        form.age = popup.age = Choice(popup.feedBack, "age");
        // The won-contests list (activePanel "winnersList"): one row a WonEvents.txt event.
        Hidden(popup, "winnerList");
        popup.resultPrefab = Prefab("ResultRow", typeof(Button), typeof(ResultButtonUtility));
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
        ProfilePage profile = Root<ProfilePage>("ProfilePanel");
        profile.xmlFile = Res("OfflineEvents");
        profile.closetScroller = Child(profile.gameObject, "closetScroller", typeof(iOSResolutionHandler));
        profile.myClosetButton = Child(profile.gameObject, "myClosetButton", typeof(Image), typeof(Button)).GetComponent<Image>();
        profile.myLookButton = Child(profile.gameObject, "myLookButton", typeof(Image), typeof(Button)).GetComponent<Image>();
        profile.unlockedItemPrefab = Prefab("UnlockedItem", typeof(UnlockOutfitScript));
        Hidden(profile, "sharePanel:ProfileSharePanel");
        // A saved look: the share panel finds its labels by these names.
        CreationScript look = Prefab("Creation", typeof(CreationScript)).GetComponent<CreationScript>();
        look.eventNameText = Child(look.gameObject, "EventName_Text", typeof(Text), typeof(TextLocalize)).GetComponent<Text>();
        look.eventNameHeaderText = Child(look.gameObject, "eventNameHeaderText", typeof(Text), typeof(TextLocalize)).GetComponent<Text>();
        look.eventNameTextMultiplayer = Child<Text>(look, "EventName_Multiplayer");
        look.scoreText = Child<Text>(look, "Score");
        look.crownImage = Child<Image>(look, "crown");
        profile.CreationPrefab = look.gameObject;
    }

    // MoreDesigns has no script in src: an empty scene.
    static void MoreDesigns()
    {
    }

    static void Settings()
    {
        Settings settings = Root<Settings>();
        settings.settingPanel = Child(settings.gameObject, "SettingsPanel", typeof(AspectRatioHelper));
        Hidden(settings, "languageAlertPanel");
        Child(settings.gameObject, "SoundButton", typeof(Image), typeof(SoundScript));
        // One toggle a language, in the order of Settings.changelanguage.
        for (int i = 0; i < 11; i++) settings.currentSelectedLanguage.Add(Child<Toggle>(settings, "Language_" + i));
    }

    static void Tutorial()
    {
        Root<DynamicAlsoPlay>();
        TutorialHandler tutorial = Root<TutorialHandler>("TutorialPanel");
        tutorial.panel1 = Child(tutorial.gameObject, "panel1", typeof(Image));
        tutorial.panel2 = Child(tutorial.gameObject, "panel2", typeof(Image));
        tutorial.panel3 = Child(tutorial.gameObject, "panel3", typeof(Image));
        tutorial.panel3_1 = Child(tutorial.gameObject, "panel3_1", typeof(Image));
        tutorial.panel4 = Child(tutorial.gameObject, "panel4", typeof(Image));
        tutorial.panel5 = Child(tutorial.gameObject, "panel5", typeof(Image));
        tutorial.iPadSprites = new Sprite[6];
        tutorial.iPhoneSprites = new Sprite[6];
        // The final screen stays on after the handler's own object turns off.
        tutorial.finalScreen = Root("finalScreen");
        tutorial.finalScreen.SetActive(false);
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
        NiobiumStudios.DailyRewardsInterface daily = Root<NiobiumStudios.DailyRewardsInterface>();
        // The window's canvas holds the day's prize and the claim button.
        daily.canvas = Child<Canvas>(daily, "canvas");
        daily.textReward = Child<Text>(daily.canvas, "textReward");
        daily.btnClaim = Child<Button>(daily.canvas, "btnClaim");
        daily.btnClaim.onClick.AddListener(daily.ClaimPrize);
    }

    static void PromotionPopUp()
    {
        PromotionsManager promotions = Root<PromotionsManager>();
        Hidden(promotions, "iap_panel:IAP", "also_play_panel:AlsoPlay", "multipleUpsellOffers_panel:MultipleUpsellOffers");
        // Three offer slots, hidden until an offer fills them. A slot's image buys the upsell offer numbered after '_';
        // its special-offer view (the buy button first, "Offline" the coin size mark) shows a running special offer.
        promotions.multipleOffers = new GameObject[3];
        promotions.multipleOfferImage = new RawImage[3];
        promotions.timerRemaining = new Text[3];
        promotions.evreToOfferGos = new List<GameObject>();
        var expiredOverlays = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = promotions.multipleOffers[i] = Child(promotions.gameObject, "Offer_" + (i + 1));
            slot.SetActive(false);
            promotions.multipleOfferImage[i] = Child(slot, "OfferImage", typeof(RawImage), typeof(Button)).GetComponent<RawImage>();
            GameObject view = Child(slot, "EvreToOffer");
            view.SetActive(false);
            Child(view, "BuyOffer_" + (i + 1), typeof(Image), typeof(Button));
            Child(view, "Offline");
            foreach (string label in new[] { "BaseCoins", "OfferCoins", "offer_price", "PercentageTxt" }) Child(view, label, typeof(Text));
            promotions.evreToOfferGos.Add(view);
            expiredOverlays.Add(Child(view, "ExpiredOverlay"));
            expiredOverlays[i].SetActive(false);
            promotions.timerRemaining[i] = Child(view, "TimerRemaining", typeof(Text)).GetComponent<Text>();
            promotions.timerRemaining[i].gameObject.SetActive(false);
        }
        typeof(PromotionsManager).GetField("expiredOverlays", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(promotions, expiredOverlays);
    }

    static void AssetPurchase()
    {
        AssetPurchase purchase = Root<AssetPurchase>("PurchaseBotLook");
        purchase.ingameCoinStore = Child<IngameCoinStore>(purchase);
        purchase.ingameCoinStore.coinPackPrefab = CoinPack();
        Hidden(purchase.ingameCoinStore, "ingameStorePatch", "ingameStoreShoePatch", "IAPText");
        Hidden(purchase, "enoughCoinPopup:EnoughCoinAlert", "freeItemTag");
        // One tile an item of the look; its price shows on the tile, its "selection" child marks the tapped one.
        BuyBotLook tile = Prefab("LockedItem", typeof(Button), typeof(BuyBotLook)).GetComponent<BuyBotLook>();
        Hidden(tile, "selectionPatch:selection");
        purchase.lockedItemPrefab = tile.gameObject;
    }

    // A coin pack tile of the in-game store; its offer view (hidden) shows a running special offer on the pack.
    static GameObject CoinPack()
    {
        CoinPackHandler tile = Prefab("CoinPack", typeof(CoinPackHandler)).GetComponent<CoinPackHandler>();
        Hidden(tile, "evreToOfferGos:EvreToOffer");
        tile.evreToOfferGos.AddComponent<Button>();
        foreach (string label in new[] { "coinPack", "coinPack (1)", "LocalizedCoinPackPrize" }) Child(tile.evreToOfferGos, label, typeof(Text));
        return tile.gameObject;
    }

    static void Store()
    {
        Hidden(Root("PurchasePanel", typeof(Store), typeof(StoreShuffle)).GetComponent<StoreShuffle>(), "CoinAddedPanelWithFB");
    }

    static void NoInternet()
    {
        Root<NoInternetAlert>("NoInternetPanel");
    }

    static void AppRater()
    {
        Root<AppRaterHelper>();
    }

    // "Create Sprites" fills the SpriteRenderer of the Sprites child named after each sample PNG.
    static void ByteBufferTest()
    {
        Root<ByteBufferTest>();
        GameObject sprites = Root("Sprites");
        Child(sprites, "sample1", typeof(SpriteRenderer));
        Child(sprites, "sample2", typeof(SpriteRenderer));
    }

    // Its buttons reach FBWrapper.instance and EvreToWrapper.instance, which the Preloader made.
    static void EvreToWrapperTest()
    {
        Root<EvreToWrapperTest>();
    }
}
