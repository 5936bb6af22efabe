/*
 * Downloads promotional images for three JSON-described sequences (also-play entries, targeted
 * promotions and upsell offers), saves each one as a PNG file under the persistent data path, and
 * records the fetched URLs in PlayerPrefs so that an unchanged entry is skipped on a later run.
 * One instance is kept across scene loads. Awake parses the sequence JSON into shared static
 * fields and then starts the three fetch coroutines, each of which waits for Caching.ready and an
 * internet connection. Static flags report whether a sequence has an image fetched or already
 * cached, and incrementPromoCounter reads the promotion flag to decide when to load the promotion
 * pop-up scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class PromoCaching : MonoBehaviour
{
	/// <summary>
	/// Shared reference, set by the first instance to run Awake.
	/// </summary>
	public static PromoCaching promoCaching;
	private RawImage promoImage;
	/// <summary>
	/// Each flag is set true when an entry in its sequence downloads successfully or already
	/// matches its stored URL; nothing in this class sets these flags back to false.
	/// </summary>
	public static bool promoLoaded;
	public static bool upsellLoaded;
	public static bool alsoplayLoaded;
	public static string yoyoClickURL;
	
	
	/// <summary>
	/// Each dictionary maps a 1-based sequence index to PNG bytes. It is cleared before every add,
	/// so it holds at most the latest entry and serves only as the buffer for the file write.
	/// </summary>
	private Dictionary<int, byte[]> savedAlsoPlays = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedPromos = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedStoreUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedYoYoUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedOfferButtonUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedIngameOfferButtonUpsells = new Dictionary<int, byte[]>();
	
	private void Awake()
	{
		// The first instance survives scene loads and becomes the shared reference; any later
		// instance destroys its own game object.
		if (promoCaching == null)
		{
			DontDestroyOnLoad (gameObject);
			promoCaching = this;
		}
		else if (promoCaching != this)
		{
			Destroy (gameObject);
		}
		// The end-screen list and the promotion sequences are parsed before the fetch coroutines
		// start, because the fetches read them after waiting for the cache.
		GameDatas.instance.AlsoPlayData = JSON.Parse (RALVENIXGameConstants.endScreenAlsoPlay);
		PromotionsManager.PromotionSequence = JSON.Parse (PromotionsManager.PromotionSequenceData);
		PromotionsManager.UpsellSequence = JSON.Parse (PromotionsManager.UpsellIAPData);
		// These are started through the shared reference, so they run on the instance that
		// persists across scenes.
		StartCoroutine(promoCaching.FetchTargettedIAP());
		StartCoroutine(promoCaching.FatchDynamicPromo());
		StartCoroutine (FetchAlsoPlay());
	}
	private void Start()
	{

	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	void OnLevelLoaded(UnityEngine.SceneManagement.Scene s, LoadSceneMode mode){
	}

	/// <summary>
	/// Restarts only the upsell and promotion fetches; entries whose URL is already stored are
	/// skipped, so a repeat call downloads only changed entries.
	/// </summary>
	public void CheckForPromoCaching()
	{
		StartCoroutine(FatchDynamicPromo());
		StartCoroutine(FetchTargettedIAP());
	}

	/// <summary>
	/// Walks the keys "1" through Count in the also-play JSON. An entry whose image_url differs
	/// from the stored "_image_url"+i value is fetched, and an entry that matches, or fails the
	/// null check, counts as loaded.
	/// </summary>
	public IEnumerator FetchAlsoPlay()
	{
		// Yields one frame at a time until Unity's cache system reports ready.
		while (!Caching.ready) {
			yield return null;
		}
		if (GameDatas.instance.AlsoPlayData == null && GameDatas.instance.AlsoPlayData.Count == 0) {
			yield return null;
		}
		if (Application.internetReachability != NetworkReachability.NotReachable && GameDatas.instance.AlsoPlayData.Count > 0) {
			for (int i = 1; i <= GameDatas.instance.AlsoPlayData.Count; i++) {
				JSONNode currentPromotion = GameDatas.instance.AlsoPlayData [i.ToString ()];
				// Both sides use the node's ToString form, which is the same form stored on
				// success, so an unchanged entry compares equal and is not downloaded again.
				if (currentPromotion != null && PlayerPrefs.GetString ("_image_url" + i.ToString ()) != currentPromotion ["image_url"].ToString ()) {
					PlayerPrefs.SetString ("_image_url", currentPromotion ["image_url"].ToString ());

					WWW upsellImg = new WWW ((string)currentPromotion ["image_url"]);
					yield return upsellImg;
					// The click URL is requested and awaited, but its response is not read; only
					// the image request's error decides success.
					yield return new WWW ((string)currentPromotion ["click_url"]);
					// On an image error, nothing is stored for index i, so the entry is tried
					// again on the next run.
					if (string.IsNullOrEmpty (upsellImg.error)) {
						alsoplayLoaded = true;
						PlayerPrefs.SetString ("_image_url" + i.ToString (), currentPromotion ["image_url"].ToString ());
						PlayerPrefs.SetString ("_click_url" + i.ToString (), currentPromotion ["click_url"].ToString ());
						savedAlsoPlays.Clear ();
						// EncodeToPNG re-encodes the downloaded texture, so the saved file is PNG
						// whatever format the server sent.
						savedAlsoPlays.Add (i, upsellImg.texture.EncodeToPNG ());
						try
						{
							// A write failure is only logged; the URLs for this index have already
							// been stored above.
							File.WriteAllBytes (Application.persistentDataPath + "/alsoplay_" + i.ToString () + ".alsoplay", savedAlsoPlays [i]);
						}
						catch 
						{
							Debug.LogError ("CATCHHHHHH :KVCGL:");
						}
					} 
					else
						yield return null;
				}
				else
					alsoplayLoaded = true;
			}
		}
	}
    
	/// <summary>
	/// Follows the same pattern as FetchAlsoPlay for the promotion sequence, reading creative_url
	/// and promotion_url, storing them under "promo_creative_url"+i and "promo_click_url"+i, and
	/// writing promoImg_i.promo.
	/// </summary>
	public IEnumerator FetchTargettedIAP()
	{
		Debug.Log ("INSIDE IAP");
		while (!Caching.ready) {
			yield return null;
		}
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if (PromotionsManager.PromotionSequence == null && PromotionsManager.PromotionSequence.Count == 0) {
				yield return null;
			}
			for (int i = 1; i <= PromotionsManager.PromotionSequence.Count; i++) {
				JSONNode currentPromotion = PromotionsManager.PromotionSequence [i.ToString ()];
				if (currentPromotion != null && PlayerPrefs.GetString ("promo_creative_url" + i.ToString ()) != currentPromotion ["creative_url"].ToString ()) {
					
					PlayerPrefs.SetString ("promo_creative_url", currentPromotion ["creative_url"].ToString ());
					
					WWW promoImg = new WWW ((string)currentPromotion ["creative_url"]);
					yield return promoImg;
					yield return new WWW ((string)currentPromotion ["promotion_url"]);
					
					
					if (string.IsNullOrEmpty (promoImg.error)) {
						promoLoaded = true;
						PlayerPrefs.SetString ("promo_creative_url" + i.ToString (), currentPromotion ["creative_url"].ToString ());
						PlayerPrefs.SetString ("promo_click_url" + i.ToString (), currentPromotion ["promotion_url"].ToString ());
						savedPromos.Clear ();
						savedPromos.Add (i, promoImg.texture.EncodeToPNG ());
						try{
							// Any exception from the write is swallowed without logging.
							File.WriteAllBytes (Application.persistentDataPath + "/promoImg_" + i.ToString () + ".promo", savedPromos [i]);
						}
						catch{}
					} else {
						yield return null;
					}
				} else {
					promoLoaded = true;
				}
			}
		}
	}

	/// <summary>
	/// For each changed upsell entry, four image requests run one after another. Only the store
	/// image's error decides success, and on success all four URLs are stored and four files are
	/// written for index i.
	/// </summary>
	public IEnumerator FatchDynamicPromo()
	{
		while (!Caching.ready) {
			yield return null;
		}
		if (PromotionsManager.UpsellSequence == null && PromotionsManager.UpsellSequence.Count == 0) {
			yield return null;
		}
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if (PromotionsManager.UpsellSequence.Count > 0) {
				for (int i = 1; i <= PromotionsManager.UpsellSequence.Count; i++) {
					JSONNode currentPromotion = PromotionsManager.UpsellSequence [i.ToString ()];
					if (currentPromotion != null && PlayerPrefs.GetString ("upsell_creative_url" + i.ToString ()) != currentPromotion ["creative_url"].ToString ()) {
							
						WWW upsellImg = new WWW ((string)currentPromotion ["store_creative_url"]);
						yield return upsellImg;
						WWW offerbuttonImg1 = new WWW ((string)currentPromotion ["offer_button_creative_url"]);
						yield return offerbuttonImg1;
						WWW upsellyoyobuttonImg1 = new WWW ((string)currentPromotion ["upsellyoyo_creative_url"]);
						yield return upsellyoyobuttonImg1;
						WWW ingameuuyoyobuttonImg1 = new WWW ((string)currentPromotion ["ingame_offer_creative_url"]);
						yield return ingameuuyoyobuttonImg1;
					
							
						if (string.IsNullOrEmpty (upsellImg.error)) {
							upsellLoaded = true;
							PlayerPrefs.SetString ("upsell_store_creative_url" + i.ToString (), currentPromotion ["store_creative_url"].ToString ());
							PlayerPrefs.SetString ("offer_button_creative_url" + i.ToString (), currentPromotion ["offer_button_creative_url"].ToString ());
							PlayerPrefs.SetString ("upsell_yoyo_creative_url" + i.ToString (), currentPromotion ["upsellyoyo_creative_url"].ToString ());
							PlayerPrefs.SetString ("ingame_offer_creative_url" + i.ToString (), currentPromotion ["ingame_offer_creative_url"].ToString ());
							savedUpsells.Clear ();
							savedStoreUpsells.Clear ();
							savedYoYoUpsells.Clear ();
							savedOfferButtonUpsells.Clear ();
							savedIngameOfferButtonUpsells.Clear ();

							// If one texture encode throws, the adds after it are skipped. The
							// matching file write below then fails on the missing key, and its
							// catch ends the remaining writes.
							try
							{
								//store URL Saved
								savedStoreUpsells.Add (i, upsellImg.texture.EncodeToPNG ());
								
								//YoyoBegin URL Saved
								savedYoYoUpsells.Add (i, upsellyoyobuttonImg1.texture.EncodeToPNG ());
								
								//OfferButton URL Saved
								savedOfferButtonUpsells.Add (i, offerbuttonImg1.texture.EncodeToPNG ());
								
								//InGame offerbutton URL Saved
								savedIngameOfferButtonUpsells.Add (i, ingameuuyoyobuttonImg1.texture.EncodeToPNG ());
							}
							catch{}
						
							try{
								File.WriteAllBytes (Application.persistentDataPath + "/upsellStoreImg_" + i.ToString () + ".upsell", savedStoreUpsells [i]);
								File.WriteAllBytes (Application.persistentDataPath + "/upsellYoYoImg_" + i.ToString () + ".upsell", savedYoYoUpsells [i]);
								File.WriteAllBytes (Application.persistentDataPath + "/upsellIngameofferbuttonImg_" + i.ToString () + ".upsell", savedIngameOfferButtonUpsells [i]);
								File.WriteAllBytes (Application.persistentDataPath + "/upsellofferbuttonImg_" + i.ToString () + ".upsell", savedOfferButtonUpsells [i]);
							}
							catch{}
						} else {
							yield return null;
						}
					} else {
						upsellLoaded = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts one impression. The pop-up is shown only when the end-screen flag is set, the count
	/// has reached the remote threshold, showing is enabled (value 1) and a promotion is loaded.
	/// For example, with a threshold of 3, the third qualifying call shows it and resets the count
	/// to 0.
	/// </summary>
	public static void incrementPromoCounter()
	{
		PromotionsManager.IngameImpressionCounter++;

		if(PromotionsManager.isEndScreen && PromotionsManager.IngameImpressionCounter>=PromotionsManager.FirebaseImpressionCounter && PromotionsManager.FirebaseShowPromotion==1 && promoLoaded){
			// Wraps the sequence position back to 0 once it reaches the entry count, and counts
			// one full loop.
			if (PromotionsManager.PromotionCounter >= PromotionsManager.PromotionSequence.Count) {
				PromotionsManager.PromotionLoopCounter++;
				PromotionsManager.PromotionCounter = 0;
			}

			PromotionsManager.IngameImpressionCounter = 0;

			GameMethods.loadAdditive ("PromotionPopUp");
			// Clearing the end-screen flag blocks further pop-ups until other code sets it again.
			PromotionsManager.isEndScreen = false;
			RALVENIXGameConstants.isFloating= false;

		}
	}
    
}
