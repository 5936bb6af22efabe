/*
 * Runs the dress-up screen of a level: it builds category buttons and subcategory tabs from the
 * current event's XML row, fills a paged strip of shuffled item thumbnails, and draws the chosen
 * items on layered SpriteRenderers of the model. Awake picks the EventInfo that holds the selected
 * item index per category: an online contest with a bot look, or a single-player diary event.
 * Start then fills the event texts, buttons, background, timer and first render. A thumbnail tap
 * goes through takeActionFromThumbnail into myEvent and then ActualImageLoader, which redraws
 * every category in a fixed order so that hijab flags set by the dress affect the accessory,
 * jewellery and hair layers drawn after it. Submitting goes through the required-garment check in
 * waitAndNext, then scoring, a saved render and a scene change; locked items are bought with coins
 * in unlockSpecificItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.Collections;
using Firebase.Analytics;
using Prime31;
using System.IO;
using UnityEngine.SceneManagement;
using MyGame;

/// <summary>
/// Awake and Start run once per scene load. Most public fields are scene references assigned in the
/// Inspector. Shared state lives in myEvent, the paging counters, the hijab flags and the
/// per-category table caches.
/// </summary>
public class InGameScript : MonoBehaviour
{
    #region PUBLIC FIELDS

    /// <summary>
    /// setEventDetails fills this image with GameDatas.mainEventHeaderSprite.
    /// </summary>
    public Image event_header_Image;
    public Sprite unSDress;
    public Sprite selDress;

    public Sprite unSTop;
    public Sprite selTop;

    public Sprite unSPant;
    public Sprite selPant;

    public Sprite unSShoes;
    public Sprite selShoes;


    public Sprite unSBag;
    public Sprite selBag;

    public Sprite unSHair;
    public Sprite selHair;

    public Sprite unSAccessory;
    public Sprite selAccessory;

    public Sprite unSBeach;
    public Sprite selBeach;

    public Sprite unSJewellery;
    public Sprite selJewellery;

    public Sprite unSProp;
    public Sprite selProp;
    public Sprite unSEyes;
    public Sprite selEyes;

    public Sprite unSLips;
    public Sprite selLips;

    /// <summary>
    /// UI roots for the styling screen, preview, share, tip, lock, colour and permission popups.
    /// Most of the flow here is a sequence of SetActive calls on these objects.
    /// </summary>
    public GameObject eventPatch;
    public GameObject sidePanel;
    public GameObject sideButtonPrefab;
    public GameObject lowerTabPanel;
    public GameObject lowerTabPrefab;
    public GameObject lowerContentPanel;
    public GameObject inGameTipPanel;
    public GameObject lowerThumbPrefab;

    public GameObject uiPanel;
    public GameObject previewPanel;
    public GameObject sharePanel;
    public GameObject perfectSnapPanel;
    public GameObject cameraEffect;
    public GameObject shiftableContainer;
    public GameObject timeRestylePanel;
    public GameObject lockedPopUpPanel;
    public GameObject lockedPopUpShoePanel;
    public GameObject multiColorPanel;
    public GameObject multiColorContent;
    public GameObject finishStylingPopUp;
    public GameObject permissionPopup;
    public GameObject otherCategoryPanel;


    /// <summary>
    /// Layered renderers that make up the model. Some categories have alternate layers, and
    /// ActualImageLoader enables only one of them at a time: dress or dressHijab, pant or pantSkirt
    /// or stokingPant, shoes or longshoes, and four accessory layers. inner_top, inner_bottom and
    /// the default_* renderers are base layers that are hidden when a covering item is drawn and
    /// enabled again when it is removed.
    /// </summary>
    public SpriteRenderer inGameBG = null;
    public SpriteRenderer dressSprite = null;
    public SpriteRenderer dressHijabSprite = null;
    public SpriteRenderer accessoryHijabSprite = null;
    public SpriteRenderer topSprite = null;
    public SpriteRenderer stokingPantSprite = null;
    public SpriteRenderer pantSprite = null;
    public SpriteRenderer pantSkirtSprite = null;
    public SpriteRenderer shoesSprite = null;
    public SpriteRenderer longshoesSprite = null;
    public SpriteRenderer bagSprite = null;
    public SpriteRenderer hairSprite = null;
    public SpriteRenderer accessoryBodySprite = null;
    public SpriteRenderer accessorySprite = null;
    public SpriteRenderer accessoryFaceSprite = null;
    public SpriteRenderer beachSprite = null;
    public SpriteRenderer jewellerySprite = null;
    public SpriteRenderer inner_top = null;
    public SpriteRenderer inner_bottom = null;
    public SpriteRenderer default_shoe = null;
    public SpriteRenderer default_hair = null;
    public SpriteRenderer model_face = null;
    public SpriteRenderer model_body = null;
    public SpriteRenderer propSprite = null;
    public SpriteRenderer eyesSprite = null;
    public SpriteRenderer lipsSprite = null;
    public SpriteRenderer default_eyes = null;
    public SpriteRenderer default_lips = null;

    /// <summary>
    /// The offline set of texts uses TextLocalize keys for the single-player row and the *Online
    /// set uses "mp_" keys. setEventDetails hides the set that does not match the current mode.
    /// </summary>
    public Text eventNameDisplayOnPreviewScreenOffline;
    public Text eventNameDisplayOnPreviewScreenOnline;
    public Text txtEventName;
    public Text txtEventNameOnline;
    public Text txtClientName;
    public Text txtDetails;
    public Text txtDetailsOnline;
    public Text lockedScoreShoeTxt;
    public Text lockedShoeText;
    public Text lockedScoreTxt;
    public Text notEnoughShoeText;
    public Text notEnoughCoinText;
    public Text lockedText;
    public Text submitButton;
    public Text submitButtonOnline;
    public Text noItem;

    public Text totalCoinText;

    /// <summary>
    /// scoreMap of the item whose lock popup is open. unlockSpecificItem compares table rows
    /// against it, and the analytics events log it as asset_id.
    /// </summary>
    public string currentItem;

    /// <summary>
    /// mainCamera shows the whole model. zoomedCamera is used while Eyes or Lips is open.
    /// screenShotCam renders the fixed-size image that is saved on submit.
    /// </summary>
    public Camera mainCamera, zoomedCamera, screenShotCam;
    public Button buyNow, buyNowShoe, buyCoin, buyCoinShoe;
    public Button PreviewButton;
    public Button PreviewButtonGrey;
    public Button ButtonClear;

    public string ImageSharingPath;
    /// <summary>
    /// Logged as the "type" parameter of the "assets" analytics events.
    /// </summary>
    public string ItemType;
    /// <summary>
    /// Price of the locked item. unlockSpecificItem subtracts it from coinBalance, and the
    /// lock-popup analytics log it as a coin difference.
    /// </summary>
    public int unlockCoin;
    /// <summary>
    /// hideLockScreen stores here the category of a locked item that stays on the model. The next
    /// addLowerButton resets that category to nothing.
    /// </summary>
    public MyGame.Category currentCategory;
    /// <summary>
    /// Categories this event allows, in the order read from the event XML. getMyCategories builds
    /// one side button per entry, and waitAndNext and checkForMissingOutfit use it to decide which
    /// garments are required.
    /// </summary>
    public List<Category> ItemCategory;
    public List<GameObject> thumbnailsGameObject;
    public List<int> myScores;
    #endregion

    #region FIELDS

    /// <summary>
    /// Subcategory tabs built by getMySubCategories for the selected side category.
    /// </summary>
    List<MyGame.SubCategory> mySubcat;
    /// <summary>
    /// Localization key for the finish-styling popup text. It is set back to "completelook" before
    /// each snap or send check.
    /// </summary>
    public string sharekeytext = "completelook";
    /// <summary>
    /// Set in Awake. Several methods reach fields through it, and it is passed to side and lower
    /// buttons in their initObject calls.
    /// </summary>
    public static InGameScript instance;
    /// <summary>
    /// myEvent holds the selected item index per category and the open category. botEvent is
    /// created only for online contests and is filled from the first BotLook entry.
    /// </summary>
    public EventInfo myEvent, botEvent;
    public Animator anim, panelAnim;

    /// <summary>
    /// type and element keep the last arguments passed to Item.
    /// </summary>
    public string type;
    /// <summary>
    /// Last layer category returned by Item during a render pass. Values such as "hijab", "skirt",
    /// "stockings", "longshoes", "headaccessory" and "bodyaccessory" decide which alternate
    /// renderer gets the sprite.
    /// </summary>
    public string layerCategory;
    public string thumbCategory = string.Empty;

    public string EventType;
    /// <summary>
    /// Event subcategory name from child 7 of the event XML row. getMySubCategories sets it to
    /// "Casual" while Prop is open and back to EventType otherwise. takeActionFromThumbnail
    /// compares each picked item's category with it.
    /// </summary>
    public string eventCategory;
    public string styleTip;
    /// <summary>
    /// EventName is the raw XML name, used in analytics. Event_Name_Key is the localization key
    /// chosen for the current mode.
    /// </summary>
    public string EventName, Event_Name_Key;

    public int element;
    /// <summary>
    /// tempCnt and panelCounter drive the paging in incrementCount. performLowerCanvasClick resets
    /// them to 1 and 0 before every thumbnail rebuild.
    /// </summary>
    public int tempCnt = 0, panelCounter = 0, row = 0, lockedItemID;
    /// <summary>
    /// Thumbnails per content panel: 12 normally. For Shoes and Prop it is the whole table, because
    /// those lay out in a single row.
    /// </summary>
    public int thumbInPanel = 0;
    /// <summary>
    /// ParentThumbPanel holds the content panels listed in ThumbcontentHolderArr. loadMyThumbNails
    /// empties both and builds them again.
    /// </summary>
    public GameObject ParentThumbPanel;
    public GameObject okayButton, continueButton, downloadButton;
    public GameObject[] ThumbcontentHolderArr;
    public int currentItemIndex;
    /// <summary>
    /// True when a locked item was left on the model after its popup closed without a purchase.
    /// Together with the grey preview button it makes addLowerButton strip that item.
    /// </summary>
    public bool lockedItemApplied = false;
    /// <summary>
    /// IsHijabApplied is set when the accessory is a hijab layer, and IsHijabDressApplied when the
    /// dress is. Either flag hides hair and jewellery in ActualImageLoader. The dress flag also
    /// makes the render pass empty every accessory layer at its end.
    /// </summary>
    public bool IsHijabApplied = false;
    public bool IsHijabDressApplied = false;
    /// <summary>
    /// These flags are static, so each alert is shown at most once while the process lives. The
    /// RALVENIXGameConstants counters checked in performSideCanvasClick also cap each alert at
    /// three showings.
    /// </summary>
    public static bool hijabAlertShownForHair = false;
    public static bool hijabAlertShownForJewellery = false;
    public static bool hijabAlertShownForAccessory = false;
    public static bool hijabAlertShownForDress = false;
    /// <summary>
    /// Both are set to true when a submit or snap check starts and cleared when the check fails
    /// online or the flow takes a non-submitting branch.
    /// </summary>
    public bool submitCreation = false;
    public bool IsSubmitting = false;

    public bool hotTagShown = false;
    public bool mustHaveTagShown = false;
    public bool recommendedTagShown = false;

    public bool isItemLocked = false;

    public float scoreMultiplier = 0f;
    public Text shareText;
    public Text permissionText1;
    public Text permissionText2;

    /// <summary>
    /// waitAndNext uses GetTimeRemaining to decide whether to offer a restyle before submitting.
    /// hideTipPanel starts it if it is not running.
    /// </summary>
    public TimeKeeper timeKeep;
    public IngameCoinStore ingameCoinStore;

    /// <summary>
    /// tipPanelStartButton is visible online only before the level has started. tipBachPatch is
    /// shown with the tip panel and hidden by hideTipPanel.
    /// </summary>
    public GameObject tipPanelStartButton, tipBachPatch;
    public Text tipPanelTimeDetails;

    public TogglePreviewLockedPopup togglePreviewLockPopup;

    /// <summary>
    /// One flag per category, set when an offline pick comes from outside eventCategory: index 0
    /// Accessory, 1 Bag, 2 Beach, 3 Dress, 4 Jewellery, 5 Pant, 6 Shoes, 7 Top.
    /// </summary>
    public bool[] otherCategoryItemApplied = new bool[8];

    /// <summary>
    /// scoreMap of the item that last opened the other-category popup. It is sent as asset_id when
    /// the popup is answered.
    /// </summary>
    public string GA_ITEMUSED;
    #endregion
    #region Clothes
    /// <summary>
    /// Bundled item count of the open category, set by loadMyThumbNails from the matching
    /// RALVENIXGameConstants count.
    /// </summary>
    public static int availableItem = 1;
    public List<Table> hairShopTab;
    public static List<string> unlockItem = new List<string>();
    /// <summary>
    /// One flag per category and tab kind, marking that its table was already fetched and shuffled.
    /// While a flag is set, loadMyThumbNails reuses the cached list, so the order stays the same
    /// when the player switches tabs. unlockSpecificItem clears all flags so the next load reads
    /// lock states again.
    /// </summary>
    public bool hairShuffledShop = false, accessoryShuffledShop = false, accessoryShuffledCloset = false, dressShuffledShop = false, dressShuffledCloset = false, jewellShuffledShop = false, jewellShuffledCloset = false, pantShuffledShop = false, pantShuffledCloset = false, shoesShuffledShop = false, shoesShuffledCloset = false, topShuffledShop = false, topShuffledCloset = false, beachShuffledShop = false, beachShuffledCloset = false, bagShuffledShop = false, bagShuffledCloset = false, propShuffledShop = false, propShuffledCloset = false;
    /// <summary>
    /// Cached, shuffled item tables for each category's shop and closet tab. shuffleList reorders
    /// each list in place and returns that same list.
    /// </summary>
    public List<Table> accessoryShopTab, accessoryClosetTab, dressShopTab, dressClosetTab, jewellShopTab, jewellClosetTab, pantShopTab, pantClosetTab, shoesShopTab, shoesClosetTab, TopShopTab, TopClosetTab, beachShopTab, beachClosetTab, bagShopTab, bagClosetTab, propShopTab;
    public List<Table> propClosetTab = new List<Table>();
    /// <summary>
    /// True while Eyes or Lips is open. hidePreviewPanel reads it through getIsZoomed to switch
    /// back to the camera that was in use.
    /// </summary>
    private bool isZoomedCamera = false;
    #endregion

    #region CLOTHS

    public bool eyesShuffledShop = false, eyesShuffledCloset = false, lipsShuffledShop = false, lipsShuffledCloset = false;
    public List<Table> eyesShopTab, eyesClosetTab, lipsShopTab;
    public List<Table> lipsClosetTab = new List<Table>();
    #endregion

    #region Event Clothes

    /// <summary>
    /// getMySubCategories compares it with "Prop" to force the Casual subcategory.
    /// </summary>
    public string CANVASOPTION;
    public bool getIsZoomed()
    {
        return isZoomedCamera;
    }
    #endregion

    /// <summary>
    /// uploadPicOnServer disables these while it scores and saves, and enables them again before
    /// the scene changes.
    /// </summary>
    public Button btnSendToClient, btnRestyle, btnScreenshot, btnShare;
    public GameObject PurchaseCoinPopup;
    /// <summary>
    /// CheckForEvretoOffers toggles it every half second.
    /// </summary>
    public GameObject evretoSaleIndicator;
    public Text PurchaseCoinText;

    /// <summary>
    /// Awake runs before Start on every object loaded with the scene, so instance and myEvent
    /// already exist when Start-time code calls into this class.
    /// </summary>
    void Awake()
    {
        // Opens the database on first use. Later code, for example unlockSpecificItem, writes
        // through GameDatas.instance.connection.
        if(GameDatas.instance.connection == null)
        {
            GameDatas.instance.initializeDB();
        }

        // Per-session popup flags and the time-spent and purchased-time counters start from zero
        // on each scene load.
        RALVENIXGameConstants.showTimeUpLoseScreen = false;
        RALVENIXGameConstants.AppRatorShown = false;
        RALVENIXGameConstants.PNSPopupShown = false;
        GameDatas.instance.timeSpent = 0;
        RALVENIXGameConstants.purchasedTime = 0;
        submitCreation = false;
        IsSubmitting = false;
        instance = this;
        // An online contest tracks two looks, the player's and a bot's, both keyed by contestId.
        // Offline play tracks one look keyed by SinglePlayerEventID.
        if (GameDatas.instance.onlineContest)
        {
            myEvent = new EventInfo(EventCategory.OnlineContest, GameDatas.instance.contestId);
            botEvent = new EventInfo(EventCategory.BotLook, GameDatas.instance.contestId);

            // Every row of the first BotLook entry is applied to botEvent. Any exception here, for
            // example from an empty BotLook, is swallowed, and botEvent keeps its constructor
            // values.
            try
            {
                foreach (Table t in GameDatas.instance.BotLook[0])
                {
                    instance.botEvent.setValues(t);
                }
            }
            catch
            {

            }
        }
        else
        {
            myEvent = new EventInfo(EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);

            // A Model_No of 0 becomes 3, here for offline play and again below for both modes, so
            // loadModel never sees 0 after Awake.
            if(myEvent.Model_No == 0)
            {
                myEvent.Model_No = 3;
            }
        }

        if(myEvent.Model_No == 0)
        {
            myEvent.Model_No = 3;
        }
    }

    /// <summary>
    /// Set-up order matters: event details, categories, background, coins, tip, timer, first
    /// render, model body, then submit label and music.
    /// </summary>
    void Start()
    {
        // Hides the share panel found at this hierarchy path before anything is shown.
        PRISATORGameJUCall.GetInstance().FindObjHide(null, "MyCanvas/PreviewPanel/LowerPanel/SharePanel  (1)");
        RALVENIXGameConstants.levelStartTime = DateTime.Now;
        // Frees assets left unreferenced by the previous scene.
        Resources.UnloadUnusedAssets();
        if(!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }

        if(GameDatas.instance.onlineContest)
        {
            // An empty EventCount would make the int.Parse calls in the online analytics throw, so
            // it is set to "0" first.
            if(GameDatas.instance.EventCount == string.Empty)
            {
                GameDatas.instance.EventCount = "0";
            }
        }

        // panelAnim plays the tip panel's close animation in HidingPanel. anim plays the camera
        // flash in takeScreenShot.
        panelAnim = inGameTipPanel.transform.GetChild(0).GetComponent<Animator>();

        anim = cameraEffect.GetComponent<Animator>();

        // setEventDetails must run first. It sets eventCategory and EventType, and online it
        // copies MultiPlayerEventID into SinglePlayerEventID. getMyCategories then uses that id to
        // find this event's category list.
        setEventDetails();

        // Builds the side buttons and clicks the first one in code, which builds its tabs and
        // thumbnails.
        getMyCategories();

        putbg();

        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();

        // Offline play opens the tip panel on entry without logging the tip analytics event.
        if (!GameDatas.instance.onlineContest)
        {
            showTipPanel(false);
        }
        // The timer starts here in both modes.
        timeKeep.StartTimer();

        // Draws whatever items myEvent already holds, then sets the body sprite for the event's
        // model.
        loadActualImages();

        loadModel();

        // Online play shows submitButtonOnline and hides submitButton, offline the reverse. In
        // both branches the label text is written to submitButton by language, with English for
        // any language not listed.
        if (GameDatas.instance.onlineContest)
        {
            submitButton.gameObject.SetActive(false);
            submitButtonOnline.gameObject.SetActive(true);
            if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
            {
                submitButton.text = "SOUMETTRE LE LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
            {
                submitButton.text = "SUBMIT LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
            {
                submitButton.text = "STYLING EINSENDEN";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
            {
                submitButton.text = "INVIA IL LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
            {
                submitButton.text = "ENTREGAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
            {
                submitButton.text = "ENVIAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.INDONESIA)
            {
                submitButton.text = "AJUKAN LOOK INI";
            }
            else
            {
                submitButton.text = "SUBMIT LOOK";
            }
        }
        else
        {
            submitButton.gameObject.SetActive(true);
            submitButtonOnline.gameObject.SetActive(false);
            if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
            {
                submitButton.text = "SOUMETTRE LE LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
            {
                submitButton.text = "SUBMIT LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
            {
                submitButton.text = "STYLING EINSENDEN";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
            {
                submitButton.text = "INVIA IL LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
            {
                submitButton.text = "ENTREGAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
            {
                submitButton.text = "ENVIAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == (int)Language.INDONESIA)
            {
                submitButton.text = "AJUKAN LOOK INI";
            }
            else
            {
                submitButton.text = "SUBMIT LOOK";
            }
        }

        // Levels already cracked play ingame1 and the others play ingame2, both looping.
        if (myEvent.isCracked)
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame1);
        }
        else
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame2);
        }
        GAHelper.LogEvent("Start Screen", "Tap");
        GAHelper.LogRichEvent("Start Screen");
        lockedPopUpPanel.SetActive(false);
        // Makes sure the first child of LowerDesignPanel is visible. The lock and purchase paths
        // restore it the same way.
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);

        // Polls the sale indicator every half second, starting at once.
        InvokeRepeating("CheckForEvretoOffers", 0, 0.5f);
        btnShare.gameObject.active = false;
    }

    #region MyRegion

    /// <summary>
    /// Shows the sale indicator only while a network is reachable and EvreToWrapper reports special
    /// offers; without a network it is hidden.
    /// </summary>
    void CheckForEvretoOffers()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            evretoSaleIndicator.SetActive(EvreToWrapper.instance.AreAnySpecialOffersAvailable());
        }
        else
        {
            evretoSaleIndicator.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// Hides the clear button and loads the body sprite from "All_Character/Model_" plus the model
    /// number; model 3, for example, loads "All_Character/Model_3". Models above 3 also switch the
    /// default lips to the dark variant.
    /// </summary>
    public void loadModel()
    {
        ButtonClear.gameObject.SetActive(false);

        // Falls back to model 2 if the number is still 0.
        if (myEvent.Model_No == 0)
        {
			myEvent.Model_No = 2;
        }
        model_body.sprite = ResourceLoader.Load("All_Character/Model_" + myEvent.Model_No);

        if (myEvent.Model_No > 3)
        {
            default_lips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
        }
    }

    /// <summary>
    /// Removes the item of the open category when that category is Accessory or Jewellery; myEvent
    /// stores -1 as "nothing selected". For accessories all four layers are emptied, and hair shows
    /// again unless a hijab dress is on, in which case both hair layers stay hidden. Any other open
    /// category only changes the buttons.
    /// </summary>
    public void ClearAccessory()
    {
        myEvent.setValues(myEvent.currentCat, -1);
        switch (myEvent.currentCat)
        {
            case Category.Accessory:
                accessorySprite.sprite = null;
                accessoryBodySprite.sprite = null;
                accessoryFaceSprite.sprite = null;
                accessoryHijabSprite.sprite = null;
                IsHijabApplied = false;
                if (IsHijabApplied || IsHijabDressApplied)
                {
                    default_hair.enabled = false;
                    hairSprite.enabled = false;
                }
                else
                {
                    hairSprite.enabled = true;
                    if (hairSprite.sprite != null)
                        default_hair.enabled = false;
                    else
                        default_hair.enabled = true;
                }
                break;
            case Category.Jewellery:
                jewellerySprite.sprite = null;
                break;
        }
        // The clear button goes away and the normal preview button replaces the grey one.
        ButtonClear.gameObject.SetActive(false);
        PreviewButton.gameObject.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies a locked item with a plain white tint and isLocked true, so isItemLocked reads true
    /// afterwards.
    /// </summary>
    public void takeActionFromLockedThumbnail(Table t)
    {
        takeActionFromThumbnail(t, new Color(1f, 1f, 1f, 1f), true);
    }

    public void takeActionFromThumbnail(Table t)
    {
        takeActionFromThumbnail(t, new Color(1f, 1f, 1f, 1f), false);
    }

    /// <summary>
    /// Tints the category's layer with overlay. In offline play, if the item's category differs
    /// from eventCategory, it flags the pick and opens the other-category popup. It then stores the
    /// item in myEvent and redraws every layer. Hair, Prop, Eyes and Lips never open the popup;
    /// Accessory and Jewellery also show the clear button.
    /// </summary>
    public void takeActionFromThumbnail(Table t, Color overlay, bool isLocked)
    {
        switch (t.getCategory())
        {
            case Category.Dress:
                dressSprite.color = overlay;
                // Online contests never open the other-category popup and always leave the flag
                // false.
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[3] = true;
                }
                else
                {
                    otherCategoryItemApplied[3] = false;
                }
                break;
            case Category.Top:
                topSprite.color = overlay;
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[7] = true;
                }
                else
                {
                    otherCategoryItemApplied[7] = false;
                }
                break;
            case Category.Pant:
                pantSprite.color = overlay;
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[5] = true;
                }
                else
                {
                    otherCategoryItemApplied[5] = false;
                }
                break;
            case Category.Shoes:
                shoesSprite.color = overlay;
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[6] = true;
                }
                else
                {
                    otherCategoryItemApplied[6] = false;
                }
                break;
            case Category.Bag:
                bagSprite.color = overlay;
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[1] = true;
                }
                else
                {
                    otherCategoryItemApplied[1] = false;
                }
                break;
            case Category.Hair:
                hairSprite.color = overlay;
                break;
            case Category.Accessory:
                accessorySprite.color = overlay;
                ButtonClear.gameObject.SetActive(true);
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[0] = true;
                }
                else
                {
                    otherCategoryItemApplied[0] = false;
                }
                break;
            case Category.Beach:
                beachSprite.color = overlay;
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[2] = true;
                }
                else
                {
                    otherCategoryItemApplied[2] = false;
                }
                break;
            case Category.Jewellery:
                jewellerySprite.color = overlay;
                ButtonClear.gameObject.SetActive(true);
                if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                {
                    otherCategoryPanel.SetActive(true);
                    otherCategoryItemApplied[4] = true;
                }
                else
                {
                    otherCategoryItemApplied[4] = false;
                }
                break;
            case Category.Prop:
                propSprite.color = overlay;
                break;
            case Category.Eyes:
                eyesSprite.color = overlay;
                break;
            case Category.Lips:
                lipsSprite.color = overlay;
                break;
        }

        // Logs whenever the popup is visible, which includes a popup still open from an earlier
        // pick. The item's scoreMap is kept for the answer events.
        if(otherCategoryPanel.activeSelf)
        {
            GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "level", GameDatas.instance.contestId + 1, false);
            GA_ITEMUSED = t.scoreMap;
            GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "assest_id", t.scoreMap, true);
        }
        // myEvent must hold the new item before loadActualImages reads paths from it.
        isItemLocked = isLocked;
        myEvent.setValues(t);
        loadActualImages();
    }

    /// <summary>
    /// Each call starts its own ActualImageLoader coroutine, so a pass started while an earlier one
    /// is still yielding runs alongside it.
    /// </summary>
    public void loadActualImages()
    {
        StartCoroutine(ActualImageLoader());
    }
    /// <summary>
    /// Goes through the categories in a fixed order: dress, top, pant, shoes, bag, hair, eyes,
    /// lips, accessory, beach, jewellery, prop. For each selected item it takes the index from the
    /// file name, yields on res.Loader, assigns the sprite, chooses the alternate layer from Item's
    /// answer, places it from dressCords and hides the base layers it covers. Dress comes before
    /// accessories and jewellery because they read the hijab flag it sets, and the hair step at the
    /// end applies both flags.
    /// </summary>
    IEnumerator ActualImageLoader()
    {
        
        // One ResourceLoader serves the whole pass; ClearSprite is called on it after each
        // category.
        ResourceLoader res = new ResourceLoader();
        //Dress
        string imgPath = myEvent.getPath(Category.Dress);
        // A null path means no item of this category is selected, and its layers are left as they
        // are.
        if (imgPath != null)
        {
            // The file name is the text after the last "/", and its second "_" part is the item
            // index. A path ending in "Dress_57" gives s = {"Dress", "57"}, index 57 and type
            // "dress" for Item. Index 0 skips the category.
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);

            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                yield return res.Loader(imgPath);
                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                if (layerCategory == "hijab")
                {
                    IsHijabDressApplied = true;

                    // Indices up to RALVENIXGameConstants.dressCount load with
                    // ResourceLoader.Load. Higher indices load from persistent storage through
                    // loadPersistantFile, which also receives the target renderer. With dressCount
                    // 50, index 57 takes the persistent path.
                    if (int.Parse(s[1]) <= RALVENIXGameConstants.dressCount)
                        dressHijabSprite.sprite = ResourceLoader.Load(imgPath);
                    else
                        dressHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, dressHijabSprite);

                    dressSprite.enabled = false;
                    dressHijabSprite.enabled = true;
                }

                else if(layerCategory=="stockings")
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;
                    dressSprite.sortingOrder = 0;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.dressCount)
                        dressSprite.sprite = ResourceLoader.Load(imgPath);
                    else
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, dressSprite);
                }

                else
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;
                    dressSprite.sortingOrder = 7;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.dressCount)
                        dressSprite.sprite = ResourceLoader.Load(imgPath);
                    else
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, dressSprite);
                }            
                    
                // dressCords is keyed by file name and gives x_pos, y_pos and one uniform scale.
                // Both dress renderers get the same placement, so switching between them keeps the
                // position.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    dressHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    dressHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    dressSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                    // Inner wear is hidden only when placement data exists and a dress sprite is
                    // set.
                    if (dressSprite.sprite != null)
                    {
                        inner_top.enabled = false;
                        inner_bottom.enabled = false;
                    }
                }

                res.ClearSprite();
            }
        }

        //Top
        imgPath = myEvent.getPath(Category.Top);
        if (imgPath != null)
        {
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            // A top with index 0 is skipped.
            if (!int.Parse(s[1]).Equals(0))
            {
                yield return res.Loader(imgPath);

                if (int.Parse(s[1]) <= RALVENIXGameConstants.topCount)
                {
                    topSprite.sprite = ResourceLoader.Load(imgPath);
                }
                else
                {
                    topSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, topSprite);
				}

				layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    topSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);


                }
                // Inner top is hidden whenever a top sprite is set, whether or not placement data
                // exists.
                if(topSprite.sprite != null)
                {
                    inner_top.enabled = false;
                }
                
                res.ClearSprite();
            }
        }

        //Pant
        imgPath = myEvent.getPath(Category.Pant);
        if (imgPath != null)
        {
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            // For bottoms the layer category is looked up before the zero check. The skirt,
            // stockings and plain cases each enable exactly one of the three bottom layers.
            layerCategory = Item(int.Parse(s[1]), s[0].ToLower());
            if (!int.Parse(s[1]).Equals(0))
            {


                if (layerCategory == "skirt")
                {
                    yield return res.Loader(imgPath);
                    if (int.Parse(s[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSkirtSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, pantSkirtSprite);
                    }
                    pantSprite.enabled = false;
                    stokingPantSprite.enabled = false;
                    pantSkirtSprite.enabled = true;
                }
                else if(layerCategory=="stockings")
                {
                    // Stockings also hide inner_bottom at once.
                    yield return res.Loader(imgPath);
                    stokingPantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    pantSprite.enabled = false;
                    inner_bottom.enabled = false;

                    
                    if (int.Parse(s[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        stokingPantSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        stokingPantSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, stokingPantSprite);
                    }

                }
                else
                {
                    yield return res.Loader(imgPath);
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    stokingPantSprite.enabled = false;
                    if (int.Parse(s[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        pantSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, pantSprite);
                    }
                }

                res.ClearSprite();

                // All three bottom layers get the same placement, so whichever one is enabled
                // lines up.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSkirtSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    stokingPantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    stokingPantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);


                }
                // inner_bottom is hidden only when the enabled plain or skirt layer has a sprite.
                if (pantSprite.sprite != null && pantSprite.enabled==true)
                {
                    inner_bottom.enabled = false;
                }
                if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled == true)
                {
                    inner_bottom.enabled = false;
                }

            }
        }

        //Shoe
        imgPath = myEvent.getPath(Category.Shoes);
        if (imgPath != null)
        {
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());


                // "longshoes" items go on longshoesSprite and all other shoes on shoesSprite; one
                // is enabled and the other disabled.
                if (layerCategory == "longshoes")
                {
                    yield return res.Loader(imgPath);
                    longshoesSprite.enabled = true;
                    shoesSprite.enabled = false;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        longshoesSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        longshoesSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, longshoesSprite);
                    }
                }
                else
                {

                    yield return res.Loader(imgPath);
                    longshoesSprite.enabled = false;
                    shoesSprite.enabled = true;
                    if (int.Parse(s[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        shoesSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        shoesSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, shoesSprite);
                    }
                }
                res.ClearSprite();

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    shoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    longshoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                }

                // The default shoe is hidden once any non-zero shoe index has been drawn.
                default_shoe.enabled = false;
            }
        }

        //Bag
        imgPath = myEvent.getPath(Category.Bag);
        if (imgPath != null)
        {
            // Bag, hair, eyes, lips, beach, jewellery and prop yield on the loader before reading
            // the index, so an index of 0 still waits on a load before being skipped.
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.bagCount)
                {
                    bagSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    bagSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, bagSprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    bagSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                }
            }
            res.ClearSprite();
        }

        //Hair
        imgPath = myEvent.getPath(Category.Hair);

        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.hairCount)
                {
                    hairSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    hairSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, hairSprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    hairSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                }

                // Default hair is hidden once item hair is set. The hair step at the end of the
                // pass can still hide both layers for a hijab.
                default_hair.enabled = false;
            }
            res.ClearSprite();
        }

        //EYES
        imgPath = myEvent.getPath(Category.Eyes);

        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.eyesCount)
                {
                    eyesSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    eyesSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, eyesSprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    eyesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    eyesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                }

                default_eyes.enabled = false;
            }
            res.ClearSprite();
        }

        //LIPS
        imgPath = myEvent.getPath(Category.Lips);

        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.lipsCount)
                {
                    lipsSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    lipsSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, lipsSprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    lipsSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    lipsSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);
                }

                default_lips.enabled = false;
            }
            res.ClearSprite();
        }

        //Accessories
        imgPath = myEvent.getPath(Category.Accessory);

        // An accessory goes on one of four layers, chosen by its layer category and the
        // hijab-dress flag set earlier in this pass.
        if (imgPath != null)
        {
        
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            print(s[0] + "JDJJDJDJJDJD::::" + s[1]);
            layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

            if (!int.Parse(s[1]).Equals(0))
            {
                yield return res.Loader(imgPath);
                // headaccessory goes on the face layer, bodyaccessory on the body layer, and hijab
                // on the hijab layer. Any other category uses the hijab layer under a hijab dress
                // and the main accessory layer otherwise.
                if (layerCategory == "headaccessory")
                {

                    // Under a hijab dress, head and body accessories are loaded into
                    // accessoryHijabSprite but every accessory layer stays disabled, and the end
                    // of the pass empties them all.
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;

                        if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
                        }

                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryHijabSprite);
                        }
                    }
                    else
                    {
                        IsHijabApplied = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = true;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;

                        if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.Load(imgPath);
                        }

                        else
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryFaceSprite);
                        }
                    }

                }

                else if (layerCategory == "bodyaccessory")
                {
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;

                        if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
                        }

                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryHijabSprite);
                        }
                    }
                    else
                    {
                        IsHijabApplied = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryBodySprite.enabled = true;

                        if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryBodySprite.sprite = ResourceLoader.Load(imgPath);
                        }

                        else
                        {
                            accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryBodySprite);
                        }
                    }
                }
                else if (layerCategory == "hijab")
                {
                    // Setting IsHijabApplied here makes the jewellery step and the final hair step
                    // hide those layers.
                    IsHijabApplied = true;
                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryHijabSprite);
                    }

                }

                else if (IsHijabDressApplied)
                {
                    IsHijabApplied = false;
                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessoryHijabSprite);
					}

				}
                else
                {
                    IsHijabApplied = false;
                    accessoryFaceSprite.enabled = false;
                    accessoryHijabSprite.enabled = false;
                    accessorySprite.enabled = true;
                    accessoryBodySprite.enabled = false;

                    if (int.Parse(s[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessorySprite.sprite = ResourceLoader.Load(imgPath);
                    }

                    else
                    {
                        accessorySprite.sprite = ResourceLoader.loadPersistantFile(imgPath, accessorySprite);
                    }
                }

                print("fileName Dress:::::::::::::::" + fileName);
                // All four accessory layers get the same placement, so the enabled one lines up.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    accessoryHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryFaceSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessorySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                    accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryBodySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);


                }
                res.ClearSprite();
            }
        }

        //Beach
        imgPath = myEvent.getPath(Category.Beach);
        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            print(s[0] + "JDJJDJDJJDJD::::" + s[1]);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.beachCount)
                {
                    beachSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    beachSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, beachSprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                print("fileName Dress:::::::::::::::" + fileName);
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    beachSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                }

                // Beachwear covers both inner layers once its sprite is set.
                if (beachSprite.sprite != null)
                {
                    inner_top.enabled = false;
                    inner_bottom.enabled = false;
                }
            }
            res.ClearSprite();
        }

        //jewellery
        imgPath = myEvent.getPath(Category.Jewellery);

        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                // Jewellery is still loaded but stays disabled while either hijab flag is set.
                if (IsHijabApplied || IsHijabDressApplied)
                {
                    jewellerySprite.enabled = false;
                }
                else
                {
                    jewellerySprite.enabled = true;
                }

                if (int.Parse(s[1]) <= RALVENIXGameConstants.jewelleryCount)
                {
                    jewellerySprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    jewellerySprite.sprite = ResourceLoader.loadPersistantFile(imgPath, jewellerySprite);
                }

                layerCategory = Item(int.Parse(s[1]), s[0].ToLower());

                print("fileName Dress:::::::::::::::" + fileName);
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                }
            }
            res.ClearSprite();
        }

        //Prop
        imgPath = myEvent.getPath(Category.Prop);

        if (imgPath != null)
        {
            yield return res.Loader(imgPath);
            string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
            string[] s = fileName.Split(new string[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(s[1]).Equals(0))
            {
                if (int.Parse(s[1]) <= RALVENIXGameConstants.propCount)
                {
                    propSprite.sprite = ResourceLoader.Load(imgPath);
                }

                else
                {
                    propSprite.sprite = ResourceLoader.loadPersistantFile(imgPath, propSprite);
                }

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1f);

                }
            }
            res.ClearSprite();
        }

        // Final step: with either hijab flag set, both hair layers are hidden. Otherwise item hair
        // shows, and the default hair is used only when no hair sprite is set.
        if (IsHijabApplied || IsHijabDressApplied)
        {
            default_hair.enabled = false;
            hairSprite.enabled = false;
        }
        else
        {
            hairSprite.enabled = true;
            if (hairSprite.sprite != null)
                default_hair.enabled = false;
            else
                default_hair.enabled = true;
        }

        // A hijab dress removes every accessory sprite, including any left from earlier passes.
        if (IsHijabDressApplied)
        {

            accessorySprite.sprite = null;
            accessoryBodySprite.sprite = null;
            accessoryFaceSprite.sprite = null;
            accessoryHijabSprite.sprite = null;
        }
    }

    /// <summary>
    /// "Yes" answer to the other-category popup: it logs the answer with level and asset id, and
    /// the item stays on the model.
    /// </summary>
    public void hideOtherCategoryPanel()
    {
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "action", "yes", false);
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", GameDatas.instance.contestId + 1, false);
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED, true);
        otherCategoryPanel.SetActive(false);
    }

    /// <summary>
    /// "No" answer: it logs the answer and removes the item of myEvent.currentCat by storing -1. It
    /// then empties that category's layers and brings back inner wear, the default shoe, eyes or
    /// lips, and hair as the removed item requires.
    /// </summary>
    public void onClickOtherCategoryNO()
    {
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "action", "no", false);
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", GameDatas.instance.contestId + 1, false);
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED, true);
        otherCategoryPanel.SetActive(false);
        // currentCategory remembers which category was cleared.
        currentCategory = myEvent.currentCat;
        myEvent.setValues(myEvent.currentCat, -1);
        switch (currentCategory)
        {
            case Category.Dress:
                dressSprite.sprite = null;
                inner_top.enabled = true;
                inner_bottom.enabled = true;
                dressHijabSprite.sprite = null;
                hairSprite.enabled = true;
                if (hairSprite.sprite != null)
                    default_hair.enabled = false;
                else
                    default_hair.enabled = true;
                IsHijabDressApplied = false;
                break;
            case Category.Top:
                topSprite.sprite = null;
                inner_top.enabled = true;
                break;
            case Category.Pant:
                pantSprite.sprite = null;
                pantSkirtSprite.sprite = null;
                inner_bottom.enabled = true;
                break;
            case Category.Shoes:
                shoesSprite.sprite = null;
                longshoesSprite.sprite = null;
                default_shoe.enabled = true;
                break;
            case Category.Bag:
                bagSprite.sprite = null;
                break;
            // The Hair case loads the sprite at "/Hair/Hair_1" and enables the default hair,
            // instead of leaving the layer empty.
            case Category.Hair:
                hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1");
                default_hair.enabled = true;
                break;
            // Removing an accessory brings hair back unless a hijab dress is on.
            case Category.Accessory:
                accessorySprite.sprite = null;
                accessoryBodySprite.sprite = null;
                accessoryFaceSprite.sprite = null;
                accessoryHijabSprite.sprite = null;
                hairSprite.enabled = !IsHijabDressApplied;
                if (hairSprite.sprite != null || IsHijabDressApplied)
                    default_hair.enabled = false;
                else
                    default_hair.enabled = true;
                IsHijabApplied = false;
                break;
            case Category.Beach:
                beachSprite.sprite = null;
                inner_top.enabled = true;
                inner_bottom.enabled = true;
                break;
            case Category.Jewellery:
                jewellerySprite.sprite = null;
                break;
            case Category.Prop:
                propSprite.sprite = null;
                break;
            case Category.Eyes:
                eyesSprite.sprite = null;
                default_eyes.enabled = true;
                break;
            case Category.Lips:
                lipsSprite.sprite = null;
                default_lips.enabled = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Scans the event XML for the row whose child 0 matches the event id and copies child 2 as the
    /// name, child 4 as the style tip and child 7 as the event category. Localization keys use the
    /// row position i, not the id; the fifth row, for example, gives "eventname_4".
    /// </summary>
    void setEventDetails()
    {
        XmlNodeList xml = GameDatas.instance.xmls;
        for (int i = 0; i < xml.Count; i++)
        {
            string _Id = xml[i].ChildNodes.Item(0).InnerText.Trim();
            // Online, the multiplayer id is copied into SinglePlayerEventID. This comparison and
            // later lookups by that field, such as getCategoryFromXml and creationName, then use
            // the contest's event.
            if (GameDatas.instance.onlineContest)
            {
                GameDatas.instance.SinglePlayerEventID = GameDatas.instance.MultiPlayerEventID;
            }
            if (GameDatas.instance.SinglePlayerEventID == int.Parse(_Id))
            {

                EventName = xml[i].ChildNodes.Item(2).InnerText.Trim();
                if (!GameDatas.instance.onlineContest)
                {
                    txtEventName.GetComponent<TextLocalize>().key = "eventname_" + i;

                    txtDetails.GetComponent<TextLocalize>().key = "eventdescription_" + i;

                    Event_Name_Key = "eventname_" + i; 
                    eventNameDisplayOnPreviewScreenOffline.GetComponent<TextLocalize>().key = "eventname_" + i;

                    txtEventNameOnline.gameObject.SetActive(false);
                    txtDetailsOnline.gameObject.SetActive(false);
                    eventNameDisplayOnPreviewScreenOnline.gameObject.SetActive(false);
                }
                else
                {
                    txtEventNameOnline.GetComponent<TextLocalize>().key = "mp_eventname_" + i;
                    txtDetailsOnline.GetComponent<TextLocalize>().key = "mp_eventdescription_" + i;
                    // Each online text is switched off and on after its key changes, so its
                    // components get a fresh OnEnable.
                    txtEventNameOnline.gameObject.SetActive(false);
                    txtEventNameOnline.gameObject.SetActive(true);
                    txtDetailsOnline.gameObject.SetActive(false);
                    txtDetailsOnline.gameObject.SetActive(true);
                    Event_Name_Key = "mp_eventname_" + i;
                    eventNameDisplayOnPreviewScreenOnline.text = "mp_eventname_" + i;

                    txtEventName.gameObject.SetActive(false);
                    txtDetails.gameObject.SetActive(false);
                    eventNameDisplayOnPreviewScreenOffline.gameObject.SetActive(false);
                }
                eventCategory = xml[i].ChildNodes.Item(7).InnerText.Trim();

                // EventType keeps the XML value, because eventCategory is overwritten while Prop
                // is open.
                EventType = eventCategory;

                styleTip = xml[i].ChildNodes.Item(4).InnerText.Trim();
                event_header_Image.sprite = GameDatas.mainEventHeaderSprite;
            }
        }
    }

    /// <summary>
    /// Shows the event brief. Online, the start button appears only if the level has not started,
    /// and the time line shows the remaining time for a started level or the full multiplayer timer
    /// otherwise. Offline, both are hidden. Passing triggerEvent false skips the analytics.
    /// </summary>
    public void showTipPanel(bool triggerEvent = true)
    {
        tipBachPatch.SetActive(true);
        if (GameDatas.instance.onlineContest)
        {
            tipPanelStartButton.SetActive(!UserPrefs.isLevelStarted(GameDatas.instance.contestId));
            int seconds = UserPrefs.isLevelStarted(GameDatas.instance.contestId) ? timeKeep.GetTimeRemaining() : RALVENIXGameConstants.multiplayerTimer;
            // Minutes and seconds for the time text; 125 seconds gives "02:05". seconds / 60 is
            // integer division, so the Floor does not change the result.
            string minutes = Mathf.Floor(seconds / 60).ToString("00");
            string minString = ((seconds % 60)).ToString("00");
            tipPanelTimeDetails.text = "You have " + string.Format("{0}:{1}", minutes, minString) + " seconds to complete this challenge";
        }
        else
        {
            tipPanelStartButton.SetActive(false);
            tipPanelTimeDetails.gameObject.SetActive(false);
        }
        inGameTipPanel.SetActive(true);
        if (triggerEvent)
        {
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("tip_level_info", "chapter_name", "style_events");
                GAHelper.LogFireBaseEvent("tip_level_info", "event_name", EventName.ToString());
                // EventCount must parse as an integer; Start turns an empty value into "0".
                GAHelper.LogFireBaseEvent("tip_level_info", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
            }
            else
            {
                GAHelper.LogFireBaseEvent("tip_level_info", "chapter_name", "style_diary");
                GAHelper.LogFireBaseEvent("tip_level_info", "event_name", EventName.ToString());
                GAHelper.LogFireBaseEvent("tip_level_info", "level", GameDatas.instance.contestId + 1, true);
            }
        }
    }

    /// <summary>
    /// Starts the timer if it is not running, then plays the close animation and deactivates the
    /// panel 0.3 seconds later through HidingPanel.
    /// </summary>
    public void hideTipPanel()
    {
        tipBachPatch.SetActive(false);
        if (!TimeKeeper.isTimerOn)
        {
            timeKeep.StartTimer();
        }
        StartCoroutine(HidingPanel());
    }

    IEnumerator HidingPanel()
    {
        panelAnim.Play("BriefPopCloseAnim");
        yield return new WaitForSeconds(0.3f);
        inGameTipPanel.SetActive(false);
    }

    /// <summary>
    /// Both modes use RALVENIXGameConstants.bgSpt. On devices that DeviceSize does not report as
    /// phones, the background is scaled by 1.1.
    /// </summary>
    void putbg()
    {
        if (!GameDatas.instance.onlineContest)
        {
            inGameBG.sprite = RALVENIXGameConstants.bgSpt;
        }
        else
        {
            inGameBG.sprite = RALVENIXGameConstants.bgSpt;
        }

        if (!DeviceSize.isPhone())
        {
            inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }



    /// <summary>
    /// Reads an image file into a sprite of the image's size with a centred pivot, and returns null
    /// when the file does not exist. The 2x2 texture is only a starting size, because LoadImage
    /// resizes it.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {

        Texture2D tex = null;
        byte[] fileData;

        if (File.Exists(filePath))
        {
            fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }
        if (tex)
            return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        else
            return null;

    }

    /// <summary>
    /// Side buttons get their XML position as id. The first one is clicked in code so that its tabs
    /// and thumbnails appear at start.
    /// </summary>
    void getMyCategories()
    {
        ItemCategory = getCategoryFromXml();
        Debug.Log("myCats.Count:::::::::::::::::::::" + ItemCategory.Count);
        for (int i = 0; i < ItemCategory.Count; i++)
        {
            CanvasOptions c = addSideButton(ItemCategory[i], i);
            if (i == 0)
            {
                c.clickedButton();
            }
        }
    }

    /// <summary>
    /// Logs the preview, then replaces the styling UI with the preview panel and the main camera,
    /// even after Eyes or Lips zoomed in; hidePreviewPanel restores the zoom. Offline, an
    /// interstitial may be checked when IngameInterstitial is 1.
    /// </summary>
    public void onClickPreviewButton()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("SE - Preview Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");

            GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("preview", "level", (int.Parse(GameDatas.instance.EventCount) + 1));
            GAHelper.LogFireBaseEvent("preview", "event_name", EventName, true);
        }
        else
        {
            GAHelper.LogEvent("SD - Preview Level - " + (GameDatas.instance.contestId + 1), "Tap");

            GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("preview", "level", (GameDatas.instance.contestId + 1));
            GAHelper.LogFireBaseEvent("preview", "event_name", EventName, true);
        }
        perfectSnapPanel.SetActive(false);
        mainCamera.gameObject.SetActive(true);
        zoomedCamera.gameObject.SetActive(false);
        uiPanel.SetActive(false);
        previewPanel.SetActive(true);
        eventPatch.SetActive(false);

        if (RALVENIXGameConstants.IngameInterstitial == 1)
        {
            if (!GameDatas.instance.onlineContest)
            {
                RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
            }
        }
    }

    /// <summary>
    /// Runs the completeness check after the default half-second wait. For a complete look,
    /// PerfectSnap only logs a share click and clears the submit flags.
    /// </summary>
    public void onClickPerfectSnapBtn()
    {
        perfectSnapPanel.SetActive(false);
        sharekeytext = "completelook";
        StartCoroutine(waitAndNext("PerfectSnap"));
    }

    public void onclickCameraBtn()
    {
        GAHelper.LogEvent("Camera", "Tap");
        SaveImage();
    }

    public void onClickNext()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("SE Next - Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
        }
        else
        {
            GAHelper.LogEvent("SD Next - Level - " + (GameDatas.instance.contestId + 1), "Tap");
        }
    }

    /// <summary>
    /// Submit entry point. Offline goes straight to uploadPicOnOfflineServer. Online needs a
    /// network and a signed-in player; if either is missing, the flags are cleared and a popup is
    /// shown.
    /// </summary>
    public void onClickSendToClient()
    {
        timeRestylePanel.SetActive(false);
        if (GameDatas.instance.onlineContest)
        {
            IsSubmitting = true;
            if (EventButtonUtility.NetworkAvailable())
            {

                bool signedIn = Prime31.PlayGameServices.isSignedIn();
                // If the time-out popup is open, a purchase count of 2 is logged as a submit at
                // time-up, and any other count as a submit after buying time.
                if (timeKeep.timeOutPopup.activeSelf)
                {
                    if (timeKeep.timePurchaseCount == 2)
                    {
                        GAHelper.LogFireBaseEvent("time_up_submit", "event_name", instance.EventName);
                        GAHelper.LogFireBaseEvent("time_up_submit", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);                        
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("buy_time_submit", "event_name", instance.EventName);
                        GAHelper.LogFireBaseEvent("buy_time_submit", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
                    }
                }
                // Once the sign-in popup has appeared, the player is treated as signed in, so that
                // popup is not shown a second time.
                if (RALVENIXGameConstants.isSignInPopupAppeared)
                {
                    signedIn = true;
                }
                
                if (signedIn)
                {
                    StartCoroutine(uploadPicOnServer());
                }
                else
                {
                    IsSubmitting = false;
                    GameMethods.loadAdditive("PopUp", "SignInPanel");
                    RALVENIXGameConstants.isSignInPopupAppeared = true;

                    GAHelper.LogEvent("SE - Submit Entry", "Property", "Sign in to submit", 1);
                }
            }
            else
            {
                submitCreation = false;
                IsSubmitting = false;

                GAHelper.LogEvent("SE - Submit Entry", "Property", "No Internet Connection", 1);
                EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
            }
        }
        else
        {
            StartCoroutine(uploadPicOnOfflineServer());
        }
    }

    /// <summary>
    /// A negative delay makes waitAndNext skip its wait.
    /// </summary>
    public void SendToClient()
    {
        sharekeytext = "completelook";
        StartCoroutine(waitAndNext("SendToClient", -1f));
    }

    public void Share()
    {
        
        PRISATORGameJUCall.GetInstance().logi("InGameScript Share");
    }

    /// <summary>
    /// Offline submit: shows a localized progress dialog, scores the look, logs its outfit id,
    /// records completion on a fresh EventInfo for this event, saves the render, reports submission
    /// achievements and loads ScoreScene.
    /// </summary>
    IEnumerator uploadPicOnOfflineServer()
    {
        #region Show Progress
        string title = "Please Wait...";
        string message = "Submitting your creation!";


        if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
        {
            title = "S'il vous plaît, attendez...";
            message = "Soumettre votre création!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
        {
            title = "Please Wait...";
            message = "Submitting your creation!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
        {
            title = "Bitte warte...";
            message = "Deine Kreationen wird eingereicht!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
        {
            title = "Attendi prego...";
            message = "Stiamo inviando la tua creazione!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
        {
            title = "Por favor, espera...";
            message = "¡Enviar tu creación!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
        {
            title = "Por favor, espere...";
            message = "Enviando sua criação!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.INDONESIA)
        {
            title = "Mohon tunggu...";
            message = "Kirim kreasi-mu!";
        }
        else
        {
            title = "Please Wait...";
            message = "Submitting your creation!";
        }

        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showProgressDialog(title, message);
        #endregion

        #region Submitting

        GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateofflineScore();
        // The outfit id chains CODE_### parts with the item index padded to three digits; top 7,
        // pant 12 and hair 3 give "TOPS_007,PANT_012,HAIR_003". Categories set to -1 are left out.
        string outfitID = string.Empty;
        if (myEvent.getDressIndex(Category.Top) != -1)
        {
            outfitID = outfitID + "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Pant) != -1)
        {
            outfitID = outfitID + ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Dress) != -1)
        {
            outfitID = outfitID + "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Beach) != -1)
        {
            outfitID = outfitID + "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Hair) != -1)
        {
            outfitID = outfitID + ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Shoes) != -1)
        {
            outfitID = outfitID + ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Bag) != -1)
        {
            outfitID = outfitID + ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Jewellery) != -1)
        {
            outfitID = outfitID + ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Accessory) != -1)
        {
            outfitID = outfitID + ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Prop) != -1)
        {
            outfitID = outfitID + ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Eyes) != -1)
        {
            outfitID = outfitID + ",EYES_" + myEvent.getDressIndex(Category.Eyes).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Lips) != -1)
        {
            outfitID = outfitID + ",LIPS_" + myEvent.getDressIndex(Category.Lips).ToString("000");
        }
        GAHelper.LogEvent("SD Submit - Level " + (GameDatas.instance.contestId + 1), "Tap");

        GAHelper.LogFireBaseEvent("submit_level", "chapter_name", "style_diary");
        GAHelper.LogFireBaseEvent("submit_level", "level", (GameDatas.instance.contestId + 1));
        GAHelper.LogFireBaseEvent("submit_level", "assest_id", outfitID);
        // myEvent is reset before EventInfo t is built for the same event, so t reflects the
        // stored record.
        myEvent.setBackToDefault();
        EventInfo t = new EventInfo(EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);
        // A first completion raises LevelsPlayed and, while it is below the number of XML rows,
        // sets page = ceil((LevelsPlayed + 1) / SinglePlayerLevelPool). With a pool of 10, 9
        // played gives page 1 and 10 played gives page 2.
        if (!t.isCracked)
        {
            RALVENIXGameConstants.LevelsPlayed++;
            if (RALVENIXGameConstants.LevelsPlayed < GameDatas.instance.xmls.Count)
            {
                RALVENIXGameConstants.currentPageNum = Mathf.CeilToInt((float)Math.Ceiling((double)(RALVENIXGameConstants.LevelsPlayed + 1) / RALVENIXGameConstants.SinglePlayerLevelPool));
            }
        }
        // An event whose stored score is 0 counts toward defaultUnlockledLevelsPlayed.
        if (t.score == 0)
        {
            RALVENIXGameConstants.defaultUnlockledLevelsPlayed++;
        }
        
        // The stored score is the raw score divided by ten and rounded up, so 73 becomes 8.
        // creationName puts the same figure in the saved file's name.
        t.levelComplete(Mathf.CeilToInt((float)(GameDatas.instance.myCurrentScore / (float)10)));
        getScreenShotBytes();
        t.setBackToDefault();

        // Read from the per-level table, keyed by the level number as text (contestId 4 looks up
        // "5"), and written to the log.
        int coinmultiplier_ = GameDatas.instance.coinMultiplier[(GameDatas.instance.contestId + 1).ToString()]["coin_multiplier_per_level"].AsInt;
        Debug.Log("COIN MULTIPLIER VALUE :::: " +coinmultiplier_);

        myEvent.setBackToDefault();
        // Every submission reports again the 1, 10 and 100 thresholds once the counter has passed
        // them.
        RALVENIXGameConstants.submitImageCounter++;
        if (RALVENIXGameConstants.submitImageCounter >= 100)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_100_DESIGNS);
            RALVENIXGameConstants.submitHundredDesign = true;
        }
        if (RALVENIXGameConstants.submitImageCounter >= 10)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_10_DESIGNS);
            RALVENIXGameConstants.submitTenDesign = true;
        }
        if(RALVENIXGameConstants.submitImageCounter >= 1)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_FIRST_TIME);
            RALVENIXGameConstants.voteFirstTime =true;
            UnityEngine.Debug.Log("=================== SUBMITTED FIRST ENTRY IN FASHION DIARY ==================");
        }
        // The progress dialog is hidden on every frame until the async load of ScoreScene is done.
        GameMethods.changeScene("ScoreScene", "MaineMenu", "Async");
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ScoreScene");
        while (!asyncLoad.isDone)
        {
            EtceteraAndroid.hideProgressDialog();
            yield return null;
        }

        yield return null;

        #endregion
    }

    /// <summary>
    /// Online submit. It locks the buttons and scores player and bot with the special or normal
    /// formula, then adjusts the bot score. It then stores the outfit id, saves the render and
    /// marks the level complete before loading CompareScreen. Nothing here yields, so all of it
    /// runs in the coroutine's first step.
    /// </summary>
    public IEnumerator uploadPicOnServer()
    {
        btnSendToClient.interactable = false;
        btnRestyle.interactable = false;
        btnShare.interactable = false;
        btnScreenshot.interactable = false;

        #region Submitting

        if (GameDatas.instance.isSpecialEvent == "no")
        {
            GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateOnlineScore();
        }
        else
        {
            GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateSpecialScore();
        }

        if (GameDatas.instance.isSpecialEvent == "no")
        {
            GameDatas.instance.botScore = ScoreCalculator.instance.calculateOnlineScore(true);
        }
        else
        {
            GameDatas.instance.botScore = ScoreCalculator.instance.calculateSpecialScore(true);
        }


        // A tie goes against the bot by 10 points, so 80 and 80 become 80 and 70. A bot score of
        // 110 or more is cut to 100.
        if (GameDatas.instance.myCurrentScore <= GameDatas.instance.botScore)
        {
            if (GameDatas.instance.myCurrentScore == GameDatas.instance.botScore)
            {
                GameDatas.instance.botScore -= 10f;
            }
        }
        if (GameDatas.instance.botScore >= 110f)
        {
            GameDatas.instance.botScore = 100f;
        }

        // A player score of 100 or more is held at exactly 100, and the bot is set to 90.
        if (GameDatas.instance.myCurrentScore >= 100)
        {
            GameDatas.instance.botScore = 90;
            GameDatas.instance.myCurrentScore = 100;
        }

        // Same CODE_### parts as offline, joined with "|" (e.g. "TOPS_007|PANT_012"). The result
        // is stored in RALVENIXGameConstants.outfitID.
        string outfitID = string.Empty;
        if (myEvent.getDressIndex(Category.Top) != -1)
        {
            outfitID = outfitID + "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Pant) != -1)
        {
            outfitID = outfitID + "|PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Dress) != -1)
        {
            outfitID = outfitID + "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Beach) != -1)
        {
            outfitID = outfitID + "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Hair) != -1)
        {
            outfitID = outfitID + "|HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Shoes) != -1)
        {
            outfitID = outfitID + "|SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Bag) != -1)
        {
            outfitID = outfitID + "|BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Jewellery) != -1)
        {
            outfitID = outfitID + "|JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
        }

        if (myEvent.getDressIndex(Category.Accessory) != -1)
        {
            outfitID = outfitID + "|ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Prop) != -1)
        {
            outfitID = outfitID + "|PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Eyes) != -1)
        {
            outfitID = outfitID + "|EYES_" + myEvent.getDressIndex(Category.Eyes).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Lips) != -1)
        {
            outfitID = outfitID + "|LIPS_" + myEvent.getDressIndex(Category.Lips).ToString("000");
        }
        RALVENIXGameConstants.outfitID = outfitID;
        GAHelper.LogEvent("SE Submit - Event " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");

        sharePanel.SetActive(false);
        getScreenShotBytes();
        EtceteraAndroid.hideProgressDialog();
        btnSendToClient.interactable = true;
        btnRestyle.interactable = true;
        btnShare.interactable = true;
        btnScreenshot.interactable = true;

        RALVENIXGameConstants.submitImageCounter++;
        if (RALVENIXGameConstants.submitImageCounter >= 100)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_100_DESIGNS);
            RALVENIXGameConstants.submitHundredDesign = true;
        }
        if (RALVENIXGameConstants.submitImageCounter >= 10)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_10_DESIGNS);
            RALVENIXGameConstants.submitTenDesign = true;
        }
        // The first-entry achievement fires only when the counter is exactly 1.
        if(RALVENIXGameConstants.submitImageCounter == 1)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_ENTRY);
            RALVENIXGameConstants.submitEntryFirstTime = true;
        }

        EventInfo t = new EventInfo(EventCategory.OnlineContest, GameDatas.instance.MultiPlayerEventID);
        RALVENIXGameConstants.ShowLog("LEVELNO:::::::::" + t.isCracked + "::::SCORE:::::" + t.score);

        // MultiPlayerLevelsPlayed rises on a first completion and is capped at 100.
        if (!t.isCracked)
        {
            RALVENIXGameConstants.MultiPlayerLevelsPlayed++;
        }
        if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100)
        {
            RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
        }
        t.levelComplete(Mathf.CeilToInt((float)(GameDatas.instance.myCurrentScore / (float)10)));
        GameMethods.changeScene("CompareScreen", "Ingame", "Scene");
        #endregion
        yield break;
    }

    /// <summary>
    /// Only writes a log line through PRISATORGameJUCall, as Share does.
    /// </summary>
    public void onClickShareBtn()
    {
        PRISATORGameJUCall.GetInstance().logi("InGameScript onClickShareBtn");
    }

    void gotoNextSharePanel()
    {
        sharePanel.SetActive(true);
        previewPanel.SetActive(false);
    }

    /// <summary>
    /// Half a second after a screenshot, shows the preview with the perfect-snap panel and enables
    /// the screenshot button that SaveImage disabled. It also restarts looping music, because
    /// takeScreenShot played the camera sound with looping off.
    /// </summary>
    IEnumerator waitAndPerfectSnap()
    {
        yield return new WaitForSeconds(0.5f);
        previewPanel.SetActive(true);
        perfectSnapPanel.SetActive(true);
        cameraEffect.SetActive(false);
        btnScreenshot.interactable = true;
        if (myEvent.isCracked)
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame1);
        }
        else
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame2);
        }
    }

    /// <summary>
    /// The popup text comes from the sharekeytext localization key.
    /// </summary>
    public void showFinishStyleAlert()
    {
        shareText.GetComponent<TextLocalize>().key = sharekeytext;
        finishStylingPopUp.SetActive(true);
    }

    /// <summary>
    /// Sets submitCreation and clears it, online only, when a required garment is missing. Dress
    /// events need a dress; otherwise Top events need both a top and a pant; otherwise Beach events
    /// need beachwear. Any other event needs nothing.
    /// </summary>
    public void checkForMissingOutfit()
    {
        submitCreation = true;
        
        if (ItemCategory.Contains(Category.Dress))
        {
            if (myEvent.getDressIndex(Category.Dress) == -1)
            {

                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                }
            }
        }
        else
        {
            if (ItemCategory.Contains(Category.Top))
            {
                if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        submitCreation = false;
                    }
                }
            }
            else
            {
                if (ItemCategory.Contains(Category.Beach))
                {
                    if (myEvent.getDressIndex(Category.Beach) == -1)
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            submitCreation = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits unless seconds is 0 or less, then applies the same required-garment rule as
    /// checkForMissingOutfit. On a gap it shows the finish-styling alert and stops; offline it also
    /// logs which piece is missing. A complete look goes to the branch named by buttonClicked.
    /// </summary>
    IEnumerator waitAndNext(string buttonClicked, float seconds = 0.5f)
    {
        if (seconds > 0)
        {
            yield return new WaitForSeconds(seconds);
        }
        submitCreation = true;
        IsSubmitting = true;
        if (ItemCategory.Contains(Category.Dress))
        {
            if (myEvent.getDressIndex(Category.Dress) == -1)
            {

                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                    IsSubmitting = false;
                }
                else
                {
                    GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Dress", 1);

                }
                showFinishStyleAlert();
                yield break;
            }
        }
        else
        {
            if (ItemCategory.Contains(Category.Top))
            {
                if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        submitCreation = false;
                        IsSubmitting = false;
                    }
                    else
                    {
                        if (myEvent.getDressIndex(Category.Top) == -1)
                        {
                            GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Top", 1);
                        }
                        if (myEvent.getDressIndex(Category.Pant) == -1)
                        {
                            GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Bottom", 1);
                        }
                        
                    }
                    showFinishStyleAlert();
                    yield break;
                }
            }
            else
            {
                if (ItemCategory.Contains(Category.Beach))
                {
                    if (myEvent.getDressIndex(Category.Beach) == -1)
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            submitCreation = false;
                            IsSubmitting = false;
                        }
                        showFinishStyleAlert();
                        yield break;
                    }
                }
            }
        }
        if (buttonClicked == "PerfectSnap")
        {
            submitCreation = false;
            IsSubmitting = false;
            GAHelper.LogFireBaseEvent("share_click", "click", 1, true);
        }
        else if (buttonClicked == "SendToClient")
        {
            // With more than 20 seconds left, the player is offered a restyle first; with 20 or
            // less, the look is submitted at once.
            if (timeKeep.GetTimeRemaining() > 20)
            {
                submitCreation = false;
                IsSubmitting = false;
                timeRestylePanel.SetActive(true);
            }
            else
            {
                onClickSendToClient();
            }
        }
        else
        {
            if (buttonClicked == "Share")
            {
                submitCreation = false;
                IsSubmitting = false;
                onClickShareBtn();
            }
        }
    }

    public void hideFinishStylingPopUp()
    {
        finishStylingPopUp.SetActive(false);
    }

    /// <summary>
    /// Child 8 of the event row is a "|" list: "dress|shoes|hair" gives Dress, Shoes, Hair. Unknown
    /// names become Dress through stringToCat.
    /// </summary>
    List<Category> getCategoryFromXml()
    {
        List<Category> c = new List<Category>();
        XmlNodeList xml = GameDatas.instance.xmls;
        for (int i = 0; i < xml.Count; i++)
        {
            string _Id = xml[i].ChildNodes.Item(0).InnerText.Trim();

            if (GameDatas.instance.SinglePlayerEventID == int.Parse(_Id))
            {
                string[] _cat = xml[i].ChildNodes.Item(8).InnerText.Trim().Split(new char[] { '|' });
                for (int j = 0; j < _cat.Length; j++)
                {
                    c.Add(stringToCat(_cat[j]));
                }
            }
        }
        return c;
    }

    /// <summary>
    /// Returns to styling and activates the camera that was in use: zoomed for Eyes and Lips, main
    /// otherwise.
    /// </summary>
    public void hidePreviewPanel()
    {
        previewPanel.SetActive(false);
        finishStylingPopUp.SetActive(false);
        uiPanel.SetActive(true);

        if (instance != null)
        {
            bool camStatus = instance.getIsZoomed();
            if (camStatus)
            {
                instance.mainCamera.gameObject.SetActive(false);
                instance.zoomedCamera.gameObject.SetActive(true);
            }
            else
            {
                instance.mainCamera.gameObject.SetActive(true);
                instance.zoomedCamera.gameObject.SetActive(false);
            }
        }
    }

    public void hideSharePanel()
    {
        sharePanel.SetActive(false);
        previewPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the lock popup without a purchase. It logs the close, hides both popups, and keeps
    /// the locked item on the model with the preview greyed out. It also sets lockedItemApplied and
    /// currentCategory so that the next addLowerButton strips the item.
    /// </summary>
    public void hideLockScreen()
    {
        GAHelper.LogFireBaseEvent("assets", "coin_difference", RALVENIXGameConstants.coinBalance - unlockCoin);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        GAHelper.LogFireBaseEvent("assets", "type", ItemType);
        GAHelper.LogFireBaseEvent("assets", "close", 1, true);
        lockedPopUpPanel.SetActive(false);
        IngameCoinStore.instance.IAPText.SetActive(false);
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);
        PreviewButton.gameObject.SetActive(false);
        PreviewButtonGrey.gameObject.SetActive(true);
        lockedItemApplied = true;
        lowerTabPanel.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(true);
        currentCategory = myEvent.currentCat;
    }

    public void hideMultiColorPanel()
    {
        multiColorPanel.SetActive(false);
    }

    /// <summary>
    /// Matches rows by contestId rather than the event id, splits child 9 on "|" and parses each
    /// part. Parts that fail are printed and skipped, so "10|x|30" gives 10 and 30.
    /// </summary>
    List<int> getScoreFromXml()
    {
        List<int> c = new List<int>();
        XmlNodeList xml = GameDatas.instance.xmls;
        for (int i = 0; i < xml.Count; i++)
        {
            string _Id = xml[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.contestId == int.Parse(_Id))
            {
                string[] _cat = xml[i].ChildNodes.Item(9).InnerText.Trim().Split(new char[] { '|' });
                for (int j = 0; j < _cat.Length; j++)
                {
                    try
                    {
                        c.Add(int.Parse(_cat[j]));
                    }
                    catch (Exception e)
                    {
                        print(e.Message + " : " + _cat[j]);
                    }
                }
            }
        }
        return c;
    }

    /// <summary>
    /// Exact, case-sensitive match against lowercase names. Any other text returns Dress.
    /// </summary>
    Category stringToCat(string s)
    {
        if (s.Equals("accessory"))
        {
            return Category.Accessory;
        }
        else if (s.Equals("bag"))
        {
            return Category.Bag;
        }
        else if (s.Equals("beach"))
        {
            return Category.Beach;
        }
        else if (s.Equals("dress"))
        {
            return Category.Dress;
        }
        else if (s.Equals("hair"))
        {
            return Category.Hair;
        }
        else if (s.Equals("jewellery"))
        {
            return Category.Jewellery;
        }
        else if (s.Equals("pant"))
        {
            return Category.Pant;
        }
        else if (s.Equals("shoes"))
        {
            return Category.Shoes;
        }
        else if (s.Equals("top"))
        {
            return Category.Top;
        }
        else if (s.Equals("prop"))
        {
            return Category.Prop;
        }
        else if (s.Equals("eyes"))
        {
            return Category.Eyes;
        }
        else if (s.Equals("lips"))
        {
            return Category.Lips;
        }
        return Category.Dress;
    }

    /// <summary>
    /// Rebuilds the lower tabs. Hair (normal false) gets one Casual tab. Every other category gets
    /// Shop first, then a tab for eventCategory if it is one of the six known names. The first tab
    /// is clicked in code, which loads the thumbnails.
    /// </summary>
    void getMySubCategories(bool normal)
    {
        // Destroy takes effect at the end of the frame, so the old tabs are still children while
        // the new ones are added.
        foreach (Transform t in lowerTabPanel.transform)
        {
            Destroy(t.gameObject);
        }
        mySubcat = new List<MyGame.SubCategory>();
        if (!normal)
        {
            mySubcat.Add(MyGame.SubCategory.Casual);
        }
        else
        {
            // Props always use the Casual subcategory; other categories use the event's own.
            if(CANVASOPTION == "Prop")
            {
                eventCategory = "Casual";
            }
            else
            {
                eventCategory = EventType;
            }
            mySubcat.Add(MyGame.SubCategory.Shop);
            switch (eventCategory)
            {
                case "Formal":
                    mySubcat.Add(MyGame.SubCategory.Formal);
                    break;

                case "Casual":
                    mySubcat.Add(MyGame.SubCategory.Casual);
                    break;

                case "Events":
                    mySubcat.Add(MyGame.SubCategory.Events);
                    break;

                case "Sporty":
                    mySubcat.Add(MyGame.SubCategory.Sporty);
                    break;

                case "Beach":
                    mySubcat.Add(MyGame.SubCategory.Beach);
                    break;

                case "Party":
                    mySubcat.Add(MyGame.SubCategory.Party);
                    break;

                default:
                    break;
            }
        }

        for (int i = 0; i < mySubcat.Count; i++)
        {
            CanvasCategory c = addLowerButton(mySubcat[i]);
            if (i == 0)
            {
                c.clickedButton();
            }
        }
        lowerTabPanel.SetActive(true);
    }
    /// <summary>
    /// Fisher–Yates shuffle in place that returns the same list. Position i swaps with a random r
    /// from i to n - 1; with n = 5 and i = 2, NextDouble 0.7 gives r = 2 + (int)2.1 = 4. A new
    /// System.Random is created on each call.
    /// </summary>
    public static List<Table> shuffleList(List<Table> aList)
    {
        System.Random _rnd = new System.Random();
        int n = aList.Count;
        for (int i = 0; i < n; i++)
        {
            // NextDouble returns a random number between 0 and 1.
            int r = i + (int)(_rnd.NextDouble() * (n - i));
            Table t = aList[r];
            aList[r] = aList[i];
            aList[i] = t;
        }
        return aList;
    }
    /// <summary>
    /// Rebuilds the thumbnail strip for the selected side category and lower tab. Tables are
    /// fetched and shuffled once per category and tab kind, then reused. Content panels are
    /// created, thumbnails are added while incrementCount pages them, and the strip width is set
    /// from the panel count.
    /// </summary>
    void loadMyThumbNails()
    {
        isZoomedCamera = false;
        MyGame.SubCategory s = GameDatas.instance.lowerCanvasSelected.getMe();
        MyGame.Category c = GameDatas.instance.sideCanvasSelected.getMe();
        bool isShop = false;

        // The Shop tab has no subcategory of its own: it uses the event's subcategory and passes
        // isShop true to TableUtilities.getTable.
        if (s.ToString() == "Shop")
        {
            isShop = true;
            switch (eventCategory)
            {
                case "Formal":
                    s = MyGame.SubCategory.Formal;
                    break;

                case "Casual":
                    s = MyGame.SubCategory.Casual;
                    break;

                case "Events":
                    s = MyGame.SubCategory.Events;
                    break;

                case "Sporty":
                    s = MyGame.SubCategory.Sporty;
                    break;

                case "Beach":
                    s = MyGame.SubCategory.Beach;
                    break;

                case "Party":
                    s = MyGame.SubCategory.Party;
                    break;

                default:
                    break;
            }
        }
        List<Table> myTable = new List<Table>();

        // myEvent.currentCat follows the open side category; clearing and the lock flow act on it.
        myEvent.currentCat = c;
        switch (c)
        {
            
            case Category.Dress:
                availableItem = RALVENIXGameConstants.dressCount;
                // Closet and shop lists are cached separately, each shuffled the first time it is
                // used.
                if (!isShop)
                {

                    if (!dressShuffledCloset)
                    {
                        dressClosetTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, s, isShop));
                        myTable = dressClosetTab;
                        dressShuffledCloset = true;
                    }
                    else
                    {
                        myTable = dressClosetTab;
                    }

                }
                else
                {
                    if (!dressShuffledShop)
                    {
                        dressShopTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, s, isShop));
                        myTable = dressShopTab;
                        dressShuffledShop = true;
                    }
                    else
                    {
                        myTable = dressShopTab;
                    }

                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Top:
                availableItem = RALVENIXGameConstants.topCount;
                if (!isShop)
                {
                    if (!topShuffledCloset)
                    {
                        TopClosetTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, s, isShop));
                        myTable = TopClosetTab;
                        topShuffledCloset = true;
                    }
                    else
                    {
                        myTable = TopClosetTab;
                    }
                }
                else
                {
                    if (!topShuffledShop)
                    {
                        TopShopTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, s, isShop));
                        myTable = TopShopTab;
                        topShuffledShop = true;
                    }
                    else
                    {
                        myTable = TopShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case MyGame.Category.Pant:
                availableItem = RALVENIXGameConstants.pantCount; 
                if (!isShop)
                {
                    if (!pantShuffledCloset)
                    {
                        pantClosetTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, s, isShop));
                        myTable = pantClosetTab;
                        pantShuffledCloset = true;
                    }
                    else
                    {
                        myTable = pantClosetTab;
                    }
                }
                else
                {
                    if (!pantShuffledShop)
                    {
                        pantShopTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, s, isShop));
                        myTable = pantShopTab;
                        pantShuffledShop = true;
                    }
                    else
                    {
                        myTable = pantShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case MyGame.Category.Shoes:
                availableItem = RALVENIXGameConstants.shoesCount;
                if (!isShop)
                {
                    if (!shoesShuffledCloset)
                    {
                        shoesClosetTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, s, isShop));
                        myTable = shoesClosetTab;
                        shoesShuffledCloset = true;
                    }
                    else
                    {
                        myTable = shoesClosetTab;
                    }
                }
                else
                {
                    if (!shoesShuffledShop)
                    {
                        shoesShopTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, s, isShop));
                        myTable = shoesShopTab;
                        shoesShuffledShop = true;
                    }
                    else
                    {
                        myTable = shoesShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Bag:
                availableItem = RALVENIXGameConstants.bagCount;
                if (!isShop)
                {
                    if (!bagShuffledCloset)
                    {
                        bagClosetTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, s, isShop));
                        myTable = bagClosetTab;
                        bagShuffledCloset = true;
                    }
                    else
                    {
                        myTable = bagClosetTab;
                    }
                }
                else
                {
                    if (!bagShuffledShop)
                    {
                        bagShopTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, s, isShop));
                        myTable = bagShopTab;
                        bagShuffledShop = true;
                    }
                    else
                    {
                        myTable = bagShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            // Hair has a single cached table, used for both tab kinds.
            case Category.Hair:
                availableItem = RALVENIXGameConstants.hairCount;
                if (!hairShuffledShop)
                {
                    hairShopTab = shuffleList(TableUtilities.getTable<HairTable>(GameDatas.instance.hairs, s, isShop));
                    myTable = hairShopTab;
                    hairShuffledShop = true;
                }
                else
                {
                    myTable = hairShopTab;
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Accessory:
                availableItem = RALVENIXGameConstants.accessoryCount;
                if (!isShop)
                {
                    if (!accessoryShuffledCloset)
                    {
                        accessoryClosetTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, s, isShop));
                        myTable = accessoryClosetTab;
                        accessoryShuffledCloset = true;
                    }
                    else
                    {
                        myTable = accessoryClosetTab;
                    }
                }
                else
                {
                    if (!accessoryShuffledShop)
                    {
                        accessoryShopTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, s, isShop));
                        myTable = accessoryShopTab;
                        accessoryShuffledShop = true;
                    }
                    else
                    {
                        myTable = accessoryShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Beach:
                availableItem = RALVENIXGameConstants.beachCount;
                if (!isShop)
                {
                    if (!beachShuffledCloset)
                    {
                        beachClosetTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, s, isShop));
                        myTable = beachClosetTab;
                        beachShuffledCloset = true;
                    }
                    else
                    {
                        myTable = beachClosetTab;
                    }
                }
                else
                {
                    if (!beachShuffledShop)
                    {
                        beachShopTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, s, isShop));
                        myTable = beachShopTab;
                        beachShuffledShop = true;
                    }
                    else
                    {
                        myTable = beachShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Jewellery:
                availableItem = RALVENIXGameConstants.jewelleryCount;
                if (!isShop)
                {
                    if (!jewellShuffledCloset)
                    {
                        jewellClosetTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, s, isShop));
                        myTable = jewellClosetTab;
                        jewellShuffledCloset = true;
                    }
                    else
                    {
                        myTable = jewellClosetTab;
                    }
                }
                else
                {
                    if (!jewellShuffledShop)
                    {
                        jewellShopTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, s, isShop));
                        myTable = jewellShopTab;
                        jewellShuffledShop = true;
                    }
                    else
                    {
                        myTable = jewellShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            case Category.Prop:
                availableItem = RALVENIXGameConstants.propCount;
                if (!isShop)
                {

                    if (!propShuffledCloset)
                    {
                        propClosetTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, s, isShop));
                        myTable = propClosetTab;
                        propShuffledCloset = true;
                    }
                    else
                    {
                        myTable = propClosetTab;
                    }

                }
                else
                {
                    if (!propShuffledShop)
                    {
                        propShopTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, s, isShop));
                        myTable = propShopTab;
                        propShuffledShop = true;
                    }
                    else
                    {
                        myTable = propShopTab;
                    }

                }
                mainCamera.gameObject.SetActive(true);
                zoomedCamera.gameObject.SetActive(false);
                break;
            // Eyes and Lips switch to the zoomed camera and set isZoomedCamera; every other
            // category goes back to the main camera.
            case Category.Eyes:
                availableItem = RALVENIXGameConstants.eyesCount;
                if (!isShop)
                {
                    if (!eyesShuffledCloset)
                    {
                        eyesClosetTab = shuffleList(TableUtilities.getTable<EyesTable>(GameDatas.instance.eyes, s, isShop));
                        myTable = eyesClosetTab;
                        eyesShuffledCloset = true;
                    }
                    else
                    {
                        myTable = eyesClosetTab;
                    }
                }
                else
                {
                    if (!eyesShuffledShop)
                    {
                        eyesShopTab = shuffleList(TableUtilities.getTable<EyesTable>(GameDatas.instance.eyes, s, isShop));
                        myTable = eyesShopTab;
                        eyesShuffledShop = true;
                    }
                    else
                    {
                        myTable = eyesShopTab;
                    }
                }
                mainCamera.gameObject.SetActive(false);
                zoomedCamera.gameObject.SetActive(true);
                isZoomedCamera = true;
                break;
            case Category.Lips:
                availableItem = RALVENIXGameConstants.lipsCount;
                if (!isShop)
                {
                    if (!lipsShuffledCloset)
                    {
                        lipsClosetTab = shuffleList(TableUtilities.getTable<LipsTable>(GameDatas.instance.lips, s, isShop));
                        myTable = lipsClosetTab;
                        lipsShuffledCloset = true;
                    }
                    else
                    {
                        myTable = lipsClosetTab;
                    }
                }
                else
                {
                    if (!lipsShuffledShop)
                    {
                        lipsShopTab = shuffleList(TableUtilities.getTable<LipsTable>(GameDatas.instance.lips, s, isShop));
                        myTable = lipsShopTab;
                        lipsShuffledShop = true;
                    }
                    else
                    {
                        myTable = lipsShopTab;
                    }
                }

                mainCamera.gameObject.SetActive(false);
                zoomedCamera.gameObject.SetActive(true);
                isZoomedCamera = true;
                break;
            default:
                break;
        }

        thumbInPanel = 12;
        // Old panels and their thumbnails are destroyed before new ones are built.
        for (int i = 0; i < ThumbcontentHolderArr.Length; i++)
        {
            if (ThumbcontentHolderArr[i] != null)
            {
                foreach (Transform t in ThumbcontentHolderArr[i].transform)
                {
                    Destroy(t.gameObject);
                }
            }
        }
        foreach (Transform t in ParentThumbPanel.transform)
        {
            Destroy(t.gameObject);
        }

        float tabCount = (float)myTable.Count;
        int availableCount = myTable.Count;
        float itemCountInPanel = (float)myTable.Count;
        Debug.Log("Total Thumbs:::" + tabCount);


        // Shoes and Prop put every item in one row and move the container lower (-400). Other
        // categories use 12-item panels at -262.
        if(c.ToString() == "Shoes" || c.ToString() == "Prop")
        {
            thumbInPanel = availableCount;
            shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -400);
        }
        else
        {
            shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -262);
            thumbInPanel = 12;
        }
        float height = 0;

        thumbnailsGameObject = new List<GameObject>();
        // An empty table shows the "nothinginthecloset" text and builds no panels.
        if (myTable.Count <= 0)
        {
            noItem.gameObject.SetActive(true);
            noItem.GetComponent<TextLocalize>().key = "nothinginthecloset";

        }
        else
        {
            // The panel count is the item count divided by the panel capacity, rounded up; 30
            // items at 12 per panel give 3.
            ThumbcontentHolderArr = new GameObject[(int)Mathf.Ceil(itemCountInPanel / thumbInPanel)];
            for (int i = 0; i < (int)Mathf.Ceil(itemCountInPanel / thumbInPanel); i++)
            {
                GameObject go = Instantiate(lowerContentPanel);

                go.transform.parent = ParentThumbPanel.transform;
                go.transform.localScale = new Vector2(1, 1);
                go.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
                go.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
                go.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);

                ThumbcontentHolderArr[i] = go;
            }

            noItem.gameObject.SetActive(false);
            // panelCounter is 0 here after performLowerCanvasClick, so this places the first
            // panel; incrementCount places the others.
            if(c.ToString() == "Shoes" || c.ToString() == "Prop")
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(((thumbInPanel) * panelCounter) * 134, 220);
            }
            else
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2((panelCounter) * 804, 220);
            }
            if(c.ToString()== "Shoes" || c.ToString()== "Prop")
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 1;
            }
            else
            {
                // Fewer than 10 items sit in a 5-column grid; larger sets use 2 rows.
                if (myTable.Count < 10)
                {
                    ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                    ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 5;
                }
                else
                {
                    ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
                    ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 2;
                }
            }

            // Each thumbnail is created in the panel that panelCounter points to, and
            // incrementCount moves panelCounter on after every full panel.
            for (int i = 0; i < myTable.Count; i++)
            {
                Table t = myTable[i];

                GameObject g = Instantiate(lowerThumbPrefab, ThumbcontentHolderArr[panelCounter].transform) as GameObject;
                g.name = i.ToString();
                thumbnailsGameObject.Add(g);
                g.GetComponent<ThumbnailScript>().initObject(t, i);
                incrementCount();

            }

            if(c.ToString()=="Shoes" || c.ToString() == "Prop")
            {
                // Width for Shoes and Prop: with more than 6 items it is 134 per item for shoes or
                // 144 for props, times the panel count; with 6 or fewer it is 864 per panel.
                if(tabCount > 6)
                {
                    if (c.ToString() == "Shoes")
                    {
                        ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((134f) * tabCount * ThumbcontentHolderArr.Length, height);
                    }
                    else
                    {
                        ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((144f) * tabCount * ThumbcontentHolderArr.Length, height);
                    }
                }
                else
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(864 * ThumbcontentHolderArr.Length, height);
                }
                ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0);
                ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0);
            }
            else
            {
                // Width for other categories: with several panels and fewer than 6 thumbnails in
                // the last, it is 834 per full panel plus 139 per thumbnail in the last. For
                // example, 3 panels with 4 in the last give 834 * 2 + 139 * 4 = 2224. If the asset
                // pack is not marked downloaded, one extra 139 slot is added; otherwise it is 834
                // per panel.
                if (ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount < 6 && ThumbcontentHolderArr.Length > 1)
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((834) * (ThumbcontentHolderArr.Length - 1) + (139 * ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount), height);
                }
                else if (AssetDownloadHelper.assetsDownloaded == false || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED)
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((834) * (ThumbcontentHolderArr.Length) + 139, height);
                }
                else
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(834 * ThumbcontentHolderArr.Length, height);
                }
                ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0);
                ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0);
            }

            
        }
        // Scrolls the strip back to its start.
        ParentThumbPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, ParentThumbPanel.GetComponent<RectTransform>().offsetMin.y);
    }

    public void downloadAll()
    {
        GameMethods.loadAdditive("PopUp", "newContentAlert");
    }

    /// <summary>
    /// tempCnt starts at 1 and rises with each thumbnail. When it reaches thumbInPanel + 1 (13 at
    /// 12 per panel), panelCounter advances and tempCnt returns to 1, so each panel holds 12. New
    /// panels are placed at x = 774 * panelCounter, except for Shoes and Prop.
    /// </summary>
    public void incrementCount()
    {
        tempCnt++;

        if (tempCnt == thumbInPanel + 1)
        {
			panelCounter++;
            if (panelCounter < ThumbcontentHolderArr.Length && myEvent.currentCat.ToString() != "Shoes" && myEvent.currentCat.ToString() != "Prop")
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2((774) * panelCounter, 220);
            }
            tempCnt = 1;
        }
    }
    
    /// <summary>
    /// When the restyle prompt is open, logs the outfit id, time spent and event name. In every
    /// case it then closes the prompt and goes back; offline, an interstitial may be checked.
    /// </summary>
    public void onClickRestyle()
    {
        if(timeRestylePanel.activeSelf)
        {
            GAHelper.LogFireBaseEvent("restyle_se", "level", (int.Parse(GameDatas.instance.EventCount) + 1));
            string outfitID = string.Empty;
            if (myEvent.getDressIndex(Category.Top) != -1)
            {
                outfitID = outfitID + "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Pant) != -1)
            {
                outfitID = outfitID + ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Dress) != -1)
            {
                outfitID = outfitID + "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Beach) != -1)
            {
                outfitID = outfitID + "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Hair) != -1)
            {
                outfitID = outfitID + ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
            }

            if (myEvent.getDressIndex(Category.Shoes) != -1)
            {
                outfitID = outfitID + ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
            }

            if (myEvent.getDressIndex(Category.Bag) != -1)
            {
                outfitID = outfitID + ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
            }

            if (myEvent.getDressIndex(Category.Jewellery) != -1)
            {
                outfitID = outfitID + ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
            }

            if (myEvent.getDressIndex(Category.Accessory) != -1)
            {
                outfitID = outfitID + ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Prop) != -1)
            {
                outfitID = outfitID + ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
            }
            GAHelper.LogFireBaseEvent("restyle_se", "assest_id", outfitID);
            GAHelper.LogFireBaseEvent("restyle_se", "time_spent", GameDatas.instance.timeSpent);
            GAHelper.LogFireBaseEvent("restyle_se", "event_name", EventName, true);
        }
        timeRestylePanel.SetActive(false);
        GAHelper.LogEvent("SD Restyle - Level " + (GameDatas.instance.EventCount + 1).ToString(), "Tap");
        eventPatch.SetActive(false);
        onBackPressed();
        if (RALVENIXGameConstants.IngameInterstitial == 1)
        {
            if (!GameDatas.instance.onlineContest)
            {
                RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
            }
        }
    }

    /// <summary>
    /// Hides the event patch and the coin-store text and hands the back action to BackButtonScript.
    /// </summary>
    public void onBackPressed()
    {
        eventPatch.SetActive(false);
        BackButtonScript.instance.backButtonPressed();
        ingameCoinStore.IAPText.SetActive(false);
    }

    static string creationName()
    {
        string _gameMode;
        if (GameDatas.instance.onlineContest)
        {
            _gameMode = "MultiPlayer";
        }
        else
        {
            _gameMode = "SinglePlayer";
        }
        string path = string.Format("{0}/Profile/{1}/",
                               Application.persistentDataPath, _gameMode);
        RALVENIXGameConstants.ShowLog("path::::::::::::::"+path);
        if (!Directory.Exists(path))
        {
            RALVENIXGameConstants.ShowLog("The Image path doesnt Exist.. Creating");
            Directory.CreateDirectory(path);
        }

        int countFilesInDirectory = Directory.GetFiles(path).Length;
        RALVENIXGameConstants.ShowLog(string.Format("{0}/Profile/{1}/FD_{2}.png.bytes",
                               Application.persistentDataPath, _gameMode, GameDatas.instance.SinglePlayerEventID + "_" + Mathf.CeilToInt((float)(GameDatas.instance.myCurrentScore / (float)10)) + "_" + (countFilesInDirectory + 1)));
        RALVENIXGameConstants.ShowLog(string.Format("{0}/Profile/{1}/FD_{2}.png.bytes",
                              Application.persistentDataPath, _gameMode, GameDatas.instance.SinglePlayerEventID + "_" + Mathf.CeilToInt((float)(GameDatas.instance.myCurrentScore / (float)10)) + "_" + (countFilesInDirectory + 1)));
        return string.Format("{0}/Profile/{1}/FD_{2}.png.bytes",
                              Application.persistentDataPath, _gameMode, GameDatas.instance.SinglePlayerEventID + "_" + Mathf.CeilToInt((float)(GameDatas.instance.myCurrentScore / (float)10)) + "_" + (countFilesInDirectory + 1));
    }

    /// <summary>
    /// Gallery path under persistentDataPath/FD_Gallery, named by the local time to the second.
    /// width and height do not appear in the name.
    /// </summary>
    static string ScreenShotName(int width, int height)
    {
        string path = string.Format("{0}/FD_Gallery/", Application.persistentDataPath);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return string.Format("{0}/FD_Gallery/FD_{1}.png",
                              Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    /// <summary>
    /// Renders screenShotCam into a 600x875 RenderTexture, reads it back as RGBA, writes the PNG to
    /// creationName and returns the bytes. Any exception returns null.
    /// </summary>
    byte[] getScreenShotBytes()
    {
         try
        {
            screenShotCam.gameObject.SetActive(true);
            int width = 600;
            int height = 875;
            RenderTexture rt = new RenderTexture(width, height, 24);
            screenShotCam.targetTexture = rt;
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGBA32, false);

            screenShotCam.Render();
            // ReadPixels reads from RenderTexture.active, so the target must be active for the
            // read and released before the texture is destroyed.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0); //The region of the screen we will capture, in our case I just took it whole.
            screenShotCam.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);

            var bytes = screenShot.EncodeToPNG();
            screenShotCam.gameObject.SetActive(false);
            File.WriteAllBytes(creationName(), bytes);
            return bytes;
        }
        catch
        {

            return null;
        }
    }

    /// <summary>
    /// Inserts amount both for "@@@" and for a "{0}" placeholder; "Costs @@@ coins" with "50" gives
    /// "Costs 50 coins". Braces that do not form a valid format item make string.Format throw.
    /// </summary>
    public void manageLocalizedText(Text textBox, string amount)
    {
        string text = textBox.text;
        text = text.Replace("@@@", amount);
        textBox.text = string.Format(text, amount);
    }

    /// <summary>
    /// Opens the buy popup for a locked item. Names containing "shoes" or "prop" use the
    /// shoe-layout popup; others use the regular popup and hide Shiftable_Container. Both show
    /// buy-now, hide the coin-store patch, grey the preview and set the coin and price texts by
    /// language.
    /// </summary>
    public void displayLockedScreen(string item, int coins)
    {
        if (item.IndexOf("shoes") >= 0 || item.IndexOf("prop") >= 0)
        {
            lockedPopUpShoePanel.SetActive(true);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
            buyCoinShoe.gameObject.SetActive(false);
            buyNowShoe.gameObject.SetActive(true);
            ingameCoinStore.ingameStoreShoePatch.SetActive(false);
            notEnoughShoeText.gameObject.SetActive(false);
            lockedShoeText.gameObject.SetActive(true);
        }
        else
        {
            lockedPopUpPanel.SetActive(true);
            lockedPopUpShoePanel.SetActive(false);
            buyCoin.gameObject.SetActive(false);
            buyNow.gameObject.SetActive(true);
            ingameCoinStore.ingameStorePatch.SetActive(false);
            notEnoughCoinText.gameObject.SetActive(false);
            lockedText.gameObject.SetActive(true);
            GameObject o = GameObject.Find("Shiftable_Container");
            if (o != null)
            {
                o.SetActive(false);
            }
        }

        ingameCoinStore.IAPText.SetActive(false);
        lowerTabPanel.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(true);
        PreviewButton.gameObject.SetActive(false);
        if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            lockedShoeText.text = lockedText.text = "Vous avez besoin de " + coins + " pièces pour acheter cet article."
            + "Aimeriez-vous l'acheter?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            lockedShoeText.text = lockedText.text = "You need " + coins + " coins to buy this item. Would you like to buy it?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            lockedShoeText.text = lockedText.text = "Hai bisogno di " + coins + " monete per acquistare questo oggetto."
            + "Vuoi acquistarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            lockedShoeText.text = lockedText.text = "¡Necesitas " + coins + " monedas para comprar este objeto."
            + "¿Quieres comprarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            lockedShoeText.text = lockedText.text = "Você precisa de " + coins + " moedas para comprar este item."
            + "Você gostaria de comprá-lo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen";
            lockedShoeText.text = lockedText.text = "Du brauchst " + coins + " Münzen,um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.INDONESIA)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin";
            lockedShoeText.text = lockedText.text = "Вам нужно " + coins + " монет";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.RUSSIAN)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет";
            lockedShoeText.text = lockedText.text = "чтобы купить этот предмет. Хотите его купить?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.TURKISH)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = ""+ RALVENIXGameConstants.coinBalance + " Altının Var";
            lockedShoeText.text = lockedText.text = "Вам нужно " + coins + " монет, чтобы купить этот предмет. Хотите его купить?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.JAPANESE)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "必需品";
            lockedShoeText.text = lockedText.text = "このアイテムを購入するには " + coins + " コインが必要です。購入しますか。";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.CHINESE)
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "您有{0}个硬币";
            lockedShoeText.text = lockedText.text = "您需要 " + coins + " 硬币购买此物品。您确定要买吗？";
        }
        else
        {
            lockedScoreShoeTxt.text = lockedScoreTxt.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            lockedShoeText.text = lockedText.text = "You need " + coins + " coins to buy this item. Would you like to buy it?";
        }
        // BotLookAccessed records where the popup was opened, for the later "buy_these_items"
        // analytics.
        if (GameDatas.instance.onlineContest)
        {
            RALVENIXGameConstants.BotLookAccessed = "se_ingame";
        }
        else
        {
            RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
        }
    }

    /// <summary>
    /// Switches the popup to its coin-purchase state, logs it, hides the tabs and both preview
    /// buttons, and opens the coin packs.
    /// </summary>
    public void displayNotEnoughCoin(string item, int coins)
    {
        if (item.IndexOf("shoes") >= 0 || item.IndexOf("prop") >= 0)
        {
            buyCoin.gameObject.SetActive(true);
            buyNowShoe.gameObject.SetActive(false);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
            lockedPopUpShoePanel.SetActive(true);
        }
        else
        {
            buyCoin.gameObject.SetActive(true);
            buyNow.gameObject.SetActive(false);
            lockedPopUpPanel.SetActive(true);
            lockedPopUpShoePanel.SetActive(false);
            GameObject o = GameObject.Find("Shiftable_Container");
            if (o != null)
            {
                o.SetActive(false);
            }
        }
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "Level", GameDatas.instance.contestId +1);
        }
        lowerTabPanel.SetActive(false);
        PreviewButton.gameObject.SetActive(false);
        PreviewButtonGrey.gameObject.SetActive(false);
        buyCoin.gameObject.SetActive(false);
        buyCoinShoe.gameObject.SetActive(false);
        ingameCoinStore.displayCoinPack();
        string str;
        if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
        {
            lockedScoreTxt.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            lockedShoeText.text = "Cet article coûte " + coins + " pièces. Acheter plus?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
        {
            lockedScoreTxt.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            lockedShoeText.text = "This item costs " + coins + " coins. Buy more?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
        {
            lockedScoreTxt.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            lockedShoeText.text = "Dieses Kleidungsstück kostet  " + coins + " Münzen. Kauf mehr?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
        {
            lockedScoreTxt.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            lockedShoeText.text = "Questo oggetto costa " + coins + " monete. Compra di più?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
        {
            lockedScoreTxt.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            lockedShoeText.text = "Este objeto cuesta " + coins + " monedas. ¿Comprar más?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
        {
            lockedScoreTxt.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            lockedShoeText.text = "Este item custa " + coins + " moedas. Compre mais?";
        }
        else
        {
            lockedScoreTxt.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            lockedShoeText.text = "This item costs " + coins + " coins. Buy more?";
        }

        // After the language text is built, the price sentence is copied into both score texts,
        // and the two lock texts are emptied.
        str = lockedShoeText.text;
        lockedScoreTxt.text = str;
        lockedScoreShoeTxt.text = str;
        str = "";
        lockedText.text = str;
        lockedShoeText.text = str;
    }
    /// <summary>
    /// Fills the colour panel with one thumbnail per colour option of the table. colorOptions must
    /// not exceed the six colours that getColors returns.
    /// </summary>
    public void displayMultiColorPanel(Table table)
    {
        int c = table.colorOptions;
        multiColorPanel.SetActive(true);
        foreach (Transform child in multiColorContent.transform)
        {
            Destroy(child.gameObject);
        }
        Color[] colors = getColors(table);
        for (int j = 0; j < c; j++)
        {
            GameObject g = Instantiate(lowerThumbPrefab, multiColorContent.transform);
            g.GetComponent<ThumbnailScript>().initObject(table, colors[j], j);
        }
    }
    
    /// <summary>
    /// Returns the same six colours for every table; the argument is not read.
    /// </summary>
    Color[] getColors(Table t)
    {
        Color[] colors = new Color[6]
        {
            Color.white, Color.red,Color.blue, Color.black, Color.yellow, Color.green
        };
        return colors;
    }

    /// <summary>
    /// Creates a side button and gives it its category's selected and unselected icons and its
    /// position id. A category with no case gets a button that was never initialised.
    /// </summary>
    CanvasOptions addSideButton(MyGame.Category cat, int id)
    {
        CanvasOptions c = Instantiate(sideButtonPrefab, sidePanel.transform).GetComponent<CanvasOptions>();
        switch (cat)
        {
            case MyGame.Category.Dress:
                c.initObject(selDress, unSDress, cat, instance, id);
                break;
            case MyGame.Category.Top:
                c.initObject(selTop, unSTop, cat, instance, id);
                break;
            case MyGame.Category.Pant:
                c.initObject(selPant, unSPant, cat, instance, id);
                break;
            case MyGame.Category.Shoes:
                c.initObject(selShoes, unSShoes, cat, instance, id);
                break;
            case MyGame.Category.Bag:
                c.initObject(selBag, unSBag, cat, instance, id);
                break;
            case MyGame.Category.Hair:
                c.initObject(selHair, unSHair, cat, instance, id);
                break;
            case MyGame.Category.Accessory:
                c.initObject(selAccessory, unSAccessory, cat, instance, id);
                break;
            case MyGame.Category.Beach:
                c.initObject(selBeach, unSBeach, cat, instance, id);
                break;
            case MyGame.Category.Jewellery:
                c.initObject(selJewellery, unSJewellery, cat, instance, id);
                break;
            case MyGame.Category.Prop:
                c.initObject(selProp, unSProp, cat, instance, id);
                break;
            case MyGame.Category.Eyes:
                c.initObject(selEyes, unSEyes, cat, instance, id);
                break;
            case MyGame.Category.Lips:
                c.initObject(selLips, unSLips, cat, instance, id);
                break;
            default:
                break;
        }
        return c;
    }

    /// <summary>
    /// Creates one lower tab. If a locked item was left on the model, it first resets that category
    /// as onClickOtherCategoryNO does and restores the preview button and popup. Labels: Casual is
    /// "HAIRSTYLE" for hair and "CLOSET" otherwise, other subcategories are "CLOSET", and Shop is
    /// "ITEMS".
    /// </summary>
    CanvasCategory addLowerButton(MyGame.SubCategory cat)
    {
        // This local shadows the currentCategory field.
        MyGame.Category currentCategory;
        CanvasCategory c = Instantiate(lowerTabPrefab, lowerTabPanel.transform).GetComponent<CanvasCategory>();
        // Both conditions are needed: the grey preview shows a locked item is on the model, and
        // lockedItemApplied shows its popup was closed without a purchase.
        if (instance.PreviewButtonGrey.gameObject.activeSelf && lockedItemApplied)
        {
            myEvent.setValues(instance.currentCategory, -1);
            currentCategory = instance.currentCategory;
            switch (currentCategory)
            {
                case MyGame.Category.Dress:
                    dressSprite.sprite = null;
                    inner_top.enabled = true;
                    inner_bottom.enabled = true;
                    dressHijabSprite.sprite = null;
                    hairSprite.enabled = true;
                    if (hairSprite.sprite != null)
                        default_hair.enabled = false;
                    else
                        default_hair.enabled = true;
                    IsHijabDressApplied = false;
                    break;
                case MyGame.Category.Top:
                    topSprite.sprite = null;
                    inner_top.enabled = true;
                    break;
                case MyGame.Category.Pant:
                    pantSprite.sprite = null;
                    pantSkirtSprite.sprite = null;
                    stokingPantSprite.sprite = null;
                    inner_bottom.enabled = true;
                    break;
                case MyGame.Category.Shoes:
                    shoesSprite.sprite = null;
                    longshoesSprite.sprite = null;
                    default_shoe.enabled = true;
                    break;
                case MyGame.Category.Bag:
                    bagSprite.sprite = null;
                    break;
                case MyGame.Category.Hair:
                    hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1");
                    if (hairSprite.sprite != null)
                        default_hair.enabled = false;
                    else
                        default_hair.enabled = true;
                    break;
                case MyGame.Category.Accessory:
                    accessorySprite.sprite = null;
                    accessoryBodySprite.sprite = null;
                    accessoryFaceSprite.sprite = null;
                    accessoryHijabSprite.sprite = null;
                    hairSprite.enabled = !IsHijabDressApplied;
                    if (hairSprite.sprite != null || IsHijabDressApplied)
                        default_hair.enabled = false;
                    else
                        default_hair.enabled = true;
                    IsHijabApplied = false;
                    break;
                case MyGame.Category.Beach:
                    beachSprite.sprite = null;
                    inner_top.enabled = true;
                    inner_bottom.enabled = true;
                    break;
                case MyGame.Category.Jewellery:
                    jewellerySprite.sprite = null;
                    break;
                case MyGame.Category.Prop:
                    propSprite.sprite = null;
                    break;
                case MyGame.Category.Eyes:
                    eyesSprite.sprite = null;
                    default_eyes.enabled = true;
                    break;
                case MyGame.Category.Lips:
                    lipsSprite.sprite = null;
                    default_lips.enabled = true;
                    break;
                default:
                    break;
            }
            instance.PreviewButtonGrey.gameObject.SetActive(false);
            instance.PreviewButton.gameObject.SetActive(true);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        }

        // The label for the Casual tab depends on the side category selected now.
        switch (cat)
        {
            case MyGame.SubCategory.Casual:
                currentCategory = GameDatas.instance.sideCanvasSelected.getMe();
                if (currentCategory.ToString() == "Hair")
                {
                    c.initObject("HAIRSTYLE", cat, instance);
                }
                else
                {
                    c.initObject("CLOSET", cat, instance);
                }
                break;
            case MyGame.SubCategory.Formal:
                c.initObject("CLOSET", cat, instance);
                break;
            case MyGame.SubCategory.Party:
                c.initObject("CLOSET", cat, instance);
                break;
            case MyGame.SubCategory.Events:
                c.initObject("CLOSET", cat, instance);
                break;
            case MyGame.SubCategory.Sporty:
                c.initObject("CLOSET", cat, instance);
                break;
            case MyGame.SubCategory.Beach:
                c.initObject("CLOSET", cat, instance);
                break;
            case MyGame.SubCategory.Shop:
                c.initObject("ITEMS", cat, instance);
                break;
        }
        return c;
    }

    /// <summary>
    /// Runs when a side category is chosen. It rebuilds the tabs (Hair gets only its Casual tab)
    /// and shows the clear button only for Accessory or Jewellery with an item on. It may also show
    /// a hijab alert, and offline it may check for an interstitial.
    /// </summary>
    public void performSideCanvasClick(MyGame.Category cat)
    {
        switch (cat)
        {
            case MyGame.Category.Dress:
                getMySubCategories(true);
                break;
            case MyGame.Category.Top:
                getMySubCategories(true);
                break;
            case MyGame.Category.Pant:
                getMySubCategories(true);
                break;
            case MyGame.Category.Shoes:
                getMySubCategories(true);
                break;
            case MyGame.Category.Bag:
                getMySubCategories(true);
                break;
            case MyGame.Category.Hair:
                getMySubCategories(false);
                break;
            case MyGame.Category.Accessory:
                getMySubCategories(true);
                break;
            case MyGame.Category.Beach:
                getMySubCategories(true);
                break;
            case MyGame.Category.Jewellery:
                getMySubCategories(true);
                break;
            case MyGame.Category.Prop:
                getMySubCategories(true);
                break;
            case MyGame.Category.Eyes:
                getMySubCategories(true);
                break;
            case MyGame.Category.Lips:
                getMySubCategories(true);
                break;
            default:
                break;
        }

        if (cat.Equals(MyGame.Category.Accessory) || cat.Equals(MyGame.Category.Jewellery))
        {
            if (myEvent.getDressIndex(cat) != -1)
            {
                ButtonClear.gameObject.SetActive(true);
            }
            else
            {
                ButtonClear.gameObject.SetActive(false);
            }
        }
        else
        {
            ButtonClear.gameObject.SetActive(false);
        }

        // With a hijab on, opening Hair, Jewellery, or Accessory under a hijab dress shows the
        // matching alert at most once per static flag and at most three times per saved counter.
        if (IsHijabApplied || IsHijabDressApplied)
        {
            if (cat.ToString() == "Hair" && !hijabAlertShownForHair && RALVENIXGameConstants.HijabHairAlertCount < 3)
            {
                hijabAlertShownForHair = true;
                RALVENIXGameConstants.HijabHairAlertCount++;
                GameMethods.loadAdditive("PopUp", "HijabAlertHair");
            }
            else if (cat.ToString() == "Jewellery" && !hijabAlertShownForJewellery && RALVENIXGameConstants.HijabJewelAlertCount < 3)
            {
                hijabAlertShownForJewellery = true;
                RALVENIXGameConstants.HijabJewelAlertCount++;
                GameMethods.loadAdditive("PopUp", "HijabAlertJewellery");
            }
            else if(cat.ToString()=="Accessory" && !hijabAlertShownForDress && RALVENIXGameConstants.HijabDressAlertCount < 3 && IsHijabDressApplied)
            {
                if(IsHijabDressApplied)
                {
                    hijabAlertShownForDress = true;
                    RALVENIXGameConstants.HijabDressAlertCount++;
                    GameMethods.loadAdditive("PopUp", "HijabAlertAccessory");
                }
            }
        }

        if (RALVENIXGameConstants.IngameInterstitial == 1)
        {
            if (!GameDatas.instance.onlineContest)
            {
                RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
            }
        }
    }

    /// <summary>
    /// Resets the paging state before the rebuild. The argument is not read; the tab comes from
    /// GameDatas.instance.lowerCanvasSelected.
    /// </summary>
    public void performLowerCanvasClick(MyGame.SubCategory cat)
    {
        tempCnt = 1;
        row = 1;
        panelCounter = 0;
        loadMyThumbNails();

    }

    /// <summary>
    /// Reads an item's layer category from LayerXML at
    /// "&lt;type&gt;&gt;0&gt;item&lt;n&gt;&gt;0&gt;category&gt;0&gt;_text"; type "dress" and n 57
    /// read "dress&gt;0&gt;item57&gt;0&gt;category&gt;0&gt;_text". An n of -1, an empty value or
    /// any exception returns string.Empty.
    /// </summary>
    public string Item(int n, string t = "")
    {
        try
        {
            element = n;
            type = t;
            if (element != -1)
            {
                if (GameDatas.LayerXML.GetValue(type + ">0>item" + element + ">0>category>0>_text").Length >= 1)
                {
                    return GameDatas.LayerXML.GetValue(type + ">0>item" + element + ">0>category>0>_text");
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Redraws an open lock popup with the current balance and refreshes the coin counter, for
    /// example after coins change.
    /// </summary>
    public void handleLockPanel()
    {

        if (lockedPopUpPanel.activeSelf || lockedPopUpShoePanel.activeSelf)
        {
            displayLockedScreen(currentItem, unlockCoin);
        }
        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    /// <summary>
    /// Logs the coin shortfall and the item, records where the store was entered from, and opens
    /// the Store scene additively.
    /// </summary>
    public void notEnoughCoinOpenStore()
    {
        GAHelper.LogFireBaseEvent("assets", "coin_difference", RALVENIXGameConstants.coinBalance - unlockCoin);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
        GAHelper.LogFireBaseEvent("assets", "buy_coins", 1);
        if (GameDatas.instance.onlineContest)
        {
            RALVENIXGameConstants.storeAccessed = "se_asset_popup";
            RALVENIXGameConstants.BotLookAccessed = "se_ingame";
        }
        else
        {
            RALVENIXGameConstants.storeAccessed = "sd_asset_popup";
            RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
        }
        GAHelper.LogFireBaseEvent("assets", "type", ItemType);
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        GAHelper.LogFireBaseEvent("assets", "coin_value", unlockCoin, true);
        GameMethods.loadAdditive("Store", "");
    }

    /// <summary>
    /// Opens the store with the entry point recorded as the in-game screen.
    /// </summary>
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Ingame Screen";
        GameMethods.loadAdditive("Store", "");
    }

    /// <summary>
    /// Buys the locked item. It logs the purchase, marks the matching table row "unlocked" in the
    /// database and posts the inventory update. It then deducts the price, updates counters and
    /// achievements, and saves the item to the unlocked list and the cloud. Finally it closes the
    /// popups and rebuilds the thumbnails so lock states refresh.
    /// </summary>
    public void unlockSpecificItem()
    {
        hairShuffledShop = false;
        IngameCoinStore.instance.IAPText.SetActive(false);
        lowerTabPanel.SetActive(true);
        MyGame.Category c = GameDatas.instance.sideCanvasSelected.getMe();

        GAHelper.LogFireBaseEvent("assets", "buy_now", 1);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "event_name", EventName.ToString());
        GAHelper.LogFireBaseEvent("assets", "coin_value", unlockCoin);
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);

		// The coin source is "bought" when bought coins cover at least 80 percent of the price; a
		// price of 100 needs 80.
		if (RALVENIXGameConstants.BoughtCoin >= unlockCoin * 0.8f)
		{
			GAHelper.LogFireBaseEvent("assets", "coin_source", "bought");
		}
		else
		{
			GAHelper.LogFireBaseEvent("assets", "coin_source", "earned");
		}

        try
        {
            GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        }
        catch
        {

        }

        GAHelper.LogFireBaseEvent("assets", "type", ItemType);
        EvreToWrapper.instance.ConversionOnItemPurchased(currentItem, unlockCoin, "in_game");
        // Logged item names use "bottom" for Pant and "swim" for Beach.
        string itemname = c.ToString();
        switch(itemname.ToLower())
        {
            case "pant":
                itemname = "bottom";
                break;
            case "beach":
                itemname = "swim";
                break;
        }
        GAHelper.LogFireBaseEvent("assets", "item_name", itemname, true);
        // Only the first row whose scoreMap equals currentItem is updated. Hair has no case here.
        switch (c.ToString())
        {
            case "Dress":
                foreach (DressTable h in GameDatas.instance.dresses)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Top":
                foreach (TopTable h in GameDatas.instance.tops)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Pant":
                foreach (PantTable h in GameDatas.instance.pants)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Shoes":
                foreach (ShoeTable h in GameDatas.instance.shoes)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Jewellery":
                foreach (JewelleryTable h in GameDatas.instance.jewelleries)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Bag":
                foreach (BagTable h in GameDatas.instance.bags)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Accessory":
                foreach (AccTable h in GameDatas.instance.accessories)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }
                break;
            case "Beach":
                foreach (BeachTable h in GameDatas.instance.beachwears)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }

                break;
            case "Prop":
                foreach (PropTable h in GameDatas.instance.prop)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }

                break;
            case "Eyes":
                foreach (EyesTable h in GameDatas.instance.eyes)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }

                break;
            case "Lips":
                foreach (LipsTable h in GameDatas.instance.lips)
                {
                    if (h.scoreMap.Equals(currentItem))
                    {
                        h.lockState = "unlocked";
                        GameDatas.instance.connection.Update(h);
                        break;
                    }
                }

                break;
            default:
                break;
        }
        GAHelper.spendVirtualCurrency(unlockCoin, c.ToString());
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), currentItem + "_" + unlockCoin.ToString(), 1);
        }
        else
        {
            GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), currentItem + "_" + unlockCoin.ToString(), 1);
        }
        // StartCoroutine runs updateInventory up to its first yield at once, so the form is built
        // from currentItem and unlockCoin as they are now.
        StartCoroutine(updateInventory());
        RALVENIXGameConstants.coinBalance -= unlockCoin;
        RALVENIXGameConstants.totalCoinSpent += unlockCoin;
        RALVENIXGameConstants.totalClosetValue += unlockCoin;

        GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
        GAHelper.UserProperty("total_closet_value", RALVENIXGameConstants.totalClosetValue);
        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        RALVENIXGameConstants.lockedItemCount--;
        RALVENIXGameConstants.ItemUnlockCounter++;
        if(RALVENIXGameConstants.ItemUnlockCounter >= 100)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_100_DESIGNS);
            RALVENIXGameConstants.voteHundredDesign = true;
        }
        GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);
        // When the locked-item count reaches zero, the unlock-all achievement is reported.
        if (RALVENIXGameConstants.lockedItemCount <= 0)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT);
            RALVENIXGameConstants.unlockedAll = true;
            Debug.Log("========================== UNLOCK ALL GARMENTS _1 ============================");
        }
        RALVENIXGameConstants.UpdateItemOnCloud(currentItem);
        lockedPopUpPanel.SetActive(false);
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);
        instance.PreviewButtonGrey.gameObject.SetActive(false);
        instance.PreviewButton.gameObject.SetActive(true);
        lockedItemApplied = false;
        instance.lockedItemID = 0;
        instance.isItemLocked = false;

        // The item is written at index outfitUnlockCount, so the array needs room there. The count
        // then rises and the array is stored back.
        string[] allunlockitem = RALVENIXGameConstants.unlockedOutfits;
        allunlockitem[RALVENIXGameConstants.outfitUnlockCount] = currentItem;
        RALVENIXGameConstants.outfitUnlockCount += 1;
        RALVENIXGameConstants.unlockedOutfits = allunlockitem;

        // Clearing every shuffle flag forces fresh, reshuffled tables that show the new lock state
        // when the tab is rebuilt below.
        propShuffledShop = propShuffledCloset = accessoryShuffledShop = accessoryShuffledCloset = dressShuffledShop = dressShuffledCloset = jewellShuffledShop = jewellShuffledCloset = pantShuffledShop = pantShuffledCloset = shoesShuffledShop = shoesShuffledCloset = topShuffledShop = topShuffledCloset = beachShuffledShop = beachShuffledCloset = bagShuffledShop = bagShuffledCloset = false;
        lipsShuffledCloset = eyesShuffledCloset = lipsShuffledShop = eyesShuffledShop = false;

        performLowerCanvasClick(MyGame.SubCategory.Shop);
    }

    /// <summary>
    /// Posts game, player, language, item and price to BASE_URL + "/update_inventory" when a
    /// network is available. The response is not read.
    /// </summary>
    private IEnumerator updateInventory()
    {
        string URL = RALVENIXGameConstants.BASE_URL + "/update_inventory";

        // Create the post parameter
        WWWForm form = new WWWForm();
        form.AddField("game_id", RALVENIXGameConstants._gameId);
        form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);
        form.AddField("lang", RALVENIXGameConstants.GameLanguage);
        form.AddField("item_id", currentItem);
        form.AddField("unlock_cost", unlockCoin);
        if (EventButtonUtility.NetworkAvailable())
        {

            // Allocate a WWW object with the URL and the post parameter
            WWW www = new WWW(URL, form);
            yield return www;
        }
    }

    /// <summary>
    /// Checks the storage write permission. If granted, it disables the screenshot button, counts
    /// the save and starts the capture. If not, the popup shows Continue when the permission was
    /// never requested (no CameraPermissionAdded key) or the system wants a rationale. It shows
    /// Okay and the second text when it was requested and no rationale is due.
    /// </summary>
    public void SaveImage()
    {

        string[] permissions = {

            "android.permission.WRITE_EXTERNAL_STORAGE"
        };
        if (EtceteraAndroid.checkSelfPermission(permissions[0]))
        {
            btnScreenshot.interactable = false;
            RALVENIXGameConstants.saveImageCounter += 1;
            // StartCoroutine runs takeScreenShot up to its first yield before returning, so the
            // render and file write happen while previewPanel is inactive.
            previewPanel.SetActive(false);
            StartCoroutine(takeScreenShot());
            previewPanel.SetActive(true);
        }
        else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && !PlayerPrefs.HasKey("CameraPermissionAdded"))
        {
            permissionText1.gameObject.SetActive(true);
            okayButton.SetActive(false);
            continueButton.SetActive(true);
            permissionText2.gameObject.SetActive(false);
            permissionPopup.SetActive(true);
            RALVENIXGameConstants.askStoragePermission = true;
        }
        else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]) && RALVENIXGameConstants.askStoragePermission == true)
        {
            okayButton.SetActive(false);
            continueButton.SetActive(true);
            permissionText1.gameObject.SetActive(true);
            permissionText2.gameObject.SetActive(false);
            RALVENIXGameConstants.askStoragePermission = true;
            permissionPopup.SetActive(true);
        }
        else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && PlayerPrefs.HasKey("CameraPermissionAdded") && !EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
        {
            okayButton.SetActive(true);
            continueButton.SetActive(false);
            permissionText1.gameObject.SetActive(false);
            permissionText2.gameObject.SetActive(true);
            RALVENIXGameConstants.askStoragePermission = true;
            permissionPopup.SetActive(true);
        }

    }

    /// <summary>
    /// Opens this app's system settings page through JNI: it builds a "package" Uri from the
    /// package name and starts an APPLICATION_DETAILS_SETTINGS intent. Any exception, for example
    /// outside Android, is ignored.
    /// </summary>
    public void openAppSetting()
    {
        permissionPopup.SetActive(false);
        try
        {
            using (
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (
                    var currentActivity =
                        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string username = currentActivity.Call<string>("getPackageName");

                    using (
                        var uriClass = new AndroidJavaClass("android.net.Uri")
                    )
                    {
                        using (
                            var uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", username,
                                null)
                        )
                        {
                            using (
                                var intentObject = new AndroidJavaObject(
                                    "android.content.Intent",
                                    "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject
                                )
                            )
                            {
                                intentObject.Call<AndroidJavaObject>("addCategory",
                                    "android.intent.category.DEFAULT");
                                // FLAG_ACTIVITY_NEW_TASK, so the settings screen can start from a
                                // non-activity context.
                                intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);

                                currentActivity.Call("startActivity", intentObject);
                            }
                        }
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Renders Camera.main into a 500x800 RGB texture, writes it to ScreenShotName and copies it to
    /// the device gallery. After half a second it plays the camera sound and flash, then hands over
    /// to waitAndPerfectSnap.
    /// </summary>
    IEnumerator takeScreenShot()
    {
        int width = 500;
        int height = 800;
        RenderTexture rt = new RenderTexture(width, height, 24);
        Camera.main.targetTexture = rt;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        Camera.main.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0); //The region of the screen we will capture, in our case I just took it whole.
        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        var bytes = screenShot.EncodeToPNG();
        string screen_name = ScreenShotName(width, height);
        File.WriteAllBytes(screen_name, bytes);

        if (EtceteraAndroid.saveImageToGallery(screen_name, "FDGallery/FD_" + RALVENIXGameConstants.saveImageCounter))
        {
            Debug.Log("Saved");
        }
        else
        {
            Debug.Log("Not Saved");
        }

        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.GetComponent<AudioSource>().loop = false;
        SoundManager.PlaySound(GameSounds.camera);
        // Switching the effect off and on restarts it before the flash animation plays.
        cameraEffect.SetActive(false);
        cameraEffect.SetActive(true);
        anim.Play("camera_flash");
        StartCoroutine(waitAndPerfectSnap());
    }

    /// <summary>
    /// Stores CameraPermissionAdded so SaveImage can tell a first request from a later one, then
    /// asks the system for storage permission.
    /// </summary>
    public void ShowNativePermissionPopup()
    {
        permissionPopup.SetActive(false);
        PlayerPrefs.SetInt("CameraPermissionAdded", 1);
        print("ShowNativePermissionPopup********************");
        EtceteraAndroid.requestPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 575757);
    }

    #region Event Clothes
    public void showCaseYourBrand()
    {
        GameMethods.loadAdditive("PopUp", "showCaseBrand");
    }
    #endregion
    public void onPermissionPopupClosed()
    {
        perfectSnapPanel.SetActive(false);
        permissionPopup.SetActive(false);
    }

    /// <summary>
    /// Shoes and Prop use the lower strip layout, so the popup sits at y -150; other categories use
    /// -22.
    /// </summary>
    public void showTogglePreviewLockPopup()
    {
        if (myEvent.currentCat.ToString() == "Shoes" || myEvent.currentCat.ToString() == "Prop")
        {
            togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -150);
        }
        else
        {
            togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -22);
        }
        togglePreviewLockPopup.TurnOnPopup();
    }
    /// <summary>
    /// Downloads one item image from DownloadableContentURL + "allAssets_v1/" + imageName +
    /// ".png.bytes". On error it logs and stops. On success it saves the bytes to imageLocation,
    /// builds a sprite, gives it to the waiting renderer if one is set, and names it.
    /// </summary>
    public IEnumerator loadIndividualImage()
    {
		Debug.Log("loadIndividualImage: "+RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes");

		WWW load_Outfit = new WWW(RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes");
    
        Debug.Log("LOAD:"+load_Outfit.isDone);
        yield return load_Outfit;
        if (!string.IsNullOrEmpty(load_Outfit.error))
        {
            Debug.Log("LOAD error:" + load_Outfit.error);
            yield break;
        }
        Debug.Log("LOAD:"+load_Outfit.bytes.Length);
        File.WriteAllBytes(ResourceLoader.imageLocation, load_Outfit.bytes);
    
        Texture2D tex = null;

        tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        tex.LoadImage(load_Outfit.bytes);
        ResourceLoader.IndividualImage = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        if (ResourceLoader.spriteRendererForDownloadedImg)
        {
            ResourceLoader.spriteRendererForDownloadedImg.sprite = ResourceLoader.IndividualImage;
        }
        // The sprite name is the last path segment up to its first dot; "Dress/Dress_57" gives
        // "Dress_57".
        string[] k = ResourceLoader.imageName.Split('/');
        
        string fileName = k[k.Length - 1].Split('.')[0];

        ResourceLoader.IndividualImage.name = fileName;

        Debug.Log("IndividualImage.name:::::::::::::::" + ResourceLoader.IndividualImage.name);
        yield return true;
    }

    /// <summary>
    /// Shows a localized message with the balance and MainMenuScript.coinAmount. The German text
    /// also goes through lockedScoreTxt.
    /// </summary>
    public void showPurchaseCoinPopup()
    {
        PurchaseCoinPopup.SetActive(true);
        if (RALVENIXGameConstants.currentLanguage == (int)Language.FRENCH)
        {
            PurchaseCoinText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\n Cet article coûte " + MainMenuScript.coinAmount + " pièces. On dirait que vous n'en avez pas assez!";
        }
        else if(RALVENIXGameConstants.currentLanguage == (int)Language.ENGLISH)
        {
            PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins. \nThis item costs " + MainMenuScript.coinAmount + " coins. Looks like you don't have enough!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.GERMAN)
        {
            lockedScoreTxt.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins. \nDieses Kleidungsstück kostet  " + MainMenuScript.coinAmount + " Münzen. Es sieht so aus, als ob deine Münzen nicht reichen!";
            PurchaseCoinText.text = lockedScoreTxt.text;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.ITALIAN)
        {
            PurchaseCoinText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\n Questo oggetto costa " + MainMenuScript.coinAmount + " monete. Sembra che tu non ne abbia abbastanza!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.SPANISH)
        {
            PurchaseCoinText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n Este objeto cuesta " + MainMenuScript.coinAmount + " monedas. ¡Parece que no tienes suficientes!";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)Language.PORTUGUESE)
        {
            PurchaseCoinText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\n Este item custa " + MainMenuScript.coinAmount + " moedas. Parece que você não tem o suficiente!";
        }
        else
        {
            PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\n This item costs " + MainMenuScript.coinAmount + " coins. Looks like you don't have enough!";
        }
    }
}
