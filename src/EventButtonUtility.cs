/*
 * Drives one level button in the single-player event list. initObject maps the button's list
 * position to a level id through singleplayer_levelOrder. It then sets the localized name and
 * description, score display, lock overlay and header sprite. clickedButton logs analytics and
 * requires a network connection past the grace-play count. It then stores the chosen event, its
 * outfit hints and its background in GameDatas and switches to the in-game scene. isActive decides
 * whether a level is unlocked; tapping a locked level shows the oops panel. Both public methods
 * catch and log any exception instead of throwing.
 */
using UnityEngine;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using MyGame;

public class EventButtonUtility : MonoBehaviour
{
    private Button button;
    public Image mySprite;
    public GameObject levelCompletedImage;
    public GameObject inActivePanel;
    public GameObject scorePatch;
    public Text txtEvent;
    public Text txtDescription;
    public Text txtScore;

    private MainMenuScript parentScript;
    /// <summary>
    /// Zero-based position of the button in the list; levels are numbered from id + 1.
    /// </summary>
    private int id;
    /// <summary>
    /// Event number read from singleplayer_levelOrder; used for localization keys, the saved
    /// EventInfo and the header image index.
    /// </summary>
    private int levelID;
    public Text levelNo;

    private void Start()
    {
    }

    public void clickedButton()
    {
        try
        {
            if (isActive())
            {
                // This first-time flag makes the ftue_tap_level event log only once.
                if (RALVENIXGameConstants.ftue_tap_level != 1)
                {
                    GAHelper.LogFireBaseEvent("ftue_tap_level", "level", id + 1);
                    GAHelper.LogFireBaseEvent("ftue_tap_level", "event_name", txtEvent.text.ToString());

                    RALVENIXGameConstants.ftue_tap_level = 1;
                }

                // Levels above GracePlay need a network: with GracePlay 3, the button with id 3
                // (level 4) opens the grace-play popup while offline and stops here, before any
                // start analytics or scene change.
                if ((id + 1) > RALVENIXGameConstants.GracePlay && NetworkAvailable(false, "Please connect to the network and try again.", "OK") == false)
                {
                    GameMethods.loadAdditive("PopUp", "gracePlayPanel");
                    return;
                }

                GAHelper.LogFireBaseEvent("screen", "start_screen", "style_diary");
                GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
                GAHelper.LogFireBaseEvent("start_level", "level", id + 1);
                GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("start_level", "source", "level_select");
                GAHelper.LogFireBaseEvent("start_level", "event_name", txtEvent.text.ToString(), true);


                if (RALVENIXGameConstants.ftue_start_level != 1)
                {
                    GAHelper.LogFireBaseEvent("ftue_start_level", "level", id + 1);
                    GAHelper.LogFireBaseEvent("ftue_start_level", "event_name", txtEvent.text.ToString(), true);

                    RALVENIXGameConstants.ftue_start_level = 1;
                }

                GameDatas.mainEventHeaderSprite = mySprite.sprite;

                RALVENIXGameConstants.GamePlayCount += 1;
                GAHelper.LogFireBaseEvent("gameplay", "gplay_count", RALVENIXGameConstants.GamePlayCount, true);

                GameDatas.instance.contestId = id;

                // Both the outfit category key and the background file use SinglePlayerEventID +
                // 1, e.g. event_no 4 reads category "5" and BGS/backgrounds_5.jpg.
                int levelorder = (int)GameDatas.instance.singleplayer_levelOrder[(id + 1).ToString()]["event_no"];
                GameDatas.instance.SinglePlayerEventID = levelorder;
                
                // The "Hot" and "Perfect" comma lists become recommended and mustHave; when the
                // category is missing, the previous arrays are kept.
                if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
                {
                    string tempStr = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
                    string[] tempRec = tempStr.Split(new string[] { ",", }, System.StringSplitOptions.None);
                    GameDatas.instance.recommended = tempRec;
                    Debug.Log(tempRec.Length + "GameDatas.instance.mustHave:" + GameDatas.instance.recommended.Length);
                    tempStr = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
                    string[] tempPer = tempStr.Split(new string[] { ",", }, System.StringSplitOptions.None);
                    GameDatas.instance.mustHave = tempPer;
                    Debug.Log(tempPer.Length + "GameDatas.instance.mustHave:" + GameDatas.instance.mustHave.Length);
                }

                string bgSptStr = "BGS/backgrounds_" + (GameDatas.instance.SinglePlayerEventID + 1) + ".jpg";

                RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgSptStr);
                Debug.Log("bgSpt " + RALVENIXGameConstants.bgSpt+ "filePath:: " + bgSptStr);
                // Runs after the new background is loaded, so only assets that are no longer
                // referenced are released.
                Resources.UnloadUnusedAssets();

                /*GA*/
                GAHelper.LogFireBaseEvent("select_sd_level", "event_name", txtEvent.text.ToString());
                GAHelper.LogFireBaseEvent("select_sd_level", "level", id + 1, true);

                GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
            }
            else
            {
                OfflineEventsListsManager.instance.displayOopsPanel();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Style Event Utiltiy ::: " + e);
        }
    }

    private bool isActive()
    {
        // A Model_No of 0 becomes 3 for the first button and otherwise a random 1 to 4, because
        // the integer Range excludes its upper bound.
        EventInfo realEventInfo = new EventInfo(MyGame.EventCategory.StyleDiary, levelID);
        if (realEventInfo.Model_No == 0)
        {
            if (id == 0)
            {
                realEventInfo.Model_No = 3;
            }
            else
            {
                realEventInfo.Model_No = UnityEngine.Random.Range(1, 5);
            }
        }
        // Unlocked if the level has been reached, falls inside the default unlocked count, or has
        // a saved score; e.g. with LevelsPlayed 2 and defaultLevelsUnlocked 3, ids 0 to 2 are
        // open.
        if (id <= RALVENIXGameConstants.LevelsPlayed || id < RALVENIXGameConstants.defaultLevelsUnlocked|| realEventInfo.score > 0)
        {
            return true;
        }
        return false;
    }

    public void initObject(int indexNum)
    {
        try
        {
            id = indexNum;
            // Pads to two digits: index 0 shows "01" and index 9 shows "10".
            if (indexNum < 9)
                levelNo.text = "0" + (indexNum + 1).ToString();
            else
                levelNo.text = (indexNum + 1).ToString();
            var n = GameDatas.instance.singleplayer_levelOrder;
            levelID = (int)n[(indexNum + 1).ToString()]["event_no"];

            txtEvent.text = string.Empty;
            txtDescription.text = string.Empty;

            txtEvent.GetComponent<TextLocalize>().key = "eventname_" + levelID;
            txtDescription.GetComponent<TextLocalize>().key = "eventdescription_" + levelID;

            // Force refresh
            txtEvent.gameObject.SetActive(false);
            txtDescription.gameObject.SetActive(false);
            txtEvent.gameObject.SetActive(true);
            txtDescription.gameObject.SetActive(true);

            EventInfo realEventInfo = new EventInfo(MyGame.EventCategory.StyleDiary, levelID);
            // Uncracked levels with an id below defaultLevelsUnlocked - 1 are completed with score
            // 0 and bump LevelsPlayed; e.g. with 3 default levels, ids 0 and 1 qualify.
            if (id < RALVENIXGameConstants.defaultLevelsUnlocked - 1 && realEventInfo.isCracked == false)
            {
                RALVENIXGameConstants.LevelsPlayed++;
                realEventInfo.levelComplete(0);
            }

            // The score patch stays visible only for a cracked level with a score above 0; the
            // completed image is hidden in every branch.
            if (realEventInfo.isCracked == false)
            {
                levelCompletedImage.SetActive(false);
                scorePatch.SetActive(false);
            }
            else
            {
                scorePatch.SetActive(true);
                if (realEventInfo.score <= 0)
                {
                    levelCompletedImage.SetActive(false);
                    scorePatch.SetActive(false);
                }
                else {
                    txtScore.text = realEventInfo.score.ToString();
                    levelCompletedImage.SetActive(false);
                }
            }

            if (isActive() || realEventInfo.score > 0)
            {
                inActivePanel.SetActive(false);
            }
            else
            {
                inActivePanel.SetActive(true);
            }
            string imageName = "EventHeaders/event_header_" + levelID + ".jpg";

            // The header sprite is indexed by levelID rather than by list position.
            mySprite.sprite = OfflineEventsListsManager.instance.OfflinelevelHeaderImageArr[levelID];
            mySprite.SetNativeSize();

        }
        catch (System.Exception e)
        {
            Debug.Log("Style Event Utiltiy ::: " + e);
        }
    }

    private void onClickShowUnlockNotice()
    {
        
        OfflineEventsListsManager.instance.displayOopsPanel();
    }

    /// <summary>
    /// Returns null when the file is missing; the 2x2 texture is only a placeholder that LoadImage
    /// resizes to the image.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);//..this will auto-resize the texture dimensions.
        }
        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Checks only Unity's reachability flag; when nothing is reachable and showPrompt is true, it
    /// also loads NoInternetPanel additively before returning false.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (showPrompt)
            {
                GameMethods.loadAdditive("PopUp", "NoInternetPanel");
            }
            return false;
        }
        return true;
    }
}
