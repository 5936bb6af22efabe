using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP. It registers the products of
/// RALVENIXGameConstants.purchaseIDs and, for each completed purchase, credits the coins, reports
/// the purchase to EvreToWrapper and calls back the screen that asked for it. A failed or
/// cancelled purchase grants nothing. It lives in the Preloader scene and survives scene loads.
/// </summary>
public class UnityIAPManager : MonoBehaviour, IStoreListener
{
    const string UNLOCK_ALL_SUFFIX = ".unlockall";
    const string REMOVE_ADS_SUFFIX = ".removeads";

    public static UnityIAPManager instance;

    IStoreController storeController;
    IExtensionProvider storeExtensionProvider;

    // The purchase in progress and the purchase callback of the screen that started it.
    string purchasingProductId;
    Action<string, bool> purchaseCallback;
    bool callbackCreditsCoins;

    void Awake()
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

    void Start()
    {
        InitializePurchasing();
    }

    bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }

    void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The unlock-all id is listed twice, so each id is added once.
        List<string> added = new List<string>();
        foreach (string productId in RALVENIXGameConstants.purchaseIDs)
        {
            if (added.Contains(productId))
            {
                continue;
            }
            added.Add(productId);
            builder.AddProduct(productId, IsCoinProduct(productId) ? ProductType.Consumable : ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Every product is a coin pack except unlock-all and remove-ads.
    /// </summary>
    static bool IsCoinProduct(string productId)
    {
        return !productId.EndsWith(UNLOCK_ALL_SUFFIX) && !productId.EndsWith(REMOVE_ADS_SUFFIX);
    }

    /// <summary>
    /// Callers set RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED first; it is credited when the
    /// store completes the purchase.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (!IsInitialized())
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }
        Product product = storeController.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase: " + productId);
            return;
        }
        Debug.Log("Purchasing product asynchronously: " + productId);
        purchasingProductId = productId;
        purchaseCallback = ScreenBuying(productId, out callbackCreditsCoins);
        storeController.InitiatePurchase(productId);
    }

    /// <summary>
    /// The purchase callback of the screen buying productId: the open promotion popup (a special
    /// offer slot or an upsell offer), an open coin pack tile, the end screen offer, or an auto
    /// promotion, whose popup is unloaded just before it buys. creditsCoins is true for the end
    /// screen offer, which adds its coins itself.
    /// </summary>
    Action<string, bool> ScreenBuying(string productId, out bool creditsCoins)
    {
        creditsCoins = false;
        PromotionsManager promotions = PromotionsManager.instance;
        if (promotions != null)
        {
            if (PromotionsManager.EvreToOfferClicked)
            {
                return promotions.UpdateEvreToInventory;
            }
            return promotions.UpdateSpecialOfferInventory;
        }
        // instance is the last tile started, which may not be the one tapped; the tile is used
        // only for the price it logs.
        if (CoinPackHandler.instance != null)
        {
            return CoinPackHandler.instance.UpdateInventory;
        }
        if (EndScreenOffer.instance != null && EndScreenOffer.instance.currentOfferId == productId)
        {
            creditsCoins = true;
            return EndScreenOffer.instance.UpdateInventory;
        }
        if (!ReferenceEquals(promotions, null) && promotions.promotedIAPID == productId)
        {
            return promotions.UpdatePromotionInventory;
        }
        return null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        storeController = controller;
        storeExtensionProvider = extensions;
        // Special offers are looked up for the registered products.
        if (EvreToWrapper.instance != null)
        {
            foreach (string productId in RALVENIXGameConstants.purchaseIDs)
            {
                EvreToWrapper.instance.AddIAP(productId);
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// A completed purchase. Coin packs add IAP_COIN_TO_BE_ADDED to the balance, unlock-all
    /// unlocks all outfits and modes, and remove-ads turns ads off. The buying screen's callback
    /// then logs the purchase and refreshes its coin labels.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        Debug.Log("ProcessPurchase: PASS. Product: " + productId);
        // A purchase that no screen asked for in this session (one the store delivers again) has
        // no callback, and its coins are whatever IAP_COIN_TO_BE_ADDED holds.
        bool requested = productId == purchasingProductId;
        Action<string, bool> callback = requested ? purchaseCallback : null;
        bool creditedByCallback = requested && callbackCreditsCoins;
        purchasingProductId = null;
        purchaseCallback = null;

        if (productId.EndsWith(UNLOCK_ALL_SUFFIX))
        {
            RALVENIXGameConstants.unlockAllOutfits = true;
            RALVENIXGameConstants.unlockAllMode = true;
        }
        else if (productId.EndsWith(REMOVE_ADS_SUFFIX))
        {
            RALVENIXGameConstants.removeAds = true;
        }
        else if (!creditedByCallback)
        {
            RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
            RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
        }
        PlayerPrefs.Save();

        if (EvreToWrapper.instance != null)
        {
            EvreToWrapper.instance.InAppPurchased(args);
        }
        if (callback != null)
        {
            callback(productId, true);
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.refreshCoinUI();
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Nothing is granted; the buying screen keeps its state.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
        purchasingProductId = null;
        purchaseCallback = null;
    }
}
