/*
 * Drives the offline level-select list: it builds a hidden pool of level entries, shows a window
 * of levels from startVal to endVal through the scroller, and pages that window forward or back
 * when a vertical swipe ends near its edge. Update reads mouse press and release to get the swipe
 * direction, and onScrollstop feeds currentYPos so paging runs only after the scroll position
 * stops changing. isLevelLoading blocks a new page until loadEventDetails finishes. Opening the
 * last played level fills shared game data (event id, header sprite, recommended items,
 * background) before the in-game scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DuloGames.UI;

public class OfflineEventsListsManager : MonoBehaviour
{
    public Text totalCoinsEvents;
    public GameObject loadingPopup;
    public GameObject contentHolderStyleDiary;
    public GameObject offlineLevelPrefab;
    public GameObject oopsPanel;
    public GameObject prevButton;
    public static OfflineEventsListsManager instance;
    public Image googlePlayerImage;
    public ScrollerClass scroll;
    public bool isFirstTimeLoading = false;
    public bool isLevelLoading = false;
    public Vector3 startPosition;
    public Vector3 previousYPos = new Vector3(0f, 0f, 0f);
    public Vector3 currentYPos;
    public RectTransform scrollContent = new RectTransform();
    private float swipe;
    /// <summary>
    /// Indexed by the event number read from the level order data in openLastPlayedLevel.
    /// </summary>
    public Sprite[] OfflinelevelHeaderImageArr = new Sprite[150];
    public int levelLoadedCounter;
    public bool isScrolling;
    public GameObject[] PrefabPool = new GameObject[15];
    public GameObject evretoSaleIndicator;

    void Awake()
    {
        instance = this;
        RALVENIXGameConstants.AppRatorShown = false;
        RALVENIXGameConstants.PNSPopupShown = false;
        // scrollContent must be set here, before addButtonToOfflineContest positions it and pages
        // through loadEventDetails.
        scrollContent = contentHolderStyleDiary.GetComponent<RectTransform>();
        // Fifteen entry copies are created hidden under the content before the list is filled.
        for(int i = 0; i < 15; i++)
        {
            GameObject obj =  Instantiate(offlineLevelPrefab, scrollContent.transform);
            PrefabPool[i] = obj;
            obj.SetActive(false);
        }
        
        addButtonToOfflineContest();
    }

    void Update()
    {
        // While the loading popup is shown, the scene switches to in-game as soon as assets report
        // downloaded, checked every frame.
        if (loadingPopup.activeSelf)
        {
            if (AssetDownloadHelper.assetsDownloaded)
            {
                GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
            }
        }
        // Swipe paging stops once levelLoadedCounter reaches the level count.
        if (levelLoadedCounter >= GameDatas.instance.xmls.Count) return;
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // A positive swipe means the pointer moved down the screen between press and release;
            // a negative one means it moved up.
            swipe = startPosition.y - Input.mousePosition.y;
        }

        // A changed position is only recorded; paging waits for a frame in which the stopped
        // position matches the previous one.
        if (currentYPos != previousYPos)
        {
            previousYPos = currentYPos;
        }
        else if (currentYPos == previousYPos)
        {

            if (swipe < 0)
            {
                swipe = 0;
                if (!isLevelLoading)
                {
                    // Example: with endVal 10 the next page loads once content y reaches 670 * 6 =
                    // 4020.
                    if (scrollContent.anchoredPosition.y >= (670 * (endVal-4)))
                    {
                        isLevelLoading = true;
                        Invoke("loadNext", 0f);
                    }
                }
            }
            else if (swipe > 0)
            {
                swipe = 0;
                if (!isLevelLoading)
                {
                    // Example: with startVal 10 the previous page loads when content y is at or
                    // below 670 * 12 = 8040.
                    if (scrollContent.anchoredPosition.y <= (670 * (startVal+2)))
                    {
                        Invoke("loadPrev", 0f);
                        isLevelLoading = true;
                    }
                }
            }
        }
    }

    public void openLastPlayedLevel()
    {
        // Past the grace play count without a network, the grace play popup is shown instead of
        // starting the level.
        if (RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            oopsPanel.SetActive(false);
            GameMethods.loadAdditive("PopUp", "gracePlayPanel");
        }
        else
        {
            MainMenuScript.instance.processTheXml();
            // The event name is the inner text of the third child node of the xml entry at index
            // LevelsPlayed.
            string eventName = GameDatas.instance.xmls[RALVENIXGameConstants.LevelsPlayed].ChildNodes.Item(2).InnerText.Trim();

            GAHelper.LogFireBaseEvent("screen", "start_screen", "style_diary", false);
            GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("start_level", "level", (RALVENIXGameConstants.LevelsPlayed + 1), false);
            GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
            GAHelper.LogFireBaseEvent("start_level", "source", "level_select", false);
            GAHelper.LogFireBaseEvent("start_level", "event_name", eventName, true);
            RALVENIXGameConstants.GamePlayCount++;
            GameDatas.instance.contestId = RALVENIXGameConstants.LevelsPlayed;
            // Level order keys are 1-based strings, so LevelsPlayed 4 reads key "5"; the event
            // number then indexes the header sprites, while the categories and the background use
            // event number + 1, so event 2 loads "BGS/backgrounds_3.jpg".
            int eventNo = int.Parse(GameDatas.instance.singleplayer_levelOrder[(RALVENIXGameConstants.LevelsPlayed + 1).ToString()]["event_no"].ToString());
            GameDatas.instance.SinglePlayerEventID = eventNo;
            GameDatas.mainEventHeaderSprite = OfflinelevelHeaderImageArr[eventNo];
            if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
            {
                //set Hot and Perfect
                string recom = GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"].Value;
                // Hot and Perfect hold comma-separated item lists, stored as recommended and
                // mustHave.
                string[] arrRecom = recom.Split(',');
                GameDatas.instance.recommended = arrRecom;

                recom = GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"].Value;
                string[] mustHaveItems = recom.Split(',');
                GameDatas.instance.mustHave = mustHaveItems;
            }
            string bg = "BGS/backgrounds_" + (GameDatas.instance.SinglePlayerEventID + 1) + ".jpg";
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bg);
            // Runs after the background is loaded, freeing assets no longer referenced before the
            // scene change.
            Resources.UnloadUnusedAssets();
            GAHelper.LogFireBaseEvent("select_sd_level", "event_name", (eventName).ToString(), false);
            GAHelper.LogFireBaseEvent("select_sd_level", "level", RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1, true);
            GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
        }
    }

    /// <summary>
    /// The current window passed to the scroller; startVal stays at least 0 and endVal is capped at
    /// the level count.
    /// </summary>
    public int startVal, endVal;
    public Image mySprite;

    public void loadNext()
    {
        // Exceptions from paging forward are swallowed here, unlike in loadPrev.
        try
        {
            isFirstTimeLoading = false;
            loadEventDetails(1);
        }
        catch
        {
        }
    }

    public void loadPrev()
    {
        isFirstTimeLoading = false;
        loadEventDetails(-1);
    }

    void Start()
    {
        showPlayerImage();
        totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        // The offer indicator is refreshed twice per second for the life of this component.
        InvokeRepeating("CheckForEvretoOffers", 0f, 0.5f);
    }

    private void CheckForEvretoOffers()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Offers are queried only when some network is reachable; otherwise the indicator is
            // hidden.
            evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
            return;
        }
        evretoSaleIndicator.SetActive(false);
    }

    public void onScrollstop()
    {
        // Only y is updated; Update pages once this value stops changing between frames.
        currentYPos.y = scrollContent.anchoredPosition.y;
        RALVENIXGameConstants.ShowLog("Stopped dragging " + this.name + "!");
    }

    public void addButtonToOfflineContest()
    {
        isFirstTimeLoading = true;
        startVal = 0;
        // expandContainer receives the full level range before loadEventDetails narrows the window
        // to the first page.
        endVal = GameDatas.instance.xmls.Count;

        scroll.expandContainer(contentHolderStyleDiary, offlineLevelPrefab, startVal, endVal);
        loadEventDetails();
        // At level 100 or on the first visit the list is pinned near the top; otherwise it is
        // offset by LevelsPlayed, so 3 levels played gives y = 670 * 3 + 10 * 3 = 2040.
        if (RALVENIXGameConstants.LevelsPlayed == 100 || UserPrefs.isFirstStyleDiary()) {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, -30);
            UserPrefs.setFirstStyleDiaryFalse();
        }
        else {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, ((670 * RALVENIXGameConstants.LevelsPlayed) + 10 * RALVENIXGameConstants.LevelsPlayed));
        }
    }

    public void showEvents(int direction)
    {
        instance.loadEventDetails(direction);
    }
    /// <summary>
    /// INDEX 0 opens a 5-entry page around the current level; INDEX &gt; 0 pages forward and INDEX
    /// &lt; 0 pages back, each by 10.
    /// </summary>
    public void loadEventDetails(int INDEX = 0)
    {
        RALVENIXGameConstants.ShowLog("----------------> Load INDEX : " + INDEX + " : " + RALVENIXGameConstants.LevelsPlayed);
        if (INDEX == 0)
        {
            RALVENIXGameConstants.SinglePlayerLevelPool = 5;
        }
        else
        {
            RALVENIXGameConstants.SinglePlayerLevelPool =10;
        }
        if (INDEX < 0)
        {
            startVal -= RALVENIXGameConstants.SinglePlayerLevelPool;
        }
        else if (INDEX > 0)
        {
            // A forward page starts at the last entry of the current window, so one entry
            // overlaps: window 6..11 becomes 10..20.
            startVal = endVal - 1;
            startVal += (RALVENIXGameConstants.SinglePlayerLevelPool * (INDEX - 1));
        }
        else if (RALVENIXGameConstants.LevelsPlayed == 100)
        {
            RALVENIXGameConstants.ShowLog("Set the start Value");
            startVal = 0;
        
        }
        else
        {
            // Example: LevelsPlayed 7 with INDEX 0 gives startVal 6 and endVal 11.
            startVal = RALVENIXGameConstants.LevelsPlayed - 1;
        }

        // Keeps the window non-negative after paging back from a start under 10, or when no levels
        // have been played.
        if (startVal < 0)
        {
            startVal = 0;
        }

        if (UserPrefs.isFirstStyleDiary()) {
            startVal = 0;
        }

        endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;
        if (endVal >= GameDatas.instance.xmls.Count)
        {
            endVal = GameDatas.instance.xmls.Count;
        }
        scroll.handleStyleDiaryPage(contentHolderStyleDiary, offlineLevelPrefab, startVal, endVal);
        // Clearing the flag lets Update request the next page.
        isLevelLoading = false;
    }

    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        GAHelper.LogFireBaseEvent("open_profile", "source", "sd_levelselect_screen", true);
        GameMethods.loadAdditive("Loading", string.Empty);
    }

    public void displayOopsPanel()
    {
        oopsPanel.SetActive(true);
    }
    public void hideOopsPanel()
    {
        oopsPanel.SetActive(false);
        // addButtonToOfflineContest then rebuilds the list from the current level and sets the
        // position again.
        scrollContent.anchoredPosition =  new Vector2(scrollContent.offsetMin.x, ((670 * RALVENIXGameConstants.LevelsPlayed) + 10 * RALVENIXGameConstants.LevelsPlayed));
        addButtonToOfflineContest();
    }

    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store", string.Empty);
    }

    public void Back()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public void showPlayerImage()
    {
        // The filename is the text after the last '/', or the whole URL when there is no slash,
        // since LastIndexOf gives -1; it is looked up under the persistent data path.
        string filename = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + filename) != null)
        {
            googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + filename);
        }
    }
}
