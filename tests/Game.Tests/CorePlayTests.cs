/*
 * Tests of the single-player flow that steer the game by calling named screen objects' methods
 * through Player.Press, let time run with Player.Wait, and assert on the active scene, static game
 * constants and GameDatas state. Each test starts from ToMainMenu, ToLevel or Start(2.2f), so
 * order matters inside a test but not between them. The shared helpers build the steps: ToLevel
 * opens a diary level, Wear puts items on, Submit sends the look, Back presses Escape. Coin checks
 * compare the balance before and after against CoinMultiplier, so tuning data must already be
 * loaded when a level opens.
 */
using System.Linq;
using MyGame;
using UnityEngine;
using Xunit;

// From the start to the main menu, the Style Diary, dressing up and buying an item with coins.
public class CorePlayTests : GameTest
{
    // The game's web requests go to the stand-in server, none leaves the machine; each test downloads the tuning
    // values again, as a fresh start of the game does.
    public CorePlayTests()
    {
        StartServer();
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        // These are static fields, so without the reset a value left by one test would carry into
        // the next test in the same process.
        FillProgressBar.SessionCounter = 0;
    }

    // Level n of the Style Diary list (0: Formal, 2: Events; the first two count as played on the first visit).
    static void ToLevel(int n)
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Player.Wait(0.1f);
        Player.Press("EventButtonUtility@" + n, "clickedButton");
        // The short wait lets the dress-up scene become active before callers assert on "Ingame".
        Player.Wait(0.2f);
    }

    static void Submit()
    {
        Player.Press("InGameScript", "onClickSendToClient");
        // After sending, the wait lets the scene move on to ScoreScene before the score and coins
        // are read.
        Player.Wait(0.2f);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a panel that exists but is hidden also
    /// counts as not shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    // The coins a level pays for each tenth of the score (tuning value; 0 or less counts as 50).
    static int CoinMultiplier(int level)
    {
        // The tuning table is keyed from 1 while list positions start at 0, so level 0 reads entry
        // "1".
        int multiplier = GameDatas.instance.coinMultiplier[(level + 1).ToString()]["coin_multiplier_per_level"].AsInt;
        // For example, a stored multiplier of 0 returns 50, and a stored 30 returns 30.
        return multiplier > 0 ? multiplier : 50;
    }

    // Puts an item on as its thumbnail does, in the event's theme or the one given.
    static void Wear(string label, string category = null)
    {
        // With no category given the item matches the level's theme; passing another one, as
        // "Casual" does below, makes it off theme. The item is marked unlocked so wearing it does
        // not depend on what the save has bought.
        var t = new Table(label) { category = category ?? InGameScript.instance.eventCategory, lockState = "unlocked" };
        t.setPaths();
        InGameScript.instance.takeActionFromThumbnail(t);
    }

    static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Player.Wait(0.1f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheIntroGoesToTheMainMenuOnATapOrByItself(bool tap)
    {
        Start(2.2f);
        // Start(2.2f) must still leave the intro showing; without a tap, 2.5 more seconds are
        // enough for it to move on to the menu.
        Assert.Equal("Intro", ActiveScene);
        if (tap) Player.Press("IntroScript", "onTapped");
        else Player.Wait(2.5f);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void TheBackKeyOnTheIntroOpensTheExitPopup()
    {
        Start(2.2f);
        Back();
        Assert.True(Shown("exitPanel"));
        Player.Press("IntroScript", "noExit");
        Assert.False(Shown("exitPanel"));
        // Press calls the method directly, so the exit is checked even though "No" has just closed
        // the panel.
        Player.Press("IntroScript", "yesExit");
        Assert.True(Application.IsQuitting);
    }

    [Fact]
    public void StyleDiaryListsTheFirstFiveLevels()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Assert.Equal("OfflineEventsLists", ActiveScene);
        // The first page holds buttons 0 to 4; showEvents with "1" brings up button 5 from the
        // next page.
        Assert.NotNull(Player.Find("EventButtonUtility@4"));
        Assert.Null(Player.Find("EventButtonUtility@5"));
        Player.Press("HandleOfflinePage", "showEvents", "1");
        Assert.NotNull(Player.Find("EventButtonUtility@5"));
    }

    [Theory]
    [InlineData("onClickOnlineEvents", 2500, "notEnoughCoin")]
    [InlineData("onClickOnlineEvents", 10000, "unlockStyleEvent")]
    [InlineData("onClickVote", 2500, "unlockVote")]
    [InlineData("onClickVote", 499, "notEnoughCoin")]
    [InlineData("onClickWin", 0, "unlockWinner")]
    public void ALockedModeAsksToUnlockWhenTheCoinsAreEnough(string mode, int coins, string panel)
    {
        ToMainMenu();
        RALVENIXGameConstants.coinBalance = coins;
        Player.Press("MainMenuScript", mode);
        Assert.True(Shown(panel));
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Theory]
    [InlineData("onClickVote", "onClickUnlockVote", 2500, 2000)]
    [InlineData("onClickOnlineEvents", "onClickUnlockStyleEvent", 10000, 0)]
    public void UnlockingAModeTakesItsPrice(string mode, string unlock, int coins, int left)
    {
        ToMainMenu();
        RALVENIXGameConstants.coinBalance = coins;
        Player.Press("MainMenuScript", mode);
        Player.Press("PopUp", unlock);
        // Vote costs 500 (2500 leaves 2000) and Style Events costs 10000 (10000 leaves 0).
        Assert.Equal(left, RALVENIXGameConstants.coinBalance);
        Assert.True(mode == "onClickVote" ? RALVENIXGameConstants.votingUnlocked : RALVENIXGameConstants.multiPlayerUnlocked);
    }

    [Fact]
    public void ALevelOpensTheDressUpOfItsEvent()
    {
        ToLevel(2);
        Assert.Equal("Ingame", ActiveScene);
        Assert.Equal(2, GameDatas.instance.SinglePlayerEventID);
        Assert.Equal("Events", InGameScript.instance.eventCategory);
        // The level opens on the dress tab.
        Assert.Equal(Category.Dress, GameDatas.instance.sideCanvasSelected.getMe());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheLastPlayedLevelGetsTheSameHotAndPerfectItemsAsItsButton(bool byButton)
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        if (byButton) Player.Press("EventButtonUtility@2", "clickedButton");
        else Player.Press("OfflineEventsListsManager", "openLastPlayedLevel");
        // List position 2 reads tag entry "3", and both ways of opening the level must load the
        // same Hot and Perfect lists.
        SimpleJSON.JSONNode tags = GameDatas.instance.offlineOutFitCategory["3"];
        Assert.Equal(((string)tags["Hot"]).Split(','), GameDatas.instance.recommended);
        Assert.Equal(((string)tags["Perfect"]).Split(','), GameDatas.instance.mustHave);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OfflineOnlyTheFirstThreeLevelsPlay(bool online)
    {
        ToMainMenu();
        // Reachability is cut before the list opens, so the whole level run happens offline.
        if (!online) Application.internetReachability = NetworkReachability.NotReachable;
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Player.Press("EventButtonUtility@2", "clickedButton");
        Assert.Equal("Ingame", ActiveScene);
        Submit();
        Player.Press("ScoreHandlerScript", "onClickNext");
        // Offline, Next from level 2 keeps the end screen and opens the grace-play panel instead
        // of a fourth level.
        Assert.Equal(online ? "Ingame" : "ScoreScene", ActiveScene);
        Assert.Equal(!online, Shown("gracePlayPanel"));
    }

    [Fact]
    public void TheTabsSwitchAndAThumbnailPutsItsItemOn()
    {
        ToLevel(0);
        Player.Press("CanvasOptions@1", "clickedButton");
        // The Shoes tab opens on the Shop sub-tab; CanvasCategory@1 then switches it to Formal.
        Assert.Equal(Category.Shoes, GameDatas.instance.sideCanvasSelected.getMe());
        Assert.Equal(SubCategory.Shop, GameDatas.instance.lowerCanvasSelected.getMe());
        Player.Press("CanvasCategory@1", "clickedButton");
        Assert.Equal(SubCategory.Formal, GameDatas.instance.lowerCanvasSelected.getMe());
        Player.Press("Button@0", "onClick");
        // A dress index of -1 means nothing is worn in that category, so any other value proves
        // the thumbnail put an item on.
        Assert.NotEqual(-1, InGameScript.instance.myEvent.getDressIndex(Category.Shoes));
    }

    [Fact]
    public void PreviewAndRestyleGoBackToDressing()
    {
        ToLevel(0);
        Player.Press("InGameScript", "onClickPreviewButton");
        Assert.False(Shown("Ingame_UIPanel"));
        Player.Press("InGameScript", "onClickRestyle");
        Assert.True(Shown("Ingame_UIPanel"));
        // Restyle brings back the dressing panel but leaves the lower panel closed.
        Assert.False(Shown("LowerPanel"));
    }

    [Fact]
    public void ClearAccessoryTakesItOff()
    {
        ToLevel(2);
        Player.Press("CanvasOptions@3", "clickedButton");
        Assert.Equal(Category.Accessory, GameDatas.instance.sideCanvasSelected.getMe());
        Player.Press("Button@0", "onClick");
        // The clear button appears only while an accessory is on, and disappears again once it is
        // cleared.
        Assert.True(InGameScript.instance.ButtonClear.gameObject.activeSelf);
        Player.Press("InGameScript", "ClearAccessory");
        Assert.Equal(-1, InGameScript.instance.myEvent.getDressIndex(Category.Accessory));
        Assert.False(InGameScript.instance.ButtonClear.gameObject.activeSelf);
    }

    // An item off the level's theme asks first; No takes it off, so the look is sent without it.
    [Fact]
    public void AnOffThemeItemRefusedAtItsWarningIsNotScored()
    {
        ToLevel(0);
        Wear("DRES_001", "Casual");
        Assert.True(InGameScript.instance.otherCategoryPanel.activeSelf);
        Player.Press("InGameScript", "onClickOtherCategoryNO");
        Submit();
        // The refused item was the only one worn, so the look scores 0.
        Assert.Equal(0, GameDatas.instance.myCurrentScore);
    }

    [Fact]
    public void BuyingALockedItemTakesItsPriceAndItStaysOwnedAfterARestart()
    {
        ToLevel(0);
        // The price comes from the itemCoinage tuning entry of dress_1, so the test follows the
        // tuning data instead of a fixed number.
        int price = GameDatas.instance.itemCoinage["dress_1"]["coins"].AsInt, coins = RALVENIXGameConstants.coinBalance;
        Player.Press("Button@" + price, "onClick");
        Assert.True(Shown("LockedPanel"));
        Player.Press("InGameScript", "unlockSpecificItem");
        Assert.Equal(coins - price, RALVENIXGameConstants.coinBalance);
        Assert.False(Shown("LockedPanel"));

        // After the reset the game starts again from saved data, and ownership is checked three
        // ways: the item row, the purchase record and the coin balance.
        Runtime.Reset();
        Application.DataRoot = Application.DataRoot;
        Start(2.2f);
        Assert.Equal("unlocked", GameDatas.instance.dresses.First(d => d.scoreMap == "dress_1").lockState);
        Assert.True(UserPrefs.isItemUnlockedByCoin("dress_1"));
        Assert.Equal(coins - price, RALVENIXGameConstants.coinBalance);
    }

    [Fact]
    public void WithTooFewCoinsALockedItemPlaysTheRewardedVideoAndIsNotBought()
    {
        ToLevel(0);
        RALVENIXGameConstants.coinBalance = 100;
        Player.Press("Button@" + GameDatas.instance.itemCoinage["dress_1"]["coins"].AsInt, "onClick");
        Assert.False(Shown("LockedPanel"));
        // With 100 coins the purchase is not possible; the balance becomes 1100, so the video pays
        // 1000 coins and the item stays locked.
        Assert.Equal(1100, RALVENIXGameConstants.coinBalance);
        Assert.Equal("locked", GameDatas.instance.dresses.First(d => d.scoreMap == "dress_1").lockState);
    }

    [Theory]
    [InlineData("dress_1")]
    [InlineData("swim_1")]
    public void AnItemBoughtEarlierIsOwnedWhenTheDatabaseIsRebuilt(string item)
    {
        Start(2.2f);
        Runtime.Reset();
        // Deleting the database file makes the next start rebuild it, so the purchase flag set in
        // P31Prefs is the only record of ownership.
        System.IO.File.Delete(Application.persistentDataPath + "/starFD.db");
        Prime31.P31Prefs.setBool(item, true);
        Start(2.2f);
        // Swimwear rows are kept in beachwears and dress rows in dresses, so the item's prefix
        // picks the table to search.
        var rows = item.StartsWith("swim") ? GameDatas.instance.beachwears.Cast<ItemTable>() : GameDatas.instance.dresses;
        Assert.Equal("unlocked", rows.First(r => r.scoreMap == item).lockState);
    }

    // Every dress of the Formal shop scores for level 0.
    [Fact]
    public void SendingTheLookScoresItAndTheEndScreenPaysCoins()
    {
        ToLevel(0);
        int coins = RALVENIXGameConstants.coinBalance;
        Player.Press("Button@0", "onClick");
        Submit();
        Assert.Equal("ScoreScene", ActiveScene);
        // The division is done in float and then rounded up, so for example a score of 58 gives
        // ceil(5.8) = 6 tenths.
        int tenths = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10);
        Assert.True(tenths > 0);
        Assert.Equal(coins + tenths * CoinMultiplier(0), RALVENIXGameConstants.coinBalance);
        // The level's record stores tenths, not the raw score.
        Assert.Equal(tenths, new EventInfo(EventCategory.StyleDiary, 0).score);
    }

    // Formal (level 0): dress 45, shoes 20, bag 15, jewellery 20 points; item 1 is the best tier, item 7 the next (90%);
    // the end screen pays the level's coin multiplier for each tenth of the score, rounded up.
    [Theory]
    [InlineData("", 0, 0)]
    [InlineData("DRES_007", 40, 4)]
    [InlineData("DRES_007,SHOE_007", 58, 6)]
    [InlineData("DRES_001,SHOE_001,BAGS_001,JWLS_001", 100, 10)]
    public void TheScoreAddsTheItemsTiersAndPaysCoinsForEachTenth(string look, float score, int tenths)
    {
        ToLevel(0);
        int before = RALVENIXGameConstants.coinBalance;
        // RemoveEmptyEntries turns the empty row into no items at all instead of one item with an
        // empty label.
        foreach (string label in look.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) Wear(label);
        Submit();
        Assert.Equal(score, GameDatas.instance.myCurrentScore);
        // For example, the row scoring 58 pays 6 times the level-0 multiplier, and the empty row
        // pays nothing.
        Assert.Equal(before + tenths * CoinMultiplier(0), RALVENIXGameConstants.coinBalance);
    }

    [Theory]
    [InlineData("onClickReplay", "Ingame", 0)]
    [InlineData("onClickNext", "Ingame", 1)]
    [InlineData("onClickHome", "MainMenu", 0)]
    public void TheEndScreenReplaysGoesOnOrGoesHome(string button, string scene, int level)
    {
        ToLevel(0);
        Submit();
        Player.Press("ScoreHandlerScript", button);
        Player.Wait(0.1f);
        Assert.Equal(scene, ActiveScene);
        // Replay and Home keep contest 0, while Next moves on to contest 1.
        Assert.Equal(level, GameDatas.instance.contestId);
    }

    // The bonus starts at Remote Config's LevelBonusCoin (100 in the stand-in server's data) and grows by 50.
    [Fact]
    public void TheFifthLevelPlayedPaysTheLevelBonus()
    {
        ToLevel(2);
        Submit();
        Player.Press("ScoreHandlerScript", "onClickNext");
        Submit();
        Player.Press("ScoreHandlerScript", "onClickNext");
        // This is the third level sent in this test; with the first two levels counted as played,
        // it is the fifth.
        Submit();
        Assert.True(Shown("levelBonus"));
        int coins = RALVENIXGameConstants.coinBalance;
        Player.Press("PopUp", "getBonus");
        Assert.Equal(coins + 100, RALVENIXGameConstants.coinBalance);
        // Claiming pays the current bonus of 100 and raises the next bonus to 150.
        Assert.Equal(150, RALVENIXGameConstants.LevelBonus);
        Assert.False(Shown("levelBonus"));
    }

    [Fact]
    public void TheBackKeyLeadsFromTheDressUpToTheIntro()
    {
        // Not signed in: the player's won contests do not open their list over the menu.
        RALVENIXGameConstants.inNBOProgram = RALVENIXGameConstants.dontShowGPGSignIn = true;
        ToLevel(0);
        Back();
        Assert.False(Shown("TipPanel"));
        // Two Back presses are needed to leave the dress-up; the first one must not open the tip
        // panel.
        Back();
        Assert.Equal("OfflineEventsLists", ActiveScene);
        Back();
        Assert.Equal("MainMenu", ActiveScene);
        // Over the menu, the settings close first.
        Player.Press("MainMenuScript", "onClickSettingBtn");
        Back();
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Settings").isLoaded);
        Assert.Equal("MainMenu", ActiveScene);
        Back();
        // With settings closed, Back from the menu goes to the intro.
        Assert.Equal("Intro", ActiveScene);
    }

    [Fact]
    public void OfflineTheFeedbackOpensTheNoInternetAlert()
    {
        ToMainMenu();
        Application.internetReachability = NetworkReachability.NotReachable;
        Player.Press("MainMenuScript", "openFeedBack");
        Player.Press("PopUp", "feedbacSubmitClick");
        // The alert closes on OK and leaves the feedback form open underneath it.
        Assert.True(Shown("NoInternetPanel"));
        Player.Press("NoInternetAlert", "onOkCLick");
        Assert.False(Shown("NoInternetPanel"));
        Assert.True(Shown("feedBack"));
    }
}
