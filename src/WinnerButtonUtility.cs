/*
 * Drives one past-event button: initPastEvents fills the event name, the player's rank badge and a
 * local header sprite from an event's XML child nodes and wires the click to showWinners.
 * showWinners stores the contest id, name and online image in GameDatas, logs analytics events
 * through GAHelper and asks OnlineAPIHelper for the leaderboard. LoadPNG turns a local image file
 * into a sprite, and the static NetworkAvailable checks reachability and can open a no-internet
 * popup.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using System.Xml;

public class WinnerButtonUtility : MonoBehaviour {
    
    Button button;
    public Image eventHeader;
    public GameObject inActivePanel;
    public GameObject rankPatch;

    public Text eventNameText;
    public Text rankText;

    public Text loadingText;

    MainMenuScript parentScript;
    int id;
    // Use this for initialization
    void Start () {
	}
        
    //Show the winners of this event
    public void showWinners(string onlineImg,int id, string eventName)
    {
        RALVENIXGameConstants.showVoteWinPanel = true;
        // Id and name are stored before getLeaderBoardDetail is called; the online background is
        // set only after that call and the logging.
        GameDatas.instance.contestId = id;

        GameDatas.instance.eventName = eventName;

        GAHelper.LogFireBaseEvent ("screen", "start_screen", "winner", true);
        GAHelper.LogFireBaseEvent ("select_winners", "event_name", GameDatas.instance.eventName, false);

        //Load the winners list
        OnlineAPIHelper.instance.getLeaderBoardDetail ();


        GAHelper.LogEvent("SW - See Winners", "Tap");
        GameDatas.instance.onlineInGameBG = onlineImg;
    }

    private void onClickShowUnlockNotice()
    {
        // Opens the menu's oops panel through the MainMenuScript singleton.
        MainMenuScript.instance.displayOopsPanel();
    }


      // Get the event details(Refresh the page)
    public void initPastEvents(XmlNodeList node)
    {
        id = int.Parse (node.Item (0).InnerText);

        string str=node.Item (1).InnerText.Trim ();
        print ("str::::::::::::::::::::::::::" + str);
        eventNameText.text=str;
        int intRank;
        // Node 5 holds the rank: "--" or empty hides the badge, a number up to 10 is shown, and
        // anything larger hides it; e.g. "7" shows rank 7, "15" hides the badge. Other non-numeric
        // text makes int.Parse throw.
        if (node.Item (5).InnerText == "--" || node.Item (5).InnerText == string.Empty) {
            rankPatch.SetActive (false);
        }
        else if(int.Parse(node.Item(5).InnerText) <=10)
        {

            // By here int.Parse has already succeeded, so TryParse only supplies the value for the
            // label.
            bool convertRank = Int32.TryParse(node.Item(5).InnerText.ToString(), out intRank);
            if(convertRank){
                // The label prefix is chosen by currentLanguage values 0 to 6; any other value
                // falls back to the same text as 0.
                if (RALVENIXGameConstants.currentLanguage == 1) {
                    rankText.text = "Ton rang:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 0) {
                    rankText.text = "Your Rank:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 5) {
                    rankText.text = "Deine Platzierung:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 2) {
                    rankText.text = "Il tuo punteggio:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 3) {
                    rankText.text = "Tu puntuación:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 4) {
                    rankText.text = "Sua classificação:" + intRank.ToString();
                } else if (RALVENIXGameConstants.currentLanguage == 6) {
                    rankText.text = "Ranking Kamu:" + intRank.ToString();
                }else{
                    rankText.text = "Your Rank:" + intRank.ToString();
                }
            }

        } else {
            rankPatch.SetActive (false);
        }


        button = (Button)this.GetComponent<Button>();
        // The closure captures node, id and str, so a click passes node 6 as the online image and
        // the trimmed name from node 1.
        button.onClick.AddListener(() =>
            {
                showWinners(node.Item(6).InnerText.Trim(),id,str);
            }
        );

    


        // Logs a name with id padded to four digits, e.g. 42 gives event_header_0042; the sprite
        // itself comes from the file path in node 7.
        Debug.Log ("Event_Header/event_header_" + id.ToString ("0000"));
        if (LoadPNG(node.Item (7).InnerText.Trim ()) != null) {
            this.eventHeader.sprite = LoadPNG (node.Item (7).InnerText.Trim ());
            this.eventHeader.SetNativeSize ();
            // The loading label is hidden only when the header file loads; otherwise it keeps its
            // current state.
            loadingText.gameObject.SetActive (false);
        }

    }


    public Sprite LoadPNG(string filePath) {
        Debug.Log("JJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJ");
        Texture2D tex = null;

        // Null when the file is missing or the read throws; otherwise a sprite over the full
        // texture with a centred pivot.
        if (File.Exists(filePath)) {
            Debug.Log("Entering LoadPNG File Exists");

            try
            {


                byte[] fileData = File.ReadAllBytes(filePath);
                Debug.Log("File Data: " + fileData);

                tex = new Texture2D(2, 2, TextureFormat.RGB24, false);

                Debug.Log("Tex Created");

                if (fileData != null)
                    tex.LoadImage(fileData);    //LoadImage() will auto-Resize the Texture.

            }
            catch (Exception e) {
                print("Error Reading PNG Bytes: " + e);

            }
            Debug.Log("Exiting LoadPNG File Exists");

        }

        // Relies on Unity's implicit bool on Object, false for a null texture.
        if (tex) {
            Debug.Log("REturning Texture");
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        Debug.Log("Returning Texture As Null");

        return null;
    }


    /// <summary>Checks if device is connected to internet and shows a notification prompt if disconnected.</summary>
    /// Returns true if device is connected to network, otherwise returns false.
    /// <param name="showPrompt">Shows a "NoInternetPanel" popup to user if set to true.</param>
    /// <param name="buttonName">Not used.</param>
    /// <param name="message">Not used.</param>
    /// <returns></returns>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
    {
        //Returns true if internet is available
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //Show Network Fail panel if required.
            if (showPrompt)
            {             
                GameMethods.loadAdditive("PopUp", "NoInternetPanel");
            }
            // internetReachability only reflects whether the device has a network route, so a true
            // result does not confirm that any server is reachable.
            return false;
        }
        else
        {
            //Returns true by default when internet is available.
            return true;
        }
    }

}
