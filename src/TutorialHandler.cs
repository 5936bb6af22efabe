/*
 * Drives a six-step tutorial plus a final screen, showing one panel at a time and logging every
 * step to analytics. Start picks the phone or tablet sprite set through DeviceSize and sizes each
 * panel to its sprite. OnEnable hides the banner, marks the tutorial visible and resets to the
 * first panel. Each panelNTapped method activates the next panel, deactivates the current one, and
 * logs the tap on the old step and the showing of the new one; panel5Tapped hands over to
 * finalScreen. Both exits, finalPressed and skipPressed, clear the visibility flag and unload the
 * additive Tutorial scene.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public class TutorialHandler : MonoBehaviour
{

    /// <summary>
    /// The logs number the panels 1–6 in declaration order, so panel3_1 is step 4, panel4 is step
    /// 5, panel5 is step 6, and finalScreen is step 7.
    /// </summary>
    public GameObject panel1;
    public GameObject panel2;
    public GameObject panel3;
    public GameObject panel3_1;
    public GameObject panel4;
    public GameObject panel5;
    public GameObject finalScreen;

    public GameObject mainScreen;

    /// <summary>
    /// Each array needs at least six sprites, one per panel in field order; left at these empty
    /// defaults, Start throws IndexOutOfRangeException.
    /// </summary>
    public Sprite[] iPadSprites = new Sprite[0];
    public Sprite[] iPhoneSprites = new Sprite[0];

    /// <summary>
    /// Set on every Awake with no duplicate check, so it refers to the most recently awakened
    /// handler.
    /// </summary>
    public static TutorialHandler instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // DeviceSize.isPhone chooses the set: phones get iPhoneSprites, and every other device
        // gets iPadSprites.
        if (!DeviceSize.isPhone())
        {
            resetForiPad();
        }
        else
        {
            resetForiPhone();
        }
    }

    void resetForiPad()
    {
        panel1.GetComponent<Image>().sprite = iPadSprites[0];
        // SetNativeSize resizes each panel to its new sprite's pixel size, so the two sets may use
        // different dimensions.
        panel1.GetComponent<Image>().SetNativeSize();

        panel2.GetComponent<Image>().sprite = iPadSprites[1];
        panel2.GetComponent<Image>().SetNativeSize();

        panel3.GetComponent<Image>().sprite = iPadSprites[2];
        panel3.GetComponent<Image>().SetNativeSize();

        panel3_1.GetComponent<Image>().sprite = iPadSprites[3];
        panel3_1.GetComponent<Image>().SetNativeSize();

        panel4.GetComponent<Image>().sprite = iPadSprites[4];
        panel4.GetComponent<Image>().SetNativeSize();

        panel5.GetComponent<Image>().sprite = iPadSprites[5];
        panel5.GetComponent<Image>().SetNativeSize();
    }

    void resetForiPhone()
    {
        panel1.GetComponent<Image>().sprite = iPhoneSprites[0];
        panel1.GetComponent<Image>().SetNativeSize();

        panel2.GetComponent<Image>().sprite = iPhoneSprites[1];
        panel2.GetComponent<Image>().SetNativeSize();

        panel3.GetComponent<Image>().sprite = iPhoneSprites[2];
        panel3.GetComponent<Image>().SetNativeSize();

        panel3_1.GetComponent<Image>().sprite = iPhoneSprites[3];
        panel3_1.GetComponent<Image>().SetNativeSize();

        panel4.GetComponent<Image>().sprite = iPhoneSprites[4];
        panel4.GetComponent<Image>().SetNativeSize();

        panel5.GetComponent<Image>().sprite = iPhoneSprites[5];
        panel5.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// Runs on every enable, so reopening the tutorial always restarts at panel 1 and hides
    /// mainScreen when one is assigned.
    /// </summary>
    void OnEnable()
    {
        RALVENIXGameConstants.tutorialVisible = true;
        // The banner stays hidden until finalPressed turns it back on.
        RALVENIXAdHelper.ToggleBanner(false);

        panel1.SetActive(true);
        panel2.SetActive(false);
        panel3.SetActive(false);
        panel3_1.SetActive(false);
        panel4.SetActive(false);
        panel5.SetActive(false);

        if (mainScreen != null)
        {
            mainScreen.SetActive(false);
        }

        GAHelper.LogEvent("Tutorial 1 - Shown", "Tap");
        
        // Each Firebase step is logged as a pair of calls: tutorial_no first, then
        // tutorial_action.
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 1, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);

    }

    void Update()
    {
    }

    public void skipPressed()
    {
        // The first active panel in step order sets the step number the skip is logged under; if
        // no panel is active, nothing is logged, but the tutorial is still removed.
        if (panel1.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 1 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 1, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);
        }
        else if (panel2.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 2 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 2, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);
        }
        else if (panel3.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 3 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 3, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);

        }
        else if (panel3_1.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 4 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 4, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);
        }
        else if (panel4.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 5 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 5, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);
        }
        else if (panel5.activeSelf)
        {
            GAHelper.LogEvent("Tutorial 6 - Skip", "Tap");
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 6, false);
            GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "skip", true);
        }
        removeTutorialScreen();
    }


    /// <summary>
    /// Moves from step 1 to step 2, logging the tap on step 1 and then the showing of step 2.
    /// </summary>
    public void panel1Tapped()
    {
        panel2.SetActive(true);
        panel1.SetActive(false);

        GAHelper.LogEvent("Tutorial 1 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 2 - Shown", "Tap");

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 1, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", true);

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 2, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);
    }

    public void panel2Tapped()
    {
        GAHelper.LogEvent("Tutorial 2 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 3 - Shown", "Tap");
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 2, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", false);
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 3, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", false);

        panel3.SetActive(true);
        panel2.SetActive(false);
    }

    /// <summary>
    /// Step 3 leads to panel3_1, which the logs number as step 4, so every later panel's logged
    /// step is one higher than its name suggests.
    /// </summary>
    public void panel3Tapped()
    {
        GAHelper.LogEvent("Tutorial 3 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 4 - Shown", "Tap");
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 3, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", true);

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 4, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);

        panel3_1.SetActive(true);
        panel3.SetActive(false);
    }

    public void panel3_1Tapped()
    {
        GAHelper.LogEvent("Tutorial 4 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 5 - Shown", "Tap");
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 4, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", true);

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 5, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);

        panel4.SetActive(true);
        panel3_1.SetActive(false);
    }

    public void panel4Tapped()
    {
        GAHelper.LogEvent("Tutorial 5 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 6 - Shown", "Tap");
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 5, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", true);

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 6, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);

        panel5.SetActive(true);
        panel4.SetActive(false);
    }

    /// <summary>
    /// The last panel hands over to finalScreen and disables this object; the Tutorial scene stays
    /// loaded until finalPressed unloads it.
    /// </summary>
    public void panel5Tapped()
    {
        GAHelper.LogEvent("Tutorial 6 - Tap", "Tap");
        GAHelper.LogEvent("Tutorial 7 - Shown", "Tap");
        
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 6, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "tap", true);

        GAHelper.LogFireBaseEvent("tutorial", "tutorial_no", 7, false);
        GAHelper.LogFireBaseEvent("tutorial", "tutorial_action", "shown", true);

        finalScreen.SetActive(true);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the main menu panel and the banner that OnEnable hid, then unloads the additive
    /// Tutorial scene; it needs MainMenuScript.instance to exist.
    /// </summary>
    public void finalPressed()
    {
        finalScreen.SetActive(false);
        MainMenuScript.instance.mainMenuPanel.SetActive(true);
        RALVENIXGameConstants.tutorialVisible = false;
        GameMethods.unloadAdditive("Tutorial");
        RALVENIXAdHelper.ToggleBanner(true);

    }

    /// <summary>
    /// The exit used by skip clears the visibility flag and unloads the scene, but unlike
    /// finalPressed it neither shows the main menu panel nor turns the banner back on.
    /// </summary>
    public void removeTutorialScreen()
    {
        RALVENIXGameConstants.tutorialVisible = false;
        GameMethods.unloadAdditive("Tutorial");
        Debug.Log("GameDatas.isSetting:::::::::::::::::" + GameDatas.isSetting);

    }
}
