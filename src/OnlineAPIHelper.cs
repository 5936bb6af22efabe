/*
 * Fetches contest, voting, leaderboard, profile and progress data from the game's web API,
 * rewrites each JSON response as a small XML-style text file under Application.persistentDataPath,
 * and downloads the images those files point to. Many of the text requests go through
 * DoSharedCall, which keeps one request in sharedThreadedWWW: starting any of them aborts the one
 * before, and each completion callback reads sharedThreadedWWW.text before the request is
 * disposed. Image downloads go to ThreadedWWWManager's image queue and, when they finish, either
 * fill sprite dictionaries in GameDatas keyed by position or set the sprite of entries in
 * GameDatas.instance.onlineImageMapping. Values written into the files pass through MarkupText.
 * The image tags hold local paths built from the last segment of each URL, the same paths
 * LoadImages and LoadModel save to. One instance survives scene loads, and it polls vote schedules
 * and wins every 300 seconds once getVoteWinnerListData or getWins starts those polls.
 */
using Facebook.Unity;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class OnlineAPIHelper : MonoBehaviour
{
    public static int imageCounter = 0;
    public static OnlineAPIHelper instance;
    /// <summary>
    /// Copied once in announceWinner from the legacy request's uploadProgress, right after the
    /// request is created and before it is awaited.
    /// </summary>
    public static float progressVal = 0;
    /// <summary>
    /// Static request handle that cancelSHAREDCall aborts only once it has been sent (isModifiable
    /// false), and then clears.
    /// </summary>
    private static UnityWebRequest SHAREDWWW = null;
    public Image mySprite;

    /// <summary>
    /// Set to true by saveWonJSON when a written event has coins above zero; saveWonEvents then
    /// opens the won-events list. Nothing in this class sets it back to false, so later polls also
    /// open the list.
    /// </summary>
    public static bool showResult;
    public static List<int> rankStack = new List<int>();
    public static bool VotingCalled = false;
    /// <summary>
    /// Stops getVoteWinnerListData from scheduling the repeating callData twice; saveVoteEventData
    /// clears it after a successful write, so a later call schedules it again.
    /// </summary>
    public static bool isCalledVoteWinnerListData = false;
    /// <summary>
    /// The single request owned by DoSharedCall; completion callbacks read its text through this
    /// field rather than through a captured local.
    /// </summary>
    private ThreadedWWW sharedThreadedWWW;
    /// <summary>
    /// Number of data elements found by the last makeOnlineXml run. It is reset to 0 at the start,
    /// so it stays 0 when reading or parsing fails.
    /// </summary>
    public int xmlNodeCount = 0;

    /// <summary>
    /// Keeps the first instance across scene loads and destroys the game objects of later
    /// duplicates, so the static instance points at a single live helper.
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
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Requests the player's saved progress through the shared call; saveGameProgress turns the
    /// response into GameProgress.txt and then into GameDatas.instance.progressXML.
    /// </summary>
    void LoadPlayerProgress()
    {
        string loadUrl = string.Format("{0}/player_progress&game_id={1}&lang={2}&userid={3}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage, RALVENIXGameConstants.googlePlayerId);
        DoSharedCall(loadUrl, () => {
            saveGameProgress(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Rebuilds GameProgress.txt from the response's result object, deleting any earlier copy
    /// first, then reloads it with makeOnlineXml so the parsed nodes are ready in GameDatas. Any
    /// exception is swallowed, so the caller gets no sign of a failure.
    /// </summary>
    void saveGameProgress(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);
        string path = System.IO.Path.Combine(Application.persistentDataPath, "GameProgress.txt");
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            TextWriter tw = new StreamWriter(path);

            tw.WriteLine("<data>");

            SimpleJSON.JSONNode node = J["result"];
            // Runs between the opening and closing data tags so the fields land inside the single
            // root element that makeOnlineXml looks up.
            writeProgressThings(node, tw);

            tw.WriteLine("</data>");
            tw.Close();
            // Called only after Close, so the reader sees the fully flushed file.
            makeOnlineXml("GameProgress.txt");
        }
        catch
        {
        }
    }

    /// <summary>
    /// Writes one element per field in the fixed tag list, so every tag appears even when its field
    /// is absent, because MarkupText turns null into an empty string. A non-empty player_image also
    /// starts a download of that image into persistentDataPath.
    /// </summary>
    private void writeProgressThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        string[] tags = { "average_score", "events_participated", "closet_value", "player_name", "player_image", "country_code", "average_rating", "coins_earned" };
        foreach (var tag in tags)
        {
            tw.WriteLine(string.Format("<{0}>{1}</{0}>", tag, MarkupText((string)node[tag])));
        }

        if (!string.IsNullOrEmpty((string)node["player_image"]))
        {
            LoadPlayerImage((string)node["player_image"]);
        }
    }

    /// <summary>
    /// Reads a file from persistentDataPath, parses it as XML and hands the data elements to
    /// GameDatas.instance.progressXML. XmlResolver is null so no external resources are fetched
    /// while parsing. An empty file returns before parsing, and read or parse errors are swallowed,
    /// leaving xmlNodeCount at 0.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {
        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        xmldoc.XmlResolver = null;
        xmlNodeCount = 0;
        try
        {
            System.Xml.XmlNodeList xmlnode;
            string yourXmlString = string.Empty;
            using (StreamReader sr = new StreamReader(System.IO.Path.Combine(Application.persistentDataPath, fileName)))
            {
                yourXmlString = sr.ReadToEnd();
            }

            if (string.IsNullOrEmpty(yourXmlString))
            {
                return;
            }

            xmldoc.LoadXml(yourXmlString);
            xmlnode = xmldoc.GetElementsByTagName("data");
            GameDatas.instance.progressXML = xmlnode;

            // For a file written by saveGameProgress this is 1, its single root element.
            xmlNodeCount = xmlnode.Count;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Caches the image under persistentDataPath by the text after the URL's last slash, e.g.
    /// "img/avatars/p7.png" is saved as "p7.png"; with no slash, LastIndexOf gives -1 and the whole
    /// string is used. An existing file skips the download, so a changed image that keeps its name
    /// is not fetched again.
    /// </summary>
    void LoadPlayerImage(string playerUrl)
    {
        var path = Path.Combine(Application.persistentDataPath, playerUrl.Substring(playerUrl.LastIndexOf('/') + 1));
        if (File.Exists(path))
        {
            return;
        }

        ThreadedWWW operation = ThreadedWWW.GetFile(playerUrl, path);
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, operation);
    }

#pragma warning disable 618
    /// <summary>
    /// Coroutine that fetches multiplayer profile entries with UnityWebRequest. Network and HTTP
    /// errors are only logged; on success the body is decoded as UTF-8 and passed to
    /// saveProfileData. The using block disposes the request after either branch.
    /// </summary>
    public IEnumerator LoadMultiPlayerProfileEntries(string loadUrl)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(loadUrl))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                byte[] results = www.downloadHandler.data;
                string profileStr = System.Text.Encoding.UTF8.GetString(results);
                saveProfileData(profileStr);
            }
        }
    }

    /// <summary>
    /// Writes MultiPlayerProfile.txt with one event element per result entry and, for each entry,
    /// starts downloads of the theme background and of the entry's image into Profile/MultiPlayer.
    /// The entry index and the escaped won_contest value go to LoadModel for the profile page. An
    /// exception inside the try ends the writing without notice.
    /// </summary>
    public void saveProfileData(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);
        Debug.Log("Profile:" + J);
        string path = Application.persistentDataPath + "/MultiPlayerProfile.txt";

        if (File.Exists(path))
        {
            File.Delete(path);
        }
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            TextWriter tw = new StreamWriter(path);

            tw.WriteLine("<data>");
            for (int i = 0; i < J["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = J["result"][i];
                writeProfileThings(node, tw);
                // Saved under online_images/bg, the same path writeProfileThings has already
                // written into BGImg.
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                // LoadModel receives the raw desc field as its score argument, while the file's
                // desc element comes from desc_v2.
                LoadModel((string)node["image_url"], (string)node["theme"], (string)node["desc"], (string)node["themebackground"], (string)node["contest_id"], i, MarkupText((string)node["won_contest"]));
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The BGImg and PlayerImage elements hold local file paths, not URLs. Each is the name after
    /// the last slash appended to the folder that LoadImages or LoadModel saves that image into, so
    /// readers can load the files directly.
    /// </summary>
    private void writeProfileThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<theme>" + MarkupText((string)node["theme"]) + "</theme>");
        tw.WriteLine("<image_url>" + MarkupText((string)node["image_url"]) + "</image_url>");
        tw.WriteLine("<themebackground>" + MarkupText((string)node["themebackground"]) + "</themebackground>");
        tw.WriteLine("<desc>" + MarkupText((string)node["desc_v2"]) + "</desc>");

        var bgPath = Application.persistentDataPath + "/online_images/";
        var url = (string)node["themebackground"];
        var bgName = url.Substring(url.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + bgPath + "bg/" + bgName + "</BGImg>");

        var playerImageDir = Application.persistentDataPath + "/Profile/MultiPlayer/";
        url = (string)node["image_url"];
        var playerImageName = url.Substring(url.LastIndexOf('/') + 1);
        tw.WriteLine("<PlayerImage>" + playerImageDir + playerImageName + "</PlayerImage>");

        tw.WriteLine("<won_contest>" + MarkupText((string)node["won_contest"]) + "</won_contest>");
    }

    /// <summary>
    /// Schedules callData to run in 10 seconds and then every 300 seconds. CancelInvoke first
    /// removes any earlier schedule so the repeat is never doubled, and the flag blocks
    /// rescheduling until saveVoteEventData clears it.
    /// </summary>
    public void getVoteWinnerListData()
    {
        if (!isCalledVoteWinnerListData)
        {
            isCalledVoteWinnerListData = true;
            CancelInvoke("callData");
            InvokeRepeating("callData", 10.0f, 300.0f);
        }
    }

    /// <summary>
    /// Requests contest schedules in vote mode; saveVoteEventData handles the reply.
    /// </summary>
    public void callData()
    {
        LoadVoteEventsData(RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&mode=vote");
    }

    /// <summary>
    /// Fetches vote schedules once at start, separately from the repeating schedule that
    /// getVoteWinnerListData sets up.
    /// </summary>
    void Start()
    {

        callData();

    }

    /// <summary>
    /// Runs in this order: the avatar download as its own queue entry, the registration post
    /// (skipped when IDs are missing), then the progress load through the shared call.
    /// </summary>
    public void registerUser()
    {
        LoadPlayerImage(RALVENIXGameConstants.googlePlayerAvatarUrl);

        SaveDetails();
        LoadPlayerProgress();
    }

    /// <summary>
    /// Goes through the shared call, so it cancels any other shared request still running, and a
    /// later shared request cancels it.
    /// </summary>
    void LoadVoteEventsData(string loadUrl)
    {
        DoSharedCall(loadUrl, () => {
            saveVoteEventData(sharedThreadedWWW.text);
        });
    }
    /// <summary>
    /// Writes VotingDetails.txt with one event per scheduled contest and queues each contest's
    /// background and promo images. Unlike saveVoteEvents it touches no UI, and it clears
    /// isCalledVoteWinnerListData once the data tag is closed so getVoteWinnerListData can schedule
    /// again. A failure is swallowed and leaves the flag set.
    /// </summary>
    public void saveVoteEventData(string str)
    {

        var J = SimpleJSON.JSON.Parse(str);

        string path = Application.persistentDataPath + "/VotingDetails.txt";
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            TextWriter tw = new StreamWriter(path);

            tw.WriteLine("<data>");
            for (int i = 0; i < J["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = J["result"][i];
                writeVotingThings(node, tw);
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            isCalledVoteWinnerListData = false;
            tw.Close();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Expects a reply of the form key=number and stores the number as the in-game coin value, e.g.
    /// "coins=250" sets IngameCoin to 250. Text with no '=' or with a non-integer after it makes
    /// the handler throw, and the value stays unchanged.
    /// </summary>
    public void GetInterimData()
    {
        var load_url = string.Format("{0}/games/interim_custom?game_id={1}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId);
        var www = ThreadedWWW.GetText(load_url);
        www.downloadHandler.OnDownloadComplete += () =>
        {
            var str = www.text;
            string[] strs = str.Split('=');
            var IngameCoin = int.Parse(strs[1]);
            RALVENIXGameConstants.IngameCoin = IngameCoin;
            www.Dispose();
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www);
    }

    /// <summary>
    /// Posts the registration form only when both the push registration ID and the player ID are
    /// non-empty. The request is sent directly with Send instead of through ThreadedWWWManager, and
    /// only the upload's completion is observed; the response is not read.
    /// </summary>
    private void SaveDetails()
    {
        if (RALVENIXGameConstants.PNSRegistrationID.Length < 1 || RALVENIXGameConstants.googlePlayerId.Length < 1)
        {
            return;
        }

        var saveDetails_url = RALVENIXGameConstants.BASE_URL + "/submit";

        string emailAddress = "contact@mail.example";

        Dictionary<string, object> postData = new Dictionary<string, object>()
        {
            {"contestMode", "register"},
            {"googleId", RALVENIXGameConstants.googlePlayerId},
            {"googleName", RALVENIXGameConstants.googlePlayerName},
            {"emailAddress", emailAddress},
            {"game_id", RALVENIXGameConstants._gameId},
            {"v", Application.version},
            {"osv", RALVENIXGameConstants.gamePlatform},
            {"registration_id", RALVENIXGameConstants.PNSRegistrationID },
            {"avatar_url", RALVENIXGameConstants.googlePlayerAvatarUrl}
        };

        var www = ThreadedWWW.Post(saveDetails_url, postData);
        www.uploadHandler.OnUploadComplete += delegate
        {
            Debug.Log("Upload complete");
        };

        www.Send();
    }

    /// <summary>
    /// Queues a claim request on the general queue with no completion handler, so the reply is not
    /// read.
    /// </summary>
    public void ClaimPrize()
    {
        var load_url = string.Format("{0}/contest/claim?user_id={1}&game_id={2}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants.googlePlayerId, RALVENIXGameConstants._gameId);
        ThreadedWWW www = new ThreadedWWW(load_url);
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www);
    }

    // The running wins poll; a new one replaces it.
    Coroutine winsPoll;

    /// <summary>
    /// Refreshes past contest backgrounds through the shared call, which aborts any shared request
    /// in progress. It then restarts the wins poll so only one announceWinner loop runs at a time.
    /// </summary>
    public void getWins()
    {
        getPastBGS();
        if (winsPoll != null)
        {
            StopCoroutine(winsPoll);
        }
        winsPoll = StartCoroutine(announceWinner(string.Format("{0}/contest/wins?game_id={1}&lang={2}&user_id={3}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage, RALVENIXGameConstants.googlePlayerId)));
    }

    /// <summary>
    /// Loops until stopped, as getWins does before starting a new loop. Each pass downloads the
    /// wins list with the legacy WWW class, saves it through saveWonEvents, then waits 300 seconds.
    /// Error responses are not checked here; their bytes go to saveWonEvents like any other body.
    /// </summary>
    public IEnumerator announceWinner(string load_url)
    {
        while (true)
        {
            // Start a download of the given URL
            WWW www = new WWW(load_url);
            progressVal = www.uploadProgress;
            yield return www;

            string str = System.Text.Encoding.UTF8.GetString(www.bytes);
            saveWonEvents(str);

            yield return new WaitForSeconds(300);
        }
    }

    /// <summary>
    /// Rewrites WonEvents.txt from the wins list. An empty result, or a two-entry result whose
    /// first entry is 400, returns before the old file is deleted, so the previous file stays.
    /// saveWonJSON leaves out entries without coins, and any parse or file error is swallowed.
    /// </summary>
    public void saveWonEvents(string str)
    {
        try
        {
            var J = SimpleJSON.JSON.Parse(str);

            if (J["result"].Count <= 0 || (J["result"].Count == 2 && J["result"][0].Equals("400")))
            {
                return;
            }

            string path = Application.persistentDataPath + "/WonEvents.txt";

            if (File.Exists(path))
            {
                File.Delete(path);
            }

            TextWriter tw = new StreamWriter(path);
            tw.WriteLine("<data>");
            for (int i = 0; i < J["result"].Count; i++)
            {
                SimpleJSON.JSONNode node = J["result"][i];
                saveWonJSON(node, tw);
            }
            tw.WriteLine("</data>");
            tw.Close();

            if (showResult)
            {
                MainMenuScript.instance.ShowWonEventList();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Writes an event only when the coin count wins.C parses above zero: "50" writes an event with
    /// coins 50 and sets showResult, while "0" writes nothing. A missing or non-numeric value makes
    /// int.Parse throw, which ends the whole save in saveWonEvents.
    /// </summary>
    private void saveWonJSON(SimpleJSON.JSONNode node, TextWriter tw)
    {
        if (int.Parse(MarkupText((string)node["wins"]["C"])) > 0)
        {
            tw.WriteLine("<event>");
            tw.WriteLine("<contest_id>" + MarkupText((string)node["contest_id"]) + "</contest_id>");
            tw.WriteLine("<assignment>" + MarkupText((string)node["wins"]["theme"]) + "</assignment>");
            tw.WriteLine("<score>" + MarkupText((string)node["wins"]["score"]) + "</score>");
            tw.WriteLine("<position>" + MarkupText((string)node["wins"]["position"]) + "</position>");
            tw.WriteLine("<coins>" + MarkupText((string)node["wins"]["C"]) + "</coins>");
            tw.WriteLine("</event>");
            showResult = true;
        }
    }

    public void getVotingEventsList()
    {
    }

    /// <summary>
    /// Public entry for the vote-event list; like the other shared loads, it replaces any shared
    /// request still in flight.
    /// </summary>
    public void LoadVoteEvents(string loadUrl)
    {
        DoSharedCall(loadUrl, () => {
            saveVoteEvents(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Writes the same VotingDetails.txt as saveVoteEventData, then closes the Loading scene and
    /// shows the vote event list. The UI steps run only after the file is closed; if anything
    /// throws first they are skipped and Loading stays open.
    /// </summary>
    public void saveVoteEvents(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);
        string path = Application.persistentDataPath + "/VotingDetails.txt";

        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            TextWriter tw = new StreamWriter(path);
            tw.WriteLine("<data>");
            for (int i = 0; i < J["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = J["result"][i];
                writeVotingThings(node, tw);
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();

            GameMethods.unloadAdditive("Loading");
            OnlineEventsListsManager.instance.showVoteEventList();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The themebackground, eventPromo and event_types elements are always written empty. The image
    /// locations go into BGImg and PromoImg as local paths under online_images/bg and
    /// online_images/promo, matching where LoadImages saves them. The reward comes from the nested
    /// award_for_voting.c value.
    /// </summary>
    private void writeVotingThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + MarkupText((string)node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<assignment>" + MarkupText((string)node["theme"]) + "</assignment>");
        tw.WriteLine("<time>" + MarkupText((string)node["voting_ends_in_minutes"]) + "</time>");
        tw.WriteLine("<themebackground></themebackground>");
        tw.WriteLine("<eventPromo></eventPromo>");
        tw.WriteLine("<event_types></event_types>");

        var path = Application.persistentDataPath + "/online_images/";
        var url = (string)node["themebackground"];
        var bgName = url.Substring(url.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + path + "bg/" + bgName + "</BGImg>");

        url = (string)node["event_promo_rectangle"];
        var promoName = url.Substring(url.LastIndexOf('/') + 1);
        tw.WriteLine("<PromoImg>" + path + "promo/" + promoName + "</PromoImg>");

        tw.WriteLine("<images_to_vote_on>" + MarkupText((string)node["images_to_vote_on"]) + "</images_to_vote_on>");
        tw.WriteLine("<reward>" + MarkupText((string)node["award_for_voting"]["c"]) + "</reward>");
        tw.WriteLine("<requirement>" + MarkupText((string)node["theme_description"]) + "</requirement>");
    }

    /// <summary>
    /// When signed in, it shows Loading, requests the current page of images to vote on, then
    /// advances pageNum so the next call fetches the following page. When not signed in, it opens
    /// the sign-in panel, resets paging to page 1 and logs the event.
    /// </summary>
    public void getVotingImage()
    {
        bool signedIn = PlayGameServices.isSignedIn();

        if (signedIn)
        {
            GameMethods.loadAdditive("Loading", string.Empty);
            string loadUrl = RALVENIXGameConstants.BASE_URL + "/uploads/forvote&contest_id=" + GameDatas.instance.contestId + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&game_id=" + RALVENIXGameConstants._gameId + "&v=" + Application.version + "&osv=" + RALVENIXGameConstants.gamePlatform+"&page_no="+RALVENIXGameConstants.pageNum;
            RALVENIXGameConstants.pageNum++;
            LoadVoteDetail(loadUrl);
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "SignInPanel");
            RALVENIXGameConstants.pageNum = 1;
            GAHelper.LogEvent("SE - VFD", "Property", "Sign in to Vote", 1);
        }
    }

    /// <summary>
    /// The clickedOnVoteOtherEvent flag is set before the request and set again on completion, just
    /// before the response is saved.
    /// </summary>
    public void LoadVoteDetail(string loadUrl)
    {
        RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
        DoSharedCall(loadUrl, () => {
            RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
            saveVoteImgText(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Aborts both kinds of pending shared request. SHAREDWWW is aborted only once sent, then
    /// cleared, and errors from that are swallowed. sharedThreadedWWW is aborted but the field
    /// keeps its reference until DoSharedCall replaces it.
    /// </summary>
    public void cancelSHAREDCall()
    {
        try
        {
            if (SHAREDWWW != null && !SHAREDWWW.isModifiable)
            {
                SHAREDWWW.Abort();
                SHAREDWWW = null;
            }
        }
        catch { }

        if (sharedThreadedWWW != null)
        {
            sharedThreadedWWW.Abort();
        }
    }

    /// <summary>
    /// Cancels any pending shared request, creates a new text request and queues it on the general
    /// queue. The handler on mainThreadDownloadHandler runs the action first and disposes the
    /// request afterwards, since every action reads sharedThreadedWWW.text.
    /// </summary>
    void DoSharedCall(string url, Action action)
    {
        cancelSHAREDCall();
        sharedThreadedWWW = ThreadedWWW.GetText(url);
        sharedThreadedWWW.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            if (action != null)
            {
                action();
            }

            sharedThreadedWWW.Dispose();
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, sharedThreadedWWW);
    }

    /// <summary>
    /// An empty result, or two entries with 400 first, closes Loading, shows the no-image popup,
    /// logs analytics and resets paging to 1. Otherwise it sets totalEvents to the entry count,
    /// writes VotingImgDetails.txt and queues one image download per entry keyed by its 0-based
    /// index, e.g. three entries give keys 0, 1 and 2.
    /// </summary>
    public void saveVoteImgText(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);



        if (J["result"].Count <= 0 || (J["result"].Count == 2 && J["result"][0].Equals("400")))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
            GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName, false);
            GAHelper.LogFireBaseEvent("start_vote", "no_image", "1", false);
            RALVENIXGameConstants.pageNum = 1;
            return;
        }

        // Replaced before any download is queued, because each completion adds to this dictionary
        // and a key left from an earlier page would make Add throw.
        GameDatas.instance.onlineVoting = new Dictionary<int, Sprite>();

        RALVENIXGameConstants.totalEvents = J["result"].Count;
        string path = Application.persistentDataPath + "/VotingImgDetails.txt";

        if (File.Exists(path))
        {
            File.Delete(path);
        }
        TextWriter tw = new StreamWriter(path);

        tw.WriteLine("<data>");
        for (int i = 0; i < J["result"].Count; i++)
        {
            tw.WriteLine("<event>");

            SimpleJSON.JSONNode node = J["result"][i];



            writeVotingStuff(node, tw);

            LoadVotingImage((string)node["image_url"], (string)node["contest_id"], i);
            tw.WriteLine("</event>");
        }

        tw.WriteLine("</data>");
        tw.Close();
    }
    /// <summary>
    /// The contest_id element comes from GameDatas.instance.contestId, the contest being voted on,
    /// not from the entry.
    /// </summary>
    public void writeVotingStuff(SimpleJSON.JSONNode node, TextWriter tw)
    {

        tw.WriteLine("<contest_id>" + GameDatas.instance.contestId + "</contest_id>");
        tw.WriteLine("<image_url>" + MarkupText((string)node["image_url"]) + "</image_url>");
        tw.WriteLine("<id>" + MarkupText((string)node["id"]) + "</id>");

    }
    /// <summary>
    /// Each download becomes a sprite stored at its Position. When the dictionary reaches
    /// totalEvents, entries 0 to Count-1 are counted for non-null sprites in nullImg: none gives
    /// the no-image popup and a page reset, any opens the voting scene. With three entries, only
    /// the third completion, in whatever order they arrive, runs that check.
    /// </summary>
    void LoadVotingImage(string url, string id, int Position)
    {
        ThreadedWWW www = ThreadedWWW.Get(url);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            // The 1x1 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            tex.LoadImage(www.bytes);
            tex.wrapMode = TextureWrapMode.Clamp;

            tex.Apply();
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f);

            GameDatas.instance.onlineVoting.Add(Position, sprite);

            int nullImg = 0;
            if (GameDatas.instance.onlineVoting.Count >= RALVENIXGameConstants.totalEvents)
            {
                for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
                {
                    if (GameDatas.instance.onlineVoting[i] != null)
                    {
                        nullImg++;
                    }
                }
                if (nullImg <= 0)
                {
                    GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName, false);
                    GAHelper.LogFireBaseEvent("start_vote", "no_image", "1", false);
                    GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
                    RALVENIXGameConstants.pageNum = 1;
                }
                else
                {
                    OnlineEventsListsManager.instance.showVotingScene();
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    /// <summary>
    /// Closes Loading only once every expected voting sprite has arrived.
    /// </summary>
    public void showVoting()
    {
        if (GameDatas.instance.onlineVoting.Count >= RALVENIXGameConstants.totalEvents)
        {
            GameMethods.unloadAdditive("Loading");
        }
    }

    /// <summary>
    /// Opens Loading and requests the leaderboard for GameDatas.instance.contestId;
    /// saveWinnerDetails handles the reply.
    /// </summary>
    public void getLeaderBoardDetail()
    {
        GameMethods.loadAdditive("Loading", string.Empty);
        string loadUrl = RALVENIXGameConstants.BASE_URL + "/uploads/leaderboard&game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&contest_id=" + GameDatas.instance.contestId;
        LoadWinnerDetail(loadUrl);
    }

    void LoadWinnerDetail(string loadUrl)
    {
        DoSharedCall(loadUrl, () => {
            saveWinnerDetails(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Works like saveVoteImgText for the leaderboard: an empty or error result shows the no-winner
    /// popup. Otherwise it writes LeaderBoardDetails.txt and queues winner images with 1-based
    /// places.
    /// </summary>
    public void saveWinnerDetails(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);

        if (J["result"].Count <= 0 || (J["result"].Count == 2 && J["result"][0].Equals("400")))
        {
            GameMethods.unloadAdditive("Loading");
            GAHelper.LogFireBaseEvent("select_winners", "no_image", "1", false);
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
            return;
        }

        RALVENIXGameConstants.totalEvents = J["result"].Count;
        GameDatas.instance.onlineWinner = new Dictionary<int, Sprite>();
        string path = Application.persistentDataPath + "/LeaderBoardDetails.txt";

        if (File.Exists(path))
        {
            File.Delete(path);
        }

        TextWriter tw = new StreamWriter(path);

        tw.WriteLine("<data>");
        for (int i = 0; i < J["result"].Count; i++)
        {
            tw.WriteLine("<event>");

            SimpleJSON.JSONNode node = J["result"][i];
            writeLeaderBoardStuff(node, tw);
            LoadWinnerImage((string)node["image_url"], (string)node["contest_id"], i + 1);
            tw.WriteLine("</event>");
        }

        tw.WriteLine("</data>");
        tw.Close();
    }

    /// <summary>
    /// Each completion also schedules showWinners one second later, which closes Loading once all
    /// images are in, and the completion that brings the count to totalEvents opens the
    /// leaderboard. With five entries, the fifth image opens the leaderboard and Loading closes
    /// about a second later.
    /// </summary>
    void LoadWinnerImage(string url, string id, int place)
    {
        ThreadedWWW www = ThreadedWWW.Get(url);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            tex.LoadImage(www.bytes);
            tex.wrapMode = TextureWrapMode.Clamp;

            tex.Apply();
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f);

            // Keyed by the entry's place in the list (1 for the first), where WinnerBuilder looks
            // for it, so entries that share a rank each keep their image.
            GameDatas.instance.onlineWinner.Add(place, sprite);
            Invoke("showWinners", 1f);

            if (GameDatas.instance.onlineWinner.Count >= RALVENIXGameConstants.totalEvents)
            {
                OnlineEventsListsManager.instance.showLeaderBoard();
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    public void showWinners()
    {
        if (GameDatas.instance.onlineWinner.Count >= RALVENIXGameConstants.totalEvents)
        {
            GameMethods.unloadAdditive("Loading");
        }
    }

    public void getpastEvenstList()
    {
    }

    /// <summary>
    /// Replaces every "&amp;" with "and" so values can sit inside the markup without breaking the
    /// parser; null becomes an empty string. Example: "Rock &amp; Roll" is written as "Rock and
    /// Roll". The characters "&lt;" and "&gt;" are written as markup entities.
    /// </summary>
    string MarkupText(string old)
    {
        // Ampersands are replaced first, so the ampersands that the later entity replacements add
        // are kept: "a<b & c" becomes "a&lt;b and c".
        return old != null ? old.Replace("&", "and").Replace("<", "&lt;").Replace(">", "&gt;") : string.Empty;
    }

    /// <summary>
    /// Every field is escaped; the player image and image URLs are stored as text, not turned into
    /// local paths.
    /// </summary>
    public void writeLeaderBoardStuff(SimpleJSON.JSONNode node, TextWriter tw)
    {

        tw.WriteLine("<contest_id>" + MarkupText((string)node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<rank>" + MarkupText((string)node["rank"]) + "</rank>");
        tw.WriteLine("<player_id>" + MarkupText((string)node["player_id"]) + "</player_id>");
        tw.WriteLine("<player_name>" + MarkupText((string)node["player_name"]) + "</player_name>");
        tw.WriteLine("<player_image>" + MarkupText((string)node["player_image"]) + "</player_image>");
        tw.WriteLine("<image_url>" + MarkupText((string)node["image_url"]) + "</image_url>");
        tw.WriteLine("<score>" + MarkupText((string)node["score"]) + "</score>");
        tw.WriteLine("<country_code>" + MarkupText((string)node["country_code"]) + "</country_code>");

    }

    /// <summary>
    /// Shared-call load of past events; savePastEvent writes them and shows the past-event list.
    /// </summary>
    public void LoadPastEvent(string loadUrl)
    {
        DoSharedCall(loadUrl, () => {
            savePastEvent(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Treats a result of at most one entry whose first entry equals "null" as empty, closing
    /// Loading and opening the no-winner popup. Otherwise it writes WinnerDetails.txt, queues
    /// background and promo downloads from the capitalised Themebackground key, then closes Loading
    /// and shows the past-event list.
    /// </summary>
    public void savePastEvent(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);


        if (J["result"].Count <= 1 && J["result"][0].Equals("null"))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
            return;
        }

        string path = Application.persistentDataPath + "/WinnerDetails.txt";

        if (File.Exists(path))
        {
            File.Delete(path);
        }
        TextWriter tw = new StreamWriter(path);

        tw.WriteLine("<data>");
        for (int i = 0; i < J["result"].Count; i++)
        {
            tw.WriteLine("<event>");

            SimpleJSON.JSONNode node = J["result"][i];

            writeThings(node, tw);

            LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
            LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
            tw.WriteLine("</event>");
        }

        tw.WriteLine("</data>");
        tw.Close();
        GameMethods.unloadAdditive("Loading");
        OnlineEventsListsManager.instance.showPastEventList();
    }
    /// <summary>
    /// Like writeVotingThings, but with rank and the capitalised Themebackground key. A promo URL
    /// of exactly one space counts as no promo, so PromoImg holds only the promo folder path,
    /// ending in "online_images/promo/" with no file name.
    /// </summary>
    private void writeThings(SimpleJSON.JSONNode node, TextWriter tw)
    {

        tw.WriteLine("<contest_id>" + MarkupText((string)node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<assignment>" + MarkupText((string)node["theme"]) + "</assignment>");
        tw.WriteLine("<themebackground></themebackground>");
        tw.WriteLine("<eventPromo></eventPromo>");
        tw.WriteLine("<event_types></event_types>");
        tw.WriteLine("<rank>" + MarkupText((string)node["rank"]) + "</rank>");

        var path = Application.persistentDataPath + "/online_images/";
        var url = (string)node["Themebackground"];
        var bgName = url.Substring(url.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + path + "bg/" + bgName + "</BGImg>");

        url = (string)node["event_promo_rectangle"];
        string promoName;
        if (url.ToString() != " ")
        {
            promoName = url.Substring(url.LastIndexOf('/') + 1);
        }
        else
        {
            promoName = string.Empty;
        }
        tw.WriteLine("<PromoImg>" + path + "promo/" + promoName + "</PromoImg>");
    }

    /// <summary>
    /// Downloads a profile entry's image into Profile/MultiPlayer unless the file already exists.
    /// On completion it loads the file as a sprite into the mapping entry keyed by contest id plus
    /// "-profile", if that entry exists and is not null. When a profile panel is found and the page
    /// is in online mode, it also adds the look with its theme, score, background and win flag.
    /// </summary>
    void LoadModel(string url, string themeName, string score, string bgURL, string id, int index, string isWon)
    {
        string onlineImgDir = Application.persistentDataPath + "/Profile/MultiPlayer/";
        try
        {
            // Created before the download is queued, since the file is written straight into this
            // folder.
            if (!Directory.Exists(onlineImgDir))
            {
                Directory.CreateDirectory(onlineImgDir);
            }
        }
        catch { }
        string _imgName = url.Substring(url.LastIndexOf('/') + 1);
        string path = onlineImgDir + _imgName;

        if (File.Exists(path))
        {
            return;
        }

        ThreadedWWW www = ThreadedWWW.GetFile(url, path);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + "-profile"))
            {
                if (GameDatas.instance.onlineImageMapping[id + "-profile"] != null)
                {
                    GameDatas.instance.onlineImageMapping[id + "-profile"].sprite = LoadPNG(onlineImgDir + _imgName);
                }
            }
            if (GameObject.Find("ProfileSharePanel") != null || GameObject.Find("ProfilePanel") != null)
            {
                if (ProfilePage.instance.currentMode == "online")
                {
                    ProfilePage.instance.addmyLooks(onlineImgDir + _imgName, themeName, score, bgURL, isWon);
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    /// <summary>
    /// Saves a contest background (isBG) or promo image under online_images/bg or
    /// online_images/promo by its name after the last slash, skipping the download when the file is
    /// there. After a download, the mapping entry for the contest id plus "-bg" or "-promo", e.g.
    /// "42-bg", gets the new sprite. An existing file returns before this, so the mapping is not
    /// touched on that path.
    /// </summary>
    void LoadImages(bool isBG, string url, string id)
    {

        string imgDir = Path.Combine(Application.persistentDataPath, "online_images");
        string finalDir = Path.Combine(Application.persistentDataPath, "online_images");
        finalDir = Path.Combine(finalDir, isBG ? "bg" : "promo");

        string _imgName = url.Substring(url.LastIndexOf('/') + 1);

        string path = Path.Combine(finalDir, _imgName);

        if (File.Exists(path))
        {
            return;
        }

        // Both folder levels are created before the download, which writes straight into finalDir.
        try
        {
            if (!Directory.Exists(imgDir))
            {
                Directory.CreateDirectory(imgDir);
            }
            if (!Directory.Exists(finalDir))
            {
                Directory.CreateDirectory(finalDir);
            }
        }
        catch { }

        ThreadedWWW www = ThreadedWWW.GetFile(url, path);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            string type = isBG ? "-bg" : "-promo";
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + type))
            {
                if (GameDatas.instance.onlineImageMapping[id + type] != null)
                {
                    GameDatas.instance.onlineImageMapping[id + type].sprite = LoadPNG(Path.Combine(finalDir, _imgName));
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    /// <summary>
    /// Returns null when the file is missing. Otherwise it decodes the file into a texture, whose
    /// 2x2 size LoadImage replaces, and wraps it in a centre-pivot sprite covering the whole
    /// texture.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            byte[] fileData;
            fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }

        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        return null;
    }

    /// <summary>
    /// Requests schedules in winners mode through the shared call; savePastEventData writes them.
    /// </summary>
    public void getPastBGS()
    {
        LoadPastBGS(RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&mode=winners");
    }

    void LoadPastBGS(string loadUrl)
    {
        DoSharedCall(loadUrl, () => {
            savePastEventData(sharedThreadedWWW.text);
        });
    }

    /// <summary>
    /// Uses the same file and checks as savePastEvent, but on success it leaves Loading and the
    /// past-event list alone. On an empty result it still closes Loading and shows the no-winner
    /// popup.
    /// </summary>
    public void savePastEventData(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);


        if (J["result"].Count <= 1 && J["result"][0].Equals("null"))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
            return;
        }

        string path = Application.persistentDataPath + "/WinnerDetails.txt";
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        TextWriter tw = new StreamWriter(path);

        tw.WriteLine("<data>");
        for (int i = 0; i < J["result"].Count; i++)
        {
            tw.WriteLine("<event>");

            SimpleJSON.JSONNode node = J["result"][i];

            writeThings(node, tw);

            LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
            LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
            tw.WriteLine("</event>");
        }

        tw.WriteLine("</data>");
        tw.Close();
    }

    /// <summary>
    /// Only queues background and promo downloads for each entry and writes no file; an empty
    /// result returns at once.
    /// </summary>
    public void downloadPastBGS(string str)
    {
        var J = SimpleJSON.JSON.Parse(str);

        if (J["result"].Count <= 1 && J["result"][0].Equals("null"))
        {
            return;
        }

        for (int i = 0; i < J["result"].Count; i++)
        {
            SimpleJSON.JSONNode node = J["result"][i];
            LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
            LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
        }

    }
    // Update is called once per frame
    void Update() { }
}
