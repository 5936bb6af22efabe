/*
 * Drives a profile screen that shows player statistics, a closet of unlocked outfits, and two
 * paged galleries of saved look images read from folders under the persistent data path. It also
 * has a share panel that renders a screenshot and passes it to the native share intent. Awake
 * stores the static instance, empties the share panel and fills the statistics, and the statistics
 * step ends by starting the closet coroutine. Each gallery pages through its files four at a time
 * using start and end counters kept in fields. A single shared load-more button and the
 * currentMode string decide which gallery the next page goes to and which analytics events fire.
 * ReplayStyleDiary and MoreDesigns read singlePlayerLevelToReplay and reload the bundled event XML
 * before leaving for another scene.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;
using SimpleJSON;

public class ProfilePage : MonoBehaviour
{
    public GameObject eventPatch;
    /// <summary>
    /// Holds "closet" at start, "offline" while the style diary gallery is active and "online" for
    /// style events. LoadMoreEvents, showShareOption and the share methods only test for "offline"
    /// and treat any other value as the style event side.
    /// </summary>
    public string currentMode = "closet";
    public GameObject unlockItemContent;
    public GameObject ParentClosetHolder;
    public GameObject unlockedItemPrefab;
    public GameObject closetScroller;
    public GameObject evretoSaleIndicator;
    public Image event_header_Image;
    public GameObject styleDiaryLooksPanel;
    public GameObject styleEventLooksPanel;
    public GameObject ParentOutfitHolderStyleDiary;
    public GameObject ParentOutfitHolderStyleEvent;
    public GameObject CreationPrefab;
    public GameObject sharePanel;
    public GameObject shareImageDisplay;
    [HideInInspector]
    public static GameObject currentSelected;
    public Camera screenshotCamera;
    public GameObject closeButton;
    public GameObject shareButtons;
    public Image myClosetButton;
    public Image myLookButton;
    public Image styleDiaryButton;
    public Image styleEventButton;
    public Text userName;
    public Text myClosetText;
    public Text myLookText;
    public Text styleDiaryText;
    public Text styleEventText;
    public Text coinBalance;
    public Text averageScore;
    public Text averageRate;
    public Text levelsPlayed;
    public Text eventParticipated;
    public Text closetValue;
    public Text coinsEarned;
    public Text itemAlert;
    public Text lookAlertStyleDiary;
    public Text lookAlertStyleEvent;
    public Text styleEventName;
    public Text styleDiaryName;
    public Slider progressBar;
    public Scrollbar multiplayerScrollBar;
    public Scrollbar singlePlayerScrollBar;
    /// <summary>
    /// Set in Awake. The gallery coroutines write currentMode through it, so with one ProfilePage
    /// in the scene it is the same object as this.
    /// </summary>
    public static ProfilePage instance;
    /// <summary>
    /// Count of "event" elements from the last successful makeOnlineXml parse. It is reset to 0
    /// before each read, so a failed read or parse leaves it at 0.
    /// </summary>
    public int xmlNodeCount;
    public Image playerImage;
    public Image defaultImage;
    public Sprite lookSelected;
    public Sprite lookUnselected;
    public Sprite btnSelected;
    public Sprite btnUnselected;
    public GameObject loadingScreen;
    public GameObject btnLoadMore;
    public Text styleDiarySharePanelScore;
    public int singlePlayerLevelToReplay;
    public TextAsset xmlFile;
    public GameObject btnReplay;
    public GameObject btnDesigns;
    public GameObject btnShare;
    /// <summary>
    /// ReplayStyleDiary indexes this by singlePlayerLevelToReplay, so that index must be below the
    /// array length (150 unless the inspector assigns another array).
    /// </summary>
    public Sprite[] OfflinelevelHeaderImageArr= new Sprite[150];
    public UniShare uni;
    CreationScript[] allOnlineEventObjects;
    /// <summary>
    /// One past the last XML node index FetchMultiplayer has turned into a thumbnail. 0 means no
    /// batch has been built yet.
    /// </summary>
    int multiplayer_FetchEndCount;
    /// <summary>
    /// Cache key for makeOnlineXml. It is set before the file is read, so a name that failed to
    /// read is not retried.
    /// </summary>
    string lastOnlineXmlName;
    /// <summary>
    /// Path of the PNG most recently written by generateScreenshot. The share methods pass it on to
    /// the native share intent.
    /// </summary>
    string filename = string.Empty;
    /// <summary>
    /// These four counters form a half-open window [start, end) into each gallery's reversed file
    /// list. Start sets them to 0 and 4, and each built page moves start to end and adds 4 to end.
    /// </summary>
    int styleDiaryViewStartCounter;
    int styleEventsViewStartCounter;
    int styleDiaryViewEndCounter;
    int styleEventsViewEndCounter;
    /// <summary>
    /// Set by LoadMoreEvents and cleared by openStyleEvent. While it is true, the tab-tap analytics
    /// in openStyleDiary and DisplayStyleEvent are not sent.
    /// </summary>
    bool loadMoreClicked;
    public int testCount;
    bool doLoadEvents = true;
    /// <summary>
    /// Stored through P31Prefs under the key "CostCalc" with a default of 0, so it persists between
    /// sessions. initializeProfileData and openCloset set it back to 0.
    /// </summary>
    public  static int CostCalc
    {
        get
        {
            return Prime31.P31Prefs.getInt("CostCalc", 0);
        }
        set
        {
            Prime31.P31Prefs.setInt("CostCalc", value);
        }
    }
    /// <summary>
    /// instance must be set first because later steps reach this object through it. setDetails also
    /// starts the closet coroutine, so the closet is built during Awake.
    /// </summary>
    void Awake()
    {
        instance = this;
        closeSharePanel();
        setDetails();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Paging starts over each time the page loads: the first batch covers file indices 0 to 3.
        styleDiaryViewStartCounter =0;
        styleEventsViewStartCounter =0;
        styleDiaryViewEndCounter = 4;
        styleEventsViewEndCounter = 4;
        btnLoadMore.SetActive(false);
        // Logs the first-visit analytics event only once, because the persistent flag is set right
        // after.
        if(RALVENIXGameConstants.ftue_profile != 1 )
        {
            GAHelper.LogFireBaseEvent(GAEvents.ftue_profile.ToString(), "tap", "tap", true);
            RALVENIXGameConstants.ftue_profile = 1;
        }
        // Checks the offer indicator immediately and then every half second for as long as this
        // behaviour runs.
        InvokeRepeating("CheckForEvretoOffers", 0.0f, 0.5f);
    }

    /// <summary>
    /// Shows the indicator only when a network is reachable and the wrapper reports special offers.
    /// Without a network it is always hidden.
    /// </summary>
    void CheckForEvretoOffers() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            evretoSaleIndicator.SetActive (EvreToWrapper.instance.AreAnySpecialOffersAvailable ());
        } else {
            evretoSaleIndicator.SetActive (false);
        }
    }

    public void profilePicClick()
    {
        GAHelper.LogFireBaseEvent(GAEvents.profile_image_tap.ToString(), "tap", "tap", true);
    }
    /// <summary>
    /// Fills the statistics texts. Average rate: eventCount starts at the total multiplayer level
    /// count and drops by one for each level scoring 0 or less, while every score is summed. For
    /// example, scores 8, 0 and 6 give 14 / 2 = 7. A result of 10 or more is shown as 10.
    /// </summary>
    public void setDetails()
    {
        float avgRating;
        EventInfo eventInfoj;
        float totRating = 0;
        int eventCount = GameDatas.TOTAL_MULTIPLAYER_LEVLES_COUNT;
        for(int i = 0; i < GameDatas.TOTAL_MULTIPLAYER_LEVLES_COUNT; i++)
        {
            eventInfoj = new EventInfo(MyGame.EventCategory.OnlineContest, i);

            if (eventInfoj.score <= 0)
            {
                eventCount--;
            }
            totRating += eventInfoj.score;
        }
        if(eventCount < 0)
        {
            eventCount = 0;
        }
        if (Mathf.CeilToInt(totRating / eventCount) <= 0)
        {
            avgRating = 0;
        }
        else
        {
            avgRating = totRating / eventCount;
            if(avgRating >= 10f)
            {
              avgRating = 10;
            }
         
        }
        averageRate.text = avgRating.ToString();

        // The avatar is shown only when online with the progress XML loaded. Otherwise the default
        // image is shown.
        if (EventButtonUtility.NetworkAvailable(false) && GameDatas.instance.progressXML != null)
        {
            userName.text = RALVENIXGameConstants.googlePlayerName;
            if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
            {
                eventParticipated.text = "-";
            }
            else
            {
                eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiplayerLevelsPlayed.ToString();
            }

            if (RALVENIXGameConstants.googlePlayerAvatarUrl != string.Empty)
            {
                // The file name is the part of the avatar URL after the last slash, so
                // ".../a/pic.png" is loaded from persistentDataPath + "/pic.png". The image has to
                // be saved there beforehand.
                string photoUrl = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
                playerImage.sprite = (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + photoUrl));
                playerImage.preserveAspect = true;
                defaultImage.gameObject.SetActive(false);
            }
            else
            {
                playerImage.gameObject.SetActive(false);
                defaultImage.gameObject.SetActive(true);
            }
        }
        else
        {
            userName.text = RALVENIXGameConstants.googlePlayerName;
            if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
            {
                eventParticipated.text = "-";
            }
            else
            {
                eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiplayerLevelsPlayed.ToString();
            }
            playerImage.gameObject.SetActive(false);
            defaultImage.gameObject.SetActive(true);
        }

        // These run after either branch, so the name, coins and progress always refresh.
        userName.text = RALVENIXGameConstants.googlePlayerName;
        // This value is replaced further down by the count of single-player levels played.
        progressBar.value = RALVENIXGameConstants.LevelsPlayed;
        coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        coinsEarned.text = RALVENIXGameConstants.coinsEarnedOverall.ToString();

        // Average single-player score is the sum of the first TotalLevelsPlayed entries of
        // levelsPlayedSPScores, divided by that count and rounded up. For example, scores 7 and 8
        // give 7.5, shown as 8. The scores list must hold at least that many entries.
        EventInfo eventInfo;
        float totScore = 0;
        int eventCountObj = GameDatas.instance.TotalLevelsPlayed;

        for (int i = 0; i < GameDatas.instance.TotalLevelsPlayed; i++)
        {
            totScore += GameDatas.instance.levelsPlayedSPScores[i];
        }
        if (eventCountObj < 0)
        {
            eventCountObj = 0;
        }
        int avgScore = 0;
        Debug.Log("eventCountObj::::" + eventCountObj);
        if (Mathf.CeilToInt(totScore / eventCountObj) <= 0)
        {
            avgScore = 0;
        }
        else
        {
            avgScore = Mathf.CeilToInt(totScore / eventCountObj);
        }
        levelsPlayed.text = RALVENIXGameConstants.LevelsPlayed.ToString();
        progressBar.value = eventCountObj;
        RALVENIXGameConstants.TotalAvgScore = avgScore;
        averageScore.text = RALVENIXGameConstants.TotalAvgScore.ToString();

        // Builds the closet list. That coroutine runs through to its yield at once, so the closet
        // is filled before this method returns.
        StartCoroutine(initializeProfileData());

        RALVENIXGameConstants.ProfileImageCounter = 0;

        // Removes the additive Loading scene once the profile data is in place.
        GameMethods.unloadAdditive("Loading");
    }

    /// <summary>
    /// Resets the view to the closet tab and rebuilds the unlocked-outfit list. It first destroys
    /// the old children, then makes one item per unlocked outfit, passing its entry and its index.
    /// When there are none it shows the empty-closet alert.
    /// </summary>
    public IEnumerator initializeProfileData()
    {
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);

        closetScroller.SetActive(true);

        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);

        styleDiaryLooksPanel.SetActive(false);

        // Destroy takes effect at the end of the frame, so old items and new ones exist side by
        // side until then.
        foreach (Transform child in unlockItemContent.transform)
        {
            Destroy(child.gameObject);
        }

        if (RALVENIXGameConstants.outfitUnlockCount <= 0)
        {
            itemAlert.gameObject.SetActive(true);
        }
        else
        {
            itemAlert.gameObject.SetActive(false);
            for (int i = 0; i < RALVENIXGameConstants.outfitUnlockCount; i++)
            {
                GameObject unlockedItems = Instantiate(unlockedItemPrefab, unlockItemContent.transform);
                UnlockOutfitScript scriptUpdate = unlockedItems.GetComponent<UnlockOutfitScript>();
                scriptUpdate.initObject(RALVENIXGameConstants.unlockedOutfits[i], i);
            }

            float height = RALVENIXGameConstants.outfitUnlockCount;
        }

        // Shows CostCalc after the new items are made, so it reflects any value set while they
        // start up.
        closetValue.text = CostCalc.ToString();
        yield return true;
    }
    
    /// <summary>
    /// Both coroutines are started with loadMore left false, so the existing thumbnails stay and
    /// the next page is added after them. The page window comes from the counters kept by the
    /// previous page.
    /// </summary>
    public void LoadMoreEvents()
    {
        btnLoadMore.SetActive(false);
        loadMoreClicked = true;

        if (currentMode == "offline")
        {    
            GAHelper.LogFireBaseEvent(GAEvents.profile_more.ToString(), GAEvents.style_diary.ToString(), "tap", true);
            StartCoroutine(StartSinglePlayer());
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAEvents.profile_more.ToString(), "style_events", "tap", true);
            StartCoroutine(FetchMultiplayerData());
        }
    }
    /// <summary>
    /// Builds the next page of style diary thumbnails from files in Profile/SinglePlayer, then
    /// switches to the looks tab. When loadMore is true it first destroys every child except the
    /// one named like the load-more button. The buttons stay disabled until openStyleDiary enables
    /// them again.
    /// </summary>
    IEnumerator StartSinglePlayer(bool loadMore=false)
    {
        disableButtons(false);
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        if (loadMore)
        {
            foreach (Transform transform in ParentOutfitHolderStyleDiary.transform)
            {
                if (transform.name != btnLoadMore.name)
                {
                    Destroy(transform.gameObject);
                }

            }


        }
            
        instance.currentMode = "offline";
           
        //synchronous method
        string saveDir = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        bool dirPresent = Directory.Exists(saveDir);

        if (!dirPresent == true)
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
            
        }
        else
        {
            float nextLookNumber = Directory.GetFiles(saveDir).Length + 1;

            if (nextLookNumber < 0)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
                
            }
            else
            {            
                lookAlertStyleDiary.gameObject.SetActive(false);

                var filePaths = Directory.GetFiles(saveDir);
                int fileCount = filePaths.Length - 1;
                // Pages run through the file list in the reverse of the order Directory.GetFiles
                // returns.
                Array.Reverse(filePaths);

                // The window starts past the last file, so there is nothing to add. The method
                // only switches tab, shows the diary and stops.
                if (styleDiaryViewStartCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    yield return new WaitForSeconds(1f);
                    try
                    {
                        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
                        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
                        loadingScreen.SetActive(false);
                        openStyleDiary();
                        yield break;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Clamps the window to the file count. For example, with 6 files the second page
                // runs from 4 to 8, is cut to 4 to 6, and loads indices 4 and 5.
                if (styleDiaryViewEndCounter > filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    styleDiaryViewEndCounter = filePaths.Length;
                }
                for (int i = styleDiaryViewStartCounter; i < styleDiaryViewEndCounter; i++)
                {
                    // Only files that load as a sprite get a thumbnail, so the page can have fewer
                    // than four. The thumbnail is named after the text between the first and
                    // second underscore of the file name ("x_12_y.png" gives "12"), so every file
                    // name needs at least one underscore.
                    if (ResourceLoader.loadProfile(filePaths[i]) != null)
                    {
                        GameObject thumb = Instantiate(CreationPrefab, ParentOutfitHolderStyleDiary.transform);
                        String[] string2 = filePaths[i].Split('/');
                        String[] aa = string2[string2.Length - 1].Split ('_');
                        thumb.name = aa [1];
                        thumb.transform.localScale = Vector2.one * 0.2f;

                        CreationScript creationScript = thumb.GetComponent<CreationScript>();
                        creationScript.initObject(filePaths[i], string.Empty, string.Empty, string.Empty, string.Empty);
                    }

                }

                // The button shows while end is at most the file count. With 6 files, end is 6
                // after the second page and the button is still shown. The next click then starts
                // at 6, takes the early exit and hides it.
                btnLoadMore.SetActive(styleDiaryViewEndCounter >= filePaths.Length+1 ? false : true);
                styleDiaryViewStartCounter = styleDiaryViewEndCounter;
                styleDiaryViewEndCounter += 4;
            }
        }
        // Waits another second, selects the looks tab and opens the diary, which hides the loading
        // screen and enables the buttons again.
        yield return new WaitForSeconds(1f);
        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
        openStyleDiary();

    }



    /// <summary>
    /// Reuses the style event thumbnails when any exist. Otherwise it fetches the first page, which
    /// ends by displaying the panel.
    /// </summary>
    public void DisplayMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount > 0)
        {

            DisplayStyleEvent();
        }
        else
        {
            StartCoroutine(FetchMultiplayerData());
        }

    }

    /// <summary>
    /// Does the same as StartSinglePlayer for Profile/MultiPlayer and the style event holder. Here
    /// the button stays visible only while end is below the file count, so with 6 files it hides
    /// once end reaches 6. This method never disables the tab buttons.
    /// </summary>
    IEnumerator FetchMultiplayerData(bool loadMore = false)
    {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        if (loadMore)
        {
            foreach (Transform transform in ParentOutfitHolderStyleEvent.transform)
            {

                if (transform.name != btnLoadMore.name)
                {
                    Destroy(transform.gameObject);
                }

            }


        }
        instance.currentMode = "online";

        //synchronous method
        string saveDir = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool dirPresent = Directory.Exists(saveDir);
        
        if (!dirPresent == true)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
            
        }
        else
        {
            float nextLookNumber = Directory.GetFiles(saveDir).Length + 1;

            if (nextLookNumber < 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
                
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(false);

                var filePaths = Directory.GetFiles(saveDir);
                int fileCount = filePaths.Length - 1;
                Array.Reverse(filePaths);

                // The early exit stops without calling DisplayStyleEvent, so the panels stay as
                // they were and only the tab sprites and loading screen change.
                if (styleEventsViewStartCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    yield return new WaitForSeconds(1f);
                    try
                    {
                        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
                        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
                        loadingScreen.SetActive(false);
                        yield break;
                    }
                    catch (Exception)
                    {
                    }
                }

                if (styleEventsViewEndCounter > filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    styleEventsViewEndCounter = filePaths.Length;
                }
                for (int i = styleEventsViewStartCounter; i < styleEventsViewEndCounter; i++)
                {
                    if (ResourceLoader.loadProfile(filePaths[i]) != null)
                    {
                        GameObject thumb = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                        String[] string2 = filePaths[i].Split('/');
                        String[] aa = string2[string2.Length - 1].Split ('_');
                        thumb.name = aa[1];
                        thumb.transform.localScale = Vector2.one * 0.2f;

                        CreationScript creationScript = thumb.GetComponent<CreationScript>();
                        creationScript.initObject(filePaths[i], string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }

                btnLoadMore.SetActive(styleEventsViewEndCounter >= filePaths.Length ? false : true);
                Debug.Log("btnLoadMore:::::::::" + styleEventsViewEndCounter + ":::filePaths.Length:::::"+ filePaths.Length);
                styleEventsViewStartCounter = styleEventsViewEndCounter;
                styleEventsViewEndCounter += 4;
            }

        }
        loadingScreen.SetActive(false);
        // DisplayStyleEvent recalculates the load-more button from the XML node count, replacing
        // the value set just above.
        DisplayStyleEvent();

    }

    /// <summary>
    /// Builds style event thumbnails from the "event" nodes of MultiPlayerProfile.txt instead of
    /// from folder files. It does nothing if the holder already has children. The first batch
    /// covers up to 8 nodes and each later call covers up to 2 more. For example, 11 nodes give the
    /// batches 0–8, 8–10 and 10–11, after which the end check returns at once.
    /// </summary>
    public void FetchMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount > 0)
        {
            return;
        
        }
        instance.currentMode = "online";
        string saveDir = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool dirPresent = Directory.Exists(saveDir);
        
        if (!dirPresent == true)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);         
        }
        else
        {
            // Parses the file once per name. Later calls reuse the xmls and xmlNodeCount it left
            // behind.
            makeOnlineXml("MultiPlayerProfile.txt");
            if(multiplayer_FetchEndCount >= xmlNodeCount)
            {
                return;
            }
            if (xmlNodeCount > 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
                int starCount = 0;
                int endCount = 0;
                if(multiplayer_FetchEndCount > 0)
                {
                    endCount = xmlNodeCount >= (multiplayer_FetchEndCount + 2) ? (multiplayer_FetchEndCount + 2) : xmlNodeCount;
                    starCount = multiplayer_FetchEndCount;
                    multiplayer_FetchEndCount = endCount;
                }
                else
                {
                    starCount = 0;
                    // The first batch is 8 nodes, or all of them when there are fewer.
                    endCount = xmlNodeCount >= 8 ? 8 : xmlNodeCount;
                    multiplayer_FetchEndCount = endCount;
                }

             
                for (int i = starCount; i < endCount; i++)
                {
                    // The node's children at positions 0, 3, 4, 5 and 6 are read into eID, theme,
                    // score, fileName and isWon, so every event node needs at least seven child
                    // nodes.
                    string eID = GameDatas.instance.xmls[i].ChildNodes.Item(0).InnerText;
                    string theme = GameDatas.instance.xmls[i].ChildNodes.Item(3).InnerText;
                    string score = GameDatas.instance.xmls[i].ChildNodes.Item(4).InnerText;
                    string fileName = GameDatas.instance.xmls[i].ChildNodes.Item(5).InnerText;
                    string isWon = GameDatas.instance.xmls[i].ChildNodes.Item(6).InnerText;

                    if (ResourceLoader.loadProfile(fileName) != null)
                    {
                        if (ResourceLoader.loadProfile(fileName).texture != null)
                        {
                            // A thumbnail is made only when the image loads and its texture is
                            // wider and taller than 8 pixels. Smaller or failed images are skipped
                            // without a message.
                            if ((ResourceLoader.loadProfile(fileName).texture != null) && ResourceLoader.loadProfile(fileName).texture.width > 8 && ResourceLoader.loadProfile(fileName).texture.height > 8)
                            {
                                GameObject thumb = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                                thumb.transform.localScale = Vector2.one * 0.2f;
                                CreationScript creationScript = thumb.GetComponent<CreationScript>();
                                creationScript.initObject(fileName, eID, theme, score, isWon);
                            }
                        }
                    }


                }
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
              
            }
        }
       

    }


    /// <summary>
    /// Reads the file line by line, joins the lines with no separator and parses the result as XML.
    /// It stores the "event" elements in GameDatas.instance.xmls and their count in xmlNodeCount.
    /// Any read or parse exception is caught and ignored, which leaves the count at 0 and xmls
    /// unchanged.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {

        // A second call with the same name returns at once, even if the file has changed since.
        if(lastOnlineXmlName == fileName)
        {
            return;
        }
        lastOnlineXmlName = fileName;
        XmlDocument xml = new XmlDocument(); //xml File variable
        // Setting the resolver to null stops the parser from resolving external resources such as
        // DTDs.
        xml.XmlResolver = null;
        xmlNodeCount = 0;
        XmlNodeList nodes;
        int i = 0;
        string path = null;
        try
        {

            TextReader txtReader = new StreamReader(Application.persistentDataPath + "/" + fileName);
            string line;
            string contents = string.Empty;

            while ((line = txtReader.ReadLine()) != null)
            {
                // Line breaks are dropped, so text that spans lines is joined with nothing between
                // the parts.
                contents += line;
            }

            xml.LoadXml(contents);

            nodes = xml.GetElementsByTagName("event");
            GameDatas.instance.xmls = nodes;

            xmlNodeCount = nodes.Count;
            txtReader.Close();
        }
        catch (Exception e)
        {

        }
        
    }
    /// <summary>
    /// Records that the store was opened from the profile, then loads the Store scene on top of
    /// this one.
    /// </summary>
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "profile";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    /// <summary>
    /// Only switches panels back to the closet. It does not rebuild the list that
    /// initializeProfileData made. The buttons are disabled and then enabled again within the same
    /// call.
    /// </summary>
    public void openCloset()
    {
        disableButtons(false);
        btnLoadMore.SetActive(false);
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);

        closetScroller.SetActive(true);

        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);

        styleDiaryLooksPanel.SetActive(false);
        GAHelper.LogFireBaseEvent(GAEvents.profile_tap_closet.ToString(), "tap", "tap", true);
        disableButtons(true);
    }

    /// <summary>
    /// The paging counters are not reset, so each call adds the next page after the last one
    /// instead of starting over.
    /// </summary>
    public void openLooks()
    {
        currentMode = "offline";
        StartCoroutine(StartSinglePlayer());     

    }

    /// <summary>
    /// Shows the style diary panel and sets the empty alert and load-more button from the
    /// SinglePlayer folder. If the folder is missing, GetFiles throws: the first catch shows the
    /// alert and the second leaves the button unchanged. It finishes by hiding the loading screen
    /// and enabling the tab buttons.
    /// </summary>
    public void openStyleDiary()
    {
        currentMode = "offline";
        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        styleDiaryLooksPanel.SetActive(true);

        FlipButtonSprite(styleDiaryButton, styleDiaryText, true, lookSelected);
        FlipButtonSprite(styleEventButton, styleEventText, false, lookUnselected);

        //synchronous method
        string saveDir = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);

        try
        {
            float nextLookNumber = Directory.GetFiles(saveDir).Length + 1;

            if (nextLookNumber <= 0)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleDiary.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
        }
        try
        {
            var filePaths = Directory.GetFiles(saveDir);
            // The button stays visible while files remain beyond the current start counter.
            if (styleDiaryViewStartCounter >= filePaths.Length)
            {
                btnLoadMore.SetActive(false);
            }
            else{
                btnLoadMore.SetActive(true);
            }

        }
        catch(Exception e)
        {
        }
       
        if (!loadMoreClicked)
        {
            GAHelper.LogFireBaseEvent(GAEvents.profile_tap_mylooks_sd.ToString(), "tap", "tap", true);
        }
        loadingScreen.SetActive(false);
        disableButtons(true);
    }

    /// <summary>
    /// Clears loadMoreClicked so that showing the panel logs the tab-tap event.
    /// </summary>
    public void openStyleEvent()
    {
           
        loadMoreClicked = false;
        DisplayMultiplayer();
    }

    /// <summary>
    /// Shows the style event panel and selects its tab sprites. The load-more button depends on the
    /// folder-paging start counter compared with the XML node count. When the XML has no nodes, the
    /// button keeps its previous state.
    /// </summary>
    void DisplayStyleEvent()
    {
        currentMode = "online";
        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(true);
        styleDiaryLooksPanel.SetActive(false);

        FlipButtonSprite(styleEventButton, styleEventText, true, lookSelected);
        FlipButtonSprite(styleDiaryButton, styleDiaryText, false, lookUnselected);

        //synchronous method
        string saveDir = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);

        try
        {
            
            float nextLookNumber = Directory.GetFiles(saveDir).Length + 1;

            if (nextLookNumber <= 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }
        makeOnlineXml("MultiPlayerProfile.txt");
        if (xmlNodeCount > 0)
        {
            if (styleEventsViewStartCounter >= xmlNodeCount)
            {
                btnLoadMore.SetActive(false);

            }
            else
            {
                btnLoadMore.SetActive(true);

            }
        }

        if (!loadMoreClicked)
        {
            GAHelper.LogFireBaseEvent(GAEvents.profile_tap_mylooks_se.ToString(), "tap", "tap", false);
        }
    }

    /// <summary>
    /// Adds one style event thumbnail for an image at the given location, using the same size
    /// checks as FetchMultiplayer, and hides the empty alert once one is added. Unlike the fetch
    /// paths it calls init rather than initObject.
    /// </summary>
    public void addmyLooks(string location, string theme, string score, string bgURL, string isWon)
    {
        if (ResourceLoader.loadProfile(location) != null)
        {
            if (ResourceLoader.loadProfile(location).texture != null)
            {

                if ((ResourceLoader.loadProfile(location).texture != null) && ResourceLoader.loadProfile(location).texture.width > 8 && ResourceLoader.loadProfile(location).texture.height > 8)
                {
                    GameObject thumb = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                    thumb.transform.localScale = Vector2.one * 0.2f;
                    CreationScript creationScript = thumb.GetComponent<CreationScript>();
                    creationScript.init(location, theme, score, bgURL, isWon);
                    lookAlertStyleEvent.gameObject.SetActive(false);
                }
                               
            }
        }

    }

    // check interateractable pointer button
    public void disableButtons(bool isInteractable)
    {
        myClosetButton.GetComponent<Button>().interactable = isInteractable;
        myLookButton.GetComponent<Button>().interactable = isInteractable;
    }
    // flip btn sprite on selecting

    public void FlipButtonSprite(Image buttonImage, Text buttonText, bool isSelected, Sprite buttonSprite)
    {
        if (isSelected)
        {
            buttonImage.sprite = buttonSprite;
        }
        else
        {
            buttonImage.sprite = buttonSprite;
        }
    }

    /// <summary>
    /// Opens the share panel with a full-size clone of currentSelected. Only the name label for the
    /// current mode is shown. The clone must have direct children named "EventName_Text",
    /// "EventName_Multiplayer", "Score" and "crown".
    /// </summary>
    public void showShareOption()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent(GAEvents.view_looks_sd.ToString(), "tap", "tap", true);
            styleEventName.gameObject.SetActive(false);
            styleDiaryName.gameObject.SetActive(true);
           
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAEvents.view_looks_se.ToString(), "tap", "tap", true);
            styleDiaryName.gameObject.SetActive(false);
            styleEventName.gameObject.SetActive(true);
        }
        sharePanel.SetActive(true);
        GameObject thumb = Instantiate(currentSelected, shareImageDisplay.transform);
        thumb.transform.localScale = Vector2.one * 1f;
        // GetComponentInChildren checks the clone itself first, so these Find calls search the
        // clone's direct children by name.
        thumb.GetComponentInChildren<RectTransform>().Find("EventName_Text").gameObject.SetActive(false);
        thumb.GetComponentInChildren<RectTransform>().Find("EventName_Multiplayer").gameObject.SetActive(false);
        thumb.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        thumb.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        thumb.GetComponentInChildren<RectTransform>().Find("crown").gameObject.SetActive(false);
        thumb.GetComponent<RectTransform>().anchoredPosition = new Vector2(54f, 61f);
        // The name text is still readable after its object is hidden, and both labels receive it.
        styleEventName.text = thumb.GetComponentInChildren<RectTransform>().Find("EventName_Text").GetComponent<Text>().text;
        styleDiaryName.text = thumb.GetComponentInChildren<RectTransform>().Find("EventName_Text").GetComponent<Text>().text;
    }

    /// <summary>
    /// Destroys any clone left in the share display and hides the panel. Awake calls it so the
    /// panel always starts empty.
    /// </summary>
    public void closeSharePanel()
    {
        foreach (Transform child in shareImageDisplay.transform)
        {
            Destroy(child.gameObject);
        }
          
        sharePanel.SetActive(false);

    }

    /// <summary>
    /// Reprocesses the XML for the events list scene under this overlay, if it is active and its
    /// manager exists, and then unloads the Profile scene.
    /// </summary>
    public void goBack()
    {
        Scene activeScene = SceneManager.GetActiveScene();		
        if ((activeScene.name == "OfflineEventsLists") && !GameDatas.instance.onlineContest && (OfflineEventsListsManager.instance != null))
        {
            
            MainMenuScript.instance.processTheXml();
        }
        else if ((SceneManager.GetActiveScene().name == "OnlineEventsLists") && (OnlineEventsListsManager.instance != null))
        {
            
            MainMenuScript.instance.processOnlineXml();
            OnlineEventsListsManager.instance.makeOnlineXml("onlineDetails.txt");
        }

        GameMethods.unloadAdditive("Profile");
    }

    /// <summary>
    /// Hides the share buttons, close button and event patch so they stay out of the image. It
    /// renders screenshotCamera into a 450 by 800 render texture, reads the pixels back, writes
    /// them as a PNG and shows the hidden objects again. filename holds the written path for the
    /// share call that follows.
    /// </summary>
    public void generateScreenshot()
    {
        //Take Screenshot
        shareButtons.SetActive(false);
        closeButton.SetActive(false);
        eventPatch.SetActive(false);

        int resWidth = 450;

        int resHeight = 800;

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        screenshotCamera.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        screenshotCamera.Render();
        // ReadPixels reads from the active render texture, so rt must be active here. The camera
        // target and active texture are then cleared before rt is destroyed.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        screenshotCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();

        filename = ScreenShotName(resWidth, resHeight);


        File.WriteAllBytes(filename, bytes);
        shareButtons.SetActive(true);
        eventPatch.SetActive(true);
        closeButton.SetActive(true);
    }

    /// <summary>
    /// Creates FD_Gallery if it is missing. The name carries a timestamp to the second, so two
    /// screenshots taken in the same second share one name and the second overwrites the first.
    /// </summary>
    private static string ScreenShotName(int width, int height)
    {
        string path = string.Format("{0}/FD_Gallery/", Application.persistentDataPath);
        bool dirPresent = Directory.Exists(path);
        if (!dirPresent == true)
        {
            Directory.CreateDirectory(path);
        }
        return string.Format("{0}/FD_Gallery/FD_{1}.png",
                             Application.persistentDataPath,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
    /// <summary>
    /// Logs the share source for the current gallery, writes a new screenshot and opens the native
    /// share intent with it.
    /// </summary>
    public void SocialShareFacebook()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_sd.ToString(), "source", GAEvents.facebook.ToString(), true);
          
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_se.ToString(), "source", GAEvents.facebook.ToString(), true);

        }
        generateScreenshot();
        EtceteraAndroid.shareImageWithNativeShareIntent(filename
                                                   , "Share Image"
        );

       
        List<string> paths = new List<string>();
        paths.Add(Path.Combine(Application.persistentDataPath, filename));



    }

    /// <summary>
    /// Does the same as SocialShareFacebook with a different source in the analytics event.
    /// </summary>
    public void ShareInstagram()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_sd.ToString(), "source", GAEvents.instagram.ToString(), true);

        }
        else
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_se.ToString(), "source", GAEvents.instagram.ToString(), true);

        }
        generateScreenshot();
        EtceteraAndroid.shareImageWithNativeShareIntent(filename
                                                   , "Share Image"
        );
    }

    /// <summary>
    /// Starts a replay of the single-player level at singlePlayerLevelToReplay. The whole body sits
    /// in a try with an empty catch, so any failure, such as a missing key or a bad index, skips
    /// the remaining steps and the scene does not change.
    /// </summary>
    public void ReplayStyleDiary()
    {
        try
        {
        GameDatas.instance.onlineContest = false;
        processTheXml();
            GameDatas.instance.replayedLevelIndex.Add(singlePlayerLevelToReplay);

        RALVENIXGameConstants.GamePlayCount++;
        GAHelper.LogFireBaseEvent(GAEvents.gameplay.ToString(), GAEvents.gplay_count.ToString(), RALVENIXGameConstants.GamePlayCount, true);
        GameDatas.instance.contestId = singlePlayerLevelToReplay;
        GameDatas.instance.SinglePlayerEventID = GameDatas.instance.contestId;

        GAHelper.LogFireBaseEvent(GAEvents.start_level.ToString(), GAEvents.chapter_name.ToString(),GAEvents.style_diary.ToString(), false);

        GAHelper.LogFireBaseEvent(GAEvents.start_level.ToString(), GAEvents.level.ToString(), GameDatas.instance.contestId + 1, false);

        GAHelper.LogFireBaseEvent(GAEvents.start_level.ToString(), GAEvents.opening_coin_balance.ToString(), RALVENIXGameConstants.coinBalance, false);

        GAHelper.LogFireBaseEvent(GAEvents.start_level.ToString(), GAEvents.event_name.ToString(), styleDiaryName.text, false);

        GAHelper.LogFireBaseEvent(GAEvents.start_level.ToString(), "source", GAEvents.profile.ToString(), true);



        //outfit category::
        if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()] != null)
        {
            string data = GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Hot"];
            string[] recommended = data.Split(new string[] { "," }, System.StringSplitOptions.None);
            GameDatas.instance.recommended = recommended;
            data = GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Perfect"];
            string[] mustHave = data.Split(new string[] { "," }, System.StringSplitOptions.None);
            GameDatas.instance.mustHave = mustHave;
        }


        // Uses the same one-based number, so index 4 loads "BGS/backgrounds_5.jpg".
        String bgImageName = "BGS/backgrounds_" + (GameDatas.instance.contestId+1) + ".jpg";
        RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgImageName);





        //IMAGE
            int eventNum = int.Parse(GameDatas.instance.singleplayer_levelOrder[(GameDatas.instance.contestId + 1).ToString()]["event_no"]);
            GameDatas.instance.SinglePlayerEventID = GameDatas.instance.contestId;
            Debug.Log("Event Num = " + eventNum + "::::singlePlayerLevelToReplay::" + singlePlayerLevelToReplay);


        Debug.Log("OfflinelevelHeaderImageArr[eventNum]:" + OfflinelevelHeaderImageArr[eventNum]);
        String eventHeaderSpriteName = "EventHeaders/event_header_" + eventNum + ".jpg";
        // The header sprite comes from the array at the replay index, not at eventNum.
        GameDatas.mainEventHeaderSprite = OfflinelevelHeaderImageArr[singlePlayerLevelToReplay];
        GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");



        }
        catch
        {
        }

    }

    /// <summary>
    /// Logs the share tap for the current gallery. With a network available it always writes a
    /// screenshot. The native share opens only when GetSDKLevel returns 7 or less; otherwise a
    /// popup panel is loaded. The achievement is granted once and then remembered in
    /// leaderBoardTopper.
    /// </summary>
    public void ShowNativeShare()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_sd.ToString(), "tap", "tap", true);

        }
        else
        {
            GAHelper.LogFireBaseEvent(GAEvents.share_se.ToString(), "tap", "tap", true);

        }
        if (EventButtonUtility.NetworkAvailable(true))
        {

            generateScreenshot();
            int sdkLevelNew = GameDatas.instance.GetSDKLevel();
            if (sdkLevelNew <= 7)
            {
                EtceteraAndroid.shareImageWithNativeShareIntent(filename
                                                  , "Share Image");
            }
            else
            {
                GameMethods.loadAdditive("PopUp", "SorryNoFeaturedPanel");
            }
                if (!RALVENIXGameConstants.leaderBoardTopper)
                {
                    GooglePlus.Achievement(RALVENIXGameConstants.IFS_LEADERBOARD_TOPPER);
                    RALVENIXGameConstants.leaderBoardTopper = true;
                    Debug.Log("================ SHARED FIRST LOOK ON SOCIAL MEDIA ===================2");
                }
            
        }
    }


    /// <summary>
    /// Parses the bundled xmlFile and replaces GameDatas.instance.xmls with its event elements.
    /// makeOnlineXml skips a name it has already read, so on the same ProfilePage it will not put
    /// the multiplayer list back after this call.
    /// </summary>
    private void processTheXml()
    {
        XmlDocument xml = new XmlDocument(); //xml File variable
        xml.XmlResolver = null;
        XmlNodeList nodes;
        int i = 0;
        string path = null;
            xml.LoadXml(xmlFile.text); //this is Event.xml TextAsset variable

            nodes = xml.GetElementsByTagName("event"); //Event node  
            GameDatas.instance.xmls = nodes;
    }
    /// <summary>
    /// Prepares GameDatas with the replay level and the diary name label, logs the selection and
    /// the profile source, reloads the bundled XML, then adds the MoreDesigns scene on top. The
    /// profile scene stays loaded.
    /// </summary>
    public void MoreDesigns()
    {
        GameDatas.instance.contestId = singlePlayerLevelToReplay;
        GameDatas.instance.eventName = styleDiaryName.text;

        GAHelper.LogFireBaseEvent(GAEvents.select_sop.ToString(), GAEvents.level.ToString(), GameDatas.instance.contestId + 1, false);
        GAHelper.LogFireBaseEvent(GAEvents.select_sop.ToString(), "source", GAEvents.profile.ToString(), true);

        processTheXml();
        SceneManager.LoadScene("MoreDesigns", LoadSceneMode.Additive);

    }



}
