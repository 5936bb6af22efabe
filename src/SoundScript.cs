/*
 * Shows a sound-on or sound-off sprite on this object's Image and flips the global sound setting
 * when tapped. Start and OnEnable both read RALVENIXGameConstants.isSoundOn, so the icon matches
 * the setting whenever the button appears. toggleSound passes the inverted flag to SoundManager,
 * then reads the flag again to choose which analytics events to log and which sprite to show.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps this button's Image sprite in step with RALVENIXGameConstants.isSoundOn. It needs an Image
/// on the same GameObject.
/// </summary>
public class SoundScript : MonoBehaviour
{
    public Sprite soundOn;
    public Sprite soundOff;
    Button btn;
    Image myImg;

    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
        myImg = GetComponent<Image>();
        
        if (RALVENIXGameConstants.isSoundOn)
        {
            if (myImg != null)
                myImg.sprite = soundOn;
        }
        else
        {
            if (myImg != null)
                myImg.sprite = soundOff;
        }
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, while myImg is still null, so the null
    /// checks skip it then; on later re-enables it refreshes the icon in case the setting changed
    /// while this button was hidden.
    /// </summary>
    void OnEnable()
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            if (myImg != null)
                myImg.sprite = soundOn;
        }
        else
        {
            if (myImg != null)
                myImg.sprite = soundOff;
        }
    }

    public void toggleSound()
    {
        // The branches below re-read isSoundOn after this call, so they rely on
        // SoundManager.ToggleSound having already updated the flag when it returns.
        SoundManager.ToggleSound(!RALVENIXGameConstants.isSoundOn);

        if (RALVENIXGameConstants.isSoundOn)
        {
            GAHelper.LogEvent("Sound - ON", "Tap");

            GAHelper.LogFireBaseEvent("music", "on", "1", false);

            GAHelper.LogFireBaseEvent("open_setting", "action", "music_on", true);

            // There is no null check here, so toggleSound needs Start to have found an Image on
            // this object first.
            myImg.sprite = soundOn;
        }
        else
        {
            GAHelper.LogEvent("Sound - OFF", "Tap");

            GAHelper.LogFireBaseEvent("music", "off", "1", false);

            GAHelper.LogFireBaseEvent("open_setting", "action", "music_off", true);

            myImg.sprite = soundOff;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
