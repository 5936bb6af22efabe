/*
 * Lays out the store's coin-pack slots in the order a comma-separated config string gives, puts
 * packs with a special offer first, and shows each offer's coins, percentage and countdown. Start
 * fetches the offers; Shuffle hides every slot, reorders the names, then activates and positions
 * matching slots and calls SetupOfferIfAvailable per coin pack. SetupOfferIfAvailable appends a
 * scene index per offer, and Shuffle rebuilds the offer list so both lists line up by index;
 * RefreshEvreToOfferTimers walks them in step once a second. Facebook login grants a one-time coin
 * reward and, when its slot was shown, reruns Shuffle to drop that slot.
 */
using Firebase.Analytics;
using Stores;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MyGame;

public class StoreShuffle : MonoBehaviour
{
	/// <summary>
	/// Slot anchor positions, indexed by the positions Shuffle stores in the shared constants; it
	/// needs an entry for every index the order string can produce.
	/// </summary>
	public Vector2[] allSlotPositions;        

	public GameObject CoinAddedPanelWithFB;
	public GameObject canvas;

	public RectTransform slot_buyAll, slot_valuePack, slot_superSale, slot_hotDeal, slot_steal, slot_bargain, slot_budget, slot_noAds, slot_FB;

	public RectTransform special_offer,slot_moreOffer, otherPacks, MainHolder;

	/// <summary>
	/// Set in Start; the static LoginFailed and the login callbacks reach the slots through it, so
	/// they need Start to have run first.
	/// </summary>
	public static StoreShuffle instance;

	public Text[] noAdsTextArray;
	public Text[] playOfflineTextArray;
	// EvreTo Ow text Holder
	public Text[] timerText;
	public Text[] EVRETO_percentTxet;
	public GameObject removeAdsText;
	/// <summary>
	/// Offer-state and no-offer-state views for each coin pack, indexed by the scene index (0 to 6
	/// in Shuffle's calls); timerText uses the same index.
	/// </summary>
	public RectTransform[] GOWcoinpackOfferPack;
	public RectTransform[] noOffer;
	[SerializeField]
	GameObject[] expiredOverlays;
	List<SpecialOffer> allEvreToOffers;

	public Text FB_coinAmountToDisplay, succesullyFBLoginFirstPaneltxt;
    #region Fields
    public List<string> items = new List<string>();
	private List<int> sceneIndexesForEvreToOffers = new List<int>();
	#endregion

	int counter;
	/// <summary>
	/// Order matters: allEvreToOffers must be filled before Shuffle reads its Count.
	/// InvokeRepeating finds the timer method by its name string, so renaming
	/// RefreshEvreToOfferTimers stops the countdown without a compile error.
	/// </summary>
	void Start()
	{
		instance = this;
		handleNoAdText();
		HandlePrizeOfTheRewardAmount();
        allEvreToOffers = EvreToWrapper.instance.GetAllAvailableOffers();
        // Shuffle appends to this list, and RefreshEvreToOfferTimers pairs its entries by index with
        // allEvreToOffers.
        sceneIndexesForEvreToOffers.Clear();
        Shuffle();
        InvokeRepeating("RefreshEvreToOfferTimers", 0f, 1f);
    }

    /// <summary>
    /// Moves each slot position up by 150 units; every further call shifts them again.
    /// </summary>
    void tempFix()
	{
		for (int i = 0; i < allSlotPositions.Length; i++)
		{
			allSlotPositions[i].y += 150;
		}
	}
	/// <summary>
	/// Turning each label off and on again makes its components run their disable and enable
	/// handlers after the key changes.
	/// </summary>
	public void handleNoAdText()
	{

		for (int i = 0; i < noAdsTextArray.Length; i++)
		{

			noAdsTextArray[i].GetComponent<TextLocalize>().key = "noads";
			noAdsTextArray[i].gameObject.SetActive(false);
			noAdsTextArray[i].gameObject.SetActive(true);

		}
		removeAdsText.SetActive(false);

	}

	/// <summary>
	/// Only ever turns the slot on; hiding it is left to Shuffle and LoginSuccess.
	/// </summary>
	public void ShowFacebookAtFirstTimeInStore()
    {
		bool slotState = FBWrapper.IsFBInited && !FBWrapper.HasFBLoggedInFirstTime;
		if (slotState)
		{
			slot_FB.gameObject.SetActive(slotState);
		}
	}

	/// <summary>
	/// When the network check fails nothing else runs; an already logged-in user only gets a log
	/// line.
	/// </summary>
	public void OnClickFBInStore()
	{
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			GAHelper.LogFireBaseEvent("fb_connect", "tap_on_connect", "store", false);
			GAHelper.LogFireBaseEvent("fb_connect", "action", "sign_in_page_shown", true);
			Debug.Log("Cliked Huaa");
			if (!FBWrapper.IsFBLoggedIn)
				FBWrapper.instance.LoginWithBasicPermissions(LoginSuccess, LoginFailed);
				
			else
				Debug.Log("Cliked Else Huaa");
		}
	}
	public void LoginSuccess()
    {
		Debug.LogError(String.Format("FBWrapper --> LoginSuccess: User ID : {0}, Permissions : {1}, Client Token : {2}", FBWrapper.instance.UserId, string.Join(",", FBWrapper.instance.GrantedPermissions.ToArray()), Facebook.Unity.FB.ClientToken));
        GAHelper.LogFireBaseEvent("fb_connect", "source", "store", false);
        GAHelper.LogFireBaseEvent("fb_connect", "get_coins", RALVENIXGameConstants.CoinsAwardedOnFBLogin, true);
		// Read before anything changes, so the reshuffle below runs only when the connect slot was
		// on screen.
		var isSlotEnabled = instance.slot_FB.gameObject.activeSelf;

       
        // The flag makes the coin award happen once, and because it is set before Shuffle runs,
        // Shuffle drops connect_FB from the order.
        if (!FBWrapper.HasFBLoggedInFirstTime)
        {
            FBWrapper.HasFBLoggedInFirstTime = true;
            RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance + RALVENIXGameConstants.CoinsAwardedOnFBLogin;
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
            TextLocalization.manageLocalizedText(succesullyFBLoginFirstPaneltxt, RALVENIXGameConstants.CoinsAwardedOnFBLogin, "fb_reward_text");
			// Turning the canvas off and on re-runs its enable handlers before the reward panel
			// appears.
			canvas.SetActive(false);
			canvas.SetActive(true);
			CoinAddedPanelWithFB.SetActive(true);
			Debug.Log(" ::::: before "+ succesullyFBLoginFirstPaneltxt.text);
			Debug.Log(" ::::: after " + succesullyFBLoginFirstPaneltxt.text);
			GAHelper.LogFireBaseEvent("fb_sign_in_successfull", "popup", "shown", true);

		}
		Debug.Log("ISFBLOGEDIN::::"+ FBWrapper.HasFBLoggedInFirstTime);
		if (isSlotEnabled)
		{
			instance.slot_FB.gameObject.SetActive(false);
			instance.Shuffle();
		}
	
	}
    public void OffFBcoinAddedPanel()
    {
		CoinAddedPanelWithFB.SetActive(false);
		GAHelper.LogFireBaseEvent("fb_sign_in_successfull", "popup", "ok", true);
	}
	/// <summary>
	/// Builds the label from the reward constant, then passes it through AddCommaAfterSpecificDigit
	/// for display.
	/// </summary>
	public void HandlePrizeOfTheRewardAmount()
    {
		FB_coinAmountToDisplay.text = "" + RALVENIXGameConstants.CoinsAwardedOnFBLogin;
		FB_coinAmountToDisplay.text = GameDatas.instance.AddCommaAfterSpecificDigit(FB_coinAmountToDisplay.text);
		FB_coinAmountToDisplay.gameObject.SetActive(true);
	}
	/// <summary>
	/// Puts the connect slot back if a failed attempt left it hidden.
	/// </summary>
	public static void  LoginFailed()
    {
		var isSlotEnabled = instance.slot_FB.gameObject.activeSelf;
		if (!isSlotEnabled)
		{
			instance.slot_FB.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Hides every slot first, so each call starts from an empty layout; a slot missing from the
	/// order string stays hidden but still receives the position stored for it on an earlier run.
	/// </summary>
	public void Shuffle()
	{
		special_offer.gameObject.SetActive(false);
		slot_moreOffer.gameObject.SetActive(false);

		if (allEvreToOffers.Count > 0 && Application.internetReachability != NetworkReachability.NotReachable)
		{
			otherPacks.anchoredPosition=new Vector2(0f, 0f);
			MainHolder.sizeDelta = new Vector2(-70, 2030);
		}
		else
		{
			MainHolder.sizeDelta = new Vector2(-70, 2030);
			otherPacks.anchoredPosition = new Vector2(0f, 0f);
		}
		slot_buyAll.gameObject.SetActive(false);
		slot_valuePack.gameObject.SetActive(false);
		slot_superSale.gameObject.SetActive(false);
		slot_hotDeal.gameObject.SetActive(false);
		slot_steal.gameObject.SetActive(false);
		slot_bargain.gameObject.SetActive(false);
		slot_budget.gameObject.SetActive(false);
		slot_noAds.gameObject.SetActive(false);
		slot_FB.gameObject.SetActive(false);

		String orderData = RALVENIXGameConstants.StoreOrderData;
		Debug.Log("RALVENIXGameConstants.StoreOrderData::::" + RALVENIXGameConstants.StoreOrderData);
		// Splitting keeps empty entries, e.g. "a,,b" gives three names; empty and unknown names
		// fall into the non-offer group below.
		List<String> assetNames = orderData.Split(new String[] { "," }, StringSplitOptions.None).ToList();

		if (assetNames.Count > 0)
		{
			if (FBWrapper.HasFBLoggedInFirstTime)
            {
				// Remove drops only the first "connect_FB" entry.
				assetNames.Remove("connect_FB");
            }


			Dictionary<string, string> offersToProducts = new Dictionary<string, string>()
			{
				{ "store_buyall", "com.ralnovan.fashiondiva.coinpack6" },
				{ "store_valuepack", "com.ralnovan.fashiondiva.coinpack7" },
				{ "store_supersale", "com.ralnovan.fashiondiva.coinpack5" },
				{ "store_hotdeal", "com.ralnovan.fashiondiva.coinpack4" },
				{ "store_steal", "com.ralnovan.fashiondiva.coinpack3" },
				{ "store_bargain", "com.ralnovan.fashiondiva.coinpack2" },
				{ "store_budget", "com.ralnovan.fashiondiva.coinpack1" }
			};
			List<string> offerBased = new List<string>();
			List<string> nonOfferBased = new List<string>();
			// Stable partition: names whose product has an offer move to the front in their
			// original order, the rest follow. Example: "store_budget,store_hotdeal,store_noads"
			// with an offer only for the hotdeal product gives hotdeal, budget, noads.
			for (int i = 0; i < assetNames.Count; i++)
			{
				string asset = assetNames[i];
				if (string.IsNullOrEmpty(asset) || !offersToProducts.ContainsKey(asset))
				{
					nonOfferBased.Add(asset);
					continue;
				}
				if (EvreToWrapper.instance.GetSpecialOfferForProduct(offersToProducts[asset]) != null)
				{
					offerBased.Add(asset);
				}
				else
				{
					nonOfferBased.Add(asset);
				}
			}
			offerBased.AddRange(nonOfferBased);
			assetNames = offerBased;
			// Each case stores its slot's position i in the shared constants and, for coin packs,
			// passes a purchaseIDs index and a scene index to SetupOfferIfAvailable. store_noads
			// and store_moreoffers only record a position; their slots stay hidden.
			for (int i = 0; i < assetNames.Count; i++)
			{
				string asset = assetNames[i];
				switch (asset)
				{
					case "store_buyall":
						RALVENIXGameConstants.store_buyallPosition = i;
						slot_buyAll.gameObject.SetActive(true);
						SetupOfferIfAvailable(8, 5);
						break;
					case "store_valuepack":
						RALVENIXGameConstants.store_valuepackPosition = i;
						slot_valuePack.gameObject.SetActive(true);
						SetupOfferIfAvailable(9, 6);
						break;
					case "store_supersale":
						RALVENIXGameConstants.store_supersalePosition = i;
						slot_superSale.gameObject.SetActive(true);
						SetupOfferIfAvailable(5, 4);
						break;
					case "store_hotdeal":
						RALVENIXGameConstants.store_hotdealPosition = i;
						slot_hotDeal.gameObject.SetActive(true);
						SetupOfferIfAvailable(4, 3);
						break;
					case "store_steal":
						RALVENIXGameConstants.store_stealPosition = i;
						slot_steal.gameObject.SetActive(true);
						SetupOfferIfAvailable(3, 2);
						break;
					case "store_bargain":
						RALVENIXGameConstants.store_bargainPosition = i;
						slot_bargain.gameObject.SetActive(true);
						SetupOfferIfAvailable(2, 1);
						break;
					case "store_budget":
						RALVENIXGameConstants.store_budgetPosition = i;
						slot_budget.gameObject.SetActive(true);
						SetupOfferIfAvailable(1, 0);
						break;
					case "store_noads":
						RALVENIXGameConstants.store_noadsPosition = i;
						break;
					case "store_moreoffers":
						RALVENIXGameConstants.store_moreOfferPosition = i;
						break;
					// ShowFacebookAtFirstTimeInStore decides visibility; the position is stored
					// either way.
					case "connect_FB":
                        {
							ShowFacebookAtFirstTimeInStore();
							RALVENIXGameConstants.FB_SlotInStore = i;
						}

						break;

				}
			}

            // Places each fetched offer at its asset's position, so entry i pairs with the i-th
            // scene index SetupOfferIfAvailable appended, given that offer-backed names now lead
            // the list and purchaseIDs names the same products. Positions without an offer stay
            // null, and offers for unmapped products are dropped. In the example above, the
            // hotdeal offer lands at 0 beside scene index 3.
            SpecialOffer[] offersSorted = new SpecialOffer[allEvreToOffers.Count];
			for (int i = 0; i < allEvreToOffers.Count; i++)
			{
				SpecialOffer offer = allEvreToOffers[i];
				if (offer == null)
					continue;
				foreach (var kvp in offersToProducts)
				{
					if (kvp.Value == offer.product)
					{
						var pIndex = assetNames.IndexOf(kvp.Key);
						if (pIndex > -1)
						{
							offersSorted[pIndex] = offer;
						}
					}
				}
            }
			allEvreToOffers = offersSorted.ToList();

		}



		// Applied to every slot, hidden or not, so each stored position must be a valid index into
		// allSlotPositions.
		slot_buyAll.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_buyallPosition];
		slot_valuePack.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_valuepackPosition];
		slot_superSale.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_supersalePosition];
		slot_hotDeal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_hotdealPosition];
		slot_steal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_stealPosition];
		slot_bargain.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_bargainPosition];
		slot_budget.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_budgetPosition];
		slot_noAds.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_noadsPosition];
		slot_moreOffer.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_moreOfferPosition];
		slot_FB.anchoredPosition = allSlotPositions[RALVENIXGameConstants.FB_SlotInStore];

	}

    /// <summary>
    /// Looks up the product at purchaseIDs[index]; without an offer it returns and leaves that
    /// pack's views untouched.
    /// </summary>
    private void SetupOfferIfAvailable(int index, int sceneIndex)
    {
		string product = RALVENIXGameConstants.purchaseIDs[index];
        SpecialOffer offerForThis = EvreToWrapper.instance.GetSpecialOfferForProduct(product);
		if (offerForThis == null)
        {
			return;
        }

			DateTime endAt = offerForThis.finishedAt;
			DateTime serverTime = DateTime.Now;
        // Appended in the order Shuffle visits the packs, which is the order
        // RefreshEvreToOfferTimers pairs with allEvreToOffers.
        sceneIndexesForEvreToOffers.Add(sceneIndex);

        RectTransform evreToOfferPack = GOWcoinpackOfferPack[sceneIndex];
        RectTransform evreToNoOfferPack = noOffer[sceneIndex];
        
		evreToOfferPack.gameObject.SetActive(true);
		evreToNoOfferPack.gameObject.SetActive(false);

		// With a factor of 1 the offer view is shown but its coin and percentage texts are left as
		// they are.
		if (!Mathf.Approximately(offerForThis.countFactor, 1))
		{
			int basicCoinValue = GameDatas.instance.GetBasicCoinValue(product);
			Text coinTextOffered = evreToOfferPack.transform.Find("CoinsText").GetComponent<Text>();
			Text coinValueText = evreToNoOfferPack.transform.Find("CoinsText").GetComponent<Text>();

			// Example: 1000 basic coins at factor 1.5 gives 1500, shown with group separators by
			// "N0", and the percentage label reads 50%.
			coinTextOffered.text = Mathf.RoundToInt(basicCoinValue * offerForThis.countFactor).ToString("N0");

			Text percentage = evreToOfferPack.transform.Find("PercentageTxt").GetComponent<Text>();
			float percent = (offerForThis.countFactor - 1) * 100;
			percentage.text = percent.ToString() + "%";

			Text coinTextOfferStriked = evreToOfferPack.transform.Find("CoinsTextOffer").GetComponent<Text>();
			// The struck-through amount is copied from the no-offer view's coin text, so that view
			// must already show the base amount.
			coinTextOfferStriked.text = GameDatas.instance.StrikeThrough(coinValueText.text);

			DisplayOfferAvalable(sceneIndex, offerForThis);
		}
	}

    /// <summary>
    /// Stops at the shorter list, so an extra offer or scene index is skipped rather than read out
    /// of range.
    /// </summary>
    private void RefreshEvreToOfferTimers()
    {
		int count = Mathf.Min(allEvreToOffers.Count, sceneIndexesForEvreToOffers.Count);
		for (int i = 0; i < count; i++)
		{
			DisplayOfferAvalable(sceneIndexesForEvreToOffers[i], allEvreToOffers[i]);
		}
	}
	public void DisplayOfferAvalable(int index, SpecialOffer offer)
	{
		// Null entries are the gaps Shuffle leaves at positions without an offer.
		if(offer==null)
			return;

		//Display the timer
		Text evreToTimetText = timerText[index];
		GameObject overlay = expiredOverlays[index];

		string displayText = string.Empty;

		// An expired offer swaps back to the plain pack and leaves the timer text at its last
		// value.
		if (offer.IsExpired())
		{
			GOWcoinpackOfferPack[index].gameObject.SetActive(false);
			noOffer[index].gameObject.SetActive(true);
		}
        else
        {
			var timeRemaining = offer.TimeRemaining;
            // More than a day left shows whole days only, e.g. 2 days 5 hours gives "2 Days";
            // otherwise 2 h 5 min 9 s gives "02:05:09".
            if (timeRemaining.Days > 0)
            {
				displayText = string.Concat(timeRemaining.Days, timeRemaining.Days <= 1 ? " Day" : " Days");
            }
			else
            {
				displayText = string.Format("{0:00}:{1:00}:{2:00}", timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
            }

			evreToTimetText.text = displayText;
			evreToTimetText.gameObject.SetActive(true);
		}
	
	}
}
