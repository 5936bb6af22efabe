/*
 * Runs the promotion popup scene. On start it parses a built-in promotion sequence and an upsell
 * list from JSON text, then either lays out up to three EvreTo special offers or shows the next
 * entry of a rotation whose position is saved between launches. Popup buttons call the Buy, Later
 * and openPromotedApp methods, which set promotedIAPID, log analytics events and start a store
 * purchase through UnityIAPManager. The matching Update*Inventory method is then called with the
 * purchased product to log the purchase and refresh coin labels on whichever screens exist.
 * promotedIAPID, coinAmount and imageURL are shared instance state, so each handler relies on an
 * earlier method having set them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System.IO;
using Prime31;

/// <summary>
/// Scene component reached by other scripts through the static instance. Several fields are static
/// so other code can set them before this scene loads, such as isUpsellPopup, which picks the
/// branch Start takes.
/// </summary>
public class PromotionsManager : MonoBehaviour
{

    #region FIREBASE VARIABLES AND THEIR DEFAULT VALUES
    /// <summary>
    /// Cap on rotation passes, checked in showPromotion against the persisted PromotionLoopCounter.
    /// A value of 0 turns the cap off, so with the default the rotation entry is shown on every
    /// load.
    /// </summary>
    public static int FirebasePromotionLoopCounter = 0;
    public static int FirebaseImpressionCounter = 10;
    public static int FirebaseShowPromotion = 1;
    /// <summary>
    /// Default promotion sequence: a JSON object keyed "1", "2" and so on. IAP entries carry
    /// creative_url, promoted_iap and promoted_iap_id; the AlsoPlay entry carries creative_url and
    /// promotion_url instead. showPromotion looks entries up by the persisted counter plus one, so
    /// the keys must stay consecutive from "1".
    /// </summary>
    public static string PromotionSequenceData = "{\n\t\"1\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack6.png\",\n\t\t\"promoted_iap\": \"store_buyall\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack6\"\n\t},\n\t\"2\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack5.png\",\n\t\t\"promoted_iap\": \"store_superSale\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack5\"\n\t},\n\t\"3\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack4.png\",\n\t\t\"promoted_iap\": \"store_hotDeal\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack4\"\n\t},\n\n\t\"4\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack3.png\",\n\t\t\"promoted_iap\": \"store_steal\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack3\"\n\t},\n\t\"5\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack2.png\",\n\t\t\"promoted_iap\": \"store_bargain\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack2\"\n\t},\n\t\"6\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack1.png\",\n\t\t\"promoted_iap\": \"store_budget\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack1\"\n\t},\n\t\"7\": {\n\t\t\"promotion_type\": \"AlsoPlay\",\n\t\t\"creative_url\": \"http://cdn.promo.example/international_fashion_stylist/promotions/alsoplay_popup.png\",\n\t\t\"promotion_url\": \"https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dalso%26utm_campaign%3Dfd_android_also\"\n\t}\n}";
    public static int FirebaseShowUpsellYOYO = 1;
    public static int FirebaseShowUpsellInStore = 1;
    /// <summary>
    /// Upsell offer list, parsed into UpsellSequence in Start. BuySpecialOffer reads the entry
    /// keyed by the clicked offer's number (promoted_iap_id, promoted_iap, promoted_iap_cost), and
    /// BuyUpsellOffer always reads entry "1", so it must be filled before this scene's Start runs.
    /// </summary>
    public static string UpsellIAPData = string.Empty;
    #endregion

    #region - GENERAL PURPOSE VARIABLES -
    public Image OfferBG;
    /// <summary>
    /// Parsed form of PromotionSequenceData. It is rebuilt on every Start, so changes to the string
    /// take effect the next time the scene loads.
    /// </summary>
    public static SimpleJSON.JSONNode PromotionSequence;
    public static SimpleJSON.JSONNode UpsellSequence;
    public static PromotionsManager instance;
    /// <summary>
    /// Popup panels; showPromotion activates one of iap_panel or also_play_panel, and
    /// showUpsellPopup activates multipleUpsellOffers_panel and hides iapText.
    /// </summary>
    public GameObject iap_panel, also_play_panel, upsell_panel, multipleUpsellOffers_panel, iapText;
    public Text UpsellTimeText, IAPTimeText, IAPCOIN, IAPPRIZE;
    public RawImage IAPRawImage, AlsoPlayRawImage, UpsellRawImage;
    public RawImage[] multipleOfferImage;
    /// <summary>
    /// Offer slot objects for the upsell popup. BuySpecialOffer takes the number after the first
    /// underscore in a slot's name as the UpsellSequence key, so a slot named "Offer_2" buys entry
    /// "2"; a name without an underscore or without a number there makes that parse throw.
    /// </summary>
    public GameObject[] multipleOffers;
    public Text[] multipleOfferTimeText;
    public Text[] actual_price, offer_price;
    /// <summary>
    /// 1-based UpsellSequence key of the last clicked upsell slot. UpdateSpecialOfferInventory
    /// reads it again after the purchase returns.
    /// </summary>
    public int OfferClicked = 1;
    [HideInInspector] public const string IAP_PROMOTION = "IAP";
    [HideInInspector] public const string ALSOPLAY_PROMOTION = "AlsoPlay";
    [HideInInspector] public const string UPSELL_PROMOTION = "UpSell";
    /// <summary>
    /// isUpsellPopup is a one-shot switch that Start clears after using it. TimerUpdated is reset
    /// whenever the popup closes. EvreToOfferClicked is true after an EvreTo buy tap and false
    /// after an upsell slot tap or a new upsell popup.
    /// </summary>
    public static bool isEndScreen, isUpsellPopup, TimerUpdated, EvreToOfferClicked;
    /// <summary>
    /// Only promotedIAPID gets the string.Empty initializer; currentIAPName and imageURL start null
    /// until showPromotion or a buy handler assigns them. handleIAPPromotion,
    /// SpecialOfferCoinAmount, FetchTargetCoinPackAmount and MangeRemoveAds all branch on
    /// promotedIAPID, so it must hold the product in question before they are called.
    /// </summary>
    public string currentIAPName, imageURL, promotedIAPID = string.Empty;
    /// <summary>
    /// Written only by handleIAPPromotion, and only for coin pack ids, so for other products it
    /// keeps its earlier value. Several methods declare a local coinAmount that hides this field.
    /// </summary>
    public int coinAmount;
    public static DateTime[] offerEndTime = new DateTime[6];
    public static int runningOffer = 3;
    public int expireCount = 0;

    [Header("EvreTo Related")]
    public List<GameObject> evreToOfferGos;
    public Text[] timerRemaining;
    [SerializeField] private List<GameObject> expiredOverlays;

    /// <summary>
    /// Snapshot of the EvreTo offers taken once in Start. DisplayOfferAvalable keeps using this
    /// list, while HandleEvreToOffers fetches the list again each time it runs.
    /// </summary>
    private List<SpecialOffer> allOffer;

    /// <summary>
    /// RectTransform of OfferBG, cached in Start; showUpsellPopup resizes it to fit the number of
    /// offers shown.
    /// </summary>
    RectTransform bgRef;
    public GameObject offerEVRETOHolder;

    public bool startTimeUpdate = false;
    private const int maxOfferCount = 3;
    /// <summary>
    /// Unscaled pack coin count stored by OnEvreToOfferClicked just before it starts a purchase;
    /// both purchase-result methods log it as iap_pack_coins.
    /// </summary>
    private int evretoOfferValueInFirebase = 0;
    #endregion

    /// <summary>
    /// Setting instance in Awake makes it available to other scripts before any Start runs.
    /// startTimeUpdate stays false until Start has finished setting up.
    /// </summary>
    void Awake() { instance = this; startTimeUpdate = false;  }

    /// <summary>
    /// Order matters here: bgRef and both parsed sequences must exist before showUpsellPopup or
    /// showPromotion use them, and allOffer must be set before the repeating timer call starts.
    /// </summary>
    void Start()
    {
        bgRef = OfferBG.transform.GetComponent<RectTransform>();
        expireCount = 0;
        UpsellTimeText.text = string.Empty;
        IAPTimeText.text = string.Empty;

        PromotionSequence = JSON.Parse(PromotionSequenceData);
        UpsellSequence = JSON.Parse(UpsellIAPData);

        // Get all EvreTo offers
        allOffer = EvreToWrapper.instance.GetAllAvailableOffers();
        // A delay of 0 and a period of 1 second run DisplayOfferAvalable at once and then every
        // second while the component is active, so timers tick without waiting a second first.
        InvokeRepeating(nameof(DisplayOfferAvalable), 0, 1);

        // Clearing the flag before showing means the next load of this scene falls back to the
        // promotion rotation unless some other code sets it again.
        if (isUpsellPopup)
        {
            StartCoroutine(DateMaster.instance.InitializeDate());
            isUpsellPopup = false;
            // Button listeners are wired before the popup is filled, so the slot buttons already
            // buy the right upsell entry when they appear.
            AddListenerInTheOfferButton();
            showUpsellPopup();
        }
        else
        {
            // Activate auto showing promotions
            showPromotion();
        }

        startTimeUpdate = true;
    }

    /// <summary>
    /// Each slot button is tied to its matching entry in multipleOffers, so multipleOfferImage
    /// needs at least as many entries as multipleOffers. RemoveAllListeners keeps repeated calls
    /// from stacking several purchase handlers on one button.
    /// </summary>
    public void AddListenerInTheOfferButton()
    {
        for (int i = 0; i < multipleOffers.Length; i++)
        {
            // The lambda captures this per-iteration copy. Capturing i directly would leave every
            // button seeing the loop's final value, multipleOffers.Length, which is out of range.
            int index = i;
            Button btn = multipleOfferImage[index].GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => BuySpecialOffer(multipleOffers[index]));
        }
    }

    void Update()
    {
        // Check if list of EvreTo offers is not empty
        if (startTimeUpdate && EvreToWrapper.instance.GetAllAvailableOffers().Count > 0)
        {
            return;
        }
    }

    public void checkForAvailableOffer()
    {

    }

    /// <summary>
    /// Fills up to three EvreTo slots in order and resizes the background for each filled slot, so
    /// the layout of the last filled slot is the one that stays. For example, with two offers the
    /// loop ends on case 1, leaving the background at 1011 by 1110 and the holder at y -107. The
    /// analytics calls sit inside the loop, so AppearanceCounter grows by one for each slot
    /// iterated, three when three offers exist.
    /// </summary>
    public void showUpsellPopup()
    {
        EvreToOfferClicked = false;
        multipleUpsellOffers_panel.SetActive(true);
        iapText.SetActive(false);
        // Offers are capped at maxOfferCount, so the slot arrays (evreToOfferGos, multipleOffers,
        // expiredOverlays, timerRemaining) need at least three entries.
        for (int i = 0; i < Mathf.Min(EvreToWrapper.instance.GetAllAvailableOffers().Count, maxOfferCount); i++)
        {
            // Check if Offer can be handled
            if (HandleEvreToOffers(i))
            {
                // Each case places the background and offer holder for i + 1 visible offers. Since
                // the background grows downward as offers are added, the holder moves up to stay
                // inside it.
                switch (i)
                {
                    case 0:
                        bgRef.localPosition = new Vector2(0, 277);
                        bgRef.localScale = new Vector2(0.8f, 0.8f);
                        bgRef.sizeDelta = new Vector2(1011, 655.1f);
                        offerEVRETOHolder.transform.localPosition = new Vector2(0, -244);
                        break;
                    case 1:
                        bgRef.localPosition = new Vector2(0, 95);
                        bgRef.localScale = new Vector2(0.8f, 0.8f);
                        bgRef.sizeDelta = new Vector2(1011, 1110f);
                        offerEVRETOHolder.transform.localPosition = new Vector2(0, -107f);
                        break;
                    case 2:
                        bgRef.localPosition = new Vector2(0,-80);
                        bgRef.localScale = new Vector2(0.8f, 0.8f);
                        bgRef.sizeDelta = new Vector2(1011, 1550f);
                        offerEVRETOHolder.transform.localPosition = new Vector2(0, 61f);
                        break;
                }
            }

            GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, "shown", false);
            AppearanceCounter = AppearanceCounter + 1;
            GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter, false);
            // Passing true on the last parameter closes the event. Parameters of the same event
            // are sent in the order they are logged.
            GAHelper.LogFireBaseEvent("upsell_popup_shown", "discounted", 1, true);
        }
    }

    /// <summary>
    /// Fills slot index from the offer at the same position in a freshly fetched list and wires its
    /// buy button. Returns false without touching any object when the list has no offer at that
    /// index. Example: a base of 1000 coins with countFactor 1.5 shows 1,000 struck through, 1,500
    /// as the offer and "50%" as the bonus.
    /// </summary>
    private bool HandleEvreToOffers(int index)
    {
        List<SpecialOffer> allOffer = EvreToWrapper.instance.GetAllAvailableOffers();

        Debug.Log("index "+index);
        Debug.Log("allOffers.Count "+allOffer.Count);

        // Guards the list index; showUpsellPopup only moves the layout for slots that return true.
        if (allOffer.Count <= index)
        {
            return false;
        }

        SpecialOffer availableOffer = allOffer[index];

        string sku = availableOffer.product;
        float multiplier = availableOffer.countFactor;

        GameObject offerGO = evreToOfferGos[index];

        // Hide Coin size buttons for coinpack 1 and 2
        if (availableOffer.product.Contains("coinpack1") || availableOffer.product.Contains("coinpack2"))
        {
            offerGO.transform.Find("Offline").gameObject.SetActive(false);
        }

        offerGO.SetActive(true);
        multipleOffers[index].SetActive(true);
        Debug.Log("EvreTo Offer Name " + offerGO.transform.GetChild(0).name);
        // The buy button must be the first child of the slot object.
        Button buy_btn = offerGO.transform.GetChild(0).GetComponent<Button>();
        buy_btn.onClick.RemoveAllListeners();
        // sku is a local, so each slot's listener buys its own product even after the loop moves
        // on.
        buy_btn.onClick.AddListener(() => OnEvreToOfferClicked(sku));

        int coinValue = GameDatas.instance.GetBasicCoinValue(sku);
        // Rounds to the nearest int, for example 333 coins at 1.5 gives 499.5, which
        // Mathf.RoundToInt makes 500.
        int coinValueWithExtra = Mathf.RoundToInt(coinValue * multiplier);
        string actualPrize = GameDatas.instance.actualPrizeToDisplay(sku);
        float percentageCounter = (availableOffer.countFactor - 1) * 100;

        // Transform.Find needs children named exactly BaseCoins, OfferCoins, offer_price and
        // PercentageTxt; a missing one returns null and the GetComponent call then throws.
        offerGO.transform.Find("BaseCoins").GetComponent<Text>().text = GameDatas.instance.StrikeThrough(coinValue.ToString("N0"));
        offerGO.transform.Find("OfferCoins").GetComponent<Text>().text = coinValueWithExtra.ToString("N0");
        offerGO.transform.Find("offer_price").GetComponent<Text>().text = actualPrize;
        offerGO.transform.Find("PercentageTxt").GetComponent<Text>().text = percentageCounter.ToString() + "%";

        Debug.Log("PERCENT AGE COUNTER IN PROMOTION ::: " + percentageCounter);
        return true;
    }

    /// <summary>
    /// Runs every second from InvokeRepeating and updates each slot's expired overlay and countdown
    /// from the allOffer snapshot. Expired slots only get the overlay; their timer text keeps
    /// whatever it last showed.
    /// </summary>
    public void DisplayOfferAvalable()
    {
        for (int i = 0; i < Mathf.Min(allOffer.Count, maxOfferCount); i++)
        {
            // Null entries are skipped, leaving that slot's overlay and timer unchanged.
            if (allOffer[i] != null)
            {
                SpecialOffer offer = allOffer[i];
                bool isExpired = offer.IsExpired();
                expiredOverlays[i].SetActive(isExpired);
                if (!isExpired)
                {
                    string timerText = string.Empty;
                    TimeSpan remainingTime = offer.TimeRemaining;
                    // Whole days take precedence. Inside this branch Days is at least 1, so the
                    // singular form covers exactly one day: 1 gives "1 Day" and 3 gives "3 Days".
                    // Below one day the text is two-digit time, for example 3 h 5 min 9 s becomes
                    // "03:05:09".
                    if (remainingTime.Days > 0)
                    {
                        timerText = remainingTime.Days + (remainingTime.Days <= 1 ? " Day" : " Days");
                    }
                    else
                    {
                        timerText = $"{remainingTime.Hours:00}:{remainingTime.Minutes:00}:{remainingTime.Seconds:00}";
                    }

                    timerRemaining[i].text = timerText;
                    timerRemaining[i].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Starts a purchase for an EvreTo slot. It records sku in promotedIAPID and takes the base
    /// pack coins from SpecialOfferCoinAmount, which falls back to Special_Pack for ids that are
    /// not coin packs. It then stores the coins scaled by the offer's countFactor in
    /// IAP_COIN_TO_BE_ADDED, for example a 500 coin base at 1.5 stores 750. That value is set even
    /// when the network check fails and no purchase starts.
    /// </summary>
    public void OnEvreToOfferClicked(string sku)
    {
        PRISATORGameJUCall.GetInstance().logi("PromotionsManager OnEvreToOfferClicked sku:" + sku);
        EvreToOfferClicked = true;
        Debug.Log("INSIDE OnEvreToOfferClicked");
        promotedIAPID = sku;

        SpecialOffer offer = EvreToWrapper.instance.GetSpecialOfferForProduct(sku);
        // A product with no current special offer counts as a plain purchase with a multiplier of
        // 1.
        float multiplier = (offer == null) ? 1 : offer.countFactor;

        int coinAmount = SpecialOfferCoinAmount();
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = Mathf.RoundToInt(coinAmount * multiplier);
        Debug.Log("COIN_TO_BE_ADDED***********" + RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);

        // NetworkAvailable is passed a message and button label; when it returns false no
        // analytics event is logged and no purchase starts.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            iap_Get_iap_buyEventOfEVRETO(multiplier, offer, coinAmount);
            evretoOfferValueInFirebase = coinAmount;
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }

        // These labels show the balance as it is now; they do not wait for the purchase to finish.
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (Store.instance != null)
        {
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }

    /// <summary>
    /// Logs the "iap_get" event. The last call passes true, and the flag is true only on each
    /// event's final parameter. evreto_discount uses offer.countFactor, so that branch expects offer
    /// to be non-null whenever multiplier differs from 1.
    /// </summary>
    public void iap_Get_iap_buyEventOfEVRETO(float multiplier, SpecialOffer offer, int coinAmount = 0)
    {
        GAHelper.LogFireBaseEvent("iap_get", "iap_name", get_iap_pack_name(promotedIAPID), false);
        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_get", "iap_price", GameDatas.instance.actualPrizeToDisplay(promotedIAPID), false);
        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("iap_get", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "source", "store", false);
        }
        // The exact float comparison treats an offer whose countFactor is exactly 1 as a plain
        // purchase and logs "no".
        if (multiplier != 1)
        {
            GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "yes", false);
            GAHelper.LogFireBaseEvent("iap_get", "evreto_coins", RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED, false);
            GAHelper.LogFireBaseEvent("iap_get", "evreto_discount", (offer.countFactor - 1) * 100, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "evreto_offers", "no", false);
        }
        GAHelper.LogFireBaseEvent("iap_get", "iap_pack_coins", coinAmount, true);
    }

    /// <summary>
    /// Maps both product id families to the pack label used in analytics. Ids that match no case
    /// return "hotdeal", written without the underscore that coinpack4's "hot_deal" has, so the two
    /// show up as separate values in reports.
    /// </summary>
    public string get_iap_pack_name(string iapname) {
            string iap_pack_number = "hotdeal";
            switch (iapname) {
                case "com.ralnovan.fashiondiva.coinpack1":
                case "com.ralnovan.fdus.coinpack1":
                    iap_pack_number = "budget";
                break;
                case "com.ralnovan.fashiondiva.coinpack2":
                case "com.ralnovan.fdus.coinpack2":
                    iap_pack_number = "bargain";
                break;
                case "com.ralnovan.fashiondiva.coinpack3":
                case "com.ralnovan.fdus.coinpack3":
                    iap_pack_number = "steal";
                break;
                case "com.ralnovan.fashiondiva.coinpack4":
                case "com.ralnovan.fdus.coinpack4":
                    iap_pack_number = "hot_deal";
                break;
                case "com.ralnovan.fashiondiva.coinpack5":
                case "com.ralnovan.fdus.coinpack5":
                    iap_pack_number = "super_sale";
                break;
                case "com.ralnovan.fashiondiva.coinpack6":
                case "com.ralnovan.fdus.coinpack6":
                    iap_pack_number = "buys_everything";
                break;
                case "com.ralnovan.fashiondiva.coinpack7":
                case "com.ralnovan.fdus.coinpack7":
                    iap_pack_number = "value_pack";
                break;
            }
            return iap_pack_number;
        }
    /// <summary>
    /// Returns the display price for promotedIAPID from RALVENIXGameConstants.DynamicPrices,
    /// indexed per product. For coin packs it also writes the pack size into the coinAmount field,
    /// which showPromotion then shows. Unknown ids return an empty string and leave coinAmount as
    /// it was.
    /// </summary>
    public string handleIAPPromotion()
    {
        string prizeText = string.Empty;
        switch (promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.unlockall":
            case "com.ralnovan.fdus.unlockall":
                prizeText = RALVENIXGameConstants.DynamicPrices[0];
                break;
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                prizeText = RALVENIXGameConstants.DynamicPrices[1];
                coinAmount = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                prizeText = RALVENIXGameConstants.DynamicPrices[2];
                coinAmount = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                prizeText = RALVENIXGameConstants.DynamicPrices[3];
                coinAmount = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                prizeText = RALVENIXGameConstants.DynamicPrices[4];
                coinAmount = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                prizeText = RALVENIXGameConstants.DynamicPrices[5];
                coinAmount = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.removeads":
            case "com.ralnovan.fduds.removeads":
                prizeText = RALVENIXGameConstants.DynamicPrices[6];
                break;
            case "com.ralnovan.fashiondiva.unlockmode":
            case "com.ralnovan.fdus.unlockmode":
                prizeText = RALVENIXGameConstants.DynamicPrices[7];
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                prizeText = RALVENIXGameConstants.DynamicPrices[7];
                coinAmount = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                prizeText = RALVENIXGameConstants.DynamicPrices[8];
                coinAmount = RALVENIXGameConstants.CoinPack_7;
                break;
            case "com.ralnovan.fashiondiva.offers1":
            case "com.ralnovan.fdus.offers":
                prizeText = RALVENIXGameConstants.DynamicPrices[9];
                break;
            case "com.ralnovan.fashiondiva.offers2":
            case "com.ralnovan.fdus.offers2":
                prizeText = RALVENIXGameConstants.DynamicPrices[10];
                break;
            case "com.ralnovan.fashiondiva.offers3":
            case "com.ralnovan.fdus.offers3":
                prizeText = RALVENIXGameConstants.DynamicPrices[11];
                break;
            case "com.ralnovan.fashiondiva.offers4":
            case "com.ralnovan.fdus.offers4":
                prizeText = RALVENIXGameConstants.DynamicPrices[12];
                break;
            case "com.ralnovan.fashiondiva.offers5":
            case "com.ralnovan.fdus.offers5":
                prizeText = RALVENIXGameConstants.DynamicPrices[13];
                break;
            case "com.ralnovan.fashiondiva.offers6":
            case "com.ralnovan.fdus.offers6":
                prizeText = RALVENIXGameConstants.DynamicPrices[14];
                break;
            default:
                break;
        }
        return prizeText;
    }

    /// <summary>
    /// Same coin pack lookup as FetchTargetCoinPackAmount, except that ids that are not coin packs
    /// return Special_Pack instead of 0. It reads promotedIAPID and writes no fields.
    /// </summary>
    public int SpecialOfferCoinAmount()
    {
        int promotedIAPCoin = RALVENIXGameConstants.Special_Pack;
        Debug.Log("promotedIAPID:::::::::::" + promotedIAPID);
        switch (promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_7;
                break;
            default:
                break;
        }
        return promotedIAPCoin;
    }

    /// <summary>
    /// Shows entry PromotionCounter + 1 of the sequence and then advances the saved counter.
    /// BuyPromotionOffer, UpdatePromotionInventory and openPromotedApp later read entry
    /// PromotionCounter, which is the entry just shown. Example: with the counter at 0, entry "1"
    /// is shown and the counter becomes 1. When the loop cap is reached, the popup scene is
    /// unloaded instead.
    /// </summary>
    public void showPromotion()
    {
        // The type is read before the loop cap is checked, so the entry key is looked up even when
        // nothing will be shown.
        string Promotion_Type = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promotion_type"];
        if (FirebasePromotionLoopCounter == 0 || PromotionLoopCounter < FirebasePromotionLoopCounter)
        {
            AppearanceCounter = AppearanceCounter + 1;
            GAHelper.LogFireBaseEvent("upsell_popup_shown", "action", "shown", false);
            GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "auto", false);
            switch (Promotion_Type)
            {
                case IAP_PROMOTION:
                    iap_panel.SetActive(true);

                    // The panel is activated even when promoLoaded is false. In that case no
                    // labels, image or per-type events are set, yet the counter still advances
                    // below.
                    if (PromoCaching.promoLoaded)
                    {
                        currentIAPName = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap"];
                        promotedIAPID = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap_id"];

                        // Called for its side effect too: handleIAPPromotion sets coinAmount,
                        // which the next line shows.
                        IAPPRIZE.text = handleIAPPromotion();
                        IAPCOIN.text = coinAmount.ToString();

                        GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, currentIAPName, false);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter, false);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", "discounted", 0, false);

                        imageURL = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];
                        // Only the text after the last "/" of the creative URL is logged, for
                        // example a URL ending in "/promos/pack.png" logs "pack.png".
                        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", "image_link", temp_str[temp_str.Length - 1], true);

                        // Cached creatives are files named promoImg_ plus the sequence key, with a
                        // .promo extension, in persistentDataPath. When the file is missing, the
                        // image keeps whatever texture it already had.
                        string path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
                        if (File.Exists(path))
                        {
                            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
                            // The 1 by 1 texture is only a start; LoadImage replaces its size and
                            // pixels with the decoded image, and SetNativeSize then sizes the
                            // RawImage to match.
                            Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                            texture.LoadImage(bytes);
                            IAPRawImage.texture = texture;
                            IAPRawImage.SetNativeSize();
                        }
                    }
                    break;
                // Same flow as the IAP case, but it sets no product fields and logs the file name
                // under also_play.
                case ALSOPLAY_PROMOTION:
                    also_play_panel.SetActive(true);
                    if (PromoCaching.promoLoaded)
                    {
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter, false);

                        imageURL = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];
                        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", "also_play", temp_str[temp_str.Length - 1], true);

                        string path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
                        if (File.Exists(path))
                        {
                            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
                            Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                            texture.LoadImage(bytes);
                            AlsoPlayRawImage.texture = texture;
                            AlsoPlayRawImage.SetNativeSize();
                        }
                    }
                    break;
            }

            // Saved through P31Prefs, so the rotation resumes at the next entry after a restart.
            PromotionCounter = PromotionCounter + 1;
        }
        else
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
        }
    }


    /// <summary>
    /// Every get and set goes straight to P31Prefs under the key "PromotionCounter", with 0 when it
    /// was never stored. The other counters below follow the same pattern under their own keys.
    /// </summary>
    public static int PromotionCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("PromotionCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("PromotionCounter", value);
        }
    }
    public static int IngameImpressionCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("IngameImpressionCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("IngameImpressionCounter", value);
        }
    }
    /// <summary>
    /// Advanced by showPromotion and showUpsellPopup and logged as appearance_counter by every
    /// popup action.
    /// </summary>
    public static int AppearanceCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("AppearanceCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("AppearanceCounter", value);
        }
    }
    /// <summary>
    /// Only read in this class; showPromotion compares it with FirebasePromotionLoopCounter.
    /// </summary>
    public static int PromotionLoopCounter
    {
        get
        {
            return Prime31.P31Prefs.getInt("PromotionLoopCounter", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("PromotionLoopCounter", value);
        }
    }
    /// <summary>
    /// Stored through P31Prefs.getBool with no default given.
    /// </summary>
    public static bool showUpsellPopUp
    {
        get
        {
            return Prime31.P31Prefs.getBool("showUpsellPopUp");
        }
        set
        {
            Prime31.P31Prefs.setBool("showUpsellPopUp", value);
        }
    }
    /// <summary>
    /// Logs a dismiss for the given type and closes the popup. promotionType must match one of the
    /// three constants to get the per-type events; any other value still logs action and source and
    /// closes the popup. imageURL is split before the switch, so it must already have been set by
    /// showPromotion.
    /// </summary>
    public void LaterClicked(string promotionType)
    {
        GAHelper.LogFireBaseEvent("upsell_popup", "action", "later", false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto", false);
        }
        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        switch (promotionType)
        {
            // UPSELL_PROMOTION and IAP_PROMOTION log the same parameters, both under the
            // IAP_PROMOTION name.
            case UPSELL_PROMOTION:
                GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName, false);
                temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                GAHelper.LogFireBaseEvent("upsell_popup", "image_link", temp_str[temp_str.Length - 1], false);
                GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);
                break;
            case IAP_PROMOTION:
                GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName, false);
                temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                GAHelper.LogFireBaseEvent("upsell_popup", "image_link", temp_str[temp_str.Length - 1], false);
                GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);
                break;
            case ALSOPLAY_PROMOTION:
                temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                GAHelper.LogFireBaseEvent("upsell_popup", "also_play", temp_str[temp_str.Length - 1], false);
                GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);
                break;
        }
        // The popup is closed on every path, after the events are logged.
        GameMethods.unloadAdditive("PromotionPopUp");
        RALVENIXGameConstants.isFloating = false;
        TimerUpdated = false;
    }
    /// <summary>
    /// Buys the upsell slot that was tapped. promotedIAPID first holds the entry's promoted_iap_id,
    /// so SpecialOfferCoinAmount can size the coins. It is then replaced by promoted_iap_cost,
    /// which handleIAPPromotion prices and BuyProductID purchases. The coin lookup has to happen
    /// before that overwrite. The coins stored here are not scaled by any multiplier, unlike in
    /// OnEvreToOfferClicked.
    /// </summary>
    public void BuySpecialOffer(GameObject offerClicked)
    {
        EvreToOfferClicked = false;

        Debug.Log("INSIDE BuySpecialOffer");

        string[] temp_str = offerClicked.name.Split(new char[] { '_' });
        // int.Parse throws when the part after the underscore is not a number.
        OfferClicked = int.Parse(temp_str[1]);
        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];

        int coinAmount = SpecialOfferCoinAmount();
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = coinAmount;
        Debug.Log("COIN_TO_BE_ADDED***********" + RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);

        string iap_id_name = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
        currentIAPName = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap"];
        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_cost"];
        string prize = handleIAPPromotion();

        Debug.Log("promotedIAPID::::" + iap_id_name + "promotedIAPID:" + promotedIAPID + "coinAmount:" + RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED + "prize:::" + prize);

        GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy", false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto", false);
        }
        GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName, false);
        temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent("upsell_popup", "image_link", temp_str[temp_str.Length - 1], false);
        GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);

        GAHelper.LogFireBaseEvent("iap_get", "iap_name", iap_id_name, false);
        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_get", "iap_price", prize, false);
        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("iap_get", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "source", "store", false);
        }
        // Without a network only the prompt appears; the popup stays open and isFloating is still
        // reset below.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (Store.instance != null)
        {
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        RALVENIXGameConstants.isFloating = false;
    }

    /// <summary>
    /// Handles the result of a special offer purchase. The multiplier comes from purchasedItem, but
    /// prize is computed from promotedIAPID before it is reset below, so the price reflects
    /// whatever the last buy handler left there, for example the promoted_iap_cost id stored by
    /// BuySpecialOffer. Coins and iap_name then come from the promoted_iap_id of the OfferClicked
    /// entry.
    /// </summary>
    public void UpdateSpecialOfferInventory(string purchasedItem, bool isValid)
    {
        // Check if the purchased item was special offer
        SpecialOffer offer = EvreToWrapper.instance.GetSpecialOfferForProduct(purchasedItem);
        float multiplier = (offer == null) ? 1 : offer.countFactor;
        string prize = handleIAPPromotion();

        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
        int coinAmount = SpecialOfferCoinAmount();
        string iap_id_name = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];

        GAHelper.LogRichEvent("Get Special Offer");

        // A valid purchase sets removeAds and GracePlay here before MangeRemoveAds, so coinpack1
        // and coinpack2 also get the 1000 grace value on this path.
        if (isValid)
        {
            RALVENIXGameConstants.removeAds = true;
            RALVENIXGameConstants.GracePlay = 1000;
            MangeRemoveAds();
        }

        GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", coinAmount, true);
        GAHelper.UserProperty("total_coins_earned", coinAmount);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

        GAHelper.LogFireBaseEvent("iap_buy", "iap_name", iap_id_name, false);
        GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        
        if (isValid)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
        }
        
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_buy", "iap_price", prize, false);
        GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "source", "store", false);
        }
        // BUYCOUNTER grows by one on every call, valid or not, and is logged as iap_count and sent
        // as the bought_iap user property.
        RALVENIXGameConstants.BUYCOUNTER++;
        if (multiplier != 1)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes", false);
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins", coinAmount, false);
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (offer.countFactor - 1) * 100, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no", false);
        }

        // evretoOfferValueInFirebase is written only by OnEvreToOfferClicked. For purchases started
        // elsewhere it holds the last value written there, or 0.
        GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", evretoOfferValueInFirebase, false);
        GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
        GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
        // Only the first screen found in this order is refreshed: in game, then score, then
        // profile, then main menu and events together. The main menu and store labels are
        // refreshed again after the chain either way.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else
        {
            if (MainMenuScript.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                MainMenuScript.instance.totalCoinMainMenu.text = totalCoinAmount;
                MainMenuScript.instance.totalCoinsEvents.text = totalCoinAmount;
            }
            if (OnlineEventsListsManager.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                OnlineEventsListsManager.instance.totalCoinsEvents.text = totalCoinAmount;
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text = totalCoinAmount;
            }
        }

        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (Store.instance != null)
        {
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }

    /// <summary>
    /// Logs an upsell buy for entry "1" with the fixed price DynamicPrices[10]. currentIAPName and
    /// imageURL come from earlier calls. When the network is available it closes the popup; the
    /// main menu label and IAPUpsellYOYO are updated whenever the main menu exists.
    /// </summary>
    public void BuyUpsellOffer()
    {
        promotedIAPID = (string)UpsellSequence["1"]["promoted_iap_id"];
        string promotedAppName = (string)UpsellSequence["1"]["promoted_iap"];
        string prize = RALVENIXGameConstants.DynamicPrices[10];

        GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy", false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto", false);
        }
        GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName, false);
        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent("upsell_popup", "image_link", temp_str[temp_str.Length - 1], false);
        GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);

        GAHelper.LogFireBaseEvent("iap_get", "iap_name", promotedAppName, false);
        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_get", "iap_price", prize, false);
        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "source", "upsell_popup", true);

        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
        }
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
            MainMenuScript.instance.IAPUpsellYOYO.SetActive(false);
        }
    }

    /// <summary>
    /// Coin pack size for promotedIAPID, or 0 for any other product, so promotion purchases of
    /// non-coin products log 0 coins.
    /// </summary>
    int FetchTargetCoinPackAmount()
    {
        int promotedIAPCoin = 0;

        switch (promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                promotedIAPCoin = RALVENIXGameConstants.CoinPack_7;
                break;
            default:
                break;
        }

        return promotedIAPCoin;
    }

    /// <summary>
    /// Handles the result of an EvreTo purchase started by OnEvreToOfferClicked. It relies on
    /// promotedIAPID still holding that sku for the pack name and price. Only the offer multiplier
    /// is taken from purchasedItem. Coin labels are refreshed first, through the same screen chain
    /// as UpdateSpecialOfferInventory, and analytics follow.
    /// </summary>
    public void UpdateEvreToInventory(string purchasedItem, bool isValid)
    {
        SpecialOffer offer = EvreToWrapper.instance.GetSpecialOfferForProduct(purchasedItem);
        float multiplier = (offer == null) ? 1 : offer.countFactor;

        // Removing ads is left to MangeRemoveAds, so GracePlay changes only for coinpack3 to
        // coinpack7 on this path.
        if (isValid)
        {
            MangeRemoveAds();
        }
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else
        {
            if (MainMenuScript.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                MainMenuScript.instance.totalCoinMainMenu.text = totalCoinAmount;
                MainMenuScript.instance.totalCoinsEvents.text = totalCoinAmount;
            }
            if (OnlineEventsListsManager.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                OnlineEventsListsManager.instance.totalCoinsEvents.text = totalCoinAmount;
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text = totalCoinAmount;
            }
        }
        GAHelper.LogFireBaseEvent("iap_buy", "iap_name", get_iap_pack_name(promotedIAPID), false);
        GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_buy", "iap_price", GameDatas.instance.actualPrizeToDisplay(promotedIAPID), false);
        GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "source", "store", false);
        }
        if (multiplier != 1)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "yes", false);
            // IAP_COIN_TO_BE_ADDED is the scaled amount stored by OnEvreToOfferClicked before the
            // purchase.
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_coins", RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED, false);
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_discount", (offer.countFactor - 1) * 100, false);
        }
        else {
            GAHelper.LogFireBaseEvent("iap_buy", "evreto_offers", "no", false);
        }
        GAHelper.LogFireBaseEvent("iap_buy", "iap_pack_coins", evretoOfferValueInFirebase, true);
        
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (Store.instance != null)
        {
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }
    /// <summary>
    /// Buys the entry just shown by showPromotion; since showPromotion already advanced
    /// PromotionCounter, reading key PromotionCounter gives that same entry. It relies on
    /// showPromotion having set promotedIAPID, currentIAPName and imageURL. IAP_COIN_TO_BE_ADDED
    /// gets the unscaled pack size, or 0 for non-coin products.
    /// </summary>
    public void BuyPromotionOffer()
    {
        string promotedAppName = (string)PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];
        string prize = handleIAPPromotion();
        int coinAmount = FetchTargetCoinPackAmount();

        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = coinAmount;
        GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy", false);

        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto", false);
        }
        GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName, false);
        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent("upsell_popup", "image_link", temp_str[temp_str.Length - 1], false);
        GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);

        GAHelper.LogFireBaseEvent("iap_get", "iap_name", promotedAppName, false);
        GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_get", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_get", "iap_price", prize.ToString(), false);
        GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        GAHelper.LogFireBaseEvent("iap_get", "source", "upsell_popup", true);

        // The popup is closed before BuyProductID is called; without a network it stays open and
        // only the prompt appears.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }

    /// <summary>
    /// Handles the result of a promotion purchase, reading the same sequence entry and
    /// promotedIAPID as BuyPromotionOffer. It logs verified as 1 or 0 from isValid and always logs
    /// the source as upsell_popup. BUYCOUNTER grows on every call. The coin label chain here has no
    /// profile page step.
    /// </summary>
    public void UpdatePromotionInventory(string purchasedItem, bool isValid)
    {
        string promotedAppName = (string)PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];

        string prize = handleIAPPromotion();

        int coinAmount = FetchTargetCoinPackAmount();

        GAHelper.LogEvent("Buy In-App Purchase", "Tap");
        GAHelper.LogRichEvent("Get IAP Budget");

        if (isValid)
        {
            MangeRemoveAds();
        }
        GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", coinAmount, true);
        GAHelper.UserProperty("total_coins_earned", coinAmount);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

        GAHelper.LogFireBaseEvent("iap_buy", "iap_name", promotedAppName, false);
        GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
        GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
        if (isValid)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
        }
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("iap_buy", "level", (GameDatas.instance.contestId + 1), false);
        }
        GAHelper.LogFireBaseEvent("iap_buy", "iap_price", prize.ToString(), false);
        GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
        GAHelper.LogFireBaseEvent("iap_buy", "source", "upsell_popup", false);
        RALVENIXGameConstants.BUYCOUNTER++;
        GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
        GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else
        {
            if (MainMenuScript.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                MainMenuScript.instance.totalCoinMainMenu.text = totalCoinAmount;
                MainMenuScript.instance.totalCoinsEvents.text = totalCoinAmount;
            }
            if (OnlineEventsListsManager.instance != null)
            {
                string totalCoinAmount = RALVENIXGameConstants.coinBalance.ToString();
                OnlineEventsListsManager.instance.totalCoinsEvents.text = totalCoinAmount;
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text = totalCoinAmount;
            }
        }
    }
    /// <summary>
    /// Opens the promotion_url of the AlsoPlay entry that showPromotion just displayed; the key is
    /// PromotionCounter for the same reason as in BuyPromotionOffer. Reachability is checked
    /// directly; when offline, NetworkAvailable is called only to show its prompt, and its result
    /// is ignored.
    /// </summary>
    public void openPromotedApp()
    {
        string promotedAppUrl = (string)PromotionSequence[PromotionCounter.ToString()]["promotion_url"];

        GAHelper.LogFireBaseEvent("upsell_popup", "action", "install", false);
        if (RALVENIXGameConstants.isFloating)
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button", false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto", false);
        }

        string[] temp_str = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent("upsell_popup", "also_play", temp_str[temp_str.Length - 1], false);
        GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter, true);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
            Application.OpenURL(promotedAppUrl);
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }
    }
    /// <summary>
    /// Sets removeAds for any product but gives GracePlay the value 1000 only for coinpack3 to
    /// coinpack7, matched on promotedIAPID. It then destroys both the banner and the exit ad unit,
    /// picking phone or tablet unit ids through DeviceSize.isPhone().
    /// </summary>
    public void MangeRemoveAds()
    {
        RALVENIXGameConstants.removeAds = true;
        switch (promotedIAPID)
        {
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":

            case "com.ralnovan.fdus.coinpack4":
            case "com.ralnovan.fashiondiva.coinpack4":

            case "com.ralnovan.fdus.coinpack5":
            case "com.ralnovan.fashiondiva.coinpack5":

            case "com.ralnovan.fdus.coinpack6":
            case "com.ralnovan.fashiondiva.coinpack6":

            case "com.ralnovan.fdus.coinpack7":
            case "com.ralnovan.fashiondiva.coinpack7":

                RALVENIXGameConstants.GracePlay = 1000;
                break;

            default:
                break;
        }
        Debug.Log("Special Offer Banner Removed XyxXyXyxyXyXyXyXyXyXyXyXyXyxyXyxyXyXyxyX ::::::::::::::::::::::::::::: 2312425 :::::::::::::::  " + RALVENIXGameConstants.removeAds);
        MoPubAndroid.DestroyBanner((DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID));
        MoPubAndroid.DestroyBanner((DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID));
    }
}
