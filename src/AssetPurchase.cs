/*
 * Builds a grid of purchasable items from the first list in GameDatas.instance.purchasableItems,
 * prices each entry from the item coinage data, and handles the buy flow. Start stores the
 * component in the static instance, fills the grid through displayAllItems, and then polls
 * special-offer availability every half second. The popup text methods write localized balance and
 * cost lines from GameDatas.unlockCost. unlockSpecificItem spends that same cost on
 * GameDatas.currentItem, marks the matching table row unlocked, updates global counters and
 * analytics, and rebuilds the grid. Both flows read shared static state on RALVENIXGameConstants
 * and GameDatas, so that state must be set before the buttons are used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MyGame;
public class AssetPurchase : MonoBehaviour
{

    public Text coinBalanceText;
    public Text coinRequiredText;
    public Text notenoughCoinText;
    public Text coinAvailable;
    public GameObject buyNowButton;
    public GameObject storeButton;
    public GameObject enoughCoinPopup;
    public GameObject lockedItemPrefab;
    public GameObject itemContainer;
    public GameObject currentTappedItem;
    public GameObject freeItemTag;
	public GameObject evretoSaleIndicator;
    /// <summary>
    /// Assigned in Start, so it is null until the first Start runs and then points at the most
    /// recently started instance.
    /// </summary>
    public static AssetPurchase instance;

    /// <summary>
    /// Replaced by a new list on each displayAllItems call and filled with one spawned prefab per
    /// listed item, in list order.
    /// </summary>
    public List<GameObject> thumbnailsGameObject;
    public IngameCoinStore ingameCoinStore;


    // Use this for initialization
    void Start()
    {

        instance = this;
        displayAllItems();

        enoughCoinPopup.SetActive(false);
        // Two analytics events under the same event name, one carrying the current event name and
        // one carrying the source value.
        GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_BUYTHESEITEMS, GAHelper.FIREBASE__PARAM_EVENT_NAME,
                              GameDatas.instance.eventName);
        GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_BUYTHESEITEMS, GAHelper.FIREBASE__PARAM_SOURCE, RALVENIXGameConstants.BotLookAccessed,true);
        // Shows the balance as it stands when the screen opens; unlockSpecificItem refreshes this
        // label after a purchase.
        coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString();

		// Polls immediately and then every 0.5 seconds, so the indicator follows connectivity and
		// offer changes without any event hookup.
		InvokeRepeating("CheckForEvretoOffers", 0, 0.5f); // used to disable/enable 
    }

	void CheckForEvretoOffers()
	{
		// Offers are queried only while some network is reachable; with none, the indicator is
		// forced off and the wrapper is never called.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
		}
		else
		{
			// disable the button if not internet
			evretoSaleIndicator.SetActive(false);
		}

	}

    /// <summary>
    /// Clears and refills itemContainer. Each non-hair entry has its score set to its coin price
    /// and gets one lockedItemPrefab instance, initialized with the derived key, the price and the
    /// raw thumbnail path. Destroy takes effect at the end of the frame, so the old children still
    /// exist while the new ones are added.
    /// </summary>
    public void displayAllItems()
    {
		// Any exception ends the loop at that item and is discarded, so later items are not shown
		// and no error surfaces. A thumbnail path without a '/' or without three underscore
		// segments after it causes this.
		try
		{
			foreach (Transform child in itemContainer.transform)
			{
				Destroy(child.gameObject);
			}

			thumbnailsGameObject = new List<GameObject>();
			foreach (Table item in GameDatas.instance.purchasableItems[0])
			{
				if (item.getCategory() != Category.Hair)
				{
					// The last underscore segment must parse as an integer, or int.Parse throws
					// into the catch. The first segment picks which category count is copied into
					// InGameScript.availableItem; an unmatched category leaves the previous value
					// in place.
					string[] thumbnails = item.getThumbnailPath().Split('_');
					int id = int.Parse((thumbnails[thumbnails.Length - 1]));
					string category = thumbnails[0];
					switch (category)
					{
						case "top":
							InGameScript.availableItem = RALVENIXGameConstants.topCount;
							break;
						case "bottoms":
							thumbnails[0] = "bottom";
							InGameScript.availableItem = RALVENIXGameConstants.pantCount;
							break;
						case "dress":
							InGameScript.availableItem = RALVENIXGameConstants.dressCount;
							break;
						case "swim":
							InGameScript.availableItem = RALVENIXGameConstants.beachCount;
							break;
						case "accessory":
							InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
							break;
						case "jewelry":
							thumbnails[0] = "jewellery";
							InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
							break;
						case "shoes":
							InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
							break;
						case "bag":
							InGameScript.availableItem = RALVENIXGameConstants.bagCount;
							break;
						case "prop":
							InGameScript.availableItem = RALVENIXGameConstants.propCount;
							break;
					}
					
					// The key is built from the part after the first '/' using its first and third
					// underscore segments. For thumbs/jewellery_ring_7 the parts are jewellery,
					// ring and 7, giving jewelry_7. A bottom prefix becomes bottoms and other
					// prefixes are kept, so thumbs/top_a_3 gives top_3.
					string scoreMap;
					string thumbnailPath = item.getThumbnailPath();
					char[] sep = { '/' };
					string[] filePaths = thumbnailPath.Split(sep);
					// Splitting the segment again on the same separator leaves it whole, so obj[0]
					// is the full segment after the first '/'.
					string[] obj = filePaths[1].Split(sep[0]);

					scoreMap = obj[0];
					string[] path = scoreMap.Split('_');

					// The spelling is mapped to jewelry and bottoms, which are the prefixes
					// matched by the price lookup and by the unlockSpecificItem switch.
					if (path[0] == "jewellery")
					{
						scoreMap = "jewelry" + "_" + path[2];
					}
					else if (path[0] == "bottom")
					{
						scoreMap = "bottoms" + "_" + path[2];
					}
					else
					{
						scoreMap = path[0] + "_" + path[2];
					}
					int index = int.Parse(path[2]);
					// A missing price entry yields 0, so the item is listed as costing nothing
					// rather than being skipped.
					int unlockValue = getUnLockValue(scoreMap);
					item.score = unlockValue;
					GameObject CurrentLockedPatch = Instantiate(lockedItemPrefab, itemContainer.transform); ;
					thumbnailsGameObject.Add(CurrentLockedPatch);
					BuyBotLook LockedItem = CurrentLockedPatch.GetComponent<BuyBotLook>();
					// Each tile receives the normalized key and price; the raw path is passed
					// separately.
					LockedItem.initObject(scoreMap, unlockValue, thumbnailPath);
				}
			}
		}
		catch
		{

		}

    }

    /// <summary>
    /// Looks up the coins field of the itemCoinage entry for the key (for example top_3) and
    /// returns it as an int. When the lookup gives null, the price is 0.
    /// </summary>
    private int getUnLockValue(string itemID)
    {
        int coins = 0;
        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            coins = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
        }
        return coins;
    }

    /// <summary>
    /// Sets the popup up for a player who can afford the item. It shows the cost question and hides
    /// the shortfall text, the coin store panel and the IAP text. Both lines are written in the
    /// current language, and any language not listed falls back to English.
    /// </summary>
    public void handleEnoughCoinText()
    {
        notenoughCoinText.gameObject.SetActive(false);
        coinRequiredText.gameObject.SetActive(true);
        ingameCoinStore.ingameStorePatch.SetActive(false);
        ingameCoinStore.IAPText.SetActive(false);
        if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.French)
        {
            coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            coinRequiredText.text = "Vous avez besoin de " + (GameDatas.unlockCost) + " pièces pour acheter cet article."
                                 + "Aimeriez-vous l'acheter?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.English)
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "You need " + (GameDatas.unlockCost) + " coins to buy this item. Would you like to buy it?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.German)
        {
            coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "Du brauchst " + (GameDatas.unlockCost) + " Münzen, um dieses Kleidungsstück zu kaufen. " +
                                   "Möchtest du es kaufen?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Italian)
        {
            coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            coinRequiredText.text = "Hai bisogno di " + (GameDatas.unlockCost) + " monete per acquistare questo oggetto."
                                   + "Vuoi acquistarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Spanish)
        {
            coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            coinRequiredText.text = "Necesitas " + (GameDatas.unlockCost) + " cmonedas para comprar este objeto.¿Quieres comprarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Portuguese)
        {
            coinBalanceText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            coinRequiredText.text = "Você precisa de " + (GameDatas.unlockCost) + " moedas para comprar este item."
                                   + "Você gostaria de comprá-lo?";
        }
        else
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "You need " + (GameDatas.unlockCost) + " coins to buy this item. Would you like to buy it?";
        }
    }

    /// <summary>
    /// Sets the popup up for a shortfall. It shows the in-game store panel with its coin packs and
    /// builds the same localized cost message, with English as the fallback.
    /// </summary>
    public void handleNotEnoughCoinText()
    {
        ingameCoinStore.ingameStorePatch.SetActive(true);
        ingameCoinStore.displayCoinPack();
        notenoughCoinText.gameObject.SetActive(true);
        coinRequiredText.gameObject.SetActive(false);
        if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.French)
        {
            coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            notenoughCoinText.text = "Vous avez besoin de "
                                    + (GameDatas.unlockCost) + " pièces pour acheter cet article." + "Aimeriez-vous l'acheter?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.English)
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "You need " + (GameDatas.unlockCost) + " coins to buy this item. Would you like to buy it?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.German)
        {
            coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "Du brauchst " + (GameDatas.unlockCost) + " Münzen, um dieses Kleidungsstück zu kaufen. "
                                    + "Möchtest du es kaufen?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Italian)
        {
            coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            notenoughCoinText.text = "Hai bisogno di " + (GameDatas.unlockCost) + " monete per acquistare questo oggetto." + "Vuoi acquistarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Spanish)
        {
            coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            notenoughCoinText.text = "Necesitas " + (GameDatas.unlockCost) + " cmonedas para comprar este objeto.¿Quieres comprarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameLanguage.Portuguese)
        {
            coinBalanceText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            notenoughCoinText.text = "Você precisa de "
                                    + (GameDatas.unlockCost) + " moedas para comprar este item." + "Você gostaria de comprá-lo?";
        }
        else
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "You need " + (GameDatas.unlockCost) + " coins to buy this item. Would you like to buy it?";
        }

        // The finished message is moved into the balance label and the shortfall label is emptied.
        // After this call, the balance label shows the cost question and no balance figure.
        coinBalanceText.text = notenoughCoinText.text;
        notenoughCoinText.text = string.Empty;
    }

    /// <summary>
    /// Closes this screen by unloading its additive scene, whose name must stay AssetPurchase.
    /// </summary>
    public void onCloseClick()
    {
        GameMethods.unloadAdditive("AssetPurchase");
    }

    /// <summary>
    /// For Store, loadAdditive loads no scene; it registers a 1000-coin reward callback and shows a
    /// rewarded video. The catch rethrows unchanged, so errors still reach the caller.
    /// </summary>
    public void openStore()
    {
        try
        {
            enoughCoinPopup.SetActive(false);
            GameMethods.loadAdditive("Store");
        }
        catch (System.Exception)
        {

            throw;
        }
    }

    /// <summary>
    /// Completes a purchase of GameDatas.currentItem at GameDatas.unlockCost without comparing the
    /// balance to the cost, so affordability is decided by the caller. It logs analytics first,
    /// then unlocks the stored row and deducts coins. It then updates counters and achievements,
    /// syncs the item to the cloud, rebuilds the grid and refreshes the coin labels.
    /// </summary>
    public void unlockSpecificItem()
    {
        GooglePlus.Achievement((RALVENIXGameConstants.IFS_SEE_WINNER));
        Debug.Log("Unlock Spesific item...");
        enoughCoinPopup.SetActive(false);
        // The key prefix before the first underscore selects the table searched below; for
        // example, dress_5 gives dress. Lower-casing makes that match case-insensitive.
        string[] tempstr = GameDatas.currentItem.Split('_');
        GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS,GAHelper.FIREBASE__PARAM_BUY_NOW,1);
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_CHAPTER_NAME, GAHelper.CHAPTER_STYLEEVENT);
			// EventCount is a string and must parse as an integer; otherwise the purchase stops
			// here before anything is unlocked or deducted.
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_LEVEL, int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_CHAPTER_NAME, GAHelper.CHAPTER_STYLEDIARY);
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_LEVEL, GameDatas.instance.contestId + 1);
		}


		GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_COIN_VALUE, GameDatas.unlockCost);
		GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_ASSET_ID, GameDatas.currentItem);
		// The coins count as bought when lifetime bought coins reach 80 percent of the price. With
		// a cost of 500, a BoughtCoin of 400 logs bought and 399 logs earned.
		if (RALVENIXGameConstants.BoughtCoin >= (GameDatas.unlockCost * 0.8f))
		{
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_COIN_SOURCE, "bought");
		}
		else
		{
			GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE__PARAM_COIN_SOURCE, "earned");
		}

		GAHelper.LogFireBaseEvent(GAHelper.FIREBASE_ASSETS, GAHelper.FIREBASE_BUYTHESEITEMS, RALVENIXGameConstants.BotLookAccessed, true);

		// Each case scans its table for the first row whose scoreMap equals the whole key, sets it
		// unlocked and writes it through the connection. A key with no matching row, or a prefix
		// with no case such as hair, stores nothing, yet the steps after the switch still deduct
		// coins and count the unlock.
		switch (tempstr[0].ToLower())
        {
            case "dress":
                foreach (DressTable temp in GameDatas.instance.dresses)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "top":
                foreach (TopTable temp in GameDatas.instance.tops)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "bottoms":
                foreach (PantTable temp in GameDatas.instance.pants)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "shoes":
                foreach (ShoeTable temp in GameDatas.instance.shoes)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "jewelry":
                foreach (JewelleryTable temp in GameDatas.instance.jewelleries)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "bag":
                foreach (BagTable temp in GameDatas.instance.bags)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "accessory":
                foreach (AccTable temp in GameDatas.instance.accessories)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "swim":
                foreach (BeachTable temp in GameDatas.instance.beachwears)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "prop":
                {
                    foreach (PropTable temp in GameDatas.instance.prop)
                    {
                        if (temp.scoreMap.Equals(GameDatas.currentItem))
                        {
                            temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                            GameDatas.instance.connection.Update(temp);
                            break;
                        }
                    }
                }
                break;
            case "eyes":
                foreach (EyesTable temp in GameDatas.instance.eyes)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            case "lips":
                foreach (LipsTable temp in GameDatas.instance.lips)
                {
                    if (temp.scoreMap.Equals(GameDatas.currentItem))
                    {
                        temp.lockState = RALVENIXGameConstants.KEY_VALUE_UNLOCK;
                        GameDatas.instance.connection.Update(temp);
                        break;
                    }
                }
                break;
            default:
                break;
        }

        GAHelper.spendVirtualCurrency(GameDatas.unlockCost, tempstr[0].ToLower());

		EvreToWrapper.instance.ConversionOnItemPurchased(GameDatas.currentItem, GameDatas.unlockCost, "in_game");

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), GameDatas.currentItem + "_" + GameDatas.unlockCost.ToString(), 1);
        }
        else
        {
            GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), GameDatas.currentItem + "_" + GameDatas.unlockCost.ToString(), 1);
        }

        // Balance, total spent and closet value all move by the same cost and are then mirrored to
        // user properties.
        RALVENIXGameConstants.coinBalance -= GameDatas.unlockCost;
        RALVENIXGameConstants.totalCoinSpent += GameDatas.unlockCost;
		RALVENIXGameConstants.totalClosetValue += GameDatas.unlockCost;
        GAHelper.UserProperty(RALVENIXGameConstants.TOTAL_COINS_SPENT, RALVENIXGameConstants.totalCoinSpent);
        GAHelper.UserProperty(RALVENIXGameConstants.TOTAL_COIN_BALANCE, RALVENIXGameConstants.coinBalance);
        GAHelper.UserProperty(RALVENIXGameConstants.TOTAL_CLOSET_VALUE, RALVENIXGameConstants.totalClosetValue);

        // lockedItemCount counts down toward the all-unlocked achievement while ItemUnlockCounter
        // counts up. The 100-unlock achievement is sent once, guarded by voteHundredDesign.
        RALVENIXGameConstants.lockedItemCount--;
        RALVENIXGameConstants.ItemUnlockCounter++;
        if (RALVENIXGameConstants.ItemUnlockCounter >= 100)
        {
            if (RALVENIXGameConstants.voteHundredDesign == false)
            {
                GooglePlus.Achievement((RALVENIXGameConstants.IFS_VOTE_100_DESIGNS));
                RALVENIXGameConstants.voteHundredDesign = true;
            }
        }
        Debug.Log("Increased Item Unlock Counter=>" + RALVENIXGameConstants.ItemUnlockCounter);
        GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);
        // This check runs on every purchase, so the all-garments achievement and unlockedAll are
        // set again for each purchase while the count stays at or below zero.
        if (RALVENIXGameConstants.lockedItemCount <= 0)
        {
            GooglePlus.Achievement((RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT));
            RALVENIXGameConstants.unlockedAll = true;
            Debug.Log("========================== UNLOCK ALL GARMENTS _ 2============================");
        }

        RALVENIXGameConstants.UpdateItemOnCloud(GameDatas.currentItem);

        // The item goes into the slot indexed by outfitUnlockCount before the increment, so the
        // array must have room for every unlock.
        RALVENIXGameConstants.unlockedOutfits[RALVENIXGameConstants.outfitUnlockCount] = GameDatas.currentItem;

        RALVENIXGameConstants.outfitUnlockCount++;
        // Rebuilds the grid so the tiles are recreated from the current data after the unlock was
        // stored.
        displayAllItems();

        coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString();
        // The profile label is updated whenever that page exists. Of the score, events and main
        // menu screens, only the first one found in that order is refreshed.
        if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (OnlineEventsListsManager.instance != null)
        {
            OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }
}
