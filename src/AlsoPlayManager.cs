/*
 * Drives the end-screen cross-promotion. On Start it either hides both banners, or shows a
 * fallback banner with the built-in Android sprite when offline or when promos aren't loaded.
 * Otherwise it follows a five-step sequence that picks between a cached promo image and an in-app
 * offer. showAlsoPlay cycles through three JSON entries and loads the matching image file from
 * persistent storage, and openPromotedApp later uses the same counter to pick the click URL. The
 * static counters carry the rotation from one end screen to the next.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlsoPlayManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently woken instance, so other scripts reach the active end
	/// screen through it.
	/// </summary>
	public static AlsoPlayManager instance;
	public RawImage AlsoPlayRawImage_SinglePlayer;
	public RawImage AlsoPlayRawImage_MultiPlayer;
	public const string ALSOPLAY_PROMOTION = "alsoplay";
	public const string IAP_PROMOTION = "iap";
	public string imageURL, campaign;
	/// <summary>
	/// Static, so both rotations survive scene reloads. AlsoPlayCounter is -1 for the fallback
	/// banner and holds 1 to 3 after a promo is shown; EndScreenCounter indexes AlsoPlaySeq.
	/// </summary>
	public static int AlsoPlayCounter, EndScreenCounter;
	public GameObject more_game_offline, more_game_online;
	public Sprite AndroidAlsoPlay, IOSAlsoPlay;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Applied first so the fallback path already has a texture; showAlsoPlay may later replace
		// one of them.
		changeHardcodedAlsoPlay();
		// Keeps the sequence index within 0 to 4: after step 4 runs, the next Start wraps it back
		// to 0.
		if (EndScreenCounter >= 5)
		{
			EndScreenCounter = 0;
		}
		// When inRENVOLINProgram is set, both banners stay hidden and neither counter moves.
		if (RALVENIXGameConstants.inRENVOLINProgram)
		{
			AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(false);
			AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(false);
		}
		else
		{
			if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK") && PromoCaching.alsoplayLoaded)
			{
				// A value matching neither constant enters no case, but the step still advances
				// below.
				switch (RALVENIXGameConstants.AlsoPlaySeq[EndScreenCounter])
				{
					case ALSOPLAY_PROMOTION:
						more_game_offline.SetActive(true);
						more_game_online.SetActive(true);
						AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(true);
						AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(true);
						showAlsoPlay();
						break;
					case IAP_PROMOTION:
						more_game_offline.SetActive(false);
						more_game_online.SetActive(false);
						AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(false);
						AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(false);
						EndScreenOffer.instance.SelectOfferSequence();
						break;
				}
				EndScreenCounter++;
			}
			else
			{
				AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(true);
				AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(true);
				// -1 makes openPromotedApp use the hardcoded URL and makes the next showAlsoPlay
				// start again from entry 1.
				AlsoPlayCounter = -1;
				campaign = "intf_in_fd_android_offline";
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "action", "shown", false);
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", ALSOPLAY_PROMOTION, campaign, false);
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), false);
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
				}
				else
				{
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), false);
					GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", GameDatas.instance.contestId + 1, true);
				}
			}
		}
	}

	public void changeHardcodedAlsoPlay()
	{
		AlsoPlayRawImage_MultiPlayer.texture = AndroidAlsoPlay.texture;
		AlsoPlayRawImage_SinglePlayer.texture = AndroidAlsoPlay.texture;
	}

	public void showAlsoPlay()
	{
		GameDatas.instance.AlsoPlayData = SimpleJSON.JSON.Parse(RALVENIXGameConstants.endScreenAlsoPlay);
		if (PromoCaching.alsoplayLoaded)
		{
			// Entries are keyed "1" to "3". Counter 0 reads "1" and then becomes 1; a counter of 3
			// or -1 wraps to 0, so the fourth show reads "1" again.
			if (AlsoPlayCounter >= 3 || AlsoPlayCounter == -1)
			{
				AlsoPlayCounter = 0;
			}
			imageURL = GameDatas.instance.AlsoPlayData[(AlsoPlayCounter + 1).ToString()]["image_url"];

			campaign = GameDatas.instance.AlsoPlayData[(AlsoPlayCounter + 1).ToString()]["campaign"];
			string[] fileNameSplit = imageURL.Split('/');
			string filePath = System.IO.Path.Combine(Application.persistentDataPath, "alsoplay_" + (AlsoPlayCounter + 1)+".alsoplay");

			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "action", "shown", false);
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", ALSOPLAY_PROMOTION, campaign, false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_events", false);
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), false);
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);

			}
			else
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_diary", false);
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), true);
				GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", GameDatas.instance.contestId+1, true);
			}

			if (System.IO.File.Exists(filePath))
			{
				byte[] Bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/alsoplay_" + (AlsoPlayCounter + 1) + ".alsoplay");
				// LoadImage resizes this 1x1 placeholder to the decoded image's size, and
				// SetNativeSize then fits the RawImage to it.
				Texture2D tex = new Texture2D(1, 1);
				tex.LoadImage(Bytes);
				// Only the panel for the current mode gets the downloaded image; the other keeps
				// the built-in sprite.
				if (GameDatas.instance.onlineContest)
				{
					AlsoPlayRawImage_MultiPlayer.texture = tex;
					AlsoPlayRawImage_MultiPlayer.SetNativeSize();
				}
				else
				{
					AlsoPlayRawImage_SinglePlayer.texture = tex;
					AlsoPlayRawImage_SinglePlayer.SetNativeSize();
				}
			}
			else
			{
				Debug.LogError("ERROR LOADING ALSOPLAY.");
			}
		}
		// After this, the counter equals the key that was just shown, which openPromotedApp relies
		// on.
		AlsoPlayCounter++;
	}

	public void openPromotedApp()
	{
		string appUrl = string.Empty;
		if (AlsoPlayCounter == -1)
		{
			appUrl = RALVENIXGameConstants.HARDCODED_ALSOPLAY_URL;
		}
		else
		{
			// showAlsoPlay read key counter+1 and then incremented, so this key names the entry
			// currently on screen.
			appUrl = GameDatas.instance.AlsoPlayData[AlsoPlayCounter.ToString()]["click_url"];
		}
		GAHelper.LogFireBaseEvent("alsoplay_endscreen", "action", "tap", false);
		GAHelper.LogFireBaseEvent("alsoplay_endscreen", ALSOPLAY_PROMOTION, campaign, false);
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_events", false);
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), false);
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
		}
		else
		{
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "event_name", InGameScript.instance.EventName.ToString(), false);
			GAHelper.LogFireBaseEvent("alsoplay_endscreen", "level", GameDatas.instance.contestId + 1, true);
		}
		// The tap is logged before this check, so taps made while offline are still counted.
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(appUrl);
		}
	}
}
