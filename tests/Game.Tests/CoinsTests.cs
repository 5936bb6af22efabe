using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Coins, store, offers and rewards, from the start through the game's own classes.
public class CoinsTests : GameTest
{
    // With the stand-in server: the game's time feeds and downloads stay on this machine.
    public CoinsTests()
    {
        StartServer();
    }

    // Style Diary level 1 as the game plays it: the list, the level screen, then
    // InGameScript.uploadPicOnOfflineServer sets the score and loads the end screen.
    static ScoreHandlerScript ShowEndScreen(float score = 85)
    {
        Player.Press("MainMenuScript", "onClickStyleDiary");
        GameDatas.instance.onlineContest = false;
        GameDatas.instance.contestId = 0;
        GameMethods.changeScene("Ingame", "InGameOfflineMenu");
        Player.Wait(0.5f);
        GameDatas.instance.myCurrentScore = score;
        GameMethods.changeScene("ScoreScene", "MaineMenu", "Async");
        SceneManager.LoadSceneAsync("ScoreScene");
        Player.Wait(0.5f);
        return ScoreHandlerScript.instance;
    }

    [Fact]
    public void OpenStorePlaysTheVideoAndAddsItsThousandCoins()
    {
        ToMainMenu();
        int coins = RALVENIXGameConstants.coinBalance, bought = RALVENIXGameConstants.BoughtCoin;
        Player.Press("MainMenuScript", "openStore");
        Assert.Equal(coins + 1000, RALVENIXGameConstants.coinBalance);
        Assert.Equal(bought + 1000, RALVENIXGameConstants.BoughtCoin);
        Assert.False(SceneManager.GetSceneByName("Store").isLoaded);
    }

    // Opens the buying screen of an offer as the game opens it and returns its buy button's tap.
    Action OpenOffer(string offer)
    {
        ToMainMenu();
        switch (offer)
        {
            case "coin pack":
                // A locked item the player cannot afford shows the coin packs under it.
                ShowEndScreen();
                Player.Press("ScoreHandlerScript", "buyOpponentAssets");
                Player.Press("AssetPurchase", "handleNotEnoughCoinText");
                return () => GameObject.Find("store_buyall").GetComponent<CoinPackHandler>().buyProduct();
            case "special offer":
                Player.Press("MainMenuScript", "openUpsellPopup");
                return () => PromotionsManager.instance.multipleOfferImage[0].GetComponent<Button>().onClick.Invoke();
            case "promotion":
                // PromoCaching.incrementPromoCounter opens it on the end screen once a creative is cached.
                ShowEndScreen();
                PromoCaching.promoLoaded = true;
                GameMethods.loadAdditive("PromotionPopUp");
                Player.Wait(0.1f);
                return () => Player.Press("PromotionsManager", "BuyPromotionOffer");
            default:
                // AlsoPlayManager selects it for an "iap" slot of its sequence.
                ShowEndScreen();
                Player.Press("EndScreenOffer", "SelectOfferSequence");
                return () => Player.Press("EndScreenOffer", "buyProduct");
        }
    }

    // The upsell offers sell "offers1", the product of offer 1 in Remote Config's upsell sequence (stand-in server's data).
    [Theory]
    [InlineData("coin pack", "com.ralnovan.fashiondiva.coinpack6")]
    [InlineData("special offer", "com.ralnovan.fashiondiva.offers1")]
    [InlineData("promotion", "com.ralnovan.fashiondiva.coinpack6")]
    [InlineData("end-screen offer", "com.ralnovan.fashiondiva.offers1")]
    public void UnpaidPurchasesChangeNothing(string offer, string product)
    {
        Action buy = OpenOffer(offer);
        int coins = RALVENIXGameConstants.coinBalance, bought = RALVENIXGameConstants.BoughtCoin;
        Assert.Contains("Product: '" + product + "', PurchaseFailureReason: PaymentDeclined", Logged(buy));
        Assert.Equal(coins, RALVENIXGameConstants.coinBalance);
        Assert.Equal(bought, RALVENIXGameConstants.BoughtCoin);
        Assert.False(RALVENIXGameConstants.removeAds);
        Assert.Equal(3, RALVENIXGameConstants.GracePlay);
    }

    [Theory]
    [InlineData("coin pack", 500000)]
    [InlineData("special offer", 35000)]
    [InlineData("promotion", 500000)]
    [InlineData("end-screen offer", 35000)]
    public void APaidPurchaseCreditsItsCoinsOnceAndRemovesAds(string offer, int packCoins)
    {
        Action buy = OpenOffer(offer);
        int coins = RALVENIXGameConstants.coinBalance, bought = RALVENIXGameConstants.BoughtCoin;
        StoreStandIn.ApproveNextPurchase();
        buy();
        Assert.Equal(coins + packCoins, RALVENIXGameConstants.coinBalance);
        Assert.Equal(bought + packCoins, RALVENIXGameConstants.BoughtCoin);
        Assert.True(RALVENIXGameConstants.removeAds);
        Assert.Equal(1000, RALVENIXGameConstants.GracePlay);
    }

    // The stand-in server's data runs two special offers: coin pack 2 (5,000 coins) x1.25 and coin pack 4 (35,000) x1.5.
    [Fact]
    public void RunningSpecialOffersShowOnTheMenuAndSellTheirPackTimesTheCountFactor()
    {
        ToMainMenu();
        MainMenuScript menu = MainMenuScript.instance;
        Assert.True(menu.IAPUpsellYOYO.activeSelf);
        Assert.True(menu.evretoSaleIndicator.activeSelf);
        Player.Press("Button@IAPUpsellYOYO", "onClick");
        Assert.Equal(new[] { true, true, false }, PromotionsManager.instance.multipleOffers.Select(slot => slot.activeSelf));
        int coins = RALVENIXGameConstants.coinBalance;
        Assert.Contains("Product: 'com.ralnovan.fashiondiva.coinpack2', PurchaseFailureReason: PaymentDeclined", Logged(() => Player.Press("Button@BuyOffer_1", "onClick")));
        Assert.Equal(coins, RALVENIXGameConstants.coinBalance);
        StoreStandIn.ApproveNextPurchase();
        Player.Press("Button@BuyOffer_2", "onClick");
        Assert.Equal(coins + 52500, RALVENIXGameConstants.coinBalance);
        // Offline, the menu hides both.
        Application.internetReachability = NetworkReachability.NotReachable;
        Player.Wait(1);
        Assert.False(menu.IAPUpsellYOYO.activeSelf);
        Assert.False(menu.evretoSaleIndicator.activeSelf);
    }

    // Remote Config's end-screen sequence (stand-in server's data) is "alsoplay,iap,...": the second end screen shows
    // upsell offer 1 instead of the also-play banner.
    [Fact]
    public void TheEndScreenAtAnIapPlaceOfItsSequenceShowsTheUpsellOffer()
    {
        ToMainMenu();
        ShowEndScreen();
        Assert.False(EndScreenOffer.instance.offerSinglePlayer.activeSelf);
        SceneManager.LoadScene("MainMenu");
        Player.Wait(0.2f);
        ShowEndScreen();
        Assert.True(EndScreenOffer.instance.offerSinglePlayer.activeSelf);
        Assert.False(AlsoPlayManager.instance.AlsoPlayRawImage_SinglePlayer.gameObject.activeSelf);
        Assert.Contains("Product: 'com.ralnovan.fashiondiva.offers1'", Logged(() => Player.Press("EndScreenOffer", "buyProduct")));
    }

    [Fact]
    public void TheDoubleCoinsVideoAddsTheLevelCoinsAgain()
    {
        ToMainMenu();
        ScoreHandlerScript end = ShowEndScreen(85);
        // 85 points score ceil(8.5) = 9, times the level's coin multiplier in effect (50 offline).
        int levelCoins = 9 * GameDatas.instance.coinMultiplier["1"]["coin_multiplier_per_level"].AsInt;
        Assert.Equal(levelCoins, end.coinsRewarded);
        int coins = RALVENIXGameConstants.coinBalance;
        Player.Press("ScoreHandlerScript", "doubleCoins");
        Assert.Equal(coins + levelCoins, RALVENIXGameConstants.coinBalance);
        Assert.Equal((2 * levelCoins).ToString(), end.coinsEarned.text);
        Assert.False(end.doubleCoin.activeSelf);
    }

    [Fact]
    public void TheGiftBoxGivesABoxPrizeDoublesItByVideoAndWaitsOutItsTimer()
    {
        // The menu's gift button, before any level is played.
        ToMainMenu();
        Player.Press("RewardButton", "OpenRewardScreen");
        RewardInterface gifts = RewardInterface.instance;
        RewardBox box = gifts.Rboxes[2];
        Assert.True(box.BoxButton.interactable);
        int coins = RALVENIXGameConstants.coinBalance;
        box.BoxButton.onClick.Invoke();
        Assert.Equal(coins + box.coins, RALVENIXGameConstants.coinBalance);
        Player.Press("RewardInterface", "WatchVideoToDoubleCoins");
        Assert.Equal(coins + 2 * box.coins, RALVENIXGameConstants.coinBalance);
        Assert.Equal((2 * box.coins).ToString(), gifts.CoinsWon.text);
        // Five seconds later the boxes are back, locked for the interval of 0.1167 h (7 min).
        Player.Wait(5.5f);
        Assert.True(gifts.TimeRemainingPanel.activeSelf);
        Assert.Matches("^00:0[67]:[0-5][0-9]$", gifts.TimerText.text);
        Assert.False(box.BoxButton.interactable);
        Player.Press("RewardInterface", "WatchVideoToResetRewardTimer");
        Assert.True(box.BoxButton.interactable);
        Assert.False(gifts.TimeRemainingPanel.activeSelf);
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(9, true)]
    public void AGiftOpensOnlyWhenTheIntervalHasPassedOnTheTimeFeed(int minutesAgo, bool open)
    {
        ToMainMenu();
        ShowEndScreen();
        PlayerPrefs.SetString("LastRewardTime", DateTime.Now.AddMinutes(-minutesAgo).ToString("O"));
        Player.Press("ScoreHandlerScript", "openBonus");
        Player.Wait(0.1f);
        Assert.Equal(open, RewardInterface.instance.Rboxes[0].BoxButton.interactable);
        Assert.Equal(!open, RewardInterface.instance.TimeRemainingPanel.activeSelf);
    }

    [Fact]
    public void OpeningTheDailyRewardStoresTheTimeFeedDate()
    {
        ToMainMenu();
        ShowEndScreen();
        Player.Press("ScoreHandlerScript", "openDailyRewards");
        Assert.True(SceneManager.GetSceneByName("DailyReward").isLoaded);
        Assert.InRange(RALVENIXGameConstants.RewardStoredDate, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
    }

    // Each end screen opens the window and taps its claim button: day 1 pays the remote config's first prize
    // and closes the window, the same day pays nothing, the next day of the server's clock pays day 2.
    [Fact]
    public void TheDailyRewardPaysEachDaysPrizeOnceADayOnTheWorldClock()
    {
        void ClaimPays(int prize)
        {
            SceneManager.LoadScene("MainMenu");
            Player.Wait(0.2f);
            ShowEndScreen();
            int coins = RALVENIXGameConstants.coinBalance;
            Player.Press("ScoreHandlerScript", "openDailyRewards");
            Player.Press("Button@btnClaim", "onClick");
            Assert.Equal(coins + prize, RALVENIXGameConstants.coinBalance);
            Assert.Equal(coins + prize, int.Parse(ScoreHandlerScript.instance.totalCoin.text));
        }
        ToMainMenu();
        ClaimPays(250);
        Assert.False(UnityEngine.Object.FindObjectOfType<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.activeSelf);
        ClaimPays(0);
        Environment.SetEnvironmentVariable("GAME_CLOCK_DAYS", "1");
        ClaimPays(300);
        Assert.Equal(2, PlayerPrefs.GetInt("currentDay"));
    }

    [Theory]
    [InlineData(2, 3, true)]
    [InlineData(0.5, 3, false)]
    [InlineData(2, 30, false)]
    public void TheDailyRewardBlipShowsADayAfterTheLastClaimForThirtyDays(double daysAgo, int currentDay, bool blip)
    {
        ToMainMenu();
        RALVENIXGameConstants.RewardStoredDate = DateTime.Now.AddDays(-daysAgo);
        PlayerPrefs.SetInt("currentDay", currentDay);
        ScoreHandlerScript end = ShowEndScreen();
        Assert.Equal(blip, end.dailyRewardBlip.activeSelf);
    }
}
