/*
 * Connects the game to the static GameOfWhales API through one persistent MonoBehaviour. It
 * initializes that API in Start, attaches handlers to its events, and forwards purchases, profile
 * values and resource conversions to it. The order of calls matters: Awake settles the singleton,
 * Start calls Init and then subscribes, and OnDisable unsubscribes. Offer queries only look at
 * product ids that were first registered through AddIAP, so they return nothing until something
 * has been added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class EvreToWrapper : MonoBehaviour
{
    private static readonly string SPECIAL_OFFERS_PAYLOAD_KEY = "YOUR_SPECIAL_OFFERS_PAYLOAD_KEY";
    /// <summary>
    /// Set by the first Awake and null before it, so code that calls through this field must run
    /// after that Awake.
    /// </summary>
    public static EvreToWrapper instance;

    //Product Ids of all IAPs
    List<string> productIds = new List<string>();

    #region MonoBehaviour callbacks

    /// <summary>
    /// The first copy is kept and survives scene loads. A later copy destroys its own GameObject,
    /// so a scene that carries this component again does not re-initialize or attach a second set
    /// of handlers.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start runs once, after every Awake in the scene, so the singleton choice is already
        // settled here.
        Initialize();

        SubscribeToEvents();
    }

    /// <summary>
    /// Handlers are attached only in Start, which never runs again. After OnDisable, re-enabling
    /// the component therefore leaves the events unsubscribed.
    /// </summary>
    void OnDisable()
    {
        UnsubscribeFromEvents();
    }

    #endregion

    #region Methods

    public void Initialize()
    {
        //init our single instance
        GameOfWhales.Init(GameOfWhales.GetCurrentStore());
    }

    void SubscribeToEvents()
    {
        GameOfWhales.OnPurchaseVerified += OnPurchaseVerified;
        GameOfWhales.OnSpecialOfferAppeared += OnSpecialOfferAppeared;
        GameOfWhales.OnSpecialOfferedDisappeared += OnSpecialOfferedDisappeared;
        GameOfWhales.OnFutureSpecialOfferAppeared += OnFutureSpecialOfferAppeared;
        GameOfWhales.OnPushDelivered += OnPushDelivered;
    }

    /// <summary>
    /// Each removal mirrors an addition in SubscribeToEvents, so an event added there also needs a
    /// matching line here.
    /// </summary>
    void UnsubscribeFromEvents()
    {
        GameOfWhales.OnPurchaseVerified -= OnPurchaseVerified;
        GameOfWhales.OnSpecialOfferAppeared -= OnSpecialOfferAppeared;
        GameOfWhales.OnSpecialOfferedDisappeared -= OnSpecialOfferedDisappeared;
        GameOfWhales.OnFutureSpecialOfferAppeared -= OnFutureSpecialOfferAppeared;
        GameOfWhales.OnPushDelivered -= OnPushDelivered;
    }

    void OnPurchaseVerified(string transactionID, string state)
    {
        Debug.LogError(string.Format("EVRETO : OnPurchaseVerified --> transactionID : {0}, state : {1}", transactionID, state));
    }

    void OnSpecialOfferAppeared(SpecialOffer offer)
    {
        Debug.LogError("EVRETO : OnSpecialOfferAppeared --> " + offer.ToString());
    }

    void OnSpecialOfferedDisappeared(SpecialOffer offer)
    {
        Debug.LogError("EVRETO : OnSpecialOfferedDisappeared --> " + offer.ToString());
    }

    void OnFutureSpecialOfferAppeared(SpecialOffer offer)
    {
        Debug.LogError("EVRETO : OnFutureSpecialOfferAppeared --> " + offer.ToString());
    }

    /// <summary>
    /// After logging, the push is reported back as reacted to, using its campaign id.
    /// </summary>
    void OnPushDelivered(SpecialOffer offer, string campID, string title, string message)
    {
        Debug.LogError(string.Format("EVRETO : OnPushDelivered --> campID : {0}, title : {1}, message : {2}, offer : {3}", campID, title, message, offer.ToString()) );
        GameOfWhales.PushReacted(campID);
    }

    /// <summary>
    /// Registers a product id for special offer lookups
    /// </summary>
    public void AddIAP(string productId)
    {
        // Each id is stored once. Calling AddIAP("a") twice leaves one entry, so the offer loops
        // never query a product twice.
        if(!productIds.Contains(productId))
        {
            productIds.Add(productId);
        }
    }

    public void InAppPurchased(PurchaseEventArgs e)
    {
        Debug.LogError(string.Format("{0}, {1}, {2}, {3}, {4}, {5}", e.purchasedProduct.availableToPurchase, e.purchasedProduct.definition, e.purchasedProduct.hasReceipt, e.purchasedProduct.receipt, e.purchasedProduct.transactionID, e.purchasedProduct.metadata.localizedTitle));

        // The localized price is cast to float before forwarding. The store's transaction id and
        // receipt are passed through unchanged.
        GameOfWhales.InAppPurchased( e.purchasedProduct.definition.id, (float) e.purchasedProduct.metadata.localizedPrice, e.purchasedProduct.metadata.isoCurrencyCode, e.purchasedProduct.transactionID, e.purchasedProduct.receipt);
    }

    public void UpdateToken(string token)
    {
        Debug.LogError("EVRETO : UpdateToken --> " + token);
    }

    /// <summary>
    /// Logs one line per registered id, whether or not an offer exists. With an empty list it logs
    /// nothing.
    /// </summary>
    public void CheckForSpecialOffersTest()
    {
        foreach (string str in productIds)
        {
            SpecialOffer offer = GameOfWhales.GetSpecialOffer(str);

            if (offer != null)
            {
                Debug.LogError("EVRETO : CheckForSpecialOffersTest --> " + offer.ToString());
            }
            else
            {
                Debug.LogError("EVRETO : CheckForSpecialOffersTest --> Offer is NULL for " + str);
            }
        }
    }

    /// <summary>
    /// An offer counts only if it is not expired, is activated and has a count or price factor. The
    /// method returns true at the first match and false when the list is empty or no offer
    /// qualifies. GetAllAvailableOffers applies the same test, so a change to one test should be
    /// made in both.
    /// </summary>
    public bool AreAnySpecialOffersAvailable()
    {
        for (int i = 0; i < productIds.Count; i++)
        {
            SpecialOffer so = GetSpecialOfferForProduct(productIds[i]);
            if (so == null)
                continue;

            bool isEnabled = !so.IsExpired() && so.IsActivated() && (so.HasCountFactor() || so.HasPriceFactor());
            if (isEnabled)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a new list, empty when nothing qualifies, with offers in the order their products
    /// were registered.
    /// </summary>
    public List<SpecialOffer> GetAllAvailableOffers()
    {
        List<SpecialOffer> offers = new List<SpecialOffer>();

        for (int i = 0; i < productIds.Count; i++)
        {
            SpecialOffer so = GetSpecialOfferForProduct(productIds[i]);
            if (so == null)
                continue;

            bool isEnabled = !so.IsExpired() && so.IsActivated() && (so.HasCountFactor() || so.HasPriceFactor());
            if (isEnabled)
                offers.Add(so);
        }

        return offers;
    }

    public SpecialOffer GetSpecialOfferForProduct(string productId)
    {
        SpecialOffer so = GameOfWhales.GetSpecialOffer(productId);

        return so;
    }

    /// <summary>
    /// Reads counters from RALVENIXGameConstants and the mode flag from GameDatas.instance, which
    /// must already exist. "single" and "multiple" come from the same flag, so exactly one of them
    /// is true.
    /// </summary>
    public void UpdateEvreToUserProfile()
    {
        Dictionary<string, object> dict = new Dictionary<string, object> {
            { "gameplays", RALVENIXGameConstants.GamePlayCount },
            { "multiplayer_unlocked", RALVENIXGameConstants.multiPlayerUnlocked },
            { "items_owned", RALVENIXGameConstants.outfitUnlockCount },
            { "sp_levelCompleted", RALVENIXGameConstants.LevelsPlayed },
            { "mp_levelCompleted", RALVENIXGameConstants.MultiplayerLevelsPlayed },
            { "videos_watched", RALVENIXGameConstants.RewardVideoCounter },
            { "iap_get_count", RALVENIXGameConstants.IAP_VIEW_COUNT },
            { "single", !GameDatas.instance.onlineContest },
            { "multiple", GameDatas.instance.onlineContest }
        };

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (KeyValuePair<string, object> kvp in dict)
        {
            sb.AppendFormat("{0}:{1}\n", kvp.Key, kvp.Value);
        }
        GameOfWhales.Profile(dict);
    }

    public void ConversionOnIAPPurchase(string sku, int coinsEarned, string source)
    {
        // Conversions use signed amounts: positive means gained, negative means spent. Here coins
        // are gained and one unit of the sku is spent. If sku is "coins", the collection
        // initializer throws ArgumentException on the duplicate key.
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "coins" , coinsEarned },
            { sku, -1 }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    /// <summary>
    /// For example, itemCost 50 sends coins -50 and itemId +1. An itemId of "coins" makes the
    /// initializer throw on the duplicate key.
    /// </summary>
    public void ConversionOnItemPurchased(string itemId, int itemCost, string source = "in_game")
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "coins" , -itemCost },
            { itemId, 1 }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    /// <summary>
    /// Nothing is sent when coinsEarned is zero or negative. For level 3 with 20 coins the data is
    /// {"level3": -1, "coins": 20}.
    /// </summary>
    public void ConversionOnLevelEnd(int levelCompleted, int coinsEarned, bool isSinglePlayer)
    {
        if (coinsEarned > 0)
        {
            Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "level" + levelCompleted, -1 },
            { "coins", coinsEarned }
        };

            GameOfWhales.Converting(dictSpents, "level_end");
        }
    }

    /// <summary>
    /// One video is spent and the coins earned are gained. The coin amount is sent as given, with
    /// no check.
    /// </summary>
    public void ConversionOnWatchVideoToCoins(int coinsEarned, bool isSinglePlayer, string source)
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "video", -1 },
            { "coins", coinsEarned }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    /// <summary>
    /// Spends one video for one gift box; ConversionOnGiftOpened later spends that box for coins.
    /// </summary>
    public void ConversionOnWatchVideoToGift(bool isSinglePlayer, string source = "rewards")
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "video", -1 },
            { "gift_box", 1 }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    public void ConversionOnGiftOpened(int coinsEarned, bool isSinglePlayer, string source = "gift_box")
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "gift_box", -1 },
            { "coins", coinsEarned }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    /// <summary>
    /// Spends cost coins to gain one unit of "multiplayer".
    /// </summary>
    public void ConversionOnMultiplayerUnlocked(int cost, string source = "chapter_select")
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "coins" , -cost },
            { "multiplayer", 1 }
        };
        GameOfWhales.Converting(dictSpents, source);
    }

    /// <summary>
    /// The time added is sent as a gained amount beside the negative coin cost.
    /// </summary>
    public void ConversionBuyTimeInMultiplayer(int cost, int timeAdded, string source = "gameplay_screen")
    {
        Dictionary<string, long> dictSpents = new Dictionary<string, long> {
            { "coins" , -cost },
            { "time", timeAdded }
        };
        GameOfWhales.Converting(dictSpents, source);
    }
    #endregion
}
