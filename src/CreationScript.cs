/*
 * Fills one saved-creation entry on the profile page: background, event name, score, model picture
 * and a crown shown when the entry was won. init serves entries whose background image was
 * downloaded into persistent storage and shows the theme name as plain text. initObject instead
 * derives the background, the localization keys and the score from underscore-separated parts of
 * the profile file name, choosing offline or multiplayer lookups by
 * ProfilePage.instance.currentMode. openFullScreenView marks this entry as selected on ProfilePage
 * and sets up its share panel, using the RectTransform that Start caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using MyGame;

public class CreationScript : MonoBehaviour
{
    public Image bgImage;
    public Image modelImage;
    public Image crownImage;

    public Text eventNameText;
    public Text eventNameTextMultiplayer;
    public Text scoreText;

    public Text eventNameHeaderText;
    public Text eventNameHeaderMultiplayer;

    public GameObject headerPatch;

    private RectTransform btnShareRectTransform;

    private void Start()
    {
        // Cached once here because openFullScreenView moves the share button; calling
        // openFullScreenView before Start has run would hit a null reference.
        btnShareRectTransform = ProfilePage.instance.btnShare.GetComponent<RectTransform>();
    }

    public void init(string profileLocation, string themeName, string score, string bgURL, string isWon)
    {
        // Only the last URL segment is kept, e.g. ".../themes/city.png" gives "city.png", read
        // from online_images/bg, the same folder that DownloadingContent writes into the BGImg
        // paths.
        string[] bgArr = bgURL.Split('/');
        bgImage.sprite = LoadPNG(Application.persistentDataPath + "/online_images/bg/" + bgArr[bgArr.Length - 1]);

        // init hides the localized name texts and shows the raw theme name in the multiplayer
        // texts instead.
        eventNameText.gameObject.SetActive(false);
        eventNameHeaderText.gameObject.SetActive(false);

        eventNameTextMultiplayer.text = themeName;
        eventNameHeaderMultiplayer.text = themeName;

        scoreText.text = score;

        modelImage.sprite = ResourceLoader.loadProfile(profileLocation);

        // The comparison ignores case, so "True" or "TRUE" show the crown; any other text,
        // including an empty one, hides it.
        if (isWon.ToLower() == "true")
        {
            crownImage.gameObject.SetActive(true);
        }else {
            crownImage.gameObject.SetActive(false);
        }
    }

    public void initObject(string profileLocation, string themeName, string score, string bgURL, string isWon)
    {
        DateTime time2Ticks = DateTime.Now;
        string[] profileArr = profileLocation.Split('/');
        // For a profile path ending in "x_4_7", thingsArr is ["x","4","7"]: "4" feeds the
        // background number and the name keys, and "7" becomes the score text.
        string[] thingsArr = profileArr[profileArr.Length - 1].Split('_');
        if (ProfilePage.instance.currentMode == "offline")
        {
            // A parse or index failure in offline mode is swallowed, leaving the fields as they
            // were; the multiplayer branch has no such guard.
            try
            {
                // Background numbers are one higher than the name part, so "4" loads
                // BGS/backgrounds_5.jpg while the name key stays "eventname_4".
                bgImage.sprite = ResourceLoader.LoadJPG("BGS/backgrounds_" + (int.Parse(thingsArr[1]) + 1) + ".jpg");
                eventNameHeaderMultiplayer.gameObject.SetActive(false);
                eventNameTextMultiplayer.gameObject.SetActive(false);
                eventNameText.GetComponent<TextLocalize>().key = "eventname_" + thingsArr[1];
                eventNameHeaderText.GetComponent<TextLocalize>().key = "eventname_" + thingsArr[1];
                scoreText.text = "Score: " + thingsArr[2];
            } catch
            {
            }
        }else {
            // In multiplayer mode the background number comes from multiplayer_bg_map, looked up
            // with the name part plus one, e.g. "4" reads the "bg_no" of entry "5".
            string imageName = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[(int.Parse(thingsArr[1]) + 1).ToString()]["bg_no"] + ".jpg";
            bgImage.sprite = ResourceLoader.LoadJPG(imageName);
            eventNameHeaderMultiplayer.gameObject.SetActive(false);
            eventNameTextMultiplayer.gameObject.SetActive(false);
            eventNameText.GetComponent<TextLocalize>().key = "mp_eventname_" + thingsArr[1];
            eventNameHeaderText.GetComponent<TextLocalize>().key = "mp_eventname_" + thingsArr[1];

            scoreText.text = "Score: " + thingsArr[2];
        }

        if (isWon.ToLower() == "true")
        {
            crownImage.gameObject.SetActive(true);
        }
        else {
            crownImage.gameObject.SetActive(false);
        }

        modelImage.sprite = ResourceLoader.loadProfile(profileLocation);
    }

    public Sprite LoadPNG(string filePath)
    {
        // Builds the sprite with RGB24 format and clamped wrapping.
        return SpriteXT.CreateSprite(filePath, TextureFormat.RGB24, false, TextureWrapMode.Clamp);
    }

    public void openFullScreenView()
    {
        ProfilePage.currentSelected = this.gameObject;

        ProfilePage.instance.styleDiarySharePanelScore.text = scoreText.text + "/10";

        int eventNo;
        try
        {
            // The object's name doubles as its event number; a non-numeric name falls back to 1.
            eventNo = int.Parse(this.gameObject.name);
        }
        catch
        {
            eventNo = 1;
        }
        // Replay applies only offline: the level is set to the event number there and to -1
        // otherwise, and the share button moves to one of two fixed positions depending on whether
        // the replay button is shown.
        ProfilePage.instance.singlePlayerLevelToReplay = (ProfilePage.instance.currentMode == "offline") ? eventNo : -1;
        ProfilePage.instance.btnReplay.gameObject.SetActive(ProfilePage.instance.currentMode == "offline");
        btnShareRectTransform.anchoredPosition = (ProfilePage.instance.currentMode == "offline") ? new Vector2(60, 99) : new Vector2(0, 149);

        ProfilePage.instance.showShareOption();
    }
}
