using System.IO;
using System.Linq;
using System.Xml;
using MyGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Style Events against the bot from the start with the stand-in server: the event list, the opponent
// search, the contest timer, comparing, the end screen, the best outfits and the opponent's items, won prizes.
public class ContestTests : GameTest
{
    public ContestTests()
    {
        StartServer();
    }

    // Style Events unlocked as a saved game holds it; the event at list position n, after the opponent search.
    static void ToEvent(int n)
    {
        ToMainMenu();
        RALVENIXGameConstants.multiPlayerUnlocked = true;
        Player.Press("MainMenuScript", "onClickOnlineEvents");
        Player.Wait(0.2f);
        Player.Press("StyleEventUtility@" + n, "clickedButton");
        Player.Wait(1.5f);
        Player.Press("SearchOpponent", "CallGameplayScene");
    }

    static void Submit()
    {
        Player.Press("InGameScript", "onClickSendToClient");
        Player.Wait(0.1f);
    }

    // The compare screen counts down what is left of the contest time, then shows both scores for IdleFocusTime.
    static void ToEndScreen()
    {
        Player.Wait(RALVENIXGameConstants.multiplayerTimer + RALVENIXGameConstants.IdleFocusTime + 10);
    }

    static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Player.Wait(0.1f);
    }

    static bool Shown(string name) { return GameObject.Find(name) != null; }

    // Puts an item on as its thumbnail does, in the event's theme.
    static void Wear(string label)
    {
        var t = new Table(label) { category = InGameScript.instance.eventCategory, lockState = "unlocked" };
        t.setPaths();
        InGameScript.instance.takeActionFromThumbnail(t);
    }

    // Rooftop Party (event 0): item 6 of each kind is the best tier, 100 points.
    const string BestLook = "DRES_006,SHOE_006,JWLS_006,BAGS_006";

    // The bot looks of a bundled Style Event as item keys.
    static string[] BotLooks(int eventId)
    {
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("OnlineEvents").text);
        XmlNode node = doc.GetElementsByTagName("event")[eventId];
        return node.ChildNodes[10].ChildNodes.Cast<XmlNode>().Select(l => Keys(l.InnerText.Split('|').Select(s => new Table(s)))).ToArray();
    }

    static string Keys(System.Collections.Generic.IEnumerable<Table> look)
    {
        return string.Join("|", look.Select(t => t.scoreMap).Distinct());
    }

    static int MultiplayerCoins(int level) { return GameDatas.instance.multiplayerCoinMultiplier[level.ToString()]["coin_multiplier_per_level"].AsInt; }

    [Fact]
    public void AStyleEventFromTheListSearchesAnOpponentAndStartsTheContestTimer()
    {
        ToMainMenu();
        RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.multiplayerUnlock;
        Player.Press("MainMenuScript", "onClickOnlineEvents");
        Player.Press("PopUp", "onClickUnlockStyleEvent");
        Player.Wait(0.2f);
        Assert.Equal("OnlineEventsLists", ActiveScene);
        Player.Press("StyleEventUtility@1", "clickedButton");
        Assert.NotNull(Player.Find("SearchOpponent"));
        Assert.Null(SearchOpponent.GetUserName());
        Player.Wait(1.5f);
        Assert.NotNull(SearchOpponent.GetUserName());
        Player.Press("SearchOpponent", "CallGameplayScene");

        Assert.Equal("Ingame", ActiveScene);
        Assert.Equal(1, GameDatas.instance.MultiPlayerEventID);
        Assert.Equal("Formal", InGameScript.instance.eventCategory);
        Assert.Contains(Keys(GameDatas.instance.BotLook[0]), BotLooks(1));
        Player.Wait(10);
        Assert.InRange(TimeKeeper.instance.GetTimeRemaining(), RALVENIXGameConstants.multiplayerTimer - 11, RALVENIXGameConstants.multiplayerTimer - 9);
    }

    // Events past the played ones are locked: the oops panel offers the next event to play instead.
    [Fact]
    public void ALockedStyleEventOffersTheNextOneToPlay()
    {
        ToMainMenu();
        RALVENIXGameConstants.multiPlayerUnlocked = true;
        Player.Press("MainMenuScript", "onClickOnlineEvents");
        Player.Wait(0.2f);
        Player.Press("StyleEventUtility@3", "clickedButton");
        Assert.True(Shown("OopsPanel"));
        Assert.Null(Player.Find("SearchOpponent"));
        Player.Press("OnlineEventsListsManager", "openLastPlayedLevel");
        Assert.False(Shown("OopsPanel"));
        Assert.NotNull(Player.Find("SearchOpponent"));
        Assert.Equal(RALVENIXGameConstants.MultiPlayerLevelsPlayed, GameDatas.instance.MultiPlayerEventID);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WhenTimeRunsOutBuyingTimeTakesItsCoinsAndAddsItsSeconds(bool enoughCoins)
    {
        ToEvent(0);
        int cost = RALVENIXGameConstants.additionalMultiplayerTimeCost, seconds = RALVENIXGameConstants.additionalMultiplayerSeconds;
        if (!enoughCoins) RALVENIXGameConstants.coinBalance = cost - 1;
        int coins = RALVENIXGameConstants.coinBalance;
        Player.Wait(RALVENIXGameConstants.multiplayerTimer + 1);
        Assert.True(TimeKeeper.instance.timeOutPopup.activeSelf);
        Player.Press("TimeKeeper", "BuyTime");
        if (!enoughCoins)
        {
            Assert.Equal(coins, RALVENIXGameConstants.coinBalance);
            Assert.True(Shown("TimeNoCoinPopup"));
            return;
        }
        Assert.Equal(coins - cost, RALVENIXGameConstants.coinBalance);
        Player.Press("TimeKeeper", "removePurchaseSuccess");
        Player.Wait(5);
        Assert.InRange(TimeKeeper.instance.GetTimeRemaining(), seconds - 6, seconds - 4);
        Submit();
        int left = RALVENIXGameConstants.multiplayerTimer + seconds - GameDatas.instance.timeSpent;
        Assert.InRange(CompareScreen.instance.timeRemaining, left - 1, left);
    }

    // Leaving by the back key goes back to the Style Event list, and back again to the main menu; leaving or waiting after the time is up loses.
    [Theory]
    [InlineData("back", "OnlineEventsLists")]
    [InlineData("leave", "ScoreScene")]
    [InlineData("wait", "ScoreScene")]
    public void LeavingAContestGoesBackToTheListOrLosesItOnceTimeIsUp(string how, string scene)
    {
        ToEvent(0);
        int coins = RALVENIXGameConstants.coinBalance;
        if (how == "back")
        {
            Back();
            Back();
            Assert.True(Shown("LeaveGamePopup"));
        }
        else
        {
            Player.Wait(RALVENIXGameConstants.multiplayerTimer + 1);
        }
        if (how == "wait") Player.Wait(RALVENIXGameConstants.ResponseTimeForMultiplayer + 1);
        else Player.Press("TimeKeeper", "LeaveGame");
        Player.Wait(0.3f);
        Assert.Equal(scene, ActiveScene);
        Assert.Equal(coins, RALVENIXGameConstants.coinBalance);
        if (scene == "ScoreScene") Assert.Equal(how == "wait", ScoreHandlerScript.instance.timerLoseTextPatch.activeSelf);
        if (how != "back") return;
        Back();
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void TheComparisonCountsDownThenShowsBothLooksAndTheEndScreenPaysTheWin()
    {
        ToEvent(0);
        foreach (string label in BestLook.Split(',')) Wear(label);
        int coins = RALVENIXGameConstants.coinBalance;
        Submit();
        Assert.Equal("CompareScreen", ActiveScene);
        Assert.False(CompareScreen.instance.botLook.activeSelf);
        Assert.True(CompareScreen.instance.timerAlert.activeSelf);
        Player.Wait(RALVENIXGameConstants.multiplayerTimer + 1);
        Assert.True(CompareScreen.instance.botLook.activeSelf);
        Player.Wait(10);
        Assert.True(CompareScreen.instance.botScore.gameObject.activeSelf);
        Assert.Equal("CompareScreen", ActiveScene);
        ToEndScreen();
        Assert.Equal("ScoreScene", ActiveScene);
        Assert.Equal(coins + 10 * MultiplayerCoins(1) * (1 + RALVENIXGameConstants.BonusMultiplier), RALVENIXGameConstants.coinBalance);
        Assert.Equal(10, new EventInfo(EventCategory.OnlineContest, 0).score);
    }

    // The end screen pays ceil(score / 10) times the level's coin multiplier, and BonusMultiplier times that
    // more for beating the bot; giving up after the time is up pays nothing.
    [Theory]
    [InlineData("DRES_048", 2, false)]
    [InlineData("leave", 0, false)]
    public void TheEndScreenPaysTheScoreAndTheWinningBonus(string look, int tenths, bool win)
    {
        ToEvent(0);
        int coins = RALVENIXGameConstants.coinBalance;
        if (look == "leave")
        {
            Player.Wait(RALVENIXGameConstants.multiplayerTimer + 1);
            Player.Press("TimeKeeper", "LeaveGame");
        }
        else
        {
            foreach (string label in look.Split(',')) Wear(label);
            Submit();
            ToEndScreen();
        }
        Assert.Equal("ScoreScene", ActiveScene);
        Assert.Equal(win, GameDatas.instance.myCurrentScore > GameDatas.instance.botScore);
        Assert.Equal(coins + tenths * MultiplayerCoins(1) * (win ? 1 + RALVENIXGameConstants.BonusMultiplier : 1), RALVENIXGameConstants.coinBalance);
    }

    // Bot scores: capped at 100 before the level's bot_score_controller, which counts only between 0 and 1;
    // a perfect look pins the player to 100 and the bot to 90.
    [Theory]
    [InlineData("", 3, 0.5, 0, 50)]
    [InlineData("", 3, 1.5, 0, 100)]
    [InlineData(BestLook, 1, 0.7, 100, 90)]
    public void TheBotScoreIsCappedAndLoweredByItsController(string look, int multiplier, double controller, float mine, float bot)
    {
        ToEvent(0);
        GameDatas.instance.multiplayerScoreMultiplier = SimpleJSON.JSON.Parse("{\"1\":{\"score_multiplier_per_level\":" + multiplier + "}}");
        GameDatas.instance.bot_score_controller = SimpleJSON.JSON.Parse("{\"1\":{\"bot_score_controller\":" + controller.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}}");
        foreach (string label in look.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) Wear(label);
        Submit();
        Assert.Equal(mine, GameDatas.instance.myCurrentScore);
        Assert.Equal(bot, GameDatas.instance.botScore, 3);
    }

    [Fact]
    public void ATieCostsTheBotTenPoints()
    {
        ToEvent(0);
        GameDatas.instance.bot_score_controller = SimpleJSON.JSON.Parse("{\"1\":{\"bot_score_controller\":1}}");
        foreach (Table t in GameDatas.instance.BotLook[0])
            InGameScript.instance.takeActionFromThumbnail(new Table(t) { category = InGameScript.instance.eventCategory, lockState = "unlocked" });
        Submit();
        Assert.True(GameDatas.instance.myCurrentScore > 0);
        Assert.Equal(GameDatas.instance.myCurrentScore - 10, GameDatas.instance.botScore);
    }

    // Without sign-in the look is not sent and the sign-in prompt opens; signing in there lets it go.
    [Fact]
    public void ALookIsSentOnlyWhenSignedIn()
    {
        ToEvent(0);
        Prime31.PlayGameServices.signOut();
        Submit();
        Assert.Equal("Ingame", ActiveScene);
        Assert.True(RALVENIXGameConstants.isSignInPopupAppeared);
        Player.Press("PopUp", "signIn");
        Assert.True(Prime31.PlayGameServices.isSignedIn());
        Submit();
        Assert.Equal("CompareScreen", ActiveScene);
    }

    // Replay plays the same event against a new look of its bot; next goes to the opponent search of the next event,
    // also after a tap without network that started nothing.
    [Theory]
    [InlineData("onClickReplay", 0, false)]
    [InlineData("onClickNextOnline", 1, false)]
    [InlineData("onClickNextOnline", 1, true)]
    public void TheEndScreenReplaysTheEventOrGoesOnToTheNext(string button, int eventId, bool offlineTapFirst)
    {
        ToEvent(0);
        Submit();
        ToEndScreen();
        var before = GameDatas.instance.BotLook[0];
        if (offlineTapFirst)
        {
            Application.internetReachability = NetworkReachability.NotReachable;
            Player.Press("ScoreHandlerScript", button);
            Assert.Null(Player.Find("SearchOpponent"));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Player.Press("ScoreHandlerScript", button);
        if (button == "onClickNextOnline")
        {
            Assert.NotNull(Player.Find("SearchOpponent"));
            Player.Wait(1.5f);
            Player.Press("SearchOpponent", "CallGameplayScene");
        }
        Player.Wait(0.1f);
        Assert.Equal("Ingame", ActiveScene);
        Assert.Equal(eventId, GameDatas.instance.MultiPlayerEventID);
        Assert.Equal(eventId == 0 ? "Party" : "Formal", InGameScript.instance.eventCategory);
        Assert.NotSame(before, GameDatas.instance.BotLook[0]);
        Assert.Contains(Keys(GameDatas.instance.BotLook[0]), BotLooks(eventId));
        Assert.Equal(5, InGameScript.instance.ItemCategory.Count);
    }

    // The opponent's look on sale: one tile an item but hair; a priced tile is bought as in the dress-up.
    [Fact]
    public void TheOpponentsItemsCanBeBoughtFromTheComparison()
    {
        ToEvent(0);
        Submit();
        Player.Wait(RALVENIXGameConstants.multiplayerTimer);
        Player.Press("CompareScreen", "buyOpponentAssets");
        Player.Wait(0.1f);
        var tiles = AssetPurchase.instance.thumbnailsGameObject;
        Assert.Equal(GameDatas.instance.BotLook[0].Count(t => t.getCategory() != Category.Hair), tiles.Count);
        Buy(tiles.First(t => t.GetComponent<BuyBotLook>().coins.text != ""));
        Assert.Equal("CompareScreen", ActiveScene);
    }

    // Taps a tile and its buy button; the item's row and the coins change as the dress-up's purchase does.
    static void Buy(GameObject tile)
    {
        int coins = RALVENIXGameConstants.coinBalance, price = int.Parse(tile.GetComponent<BuyBotLook>().coins.text);
        tile.GetComponent<Button>().onClick.Invoke();
        Assert.True(AssetPurchase.instance.buyNowButton.activeSelf);
        Player.Press("AssetPurchase", "unlockSpecificItem");
        Assert.Equal(coins - price, RALVENIXGameConstants.coinBalance);
        Assert.True(UserPrefs.isItemUnlockedByCoin(GameDatas.currentItem));
        var rows = GameDatas.instance.dresses.Cast<ItemTable>().Concat(GameDatas.instance.pants).Concat(GameDatas.instance.bags)
            .Concat(GameDatas.instance.jewelleries).Concat(GameDatas.instance.beachwears).Concat(GameDatas.instance.shoes);
        Assert.Equal("unlocked", rows.First(r => r.scoreMap == GameDatas.currentItem).lockState);
    }

    // The Style Diary end screen shows the event's five best outfits; the one shown is for sale. Item keys of
    // bottoms, jewellery and swimwear differ from their category names (bottoms_, jewelry_, swim_).
    [Theory]
    [InlineData(0, 1, 2, "bag_1")]
    [InlineData(0, 1, 3, "jewelry_1")]
    [InlineData(1, 3, 1, "bottoms_2")]
    public void TheBestOutfitsOfADiaryLevelAreShownAndTheirItemsBought(int level, int outfit, int tile, string item)
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Player.Press("EventButtonUtility@" + level, "clickedButton");
        Submit();
        Player.Press("ScoreHandlerScript", "manageBestOutfitButton");
        Assert.All(ScoreHandlerScript.instance.bestScorePatchArr, thumbnail => Assert.NotNull(thumbnail.texture));
        Player.Press("ScoreHandlerScript", "onClickSeeMoreOutfits", "0");
        for (int i = 0; i < outfit; i++) Player.Press("ScoreHandlerScript", "onClickRightArrow");
        Assert.Equal(outfit, ScoreHandlerScript.instance.currentBest);
        Assert.True(ScoreHandlerScript.instance.leftArrow.activeSelf);
        Player.Press("ScoreHandlerScript", "buyOpponentAssets");
        Player.Wait(0.1f);
        Buy(AssetPurchase.instance.thumbnailsGameObject[tile]);
        Assert.Equal(item, GameDatas.currentItem);
    }

    // The main menu's start asks for the player's won contests (101: 4th, 400 coins; 102: 2nd, 700) and lists them;
    // the claim pays their sum and the server records it.
    [Fact]
    public void ClaimingWonContestsPaysTheirPrizes()
    {
        ToMainMenu();
        Assert.True(Shown("winnerList"));
        Assert.Equal(2, ((PopUp)Player.Find("PopUp")).resultHolder.transform.childCount);
        int coins = RALVENIXGameConstants.coinBalance;
        Player.Press("PopUp", "getReward");
        Player.Wait(0.2f);
        Assert.Equal(coins + 1100, RALVENIXGameConstants.coinBalance);
        Assert.False(Shown("winnerList"));
        Assert.Equal(new[] { "local_player 101", "local_player 102" }, GameServerApp.State.Claims);
    }

    // Opening the menu again starts the wins poll (every 300 s) anew instead of adding another one.
    [Fact]
    public void TheWinsArePolledOnceEveryFiveMinutesHoweverOftenTheMenuOpens()
    {
        ToMainMenu();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Player.Wait(0.2f);
        string log = Logged(() => Player.Wait(300));
        Assert.Single(log.Split('\n'), line => line.StartsWith("GET ") && line.Contains("/contest/wins"));
    }

    [Fact]
    public void AClaimedPrizeIsNotOfferedAgainAfterARestart()
    {
        ToMainMenu();
        Player.Press("PopUp", "getReward");
        Player.Wait(0.2f);
        Runtime.Reset();
        ToMainMenu();
        Assert.Equal("MainMenu", ActiveScene);
        Assert.False(Shown("winnerList"));
    }
}
