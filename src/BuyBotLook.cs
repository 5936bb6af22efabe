/*
 * Drives one shop thumbnail. initObject reads the item's name and unlock state to choose where its
 * picture loads from and whether it shows a price, an owned mark or nothing, then wires the button
 * click to match. Clicks reach purchaseItem or showFreeTag, which clear every thumbnail's
 * selection mark through AssetPurchase.instance, highlight this one and toggle that instance's
 * popups. purchaseItem relies on the id and cost that initObject stores at its end.
 */
using System;

public class BuyBotLook : UnityEngine.MonoBehaviour {
    // -- [UI / Public] --
    public UnityEngine.UI.Image itemImage;
    public UnityEngine.UI.Image ownedPatch;
    public UnityEngine.UI.Image coinPatch;
    public UnityEngine.UI.Image selectionPatch;
    public UnityEngine.UI.Text coins;

    // -- [Private/Internal Environment State ] --
    private Table table;
    private String itemId;
    private UnityEngine.RectTransform thisObject;
    private int coinToUnlock;
    private UnityEngine.UI.Button button;

    #region Unity State
    private void Start() {
        thisObject = gameObject.GetComponent<UnityEngine.RectTransform>();
    }
    #endregion

    // --- (Actions :: full invocation ) ---
    #region Actions
    public void removeSelection()
    {
        // Hides the direct child named "selection" on each thumbnail listed by AssetPurchase.
        // GetComponentInChildren also searches the object itself, so it returns the thumbnail's
        // own Transform and Find looks one level below it.
        foreach(UnityEngine.GameObject itemsGameObject in AssetPurchase.instance.thumbnailsGameObject)
        {
            UnityEngine.Transform childTransform = itemsGameObject.GetComponentInChildren<UnityEngine.Transform>().Find("selection");
            childTransform.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Data
    /// <summary>
    /// Handles items that are neither coin-unlocked nor priced: highlights this thumbnail alone and
    /// swaps the coin popup for the free-item tag.
    /// </summary>
    public void showFreeTag () {
        removeSelection();
        selectionPatch.gameObject.SetActive(true);

        if(AssetPurchase.instance != null) {
            AssetPurchase.instance.enoughCoinPopup.SetActive(false);
            AssetPurchase.instance.freeItemTag.SetActive(true);
        }
    }

    public void purchaseItem () {
        removeSelection();
        selectionPatch.gameObject.SetActive(true);

        if(AssetPurchase.instance != null) {
           AssetPurchase.instance.freeItemTag.SetActive(false);
        }

        GameDatas.unlockCost = coinToUnlock;
        GameDatas.currentItem = itemId;


        // An equal balance counts as enough. With cost 50 and balance 50 the else branch runs and
        // the buy-now button is shown; only a cost of 51 or more hides it.
        if(coinToUnlock > RALVENIXGameConstants.coinBalance) {
            if (AssetPurchase.instance != null) {
                AssetPurchase.instance.enoughCoinPopup.SetActive(true);
                AssetPurchase.instance.buyNowButton.SetActive(false);
                AssetPurchase.instance.handleNotEnoughCoinText();
            }
        } else {
            if (AssetPurchase.instance != null) {
                AssetPurchase.instance.enoughCoinPopup.SetActive(true);
                AssetPurchase.instance.handleEnoughCoinText();
                AssetPurchase.instance.buyNowButton.SetActive(true);
            }
        }
    }

    public void initObject(String itemName, int unlockCoin, String thumbLocation) {
        // Names take the form type_..._index. For "top_12", the first piece "top" selects the
        // count and the last piece parses to 12; a non-numeric last piece makes int.Parse throw.
        String[] itemTypeAndIndex = itemName.Split('_');
        int itemIndex = int.Parse(itemTypeAndIndex[itemTypeAndIndex.Length-1]);
        String itemType = itemTypeAndIndex[0];
        switch (itemType)
        {
            case "top":
                InGameScript.availableItem = RALVENIXGameConstants.topCount;
                break;
            case "bottoms":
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
                InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
                break;
            case "shoes":
                InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
                break;
            case "bag":
                InGameScript.availableItem = RALVENIXGameConstants.bagCount;
                break;
            // An unrecognised type leaves the static availableItem at whatever an earlier call
            // set.
            default:
                break;
        }

        // Indexes up to the type's count load through ResourceLoader.Load, and higher ones load
        // from persistent storage. For example, with topCount at 20, "top_20" loads as a resource
        // and "top_21" loads from file.
        if(itemIndex <= InGameScript.availableItem){
            itemImage.sprite = ResourceLoader.Load(thumbLocation);
        }else{
            itemImage.sprite = ResourceLoader.loadPersistantFile(thumbLocation, null);
        }

        if(itemImage.sprite == null) {
            gameObject.SetActive(false);
        }

        button = GetComponent<UnityEngine.UI.Button>();


        // Three states follow. Locked with a positive price shows the price and buys on click.
        // Coin-unlocked shows the owned mark and clears the click handlers. Otherwise the item is
        // free and shows the free tag on click.
        if(!UserPrefs.isItemUnlockedByCoin(itemName) && unlockCoin > 0) {
            coins.text = unlockCoin.ToString();
            button.onClick.AddListener(() => { purchaseItem(); });

            ownedPatch.gameObject.SetActive(false);
            coinPatch.gameObject.SetActive(true);
        } else if(UserPrefs.isItemUnlockedByCoin(itemName)) {
            coins.text = string.Empty;

            ownedPatch.gameObject.SetActive(true);
            coinPatch.gameObject.SetActive(false);

            button.onClick.RemoveAllListeners();
        }else{
            coins.text = string.Empty;

            ownedPatch.gameObject.SetActive(false);
            coinPatch.gameObject.SetActive(false);
            button.onClick.AddListener(() => { showFreeTag(); });
        }
        itemId = itemName;
        coinToUnlock = unlockCoin;
    }
    #endregion
}
