/*
 * Drives one entry in the list of online style events. initObject fills the entry's number,
 * localized name and description, completion badge, score and header sprite from GameDatas tables
 * and an EventInfo record. clickedButton then writes the chosen event into shared GameDatas and
 * RALVENIXGameConstants state (event id, outfit tag lists, background, bot outfit) and loads the
 * opponent-search scene additively. initObject must run before clickedButton, because it sets id
 * and levelID, which isActive and the click path both use. NetworkAvailable gates offline play
 * beyond the grace limit and the final scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

using Facebook.Unity;
using System;
using Firebase;
using Firebase.Analytics;
using MyGame;

public class StyleEventUtility : MonoBehaviour
{
    Button button;
    public Image mySprite;
    public GameObject levelCompletedImage;
    public GameObject inActivePanel;
    public GameObject loadingAnim;
    public GameObject scorePatch;
    public Text txtEvent, txtDescription, timeText,winCoin;
    public Text loadingText;
    public Text txtScore;
    MainMenuScript parentScript;
    public float contestEndTime;
    [HideInInspector] public bool isTimeZero;
    public bool listModified;
    public int offlineID;
    public int INDEXNUM;
    public Text levelNo;
    public string isSpecialEvent;
    /// <summary>
    /// id is this entry's zero-based position in the list. levelID is the zero-based event number
    /// that initObject reads from multiplayer_levelOrder.
    /// </summary>
    int id;
    int levelID;

	// Use this for initialization
	void Start()
    {
	}

    public void clickedButton()
    {
        // A locked entry skips all of the setup below and only shows the Oops panel.
        if (isActive())
        {
            // The first-tap analytics event is sent once. Setting the flag to 1 stops it from
            // firing on later taps.
            if (RALVENIXGameConstants.ftue_tap_level != 1)
            {
                GAHelper.LogFireBaseEvent("ftue_tap_level", "level", id + 1, false);
                GAHelper.LogFireBaseEvent("ftue_tap_level", "event_name", txtEvent.text.ToString(), true);

                RALVENIXGameConstants.ftue_tap_level = 1;
            }

            // Offline play is allowed only up to GracePlay levels. For example, with GracePlay 3
            // and id 3, level 4 is over the limit, so an offline player gets the grace panel and
            // nothing else changes. Passing false keeps the no-internet popup from also appearing.
            if ((id + 1) > RALVENIXGameConstants.GracePlay && !NetworkAvailable(false))
            {
                GameMethods.loadAdditive("PopUp", "gracePlayPanel");
                return;
            }

			GAHelper.LogFireBaseEvent("screen", "start_screen", "style_events", true);

            if (RALVENIXGameConstants.ftue_start_level != 1)
            {
                GAHelper.LogFireBaseEvent("ftue_start_level", "level", id + 1, false);
                GAHelper.LogFireBaseEvent("ftue_start_level", "event_name", txtEvent.text.ToString(), true);

                RALVENIXGameConstants.ftue_start_level = 1;
            }


            // Incremented on every start that passes the grace check, whether or not the scene
            // loads later.
            RALVENIXGameConstants.GamePlayCount++;
            GAHelper.LogFireBaseEvent("gameplay", "gplay_count", RALVENIXGameConstants.GamePlayCount, true);

			GameDatas.instance.contestId = id;
            GameDatas.instance.EventCount = id.ToString();

            // multiplayer_levelOrder maps the one-based list position to a one-based event_no, and
            // MultiPlayerEventID stores it zero-based. For example, id 0 reads key "1"; if
            // event_no is 5, MultiPlayerEventID becomes 4, and the category and background tables
            // below are read with key "5".
            int event_no = (int)GameDatas.instance.multiplayer_levelOrder[(id + 1).ToString()]["event_no"];
            GameDatas.instance.MultiPlayerEventID = event_no - 1;
            RALVENIXGameConstants.LAST_PLAYED_LEVEL = id + 1;

            // When the event has no category entry, recommended and mustHave keep whatever values
            // the previous event left in them.
            if (GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()] != null)
            {

                string categoryItems = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Hot"];
                // StringSplitOptions.None keeps empty parts, so "a,,b" gives three entries, one of
                // them empty.
                string[] temp = categoryItems.Split(new string[] { "," }, System.StringSplitOptions.None);
                GameDatas.instance.recommended = temp;

                RALVENIXGameConstants.ShowLog(temp.Length + "GameDatas.instance.mustHave:" + GameDatas.instance.recommended.Length);



                categoryItems = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Perfect"];
                string[] temp2 = categoryItems.Split(new string[] { "," }, System.StringSplitOptions.None);
                GameDatas.instance.mustHave = temp2;

                RALVENIXGameConstants.ShowLog(temp2.Length + "GameDatas.instance.mustHave:" + GameDatas.instance.mustHave.Length);
            }
            string s1 = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(s1);

            RALVENIXGameConstants.ShowLog("xmls.Count;;;;" + GameDatas.instance.xmls.Count);

            XmlNodeList eventsEle = GameDatas.instance.xmls;
            // Each XML event node holds its event number in child 0, which is compared with the
            // zero-based MultiPlayerEventID. Child 10 holds the list of bot looks.
            for (int index = 0; index < eventsEle.Count; index++)
            {
                string eventNo1 = eventsEle[index].ChildNodes.Item(0).InnerText.Trim();

                RALVENIXGameConstants.ShowLog("GameDatas.instance.MultiPlayerEventID:::::::::::::::::" + GameDatas.instance.MultiPlayerEventID + ":" + int.Parse(eventNo1));
                if (GameDatas.instance.MultiPlayerEventID == int.Parse(eventNo1))
                {
                    XmlNodeList botLookEle;

                    int randNum = new System.Random().Next(0, 4);
                    botLookEle = eventsEle[index].ChildNodes.Item(10).ChildNodes;
                    // The upper bound of Next is exclusive, so any of the child looks can be
                    // picked.
                    randNum = new System.Random().Next(0, botLookEle.Count);
                    GameDatas.instance.BotLook = new List<Table>[1];
                    GameDatas.instance.BotLook[0] = new List<Table>();
                    RALVENIXGameConstants.ShowLog("randNum:::::" + randNum + ":::::" + botLookEle.Count);
                    // The chosen look is a '|' separated list. Each part becomes a Table with its
                    // paths set, and it is added only if Table's equality finds no match already
                    // in the list.
                    string[] temper2 = botLookEle.Item(randNum).InnerText.Split('|');

                    for (int k = 0; k < temper2.Length; k++)
                    {
                        Table t = new Table(temper2[k]);
                        t.setPaths();
                        if (!GameDatas.instance.BotLook[0].Contains(t))
                        {
                            GameDatas.instance.BotLook[0].Add(t);
                        }
                    }

                    // Only the first node whose event number matches is used.
                    break;
                }

            }
            Resources.UnloadUnusedAssets();


            GAHelper.LogFireBaseEvent("select_se_level", "event_name", txtEvent.text.ToString(), false);

            GAHelper.LogFireBaseEvent("select_se_level", "position", GameDatas.instance.MultiPlayerEventID + 1, true);

            RALVENIXGameConstants.LEVELSTARTSOURCE = "level_select";
            GAHelper.LogEvent("SE Start - Event " + (GameDatas.instance.MultiPlayerEventID + 1), "Tap");

            // The avatar file name is the text after the last '/' in the avatar URL; if the URL
            // has no '/', LastIndexOf returns -1 and the whole string is used. The file is read
            // from persistentDataPath.
            string playerAvatarFn = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
            Sprite tempSpt = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + playerAvatarFn);
            SearchOpponent.SetPlayerDetails(tempSpt, RALVENIXGameConstants.googlePlayerName);
            SearchOpponent.SetEventDetails(GameDatas.instance.MultiPlayerEventID.ToString(), GameDatas.instance.MultiPlayerEventID.ToString(), txtEvent.text, txtEvent.text, mySprite.sprite);

            GameDatas.mainEventHeaderSprite = mySprite.sprite;
            // The default arguments show the no-internet popup. An offline player still within the
            // grace limit reaches this point with all state prepared, but the scene is not loaded.
            if (NetworkAvailable())
            {
                Resources.UnloadUnusedAssets();
                GameMethods.loadAdditive("OpponentSearch", string.Empty);
            }


        }
        else
        {
            OnlineEventsListsManager.instance.displayOopsPanel();
        }
    }

    public void initObject(int indexNum)
    {
        try
        {
			GameDatas.instance.isSpecialEvent = "no";
            id = indexNum;
            GameDatas.instance.EventCount = indexNum.ToString();
            // Pads the one-based number to two digits: index 0 to 8 gives "01" to "09", and index
            // 9 gives "10".
            if (indexNum < 9)
            {
                levelNo.text = "0" + (indexNum + 1).ToString();
            }
            else
            {
                levelNo.text = (indexNum + 1).ToString();
            }

            levelID = (int)GameDatas.instance.multiplayer_levelOrder[(indexNum + 1).ToString()]["event_no"];


            levelID = levelID - 1;

            txtEvent.text = "";
            txtDescription.text = "";
            // The keys are built from the zero-based levelID. Turning the text objects off and on
            // afterwards re-runs the disable and enable callbacks of their components, including
            // TextLocalize, after the new key is in place.
            txtEvent.GetComponent<TextLocalize>().key = "mp_eventname_" + levelID;
            txtDescription.GetComponent<TextLocalize>().key = "mp_eventdescription_" + levelID;

            txtEvent.gameObject.SetActive(false);
            txtDescription.gameObject.SetActive(false);

            txtEvent.gameObject.SetActive(true);
            txtDescription.gameObject.SetActive(true);


            EventInfo eI = new EventInfo(MyGame.EventCategory.OnlineContest, levelID);

            // Entries below Default_MP_LevelsUnlocked - 1 that are not yet cracked are completed
            // with a score of 0 and counted as played. For example, with a default of 3, ids 0 and
            // 1 qualify. The isCracked check keeps this from repeating on later fills.
            if (id < RALVENIXGameConstants.Default_MP_LevelsUnlocked-1 && eI.isCracked == false)
            {
                RALVENIXGameConstants.MultiPlayerLevelsPlayed++;
                eI.levelComplete(0.0f);
            }

            if (eI.isCracked == false)
            {
                levelCompletedImage.SetActive(false);
                scorePatch.SetActive(false);
            }

            else
            {
                // The score patch stays hidden in every branch; only the completed image and the
                // score text change.
                scorePatch.SetActive(false);
                if (eI.score <= 0)
                {
                    levelCompletedImage.SetActive(false);
                    scorePatch.SetActive(false);
                }
                else
                {
                    txtScore.text = eI.score.ToString();
                    levelCompletedImage.SetActive(true);
                }
            }

            // The lock overlay shows only when isActive is false and there is no positive score.
            if (isActive() || eI.score > 0)
            {
                inActivePanel.SetActive(false);

            }
            else
            {
                inActivePanel.SetActive(true);
            }

            // header_no is one-based, so 1 is subtracted to index OnlinelevelHeaderImageArr.
            mySprite.sprite = OnlineEventsListsManager.instance.OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(levelID + 1).ToString()]["header_no"]) - 1];

            Debug.Log("bgSpt " + RALVENIXGameConstants.bgSpt + "mySprite.sprite:: " + mySprite.sprite);

            mySprite.SetNativeSize();

        

        }
        catch (System.Exception e)
        {
            // Any failure during the fill is only logged, so the entry can be left partly filled.
            Debug.Log("Style Event Utiltiy ::: " + e);
        }
    }

    /// <summary>
    /// When the EventInfo's Model_No is 0, it is set to 3 for the first entry and to 1 to 4 for the
    /// others, since Range with int bounds excludes the maximum.
    /// </summary>
    bool isActive()
    {
        EventInfo eI = new EventInfo(MyGame.EventCategory.OnlineContest, levelID);

        if (eI.Model_No == 0)
        {
            if (id == 0)
            {
                eI.Model_No = 3;
            }
            else
                eI.Model_No = UnityEngine.Random.Range(1, 5);
        }


        // Unlocked if id is no greater than MultiPlayerLevelsPlayed, below
        // Default_MP_LevelsUnlocked, or already scored. For example, with 2 levels played, ids 0
        // to 2 are open.
        if (id <= RALVENIXGameConstants.MultiPlayerLevelsPlayed || id < RALVENIXGameConstants.Default_MP_LevelsUnlocked || eI.score>0)
        {
            

            return true;
        }

        return false;
    }

	public void StartDownloadingEventHeader(int Index)
    {
    }

    public Sprite LoadPNG(string filePath)
    {
        Sprite tempSpt = SpriteXT.CreateSprite(filePath, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);


        return tempSpt;
    }

    /// <summary>
    /// Returns false only when Unity reports NotReachable. Carrier or local network reachability
    /// counts as available, even if no real connection exists.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (showPrompt == true)
                GameMethods.loadAdditive("PopUp", "NoInternetPanel");

            return false;
        }
        else
        {
            return true;
        }
    }

}
