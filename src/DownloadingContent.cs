/*
 * Fetches the contest schedule for "create" mode from the server and turns each contest in the
 * JSON "result" array into an <event> block in onlineDetails.txt under persistent data. Each
 * contest's promo image is also queued for download. A single instance survives scene loads, and
 * later copies destroy themselves in Awake. Start and getOnlineContest build calling_url and run
 * CallForMultiplayer, which hands the response to analyseStr. analyseStrNew, fed by
 * CallForMultiplayerData, is a threaded variant that reschedules itself every 300 seconds once
 * invoked. Other code reads the static onlineContestLoaded and totalMultiplayerEventCount to learn
 * whether the file is ready and how many events it holds.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class DownloadingContent : MonoBehaviour
{
    public static DownloadingContent instance;

    public static float progressVal = 0;

    /// <summary>
    /// Cleared when getOnlineContest starts a request and set to true only after the file has been
    /// completely written and closed.
    /// </summary>
    public static bool onlineContestLoaded = false;

    public static bool headerLoaded;

    /// <summary>
    /// JSON key that holds each contest's promo image URL.
    /// </summary>
    string event_image = "event_promo_rectangle";

    public static int DownloadCounter;

    /// <summary>
    /// Number of &lt;event&gt; blocks written by the latest successful parse; analyseStr may cap it
    /// on low-memory devices.
    /// </summary>
    public static int totalMultiplayerEventCount;

    /// <summary>
    /// Devices at or below this much system memory, in MB, only process
    /// RALVENIXGameConstants.LowEndDeviceEventCount events.
    /// </summary>
    public const float SYSTEM_MEMORY_SIZE = 1280f; // 1280 MB = 1.28 GB
    

    /// <summary>
    /// analyseStr only appends to these two lists, so every completed request adds one entry per
    /// processed event to whatever is already there.
    /// </summary>
    public List<string> EventHeaderURL;
    public List<string> BGURL;

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later duplicate, so the
    /// static instance always refers to a single object.
    /// </summary>
    public void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // The query carries the game id, language, app version and player id, with mode fixed to
        // "create"; getOnlineContest rebuilds the same URL.
        calling_url = RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id="+RALVENIXGameConstants.googlePlayerId+"&mode=create";
        Debug.Log("Calling Multiplayer URL : " + calling_url);
        StartCoroutine(CallForMultiplayer());
    }

    public void getOnlineContest()
    {
        onlineContestLoaded = false;
        // Cancels any pending CallForMultiplayerData, which otherwise keeps rescheduling itself
        // every 300 seconds.
        CancelInvoke("CallForMultiplayerData");

        calling_url = RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&mode=create";
        Debug.Log("Calling Multiplayer URL : " + calling_url);
        StartCoroutine(CallForMultiplayer());
    }

    public static string calling_url = "";

    void Update()
    {

    }

    void CallForMultiplayerData()
    {
        Debug.Log("CALL FOR MULTIPLAYER");

        // The completion delegate parses the text and then disposes the request; the request
        // itself runs through the shared ThreadedWWWManager queue under the contest-data name.
        ThreadedWWW www = ThreadedWWW.GetText(calling_url);
        www.mainThreadDownloadHandler.OnDownloadComplete += delegate {
            string wwwText = www.text;
            analyseStrNew(wwwText);
            www.Dispose();
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_CONTEST_DATA_DOWNLOADING_CONTENT, www);

        // Reschedules itself, so after one call the threaded refresh repeats every 300 seconds
        // until it is cancelled.
        Invoke("CallForMultiplayerData", 300);
    }

    /// <summary>
    /// Unlike analyseStr, this deletes the old file first, writes every result with no memory cap,
    /// loads no images and fills no URL lists; any exception is swallowed, so onlineContestLoaded
    /// stays as it was.
    /// </summary>
    void analyseStrNew(string str)
    {
        try
        {
            var N = JSON.Parse(str);
            if (N == null) return;

            // A result of exactly two elements whose first equals "-1" counts as a no-data reply:
            // the existing file is kept and nothing is written.
            if (N["result"].Count == 2 && N["result"][0].Equals("-1"))
            {
                return;
            }
            string filePath = Application.persistentDataPath + "/onlineDetails.txt";

            if (File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            totalMultiplayerEventCount = N["result"].Count;

            for (int i = 0; i < N["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                JSONNode node = N["result"][i];
                Debug.Log(node["theme"].Value);
                writeThings(node, tw);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();

            onlineContestLoaded = true;
        }
        catch
        {
        }
    }

    IEnumerator CallForMultiplayer()
    {
        WWW www = new WWW(calling_url);
        yield return www;
        // Decodes the raw bytes as UTF-8 before parsing.
        string s = Encoding.UTF8.GetString(www.bytes);

        analyseStr(s);
    }

    void analyseStr(string str)
    {
        try
        {
            var N = JSON.Parse(str);

            if (N == null) return;

            if (N["result"].Count == 2 && N["result"][0].Equals("-1"))
            {
                Debug.LogError("Returning here..");
                return;
            }
            string filePath = Application.persistentDataPath + "/onlineDetails.txt";

            // The StreamWriter overwrites any existing file, so no separate delete is needed here.
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            // Sized to the full result count even when fewer events are processed, so on
            // low-memory devices the slots past the cap stay null.
            GameDatas.instance.OnlinelevelHeaderImageArr = new Sprite[N["result"].Count];

            // With 12 results, a 1024 MB device processes min(LowEndDeviceEventCount, 12) events,
            // while a 2048 MB device processes all 12.
            if (SystemInfo.systemMemorySize <= SYSTEM_MEMORY_SIZE)
            {
                // The low-end count is capped at the result count.
                totalMultiplayerEventCount = Math.Min(RALVENIXGameConstants.LowEndDeviceEventCount, N["result"].Count);
            }
            else {
                totalMultiplayerEventCount = N["result"].Count;
            }

            for (int i = 0; i < totalMultiplayerEventCount; i++)
            {
                tw.WriteLine("<event>");
                JSONNode node = N["result"][i];
                writeThings(node, tw);
                // A promo download is started only when a URL is present; the index i ties the
                // finished sprite to OnlinelevelHeaderImageArr[i].
                if ((string)node[event_image] != null)
                    LoadImages(false, (string)node[event_image], (string)node["contest_id"], i);
                EventHeaderURL.Add((string)node[event_image]);
                BGURL.Add((string)node["themebackground"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();

            // Reached only if every event was written; an exception goes straight to the catch and
            // leaves the flag false.
            onlineContestLoaded = true;

        }
        catch (Exception e)
        {
            Debug.LogError("JSON Error..." + e.Message + "\n" + e.StackTrace);
        }
    }
    /// <summary>
    /// Null or empty gives an empty string; otherwise each "&amp;" becomes "and", e.g. "Rock &amp;
    /// Roll" gives "Rock and Roll"; "&lt;" and "&gt;" are written as markup entities.
    /// </summary>
    string MarkupText(string old) { return !string.IsNullOrEmpty(old) ? old.Replace("&", "and").Replace("<", "&lt;").Replace(">", "&gt;") : string.Empty; }
    /// <summary>
    /// Writes one event's fields as child tags in a fixed order; styleTip, themebackground,
    /// eventPromo, score and BestScore are always written empty.
    /// </summary>
    void writeThings(JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + MarkupText((string)node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<client>" + MarkupText((string)node["client_detail"]) + "</client>");
        tw.WriteLine("<assignment>" + MarkupText((string)node["theme"]) + "</assignment>");
        tw.WriteLine("<requirement>" + MarkupText((string)node["theme_description"]) + "</requirement>");
        tw.WriteLine("<styleTip>" + "" + "</styleTip>");
        tw.WriteLine("<themebackground>" + "" + "</themebackground>");
        tw.WriteLine("<eventPromo>" + "" + "</eventPromo>");
        string eventType = MarkupText((string)node["event_types"]);
        // Known event types map to eventTypes by a fixed index from 0 to 5; any other value is
        // written through as its escaped text.
        switch (MarkupText((string)node["event_types"]))
        {
            case "formal":
                eventType = RALVENIXGameConstants.eventTypes[0];
                break;
            case "casual":
                eventType = RALVENIXGameConstants.eventTypes[1];
                break;
            case "events":
                eventType = RALVENIXGameConstants.eventTypes[2];
                break;
            case "sporty":
                eventType = RALVENIXGameConstants.eventTypes[3];
                break;
            case "beach":
                eventType = RALVENIXGameConstants.eventTypes[4];
                break;
            case "party":
                eventType = RALVENIXGameConstants.eventTypes[5];
                break;
            default:
                break;
        }
        tw.WriteLine("<event_types>" + eventType + "</event_types>");
        string allItemStr = MarkupText((string)node["canvases"]);
        string canvasStr = string.Empty;
        // Each allItem name found anywhere in the canvases text is appended with a "|" after it,
        // in allItem order, and the last pipe is trimmed below; e.g. names "dress" and "shoes"
        // with canvases "shoes,dress" give "dress|shoes". Matching is by substring, so "dress"
        // also matches inside "dresses".
        for (int i = 0; i < RALVENIXGameConstants.allItem.Length; i++)
        {
            if (allItemStr.IndexOf(RALVENIXGameConstants.allItem[i]) >= 0)
            {
                canvasStr += RALVENIXGameConstants.allItem[i] + "|" ;
            }
        }
        string finalCanvasStr = string.Empty;
        if (canvasStr != string.Empty)
        {
            finalCanvasStr = canvasStr.Remove(canvasStr.Length - 1, 1);
        }
        tw.WriteLine("<canvas>" + finalCanvasStr + "</canvas>");
        tw.WriteLine("<score>" + "" + "</score>");
        tw.WriteLine("<BestScore>" + "" + "</BestScore>");
        string path = Application.persistentDataPath + "/online_images/";
        string urlStr = (string)node["themebackground"];
        // Keeps the text after the last '/', e.g. ".../beach.jpg" gives
        // online_images/bg/beach.jpg; without a themebackground value this line throws, ending the
        // whole parse.
        string fileName = urlStr.Substring(urlStr.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + path + "bg/" + fileName + "</BGImg>");
        urlStr = (string)node[event_image];
        // A contest with no promo URL gets the promo folder path with no file name.
        if (urlStr != null)
        {
            fileName = urlStr.Substring(urlStr.LastIndexOf('/') + 1);
            tw.WriteLine("<PromoImg>" + path + "promo/" + fileName + "</PromoImg>");	
        }
        else
        {
            tw.WriteLine("<PromoImg>" + path + "promo/" + "</PromoImg>");
        }
        tw.WriteLine("<contest_end>" + MarkupText((string)node["contest_end"]) + "</contest_end>");
        // Prizes for ranks 1 to 10 each come from the "c" field of that rank's entry.
        tw.WriteLine("<prize1>" + MarkupText((string)node["prizes"]["1"]["c"]) + "</prize1>");
        tw.WriteLine("<prize2>" + MarkupText((string)node["prizes"]["2"]["c"]) + "</prize2>");
        tw.WriteLine("<prize3>" + MarkupText((string)node["prizes"]["3"]["c"]) + "</prize3>");
        tw.WriteLine("<prize4>" + MarkupText((string)node["prizes"]["4"]["c"]) + "</prize4>");
        tw.WriteLine("<prize5>" + MarkupText((string)node["prizes"]["5"]["c"]) + "</prize5>");
        tw.WriteLine("<prize6>" + MarkupText((string)node["prizes"]["6"]["c"]) + "</prize6>");
        tw.WriteLine("<prize7>" + MarkupText((string)node["prizes"]["7"]["c"]) + "</prize7>");
        tw.WriteLine("<prize8>" + MarkupText((string)node["prizes"]["8"]["c"]) + "</prize8>");
        tw.WriteLine("<prize9>" + MarkupText((string)node["prizes"]["9"]["c"]) + "</prize9>");
        tw.WriteLine("<prize10>" + MarkupText((string)node["prizes"]["10"]["c"]) + "</prize10>");
        try
        {
            // The offline id comes from multiplayerOfflineScoreMap keyed by the escaped contest
            // id; a missing entry or any failure writes 0.
            tw.WriteLine("<offlineID>" + (string)GameDatas.instance.multiplayerOfflineScoreMap[MarkupText((string)node["contest_id"])]["offline_id"] + "</offlineID>");
        }
        catch
        {
            tw.WriteLine("<offlineID>" + 0 + "</offlineID>");
        }
        tw.WriteLine("<special_event>" + MarkupText((string)node["special_event"]) + "</special_event>");
    }

    /// <summary>
    /// Downloads an image into online_images/bg or online_images/promo. For a promo file already on
    /// disk, the sprite is set at once from the cached copy, and the download is still queued so
    /// the file and sprite are replaced when it finishes. Errors while creating the folders are
    /// ignored.
    /// </summary>
    void LoadImages(bool isBG, string url, string id, int ArrayIndex)
    {
        string dirPath = Path.Combine(Application.persistentDataPath, "online_images");
        string folder = Path.Combine(Application.persistentDataPath, "online_images");
        folder = Path.Combine(folder, isBG ? "bg" : "promo");
        string urlStr = url;
        string fileName = urlStr.Substring(urlStr.LastIndexOf('/') + 1);
        string filePath = Path.Combine(folder, fileName);
        if (System.IO.File.Exists(filePath) && !isBG)
        {
            GameDatas.instance.OnlinelevelHeaderImageArr[ArrayIndex] = LoadPNG(filePath);
        }
        try
        {

            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
        catch
        {

        }
        ThreadedWWW www = ThreadedWWW.GetFile(url, filePath);
        www.mainThreadDownloadHandler.OnDownloadComplete += delegate {
            string s = (isBG) ? "-bg" : "-promo";
            // The image key is the contest id plus "-bg" or "-promo", e.g. "42-promo"; the mapped
            // Image is updated only if it is still registered and not null.
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + s) && GameDatas.instance.onlineImageMapping[id + s] != null)
            {
                GameDatas.instance.onlineImageMapping[id + s].sprite = LoadPNG(filePath);
                if (SceneManager.GetActiveScene().name == "OnlineEventsLists")
                {
                    Debug.Log("BG LOADED");
                }
            }
            if (!isBG)
            {
                GameDatas.instance.OnlinelevelHeaderImageArr[ArrayIndex] = LoadPNG(filePath);
            }
        };

        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, www);
    }

    public Sprite LoadPNG(string filePath)
    {
        // Same RGB24, clamped sprite creation as the other LoadPNG methods in these files.
        return SpriteXT.CreateSprite(filePath, TextureFormat.RGB24, false, TextureWrapMode.Clamp);
    }
}
