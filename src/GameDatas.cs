using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Scripting;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Xml;
using System.Xml.XPath;

public class GameDatas : MonoBehaviour
{
    static public GameDatas instance;
    public  SQLiteConnection conn;
    public CanvasOptions sideCanvasSelected;
    public CanvasCategory lowerCanvasSelected;
    public int contestId;     
	public int SinglePlayerEventID;
    public int MultiPlayerEventID;
    public String eventName;
    public String eventDescription;
    private bool _onlineContest = false;
    public bool onlineContest {
	      get { return _onlineContest;
		}
            set { if (value != _onlineContest) {
                     _onlineContest = value;
                     EvreToWrapper.instance.UpdateEvreToUserProfile();
                   }   
            }
	}
    public string onlineInGameBG;
    public XmlNodeList xmls;
    public XmlNodeList OnlineXML;
    public XmlNodeList resultXML;
    public XmlNodeList progressXML;
    public XmlNodeList OfflineXML;
    public List<Table>[] BotLook;
    public List<Table>[] purchasableItems;

    public static bool HEADERNOTLOADED = false;
    public float myCurrentScore;
    public float botScore;
    public JSONNode bot_score_controller;
    public JSONNode AlsoPlayData;
    public JSONNode multiplayer_eventheader_map;
    public JSONNode multiplayer_bg_map;
    public JSONNode singleplayer_levelOrder;
    public JSONNode dressCords;
    public JSONNode itemCoinage;
    public JSONNode coinMultiplier;
    public JSONNode multiplayerCoinMultiplier;
    public JSONNode offlineOutFitCategory;
    public JSONNode multiplayerOutFitCategory;
    public JSONNode specialEventData;
    public JSONNode scoreMultiplier;
    public JSONNode multiplayerScoreMultiplier;
    public JSONNode multiplayerOfflineScoreMap;
    public JSONNode StoreOrder;
    public JSONNode feedbackButton;
    public JSONNode feedbackPopup;
    public JSONNode multiplayer_levelOrder;
    [SerializeField]
    public TextAsset dbFile;

    [SerializeField]
    public TextAsset bot_score_controller_text;
    [SerializeField]
    public TextAsset multiplayer_eventheader_map_text;
    [SerializeField]
    public TextAsset multiplayer_bg_map_text;
    [SerializeField]
    public TextAsset singleplayer_levelOrder_text;
    [SerializeField]
    public TextAsset multiplayer_levelOrder_text;
    [SerializeField]
    public TextAsset multiplayerOfflineScoreMapText;
    [SerializeField]
    public TextAsset dressCoordsText;        
    [SerializeField]
    public TextAsset itemLayerText;
    [SerializeField]
    public TextAsset itemCoinageText;
    [SerializeField]
    public TextAsset coinMultiplierText;  
    [SerializeField]
    public TextAsset multiplayerCoinMultiplierText;
    [SerializeField]
    public TextAsset offlineOutFitCategoryText;
    [SerializeField]
    public TextAsset multiplayerOutFitCategoryText;
    [SerializeField]
    public TextAsset specialEventDataText;          
    [SerializeField]
    public TextAsset scoreMultiplierText;  
    [SerializeField]
    public TextAsset multiplayerScoreMultiplierText;  

    public static TextAsset itemMainLayer;
    public static XMLNode LayerXML;      
    public string flashPath;
    public string flashDBPath;
    public int MultiplayerOfflineScoreMapId;
    public int MultiplayerIndex = 0;
    public int timeSpent;
	public string EventCount = "0";
	public Sprite[] OnlinelevelHeaderImageArr = new Sprite[100];
    public static string _selectedLang = string.Empty;
    public  String isSpecialEvent;
    public String[] recommended;
    public String[] mustHave;

    AudioListener audioList;
    public static bool isSetting;

    public Dictionary<string, Image> profileImageMapping;
    public Dictionary<string, Image> onlineImageMapping;
    public  Dictionary<int, Sprite> onlineWinner;
	public  Dictionary<int, Sprite> onlineVoting;
    public  Dictionary<int,string> playedEventSort;
    public int OnlineEventPlayedCount = 0;
    /// <summary>
    /// Number of online contests; MultiPlayerLevelsPlayed stops at the same 100.
    /// </summary>
    public static int TOTAL_MULTIPLAYER_LEVLES_COUNT = 100;
    public List<int> replayedLevelIndex = new List<int>();
    /// <summary>
    /// Style diary levels played, as counted in RALVENIXGameConstants.LevelsPlayed.
    /// </summary>
    public int TotalLevelsPlayed
    {
        get { return RALVENIXGameConstants.LevelsPlayed; }
    }
    /// <summary>
    /// Stored scores of style diary levels 0 to TotalLevelsPlayed - 1, read anew on each use.
    /// </summary>
    public float[] levelsPlayedSPScores
    {
        get
        {
            float[] scores = new float[TotalLevelsPlayed];
            for (int i = 0; i < scores.Length; i++)
                scores[i] = new EventInfo(MyGame.EventCategory.StyleDiary, i).score;
            return scores;
        }
    }
    public SQLiteConnection connection;
    public IEnumerable<DressTable> dresses;
    public IEnumerable<AccTable> accessories;
    public IEnumerable<BagTable> bags;
    public IEnumerable<BeachTable> beachwears;
    public IEnumerable<HairTable> hairs;
    public IEnumerable<JewelleryTable> jewelleries;
    public IEnumerable<PantTable> pants;
    public IEnumerable<ShoeTable> shoes;
    public IEnumerable<TopTable> tops;
    public IEnumerable<PropTable> prop;
    public IEnumerable<EyesTable> eyes;
    public IEnumerable<LipsTable> lips;
    public List<string> pastUnlockedItemArr;
   
    public static int unlockCost;
    public static string currentItem;
    JSONNode dynamic_Coin_Data;
    String json_item_coinage;
    public static Sprite mainEventHeaderSprite;

    void Awake()
    {
		if (!instance)
		{
			instance = this;
			return;
		}
		Destroy(gameObject);
    }

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	void OnLevelLoaded(Scene s, LoadSceneMode mode)
	{
	}

	void OnApplicationFocus(bool hasFocus)
	{
    }	
	void OnApplicationQuit()
	{
    }

    void Start()
    {
        Debug.Log("yyxx: GameDatas Start ");
        UnityEngine.Object.DontDestroyOnLoad(this);
        var dynamic_item_layer = Resources.Load("LockedItemCoin", typeof(TextAsset)) as TextAsset; 
        json_item_coinage = dynamic_item_layer.text;
        dynamic_Coin_Data = JSON.Parse(json_item_coinage);
        itemCoinage = dynamic_Coin_Data;
        TextLocalization.Init();
        if (!RALVENIXGameConstants.changedLanguage)
        {
            if (Application.systemLanguage == SystemLanguage.French)
            {
                TextLocalization.SelectLanguage("French");
                RALVENIXGameConstants.GameLanguage = "fr";
                GAHelper.LogEvent("Default Language", "Language", "Francais", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Francais", true);
                RALVENIXGameConstants.currentLanguage = 1;
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                TextLocalization.SelectLanguage("English");
                RALVENIXGameConstants.GameLanguage = "en";
                GAHelper.LogEvent("Default Language", "Language", "English", 1);
                GAHelper.LogFireBaseEvent("language","default_language","English", true);
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                TextLocalization.SelectLanguage("German");
                RALVENIXGameConstants.GameLanguage = "de";
                RALVENIXGameConstants.currentLanguage = 5;
                GAHelper.LogEvent("Default Language", "Language", "Deutsche", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Deutsche", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                TextLocalization.SelectLanguage("Italian");
                RALVENIXGameConstants.currentLanguage = 2;
                RALVENIXGameConstants.GameLanguage = "it";
                GAHelper.LogEvent("Default Language", "Language", "Italiano", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Italiano", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                TextLocalization.SelectLanguage("Spanish");
                RALVENIXGameConstants.GameLanguage = "es";
                RALVENIXGameConstants.currentLanguage = 3;
                GAHelper.LogEvent("Default Language", "Language", "Espanol", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Espanol", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                TextLocalization.SelectLanguage("Portuguese");
                RALVENIXGameConstants.GameLanguage = "pt";
                RALVENIXGameConstants.currentLanguage = 4;
                GAHelper.LogEvent("Default Language", "Language", "Portugues", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Portugues", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                TextLocalization.SelectLanguage("Indonesian");
                RALVENIXGameConstants.GameLanguage = "id";
                RALVENIXGameConstants.currentLanguage = 6;
                GAHelper.LogEvent("Default Language", "Language", "Indonesian", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Indonesian", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                TextLocalization.SelectLanguage("Russian");
                RALVENIXGameConstants.GameLanguage = "ru";
                RALVENIXGameConstants.currentLanguage = 7;
                GAHelper.LogEvent("Default Language", "Language", "Russian", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Russian", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                TextLocalization.SelectLanguage("Turkish");
                RALVENIXGameConstants.GameLanguage = "tr";
                RALVENIXGameConstants.currentLanguage = 8;
                GAHelper.LogEvent("Default Language", "Language", "Turkish", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Turkish", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                TextLocalization.SelectLanguage("Japanese");
                RALVENIXGameConstants.GameLanguage = "ja";
                RALVENIXGameConstants.currentLanguage = 9;
                GAHelper.LogEvent("Default Language", "Language", "Japanese", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Japanese", true);
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese ||Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                TextLocalization.SelectLanguage("Mandarin");
                RALVENIXGameConstants.GameLanguage = "zh";
                RALVENIXGameConstants.currentLanguage = 10;
                GAHelper.LogEvent("Default Language", "Language", "Mandarin", 1);
                GAHelper.LogFireBaseEvent("language","default_language","Mandarin", true);
            }
            else
            {
                TextLocalization.SelectLanguage("English");
                RALVENIXGameConstants.GameLanguage = "en";
                RALVENIXGameConstants.currentLanguage = 0;
                GAHelper.LogEvent("Default Language", "Language", "English", 1);
                GAHelper.LogFireBaseEvent("language","default_language","English", true);
            }
        }
        else{
            switch (RALVENIXGameConstants.currentLanguage)
            {
                case 0 :TextLocalization.SelectLanguage("English");RALVENIXGameConstants.GameLanguage = "en";break;
                case 1:TextLocalization.SelectLanguage("French");RALVENIXGameConstants.GameLanguage = "fr";break;
                case 2:TextLocalization.SelectLanguage("Italian");RALVENIXGameConstants.GameLanguage = "it";break;
                case 3:TextLocalization.SelectLanguage("Spanish");RALVENIXGameConstants.GameLanguage = "es";break;
                case 4:TextLocalization.SelectLanguage("Portuguese");  RALVENIXGameConstants.GameLanguage = "pt";break;
                case 5:TextLocalization.SelectLanguage("German"); RALVENIXGameConstants.GameLanguage = "de";break;
                case 6:TextLocalization.SelectLanguage("Indonesian"); RALVENIXGameConstants.GameLanguage = "id";break;
                case 7:TextLocalization.SelectLanguage("Russian"); RALVENIXGameConstants.GameLanguage = "ru";break;
                case 8:TextLocalization.SelectLanguage("Turkish"); RALVENIXGameConstants.GameLanguage = "tr";break;
                case 9:TextLocalization.SelectLanguage("Japanese"); RALVENIXGameConstants.GameLanguage = "ja";break;
                case 10:TextLocalization.SelectLanguage("Mandarin"); RALVENIXGameConstants.GameLanguage = "zh";break;
                default:TextLocalization.SelectLanguage("English"); RALVENIXGameConstants.GameLanguage = "en";break;
            }
        }
        audioList = GetComponent<AudioListener>();
        onlineImageMapping = new Dictionary<string, Image>();
        profileImageMapping = new Dictionary<string, Image>();
        dressCords=JSON.Parse(dressCoordsText.text);
        var updatedDressCords =JSON.Parse((Resources.Load("dressCoords(Update)")as TextAsset).text);
        foreach (var node in updatedDressCords)
        {
            dressCords[node.Key] = node.Value;
        }
        feedbackButton = JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
        feedbackPopup = JSON.Parse(RALVENIXGameConstants.feedbackPopupText);
        if(PlayerPrefs.GetString("json_special_event_data")!=String.Empty)
        {
            specialEventData = JSON.Parse(PlayerPrefs.GetString("json_special_event_data").ToString());
	    }
        if(PlayerPrefs.GetString("json_outfit_category")!=String.Empty)
        {
           offlineOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_outfit_category").ToString());
	    }
        else {
           offlineOutFitCategory= JSON.Parse(offlineOutFitCategoryText.text);
        }
        if(PlayerPrefs.GetString("json_multiplayer_outfit_category")!=String.Empty)
        {
           multiplayerOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_outfit_category").ToString());
	    }
        else {
           multiplayerOutFitCategory= JSON.Parse(multiplayerOutFitCategoryText.text);
        }
        if(PlayerPrefs.GetString("json_coin_multiplier")!=String.Empty)
        {
            coinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_coin_multiplier").ToString());
	    }
        else {
            coinMultiplier = JSON.Parse(coinMultiplierText.text);
        }
        if(PlayerPrefs.GetString("json_multiplayer_coin_multiplier")!=String.Empty)
        {
            multiplayerCoinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_coin_multiplier").ToString());
	    }
        else {
            multiplayerCoinMultiplier = JSON.Parse(multiplayerCoinMultiplierText.text);
        }
        if(PlayerPrefs.GetString("json_score_multiplier")!=String.Empty)
        {
            scoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_score_multiplier").ToString());
	    }
        else {
            scoreMultiplier = JSON.Parse(scoreMultiplierText.text);
        }
        if(PlayerPrefs.GetString("json_item_coinage")!=String.Empty)
        {
           itemCoinage = JSON.Parse(PlayerPrefs.GetString("json_item_coinage").ToString());
	   }
        else {
           itemCoinage = JSON.Parse(itemCoinageText.text);
        }
        if(PlayerPrefs.GetString("json_multiplayer_score_map_data")!=String.Empty)
        {
            multiplayerOfflineScoreMap = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_map_data").ToString());
	    }
        if(PlayerPrefs.GetString("json_multiplayer_score_multiplier")!=String.Empty)
        {
           multiplayerScoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_multiplier").ToString());
	    }
        else {
           multiplayerScoreMultiplier = JSON.Parse(multiplayerScoreMultiplierText.text);
        }
        itemMainLayer = itemLayerText;
        XMLParser parser = new XMLParser();
        LayerXML = parser.Parse(itemMainLayer.text); 
        singleplayer_levelOrder = JSON.Parse(singleplayer_levelOrder_text.text);
        multiplayer_levelOrder=JSON.Parse(multiplayer_levelOrder_text.text);
        multiplayer_bg_map=JSON.Parse(multiplayer_bg_map_text.text);
        multiplayer_eventheader_map=JSON.Parse(multiplayer_eventheader_map_text.text);
        bot_score_controller=JSON.Parse(bot_score_controller_text.text);

    }

    

    public void handleFlashUpdateScenario()
    {
        Debug.Log("yyxx: GameDatas handleFlashUpdateScenario ");
        try
        {
			if(RALVENIXGameConstants.V1_3_ContentUpdated == false)
             {
                flashPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/#SharedObjects/International_Fashion_Stylist.swf";
                flashPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/#SharedObjects/In#/ternational_Fashion_Stylist.swf/";
                flashDBPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/";

                DirectoryInfo Dir = new DirectoryInfo(flashPath);
                FileInfo[] Files = Dir.GetFiles("international_fashion.sol");

                foreach (FileInfo file in Files)
                {
                    print("Location of shared object:"+ @file.FullName);
                }
                string local_path = string.Empty;
                checkItemsUnlocked(flashDBPath+"starFD.db");
                local_path = flashPath + "/international_fashion.sol";
                
                SolDecoder.Decoder dec = new SolDecoder.Decoder();
                dec.Decode(local_path, true);
            }
        }
        catch {
            RALVENIXGameConstants.V1_3_ContentUpdated = true;
            if (PlayerPrefs.GetInt("NEWUSER") == 0)
            {
                RALVENIXGameConstants.INSTALLED_VERSION=RALVENIXGameConstants.latest_version;
                GAHelper.LogEvent("New Users", "Tap");
                PlayerPrefs.SetInt("NEWUSER", 1);

                if (!PlayerPrefs.HasKey("InstallDate" + Application.version))
                {
                    PlayerPrefs.SetInt("InstallDate" + Application.version, 1);
                    GAHelper.LogFireBaseEvent("install_day", "day_count", DateTime.Now.Date.ToString(), false);
                    GAHelper.LogEvent("Install Date", "New User", DateTime.Now.Date.ToString(), 1);
                }
                PlayerPrefs.SetString("installDay", DateTime.Now.ToBinary().ToString());
            }
            else
            {
                if (!PlayerPrefs.HasKey("InstallDate" + Application.version))
                {
                    PlayerPrefs.SetInt("InstallDate" + Application.version, 1);
                    GAHelper.LogFireBaseEvent("install_day", "day_count", DateTime.Now.Date.ToString(), false);
                    GAHelper.LogEvent("Install Date", "Updated User", DateTime.Now.Date.ToString(), 1);
                }
                GAHelper.LogEvent("Updated Users", "Tap");
            }
        }
		
        if (UserPrefs.isFirstRun())
        {
            float versionNum = 0f;
            if (float.TryParse(PlayerPrefs.GetString("versionNum"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out versionNum))
            {
                if (versionNum < 2.5f)
                {
                    Debug.Log("Its an update");
                    RALVENIXGameConstants.LevelsPlayed = 100;
                    RALVENIXGameConstants.multiPlayerUnlocked = true;
                }
            }
        }
        if (RALVENIXGameConstants.INSTALLED_VERSION > 0    && RALVENIXGameConstants.INSTALLED_VERSION < 1.9f)
        {
            RALVENIXGameConstants.V1_3_ContentUpdated = true;
            UserPrefs.setFirstRunFalse();
        }
        if (RALVENIXGameConstants.V1_3_ContentUpdated && !UserPrefs.isFirstRun())
        {
            string versionText = Application.version;
            int secondDot = versionText.IndexOf('.', versionText.IndexOf('.') + 1);
            if (secondDot > 0) versionText = versionText.Substring(0, secondDot);
            float latest_version = float.Parse(versionText, System.Globalization.CultureInfo.InvariantCulture);
            if (RALVENIXGameConstants.INSTALLED_VERSION < latest_version)
            {
                //update placeholder and database
                if (RALVENIXGameConstants.INSTALLED_VERSION < 2.8f)
                {
                    handleDatabase_V1_5();
                   
                    try
                    {
                        var multiplayerDataPath = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
                        if (Directory.Exists(multiplayerDataPath))
                        {
                            Directory.Delete(multiplayerDataPath, true);
                        }
                    }
                    catch { }
                    if (RALVENIXGameConstants.multiPlayerUnlocked)
                    {
                        RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
                        RALVENIXGameConstants.TotalMultiplayerWin = 0;
                    }
                    if (RALVENIXGameConstants.INSTALLED_VERSION < 2.8)
                    {
                        try
                        {
                            var multiplayerDataPath = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
                            if (Directory.Exists(multiplayerDataPath))
                            {
                                Directory.Delete(multiplayerDataPath, true);
                            }
                        }
                        catch { }
                    }
                }
                RALVENIXGameConstants.INSTALLED_VERSION = latest_version;
                return;
            }
            else
            {
                if(RALVENIXGameConstants.sessionCount==1)
                {
                    EventInfo eventData = new EventInfo(MyGame.EventCategory.StyleDiary, RALVENIXGameConstants.LevelsPlayed + 1);
                    if (eventData.score > 0 || eventData.isCracked)
                    {
                        RALVENIXGameConstants.LevelsPlayed = RALVENIXGameConstants.LevelsPlayed + 1;
                    }
                    string localGSdbPath = Application.persistentDataPath + "/starFD.db";
                    if (!Directory.Exists(Application.persistentDataPath))
                    {
                        Directory.CreateDirectory(Application.persistentDataPath);
                    }
                    else
                    {
                        File.Delete(localGSdbPath);
                    }
                    try
                    {					
                        File.WriteAllBytes(localGSdbPath, dbFile.bytes);
                        UserPrefs.setFirstDatabaseFalse();
                    }
                    catch (Exception e)
                    {}
                    ManageCloset(localGSdbPath);
                }
            }
        }
    }

    public String AddCommaAfterSpecificDigit(String mystring)
    {
        String s1 = String.Empty;
        for(int index=1;index<=mystring.Length;index++)
        {

            s1 = mystring[mystring.Length-index].ToString()+s1;
            if(index%3==0 && index<mystring.Length){
                s1 = ","+s1;
            }
        }
       return s1; 
    }
    
    public void unlockItem(String itemName)
    {
		string[] itemsUnlocked = RALVENIXGameConstants.unlockedOutfits;
        if ( itemsUnlocked[RALVENIXGameConstants.outfitUnlockCount] == String.Empty)
        {
            itemsUnlocked[RALVENIXGameConstants.outfitUnlockCount] = itemName;
            try
            {
                RALVENIXGameConstants.totalClosetValue += int.Parse((String)GameDatas.instance.itemCoinage[itemName]["coins"]);
            }
            catch { }
            RALVENIXGameConstants.outfitUnlockCount++;
            RALVENIXGameConstants.unlockedOutfits = itemsUnlocked;

        }
    }

    public void handleDatabase_V1_5()
    {
		//Updating Implementation
        string localGSdbPath = Application.persistentDataPath + "/starFD.db";
        if (!Directory.Exists(Application.persistentDataPath))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }
        else
        {
            try { File.Delete(localGSdbPath); } catch { }
        }

        try
        {					
            File.WriteAllBytes(localGSdbPath, dbFile.bytes);
            UserPrefs.setFirstDatabaseFalse();
        }
        catch (Exception e)
        {}
        RALVENIXGameConstants.totalClosetValue = 0;
        RALVENIXGameConstants.outfitUnlockCount = 0;
        RALVENIXGameConstants.unlockedOutfits = new string[0];
        ManageCloset(localGSdbPath);
    }
    public void ManageCloset(string flashDBPath){
        try{
            UnityEngine.Debug.Log("Manage Closet Called");
            if (File.Exists(flashDBPath))
            {
                if (connection == null)
                {
                    connection = new SQLiteConnection(flashDBPath, SQLiteOpenFlags.ReadWrite, false);
                }
            }
            else{
                Debug.Log("The file does not exist!! : "+flashDBPath);
            }
        }
        catch {}
        accessories = connection.Table<AccTable>();
        bags = connection.Table<BagTable>();
        beachwears = connection.Table<BeachTable>();
        dresses = connection.Table<DressTable>();
        hairs = connection.Table<HairTable>();
        jewelleries = connection.Table<JewelleryTable>();
        pants = connection.Table<PantTable>();
        shoes = connection.Table<ShoeTable>();
        tops = connection.Table<TopTable>();
        prop = connection.Table<PropTable>();
        eyes= connection.Table<EyesTable>();
        lips = connection.Table<LipsTable>();
        // Adding Items unlock state by coins
 
        foreach(DressTable m in dresses){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(TopTable m in tops){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(PantTable m in pants){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(JewelleryTable m in jewelleries){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(ShoeTable m in shoes){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(BagTable m in bags){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
       foreach(AccTable m in accessories){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(BeachTable m in beachwears){
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        foreach(EyesTable m in eyes){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
       
       foreach(LipsTable m in lips){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                unlockItem(m.scoreMap.ToString());
                connection.Update(m);
            }
        }
        connection = null;
    }
    public void handleDatabase_V1_3()
    {

        string localGSdbPath = Application.persistentDataPath + "/starFD.db";
        if (File.Exists(localGSdbPath))
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(localGSdbPath, SQLiteOpenFlags.ReadWrite, false);
            }
        }
        else{
            checkItemsUnlocked(localGSdbPath);
        }

    }
    public void checkItemsUnlocked(string _databaseFileName){
        
        if (!Directory.Exists(Application.persistentDataPath))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }
        else
        {
            File.Delete(_databaseFileName); 
        }
        File.WriteAllBytes(_databaseFileName, dbFile.bytes);
        UserPrefs.setFirstDatabaseFalse();
        if (File.Exists(_databaseFileName))
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(_databaseFileName, SQLiteOpenFlags.ReadWrite, false);
            }
        }
        accessories = connection.Table<AccTable>();

        bags = connection.Table<BagTable>();
        beachwears = connection.Table<BeachTable>();
        dresses = connection.Table<DressTable>();
        hairs = connection.Table<HairTable>();
        jewelleries = connection.Table<JewelleryTable>();
        pants = connection.Table<PantTable>();
        shoes = connection.Table<ShoeTable>();
        tops = connection.Table<TopTable>();
        prop = connection.Table<PropTable>();
        eyes= connection.Table<EyesTable>();
        lips = connection.Table<LipsTable>();
        // Adding Items unlock state by coins
        foreach(DressTable m in dresses){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(TopTable m in tops){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(PantTable m in pants){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(JewelleryTable m in jewelleries){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(ShoeTable m in shoes){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(BagTable m in bags){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
       foreach(AccTable m in accessories){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(BeachTable m in beachwears){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        foreach(EyesTable m in eyes){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
       
       foreach(LipsTable m in lips){            
            if (UserPrefs.isItemUnlockedByCoin(m.scoreMap.ToString()))
            {
                m.lockState = "unlocked";
                connection.Update(m);
                pastUnlockedItemArr.Add(m.scoreMap);
            }
        }
        connection = null;
    }
    public void insertNewItems_V1_3(){
       DressTable dress =  new DressTable(){label ="DRES_091",};
       connection.Insert(dress);
    }
    public bool isListenerActive()
    {
        return audioList.enabled;
    }
    public void setListenerToggle()
    {
        if (isListenerActive())
        {
            audioList.enabled = false;
        }
        else
            audioList.enabled = true;
    }

    public void initializeDB()
    {        
        try
        {
            string localGSdbPath = Application.persistentDataPath + "/starFD.db";
			if (UserPrefs.isFirstDatabase())
			{
				if (!Directory.Exists(Application.persistentDataPath))
				{
					Directory.CreateDirectory(Application.persistentDataPath);
				}
				File.WriteAllBytes(localGSdbPath, dbFile.bytes);
				UserPrefs.setFirstDatabaseFalse();
			}
			else
			{
				if (UserPrefs.isFirstDatabase() == false && File.Exists(localGSdbPath) == false)
				{
					//Updating Implementation
					GameDatas.instance.handleDatabase_V1_5();
				}
			}
			

            if (File.Exists(localGSdbPath))
            {
                if (GameDatas.instance.connection == null)
                {
                    conn = new SQLiteConnection(localGSdbPath, SQLiteOpenFlags.ReadWrite, false);
                    GameDatas.instance.connection = conn;
                }
                else
                {
                    conn = GameDatas.instance.connection;
                }
            }
            else
            {
                //Updating Implementation
                GameDatas.instance.handleDatabase_V1_5();
                if (GameDatas.instance.connection == null)
                {
                    conn = new SQLiteConnection(localGSdbPath, SQLiteOpenFlags.ReadWrite, false);
                    GameDatas.instance.connection = conn;
                }
                else
                {
                    conn = GameDatas.instance.connection;
                }
            }
			
                GameDatas.instance.accessories = conn.Table<AccTable>();
                GameDatas.instance.bags = conn.Table<BagTable>();
                GameDatas.instance.beachwears = conn.Table<BeachTable>();
                GameDatas.instance.dresses = conn.Table<DressTable>();
                GameDatas.instance.hairs = conn.Table<HairTable>();
                GameDatas.instance.jewelleries =conn.Table<JewelleryTable>();
                GameDatas.instance.pants = conn.Table<PantTable>();
                GameDatas.instance.shoes = conn.Table<ShoeTable>();
                GameDatas.instance.tops = conn.Table<TopTable>();
                GameDatas.instance.prop = conn.Table<PropTable>();
                GameDatas.instance.eyes = conn.Table<EyesTable>();
                GameDatas.instance.lips = conn.Table<LipsTable>();
        }
        catch (Exception e)
        {
            Debug.LogError("INIT Database Catch error:" + e.Message);
        }
    }
    
    //--SDK Integration method:
    public int GetSDKLevel()
    {
        #if UNITY_IOS
        return 0;
        #else
        IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
        IntPtr sdkFieldId = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
        return AndroidJNI.GetStaticIntField(versionClass, sdkFieldId);
        #endif
    }

    public IEnumerator loadImages()
    {
        string strPath = Application.persistentDataPath + "/online_images";
        string strPath2 = Application.persistentDataPath + "/online_images/";
		Debug.Log("DownloadingContent.totalMultiplayerEventCount" + DownloadingContent.totalMultiplayerEventCount);
		strPath2 = strPath2 + "promo";
        for(int index=0;index< DownloadingContent.totalMultiplayerEventCount;index++)
        {
			string fileName = DownloadingContent.instance.EventHeaderURL[index].Substring(DownloadingContent.instance.EventHeaderURL[index].LastIndexOf('/') + 1);
            Debug.Log("DownloadingContent.instance.::::::::::::::::::"+strPath2+"/"+fileName);
			try 
			{
				instance.OnlinelevelHeaderImageArr[index] = DownloadingContent.instance.LoadPNG(strPath2 + "/" + fileName);
            }
            catch { }
        }

		yield return true;
    }
    public string StrikeThrough(string s)
    {
        string strikethrough = "";  
        foreach (char c in s)
        {
            
            strikethrough = strikethrough + c + '\u0336';
        }
        return strikethrough;
    }

    public int GetBasicCoinValue(String sku)
    {
        if (sku == "com.ralnovan.fdus.coinpack1" || sku == "com.ralnovan.fashiondiva.coinpack1")
        {
            return RALVENIXGameConstants.CoinPack_1;
        }
        else if(sku =="com.ralnovan.fdus.coinpack2" || sku =="com.ralnovan.fashiondiva.coinpack2")
        {
            return RALVENIXGameConstants.CoinPack_2;
        }
        else if(sku =="com.ralnovan.fdus.coinpack3" || sku =="com.ralnovan.fashiondiva.coinpack3")
        {
            return RALVENIXGameConstants.CoinPack_3;
        }
        else if(sku =="com.ralnovan.fdus.coinpack4" || sku =="com.ralnovan.fashiondiva.coinpack4")
        {
            return RALVENIXGameConstants.CoinPack_4;
        }
        else if(sku =="com.ralnovan.fdus.coinpack5" || sku =="com.ralnovan.fashiondiva.coinpack5")
        {
            return RALVENIXGameConstants.CoinPack_5;
        }
        else if(sku =="com.ralnovan.fdus.coinpack6" || sku =="com.ralnovan.fashiondiva.coinpack6")
        {
            return RALVENIXGameConstants.CoinPack_6;
        }
        else if(sku =="com.ralnovan.fdus.coinpack7" || sku =="com.ralnovan.fashiondiva.coinpack7")
        {
            return RALVENIXGameConstants.CoinPack_7;
        }
        else if(sku =="com.ralnovan.fdus.offers6" || sku =="com.ralnovan.fashiondiva.offers6")
        {
            return RALVENIXGameConstants.Special_Pack;
        }
        else
            return 0;

    }
    public string actualPrizeToDisplay(String iap_id)
    {
        string prizeInUsd = string.Empty;
        switch (iap_id)
        {
            case "com.ralnovan.fashiondiva.unlockall":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[1];
            break;
            case "com.ralnovan.fashiondiva.coinpack1":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[1];
            break;
            case "com.ralnovan.fashiondiva.coinpack2":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[2]; 
            break;
            case "com.ralnovan.fashiondiva.coinpack3":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[3];
            break;
            case "com.ralnovan.fashiondiva.coinpack4":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[4]; 
            break;
            case "com.ralnovan.fashiondiva.coinpack5":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[5];
            break;
            case "com.ralnovan.fd.removeads":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[6];
            break;
            case "com.ralnovan.fashiondiva.coinpack6":
            prizeInUsd =RALVENIXGameConstants.DynamicPrices[7]; 
            break;
            case "com.ralnovan.fashiondiva.coinpack7":
            prizeInUsd =RALVENIXGameConstants.DynamicPrices[8]; 
            break;
            case "com.ralnovan.fashiondiva.offers1":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[9];
            break;
            case "com.ralnovan.fashiondiva.offers2":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[10];
            break;
            case "com.ralnovan.fashiondiva.offers3":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[11];
            break;
            case "com.ralnovan.fashiondiva.offers4":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[12] ;
            break;
            case "com.ralnovan.fashiondiva.offers5":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[13];
            break;
            case "com.ralnovan.fashiondiva.offers6":
            prizeInUsd = RALVENIXGameConstants.DynamicPrices[14];
            break;
        }
        return prizeInUsd;
    }
    
}
