/*
 * Drives the end-of-level special offer panel, in one variant for online contests and one for
 * offline play. SelectOfferSequence chooses a slot in a rotating upsell sequence and stores it in
 * the static currentOffer. It then loads that slot's button image and prices and caches the coin
 * reward in Special_Pack. Update counts down the slot's timer each frame and hides the active
 * panel when it runs out. buyProduct reads the product id for the same slot and starts the store
 * purchase. UpdateInventory credits the cached reward, removes ads and refreshes whichever coin
 * label is on screen, so it relies on currentOfferId and Special_Pack set by the earlier calls.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndScreenOffer : MonoBehaviour
{
    //Timer Text
    public Text timerTextOffline;
    public Text timerTextOnline;

    //For IAP
    public string currentOfferId;
    public string promotedIAPName;

    //Current Offer
    public static int currentOffer = 1;

    //offerImage
    public RawImage offerButtonOffline;
    public RawImage offerButtonOnline;

    //FireBase Source
    public string FireBaseSource = "level_select";

    public static int offerSearchCount = 0;

    //instance
    public static EndScreenOffer instance;

    public GameObject offerSinglePlayer;
    public GameObject offerMultiplayer;
    /// <summary>
    /// Rotation position across calls. SelectOfferSequence keeps it in 1..3 before use and advances
    /// it only when promo data has loaded.
    /// </summary>
    public static int IAPCounter=0;

    public Text offline_offer_price;
    public Text offline_actual_price;

    public Text online_offer_price;
    public Text online_actual_price;


    private void Update()
    {
        //Update Timer
        if (DateMaster.specialOfferSeconds[currentOffer-1] > 0)
        {
            // Subtracting frame time from the shared array means the remaining time carries over
            // to any other reader of DateMaster for the same slot.
            DateMaster.specialOfferSeconds[currentOffer-1] -= Time.deltaTime;
            TimeSpan ts = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds[currentOffer-1]);

            string timerText = string.Empty;
            // Times of a day or more show whole days only: 90061 seconds gives ts.Days 1 and "1
            // Day", while 3725 seconds gives "01:02:05".
            if (ts.Days > 0)
            {
                if (ts.Days == 1)
                {
                    timerText = ts.Days + " Day";
                }
                else
                {
                    timerText = ts.Days + " Days";
                }
            }
            else
            {
                timerText = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }

            //Update Text
            if (GameDatas.instance.onlineContest)
            {

                timerTextOnline.text = timerText;
            }
            else
            {
                timerTextOffline.text = timerText;
            }

            // The label reads "00:00:00" once less than a second remains, because seconds are
            // truncated, so the panel is hidden about a second before the stored time reaches
            // zero.
            if (timerText == "00:00:00")
            {
                if (GameDatas.instance.onlineContest)
                {
                    offerMultiplayer.SetActive(false);
                }
                else
                {
                    offerSinglePlayer.SetActive(false);
                }
            }

        }
    }

    // Use this for initialization
    private void Start()
    {
        // Exposes the latest started component through the static instance field, and replaces it
        // on each scene load that starts a new one.
        instance = this;
    }

    /// <summary>
    /// Opens the offer panels for the next slot in the rotation and fills in their prices and
    /// image.
    /// </summary>
    public void SelectOfferSequence()
    {
        // The coroutine only starts here, so the steps that follow run before InitializeDate has
        // finished whatever it does after its first yield.
        StartCoroutine(DateMaster.instance.InitializeDate());
        // Keeps the counter in 1..3. From 0 the slots come out as 1, 2, 3, then 4 resets to 1, and
        // the cycle repeats while promo data stays loaded.
        if(IAPCounter>3 || IAPCounter==0){
            IAPCounter=1;
        }
        currentOffer=IAPCounter;
        // Caches the coin reward now, because UpdateInventory credits Special_Pack after the
        // purchase without looking it up again.
        RALVENIXGameConstants.Special_Pack = handleIAPPrize();
        if(PromoCaching.upsellLoaded){
            // Each slot has its own cached button image, for example upsellofferbuttonImg_2.upsell
            // for slot 2, in the persistent data folder.
            string url= Application.persistentDataPath+"/upsellofferbuttonImg_"+currentOffer+".upsell";
            if (File.Exists(url))
            {
                var bytes = File.ReadAllBytes(url);
                Texture2D texture = new Texture2D(1,1,TextureFormat.ARGB32,false);
                texture.LoadImage(bytes);
                // A failed LoadImage leaves Unity's small placeholder texture. Requiring a width
                // above 8 keeps the existing button image in that case.
                if(texture.width>8){
                    if (GameDatas.instance.onlineContest)
                    {
                        offerButtonOnline.texture= texture;
                    }
                    else
                    {
                        offerButtonOffline.texture=texture;
                    }
                }
            }
            // Advancing only inside the loaded branch means that without promo data every call
            // shows the same slot again.
            IAPCounter++;
        }
        // Both price labels come from the slot's UpsellSequence entry: the promoted_iap_id value
        // is formatted and struck through as the actual price, and the promoted_iap_cost value is
        // shown as the offer price.
        string origPrice = PromotionsManager.UpsellSequence[currentOffer+""]["promoted_iap_id"].Value;
        string offerPrice = PromotionsManager.UpsellSequence[currentOffer+""]["promoted_iap_cost"].Value;
        offline_offer_price.text=online_offer_price.text=GameDatas.instance.actualPrizeToDisplay(offerPrice);
        offline_actual_price.text=online_actual_price.text=GameDatas.instance.StrikeThrough(GameDatas.instance.actualPrizeToDisplay(origPrice));

        // Both panels are switched on here, and only the one for the current mode is hidden again
        // when its timer ends.
        offerSinglePlayer.SetActive(true);
        offerMultiplayer.SetActive(true);
    }

    public void SelectRandomOffer()
    {
        // Changes only the slot. Special_Pack and the prices keep the values from the last
        // SelectOfferSequence until it runs again.
        currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;
    }

    /// <summary>
    /// Maps the slot's promoted product id to a coin amount. Both id families for a pack number
    /// give the same CoinPack constant, from 1 to 7.
    /// </summary>
    public int handleIAPPrize()
    {
        // The fallback is the previously cached reward, so an unknown id keeps the last value
        // instead of returning zero.
        int tempCoins = RALVENIXGameConstants.Special_Pack;
        try
        {
            string promotedIAPId = PromotionsManager.UpsellSequence[currentOffer+""]["promoted_iap_id"].Value;
            if (promotedIAPId != null)
            {
                switch (promotedIAPId)
                {
                    case "com.ralnovan.fashiondiva.coinpack1":
                    case "com.ralnovan.fdus.coinpack1":
                        tempCoins = RALVENIXGameConstants.CoinPack_1;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack2":
                    case "com.ralnovan.fdus.coinpack2":
                        tempCoins = RALVENIXGameConstants.CoinPack_2;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack3":
                    case "com.ralnovan.fdus.coinpack3":
                        tempCoins = RALVENIXGameConstants.CoinPack_3;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack4":
                    case "com.ralnovan.fdus.coinpack4":
                        tempCoins = RALVENIXGameConstants.CoinPack_4;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack5":
                    case "com.ralnovan.fdus.coinpack5":
                        tempCoins = RALVENIXGameConstants.CoinPack_5;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack6":
                    case "com.ralnovan.fdus.coinpack6":
                        tempCoins = RALVENIXGameConstants.CoinPack_6;
                        break;
                    case "com.ralnovan.fashiondiva.coinpack7":
                    case "com.ralnovan.fdus.coinpack7":
                        tempCoins = RALVENIXGameConstants.CoinPack_7;
                        break;
                }
            }
        }
        catch
        {
            
        }
        return tempCoins;
    }

    /// <summary>
    /// Reads the slot's store id and display name, logs the tap for the two offer ids it
    /// recognises, and then requests the purchase.
    /// </summary>
    public void buyProduct()
    {
            // The product passed to the store comes from the promoted_iap_cost field, and
            // promoted_iap_name from promoted_iap_id. UpdateInventory later matches on the same
            // currentOfferId.
            currentOfferId = PromotionsManager.UpsellSequence[currentOffer+""]["promoted_iap_cost"].Value;
            promotedIAPName = PromotionsManager.UpsellSequence[currentOffer+""]["promoted_iap_id"].Value;
            // The helper is given the message and button text to show when the network is down. In
            // that case no analytics are logged and no purchase is started.
            if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
            {
                // Only these two ids get the tap analytics. Any other id skips the switch and goes
                // straight to BuyProductID below.
                switch (currentOfferId)
                {
                    case "com.ralnovan.fashiondiva.offers1":
                    case "com.ralnovan.fdus.offers":
                        GAHelper.LogRichEvent("Get Special Offer");
                        PlayerPrefs.SetInt("IAP_clicked", 1);
                        // The item-specific label is used only when an in-game screen exists and
                        // has a current item. Otherwise the events are logged with "NONE".
                        if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                        {
                            if (GameDatas.instance.onlineContest)
                            {
                                // EventCount is parsed with int.Parse, so a non-numeric value
                                // throws here. Levels are logged one-based: an EventCount of "4"
                                // is logged as SE:5.
                                GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1),
                                    InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin);
                            }
                            else
                            {
                                GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1),
                                    InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin);
                            }
                        }
                        else
                        {
                            if (GameDatas.instance.onlineContest)
                            {
                                GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE");
                            }
                            else
                            {
                                GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE");
                            }
                        }
                        GAHelper.LogFireBaseEvent("iap_get", "iap_name", promotedIAPName);
                        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                            GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1);
                        }
                        else
                        {
                            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                            GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1);
                        }
                        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogFireBaseEvent("iap_get", "source", "se_endscreen_sploffr");
                        }
                        else
                        {
                            GAHelper.LogFireBaseEvent("iap_get", "source", "sd_endscreen_sploffr");
                        }
                        // The extra true argument appears only on the last parameter of the event,
                        // both here and in the coin-earned event in UpdateInventory.
                        GAHelper.LogFireBaseEvent("iap_get", "position_no", 1, true);
                        break;
                }
                UnityIAPManager.instance.BuyProductID(currentOfferId); 
            }
    }

    /// <summary>
    /// Purchase callback. When currentOfferId is one of the twelve offer ids, it credits coins,
    /// logs the purchase and removes ads. For any other id it only refreshes the coin label.
    /// </summary>
    public void UpdateInventory(string purchasedItem,bool isValid)
    {
        GAHelper.LogEvent ("Buy In-App Purchase", "Tap");
        // Matches on the id stored by buyProduct, not on purchasedItem, so it depends on
        // buyProduct having run for this purchase.
        switch (currentOfferId)
        {
            case "com.ralnovan.fdus.offers":
            case "com.ralnovan.fashiondiva.offers1":
            case "com.ralnovan.fdus.offers2":
            case "com.ralnovan.fashiondiva.offers2":
            case "com.ralnovan.fdus.offers3":
            case "com.ralnovan.fashiondiva.offers3":
            case "com.ralnovan.fdus.offers4":
            case "com.ralnovan.fashiondiva.offers4":
            case "com.ralnovan.fdus.offers5":
            case "com.ralnovan.fashiondiva.offers5":
            case "com.ralnovan.fdus.offers6":
            case "com.ralnovan.fashiondiva.offers6":
                GAHelper.LogRichEvent("Buy IAP Value Pack");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin);
                    }
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE");
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE");
                    }
                }
                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount + "");
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString());
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed);
                // Adds the reward cached by SelectOfferSequence. If SelectRandomOffer changed the
                // slot afterwards, the amount still belongs to the earlier slot.
                RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.Special_Pack;
                RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.Special_Pack;
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", promotedIAPName);
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                // isValid only chooses the logged verified flag of 1 or 0. The coins above are
                // credited in both cases.
                if (isValid)
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                else
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "source", "se_endscreen_sploffr");
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "source", "sd_endscreen_sploffr");
                }
                // The purchase count goes up by one before it is logged and set as a user
                // property, so the first purchase is logged as 1.
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                MangeRemoveAds();
                break;
        }

        // Only the first screen found is refreshed, in this order: in-game, score, then profile.
        // The main menu and event list labels are updated only when none of those three exist.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance + "";
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance + "";
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance + "";
        }
        else
        {
            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance + "";
            }
            if (OnlineEventsListsManager.instance != null)
            {
                OnlineEventsListsManager.instance.totalCoinsEvents.text = OnlineEventsListsManager.instance.totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance + "";
            }
        }


    }

    /// <summary>
    /// Turns ads off through the shared flag, sets GracePlay to 1000, and destroys the banner and
    /// exit-ad views. The phone or tablet id is chosen for each one.
    /// </summary>
    public void MangeRemoveAds()
    {
        RALVENIXGameConstants.removeAds = true;
        RALVENIXGameConstants.GracePlay = 1000;
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
    }
    public void updateDatabase()
    {
    }
}
