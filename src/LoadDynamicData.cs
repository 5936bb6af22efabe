/*
 * Loads a set of JSON data tables (item coinage, single and multiplayer coin and score
 * multipliers, outfit categories, special event data, a multiplayer score mapping and a level
 * order), parses them and hands the parsed nodes to GameDatas. The one surviving instance first
 * fills each string from PlayerPrefs or, when that entry is empty, from a bundled Resources text
 * file, then parses everything in populateValues and copies it into GameDatas through
 * loadTargetsCoinage. When the device reports network reachability, a coroutine then downloads
 * every table, writes successful responses back to PlayerPrefs through the static properties,
 * falls back to the bundled file on error, and runs the same parse and copy again.
 * RALVENIXGameConstants.isCoinageDataLoaded becomes true only after that online pass, and Start
 * loads nothing while it is set.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class LoadDynamicData : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run. Later instances destroy themselves, so this is the single
    /// loader that persists across scene loads.
    /// </summary>
    public static LoadDynamicData dynamicData = null;
    /// <summary>
    /// Parsed form of json_item_coinage. Each dynamic_ field below holds the parse of one cached
    /// json_ string and is replaced on every populateValues call.
    /// </summary>
    public JSONNode dynamic_Coin_Data;
    /// <summary>
    /// Parsed from the root request in LoadValuesOnline, not from PlayerPrefs, and not handed to
    /// GameDatas by this class.
    /// </summary>
    public JSONNode root_values;
    public JSONNode dynamic_coinMultiplier_Data;
    public JSONNode dynamic_multiplayercoinMultiplier_Data;
    public JSONNode dynamic_scoreMultiplier_Data;
    public JSONNode dynamic_multiplayer_scoreMultiplier_Data;
    public JSONNode dynamic_outfit_category_Data;
    public JSONNode dynamic_multiplayer_outfit_category_Data;
    public JSONNode dynamic_special_event_Data;
    public JSONNode dynamic_multiplayer_score_mapping;
    /// <summary>
    /// Parsed from json_single_player_level_order, which no method in this class assigns, so it
    /// reflects only what other code has stored under that key.
    /// </summary>
    public JSONNode dynamic_singleplayer_levelOrder;
    /// <summary>
    /// Filled only when the root request succeeds; otherwise it keeps its earlier value, which is
    /// empty on the first run.
    /// </summary>
    string rootjsonstring = string.Empty;


    /// <summary>
    /// Each json_ property reads and writes the PlayerPrefs entry keyed by its own name and returns
    /// an empty string when the key is absent. Any assignment to one of them, including those in
    /// LoadValuesOffline, therefore persists the text for later launches.
    /// </summary>
    public static string json_single_player_level_order
    {
        get
        {
            return PlayerPrefs.GetString("json_single_player_level_order", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_single_player_level_order", value);
        }
    }

    public static string json_multiplayer_score_map_data
    {
        get
        {
            return PlayerPrefs.GetString("json_multiplayer_score_map_data", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_multiplayer_score_map_data", value);
        }
    }

    public static string json_special_event_data
    {
        get
        {
            return PlayerPrefs.GetString("json_special_event_data", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_special_event_data", value);
        }
    }

    public static string json_outfit_category
    {
        get
        {
            return PlayerPrefs.GetString("json_outfit_category", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_outfit_category", value);
        }
    }


    public static string json_multiplayer_outfit_category
    {
        get
        {
            return PlayerPrefs.GetString("json_multiplayer_outfit_category", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_multiplayer_outfit_category", value);
        }
    }


    public static string json_multiplayer_coin_multiplier
    {
        get
        {
            return PlayerPrefs.GetString("json_multiplayer_coin_multiplier", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_multiplayer_coin_multiplier", value);
        }
    }

    public static string json_coin_multiplier
    {
        get
        {
            return PlayerPrefs.GetString("json_coin_multiplier", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_coin_multiplier", value);
        }
    }

    public static string json_item_coinage
    {
        get
        {
            return PlayerPrefs.GetString("json_item_coinage", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_item_coinage", value);
        }
    }
    public static string json_score_multiplier
    {
        get
        {
            return PlayerPrefs.GetString("json_score_multiplier", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_score_multiplier", value);
        }
    }

    public static string json_multiplayer_score_multiplier
    {
        get
        {
            return PlayerPrefs.GetString("json_multiplayer_score_multiplier", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("json_multiplayer_score_multiplier", value);
        }
    }





    /// <summary>
    /// Forces a reload on demand: clearing the flag first makes the branch below run on every call,
    /// and the flag stays false until the started LoadValuesOnline finishes. Calling this again
    /// while a download is running starts a second coroutine alongside the first.
    /// </summary>
    public void updateMethod()
    {
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        if (!(RALVENIXGameConstants.isCoinageDataLoaded))
        {
            RALVENIXGameConstants.ShowLog("LoadValuesOnline");
            // The offline load runs first in both branches so GameDatas has usable data at once,
            // from cache or bundled files, while the downloads are still pending.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                LoadValuesOffline();
                StartCoroutine("LoadValuesOnline");
            }
            else
            {
                LoadValuesOffline();
            }
        }
    }


    /// <summary>
    /// Keeps one instance alive across scene loads; a second copy placed in a later scene removes
    /// its own GameObject.
    /// </summary>
    void Awake()
    {
        if (dynamicData == null)
        {
            DontDestroyOnLoad(gameObject);
            dynamicData = this;
        }
        else if (dynamicData != this)
        {
            Destroy(gameObject);
        }

    }

    void Start()
    {
        RALVENIXGameConstants.isShowingLocationPermission = RALVENIXGameConstants.isShowingWritePermission = true;
        // True only after an earlier online pass completed, in which case this instance leaves
        // GameDatas as it already is.
        if (!(RALVENIXGameConstants.isCoinageDataLoaded))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                LoadValuesOffline();
                StartCoroutine("LoadValuesOnline");
            }
            else
            {
                LoadValuesOffline();
            }

        }
    }

    /// <summary>
    /// Each table either downloads and overwrites its PlayerPrefs cache, or fails and is refilled
    /// from its bundled Resources file, which is also stored on GameDatas as a TextAsset. Either
    /// way its PlayerPrefs entry ends up holding the text populateValues then parses, so a failed
    /// download replaces a previously cached online value with the bundled one.
    /// </summary>
    IEnumerator LoadValuesOnline()
    {
        // Waited on alone, before the table requests are created, so its whole latency comes ahead
        // of them.
        WWW root = new WWW(RALVENIXGameConstants.interstitialLink);
        yield return root;

        if (root.error == null)
        {
            rootjsonstring = root.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + root.error);
        }

        // Runs whether or not the root request failed, so it can parse an empty or stale string
        // from an earlier run.
        root_values = JSON.Parse(rootjsonstring);

        // All nine requests are created before the first yield, so they download in parallel; the
        // yields below only fix the order in which the results are handled.
        WWW getLockedItemCoinDataRequest = new WWW(RALVENIXGameConstants.LockedItemCoinDataURL);
        WWW getCoinMultiplierDataRequest = new WWW(RALVENIXGameConstants.CoinMultiplierDataURL);
        WWW getScoreMultiplierDataRequest = new WWW(RALVENIXGameConstants.ScoreMultiplierDataURL);
        WWW getMultiplayerScoreMultiplierDataRequest = new WWW(RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL);
        WWW getOutfitCategoryDataRequest = new WWW(RALVENIXGameConstants.OutfitCategoryDataURL);
        WWW getMultiplayerOutfitCategoryDataRequest = new WWW(RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL);
        WWW getSpecialEventDataRequest = new WWW(RALVENIXGameConstants.SpecialEventDataURL);
        WWW getMultiplayerCoinMultiplierDataRequest = new WWW(RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL);
        WWW getMultiplayerScoreMapDataRequest = new WWW(RALVENIXGameConstants.MultiplayerScoreMappingDataURL);

        // Later yields return at once for any request that has already finished while an earlier
        // one was awaited.
        yield return getLockedItemCoinDataRequest;
        #region LockedItemCoinDataRequest
        RALVENIXGameConstants.ShowLog("LockedItemCoinDataURL ::::::::::::::::::::::::::::::::::::::::::::::::::" +
       "Loaded following JSON string" + RALVENIXGameConstants.LockedItemCoinDataURL);
        if (getLockedItemCoinDataRequest.error == null)
        {

            json_item_coinage = getLockedItemCoinDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getLockedItemCoinDataRequest.error);
            // The bundled file must exist under exactly this name; if Resources.Load returns null,
            // reading .text throws and ends the coroutine before populateValues runs and before
            // the loaded flag is set.
            TextAsset coinagetext3 = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
            // GameDatas receives the TextAsset only on this failure path; a successful download
            // leaves the matching TextAsset field as it was.
            GameDatas.instance.itemCoinageText = coinagetext3;
            json_item_coinage = coinagetext3.text;

        }
        #endregion
        yield return getCoinMultiplierDataRequest;
        #region CoinMultiplierDataRequest
        if (getCoinMultiplierDataRequest.error == null)
        {
            json_coin_multiplier = getCoinMultiplierDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getCoinMultiplierDataRequest.error);
            TextAsset coinmultipliertext = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
            GameDatas.instance.coinMultiplierText = coinmultipliertext;
            json_coin_multiplier = coinmultipliertext.text;
        }
        #endregion
        yield return getMultiplayerCoinMultiplierDataRequest;

        #region MultiplayerCoinMultiplierDataRequest
        if (getMultiplayerCoinMultiplierDataRequest.error == null)
        {
            json_multiplayer_coin_multiplier = getMultiplayerCoinMultiplierDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getMultiplayerCoinMultiplierDataRequest.error);
            TextAsset coinmultipliertext = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
            GameDatas.instance.multiplayerCoinMultiplierText = coinmultipliertext;
            json_multiplayer_coin_multiplier = coinmultipliertext.text;
        }
        #endregion


        yield return getScoreMultiplierDataRequest;
        #region ScoreMultiplierDataRequest
        if (getScoreMultiplierDataRequest.error == null)
        {
            json_score_multiplier = getScoreMultiplierDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getScoreMultiplierDataRequest.error);
            TextAsset scoremultiplierText = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
            GameDatas.instance.scoreMultiplierText = scoremultiplierText;
            json_score_multiplier = scoremultiplierText.text;
        }
        #endregion
        yield return getMultiplayerScoreMultiplierDataRequest;
        #region MultiplayerScoreMultiplierDataRequest
        if (getMultiplayerScoreMultiplierDataRequest.error == null)
        {
            RALVENIXGameConstants.ShowLog("json_multiplayer_score_multiplier:::::::::::::::::::::::::::::::::::::::::::::::::::::" +
            "Loaded following JSON string" + getMultiplayerScoreMultiplierDataRequest.text);
            json_multiplayer_score_multiplier = getMultiplayerScoreMultiplierDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getMultiplayerScoreMultiplierDataRequest.error);
            TextAsset multiplayerscoremultiplierText = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
            GameDatas.instance.multiplayerScoreMultiplierText = multiplayerscoremultiplierText;
            json_multiplayer_score_multiplier = multiplayerscoremultiplierText.text;
        }
        #endregion
        yield return getOutfitCategoryDataRequest;

        #region OutfitCategoryDataRequest
        if (getOutfitCategoryDataRequest.error == null)
        {
            json_outfit_category = getOutfitCategoryDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getOutfitCategoryDataRequest.error);
            TextAsset Offlineoutfitcategory = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
            GameDatas.instance.offlineOutFitCategoryText = Offlineoutfitcategory;
            json_outfit_category = Offlineoutfitcategory.text;
        }
        #endregion

        yield return getMultiplayerOutfitCategoryDataRequest;

        #region MultiplayerOutfitCategoryDataRequest
        if (getMultiplayerOutfitCategoryDataRequest.error == null)
        {
            json_multiplayer_outfit_category = getMultiplayerOutfitCategoryDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getMultiplayerOutfitCategoryDataRequest.error);
            TextAsset multOfflineoutfitcategory = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
            GameDatas.instance.multiplayerOutFitCategoryText = multOfflineoutfitcategory;
            json_multiplayer_outfit_category = multOfflineoutfitcategory.text;
        }
        #endregion
        yield return getSpecialEventDataRequest;

        #region SpecialEventDataRequest
        if (getSpecialEventDataRequest.error == null)
        {
            json_special_event_data = getSpecialEventDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + getSpecialEventDataRequest.error);
            TextAsset Offlinespecialeventdata = (TextAsset)Resources.Load("SpecialEventScoring", typeof(TextAsset));
            GameDatas.instance.specialEventDataText = Offlinespecialeventdata;
            json_special_event_data = Offlinespecialeventdata.text;
        }
        #endregion
        yield return getMultiplayerScoreMapDataRequest;
        #region MultiplayerScoreMapDataRequest
        if (getMultiplayerScoreMapDataRequest.error == null)
        {
            json_multiplayer_score_map_data = getMultiplayerScoreMapDataRequest.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("json_multiplayer_score_map_data: " + getMultiplayerScoreMapDataRequest.error);
            TextAsset multiplayerScoreMapData = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
            GameDatas.instance.multiplayerOfflineScoreMapText = multiplayerScoreMapData;
            json_multiplayer_score_map_data = multiplayerScoreMapData.text;
        }
        #endregion
        // Parses every cached string, including the ones just written, and republishes them. The
        // flag is set afterwards, so code that checks isCoinageDataLoaded sees the final data.
        populateValues();
        RALVENIXGameConstants.isCoinageDataLoaded = true;
    }

    /// <summary>
    /// Parses each cached string and raises the matching version in RALVENIXGameConstants only when
    /// the new one is higher. For example, a stored 1.2 and a parsed 1.5 give 1.5, but a parsed 1.0
    /// leaves 1.2 in place.
    /// </summary>
    void populateValues()
    {
        // One try covers every parse. If any parse or lookup throws, the remaining dynamic_ fields
        // keep the nodes from the previous call (null on the first call), and loadTargetsCoinage
        // still runs below.
        try
        {
            dynamic_Coin_Data = JSON.Parse(json_item_coinage);
            // In SimpleJSON a missing "version" key gives 0 from AsFloat, so a table without it
            // never raises the stored version unless that version is below zero.
            if (dynamic_Coin_Data["version"].AsFloat > RALVENIXGameConstants.LockItemCoinDataVersion)
            {
                RALVENIXGameConstants.LockItemCoinDataVersion = dynamic_Coin_Data["version"].AsFloat;
            }

            dynamic_coinMultiplier_Data = JSON.Parse(json_coin_multiplier);
            if (dynamic_coinMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.CoinMultiplierDataVersion)
            {
                RALVENIXGameConstants.CoinMultiplierDataVersion = dynamic_coinMultiplier_Data["version"].AsFloat;
            }

            dynamic_multiplayercoinMultiplier_Data = JSON.Parse(json_multiplayer_coin_multiplier);
            if (dynamic_multiplayercoinMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion)
            {
                RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion = dynamic_multiplayercoinMultiplier_Data["version"].AsFloat;
            }

            dynamic_scoreMultiplier_Data = JSON.Parse(json_score_multiplier);
            if (dynamic_scoreMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.ScoreMultiplierDataVersion)
            {
                RALVENIXGameConstants.ScoreMultiplierDataVersion = dynamic_scoreMultiplier_Data["version"].AsFloat;
            }

            dynamic_multiplayer_scoreMultiplier_Data = JSON.Parse(json_multiplayer_score_multiplier);
            if (dynamic_multiplayer_scoreMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion)
            {
                RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion = dynamic_multiplayer_scoreMultiplier_Data["version"].AsFloat;
            }

            dynamic_outfit_category_Data = JSON.Parse(json_outfit_category);
            if (dynamic_outfit_category_Data["version"].AsFloat > RALVENIXGameConstants.OutfitCategoryDataVersion)
            {
                RALVENIXGameConstants.OutfitCategoryDataVersion = dynamic_outfit_category_Data["version"].AsFloat;
            }

            dynamic_multiplayer_outfit_category_Data = JSON.Parse(json_multiplayer_outfit_category);
            if (dynamic_multiplayer_outfit_category_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion)
            {
                RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion = dynamic_multiplayer_outfit_category_Data["version"].AsFloat;
            }

            dynamic_multiplayer_score_mapping = JSON.Parse(json_multiplayer_score_map_data);
            if (dynamic_multiplayer_score_mapping["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMappingDataVersion)
            {
                RALVENIXGameConstants.MultiplayerScoreMappingDataVersion = dynamic_multiplayer_score_mapping["version"].AsFloat;
            }

            // Special event data is parsed but has no version comparison.
            dynamic_special_event_Data = JSON.Parse(json_special_event_data);

            dynamic_singleplayer_levelOrder = JSON.Parse(json_single_player_level_order);
            if (dynamic_singleplayer_levelOrder["version"].AsFloat > RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion)
            {
                RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion = dynamic_singleplayer_levelOrder["version"].AsFloat;
            }

        }
        catch
        {

        }
        // Outside the try, so GameDatas is updated even after a caught exception, with whatever
        // mix of new and earlier nodes the fields hold.
        loadTargetsCoinage();
    }

    /// <summary>
    /// Copies the parsed nodes into GameDatas. Level order is not copied.
    /// </summary>
    void loadTargetsCoinage()
    {
        // Requires GameDatas.instance to exist by the time populateValues first runs, which can be
        // as early as this component's Start.
        GameDatas.instance.itemCoinage = dynamic_Coin_Data;
        GameDatas.instance.coinMultiplier = dynamic_coinMultiplier_Data;
        GameDatas.instance.scoreMultiplier = dynamic_scoreMultiplier_Data;
        GameDatas.instance.multiplayerScoreMultiplier = dynamic_multiplayer_scoreMultiplier_Data;

        GameDatas.instance.offlineOutFitCategory = dynamic_outfit_category_Data;
        GameDatas.instance.multiplayerOutFitCategory = dynamic_multiplayer_outfit_category_Data;
        GameDatas.instance.multiplayerCoinMultiplier = dynamic_multiplayercoinMultiplier_Data;
        GameDatas.instance.specialEventData = dynamic_special_event_Data;
        GameDatas.instance.multiplayerOfflineScoreMap = dynamic_multiplayer_score_mapping;
    }

    /// <summary>
    /// Fills each json_ string from its PlayerPrefs entry, or from the same table's bundled
    /// Resources file when the entry is empty, then parses them. Because the properties write
    /// through to PlayerPrefs, the bundled text is saved on first use and read back as the cached
    /// value on later calls.
    /// </summary>
    void LoadValuesOffline()
    {
        // GetString without a default returns an empty string for a missing key, so absent and
        // empty entries both take the bundled file.
        if (PlayerPrefs.GetString("json_item_coinage") == string.Empty)
        {
            TextAsset coinagetext3 = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
            json_item_coinage = coinagetext3.text;
        }
        else
        {
            json_item_coinage = PlayerPrefs.GetString("json_item_coinage");
        }

        if (PlayerPrefs.GetString("json_coin_multiplier") == string.Empty)
        {
            TextAsset coinmultipliertext = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
            json_coin_multiplier = coinmultipliertext.text;
        }
        else
        {
            json_coin_multiplier = PlayerPrefs.GetString("json_coin_multiplier");
        }

        if (PlayerPrefs.GetString("json_score_multiplier") == string.Empty)
        {
            TextAsset scoremultiplierText = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
            json_score_multiplier = scoremultiplierText.text;
        }
        else
        {
            json_score_multiplier = PlayerPrefs.GetString("json_score_multiplier");
        }

        if (PlayerPrefs.GetString("json_multiplayer_score_multiplier") == string.Empty)
        {
            TextAsset multiplayerscoremultiplierText = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
            json_multiplayer_score_multiplier = multiplayerscoremultiplierText.text;
        }
        else
        {
            json_multiplayer_score_multiplier = PlayerPrefs.GetString("json_multiplayer_score_multiplier");
        }

        if (PlayerPrefs.GetString("json_outfit_category") == string.Empty)
        {
            TextAsset Offlineoutfitcategory = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
            json_outfit_category = Offlineoutfitcategory.text;
        }
        else
        {
            json_outfit_category = PlayerPrefs.GetString("json_outfit_category");
        }

        if (PlayerPrefs.GetString("json_multiplayer_outfit_category") == string.Empty)
        {
            TextAsset multOfflineoutfitcategory = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
            json_multiplayer_outfit_category = multOfflineoutfitcategory.text;
        }
        else
        {
            json_multiplayer_outfit_category = PlayerPrefs.GetString("json_multiplayer_outfit_category");
        }
        // No bundled fallback for this table: until a download succeeds, the stored value stays
        // empty and populateValues parses an empty string for it.
        json_special_event_data = PlayerPrefs.GetString("json_special_event_data");

        if (PlayerPrefs.GetString("json_multiplayer_coin_multiplier") == string.Empty)
        {
            TextAsset coinmultipliertext = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
            json_multiplayer_coin_multiplier = coinmultipliertext.text;
        }
        else
        {
            json_multiplayer_coin_multiplier = PlayerPrefs.GetString("json_multiplayer_coin_multiplier");
        }
        // Uses the same bundled file name as the download failure path for this table, so offline
        // and failed-online runs read identical text.
        if (PlayerPrefs.GetString("json_multiplayer_score_map_data") == string.Empty)
        {
            TextAsset multOfflineoutfitcategory = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
            json_multiplayer_score_map_data = multOfflineoutfitcategory.text;
        }
        else
        {
            json_multiplayer_score_map_data = PlayerPrefs.GetString("json_multiplayer_score_map_data");
        }
        // Runs before any download finishes, so GameDatas starts from cached or bundled values.
        populateValues();

    }
}
