/*
 * Shows the end-of-round comparison between the player's outfit and the opponent's. Start dresses
 * both models: loadPlayerOutfits layers the player's items from InGameScript.instance.myEvent, and
 * loadImageFromTable layers each Table of GameDatas.instance.BotLook[0] onto the Bot-prefixed
 * renderers. While the multiplayer timer still has time left, Awake hides the opponent and the
 * scores and PlayTimer counts down once a second. Once timeRemaining is at or below zero, Update
 * drives showAnimation every frame: it fills the player's bar, then the opponent's, and then
 * setEffectPosition marks the winner. After a delay ShowEndScreen records the result and changes
 * to the score scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System;
using MyGame;

public class CompareScreen : MonoBehaviour
{

    /// <summary>
    /// Renderers for the player's model, one per clothing layer; several categories have alternate
    /// renderers (dress vs hijab dress, pant vs skirt vs stockings, shoes vs long shoes) and the
    /// loaders enable only the one that matches the item's layer category.
    /// </summary>
    public SpriteRenderer stokingPantSprite, propSprite, inGameBG, BotinGameBG, dressSprite, dressHijabSprite, accessoryHijabSprite, topSprite, pantSprite, pantSkirtSprite, shoesSprite, longshoesSprite, bagSprite, hairSprite;

    public SpriteRenderer accessoryBodySprite, accessorySprite, accessoryFaceSprite,beachSprite, jewellerySprite;

    /// <summary>
    /// Base layers shown when no garment covers that area; the loaders disable them once a covering
    /// item has been placed.
    /// </summary>
    public SpriteRenderer inner_top, inner_bottom, default_shoe, default_hair;

    public SpriteRenderer model_face, model_body;

    /// <summary>
    /// Bot-prefixed renderers mirror the player's set one for one and are filled only by
    /// loadImageFromTable from the opponent's Table list.
    /// </summary>
    public SpriteRenderer BotstokingPantSprite, BotpropSprite, BotdressSprite, BotdressHijabSprite, BotaccessoryHijabSprite, BottopSprite, BotpantSprite, BotpantSkirtSprite, BotshoesSprite, BotlongshoesSprite, BotbagSprite, BothairSprite;

    public SpriteRenderer BotaccessoryBodySprite, BotaccessorySprite, BotaccessoryFaceSprite, BotbeachSprite, BotjewellerySprite;

    public SpriteRenderer Botinner_top, Botinner_bottom, Botdefault_shoe,Botdefault_hair;

    public SpriteRenderer Botmodel_face,Botmodel_body,modelEyes,modelLips,botEyes,botLips;

    /// <summary>
    /// type and element are overwritten on every call to Item, and layerCategory is scratch state
    /// reused by each category branch of both loaders, so their values only reflect the last item
    /// processed.
    /// </summary>
    public string type, layerCategory,eventCategory, styleTip,EventName;

    /// <summary>
    /// Set while loading the player's dress and accessory; later steps of loadPlayerOutfits read
    /// them to hide jewellery, hair and accessories, so the dress must be processed before those
    /// steps.
    /// </summary>
    public bool IsHijabApplied, IsHijabDressApplied;

    public int element;

    public Slider playerProgressBar, botProgressBar;

    public Image playerImage, botImage;

    public Text playerScore, botScore, playerName, botName;

    public GameObject buytButtonExpanded;

    public GameObject compareExitPopup, playerLook, botLook;

    /// <summary>
    /// Assigned in Start, not Awake, so other scripts can only reach it after this component's
    /// Start has run.
    /// </summary>
    public static CompareScreen instance;
    /// <summary>
    /// Becomes true once both bars have finished; it turns showAnimation into a no-op so
    /// setEffectPosition and the end-screen coroutine start only once.
    /// </summary>
    public bool scoreDisplayed = false;
    /// <summary>
    /// Keep each bar's glitter effect from being re-activated on every frame after the bar arrives.
    /// </summary>
    public bool opponentGlitterShown = false, playerGlitterShown = false;

    public GameObject effectParent, playerBarAnim, opponentBarAnim, winPatch;

    public GameObject timerAlert, buyLook;

    /// <summary>
    /// Seconds left on the multiplayer timer; zero or below means the comparison may be revealed.
    /// </summary>
    public int timeRemaining = 0;

    public Text timer;
    /// <summary>
    /// Wall-clock time captured when the app loses focus, used to subtract the time spent away when
    /// focus returns.
    /// </summary>
    public DateTime deviceTime;

    /// <summary>
    /// Tracks the buy panel's visibility for ToggleBuyButton; Start hides the panel without
    /// changing this flag.
    /// </summary>
    private bool isButtonExpanded = true;

    void Awake()
    {

        // Analytics: the current event's name, then its position as EventCount parsed as an
        // integer plus one; EventCount must hold a valid integer string or int.Parse throws.
        GAHelper.LogFireBaseEvent("compare_screen", "event_name", InGameScript.instance.EventName, false);
        GAHelper.LogFireBaseEvent("compare_screen", "position", ((int.Parse(GameDatas.instance.EventCount) + 1)), true);

        // Time left = base multiplayer time + time bought by the player − time already spent; e.g.
        // 300 + 60 − 330 leaves 30 seconds to wait.
        timeRemaining = RALVENIXGameConstants.multiplayerTimer + RALVENIXGameConstants.purchasedTime - GameDatas.instance.timeSpent;
        // Purchased time is consumed here, so it is added to only one comparison screen.
        RALVENIXGameConstants.purchasedTime = 0;

        // With time still left, the opponent's look, the buy controls and the player's score stay
        // hidden until PlayTimer reaches zero.
        if (timeRemaining > 0)
        {
            timerAlert.SetActive(true);
            botLook.SetActive(false);
            buytButtonExpanded.SetActive(false);
            buyLook.SetActive(false);
            playerScore.gameObject.SetActive(false);
            // The first tick comes after 0.1 s so the label shows the time almost at once, and
            // later ticks come every second.
            InvokeRepeating("PlayTimer", 0.1f, 1f);
          
        }
        else
        {
            // No wait is needed, so the player's score shows at once; Start leaves this object's
            // active state alone.
            playerScore.gameObject.SetActive(true);
        }

        // Places both glitter effects from the scores before any bar starts to fill.
        handleEffectPos();
    }

    void Update()
    {

        // Runs every frame once the timer is done; showAnimation stops itself through
        // scoreDisplayed, so repeated calls after the end are harmless.
        if (timeRemaining <= 0)
        {
            showAnimation();
        }
    }

    /// <summary>
    /// Flips the expanded buy panel between shown and hidden; the first call after Start shows
    /// nothing because the flag starts true while Start has already hidden the panel.
    /// </summary>
    public void ToggleBuyButton()
    {
        isButtonExpanded = !isButtonExpanded;

        buytButtonExpanded.SetActive(isButtonExpanded);
    }

    /// <summary>
    /// Keeps the countdown tied to real time: losing focus stores the clock, and regaining it
    /// subtracts the whole seconds spent away from timeRemaining.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)  // when application is minimised
    {
        if (!hasFocus)
        {
            deviceTime = System.DateTime.Now;
            return;
        }
        TimeSpan diff = System.DateTime.Now.Subtract(deviceTime);
        // The gap is rounded to whole seconds, e.g. 12.6 s away removes 13 seconds; a result at or
        // below zero lets Update start the animation, and the next PlayTimer tick hides the alert.
        timeRemaining -= Mathf.RoundToInt((float)diff.TotalSeconds);
    }

    /// <summary>
    /// Ticks once per second from InvokeRepeating and updates the countdown label.
    /// </summary>
    void PlayTimer()
    {
        timeRemaining--;

        // The timer stops only after the count passes below zero, so with 1 second left the label
        // shows 00:00 for one tick and the reveal comes on the next; Update already begins the
        // bars when the count reaches 0.
        if (timeRemaining < 0)
        {
            CancelInvoke("PlayTimer");
            timerAlert.SetActive(false);
            playerScore.gameObject.SetActive(true);
            botLook.SetActive(true);
            return;
        }

        // Integer division already drops the remainder, so e.g. 125 seconds gives minutes "02" and
        // seconds "05", shown as 02:05.
        string minutes = Mathf.Floor(timeRemaining / 60).ToString("00");
        string seconds = (timeRemaining % 60).ToString("00");

        timer.text = "剩余时间: " + string.Format("{0}:{1}", minutes, seconds);
    }

    /// <summary>
    /// Bars fill one after the other: the player's bar first, and the opponent's only once the
    /// player's has arrived.
    /// </summary>
    public void showAnimation() // show animation for progress bar
    {

        if (!scoreDisplayed)
        {

            // Lerp with t = 1.5 × deltaTime moves the bar a fixed share of the remaining gap each
            // frame, e.g. at 60 fps about 2.5% of the gap; it never lands exactly on the target,
            // which is why arrival is tested with CeilToInt.
            playerProgressBar.value = Mathf.Lerp(playerProgressBar.value, Mathf.CeilToInt(GameDatas.instance.myCurrentScore), 1.5f * Time.deltaTime);

            // Arrival means the rounded-up bar value reaches the rounded-up score, e.g. 79.01
            // rounds to 80 and matches a score of 80; a score of 0 counts as arrived on the first
            // frame.
            if (!playerGlitterShown && Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore)) // spawn glitter when bar reaces its score
            {
                showGlitter(playerBarAnim);
                playerGlitterShown = true;
            }

            // Slider clamps its value to its range, so each rounded-up score must not exceed the
            // slider's maximum or this test never passes and the sequence stops here.
            if (Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore)) // animate opponents bar
            {
                if (Mathf.CeilToInt(botProgressBar.value) < Mathf.CeilToInt(GameDatas.instance.botScore))
                {
                    botProgressBar.value = Mathf.Lerp(botProgressBar.value, Mathf.CeilToInt(GameDatas.instance.botScore), 1.5f * Time.deltaTime);
                }
                else
                {   
                    // Reached once the opponent's bar has arrived; the glitter, the opponent's
                    // score and the winner marker follow in that order, and scoreDisplayed ends
                    // the sequence.
                    if (!opponentGlitterShown)
                    {
                        showGlitter(opponentBarAnim);
                        opponentGlitterShown = true;
                    }

                    botScore.gameObject.SetActive(true);
                    setEffectPosition();
                    scoreDisplayed = true;
                }

            }

        }
    }

    /// <summary>
    /// Moves each glitter effect along its bar in three score bands, so the sparkle sits roughly
    /// where the bar will stop.
    /// </summary>
    public void handleEffectPos()
    {

        // Bands: above 80, 41 to 80, and anything else (e.g. 35 takes the last offset); the y
        // offset is the same in every band.
        if (GameDatas.instance.myCurrentScore > 80)
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.17f, -3.3f);
        }
        else if (GameDatas.instance.myCurrentScore >= 41 && GameDatas.instance.myCurrentScore <= 80)
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.33f, -3.3f);
        }
        else
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.83f, -3.3f);
        }

        // Same three bands for the opponent, with x offsets on the opponent bar's side.
        if (GameDatas.instance.botScore > 80)
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2.5f, -3.3f);
        }
        else if (GameDatas.instance.botScore >= 41 && GameDatas.instance.botScore <= 80)
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, -3.3f);
        }
        else
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(1.5f, -3.3f);

        }
    }

    /// <summary>
    /// Only a strictly higher opponent score moves the effect to the opponent's side; a tie keeps
    /// it on the player's side, matching ShowEndScreen, which counts a tie as a win.
    /// </summary>
    public void setEffectPosition() // set's effect in the middle of the winner
    {

        if (GameDatas.instance.botScore > GameDatas.instance.myCurrentScore)
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(430f, -190.7f);
        }
        else
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(41.2f, -190.7f);
        }

        winPatch.SetActive(true);

        // Starts the delayed hand-off to ShowEndScreen; scoreDisplayed in the caller keeps this
        // from starting twice.
        StartCoroutine(waitForEndScreen());
    }

    /// <summary>
    /// Shows the buy panel and the buy-look control together.
    /// </summary>
    public void showBuyButton()
    {
        buytButtonExpanded.SetActive(true);
        buyLook.SetActive(true);
    }

    /// <summary>
    /// Waits RALVENIXGameConstants.IdleFocusTime seconds of scaled game time so the result stays on
    /// screen before the scene changes.
    /// </summary>
    IEnumerator waitForEndScreen()
    {
        yield return new WaitForSeconds(RALVENIXGameConstants.IdleFocusTime);
        
        ShowEndScreen();

    }

    /// <summary>
    /// Only activates the effect object; it stays active, and the caller's flags stop it from being
    /// activated again.
    /// </summary>
    public void showGlitter(GameObject effectAnim)   // trigger glitter on bar
    {

        effectAnim.SetActive(true);
    }
		
    // Use this for initialization
    void Start()
    {
        // The buy controls start hidden whether or not Awake already hid them.
        buytButtonExpanded.SetActive(false);
        buyLook.SetActive(false);
        instance = this;

        // The opponent's score is revealed only when showAnimation finishes the opponent's bar.
        botScore.gameObject.SetActive(false);

        // The score is shown out of ten with one decimal, e.g. 87 gives "8.7/10".
        playerScore.text = "Score: " + System.Math.Round(GameDatas.instance.myCurrentScore / 10f, 1) + "/10";

        playerName.text = "你";
        botName.text = SearchOpponent.GetUserName();

        botImage.sprite = SearchOpponent.GetUserImage();
        // The avatar file name is the text after the last '/' of the stored avatar URL, and it is
        // loaded from Application.persistentDataPath; with an empty URL, playerImage keeps its
        // current sprite.
        if (RALVENIXGameConstants.googlePlayerAvatarUrl != string.Empty)
        {
            string filename = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
            playerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + filename);
        }

        // Both faces are cleared, and both bodies use the event's model number, so player and
        // opponent are drawn on the same base model.
        model_face.sprite = null;
        Botmodel_face.sprite = null;
        model_body.sprite = ResourceLoader.Load("All_Character/Model_" + InGameScript.instance.myEvent.Model_No);
        Botmodel_body.sprite = ResourceLoader.Load("All_Character/Model_" + InGameScript.instance.myEvent.Model_No);

        // Models numbered above 3 get the dark lip sprite on both sides; applyPlayersLook runs
        // afterwards and can replace either with a chosen lips item.
        if (InGameScript.instance.myEvent.Model_No > 3)
        {
            modelLips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
            botLips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
        }
            inGameBG.sprite = RALVENIXGameConstants.bgSpt;
            BotinGameBG.sprite = RALVENIXGameConstants.bgSpt;

        // Runs after the base model is set, so clothing layers go on top of the right body and
        // their defaults.
        applyPlayersLook();
        // Tall screens, e.g. 2340 × 1080 gives 2.17, or the isPhoneX flag, enlarge both looks to
        // 5.9 on x and y.
        if ((float)Screen.height / (float)Screen.width >= 2f || RALVENIXGameConstants.isPhoneX)
        {

            playerLook.transform.localScale = Vector2.one * 5.9f;
            botLook.transform.localScale = Vector2.one * 5.9f;
        }
    }

    public void onBackClick()
    {
        compareExitPopup.SetActive(true);
    }

    /// <summary>
    /// Reads the "coins" value for itemID from GameDatas.instance.itemCoinage and returns 0 when
    /// the lookup yields null.
    /// </summary>
    int getUnLockValue(string itemID)
    {
        int unlockCoins = 0;

        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            unlockCoins = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
        }

        return unlockCoins;
    }

    /// <summary>
    /// Replaces purchasableItems with a single-entry array holding the opponent's first look, marks
    /// the access origin as "se_end", and opens the purchase scene additively on top of this one.
    /// </summary>
    public void buyOpponentAssets()
    {
        GameDatas.instance.purchasableItems = new List<Table>[1];

        GameDatas.instance.purchasableItems[0] = GameDatas.instance.BotLook[0];

        RALVENIXGameConstants.BotLookAccessed = "se_end";
        GameMethods.loadAdditive("AssetPurchase", string.Empty);
    }

    /// <summary>
    /// Confirms leaving the comparison: logs analytics, clears every main-menu and click flag, then
    /// sets only the style-event route, so the main menu opens on style events.
    /// </summary>
    public void onClickYes()
    {
        GAHelper.LogFireBaseEvent("home_level", "select", "select_level", false);
        GAHelper.LogFireBaseEvent("home_level", "chapter_name", "style_events", false);
        // EventCount is parsed as an integer here too, and it must hold a valid integer string.
        GAHelper.LogFireBaseEvent("home_level", "level", (int.Parse(GameDatas.instance.EventCount) + 1), false);
        GAHelper.LogFireBaseEvent("home_level", "event_name", ((object)InGameScript.instance.EventName).ToString(), true);

        GAHelper.LogEvent("Select Level", "Tap");
        MainMenuScript.doOpenWinner = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;

        // All click flags are cleared before clickedOnStyleEvent is set again below, so exactly
        // one route flag is left set.
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;

        MainMenuScript.fromIngame = true;
        GameDatas.instance.onlineContest = true;
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public void onClickNo()
    {   
        compareExitPopup.SetActive(false);
        
    }

    public void onCloseClick(GameObject currentPanel)
    {
        currentPanel.SetActive(false);
    }

    /// <summary>
    /// Dresses the player first and then the opponent; an exception from any item (for example a
    /// file name whose number does not parse) is logged and skips all items after it, but the
    /// opponent's score text below is still set.
    /// </summary>
    public void applyPlayersLook()
    {
        try
        {
            loadPlayerOutfits();

            // Only the first look in BotLook is shown; each Table goes to the renderer for its
            // category.
            foreach (Table t in GameDatas.instance.BotLook[0])
            {
                loadImageFromTable(t);
            }
            Debug.Log("End");
        }
        catch (Exception e)
        {

            Debug.Log("ERROR:" + e);

        }
        // Score out of ten with one decimal, e.g. 64 gives "6.4/10"; it stays hidden until
        // showAnimation reveals it.
        botScore.text = "得分: " + System.Math.Round(GameDatas.instance.botScore / 10f, 1) + "/10";

    }

    /// <summary>
    /// Places one opponent item. The file name is the text after the last '/', split on '_': e.g.
    /// "dress_12" gives type "dress" and number 12, and the number must parse as an integer or
    /// int.Parse throws. Numbers up to the category's count constant load through
    /// ResourceLoader.Load, higher ones through loadPersistantFile. Categories not listed in the
    /// switch are ignored.
    /// </summary>
    void loadImageFromTable(Table t)
    {

        Debug.Log("Table Category : " + t.getCategory() + " : " + t.getImagePath());
        switch (t.getCategory())
        {
            case MyGame.Category.Dress:
                string path = t.getImagePath();

                if (path != null)
                {
                    string fileName = path.Substring(path.LastIndexOf("/") + 1);
                    String[] str1Array = fileName.Split((new string[] { "_" }), StringSplitOptions.None);
                    // The layer category is looked up through InGameScript.instance.Item, not this
                    // class's Item, and for dresses it decides the sorting order: 0 for stockings
                    // so the dress sits under other layers, 7 otherwise.
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                    if (layerCategory == "stockings")
                    {
                        BotdressSprite.sortingOrder = 0;
                    }
                    else
                    {
                        BotdressSprite.sortingOrder = 7;
                    }
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        BotdressSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        // When this load yields no sprite, the opponent wears the player's dress
                        // sprite, and fileName switches to that sprite's name so its coordinates
                        // are looked up for the copied sprite.
                        BotdressSprite.sprite = ResourceLoader.loadPersistantFile(path, BotdressSprite);
                        if (BotdressSprite.sprite == null)
                        {
                            BotdressSprite.sprite = dressSprite.sprite;
                            Debug.Log("fileName::::::::::::::::::::" + fileName);

                            fileName = dressSprite.sprite.name;
                            Debug.Log("fileName::::::::::::::::::::" + fileName);
                        }
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    // getCoord and getScale index dressCords without checks, so they are only
                    // called when an entry exists; without one, the renderer keeps its previous
                    // position and scale.
                    if (GameDatas.instance.dressCords[fileName] != null)
                    {
                        BotdressSprite.transform.localPosition = getCoord(fileName);
                        BotdressSprite.transform.localScale = getScale(fileName);
                    }
                    // The inner top and bottom are hidden only when a dress sprite actually ended
                    // up on the renderer.
                    if (BotdressSprite.sprite != null)
                    {

                        Botinner_top.enabled = false;
                        Botinner_bottom.enabled = false;
                    }
                }

                break;
            case MyGame.Category.Top:
                string path1 = t.getImagePath();

                if (path1 != null)
                {
                    string fileName1 = path1.Substring(path1.LastIndexOf("/") + 1);
                    String[] str1Array = fileName1.Split((new string[] { "_" }),
                    StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.topCount)
                    {
                        BottopSprite.sprite = ResourceLoader.Load(path1);
                    }
                    else
                    {
                        // Same fallback as the dress: an empty load copies the player's top and
                        // uses its name as the coordinate key.
                        BottopSprite.sprite = ResourceLoader.loadPersistantFile(path1, BottopSprite);
                        if (BottopSprite.sprite == null)
                        {
                            BottopSprite.sprite = topSprite.sprite;
                            fileName1 = topSprite.sprite.name;
                        }
                    }
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName1] != null)
                    {
                        BottopSprite.transform.localPosition = getCoord(fileName1);
                        BottopSprite.transform.localScale = getScale(fileName1);
                    }
                    // Only the inner top is hidden, since a top leaves the bottom layer visible.
                    if (BottopSprite.sprite != null)
                    {
                        Botinner_top.enabled = false;
                    }
                }
                break;
            case MyGame.Category.Pant:
                string path2 = t.getImagePath();

                if (path2 != null)
                {
                    string fileName2 = path2.Substring(path2.LastIndexOf("/") + 1);
                    String[] str1Array = fileName2.Split((new string[] { "_" }),
                    StringSplitOptions.None);

                    // Picks one of three renderers: "bottom" uses the pant renderer, "stockings"
                    // the stocking renderer, and any other category the skirt renderer; unlike
                    // loadPlayerOutfits, the unnamed case here goes to the skirt.
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                    Debug.Log("Layer Category : " + layerCategory);
                    if (layerCategory == "bottom")
                    {

                        BotpantSprite.enabled = true;
                        BotpantSkirtSprite.enabled = false;
                        BotstokingPantSprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                        {
                            BotpantSprite.sprite = ResourceLoader.Load(path2);
                        }
                        else
                        {
                            BotpantSprite.sprite = ResourceLoader.loadPersistantFile(path2, BotpantSprite);
                            if (BotpantSprite.sprite == null)
                            {
                                BotpantSprite.sprite = pantSprite.sprite;
                                fileName2 = pantSprite.sprite.name;
                            }
                        }

                    }
                    else if (layerCategory == "stockings")
                    {

                        BotstokingPantSprite.enabled = true;
                        BotpantSkirtSprite.enabled = false;
                        BotpantSprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                        {
                            BotstokingPantSprite.sprite = ResourceLoader.Load(path2);
                        }
                        else
                        {
                            // Unlike the other branches, an empty load here does not fall back to
                            // the player's sprite.
                            BotstokingPantSprite.sprite = ResourceLoader.loadPersistantFile(path2, pantSprite);
                        }
                    }
                    else
                    {
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                        {
                            BotpantSkirtSprite.sprite = ResourceLoader.Load(path2);
                        }
                        else
                        {
                            BotpantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(path2, BotpantSkirtSprite);
                            if (BotpantSkirtSprite.sprite == null)
                            {
                                BotpantSkirtSprite.sprite = pantSkirtSprite.sprite;
                                fileName2 = pantSkirtSprite.sprite.name;
                            }
                        }
                        BotpantSprite.enabled = false;
                        BotpantSkirtSprite.enabled = true;
                        BotstokingPantSprite.enabled = false;
                    }

                    // Coordinates go to all three pant renderers, so whichever one is enabled is
                    // placed correctly.
                    if (GameDatas.instance.dressCords[fileName2] != null)
                    {
                        BotpantSprite.transform.localPosition = getCoord(fileName2);
                        BotpantSprite.transform.localScale = getScale(fileName2);
                        BotpantSkirtSprite.transform.localPosition = getCoord(fileName2);
                        BotpantSkirtSprite.transform.localScale = getScale(fileName2);
                        BotstokingPantSprite.transform.localPosition = getCoord(fileName2);
                        BotstokingPantSprite.transform.localScale = getScale(fileName2);

                    }
                    Debug.Log((BotpantSprite.sprite != null) + " : " + BotpantSprite.enabled + (BotpantSkirtSprite.sprite != null) + " : " + BotpantSkirtSprite.enabled);
                    // The inner bottom is hidden only when the pant or skirt renderer is both
                    // enabled and filled; a stocking item leaves it showing.
                    if (BotpantSprite.sprite != null && BotpantSprite.enabled)
                        Botinner_bottom.enabled = false;

                    if (BotpantSkirtSprite.sprite != null && BotpantSkirtSprite.enabled)
                    {
                        Botinner_bottom.enabled = false;
                    }
                }

                break;
            case MyGame.Category.Shoes:
                string path3 = t.getImagePath();
                if (path3 != null)
                {
                    string fileName3 = path3.Substring(path3.LastIndexOf("/") + 1);
                    String[] str1Array = fileName3.Split((new string[] { "_" }), StringSplitOptions.None);
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                    // "longshoes" uses the long-shoe renderer; every other category uses the
                    // regular shoe renderer, and the other renderer is disabled.
                    if (layerCategory == "longshoes")
                    {
                        BotlongshoesSprite.enabled = true;
                        BotshoesSprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.shoesCount)
                        {
                            BotlongshoesSprite.sprite = ResourceLoader.Load(path3);
                        }
                        else
                        {
                            BotlongshoesSprite.sprite = ResourceLoader.loadPersistantFile(path3, BotlongshoesSprite);
                        }
                    }
                    else
                    {
                        BotlongshoesSprite.enabled = false;
                        BotshoesSprite.enabled = true;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.shoesCount)
                        {
                            BotshoesSprite.sprite = ResourceLoader.Load(path3);
                        }
                        else
                        {
                            BotshoesSprite.sprite = ResourceLoader.loadPersistantFile(path3, BotshoesSprite);
                        }

                    }

                    if (GameDatas.instance.dressCords[fileName3] != null)
                    {
                        BotshoesSprite.transform.localPosition = getCoord(fileName3);
                        BotshoesSprite.transform.localScale = getScale(fileName3);
                        BotlongshoesSprite.transform.localPosition = getCoord(fileName3);
                        BotlongshoesSprite.transform.localScale = getScale(fileName3);
                    }

                    // The default shoe is hidden when the enabled shoe renderer has a sprite.
                    if (BotshoesSprite.sprite != null && BotshoesSprite.enabled)
                        Botdefault_shoe.enabled = false;

                    if (BotlongshoesSprite.sprite != null && BotlongshoesSprite.enabled)
                    {
                        Botdefault_shoe.enabled = false;
                    }
                }
                break;
            case MyGame.Category.Bag:
                string path4 = t.getImagePath();
                if (path4 != null)
                {
                    string fileName4 = path4.Substring(path4.LastIndexOf("/") + 1);
                    String[] str1Array = fileName4.Split((new string[] { "_" }), StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.bagCount)
                    {
                        BotbagSprite.sprite = ResourceLoader.Load(path4);
                    }
                    else
                    {
                        BotbagSprite.sprite = ResourceLoader.loadPersistantFile(path4, BotbagSprite);
                    }
                    // Bags need no layer choice; the category lookup only updates layerCategory.
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName4] != null)
                    {
                        BotbagSprite.transform.localPosition = getCoord(fileName4);
                        BotbagSprite.transform.localScale = getScale(fileName4);
                    }
                }
                break;
            case MyGame.Category.Hair:
                string path5 = t.getImagePath();
                if (path5 != null)
                {
                    string fileName5 = path5.Substring(path5.LastIndexOf("/") + 1);
                    String[] str1Array = fileName5.Split((new string[] { "_" }), StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.hairCount)
                    {
                        BothairSprite.sprite = ResourceLoader.Load(path5);
                    }
                    else
                    {
                        BothairSprite.sprite = ResourceLoader.loadPersistantFile(path5, BothairSprite);
                    }
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName5] != null)
                    {
                        BothairSprite.transform.localPosition = getCoord(fileName5);
                        BothairSprite.transform.localScale = getScale(fileName5);
                    }
                    // The default hair is hidden whenever a hair item has a path, even if its load
                    // produced no sprite.
                    Botdefault_hair.enabled = false;
                }
                break;
            case MyGame.Category.Accessory:
                string path6 = t.getImagePath();

                if (path6 != null)
                {
                    string fileName6 = path6.Substring(path6.LastIndexOf("/") + 1);
                    String[] str1Array = fileName6.Split((new string[] { "_" }), StringSplitOptions.None);
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    // Three-way split: "headaccessory" and "bodyaccessory" get their own
                    // renderers, and any other category uses the general accessory renderer;
                    // exactly one of the three is left enabled.
                    if (layerCategory == "headaccessory")
                    {
                        BotaccessoryFaceSprite.enabled = true;
                        BotaccessorySprite.enabled = false;
                        BotaccessoryBodySprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessoryFaceSprite.sprite = ResourceLoader.Load(path6);
                        }
                        else
                        {
                            BotaccessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path6, BotaccessoryFaceSprite);
                        }
                    }
                    else if (layerCategory == "bodyaccessory")
                    {
                        BotaccessoryFaceSprite.enabled = false;
                        BotaccessorySprite.enabled = false;
                        BotaccessoryBodySprite.enabled = true;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessoryBodySprite.sprite = ResourceLoader.Load(path6);
                        }
                        else
                        {
                            BotaccessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path6, BotaccessoryBodySprite);
                        }
                    }
                    else
                    {
                        BotaccessoryFaceSprite.enabled = false;
                        BotaccessorySprite.enabled = true;
                        BotaccessoryBodySprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessorySprite.sprite = ResourceLoader.Load(path6);
                        }
                        else
                        {
                            BotaccessorySprite.sprite = ResourceLoader.loadPersistantFile(path6, BotaccessorySprite);

                        }
                    }


                    // Coordinates go to all three accessory renderers, so the enabled one is
                    // placed whichever it is.
                    if (GameDatas.instance.dressCords[fileName6] != null)
                    {
                        BotaccessoryFaceSprite.transform.localPosition = getCoord(fileName6);
                        BotaccessoryFaceSprite.transform.localScale = getScale(fileName6);
                        BotaccessorySprite.transform.localPosition = getCoord(fileName6);
                        BotaccessorySprite.transform.localScale = getScale(fileName6);
                        BotaccessoryBodySprite.transform.localPosition = getCoord(fileName6);
                        BotaccessoryBodySprite.transform.localScale = getScale(fileName6);
                    }
                }


                break;
            case MyGame.Category.Beach:
                string path7 = t.getImagePath();
                if (path7 != null)
                {
                    string fileName7 = path7.Substring(path7.LastIndexOf("/") + 1);
                    String[] str1Array = fileName7.Split((new string[] { "_" }), StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.beachCount)
                    {
                        BotbeachSprite.sprite = ResourceLoader.Load(path7);
                    }
                    else
                    {
                        BotbeachSprite.sprite = ResourceLoader.loadPersistantFile(path7, BotbeachSprite);
                        // Same fallback as the dress: an empty load copies the player's beach item
                        // and uses its name for coordinates.
                        if (BotbeachSprite.sprite == null)
                        {
                            BotbeachSprite.sprite = beachSprite.sprite;
                            fileName7 = beachSprite.sprite.name;
                        }
                    }
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName7] != null)
                    {
                        BotbeachSprite.transform.localPosition = getCoord(fileName7);
                        BotbeachSprite.transform.localScale = getScale(fileName7);
                    }

                    // A beach item covers both inner layers, so both are hidden once it has a
                    // sprite.
                    if (BotbeachSprite.sprite != null)
                    {
                        Botinner_top.enabled = false;
                        Botinner_bottom.enabled = false;
                    }
                }
                break;
            case MyGame.Category.Jewellery:

                string path8 = t.getImagePath();
                if (path8 != null)
                {
                    string fileName8 = path8.Substring(path8.LastIndexOf("/") + 1);
                    String[] str1Array = fileName8.Split((new string[] { "_" }), StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.jewelleryCount)
                    {
                        BotjewellerySprite.sprite = ResourceLoader.Load(path8);
                    }
                    else
                    {
                        BotjewellerySprite.sprite = ResourceLoader.loadPersistantFile(path8, BotjewellerySprite);
                    }
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName8] != null)
                    {
                        BotjewellerySprite.transform.localPosition = getCoord(fileName8);
                        BotjewellerySprite.transform.localScale = getScale(fileName8);
                    }
                }
                break;
            case MyGame.Category.Prop:

                string path9 = t.getImagePath();
                if (path9 != null)
                {
                    string fileName9 = path9.Substring(path9.LastIndexOf("/") + 1);
                    String[] str1Array = fileName9.Split((new string[] { "_" }), StringSplitOptions.None);
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.propCount)
                    {
                        BotpropSprite.sprite = ResourceLoader.Load(path9);
                    }
                    else
                    {
                        BotpropSprite.sprite = ResourceLoader.loadPersistantFile(path9, BotpropSprite);
                    }
                    layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotpropSprite.transform.localPosition = getCoord(fileName9);
                        BotpropSprite.transform.localScale = getScale(fileName9);
                    }
                }
                break;
            // The braces give this case its own scope, so the Lips case can declare variables with
            // the same names.
            case Category.Eyes:
                {
                    string path10 = t.getImagePath();
                    if (path10 != null)
                    {
                        string fileName10 = path10.Substring(path10.LastIndexOf("/") + 1);
                        String[] str1Array = fileName10.Split((new string[] { "_" }), StringSplitOptions.None);
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.propCount)
                        {
                            botEyes.sprite = ResourceLoader.Load(path10);
                        }
                        else
                        {
                            // The load is passed BotpropSprite as its renderer while the result is
                            // assigned to botEyes.
                            botEyes.sprite = ResourceLoader.loadPersistantFile(path10, BotpropSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                        if (GameDatas.instance.dressCords[fileName10] != null)
                        {
                            botEyes.transform.localPosition = getCoord(fileName10);
                            botEyes.transform.localScale = getScale(fileName10);
                        }
                    }
                    break;
                }
            case Category.Lips:
                {
                    string path10 = t.getImagePath();
                    if (path10 != null)
                    {
                        string fileName10 = path10.Substring(path10.LastIndexOf("/") + 1);
                        String[] str1Array = fileName10.Split((new string[] { "_" }), StringSplitOptions.None);
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.propCount)
                        {
                            botLips.sprite = ResourceLoader.Load(path10);
                        }
                        else
                        {
                            // As with the eyes, the load is passed BotpropSprite while the result
                            // goes to botLips.
                            botLips.sprite = ResourceLoader.loadPersistantFile(path10, BotpropSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                        if (GameDatas.instance.dressCords[fileName10] != null)
                        {
                            botLips.transform.localPosition = getCoord(fileName10);
                            botLips.transform.localScale = getScale(fileName10);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Returns the layer category text for item n of type t from GameDatas.LayerXML. e.g. ("dress",
    /// 12) reads "dress&gt;0&gt;item12&gt;0&gt;category&gt;0&gt;_text". It returns an empty string
    /// for n = −1 or when the stored text is empty, and it also overwrites the element and type
    /// fields.
    /// </summary>
    public string Item(int n, string t = "")
    {
        element = n;
        type = t;
        if (element == -1)
        {
            return string.Empty;
        }
        else if (GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text").Length >= 1)
        {
            return GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text");
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds a local position from the item's x_pos and y_pos with z = 0; callers must first check
    /// that dressCords has an entry for fileName.
    /// </summary>
    public Vector3 getCoord(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0.0f);
    }

    /// <summary>
    /// Uniform scale: the same "scale" value on x and y, and z is kept at 1.
    /// </summary>
    public Vector3 getScale(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1.0f);
    }

    /// <summary>
    /// Dresses the player's model from the current event, one category after another, in a fixed
    /// order. Dress sets IsHijabDressApplied and Accessory sets IsHijabApplied, and Jewellery plus
    /// the final hair and accessory pass read both flags, so the order must stay. An item number of
    /// 0 means nothing is worn in that category and the category is skipped.
    /// </summary>
    public void loadPlayerOutfits()
    {

        ResourceLoader RL = new ResourceLoader();
        string path = InGameScript.instance.myEvent.getPath(Category.Dress);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            // Number 0 means no dress; the category lookup and the loading are skipped.
            if (!int.Parse(str1Array[1]).Equals(0))
            {
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                // A "hijab" dress goes on its own renderer and sets the flag that later hides hair
                // and jewellery and clears accessories.
                if (layerCategory == "hijab")
                {

                    IsHijabDressApplied = true;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressHijabSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, dressHijabSprite);
                    }
                    dressSprite.enabled = false;
                    dressHijabSprite.enabled = true;

                }
                else if (layerCategory == "stockings")
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;
                    // Stockings go to sorting order −20, under the other garments; any other dress
                    // uses −13.
                    dressSprite.sortingOrder = -20;

                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
                    }
                }
                else
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;
                    dressSprite.sortingOrder = -13;

                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
                    }
                }

                // Coordinates go to both dress renderers, and the inner top and bottom are hidden
                // only when the dress has a coordinate entry.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    dressHijabSprite.transform.localPosition = getCoord(fileName);
                    dressHijabSprite.transform.localScale = getScale(fileName);
                    dressSprite.transform.localPosition = getCoord(fileName);
                    dressSprite.transform.localScale = getScale(fileName);

                    inner_top.enabled = false;
                    inner_bottom.enabled = false;
                }
                // ClearSprite is called on the local ResourceLoader after each category's load.
                RL.ClearSprite();
            }
        }

        path = InGameScript.instance.myEvent.getPath(Category.Top);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.topCount)
                {
                    topSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    topSprite.sprite = ResourceLoader.loadPersistantFile(path, topSprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    topSprite.transform.localPosition = getCoord(fileName);
                    topSprite.transform.localScale = getScale(fileName);
                }

                // A top hides only the inner top, leaving the inner bottom to the pant step.
                inner_top.enabled = false;
                RL.ClearSprite();
            }
        }

        path = InGameScript.instance.myEvent.getPath(Category.Pant);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            // Here the category is looked up before the zero check, so a number of 0 still queries
            // LayerXML, even though nothing is loaded.
            layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                // "skirt" and "stockings" get their own renderers; any other category goes to the
                // pant renderer, and the other two are disabled.
                if (layerCategory == "skirt")
                {
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSkirtSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSkirtSprite);
                    }
                    pantSprite.enabled = false;
                    pantSkirtSprite.enabled = true;
                    stokingPantSprite.enabled = false;
                }
                else if (layerCategory == "stockings")
                {
                    stokingPantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    pantSprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        stokingPantSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        // The stocking load is passed pantSprite as its renderer while the result
                        // goes to stokingPantSprite.
                        stokingPantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);
                    }
                }
                else
                {
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    stokingPantSprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        pantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);
                    }
                }
                RL.ClearSprite();
                // All three pant renderers receive the same position and scale; the stocking lines
                // compute the same values as getCoord and getScale.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    pantSprite.transform.localPosition = getCoord(fileName);
                    pantSprite.transform.localScale = getScale(fileName);
                    pantSkirtSprite.transform.localPosition = getCoord(fileName);
                    pantSkirtSprite.transform.localScale = getScale(fileName);
                    stokingPantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0.0f);
                    stokingPantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1.0f);
                }
                // The inner bottom is hidden for any pant item, even when no coordinates were
                // found.
                inner_bottom.enabled = false;
            }
        }

        path = InGameScript.instance.myEvent.getPath(Category.Shoes);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                // "longshoes" uses the long-shoe renderer and every other category the regular
                // one; the default shoe is hidden either way.
                if (layerCategory == "longshoes")
                {
                    longshoesSprite.enabled = true;
                    shoesSprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        longshoesSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        longshoesSprite.sprite = ResourceLoader.loadPersistantFile(path, longshoesSprite);
                    }
                }
                else
                {
                    longshoesSprite.enabled = false;
                    shoesSprite.enabled = true;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        shoesSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        shoesSprite.sprite = ResourceLoader.loadPersistantFile(path, shoesSprite);
                    }

                }


                RL.ClearSprite();
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    shoesSprite.transform.localPosition = getCoord(fileName);
                    shoesSprite.transform.localScale = getScale(fileName);
                    longshoesSprite.transform.localPosition = getCoord(fileName);
                    longshoesSprite.transform.localScale = getScale(fileName);
                }
                default_shoe.enabled = false;
            }
        }

        path = InGameScript.instance.myEvent.getPath(Category.Bag);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.bagCount)
                {
                    bagSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    bagSprite.sprite = ResourceLoader.loadPersistantFile(path, bagSprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    bagSprite.transform.localPosition = getCoord(fileName);
                    bagSprite.transform.localScale = getScale(fileName);
                }
            }
            // For bags, ClearSprite runs even when the item number is 0, because the call sits
            // outside the zero check.
            RL.ClearSprite();
        }

        path = InGameScript.instance.myEvent.getPath(Category.Hair);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.hairCount)
                {
                    hairSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    hairSprite.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    hairSprite.transform.localPosition = getCoord(fileName);
                    hairSprite.transform.localScale = getScale(fileName);
                }
                // The default hair is hidden once a hair item is loaded; the final pass below
                // decides again from hairSprite and the hijab flags.
                default_hair.enabled = false;
            }
            RL.ClearSprite();
        }

        path = InGameScript.instance.myEvent.getPath(Category.Eyes);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                // Eyes and lips are compared with hairCount, and their loads pass hairSprite as
                // the renderer.
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.hairCount)
                {
                    modelEyes.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    modelEyes.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    modelEyes.transform.localPosition = getCoord(fileName);
                    modelEyes.transform.localScale = getScale(fileName);
                }
            }
            RL.ClearSprite();
        }

        path = InGameScript.instance.myEvent.getPath(Category.Lips);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.hairCount)
                {
                    modelLips.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    modelLips.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    modelLips.transform.localPosition = getCoord(fileName);
                    modelLips.transform.localScale = getScale(fileName);
                }
            }
            RL.ClearSprite();
        }

        path = InGameScript.instance.myEvent.getPath(Category.Accessory);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            print(str1Array[0] + "JDJJDJDJJDJD::::" + str1Array[1]);
            // As with pants, the category is looked up before the zero check here.
            layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (layerCategory == "headaccessory")
                {

                    // With a hijab dress on, a head accessory is loaded into the hijab accessory
                    // renderer, but all four accessory renderers stay disabled, so it is not
                    // shown.
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }
                    }
                    else
                    {
                        // Without a hijab dress, a head accessory turns off any earlier hijab
                        // state and shows only the face accessory renderer.
                        IsHijabApplied = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = true;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryFaceSprite);
                        }
                    }
                }
                else if (layerCategory == "bodyaccessory")
                {

                    // Body accessories follow the same rule: hidden in the hijab renderer under a
                    // hijab dress, shown on the body renderer otherwise.
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }
                    }
                    else
                    {
                        IsHijabApplied = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryBodySprite.enabled = true;
                        if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryBodySprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryBodySprite);
                        }
                    }
                }
                else if (layerCategory == "hijab")
                {
                    // A "hijab" accessory sets IsHijabApplied, which later hides jewellery and
                    // hair.
                    IsHijabApplied = true;
                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                    }
                }
                else if (IsHijabDressApplied)
                {
                    IsHijabApplied = false;
                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                    }
                }
                else
                {
                    IsHijabApplied = false;
                    accessoryFaceSprite.enabled = false;
                    accessoryHijabSprite.enabled = false;
                    accessorySprite.enabled = true;
                    accessoryBodySprite.enabled = false;
                    if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessorySprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        accessorySprite.sprite = ResourceLoader.loadPersistantFile(path, accessorySprite);

                    }
                }
                print("fileName Dress:::::::::::::::" + fileName);
                // Coordinates go to all four accessory renderers, so whichever is enabled is
                // placed.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    accessoryHijabSprite.transform.localPosition = getCoord(fileName);
                    accessoryHijabSprite.transform.localScale = getScale(fileName);
                    accessoryFaceSprite.transform.localPosition = getCoord(fileName);
                    accessoryFaceSprite.transform.localScale = getScale(fileName);
                    accessorySprite.transform.localPosition = getCoord(fileName);
                    accessorySprite.transform.localScale = getScale(fileName);
                    accessoryBodySprite.transform.localPosition = getCoord(fileName);
                    accessoryBodySprite.transform.localScale = getScale(fileName);
                }
                RL.ClearSprite();
            }

        }
       
    
        
        path = InGameScript.instance.myEvent.getPath(Category.Beach);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);
            print(str1Array[0] + "JDJJDJDJJDJD::::" + str1Array[1]);
            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.beachCount)
                {
                    beachSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    beachSprite.sprite = ResourceLoader.loadPersistantFile(path, beachSprite);

                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                print("fileName Dress:::::::::::::::" + fileName);
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    beachSprite.transform.localPosition = getCoord(fileName);
                    beachSprite.transform.localScale = getScale(fileName);
                }

                // A beach item hides both inner layers, like a dress.
                inner_top.enabled = false;
                inner_bottom.enabled = false;
            }
            RL.ClearSprite();
        }
        path = InGameScript.instance.myEvent.getPath(Category.Jewellery);

        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                // Jewellery is loaded in every case but shown only when neither hijab flag is set;
                // IsHijabApplied is changed only by the accessory step, so with no accessory it
                // keeps its earlier value.
                if (IsHijabApplied||IsHijabDressApplied)
                {
                    jewellerySprite.enabled = false; 
                }
                else
                {
                    jewellerySprite.enabled = true;
                }
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.jewelleryCount)
                {
                    jewellerySprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    jewellerySprite.sprite = ResourceLoader.loadPersistantFile(path, jewellerySprite);
                }
                layerCategory = Item(int.Parse(str1Array[1]), str1Array[0].ToLower());
                print("fileName Dress:::::::::::::::" + fileName);
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0.0f);
                    jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1.0f);

                }
            }
            RL.ClearSprite();

        }


        path = InGameScript.instance.myEvent.getPath(Category.Prop);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            String[] str1Array = fileName.Split((new string[] { "_" }),
            StringSplitOptions.None);

            if (!int.Parse(str1Array[1]).Equals(0))
            {
                if (int.Parse(str1Array[1]) <= RALVENIXGameConstants.propCount)
                {
                    propSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    propSprite.sprite = ResourceLoader.loadPersistantFile(path, propSprite);
                }
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0.0f);
                    propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1.0f);
                }
            }
            RL.ClearSprite();
        }
        // Final pass: any hijab hides both the hair item and the default hair; otherwise the hair
        // renderer is enabled, and the default hair shows only when no hair sprite was loaded.
        if (IsHijabApplied || IsHijabDressApplied)
        {
            default_hair.enabled = false;
            hairSprite.enabled = false;
        }
        else
        {
            hairSprite.enabled = true;
            if (hairSprite.sprite != null) { default_hair.enabled = false; }
            else { default_hair.enabled = true; }
        }
        // A hijab dress clears every accessory sprite, including any loaded above, so no accessory
        // is drawn over it.
        if (IsHijabDressApplied)
        {
            accessorySprite.sprite = null;
            accessoryBodySprite.sprite = null;
            accessoryFaceSprite.sprite = null;
            accessoryHijabSprite.sprite = null;
        }
        
    }

    /// <summary>
    /// Reads the file's bytes into a texture and wraps the whole texture in a sprite with a centre
    /// pivot; it returns null when the file does not exist.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {

        Texture2D tex = null;
        byte[] fileData;

        if (File.Exists(filePath))
        {
            fileData = File.ReadAllBytes(filePath);
            // The 2 × 2 size is only a starting value; LoadImage resizes the texture to the
            // decoded image.
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); // overwrites width and height with the image
        }

        if (tex)
        {

            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        }

        return null;
    }

    /// <summary>
    /// Records the round: counts participation unless the event is marked cracked, passes the score
    /// out of ten to levelComplete (e.g. 87 gives 8.7) and adds it to the running multiplayer
    /// total.
    /// </summary>
    public void ShowEndScreen()
    {
        if (!InGameScript.instance.myEvent.isCracked)
        {
            RALVENIXGameConstants.EventsParticipated++;
        }

        InGameScript.instance.myEvent.levelComplete(GameDatas.instance.myCurrentScore / 10.0f);
        RALVENIXGameConstants.totalMultiplayerScore += GameDatas.instance.myCurrentScore / 10.0f;

        // Both events are reset to their defaults before leaving, so the next round starts without
        // these looks applied.
        InGameScript.instance.myEvent.setBackToDefault();
        InGameScript.instance.botEvent.setBackToDefault();
        // A tie counts as a win, in line with setEffectPosition placing the winner effect on the
        // player's side.
        if (GameDatas.instance.myCurrentScore >= GameDatas.instance.botScore) RALVENIXGameConstants.TotalMultiplayerWin++;
        GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");
    }

}
