/*
 * Lays out buttons inside a content RectTransform as a grid of columnCount columns. It first sizes
 * the container for the item count, then places each item by setting its offsetMin and offsetMax
 * directly, row by row from the top. loadHeaders, reached through alignButtons, instantiates one
 * prefab per item and fills it by mode from GameDatas. alignButton does the same for the sorted
 * played-events list. expandContainer and loadStyleDiaryLevel size and fill one page using 15
 * pooled objects from the online or offline list manager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;
using Prime31;
using Firebase;
using Firebase.Messaging;
using SimpleJSON;
using Prime31.ZestKit;

public class ScrollerClass : MonoBehaviour
{
    public static ScrollerClass instance;
    private float tempPosition;
    private Vector2 newOffsetMin;
    private Vector2 newOffsetMax;
    void Awake()
    {
        // Assigned unconditionally, so the most recently woken ScrollerClass becomes the static
        // instance.
        instance = this;
        string[] arrTxt = new string[150];
        for (int i = 0; i < arrTxt.Length; i++)
        {
            arrTxt[i] = string.Empty;
        }
    }
    public RectTransform rowRectTransform;
    public RectTransform containerRectTransform;
    /// <summary>
    /// Overwritten by loadHeaders and alignButton with the number of items they lay out.
    /// </summary>
    public int itemCount = 100;
    /// <summary>
    /// Divides the container width and decides row breaks, so it must be at least 1.
    /// </summary>
    public int columnCount = 1;
    public string mode;
    public GameObject loadMorePrefab;
    public GameObject loadPrevPrefab;
    /// <summary>
    /// loadHeaders has no yield before its end, so all its items exist when StartCoroutine returns.
    /// In styleEvent mode, alignButton then destroys those children and builds the played-events
    /// list in their place. If that list is not empty, alignButton also replaces the eventsList
    /// that loadHeaders filled.
    /// </summary>
    public void alignButtons(GameObject contentHolder, GameObject eventHeaderPrefab, int totalItem, string mode)
    {
        StartCoroutine(loadHeaders(contentHolder, eventHeaderPrefab, totalItem, mode));
        if (mode == "styleEvent")
        {
            alignButton(contentHolder, eventHeaderPrefab);
        }
    }
    /// <summary>
    /// Sizes the container for endIndex - startIndex rows of 680 units plus 20. For indices 0 to 15
    /// this gives yPos 10220, so the offsets are ±5110. It also stores the row and container
    /// RectTransforms that loadStyleDiaryLevel reads later.
    /// </summary>
    public void expandContainer(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
    {

        rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
        containerRectTransform = contentHolder.GetComponent<RectTransform>();

        float width = containerRectTransform.rect.width / columnCount;
        float ratio = width / rowRectTransform.rect.width;
        float height = rowRectTransform.rect.height * ratio;
        height = 680f;


        int rowCount = endIndex - startIndex;
        float yPos = height * rowCount + 20;
        containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -yPos / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, +yPos / 2);
        containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739);


    }
    public void handleStyleDiaryPage(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
    {
        StartCoroutine(loadStyleDiaryLevel(contentHolder, eventHeaderPrefab, startIndex, endIndex));
    }
    /// <summary>
    /// Relies on rowRectTransform and containerRectTransform left by an earlier expandContainer or
    /// loadHeaders call. Slot i % 15 is reused, so a range wider than 15 items re-places the same
    /// objects. The online pool is used when onlineContest is set, otherwise the offline one; both
    /// place items the same way.
    /// </summary>
    IEnumerator loadStyleDiaryLevel(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
    {
        mode = mode;
        float width = containerRectTransform.rect.width / columnCount;
        float ratio = width / rowRectTransform.rect.width;
        float height = rowRectTransform.rect.height * ratio;
        height = 680f;
        int cols = 0;
        for (int i = startIndex; i < endIndex; i++)
        {
            if ((i % columnCount) == 0)
            {
                cols++;
            }
            if (GameDatas.instance.onlineContest)
            {
                OnlineEventsListsManager.instance.PrefabPool[i%15].SetActive(true);
                    GameObject newButton = OnlineEventsListsManager.instance.PrefabPool[i%15];
                    newButton.transform.parent = contentHolder.transform;
                    StyleEventUtility eventUtility = newButton.GetComponent<StyleEventUtility>();
                    eventUtility.initObject(i);
                    var newButtonButton = newButton.GetComponentInChildren<Button>();
                    newButtonButton.name = i.ToString();

                    RectTransform rt = newButton.GetComponent<RectTransform>();
                    float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
                    float y = containerRectTransform.rect.height / 2 - height * cols;
                    // Shifts the page below earlier pages by 680 per preceding item. With
                    // startIndex 15 and one column, the first item gets y = top - 680 - 10200.
                    y = y - (startIndex*680);
                    rt.offsetMin = new Vector2(x, y);
                    x = rt.offsetMin.x + width;
                    y = rt.offsetMin.y + height;
                    rt.offsetMax = new Vector2(x, y);
            }
            else
            {
                OfflineEventsListsManager.instance.PrefabPool[i % 15].SetActive(true);
                GameObject newButton = OfflineEventsListsManager.instance.PrefabPool[i % 15];
                newButton.transform.parent = contentHolder.transform;
                EventButtonUtility eventUtility = newButton.GetComponent<EventButtonUtility>();
                eventUtility.initObject(i);
                var newButtonButton = newButton.GetComponentInChildren<Button>();
                newButtonButton.name = i.ToString();

                RectTransform rt = newButton.GetComponent<RectTransform>();
                float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
                float y = containerRectTransform.rect.height / 2 - height * cols;
                y = y - (startIndex * 680);
                rt.offsetMin = new Vector2(x, y);
                x = rt.offsetMin.x + width;
                y = rt.offsetMin.y + height;
                rt.offsetMax = new Vector2(x, y);
            }


        }
        // All work happens before this single yield, so the layout is finished within the
        // StartCoroutine call.
        yield return true;
    }

    /// <summary>
    /// Rebuilds the played-events list, sorted by value. A new row starts every columnCount items
    /// of the list; the x position uses the event key, not the list position.
    /// </summary>
    public void alignButton(GameObject contentHolder, GameObject eventHeaderPrefab)
    {

        // Entries are ordered by their string values, compared as strings rather than numbers.
        List<KeyValuePair<int, string>> playedEventList = (from entry in GameDatas.instance.playedEventSort orderby entry.Value select entry).ToList();
        foreach (Transform child in contentHolder.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist while
            // the new ones are added.
            GameObject.Destroy(child.gameObject);
        }
        int cols = 0;
        int index = 0;
        foreach (KeyValuePair<int, string> playedEvent in playedEventList) {
            itemCount = playedEventList.Count;
            rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
            containerRectTransform = contentHolder.GetComponent<RectTransform>();
             float width = containerRectTransform.rect.width / columnCount;
            float ratio = width / rowRectTransform.rect.width;
            float height = rowRectTransform.rect.height * ratio;
            height = 670f;
            int rowCount = itemCount / columnCount;
            // With two columns, 5 items give 5 / 2 = 2 rows plus one for the odd count, so 3 rows.
            if (itemCount % 2 == 1)
            {
                rowCount++;
            }
            // Continuing that example, a phone gets 670 × 2 = 1340 and other devices get 680 × 3 =
            // 2040.
            float maxHeight = height * (rowCount - 1);
            if (!DeviceSize.isPhone())
            {
                height = 680f;
                maxHeight = height * rowCount;
            }
            else
            {
                maxHeight = height * (rowCount - 1);
            }
            containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -maxHeight / 2);
            containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, +maxHeight / 2);
            containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -670);
            // Runs on every pass and this method adds nothing to the list, so eventsList ends up
            // empty.
            MainMenuScript.instance.eventsList = new List<GameObject>();

                    if ((index++ % columnCount) == 0)
                    {
                        cols++;
                    }
                    GameObject newButton = UnityEngine.Object.Instantiate<GameObject>(eventHeaderPrefab, contentHolder.transform);
                    string scoreXMl = GameDatas.instance.xmls[playedEvent.Key].ChildNodes.Item(13).InnerText.Trim();
                    // Convert.ToInt32 throws if child node 13 is not an integer text, which stops
                    // the layout partway through the list.
                    int scoreCount = System.Convert.ToInt32(scoreXMl);
                    var newButtonButton = newButton.GetComponentInChildren<Button>();
                    newButtonButton.name = (playedEvent.Key).ToString();
                    RectTransform rt = newButton.GetComponent<RectTransform>();
                    float x = -containerRectTransform.rect.width / 2 + width * (playedEvent.Key % columnCount);
                    // cols is already 1 for the first row, so with a 2040-high container the first
                    // row spans y = 340 to 1020.
                    float y = containerRectTransform.rect.height / 2 - height * cols;

                    rt.offsetMin = new Vector2(x, y);
                    x = rt.offsetMin.x + width;
                    y = rt.offsetMin.y + height;
                    rt.offsetMax = new Vector2(x, y);
        }
    }
    /// <summary>
    /// Clears the container, sizes it for totalItem entries, then creates and fills one prefab per
    /// item according to mode. Items are read from GameDatas.instance.xmls, or from resultXML in
    /// winnerList mode, by index. totalItem must therefore not exceed the number of entries there.
    /// </summary>
    IEnumerator loadHeaders(GameObject contentHolder, GameObject eventHeaderPrefab, int totalItem, string mode)
    {
        this.mode = mode;
        foreach (Transform child in contentHolder.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        itemCount = totalItem;
        rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
        containerRectTransform = contentHolder.GetComponent<RectTransform>();

        float width = containerRectTransform.rect.width / columnCount;
        float ratio = width / rowRectTransform.rect.width;
        float height = rowRectTransform.rect.height * ratio;
        // Row height is fixed per mode and not taken from the prefab. Outside phones and in
        // styleDiary mode it is replaced by 680 below, for both sizing and placement.
        if (mode == "winnerList")
        {
            height = 480f;
        }
        else if (mode == "styleEvent")
        {
            height = 670f;
        }
        else if (mode == "voting")
        {
            height = 739f;
        } else if (mode == "winner")
        {
            height = 450f;
        }else
        {
            height = 670f;
        }
        int rowCount = itemCount / columnCount;
        if (itemCount % 2 == 1)
        {
            rowCount++;
        }
        // Phones size the container one row shorter than the number of rows. In voting mode, 7
        // items in 2 columns make 4 rows, so a phone gets 739 × 3 = 2217 and a tablet gets 680 × 4
        // = 2720.
        float maxHeight = height * (rowCount - 1);
        if ((!DeviceSize.isPhone()) || (mode=="styleDiary"))
        {
            height = 680f;
            maxHeight = height * rowCount;
        }
        else {
            maxHeight = height * (rowCount - 1);
         }
        // offsetMax.y - offsetMin.y equals maxHeight, so the rect height becomes the anchor span
        // plus maxHeight.
        containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -maxHeight / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, +maxHeight / 2);
        if (mode == "styleDiary")
        {
            containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739);
            
        }
        else if (mode == "styleEvent")
        {
            containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739);
            
        }
        else if (mode == "winner")
        {
            containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -350);
           
        }
        else
        {
            containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -500);
          
        }
        int cols = 0;
        // Reset before the loop; only styleEvent mode adds to it, and only buttons whose score is
        // above zero.
        MainMenuScript.instance.eventsList = new List<GameObject>();
        for (int i = 0; i < itemCount; i++)
        {
            if ((i % columnCount) == 0)
            {
                cols++;
            }
            GameObject newButton = UnityEngine.Object.Instantiate<GameObject>(eventHeaderPrefab, contentHolder.transform);
            if (mode == "styleDiary")
            {
                EventButtonUtility eventUtility = newButton.GetComponent<EventButtonUtility>();
                eventUtility.initObject(i);
            }
            else if (mode == "styleEvent")
            {
                string scoreXMl = GameDatas.instance.xmls[i].ChildNodes.Item(13).InnerText.Trim();
                int scoreCount = System.Convert.ToInt32(scoreXMl);
                if (scoreCount > 0) {
                    MainMenuScript.instance.eventsList.Add(newButton);
                }
                
            }else if (mode == "voting")
            {
                //Sponsor Voting
                string sponsor = GameDatas.instance.xmls[i].ChildNodes.Item(2).InnerText.Trim();
                int sponsorCount = System.Convert.ToInt32(sponsor);
                // Only entries with a positive sponsor count get their vote data filled in. Other
                // entries are still created and placed with the prefab's defaults.
                if (sponsorCount > 0)
                {
                    VoteButtonUtility votebutton = newButton.GetComponent<VoteButtonUtility>();
                    votebutton.initVoteEvents(GameDatas.instance.xmls[i].ChildNodes);
                }


            }else if(mode =="winner")
            {
                //Past Contest Winners
                WinnerButtonUtility winnerbutton = newButton.GetComponent<WinnerButtonUtility>();
                winnerbutton.initPastEvents(GameDatas.instance.xmls[i].ChildNodes);
            }
            else if (mode == "winnerList")
            {
                ResultButtonUtility resultbutton = newButton.GetComponent<ResultButtonUtility>();
                resultbutton.initWinner(GameDatas.instance.resultXML[i].ChildNodes);
            }
                    var newButtonButton = newButton.GetComponentInChildren<Button>();
                    // The button takes its index as its name; alignButton uses the event key
                    // instead.
                    newButtonButton.name = (i).ToString();
                    RectTransform rt = newButton.GetComponent<RectTransform>();
                    // With a 1000-wide container and 2 columns, width is 500, so item 3 gets x =
                    // -500 + 500 × 1 = 0 and sits in row 2.
                    float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
                    float y = containerRectTransform.rect.height / 2 - height * cols;

                    rt.offsetMin = new Vector2(x, y);
                    x = rt.offsetMin.x + width;
                    y = rt.offsetMin.y + height;
                    rt.offsetMax = new Vector2(x, y);
        }
        yield return true;

    }
}
