/*
 * Runs the opponent search screen. Start fills the player and event panels from static values that
 * SetPlayerDetails and SetEventDetails stored earlier, then cycles bot portraits on a repeating
 * timer. After a fixed number of ticks it settles on a portrait and a random name. It stores them
 * for GetUserImage and GetUserName and enables the start button. Cancelling stops the timer and
 * unloads the search scene, and Update moves to gameplay once downloads finish behind the loading
 * popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI ;
using MyGame;


public class SearchOpponent : MonoBehaviour {

	public Image userImage;
	public Image playerImage;
	public Image eventHeader;

	public Text userName;
	public Text playerName;
	public Text eventName;
	public Text eventDescription;
	public Text eventWinAmount;
	public Text eventTimer;

	public Button btnStart;

	public Text loadingHeaderText;
	public Sprite[] botUserImagePool;
	public string[] botUserNamePool;
	public Image refreshImage;
	public Image loadHeaderImg;

	/// <summary>
	/// Timer ticks before the shuffle stops. With the 0.5 s delay and 0.1 s period set in Start,
	/// the seventh tick lands at about 1.1 s.
	/// </summary>
	const int shuffleCap = 7;
	int shuffleCount;
	int startIndex;

	/// <summary>
	/// These are static, so the chosen opponent stays readable after this scene closes. Until a
	/// search finishes they hold null or the previous search's choice.
	/// </summary>
	static Sprite finalUserImage;
	static string finalUserName;

	static Sprite mainPlayerSprite;
	static string mainPlayerName;

	static Sprite mainEventSprite;
	static string mainEventName;
	static string mainEventDesc;
	static string mainEventTime;
	static string mainWinAmt;
	public GameObject loadingPopup;
    public string[] botUserNamePool2;


   
    void Start() {

        RALVENIXGameConstants.AppRatorShown = false;
        RALVENIXGameConstants.PNSPopupShown = false;

        startIndex = Random.Range(0, botUserImagePool.Length);

		btnStart.interactable = false;
		refreshImage.gameObject.SetActive(true);
		InvokeRepeating("CallShuffle", 0.5f, 0.1f);

		if(mainPlayerSprite != null)
		{
			playerImage.sprite = mainPlayerSprite;
		}

		playerName.text = mainPlayerName;


		eventHeader.sprite = mainEventSprite;

		eventName.GetComponent<TextLocalize>().key = "mp_eventname_"+mainEventName;
		eventDescription.GetComponent<TextLocalize>().key = "mp_eventdescription_"+mainEventDesc;
		
		// Deactivating and reactivating each text re-runs OnEnable on its components, so
		// TextLocalize sees the key assigned just above.
		eventName.gameObject.SetActive(false);
		eventName.gameObject.SetActive(true);
		eventDescription.gameObject.SetActive(false);
		eventDescription.gameObject.SetActive(true);

		eventWinAmount.text = mainWinAmt;
		eventTimer.text = mainEventTime;

		if(eventHeader.sprite == null)
		{
			loadingHeaderText.gameObject.SetActive(true);
			loadHeaderImg.gameObject.SetActive(true);
		}
		else
		{
			loadingHeaderText.gameObject.SetActive(false);
			loadHeaderImg.gameObject.SetActive(false);
		}

		PRISATORGameJUCall.GetInstance ().logi ("SearchOpponent Start 11 this.botUserImagePool.Length:" + this.botUserImagePool.Length);
		PRISATORGameJUCall.GetInstance ().logi ("SearchOpponent Start 22 this.botUserNamePool.Length:" + this.botUserNamePool.Length);
		this.botUserNamePool2 = new string[] {
            "饕餮少女",
            "一夜奈良山",
            "若即若离",
            "超甜的布丁",
            "稳走感情路",
            "陪你演戏",
            "伸手挽明月",
            "听梦的风尘女",
            "牛奶煮萝莉",
            "君心似我心",
            "风里有诗句",
            "陈情匿旧酒",
            "杯酒挽歌",
            "梦在深巷",
            "被风吹过灼思",
            "暮色上浓妆",
            "独留清风",
            "醉南馆潇湘",
            "绿水无忧",
            "指上菁芜",
            "嘴角的樱桃汁",
        };
        // Names come from this fixed list, replacing any set in the inspector. ShuffleUsers reads
        // botUserNamePool2 directly.
        this.botUserNamePool = botUserNamePool2;
    }

	void CallShuffle()
	{
		shuffleCount++;
		// Advance and wrap the portrait index. With 5 portraits, index 4 becomes 5 and resets to
		// 0.
		startIndex++;
		if(startIndex >= botUserImagePool.Length)
		{
			startIndex = 0;
		}
		ShuffleUsers(startIndex);
	}

	void ShuffleUsers(int index)
	{
		userImage.gameObject.SetActive(true);
		refreshImage.gameObject.SetActive(false);

		userImage.sprite = botUserImagePool[index];

		// On the capping tick the timer stops and the opponent is fixed. The name is drawn
		// independently of the portrait.
		if(shuffleCount == shuffleCap)
		{
			CancelInvoke("CallShuffle");
			btnStart.interactable = true;
			refreshImage.gameObject.SetActive(false);
			userName.text = botUserNamePool2[Random.Range(0,botUserNamePool2.Length)];
			finalUserName = userName.text;
			finalUserImage = botUserImagePool[index];
		}
	}

	public void CallGameplayScene()
	{

		GAHelper.LogFireBaseEvent ("start_level", "chapter_name", "style_events", false);
		// The level is the event count plus one, so "4" logs 5. int.Parse throws if the count is
		// not numeric.
		GAHelper.LogFireBaseEvent ("start_level", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
		GAHelper.LogFireBaseEvent ("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
		GAHelper.LogFireBaseEvent ("start_level", "source", RALVENIXGameConstants.LEVELSTARTSOURCE, false);
		GAHelper.LogFireBaseEvent ("start_level", "event_name",eventName.text+"", true);


		System.IO.Directory.Exists (Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName);

		if (EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK"))
		GameMethods.changeScene("Ingame", MyGame.MenuStates.OnlineContestMenu.ToString(), "Scene");

	}

	public void CancelFindingOpponent()
	{
		CancelInvoke("CallShuffle");
		// Stops the shuffle timer, then unloads the search scene. When
		// PromotionsManager.isEndScreen is set, the back button action also runs.
		SceneManager.UnloadSceneAsync ("OpponentSearch");
        if (PromotionsManager.isEndScreen)
        {
            BackButtonScript.instance.backButtonPressed();
        }
        
		
	}

	public static Sprite GetUserImage()
	{
		return finalUserImage;
	}

	public static string GetUserName()
	{
		return finalUserName;
	}

	public static void SetPlayerDetails(Sprite pImg, string pName)
	{

		// A null sprite leaves the stored one in place, so Start keeps the image already on
		// playerImage.
		if(pImg!= null)
		{
			mainPlayerSprite = pImg;
		}

		mainPlayerName = "你";
	}

	public static void SetEventDetails(string eName, string eDesc, string winAmt, string time, Sprite eSprite)
	{
		mainEventName = eName;
		mainEventDesc = eDesc;
		mainWinAmt = winAmt;
		mainEventTime = time;
		mainEventSprite = eSprite;

	}

	public void Update()
	{
		// Checked every frame: once the loading popup is showing and assets report downloaded, the
		// level is marked started and the gameplay scene loads.
		if(loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded)
		{
			UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
			GameMethods.changeScene("Ingame",MyGame.MenuStates.OnlineContestMenu.ToString(),"Scene");
		}
	}
	/// <summary>
	/// Disabling the object also stops the shuffle.
	/// </summary>
	void OnDisable(){
        CancelInvoke("CallShuffle");
	}
}
