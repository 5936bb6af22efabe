/*
 * Runs one coin-pack buy button in the store. It shows the pack's coin count and price, and shows
 * a boosted EvreTo offer panel when EvreToWrapper has an offer for the pack's product id. It
 * starts the purchase through UnityIAPManager, then logs analytics and refreshes the coin labels
 * of whichever screens exist. initCoinPack must run before buyProduct, because buyProduct picks
 * the product id through productid. handleFirebaseEvent writes a popup-source string to
 * IngameCoinStore.FireBaseSource, and each later iap_get and iap_buy event reads it back. The
 * static currentOffer picks the PromotionsManager.UpsellSequence step used for special offers,
 * which have productid 10.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;

// TAGS: Store, popup
// Gets called when: Buy button is clicked in main menu store or popup
public class CoinPackHandler : MonoBehaviour
{
    //Required references
    public Text coinPack;
    /// <summary>
    /// Shows the pack price taken from RALVENIXGameConstants.DynamicPrices. Its text is read back
    /// as the iap_price analytics value for every productid other than 10, so whatever initCoinPack
    /// writes here is also what gets reported.
    /// </summary>
    public Text LocalizedCoinPackPrize;
    public Text offer_price;
    public Text actual_price;
    public RawImage ingameOfferRawImage;

    /// <summary>
    /// Index into RALVENIXGameConstants.purchaseIDs. initCoinPack sets it to 1 to 5, 8 or 9 from
    /// the GameObject name. The value 10 marks a special-offer button whose product comes from the
    /// upsell sequence, and buyProduct and the logging branches test for it. If the name matches no
    /// case, it keeps whatever value it already had.
    /// </summary>
    public int productid;
    public int instanceID;
    /// <summary>
    /// Price string of the current upsell offer, filled by GetPurchaseCost inside buyProduct when
    /// productid is 10. The productid == 10 logging branches read it, so those branches depend on
    /// buyProduct having run first.
    /// </summary>
    public string currentOfferCost;
    /// <summary>
    /// Product id that buyProduct passes to UnityIAPManager.BuyProductID. Its value is also the key
    /// for the analytics switch in buyProduct.
    /// </summary>
    public string currentOfferId;

    /// <summary>
    /// Product id of the EvreTo offer the player tapped. OnEvreToOfferClicked sets it before
    /// calling SpecialOfferCoinAmount, and that method and OnEvreToOfferClickedFirebaseEvent both
    /// read it as implicit input.
    /// </summary>
    public string promotedIAPID;
    /// <summary>
    /// Step of PromotionsManager.UpsellSequence used for special offers. Its ToString() is the
    /// dictionary key, so a value of 2 reads entry "2". Start overwrites it from
    /// RALVENIXGameConstants.PromoteUpsellCoinpack.
    /// </summary>
    public static int currentOffer = 1;
    public static int offerSearchCount = 0;

    //Object references
    public GameObject coinImage;
    /// <summary>
    /// Panel shown in place of the normal pack when an EvreTo offer exists. HandleEvreToOffers
    /// finds its children by name: "coinPack", "coinPack (1)" and "LocalizedCoinPackPrize". It also
    /// rewires the Button on this object.
    /// </summary>
    public GameObject evreToOfferGos;
    /// <summary>
    /// Hidden by initCoinPack whenever HandleEvreToOffers reports that an offer panel was shown.
    /// </summary>
    public GameObject offerpatch;

    /// <summary>
    /// Static handle to a handler. Each Start overwrites it, so when several buy buttons exist it
    /// points at the one whose Start ran last.
    /// </summary>
    public static CoinPackHandler instance;

    //firebase event sent flag
    public static bool EventTriggered = false;
    void Start()
    {
        // Registers this component as the shared instance. With several buttons in a scene, later
        // Starts replace earlier ones.
        instance = this;
        // Resets the upsell step each time a handler starts, so handleIAPPrize, GetPurchaseCost
        // and buyProduct read the sequence from this constant's step until something else changes
        // currentOffer.
        currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;

    }
    /// <summary>
    /// Logs the ooc_ingame_popup_shown event and records where the popup was opened from. It tests
    /// screen singletons in a fixed priority: ProfilePage, then CompareScreen, then
    /// ScoreHandlerScript, and otherwise the asset tray. The first non-null one decides the source.
    /// The chosen string is stored in IngameCoinStore.FireBaseSource, and later iap_get and iap_buy
    /// events reuse it as their source parameter.
    /// </summary>
    public void handleFirebaseEvent()
    {
        // Profile screen has the highest priority. If it exists, the other screens are not
        // checked, even if they also exist.
        if (ProfilePage.instance != null)
        {
            // An online contest reports the event chapter and its count, and otherwise the diary
            // chapter and contest id. The same split recurs in every event in this class.
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events");
                // Level is 1-based: an EventCount of "4" logs level 5. EventCount must parse as an
                // integer, or int.Parse throws a FormatException and the rest of the event is
                // never logged.
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount) + 1);
            }
            else
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId + 1);
            }
            // The source parameter is passed with a trailing true, and it comes after chapter_name
            // and level in every group of this method. New parameters for this event belong before
            // it.
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "profile_screen", true);
           
            // Stored for the later purchase events. The value differs from the source parameter
            // just logged by its "ooc_" prefix.
            IngameCoinStore.FireBaseSource = "ooc_profile_screen";
        }
        else if (CompareScreen.instance != null)
        {
            // Same contest split as for the profile screen, applied when the compare screen is the
            // one open.
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events");
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount) + 1);
            }
            else
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId + 1);
            }
            // Compare screen is reported as "comp_screen", with the trailing true as in the other
            // branches.
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "comp_screen", true);
          
            // Later iap_get and iap_buy events will carry this compare-screen source.
            IngameCoinStore.FireBaseSource = "ooc_comp_screen";
        }
        else if (ScoreHandlerScript.instance != null)
        {
            // The score screen branch always logs the diary chapter and contestId, even during an
            // online contest.
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId + 1);
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "design_by_other", true);
           
            // Source for purchases started from another player's design on the score screen.
            IngameCoinStore.FireBaseSource = "ooc_design_by_other";

        }
        else
        {
            // Fallback when none of the three screens exists. The source then depends only on the
            // contest type: "asset_tray_se" for online events and "asset_tray_sd" for the diary.
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events");
              
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount) + 1);
                // The asset-tray source is logged without an "ooc_" prefix. Here the same string
                // is also stored in FireBaseSource.
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "asset_tray_se", true);
               
                // Online-event asset tray source, stored for later purchase events.
                IngameCoinStore.FireBaseSource = "asset_tray_se";
            }
            else
            {
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
              
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId + 1);
                // Diary asset tray source, logged with the trailing true as the last parameter.
                GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "asset_tray_sd", true);
               
                // Diary asset tray source, stored for later purchase events.
                IngameCoinStore.FireBaseSource = "asset_tray_sd";
            }
        }
    }
    // Use this for initialization
    public void initCoinPack()
    {
        // Sets up this button from its GameObject name: coin count, price, productid and the
        // optional EvreTo offer panel. It has to run before buyProduct, because buyProduct derives
        // the product id from productid.
        SYXGameJUCall.GetInstance().logi("CoinPackHandler initCoinPack");

        // EventTriggered is static, so the popup-shown event is logged once for all handlers
        // together, not once per button. Nothing in this class resets it to false.
        if (!EventTriggered)
        {
            handleFirebaseEvent();
            EventTriggered = true;
        }

        // this.name is the GameObject's name, so renaming a button in the scene silently breaks
        // the mapping, and productid keeps its earlier value.
        switch (this.name)
        {
            // Name-to-product mapping: productid 8 reads CoinPack_6 and DynamicPrices[7]. The same
            // pairing appears in get_iap_pack_price for coinpack6.
            case "store_buyall":
                productid = 8;
                coinPack.text = RALVENIXGameConstants.CoinPack_6.ToString();
                // Adds a thousands separator by position. A coin value of 150000 becomes
                // "150,000". The value needs at least three digits, or string.Insert throws
                // ArgumentOutOfRangeException.
                coinPack.text = coinPack.text.Insert(3, ",");
                // Price index 7 pairs with productid 8. Prices and product ids use different
                // indexes for the two largest packs.
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[7].ToString();
                break;

            // productid 9 reads CoinPack_7 and DynamicPrices[8], matching the coinpack7 branch of
            // get_iap_pack_price.
            case "store_valuepack":
                productid = 9;
                coinPack.text = RALVENIXGameConstants.CoinPack_7.ToString();
                // Comma after three digits, so this pack's value is expected to have six digits,
                // for example 250000 becoming "250,000".
                coinPack.text = coinPack.text.Insert(3, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[8].ToString();
                break;

            // productid 5 reads CoinPack_5. Here the price index equals the product id, as it does
            // for the packs below it.
            case "store_supersale":
                productid = 5;
                coinPack.text = RALVENIXGameConstants.CoinPack_5.ToString();
                // Comma after two digits suits a five-digit value: 40000 becomes "40,000".
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[5].ToString();
                break;

            // productid 4 reads CoinPack_4 and DynamicPrices[4].
            case "store_hotdeal":
                productid = 4;
                coinPack.text = RALVENIXGameConstants.CoinPack_4.ToString();
                // Five-digit formatting as for the super sale pack. A four-digit value would put
                // the comma in the wrong place.
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[4].ToString();
                break;

            // productid 3 reads CoinPack_3 and DynamicPrices[3].
            case "store_steal":
                productid = 3;
                coinPack.text = RALVENIXGameConstants.CoinPack_3.ToString();
                // Comma after two digits: 12000 becomes "12,000".
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[3].ToString();
                break;

            // productid 2 reads CoinPack_2 and DynamicPrices[2].
            case "store_bargain":
                productid = 2;
                coinPack.text = RALVENIXGameConstants.CoinPack_2.ToString();
                // Comma after one digit suits a four-digit value: 5000 becomes "5,000".
                coinPack.text = coinPack.text.Insert(1, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[2].ToString();
                break;

            // productid 1 reads CoinPack_1 and DynamicPrices[1]. Index 0 is not read by any button
            // here.
            case "store_budget":
                productid = 1;
                coinPack.text = RALVENIXGameConstants.CoinPack_1.ToString();
                // Four-digit formatting, as for the bargain pack: 2000 becomes "2,000".
                coinPack.text = coinPack.text.Insert(1, ",");
                LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[1].ToString();
                break;
        }

        // Uses productid even when the switch matched nothing, so the id comes from the Inspector
        // value or a previous call.
        string purchaseId = RALVENIXGameConstants.purchaseIDs[productid];
        // The regular pack layer is hidden only when an offer panel was filled in. Without an
        // offer, offerpatch keeps its current active state.
        if(HandleEvreToOffers(purchaseId)) offerpatch.SetActive(false);


    }


    /// <summary>
    /// Fills evreToOfferGos when EvreToWrapper has a special offer for mSku, and reports whether it
    /// did. The boosted coin count is the base coin value times the offer's countFactor, rounded.
    /// For example, a base of 1000 with countFactor 1.25 shows 1000 struck through and 1,250 beside
    /// it. When there is no offer, the method returns false and touches no UI.
    /// </summary>
    private bool HandleEvreToOffers(string mSku)
    {
        SYXGameJUCall.GetInstance().logi("CoinPackHandler HandleEvreToOffers mSku:" + mSku);

        // The lookup repeats in OnEvreToOfferClicked, buyProduct and UpdateInventory. Each of them
        // treats a missing offer as a factor of 1.
        var offer = EvreToWrapper.instance.GetSpecialOfferForProduct(mSku);

        if (offer == null)
        {
            return false;
        }

        RALVENIXGameConstants.ShowLog("offer " + offer);

        // The click handler and the coin values use the offer's own product id, not the mSku
        // argument.
        var sku = offer.product;
        var factor = offer.countFactor;

        var offersGo = evreToOfferGos;
        // The panel is activated before it is filled, so it is visible even if one of the later
        // Find calls fails.
        offersGo.SetActive(true);
        var bb = offersGo.transform.GetComponent<Button>();
        // Clearing listeners first keeps repeated initCoinPack calls from stacking several
        // purchase handlers on the one button, which would buy once per stacked listener.
        bb.onClick.RemoveAllListeners();
        // The lambda captures the local sku, so each click buys the product the offer named when
        // this method ran.
        bb.onClick.AddListener(()
            =>
        { OnEvreToOfferClicked(sku); });

        // Base coins for the product from GameDatas. Both numbers shown on the panel are derived
        // from this value.
        var originalCoins = GameDatas.instance.GetBasicCoinValue(sku);
        // Rounds to whole coins: 1500 × 1.1 gives 1650. This is the same formula that
        // OnEvreToOfferClicked uses for the amount to grant.
        var upgradedCoins = Mathf.RoundToInt(originalCoins * factor);

        // The price shown is the product's regular display price from GameDatas. The offer boosts
        // coins, not the price.
        var prevPrice = GameDatas.instance.actualPrizeToDisplay(sku);

        // "N0" formats with group separators and no decimals in the current culture, so 1000
        // becomes "1,000" under an English culture. The child must be named exactly "coinPack", or
        // Find returns null and this line throws.
        offersGo.transform.Find("coinPack").GetComponent<Text>().text =
            GameDatas.instance.StrikeThrough(originalCoins.ToString("N0"));
        // Boosted count goes into the sibling named "coinPack (1)", formatted the same way as the
        // struck-through original.
        offersGo.transform.Find("coinPack (1)").GetComponent<Text>().text = upgradedCoins.ToString("N0");

        // Price text for the offer panel, taken as-is from actualPrizeToDisplay.
        offersGo.transform.Find("LocalizedCoinPackPrize").GetComponent<Text>().text =
            prevPrice;
        // true tells initCoinPack to hide offerpatch.
        return true;
    }


    /// <summary>
    /// Click handler for the EvreTo offer panel. It records the product, computes the boosted coin
    /// amount into IAP_COIN_TO_BE_ADDED, and starts the purchase when the network is available. The
    /// coin labels on the main menu and store are refreshed in both cases.
    /// </summary>
    public void OnEvreToOfferClicked(string sku)
    {
        SYXGameJUCall.GetInstance().logi("CoinPackHandler OnEvreToOfferClicked sku:" + sku);

        // Static flag on PromotionsManager, set before the network check, so it is true even when
        // no purchase starts.
        PromotionsManager.EvreToOfferClicked = true;

        RALVENIXGameConstants.ShowLog("INSIDE OnEvreToOfferClicked");
        // Must be assigned before SpecialOfferCoinAmount, which reads promotedIAPID instead of
        // taking an argument.
        promotedIAPID = sku;

        // Looked up again here, so an offer that expired after the panel was built yields a factor
        // of 1.
        var specialOffer = EvreToWrapper.instance.GetSpecialOfferForProduct(sku);

        // factor is 1 when there is no offer, so the grant falls back to the base pack size.
        var factor = specialOffer == null ? 1 : specialOffer.countFactor;
        // Base coins for promotedIAPID. Ids outside coinpack1 to 7 return
        // RALVENIXGameConstants.Special_Pack.
        var coinAmount = SpecialOfferCoinAmount();
        // Written before the network check, so the pending amount is set even if the purchase
        // never starts. For example, 4000 base coins with factor 1.2 store 4800.
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(coinAmount * factor);
       
        RALVENIXGameConstants.ShowLog("COIN_TO_BE_ADDED***********"+ RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);
        // On failure, EventButtonUtility.NetworkAvailable is passed the message and button text,
        // and neither the iap_get event nor the purchase happens.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            // Logged before BuyProductID. It reads IAP_COIN_TO_BE_ADDED, which was set just above,
            // for evreto_coins.
            OnEvreToOfferClickedFirebaseEvent(factor, specialOffer, coinAmount);
            // Starts the store purchase for the offer's product id.
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }
        // Shows the balance as it is when the click is handled. The purchase has only been started
        // here, so the label shows the current coin balance.
        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        // Same refresh for the store's coin label when the store screen exists.
        if (Store.instance != null)
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();


    }
   /// <summary>
   /// Logs the iap_get event for an EvreTo offer click. multiplier decides the evreto branch: any
   /// value other than 1 logs evreto_offers "yes", plus evreto_coins from IAP_COIN_TO_BE_ADDED and
   /// evreto_discount from the offer. The source parameter reuses IngameCoinStore.FireBaseSource,
   /// and the pack coins are the base amount before the boost.
   /// </summary>
   private void OnEvreToOfferClickedFirebaseEvent(float multiplier = 0, SpecialOffer offer = null, int coinAmount = 0)
    {
        // Human-readable pack name from get_iap_pack_name. An unmatched id is logged as "hotdeal".
        GAHelper.LogFireBaseEvent("iap_get", "iap_name", get_iap_pack_name(promotedIAPID), false);

        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);

        // Days since install is logged as a string, not a number.
        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        // Same online-event versus diary split as in handleFirebaseEvent.
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
            // Level is the EventCount string plus 1. A non-numeric EventCount throws before the
            // rest of the event is logged.
            GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1);
        }

        // Source saved when the popup opened, for example "ooc_profile_screen".
        GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);

        // Display price of the promoted product.
        GAHelper.LogFireBaseEvent("iap_get", "iap_price", GameDatas.instance.actualPrizeToDisplay(promotedIAPID));


        // Total gameplay count from RALVENIXGameConstants.
        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);


        // A factor other than 1 means a boost was applied. For example, a factor of 1.2 is logged
        // as a evreto_discount of 20.
        if (multiplier != 1)
        {
            // Only reached when multiplier differs from 1, so offer is expected to be non-null
            // here. Its countFactor is read two lines down.
            GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
            // Boosted total already stored by OnEvreToOfferClicked. Calling this method before
            // that assignment would log a stale amount.
            GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);

            GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (offer.countFactor - 1) * 100);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
        }
        // productid 10 marks a special-offer button, whose price comes from currentOfferCost set
        // in buyProduct. Other buttons report their price label.
        if (productid == 10)
        {
            GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
        }
        // Base coin amount passed by the caller, sent with the trailing true as the last parameter
        // of this event.
        GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", coinAmount, true);
    }
    /// <summary>
    /// Maps a product id to its localized price string. Both id prefixes of a pack share one price,
    /// and any other id returns an empty string. Packs 6 and 7 read DynamicPrices[7] and [8], the
    /// same indexes initCoinPack uses for the buyall and valuepack buttons.
    /// </summary>
    public string get_iap_pack_price(string iapname)
    {
        SYXGameJUCall.GetInstance().logi("CoinPackHandler get_iap_pack_price iapname:" + iapname);

        // Empty default, so unknown ids, including the offers ids, log an empty iap_price.
        string iap_price = string.Empty;
        switch (iapname)
        {
            // Two spellings of the pack 1 id, one per prefix, fall through to one branch.
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                iap_price = RALVENIXGameConstants.DynamicPrices[1].ToString();
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                iap_price = RALVENIXGameConstants.DynamicPrices[2].ToString();
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                iap_price = RALVENIXGameConstants.DynamicPrices[3].ToString();
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                iap_price = RALVENIXGameConstants.DynamicPrices[4].ToString();
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                iap_price = RALVENIXGameConstants.DynamicPrices[5].ToString();
                break;
            // Pack 6 skips index 6 and uses index 7, in line with initCoinPack's store_buyall
            // case.
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                iap_price = RALVENIXGameConstants.DynamicPrices[7].ToString();
                break;
            // Pack 7 uses index 8, in line with the store_valuepack case.
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                iap_price = RALVENIXGameConstants.DynamicPrices[8].ToString();
                break;
        }

        // A price string, or empty for an unmatched id.
        return iap_price;
    }
    /// <summary>
    /// Maps a product id to the pack name used in analytics. The names match the iap_name values
    /// logged in buyProduct and UpdateInventory.
    /// </summary>
    public string get_iap_pack_name(string iapname)
    {
        // Default for unmatched ids, spelled without an underscore, unlike the coinpack4 case's
        // "hot_deal".
        string iap_name = "hotdeal";
        switch (iapname)
        {
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                iap_name = "budget";
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                iap_name = "bargain";
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                iap_name = "steal";
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                // Pack 4 maps to "hot_deal", which is what buyProduct logs for the same pack.
                iap_name = "hot_deal";
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                iap_name = "super_sale";
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                iap_name = "buys_everything";
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                iap_name = "value_pack";
                break;
        }

        
        // Always non-null, since the variable starts with a default.
        return iap_name;
    }
    /// <summary>
    /// Returns the base coin count of the pack named by promotedIAPID, for either id prefix. Any
    /// other id, including the offers ids, returns RALVENIXGameConstants.Special_Pack. The EvreTo
    /// factor is not applied here; callers multiply.
    /// </summary>
    public int SpecialOfferCoinAmount()
    {
        // Fallback for ids not listed below.
        int _tempSpecialPackPrize = RALVENIXGameConstants.Special_Pack;
        
            RALVENIXGameConstants.ShowLog("promotedIAPID:::::::::::" + promotedIAPID);
        // The input is the promotedIAPID field, so callers must assign it before calling.
        switch (promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_7;
                break;
          
        }
        // Unboosted coin count.
        return _tempSpecialPackPrize;
    }
    /// <summary>
    /// Coin count of the current upsell step. It reads the "promoted_iap_id" entry of
    /// UpsellSequence at key currentOffer.ToString() and maps it to a pack size. Only the first id
    /// prefix is recognised, and any other id returns Special_Pack.
    /// </summary>
    public int handleIAPPrize()
    {
        // Fallback for offers ids and the second prefix.
        int _tempSpecialPackPrize = RALVENIXGameConstants.Special_Pack;
        // With currentOffer 3 this reads UpsellSequence["3"]["promoted_iap_id"]. The step must
        // exist in the sequence, since the value is used with no presence check.
        string _promotedIAPID = PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"].ToString();
        RALVENIXGameConstants.ShowLog("promotedIAPID::::::::::::::::::::::::" + _promotedIAPID+"currentOffer:::::::::"+currentOffer);
        // Case labels cover the first prefix only, so a promoted id using the other prefix ends up
        // with Special_Pack.
        switch (_promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.coinpack1":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
                _tempSpecialPackPrize = RALVENIXGameConstants.CoinPack_7;
                break;
        }
        // Coin count. buyProduct stores it in IAP_COIN_TO_BE_ADDED.
        return _tempSpecialPackPrize;
    }
    /// <summary>
    /// Price string of the current upsell step. offers1 to offers6 map to DynamicPrices[9] to [14]
    /// in order, so offers3 reads index 11. Any other id gives DynamicPrices[9].
    /// </summary>
    public string GetPurchaseCost()
    {
        // Default price, the same as the offers1 case.
        string _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[9].ToString();
        // Same upsell lookup as handleIAPPrize, keyed by currentOffer.
        string _promotedIAPID = PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"].ToString();
        // ToString() has already run on the value, so this test only guards the switch below.
        if (_promotedIAPID != null)
        {
            switch (_promotedIAPID)
            {
                // Offers ids and price indexes go up together: offersN reads DynamicPrices[8 + N].
                case "com.ralnovan.fashiondiva.offers1":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[9].ToString();
                    break;
                case "com.ralnovan.fashiondiva.offers2":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[10].ToString();
                    break;
                case "com.ralnovan.fashiondiva.offers3":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[11].ToString();
                    break;
                case "com.ralnovan.fashiondiva.offers4":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[12].ToString();
                    break;
                // offers5 reads index 13.
                case "com.ralnovan.fashiondiva.offers5":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[13].ToString();
                    break;
                case "com.ralnovan.fashiondiva.offers6":
                    _tempSpecialPackPrize = RALVENIXGameConstants.DynamicPrices[14].ToString();
                    break;
            }
        }
        // The price string that buyProduct stores in currentOfferCost.
        return _tempSpecialPackPrize;

    }

    /// <summary>
    /// Buy-button handler. It resolves the product id, for productid 10 from the current upsell
    /// step and otherwise from purchaseIDs. It applies any EvreTo factor to the pending coin amount
    /// and logs analytics for the chosen product. If the network is up, it calls BuyProductID after
    /// the switch for every id, including ids that no case lists; those keep whatever
    /// IAP_COIN_TO_BE_ADDED already held.
    /// </summary>
    public void buyProduct()
    {
        SYXGameJUCall.GetInstance().logi("CoinPackHandler buyProduct ");
        RALVENIXGameConstants.ShowLog("productid::::::::::::::::::"+productid);
        // Special-offer path: cost, id and coin amount all come from the upsell sequence step
        // currentOffer.
        if (productid == 10)
        {
            // Reads the step's "promoted_iap_cost" entry into currentOfferId. This value is what
            // the purchase and the switch below are keyed on.
            currentOfferId = PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"].ToString();
            // Stored so the productid == 10 logging branches can report it as iap_price.
            currentOfferCost = GetPurchaseCost();
            // Set here and again in the offers case of the switch below. Both take the value from
            // handleIAPPrize.
            RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = handleIAPPrize();
        }
        else
        {
            // Regular pack: the id comes straight from the array slot set up by initCoinPack.
            currentOfferId = RALVENIXGameConstants.purchaseIDs[productid];
        }

        // Offer lookup for the id about to be bought. The coinpack cases multiply their pack size
        // by the result's factor.
        var specialOffer = EvreToWrapper.instance.GetSpecialOfferForProduct(currentOfferId);

        // factor is 1 when there is no offer, so a coinpack case stores exactly its base pack
        // size.
        var factor = specialOffer == null ? 1 : specialOffer.countFactor;
        // Log only. It indexes purchaseIDs[productid] even for productid 10, so the array needs a
        // slot at index 10 or this line throws.
        RALVENIXGameConstants.ShowLog("BUY ITEM::::" + currentOfferId + "    " + RALVENIXGameConstants.purchaseIDs[productid] + "    " + currentOffer);
        // When the network check fails, nothing below runs: no analytics and no purchase.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            // Each case logs analytics for its product. Coin-pack and offers cases also set
            // IAP_COIN_TO_BE_ADDED before the purchase call that follows the switch.
            switch (currentOfferId)
            {
                // The unlock-all product only logs events. It sets neither IAP_coin amount nor the
                // IAP_clicked pref.
                case "com.ralnovan.fashiondiva.unlockall":

                    GAHelper.LogEvent("Get IAP Unlock All Outfits", "Tap");
                    GAHelper.LogRichEvent("Get IAP Unlock All Outfits");
                    // Inside a level with a selected item, the label is the item plus its unlock
                    // cost, for example "dress_200". Otherwise it is "NONE".
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }
                    break;
                // Both remove-ads ids share this case. Their in-game check below only tests that
                // InGameScript exists, not that an item is selected.
                case "com.ralnovan.fduds.removeads":
                case "com.ralnovan.fd.removeads":
                    GAHelper.LogRichEvent("Get IAP Ad-Free Game Play");
                    // Persists a flag in PlayerPrefs. Every case here except unlock-all sets it.
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }
                    break;

                // Only the first id prefix has cases for the coin packs, so the other prefix's
                // packs reach the purchase with no logging and no coin amount set here.
                case "com.ralnovan.fashiondiva.coinpack1":
                    // Pending coins for the grant. CoinPack_1 = 2000 with factor 1.25 stores 2500.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_1 * factor);
                    GAHelper.LogRichEvent("Get IAP Budget");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                   
                    // Same item-or-"NONE" labelling as in the unlock-all case.
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    // The iap_get event is built one parameter per call and is finished by the
                    // position_no call that passes true.
                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "budget");

                    // Session count from RALVENIXGameConstants.
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);

                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    // Online contest versus diary. This event spells its key "Level", with a
                    // capital L.
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    // Inside the coinpack1 case productid is never 10, because such ids come from
                    // purchaseIDs, so the price label branch is the one that runs.
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }

                    // Gameplay count, then the popup source saved by handleFirebaseEvent.
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    // An EvreTo offer is present whenever factor differs from 1, so specialOffer
                    // is non-null inside this branch.
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");

                        // Recomputes the same boosted total that was stored in
                        // IAP_COIN_TO_BE_ADDED above.
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_1 * factor));

                        // For example, a countFactor of 1.5 logs 50.
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }

                    // iap_pack_coins logs the base pack, while evreto_coins above logs the boosted
                    // amount.
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_1);
                    // Store slot of the budget pack. The trailing true marks it as the last
                    // parameter of this iap_get event.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_budgetPosition, true);
                    break;
                // Bargain pack. It follows the same sequence as the budget case, with CoinPack_2
                // and its own store position.
                case "com.ralnovan.fashiondiva.coinpack2":
                    // Pending coins are CoinPack_2 times the offer factor, rounded to an integer.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_2 * factor);
                    GAHelper.LogRichEvent("Get IAP Bargain");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                  
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "bargain");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_2 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_2);
                    // Reports the bargain pack's store position as the final parameter.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_bargainPosition, true);
                    break;

                // Steal pack: CoinPack_3 and store_stealPosition, with the budget case's logging
                // sequence.
                case "com.ralnovan.fashiondiva.coinpack3":
                    // Pending coins for pack 3, for example 6000 × 1.1 = 6600.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_3 * factor);
                    GAHelper.LogRichEvent("Get IAP Steal");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                   
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "steal");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_3 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_3);
                    // Final parameter, the steal pack's store position.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_stealPosition, true);
                    break;
                // Hot deal pack: CoinPack_4, logged with the iap_name "hot_deal".
                case "com.ralnovan.fashiondiva.coinpack4":
                    // Pending coins for pack 4 with any EvreTo boost applied.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_4 * factor);
                    GAHelper.LogRichEvent("Get IAP Hot Deal");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                 
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "hot_deal");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_4 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_4);
                    // Final parameter, the hot deal store position.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_hotdealPosition, true);
                    break;

                // Super sale pack: CoinPack_5 and store_supersalePosition.
                case "com.ralnovan.fashiondiva.coinpack5":
                    // Pending coins for pack 5. With factor 1 this is exactly CoinPack_5.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_5 * factor);
                    GAHelper.LogRichEvent("Get IAP Super Sale");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                   
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "super_sale");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_5 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_5);
                    // Final parameter, the super sale store position.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_supersalePosition, true);
                    break;

                // Pack 6 is logged as "buys_everything". On the store screen it is the
                // store_buyall button, productid 8.
                case "com.ralnovan.fashiondiva.coinpack6":
                    // Pending coins for pack 6, boosted when an offer exists.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_6 * factor);
                    GAHelper.LogRichEvent("Get IAP Buys Everything!");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                  
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "buys_everything");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_6 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_6);
                    // Final parameter, the buyall button's store position.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_buyallPosition, true);
                    break;

                // Pack 7 is logged as "value_pack" and matches the store_valuepack button,
                // productid 9.
                case "com.ralnovan.fashiondiva.coinpack7":
                    // Pending coins for pack 7, boosted when an offer exists.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_7 * factor);
                    GAHelper.LogRichEvent("Get IAP Value Pack");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                   
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "value_pack");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    if (factor != 1)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes");
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_coins",
                            Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_7 * factor));
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no");
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", RALVENIXGameConstants.CoinPack_7);
                    // Final parameter, the value pack's store position.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_valuepackPosition, true);
                    break;

                // The six offers ids share one case, reached when productid 10 read an offers id
                // from the upsell step.
                case "com.ralnovan.fashiondiva.offers1":
                case "com.ralnovan.fashiondiva.offers2":
                case "com.ralnovan.fashiondiva.offers3":
                case "com.ralnovan.fashiondiva.offers4":
                case "com.ralnovan.fashiondiva.offers5":
                case "com.ralnovan.fashiondiva.offers6":
                    // Offers grant the coin count of the current upsell step, not a boosted
                    // amount. This case logs no evreto parameters.
                    RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = handleIAPPrize();
                    // Rich event for the special offer, followed by the same IAP_clicked pref as
                    // the packs.
                    GAHelper.LogRichEvent("Get Special Offer");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                   
                    // Item-or-"NONE" labelling, logged under the value-pack event name.
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                    }

                    // All six offers are logged under the single name "special_offer".
                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "special_offer");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    // On the special-offer path productid is 10, so iap_price comes from
                    // currentOfferCost.
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text.ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", IngameCoinStore.FireBaseSource);
                    // Offers always report position 1 and finish the event with the trailing true.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", 1, true);
                    break;


            }
            // Runs for any currentOfferId once the network check passes, whether or not a case
            // above matched.
            UnityIAPManager.instance.BuyProductID(currentOfferId);
        }
    }

    /// <summary>
    /// Called with a purchased product id and whether the purchase was verified. For each coin pack
    /// or offer it logs the purchase events and user properties and counts the buy in BUYCOUNTER.
    /// It removes ads: unconditionally for packs 1 and 2, and only when isValid for packs 3 to 7
    /// and offers. Afterwards it copies RALVENIXGameConstants.coinBalance into the coin labels of
    /// the screens that exist. This method reads the balance but never changes it.
    /// </summary>
    public void UpdateInventory(string purchasedItem,bool isValid)
    {
        // Same offer lookup as at purchase time. If the offer has ended since then, the factor
        // here is 1 and evreto_offers logs "no".
        var specialOffer = EvreToWrapper.instance.GetSpecialOfferForProduct(purchasedItem);
        // factor is 1 without an offer. It only affects the evreto parameters logged below.
        var factor = specialOffer == null ? 1 : specialOffer.countFactor;
        // Logged for every purchased id, before the switch, including ids that match no case.
        GAHelper.LogEvent("Buy In-App Purchase", "Tap");
        // Only first-prefix ids have cases. Any other id gets just the tap event above and the
        // label refresh after the switch.
        switch (purchasedItem)
        {
            // Budget pack: logs, counts the purchase, and removes ads regardless of isValid.
            case "com.ralnovan.fashiondiva.coinpack1":
                GAHelper.LogRichEvent("Get IAP Budget");

                // Item-or-"NONE" labelling as in buyProduct, here under the "Buy IAP" event names.
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                // Gameplay count and install day are sent as strings with a value of 1.
                GAHelper.LogEvent("Buy IAP Budget", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Budget", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                // storeAccessed from RALVENIXGameConstants, which is separate from the
                // FireBaseSource used in the Firebase events.
                GAHelper.LogEvent("Buy IAP Budget", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Logs the base pack size with no boost. A boosted purchase still reports
                // CoinPack_1 here.
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_1, true);
                // Sets the user property to this pack's size only, not a running sum.
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_1);

                // Balance as it stands when this method runs.
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "budget");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                // Verification result is logged as 1 or 0.
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                // Price from get_iap_pack_price, which returns an empty string for an unknown id.
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                // Incremented before logging, so the iap_count below includes this purchase: a
                // counter of 2 logs 3.
                RALVENIXGameConstants.BUYCOUNTER++;
                // Boost parameters appear only when an offer still exists for this product.
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    // For example, 2000 coins × 1.5 logs 3000.
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_1 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                // Base pack size, the same value as total_coins_earned.
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_1);
                // Finishes the iap_buy event with the trailing true, after every other parameter.
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                // Packs 1 and 2 set removeAds directly and do not check isValid or set GracePlay
                // as MangeRemoveAds does.
                RALVENIXGameConstants.removeAds = true;
                // Phone and tablet use separate banner and exit-ad ids. Both ids of the current
                // device class are destroyed.
                if (DeviceSize.isPhone())
                {
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerPhoneID);
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdPhoneID);
                }
                else
                {
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerTabID);
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdTabID);
                }
                break;
            // Bargain pack, handled like the budget pack, including removing ads whatever isValid
            // says.
            case "com.ralnovan.fashiondiva.coinpack2":
                GAHelper.LogRichEvent("Buy IAP Bargain");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Bargain", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Bargain", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Bargain", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Base size of pack 2 for the total_coins_earned event and property.
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_2, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_2);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "bargain");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_2 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_2);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
                // addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                // Ads removed unconditionally, as for pack 1.
                RALVENIXGameConstants.removeAds = true;
                if (DeviceSize.isPhone())
                {
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerPhoneID);
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdPhoneID);
                }
                else
                {
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerTabID);
                    MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdTabID);
                }
                break;
            // Steal pack. From here on, ad removal goes through MangeRemoveAds and happens only
            // for verified purchases.
            case "com.ralnovan.fashiondiva.coinpack3":
                GAHelper.LogRichEvent("Buy IAP Steal");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Steal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Steal", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Steal", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // An unverified purchase still logs every event below, but ads stay on.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_3, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_3);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "steal");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_3 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_3);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Hot deal pack. Same sequence as the steal pack, with CoinPack_4.
            case "com.ralnovan.fashiondiva.coinpack4":
                GAHelper.LogRichEvent("Buy IAP Hot Deal");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("BuyIAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Hot Deal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Hot Deal", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Hot Deal", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Ads removed only for a verified purchase.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_4, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_4);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "hot_deal");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_4 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_4);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Super sale pack, with CoinPack_5 and the "super_sale" name.
            case "com.ralnovan.fashiondiva.coinpack5":
                GAHelper.LogRichEvent("Buy IAP Super Sale");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Super Sale", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Super Sale", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Super Sale", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Verified purchases also set GracePlay through MangeRemoveAds.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_5, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_5);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "super_sale");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_5 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_5);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Pack 6, logged as "buys_everything".
            case "com.ralnovan.fashiondiva.coinpack6":
                GAHelper.LogRichEvent("Buy IAP Buys Everything");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Buys Everything", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Buys Everything", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Buys Everything", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Verification gate for removing ads, as for the other larger packs.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_6, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_6);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "buys_everything");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_6 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_6);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Pack 7, logged as "value_pack".
            case "com.ralnovan.fashiondiva.coinpack7":
                GAHelper.LogRichEvent("Buy IAP Value Pack");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Verified purchases remove ads.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_7, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_7);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "value_pack");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                if (factor != 1)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes");
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins",
                        Mathf.RoundToInt(RALVENIXGameConstants.CoinPack_7 * factor));
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (specialOffer.countFactor - 1) * 100);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no");
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", RALVENIXGameConstants.CoinPack_7);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;

            // Offers ids share one case. It logs Special_Pack as the coins earned and skips the
            // evreto parameters.
            case "com.ralnovan.fashiondiva.offers1":
            case "com.ralnovan.fashiondiva.offers2":
            case "com.ralnovan.fashiondiva.offers3":
            case "com.ralnovan.fashiondiva.offers4":
            case "com.ralnovan.fashiondiva.offers5":
            case "com.ralnovan.fashiondiva.offers6":

                GAHelper.LogRichEvent("Buy IAP Value Pack");

                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", (DateMaster.instance.returnDays()).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Verified special offers remove ads, as the larger packs do.
                if (isValid)
                {
                    MangeRemoveAds();
                }
                // Reports Special_Pack, not the upsell step's own coin count that handleIAPPrize
                // returned at purchase time.
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack, true);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);

                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "special_offer");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                // Inside this offers case, productid 10 (the special-offer button) reports
                // currentOfferCost. get_iap_pack_price would return an empty string for an offers
                // id.
                if (productid == 10)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "iap_price", currentOfferCost.ToString());
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "iap_price", get_iap_pack_price(purchasedItem));
                }
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", IngameCoinStore.FireBaseSource);
                // Counted after iap_price and before the final iap_count parameter, so the count
                // includes this purchase.
                RALVENIXGameConstants.BUYCOUNTER++;

                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);

                //addded for reporting dev about how many iap were bought
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;

        }

        // Only the first of InGameScript, ScoreHandlerScript and ProfilePage that exists is
        // refreshed. The blocks after this chain run independently of it.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            // After the label update, the in-game lock panel is refreshed with
            // InGameScript.handleLockPanel.
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            // Score screen coin label, used only when no InGameScript exists.
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            // Profile coin label, used only when neither of the two screens above exists.
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        // Chained assignment: totalCoinsEvents gets the balance string first, and
        // totalCoinMainMenu is then set to the same value.
        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text =
                MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();

        // Both event-list labels receive the same balance string through one chained assignment.
        if (OnlineEventsListsManager.instance != null)
            OnlineEventsListsManager.instance.totalCoinsEvents.text =
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text =
                    RALVENIXGameConstants.coinBalance.ToString();
        // The asset purchase popup is updated whenever it exists, whichever screen branch ran
        // above.
        if (AssetPurchase.instance != null)
        {
            AssetPurchase.instance.coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString();
            // Shows the enough-coins popup and buy-now button after updating the balance, without
            // comparing the balance to any price here.
            AssetPurchase.instance.enoughCoinPopup.SetActive(true);
            AssetPurchase.instance.handleEnoughCoinText();
            AssetPurchase.instance.buyNowButton.SetActive(true);
        }
    }
    /// <summary>
    /// Turns ads off for a verified larger purchase. It sets removeAds and GracePlay, then destroys
    /// the banner and exit-ad views for the current device class. Calling it again sets the same
    /// values and destroys the same ids again.
    /// </summary>
    public void MangeRemoveAds()
    {
        // The same flag that packs 1 and 2 set directly in UpdateInventory.
        RALVENIXGameConstants.removeAds = true;
        // GracePlay is set to a fixed 1000 on every call.
        RALVENIXGameConstants.GracePlay = 1000;
        // Phone ids on phones, tablet ids otherwise, as decided by DeviceSize.isPhone.
        if (DeviceSize.isPhone())
        {
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerPhoneID);
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdPhoneID);
        }
        else
        {
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubBannerTabID);
            MoPubAndroid.DestroyBanner(RALVENIXGameConstants.mopubExitAdTabID);
        }

    }
}
