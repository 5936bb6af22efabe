using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The background jobs that run by themselves once the game starts, and the in-game test harnesses.
public class BackgroundTests : GameTest
{
    /// <summary>
    /// The persistent data folder, where the promotion test expects its cached image file.
    /// </summary>
    static string Files { get { return Application.persistentDataPath; } }

    [Fact]
    public void WithoutTheServerTheTuningJsonFallsBackToTheResourcesCopies()
    {
        // Cleared first because the flag is static and outlives earlier tests; the assertion after
        // Start can pass only if this start loaded the data.
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        Start(1);
        Assert.True(RALVENIXGameConstants.isCoinageDataLoaded);
        // No server is started here, so both JSON strings must equal the text of the
        // CoinMultiplier and LockedItemCoin text assets under Resources.
        Assert.Equal(((TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset))).text, LoadDynamicData.json_coin_multiplier);
        Assert.Equal(((TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset))).text, LoadDynamicData.json_item_coinage);
    }

    // No content pack is published (C.AssetUploadedVersion is 0), so "Update now" shows the progress bar and fetches nothing.
    [Fact]
    public void TheContentPackDownloadHasNoPackToFetch()
    {
        StartServer();
        Start(1);
        GameMethods.loadAdditive("PopUp", "newContentAlert"); // what InGameScript.downloadAll does
        Player.Wait(0.1f);
        Player.Press("PopUp", "downloadAssets");
        Player.Wait(0.5f);
        Assert.True(PopUp.instance.progressBar.gameObject.activeSelf);
        Assert.False(RALVENIXGameConstants.isLoading);
        Assert.Empty(Directory.GetFiles(Application.temporaryCachePath, "*.zip"));
    }

    [Fact]
    public void ThePromotionImagesAndTheRemoteConfigAreFetchedAtStart()
    {
        StartServer();
        // Reset for the same reason as the tuning flag: only this start may set it.
        PromoCaching.promoLoaded = false;
        Start(3);
        Assert.True(PromoCaching.promoLoaded);
        // Both checks need the server: a promotion image cached under the persistent data folder,
        // and the daily reward list saved through PlayerPrefsX.
        Assert.True(File.Exists(Files + "/promoImg_7.promo"));
        Assert.Equal("coins:250", PlayerPrefsX.GetStringArray("DailyRewards")[0]);
    }

    [Fact]
    public void TheTutorialCrossPromotionShowsAndOpensTheServersGames()
    {
        StartServer();
        Start(3);
        Player.Press("IntroScript", "onTapped");
        Player.Press("MainMenuScript", "onClickSettingBtn");
        Player.Press("Settings", "onClickStartTutorial");
        Player.Wait(0.5f);
        var promo = (DynamicAlsoPlay)Player.Find("DynamicAlsoPlay");
        // Reads the also-play image's texture width, so the check passes only once an image of
        // that width has been loaded into it.
        Assert.Equal(64, promo.alsoPlayImg01.texture.width);
        Player.Press("DynamicAlsoPlay", "promoClick1");
        // OpenedUrls keeps each opened address in order, so Last is the one the click opened.
        Assert.Equal(GameServerApp.Url + "/promo/click_one", Application.OpenedUrls.Last());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheClockIsTheWorldClockOrWithoutTheServerTheDeviceClock(bool server)
    {
        if (server) StartServer();
        Start(1);
        Assert.True(DateMaster.instance.isInitialized);
        // The error flag is set exactly when the server is absent, yet both rows must initialize
        // the clock.
        Assert.Equal(!server, DateMaster.instance.isErrorConnect);
        // Either way the clock must be within two minutes of the device time, e.g. 30 s apart
        // gives 0.5 and passes.
        Assert.InRange((DateMaster.instance.now - DateTime.Now).TotalMinutes, -2, 2);
    }

    [Theory]
    [InlineData(1, 4, 0)] // played yesterday: the streak grows and the saved day moves to today
    [InlineData(3, 0, 3)] // a longer gap: the streak resets
    public void ConsecutiveDaysGrowDayByDayAndResetAfterAGap(int lastPlayedDaysAgo, int streak, int savedDaysAgo)
    {
        // The date is stored as the string of DateTime.ToBinary. Row (1, 4, 0): last played
        // yesterday, so the streak of 3 becomes 4 and the saved day becomes today. Row (3, 0, 3):
        // three days ago, so the streak falls to 0 and the saved day stays three days back.
        PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.AddDays(-lastPlayedDaysAgo).ToBinary().ToString());
        RALVENIXGameConstants.ConsecutiveDay = 3;
        Start();
        Assert.Equal(streak, RALVENIXGameConstants.ConsecutiveDay);
        Assert.Equal(DateTime.Now.Date.AddDays(-savedDaysAgo), DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("lastSavedDateString"))));
    }

    [Fact]
    public void RemindersAreScheduledInThePlayersLanguage()
    {
        // With language 1 the two scheduled reminders are expected in French, each tagged with its
        // analytics label.
        RALVENIXGameConstants.currentLanguage = 1;
        string log = Logged(() => Start());
        Assert.Contains("Fashion Stylist: Va être la styliste ! (dataForGA1)", log);
        Assert.Contains("Fashion Stylist: Les gagnants sont annoncés ! (dataForGA2)", log);
    }

    [Fact]
    public void TheBannerIsHiddenOnTheIntroAndShownOnTheMenu()
    {
        Start(1);
        string intro = Logged(() => Player.Wait(1.5f));
        Assert.Contains("MoPub: ShowBanner YOUR_MOPUB_BANNER_PHONE_AD_UNIT_ID False", intro);
        // The tap leaves the intro; the log must show the banner created and then shown.
        string menu = Logged(() => { Player.Press("IntroScript", "onTapped"); Player.Wait(0.2f); });
        Assert.Contains("MoPub: CreateBanner YOUR_MOPUB_BANNER_PHONE_AD_UNIT_ID", menu);
        Assert.Contains("MoPub: ShowBanner YOUR_MOPUB_BANNER_PHONE_AD_UNIT_ID True", menu);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AfterRemoveAdsNoBannerIsMadeAndNoInterstitialRequested(bool removeAds)
    {
        RALVENIXGameConstants.removeAds = removeAds;
        // Both cleared so any ad request in the log comes from this run.
        RALVENIXGameConstants.isInterstitialRequested = RALVENIXGameConstants.isInterstitialLoaded = false;
        string log = Logged(() => { Start(3); RALVENIXAdHelper.CheckForInterstitial(); });
        Assert.Equal(!removeAds, log.Contains("MoPub: CreateBanner"));
        Assert.Equal(!removeAds, log.Contains("MoPub: RequestInterstitialAd"));
        // One interstitial counted with ads on, none after Remove Ads.
        Assert.Equal(removeAds ? 0 : 1, RALVENIXGameConstants.InterstitialCounter);
    }

    // Play time counts towards the interval once play has started; a loaded interstitial shows only after 60 s of it.
    [Theory]
    [InlineData(30, 0)]
    [InlineData(61, 1)]
    public void ALoadedInterstitialIsShownOnlyAfterTheInterval(float playSeconds, int shown)
    {
        Start();
        RALVENIXAdHelper.interstitialTimer = 0;
        RALVENIXAdHelper.isIngameTimeStarted = true; // as InGameScript.Start does
        RALVENIXGameConstants.isInterstitialLoaded = true; // the ad network's loaded callback
        RALVENIXGameConstants.AppRatorShown = false;
        // Against the 60 s interval: 30 s gives no impression, 61 s gives one.
        Player.Wait(playSeconds);
        RALVENIXAdHelper.CheckForInterstitial();
        // Reset right after the check, since these statics outlive the test and would let later
        // tests show ads.
        RALVENIXAdHelper.isIngameTimeStarted = RALVENIXGameConstants.isInterstitialLoaded = false;
        Assert.Equal(shown, PromotionsManager.IngameImpressionCounter);
    }

    [Fact]
    public void TheStartIsReportedToAnalyticsAndTheOffersService()
    {
        string log = Logged(() => Start(1));
        Assert.Contains("Firebase event app_open", log);
        // The session count is 1 because this is the first start of the run.
        Assert.Contains("Firebase event session_count {Count=1}", log);
        Assert.Contains("Offers: Init GooglePlay", log);
    }

    [Fact]
    public void TheTitleMusicPlays()
    {
        Start(3);
        // The music is read from the AudioSource on the SoundManager's own object.
        AudioSource music = SoundManager.Instance.GetComponent<AudioSource>();
        Assert.Equal(SoundManager.Instance.title, music.clip);
        Assert.True(music.loop);
    }

    [Fact]
    public void TheByteBufferHarnessMakesSpritesFromPngFiles()
    {
        Start(1);
        Player.Open("ByteBufferTest");
        string log = Logged(() => { Player.Tap("Set Buffer size"); Player.Tap("Init Buffer"); Player.Tap("Create Sprites"); });
        Assert.Contains("Buffer usage is now", log);
        Assert.Equal(1, GameObject.Find("sample2").GetComponent<SpriteRenderer>().sprite.texture.width);
        // The sample PNG's bytes must stay in the ByteBuffer after the sprites are made.
        Assert.True(ByteBuffer.HasBytes(Application.dataPath + "/AssetPacks/ByteBuffer/Samples/sample1.png"));
    }

    [Fact]
    public void TheOffersHarnessButtonsRun()
    {
        Start(1);
        Player.Open("EvreToWrapperTest");
        // The buttons are tapped in this order; the asserted login and user id come from the FB
        // Login tap.
        string log = Logged(() => { foreach (string label in new[] { "Init", "FB Login", "LoadBasicDetails", "Is FB Logged In", "Check Offers" }) Player.Tap(label); });
        Assert.Contains("FBWrapper --> OnInitSuccess", log);
        Assert.Contains("FBWrapper --> LoginSuccess: User ID : local_player", log);
        Assert.Contains("Etcetera: toast True", log);
        // The offers check finds no offer for coin pack 1 and logs it as NULL.
        Assert.Contains("EVRETO : CheckForSpecialOffersTest --> Offer is NULL for com.ralnovan.fashiondiva.coinpack1", log);
        Assert.Equal("local_player", FBWrapper.instance.UserId);
    }
}
