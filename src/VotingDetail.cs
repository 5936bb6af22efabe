/*
 * Runs one voting round. Start copies the contest data from GameDatas, sets the background, counts
 * the non-null images in GameDatas.instance.onlineVoting and shows the first one. The player picks
 * a heart score with onVoteScoreClick, and showNextImage appends that image's id and score to
 * voteList and moves on; the two share counter, the index of the next image, and currentModel, the
 * one-based position shown in the label. After the last image is scored, sendVote posts the whole
 * list and, on success, shows the end screen and credits coins. The other public methods are
 * button handlers that leave the screen or switch to another contest.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// VotingDetail.cs
/// VotingDetail class contains functionalities required in voting process
/// </summary>

using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System;
using UnityEngine.EventSystems;
using System.IO;

public class VotingDetail : MonoBehaviour
{
    public int currentPage = 1;
    public Image inGameBG;
    public GameObject VotingTutorialPanel;

    public GameObject voteImgPrefab;
    public GameObject winnerContentHolder;
    public GameObject voteEndScreen;
    public GameObject alsoPlay;
    public Text eventName;
    public Text imageVoted;
    public Text rewardCoinsText;
    /// <summary>
    /// Built by showNextImage as repeated groups with a trailing comma; scores 3 and 5 on images 12
    /// and 40 give "image_id,12,vote,3,image_id,40,vote,5,".
    /// </summary>
    public string voteList = string.Empty;
    /// <summary>
    /// Set once the final image's group has been appended, so a retry after a failed send does not
    /// append that group again.
    /// </summary>
    private bool lastVoteAdded;
    /// <summary>
    /// Makes showNextImage ignore taps while a request is in flight; sendVote clears it on error or
    /// when there is no network, and leaves it set after a success.
    /// </summary>
    private bool voteSending;


    /// <summary>
    /// Assigned in Start, so it refers to the most recently started instance.
    /// </summary>
    public static VotingDetail instance;
    public XmlNodeList xmls;

    /// <summary>
    /// Index into onlineVoting of the next image loadModelImage will try, so after image k is shown
    /// counter is k+1 and counter-1 is the one on screen.
    /// </summary>
    public int counter;
    /// <summary>
    /// Score for the image on screen; zero means nothing is chosen, and showNextImage refuses to
    /// advance.
    /// </summary>
    public int noOfHeart;

    /// <summary>
    /// Accumulated in putbg from the non-null entries; it is both the label total and the reward
    /// multiplier.
    /// </summary>
    public int modelImageCount;
    /// <summary>
    /// One-based position of the image on screen, compared with modelImageCount to detect the last
    /// vote.
    /// </summary>
    public int currentModel;
    /// <summary>
    /// Heart images lit from index 0 upward; it needs at least as many entries as the largest score
    /// any button passes.
    /// </summary>
    public List<Image> voteSelectedState;
    /// <summary>
    /// start all initialization required for the game
    /// </summary>
    // Use this for initialization
    void Start()
    {
        Debug.Log("INSIDE VOTING&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
        instance = this;
        xmls = GameDatas.instance.xmls;
        print(GameDatas.instance.eventName);
        eventName.text = GameDatas.instance.eventName;

        GAHelper.LogFireBaseEvent("screen", "start_screen", "vote", false);
        GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName, false);
        GAHelper.LogFireBaseEvent("start_vote", "level", GameDatas.instance.contestId, false);
        // putbg counts the images and shows the first before the hearts are cleared and the
        // tutorial is considered.
        putbg();
        resetVoteButton();
        showTutorial();
        // The loading scene is removed only after the screen is set up.
        GameMethods.unloadAdditive("Loading");
    }
    public void showTutorial()
    {
        // The static flag means the panel opens only while the flag is still false.
        if (RALVENIXGameConstants.votingTutorialShown == false)
        {
            RALVENIXGameConstants.votingTutorialShown = true;
            VotingTutorialPanel.SetActive(true);
        }
    }
    public void removeTutorial()
    {
        VotingTutorialPanel.SetActive(false);
    }
    public void resetVoteButton()
    {
        // Hides every heart, both before a new score is drawn and when moving to the next image.
        for (int i = 0; i < voteSelectedState.Count; i++)
        {
            voteSelectedState[i].gameObject.SetActive(false);
        }
    }
    void putbg()
    {
        if (!GameDatas.instance.onlineContest)
        {
            // Offline contests use a bundled background indexed from one, so contestId 0 loads
            // "BGS/backgrounds_1".
            inGameBG.sprite = ResourceLoader.Load("BGS/backgrounds_" + (GameDatas.instance.contestId + 1));
        }
        else
        {
            try
            {
                // A file that cannot be loaded is only logged and the background keeps whatever
                // LoadPNG returned or its previous sprite.
                inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);

            }
            catch
            {
                Debug.Log("UNABLE TO LOAD");
            }

        }
        // Null slots are not counted here and are skipped later by loadModelImage.
        for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
        {
            if (GameDatas.instance.onlineVoting[i] != null)
            {
                modelImageCount += 1;
            }
        }
        // With no images the popup opens and currentModel stays 0, so no image is loaded.
        if (modelImageCount <= 0)
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
            return;
        }
        loadModelImage();
        // After the first image currentModel is 1, making the label "1/total".
        currentModel += 1;
        imageVoted.text = currentModel + "/" + modelImageCount;
    }
    /// <summary>
    /// load the voting images
    /// </summary>
    public void loadModelImage()
    {
        // Removes the previous image so the holder only ever contains one.
        foreach (Transform child in winnerContentHolder.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        GameObject voteObj = Instantiate(voteImgPrefab, winnerContentHolder.transform) as GameObject;
        // A null entry is skipped by advancing counter and recursing: for entries [A, null, B],
        // after A counter is 1, the next call sees null, sets counter to 2 and shows B, leaving
        // counter at 3.
        if (GameDatas.instance.onlineVoting[counter] != null)
        {
            voteObj.GetComponent<Image>().sprite = GameDatas.instance.onlineVoting[counter];
            voteObj.GetComponent<Image>().SetNativeSize();
            float xPos = 768 * (counter + 1) - 384;
            voteObj.transform.localPosition = new Vector3(0, 0, 0);
            counter++;
        }
        else
        {
            counter++;
            loadModelImage();
        }
    }
    /// <summary>
    /// invoked when rare btn clicked
    /// </summary>
    /// <param name="score">scored on the basis rarity of image</param>
    public void onVoteScoreClick(int score)
    {
        // Clearing first matters when the score is lowered: choosing 2 after 4 leaves only hearts
        // 0 and 1 lit.
        resetVoteButton();
        noOfHeart = score;
        for (int i = 0; i < score; i++)
        {
            voteSelectedState[i].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// show next image in voting queue
    /// </summary>
    public void showNextImage()
    {
        // Blocks repeat taps while sendVote is running.
        if (voteSending)
        {
            return;
        }
        // Without a chosen score the player gets an alert popup instead of advancing.
        if (noOfHeart <= 0)
        {
            Debug.Log("ALERT FOR SELECT VOTE");
            GameMethods.loadAdditive("PopUp", "voteAlertPanel");
            return;
        }
        GAHelper.LogEvent("VFD - Votes", "Tap");
        
            // Reads the XML entry at the same index as the image on screen, treating xmls and
            // onlineVoting as parallel lists; the text of child node 2 is used as the image id.
            XmlNodeList list = GameDatas.instance.xmls[counter-1].ChildNodes;
       
        string str = list.Item(2).InnerText.Trim();
        print("str::::::::::" + str);
        // Once the last vote is recorded, a retry tap resends voteList unchanged.
        if (!lastVoteAdded)
            voteList += "image_id," + str + ",vote," + noOfHeart + ",";
        
        
        print("voteList:::::::::::" + voteList);
        GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName, false);
        GAHelper.LogFireBaseEvent("start_vote", "vote", noOfHeart, false);
        GAHelper.LogFireBaseEvent("start_vote", "image_id", str.ToString(), false);
        print((counter+1)+"GameDatas.instance.onlineVoting.Count:::::" + GameDatas.instance.onlineVoting.Count);
        // With 3 images, the tap made while the label reads "3/3" is the one that starts the
        // upload.
        if (currentModel >= modelImageCount)
        {
            lastVoteAdded = true;
            voteSending = true;
            StartCoroutine(sendVote());
        }
        else
        {
            // Otherwise the hearts and score are cleared before the next image is loaded, so each
            // image needs a new choice.
            resetVoteButton();
            noOfHeart = 0;
            loadModelImage();
            currentModel++;
            RALVENIXGameConstants.ImagesVotedOn++;
            GAHelper.UserProperty("number_of_votes", RALVENIXGameConstants.ImagesVotedOn);
            imageVoted.text = currentModel + "/" + modelImageCount;
        }
    }
    /// <summary>
    /// load into main menu
    /// </summary>
    public void goBack()
    {
        RALVENIXGameConstants.showVoteWinPanel = false;
        // The first press only shows a warning popup; every later press goes straight back through
        // BackButtonScript.
        if (RALVENIXGameConstants.voteBackAlertShown == true)
        {
            BackButtonScript.instance.backButtonPressed();
            return;
        }
        RALVENIXGameConstants.voteBackAlertShown = true;
        GameMethods.loadAdditive("PopUp", "voteBackAlertPanel");
    }
    /// <summary>
    /// send vote to server
    /// </summary>
    /// <returns></returns>
    IEnumerator sendVote()
    {
        // With no network nothing is sent and voteSending is cleared so the player can tap again.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            string waitMsg = "Please Wait...";
            string subMsg = "Submitting your creation!\u200B";
            // Picks the progress dialog text by currentLanguage, with English for unmatched
            // values.
            if (RALVENIXGameConstants.currentLanguage == 1)
            {
                waitMsg = "S'il vous plaît, attendez...";
                subMsg = "Envoi de votre vote!\u200B";
            }
            else if (RALVENIXGameConstants.currentLanguage == 0)
            {
                waitMsg = "Please Wait...";
                subMsg = "Submitting your vote!\u200B\u200B";
            }
            else if (RALVENIXGameConstants.currentLanguage == 5)
            {
                waitMsg = "Bitte warte...";
                subMsg = "Gib deine Stimme ab!\u200B\u200B";
            }
            else if (RALVENIXGameConstants.currentLanguage == 2)
            {
                waitMsg = "Attendi prego...";
                subMsg = "Stiamo inviando il tuo voto!";
            }
            else if (RALVENIXGameConstants.currentLanguage == 3)
            {
                waitMsg = "Por favor, espera...";
                subMsg = "¡Envía tu voto!\u200B";
            }
            else if (RALVENIXGameConstants.currentLanguage == 4)
            {
                waitMsg = "Por favor, espere...";
                subMsg = "Enviando seu voto!";
            }
            else if (RALVENIXGameConstants.currentLanguage == 6)
            {
                waitMsg = "Mohon tunggu...";
                subMsg = "Vote-mu sedang dikirim!";
            }
            else
            {
                waitMsg = "Please Wait...";
                subMsg = "Submitting your vote!\u200B";
            }

            // Any open dialog is hidden before the new one is shown.
            Prime31.EtceteraAndroid.hideProgressDialog();
            Prime31.EtceteraAndroid.showProgressDialog(waitMsg, subMsg);
            string checkUrl = RALVENIXGameConstants.BASE_URL + "/uploads/vote";
            // The server receives the accumulated vote list together with the game id and the
            // player id as form fields.
            WWWForm form = new WWWForm();
            form.AddField("votes", voteList);

            form.AddField("game_id", RALVENIXGameConstants._gameId);

            form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);
            byte[] rawData = form.data;

            WWW www = new WWW(checkUrl, rawData);

            // Suspends the coroutine until the request finishes.
            yield return www;


            // Coins and the end screen are granted only when the request returns without error. On
            // error voteList is kept and is sent again on the next tap.
            if (www.error == null)
            {
                Prime31.EtceteraAndroid.hideProgressDialog();
                voteEndScreen.SetActive(true);
                RALVENIXAdHelper.CheckForInterstitial(string.Empty);
                // Coins per image times the image count, so 10 coins and 4 images give 40.
                int reward = RALVENIXGameConstants.votingRewardCoin * modelImageCount;
               
                GAHelper.LogFireBaseEvent("screen", "end_screen", "vote", true);
                GAHelper.LogFireBaseEvent("end_vote", "event_name", GameDatas.instance.eventName, false);
                GAHelper.LogFireBaseEvent("end_vote", "coins_earned", reward, false);
                GAHelper.LogFireBaseEvent("end_vote", "position_no", GameDatas.instance.contestId, false);
                RALVENIXGameConstants.coinBalance += reward;
                RALVENIXGameConstants.coinsEarnedOverall += reward;
                RALVENIXGameConstants.EarnedCoin += reward;
                GAHelper.LogFireBaseEvent("total_coins_earned", "vote", reward, true);
                GAHelper.UserProperty("total_coins_earned", reward);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                rewardCoinsText.text = reward.ToString();
                RALVENIXGameConstants.votedImageCounter += modelImageCount;
                GAHelper.LogEvent("VFD - End", "Coins Earned", reward.ToString(), 1L);
                Debug.Log("Message from server : " + www.text);
            }
            else
            {
                Debug.Log("Error Uploading");
                voteSending = false;
            }
            // Hides the dialog on both the success and error paths.
            Prime31.EtceteraAndroid.hideProgressDialog();
        }
        else
        {
            voteSending = false;
        }

    }
    /// <summary>
    /// Lays out every entry side by side, 768 units apart and centred on each slot: index 0 at x
    /// 384 and index 1 at x 1152, all at y -700.
    /// </summary>
    public void loadVotingImg()
    {
        XmlNodeList list = GameDatas.instance.xmls;

        foreach (Transform child in winnerContentHolder.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
        {
            GameObject voteObj = Instantiate(voteImgPrefab, winnerContentHolder.transform) as GameObject;
            Debug.Log("go:::::::" + voteObj);
            print(GameDatas.instance.onlineVoting[i]);
            voteObj.GetComponent<Image>().sprite = GameDatas.instance.onlineVoting[i];

            float xPos = 768 * (i + 1) - 384;
            voteObj.transform.localPosition = new Vector3(xPos, -700, 0);
        }
    }
    /// <summary>
    /// Reads the file into a texture; LoadImage resizes the initial 2x2 texture to the image's
    /// size, and the sprite covers the whole texture with its pivot at the centre.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }

        if (tex)
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        else
        {
            // A missing file yields null rather than an exception.
            return null;
        }
    }
    public void keepVoting()
    {
        // Returns to screen 3 of the main menu and asks for a fresh set of voting images.
        MainMenuScript.MainMenuScreenNum = 3;
        GAHelper.LogEvent("VFD - Keep Voting", "Tap");
        GameMethods.unloadAdditive("Voting");
        OnlineAPIHelper.instance.getVotingImage();
    }

    public void loadMainMenu()
    {
        // Every navigation flag is cleared so the main menu opens without jumping to a sub-screen.
        MainMenuScript.doOpenWinner = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
        RALVENIXAdHelper.CheckForInterstitial(string.Empty);
    }
    public void voteOtherEvents()
    {
        MainMenuScript.MainMenuScreenNum = 3;
        GAHelper.LogEvent("VFD - VFME", "Tap");
        GameMethods.unloadAdditive("Voting");
        RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
        RALVENIXGameConstants.showVoteWinPanel = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        // Sets the events list to screen 2 and then loads the Loading scene additively.
        OnlineEventsListsManager.screenNumber = 2;
        GameMethods.loadAdditive("Loading", string.Empty);
        RALVENIXAdHelper.CheckForInterstitial(string.Empty);
    }
    public void voteNEXTEvents()
    {
        MainMenuScript.MainMenuScreenNum = 3;
        // Rebuilds the contest list from "VotingDetails.txt" before searching it.
        OnlineEventsListsManager.instance.makeOnlineXml("VotingDetails.txt");
        XmlNodeList list = GameDatas.instance.xmls;
        Debug.Log("list;::::::::::::::::::::::::::::::" + list.Count);
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Finds the current contest by the id in child 0 and switches to the following
                // entry; for ids [4, 7, 9] and contestId 7 it moves to 9, reading the name from
                // child 1, the background from child 6 and the reward per image from child 9.
                int id = int.Parse(list[i].ChildNodes.Item(0).InnerText.Trim());
                if (GameDatas.instance.contestId == id)
                {
                    if (i < list.Count - 1)
                    {
                        GameDatas.instance.contestId = int.Parse(list[i + 1].ChildNodes.Item(0).InnerText.Trim());
                        GameDatas.instance.onlineInGameBG = list[i + 1].ChildNodes.Item(6).InnerText.Trim();
                        GameDatas.instance.eventName = list[i + 1].ChildNodes.Item(1).InnerText.Trim();
                        RALVENIXGameConstants.votingRewardCoin = int.Parse(list[i + 1].ChildNodes.Item(9).InnerText.Trim());
                        Debug.Log("<color=yellow>GameDatas.instance.eventName::::::::::::::::::</color>" + GameDatas.instance.contestId + "DLDKLD:::" + GameDatas.instance.eventName + GameDatas.instance.onlineInGameBG);
                        RALVENIXGameConstants.pageNum = 1;
                        GameMethods.unloadAdditive("Voting");
                        OnlineAPIHelper.instance.getVotingImage();
                    }
                    else
                    {
                        // When the current contest is the last one, the player is sent back
                        // instead; if no id matches, nothing happens.
                        BackButtonScript.instance.backButtonPressed();
                    }

                    break;
                }
            }
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
        }
    }
    public void styleEvents()
    {
        GameMethods.unloadAdditive("Voting");
        // The flag is set before the scene change to the main menu.
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");

    }
    public void styleDiary()
    {
        GameMethods.unloadAdditive("Voting");
        // The flag is set before the scene change to the main menu.
        RALVENIXGameConstants.clickedOnStyleDiary = true;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");

    }
    // Update is called once per frame
    void Update()
    {

    }
}
