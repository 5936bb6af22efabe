/*
 * Drives one menu screen that shows one of three lists, picked in Awake from the static
 * screenNumber: style events, voting events or winners. For style events it pools 15 button
 * instances, sizes the scroller for every event, and then fills a sliding window [startVal,
 * endVal) of entries. Update moves that window forward or back when a swipe ends near its edge.
 * The voting and winners lists parse an XML file from persistent data into the shared
 * GameDatas.instance.xmls before laying out their buttons, so the last list parsed owns that node
 * list. openLastPlayedLevel reads the same node list and several JSON maps to fill GameDatas with
 * the chosen event before loading the opponent search scene.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using MyGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml;
using SimpleJSON;
using System.IO;
using UnityEngine.EventSystems;
using Facebook.Unity;


public class OnlineEventsListsManager : MonoBehaviour
{
    /// <summary>
    /// Set by makeOnlineXml to the number of event elements parsed. It stays 0 when reading or
    /// parsing fails, and callers treat 0 as "nothing to show".
    /// </summary>
    public int xmlNodeCount;
    public Text headOnlineTxt, headTxtWinner, totalCoinsEvents, totalCoinsVoteWin;
    public GameObject contentHolderStyleEvent, styleButtonPrefab, onlinePlayPanel, contentHolderWinner,voteButtonPrefab, winnerButtonPrefab, voteWinnersPanel;
    public string myText;
    /// <summary>
    /// Holds the scroll position seen on the last frame. Update compares it with currentYPos to
    /// tell whether scrolling has settled.
    /// </summary>
    public Vector3 previousYPos = new Vector3(0, 0, 0);
    public static OnlineEventsListsManager instance;
    /// <summary>
    /// Static, so it survives scene reloads. DisplayScreen treats 1 as style events, 2 as voting
    /// and 3 as winners, and any other value falls back to style events.
    /// </summary>
    public static int screenNumber = 1;
    /// <summary>
    /// DisplayScreen clears this flag and openWin, then sets only the one that matches the chosen
    /// screen.
    /// </summary>
    public static bool openVote = false;
    public static bool openWin = false;
    public Image googlePlayerImage;
    public GameObject evretoSaleIndicator;

    /// <summary>
    /// Awake fills this with 15 inactive button instances parented under the scroll content.
    /// </summary>
    public GameObject[] PrefabPool = new GameObject[15];
    /// <summary>
    /// Update stops doing any work once this reaches the number of loaded event nodes.
    /// </summary>
    public int levelLoadedCounter = 0;
    public ScrollerClass scroll;

    /// <summary>
    /// Set while addButtonToOnlineContest builds the first window, and cleared by loadNext and
    /// loadPrev before paging.
    /// </summary>
    public bool isFirstTimeLoading = false;
    void Awake()
    {
        // Any exception during setup is swallowed, so the two constant resets after this block
        // still run.
        try
        {
            instance = this;
            // Must be assigned before the pool is built, because the pooled buttons are parented
            // to it and Update reads its anchoredPosition.
            scrollContent = contentHolderStyleEvent.GetComponent<RectTransform>();
            for (int i = 0; i < 15; i++)
            {
                GameObject instance = Instantiate(styleButtonPrefab, scrollContent.transform);
                PrefabPool[i] = instance;
                instance.SetActive(false);
            }
            // Runs after the pool exists, because building the style events list uses the scroller
            // content.
            DisplayScreen(screenNumber);
        }
        catch (Exception e)
        {
        }
        RALVENIXGameConstants.AppRatorShown = false;
        RALVENIXGameConstants.PNSPopupShown = false;
    }
    /// <summary>
    /// Guards against scheduling a second page load before the first finishes. loadEventDetails
    /// clears it at its end.
    /// </summary>
    public bool isLevelLoading = false;
    public Vector3 startPosition;
    public Vector3 currentYPos;
    /// <summary>
    /// Press y minus release y, so it is negative when the pointer was released above where it was
    /// pressed.
    /// </summary>
    float swipe;
    public RectTransform scrollContent;
    void Update()
    {
        if (levelLoadedCounter >= GameDatas.instance.xmls.Count)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            swipe = startPosition.y - Input.mousePosition.y;
        }
        // A frame where the position changed only records it. Swipes are acted on only once the
        // position is the same as on the previous frame.
        if (currentYPos != previousYPos)
        {
            previousYPos = currentYPos;
        }
        else
        {
            if (currentYPos == previousYPos)
            {
                // An upward release pages forward once the content is scrolled far enough. For
                // example, with endVal 10 the threshold is 670 * 6 = 4020.
                if (swipe < 0)
                {
                    // Zeroed first so one release triggers at most one page check.
                    swipe = 0;
                    if (isLevelLoading == false)
                    {
                        Vector2 scrollPos = scrollContent.anchoredPosition;
                        if (scrollPos.y >= (670 * (endVal - 4)))
                        {
                            isLevelLoading = true;
                            // Called by name through Invoke, so renaming loadNext would break this
                            // call without a compile error.
                            Invoke("loadNext", 0);
                        }
                    }
                }
                else if (swipe > 0)
                {
                    swipe = 0;
                    if (isLevelLoading == false)
                    {
                        // A downward release pages back when the content is near the top of the
                        // window. For example, with startVal 10 this happens at y <= 670 * 12 =
                        // 8040.
                        if (scrollContent.anchoredPosition.y <= (670 * (startVal + 2)))
                        {
                            isLevelLoading = true;
                            Invoke("loadPrev", 0);
                        }
                    }
                }
            }
        }

    }


    /// <summary>
    /// Both paging methods funnel into loadEventDetails, with +1 to move forward and -1 to move
    /// back.
    /// </summary>
    public void loadNext()
    {
        isFirstTimeLoading = false;
        loadEventDetails(1);
    }
    public void loadPrev()
    {
        isFirstTimeLoading = false;
        loadEventDetails(-1);
    }
    /// <summary>
    /// openLastPlayedLevel indexes this array with header_no - 1, so header numbers 1 to 100 map
    /// onto its 100 slots.
    /// </summary>
    public Sprite[] OnlinelevelHeaderImageArr = new Sprite[100];


    private void Start()
    {
        // Polls twice a second for the whole life of the screen.
        InvokeRepeating("CheckForEvretoOffers", 0f, 0.5f);
        showPlayerImage();

        // The coin balance is written to both labels once here and is not refreshed elsewhere in
        // this class.
        totalCoinsEvents.text = totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    void CheckForEvretoOffers()
    {
        //Check for internet connection before showing offers
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            // The sale indicator is shown only when the network is reachable and the wrapper
            // reports at least one offer.
            evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());

        }
        else
        {
            evretoSaleIndicator.SetActive(false);
        }
    }
    /// <summary>
    /// Together they form the half-open window [startVal, endVal) of event entries handed to the
    /// scroller.
    /// </summary>
    public int startVal = 0, endVal;
    /// <summary>
    /// INDEX 0 places the first window of 5 entries. A nonzero INDEX pages with windows of 10.
    /// Negative values move back by one pool; positive values start at endVal - 1, so consecutive
    /// windows share one entry.
    /// </summary>
    public void loadEventDetails(int INDEX = 0)
    {
        if (INDEX == 0)
        {
            RALVENIXGameConstants.SinglePlayerLevelPool = 5;
        }
        else
        {
            RALVENIXGameConstants.SinglePlayerLevelPool = 10;
        }

        if (INDEX < 0)
        {
            // For example, startVal 9 becomes -1 here, is clamped to 0 below, and gives endVal 10.
            startVal -= RALVENIXGameConstants.SinglePlayerLevelPool;
        }
        else if (INDEX > 0)
        {
            // For example, with endVal 10 and INDEX 1: startVal = 9 + 10 * 0 = 9, so endVal = 19.
            startVal = endVal - 1;
            startVal += RALVENIXGameConstants.SinglePlayerLevelPool * (INDEX - 1);
        }
        else
        {
            // For example, with 7 levels played, startVal = 6 and endVal = 11.
            startVal = RALVENIXGameConstants.MultiPlayerLevelsPlayed - 1;
            if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100 || RALVENIXGameConstants.Default_MP_LevelsUnlocked == 100)
            {
                // Once 100 levels are played, or 100 are unlocked by default, the window is placed
                // around the last played level instead.
                startVal = RALVENIXGameConstants.LAST_PLAYED_LEVEL - 3;
            }
        }
        if (startVal < 0)
        {
            startVal = 0;
        }
        // The first visit always starts at the top of the list.
        if (UserPrefs.isFirstStyleEvent())
        {
            startVal = 0;
        }
        endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;
        // Clamps to the node count. For example, with 12 nodes a computed endVal of 19 becomes 12.
        if (endVal >= GameDatas.instance.xmls.Count)
        {
            endVal = GameDatas.instance.xmls.Count;
        }

        scroll.handleStyleDiaryPage(contentHolderStyleEvent ,styleButtonPrefab,startVal,endVal);
        // Cleared only after the scroller is updated, so Update can schedule the next page.
        isLevelLoading = false;
    }
    private void DisplayScreen(int num)
    {
        RALVENIXGameConstants.showVoteWinPanel = false;
        openVote = false;
        openWin = false;


        switch (num)
        {
            case 1:
                RALVENIXGameConstants.showNoContestAlertForUpdate = false;
                // Clears the played-event sort and count before the list is rebuilt.
                GameDatas.instance.playedEventSort = new Dictionary<int, string>();
                GameDatas.instance.OnlineEventPlayedCount = 0;
                OnLineEvents();
                break;
            case 2:
                openVote = true;
                Voting();
                break;
            case 3:
                openWin = true;
                Winners();
                break;
            default:
                OnLineEvents();
                break;
        }
        // The asset download queue is unpaused after whichever screen is shown.
        AssetDownloadHelper.instance.PauseQueue(false);
    }

    public void OnLineEvents()
    {
        // Analytics are logged only when the screen is not entered from in-game. The flag is
        // consumed here so that the next entry logs again.
        if (!MainMenuScript.fromIngame)
        {
            GAHelper.LogEvent("Select - SE", "Tap");

        }
        else
        {
            MainMenuScript.fromIngame = false;
        }

        GameDatas.instance.onlineContest = true;
        headOnlineTxt.text = "STYLE EVENTS DAILY";
        // Sets the localization key for the header label.
        headTxtWinner.GetComponent<TextLocalize>().key = "styleevent_ingame";

        myText = string.Empty;
        onlinePlayPanel.SetActive(true);
        addButtonToOnlineContest();
    }

    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        GAHelper.LogFireBaseEvent("open_profile", "source", "se_levelselect_screen", true);
        // Sets the profile flag before loading the Loading scene additively.
        GameMethods.loadAdditive("Loading", string.Empty);
    }

    public void Voting()
    {
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }
        GAHelper.LogEvent("Select - VFD", "Tap");

        // DontTriggerEvent suppresses the select_content events once and is then cleared.
        if (!RALVENIXGameConstants.DontTriggerEvent)
        {
            GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", false);
            GAHelper.LogFireBaseEvent("select_content", "item_id", "vote", false);
        }
        RALVENIXGameConstants.DontTriggerEvent = false;

        GameDatas.instance.onlineContest = true;
        // Replaces the shared node list with voting data. The panel below is activated even when
        // the no-contest popup was loaded instead.
        showVoteEventList();
        handleHeaderText("VOTE ON LOOKS");
        headTxtWinner.GetComponent<TextLocalize>().key = "voteonlook_ingame";

        voteWinnersPanel.SetActive(true);
    }

    public void Winners()
    {
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }

        GAHelper.LogEvent("Select - SW", "Tap");

        if (!RALVENIXGameConstants.DontTriggerEvent)
        {
            GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", false);
            GAHelper.LogFireBaseEvent("select_content", "item_id", "winner", false);
        }
        RALVENIXGameConstants.DontTriggerEvent = false;

        GameDatas.instance.onlineContest = true;
        showPastEventList();
        handleHeaderText("WINNERS");
        headTxtWinner.GetComponent<TextLocalize>().key = "winnertab";
        voteWinnersPanel.SetActive(true);
    }

    /// <summary>
    /// Reads the whole file line by line, joins the lines without separators, parses them, and
    /// stores every event element in GameDatas.instance.xmls. On any failure it changes to the
    /// MainMenu scene, xmlNodeCount stays 0, and a failure before the assignment leaves the
    /// previous node list in place.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {
        XmlDocument xml_doc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched during parsing.
        xml_doc.XmlResolver = null;
        xmlNodeCount = 0;
        XmlNodeList element;
        try
        {
            TextReader tr = new StreamReader(Application.persistentDataPath + "/" + fileName);
            string line;
            string xmlpath = string.Empty;
            while ((line = tr.ReadLine()) != null)
            {
                xmlpath += line;
            }

            xml_doc.LoadXml(xmlpath);
            element = xml_doc.GetElementsByTagName("event");
            GameDatas.instance.xmls = element;
            xmlNodeCount = element.Count;
            tr.Close();
        }
        catch (Exception e)
        {
            GameMethods.changeScene("MainMenu", "Intro", "Scene");
        }
    }

    /// <summary>
    /// Sizes the container for every event, loads the first window, then scrolls to the player's
    /// position at 680 pixels per entry. For example, with 5 levels played: 670 * 5 + 10 * 5 =
    /// 3400.
    /// </summary>
    private void addButtonToOnlineContest()
    {
        isFirstTimeLoading = true;
        startVal = 0;
        endVal = GameDatas.instance.xmls.Count;
        scroll.expandContainer(contentHolderStyleEvent, styleButtonPrefab, startVal, endVal);
        loadEventDetails(0);

        if (RALVENIXGameConstants.MultiPlayerLevelsPlayed < 100)
        {
            if (RALVENIXGameConstants.Default_MP_LevelsUnlocked == 100)
            {
                // For example, with LAST_PLAYED_LEVEL 8: 680 * 7 = 4760.
                scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, (float)((670 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL-1)) + 10 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL-1)));
            }
            else
            {
                scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, (float)((670*RALVENIXGameConstants.MultiPlayerLevelsPlayed) + 10 * RALVENIXGameConstants.MultiPlayerLevelsPlayed));
            }
        }
        else
        {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, (float)((670 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1)) + (10 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1))));
        }

        // Must run after loadEventDetails, which reads the same first-visit flag to force startVal
        // to 0 before it is cleared here.
        if (UserPrefs.isFirstStyleEvent())
        {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, -30);
            UserPrefs.setFirstStyleEventFalse();

        }


    }

    public void handleHeaderText(string val)
    {
        headTxtWinner.text = val;
        // myText keeps a copy of the header text shown.
        myText = val;
    }

    public void showVotingScene()
    {
        // The Voting scene is entered only if the file yields at least one event. Otherwise the
        // no-image popup is loaded additively.
        makeOnlineXml("VotingImgDetails.txt");
        if (xmlNodeCount > 0)
        {
            GameMethods.changeScene("Voting", "MainMenu", "Scene");
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
        }
    }

    public void showVoteEventList()
    {
        makeOnlineXml("VotingDetails.txt");
        if (xmlNodeCount > 0)
        {
            addVoteEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }
    }

    public void addVoteEvents()
    {
        // Lays out one button per parsed node.
        ScrollerClass.instance.alignButtons(contentHolderWinner,voteButtonPrefab, GameDatas.instance.xmls.Count,"voting");       
        if(!DeviceSize.isPhone())
        {
            // On non-phone devices the content height grows by a further 350.
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x, contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350); // hardcoded the y value.
        }
    }

    public void showPastEventList()
    {
        makeOnlineXml("WinnerDetails.txt");
        if (xmlNodeCount > 0)
        {
            addPastEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
    }

    public void addPastEvents()
    {
        // Uses the winner prefab on the same content holder that the voting list uses.
        ScrollerClass.instance.alignButtons(contentHolderWinner, winnerButtonPrefab, GameDatas.instance.xmls.Count,"winner");
        if(!DeviceSize.isPhone())
        {
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x, contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350); // hardcoded the y value.
        }

    }


    public void showLeaderBoard()
    {
        GameMethods.changeScene("Winner", "MainMenu", "Scene");
    }

    public void openStore()
    {
        // Records where the store was opened from before loading it.
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store", string.Empty);
    }

    public void Back()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public GameObject oopsPanel;


    /// <summary>
    /// Displaies the oops panel.
    /// </summary>
    public void displayOopsPanel()
    {
        oopsPanel.SetActive(true);
    }

    public void hideOopsPanel()
    {
        oopsPanel.SetActive(false);
        // addButtonToOnlineContest below sets the scroll position again, so the final position
        // comes from that method.
        scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, (float)((670 * RALVENIXGameConstants.MultiPlayerLevelsPlayed) + 10 * RALVENIXGameConstants.MultiPlayerLevelsPlayed));
        addButtonToOnlineContest();
    }

    /// <summary>
    /// Shows the search opponent scene.
    /// </summary>
    public void openLastPlayedLevel()
    {
        oopsPanel.SetActive(false);

        MainMenuScript.instance.processTheXml();
        // The event name comes from the third child of the node at index MultiPlayerLevelsPlayed,
        // so that index must be below the node count.
        string eventName = GameDatas.instance.xmls[RALVENIXGameConstants.MultiPlayerLevelsPlayed].ChildNodes.Item(2).InnerText.Trim();


        GAHelper.LogFireBaseEvent("screen", "start_screen", "style_events", false);
        GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_events", false);
        GAHelper.LogFireBaseEvent("start_level", "level", RALVENIXGameConstants.MultiPlayerLevelsPlayed+1, false);
        GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
        GAHelper.LogFireBaseEvent("start_level", "source", "level_select", false);
        GAHelper.LogFireBaseEvent("start_level", "event_name", eventName.ToString(), true);

        // The first-time start-level events are logged once, and the flag stops any repeat.
        if (RALVENIXGameConstants.ftue_start_level != 1)
        {
            GAHelper.LogFireBaseEvent("ftue_start_level", "level", RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1, false);
            GAHelper.LogFireBaseEvent("ftue_start_level", "event_name", eventName.ToString(), true);
            RALVENIXGameConstants.ftue_start_level = 1;
        }

        RALVENIXGameConstants.GamePlayCount++;
        GameDatas.instance.contestId = RALVENIXGameConstants.MultiPlayerLevelsPlayed;
        GameDatas.instance.EventCount = RALVENIXGameConstants.MultiPlayerLevelsPlayed.ToString();
        // Converts the one-based event_no into a zero-based id. For example, with 4 levels played
        // the key is "5", and an event_no of 12 gives id 11. The maps below are keyed by id + 1.
        GameDatas.instance.MultiPlayerEventID = (int)GameDatas.instance.multiplayer_levelOrder[((RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1)).ToString()]["event_no"] - 1;
        // recommended and mustHave keep their previous values when no category exists for this
        // event.
        if (GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()] != null)
        {
            GameDatas.instance.recommended = ((string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Hot"]).Split(',');
            GameDatas.instance.mustHave = ((string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Perfect"]).Split(',');
        }
        string path = "BGS/backgrounds_" + GameDatas.instance.multiplayer_bg_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
        RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(path);

        XmlNodeList xmls = GameDatas.instance.xmls;
        // Linear search for the node whose first child holds the event id.
        for (int i = 0; i < xmls.Count; i++)
        {
            string eventId = xmls[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.MultiPlayerEventID == int.Parse(eventId))
            {
                // Next(0, 9) picks one of the first nine bot looks, indices 0 to 8.
                XmlNodeList botlooks = xmls[i].ChildNodes.Item(10).ChildNodes;
                int j = new System.Random().Next(0, 9);
                GameDatas.instance.BotLook = new List<Table>[1];
                GameDatas.instance.BotLook[0] = new List<Table>();
                // The look is split on '|', and each part becomes a Table. Parts already present
                // according to Contains are skipped.
                string[] jItems = botlooks.Item(j).InnerText.Split('|');
                foreach (string jItem in jItems)
                {
                    Table t = new Table(jItem);
                    t.setPaths();
                    if (!GameDatas.instance.BotLook[0].Contains(t))
                    {
                        GameDatas.instance.BotLook[0].Add(t);
                    }
                }
                // Only the first matching node is used. If no node matches, BotLook keeps its
                // previous value.
                break;
            }
        }
        Resources.UnloadUnusedAssets();

        GAHelper.LogFireBaseEvent("select_se_level", "event_name", eventName.ToString(), false);
        GAHelper.LogFireBaseEvent("select_se_level", "position", GameDatas.instance.MultiPlayerEventID + 1, true);
        RALVENIXGameConstants.LEVELSTARTSOURCE = "level_select";

        GAHelper.LogEvent("SE Start - Event " + GameDatas.instance.MultiPlayerEventID + 1, "Tap");

        // Takes the text after the last '/'. If there is no slash, the whole URL string is used.
        string picture = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);

        Sprite profileSprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + picture);


        // The header sprite chosen for this event is stored on mySprite and reused below as the
        // event's header.
        mySprite.sprite = OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["header_no"]) - 1];


        GameDatas.mainEventHeaderSprite = OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["header_no"]) - 1];


        SearchOpponent.SetPlayerDetails(profileSprite, RALVENIXGameConstants.googlePlayerName);

        SearchOpponent.SetEventDetails(GameDatas.instance.MultiPlayerEventID.ToString(), GameDatas.instance.MultiPlayerEventID.ToString(), eventName, eventName, mySprite.sprite);


        GameDatas.mainEventHeaderSprite = mySprite.sprite;

        // The search scene loads only when the network is available. The GameDatas state above is
        // set either way.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Resources.UnloadUnusedAssets();
            GameMethods.loadAdditive("OpponentSearch", string.Empty);
        }
    }

    public Image mySprite;


    /// <summary>
    /// The cached avatar is assigned only when loading returns a sprite. Otherwise the existing
    /// sprite stays.
    /// </summary>
    public void showPlayerImage()
    {
        string picture = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);

        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + picture) != null)
            googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + picture);
    }
}
