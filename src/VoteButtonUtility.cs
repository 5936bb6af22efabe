/*
 * Drives one vote-event button: initVoteEvents fills its labels, countdown, reward and header
 * sprite from an event's XML child nodes and wires the click to showVoteEvent. Update then counts
 * the remaining seconds down each frame, showing whole days or an hh:mm:ss clock. At zero it
 * latches listModified and hands this GameObject to MainMenuScript.ModifyVoteEventList. A click
 * stores the event's id, name, online image and reward in shared game state and requests the
 * voting image, or opens the sign-in popup when not signed in.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using System.Xml;
public class VoteButtonUtility: MonoBehaviour {
    private Button button;
    public Image eventHeader;
    public GameObject imagepatch;
    public GameObject inActivePanel;
    public Text eventText;

    public Text timeText;

    public Text imageAvailable;
    public Text loadingText;
    public Text txtDescription;
    /// <summary>
    /// Seconds remaining, not a timestamp: set from node 2 and reduced by Time.deltaTime every
    /// frame until it reaches zero.
    /// </summary>
    public float votingEndTime;

    /// <summary>
    /// Coins offered for voting; stays 20 unless initVoteEvents reads a value from node 9.
    /// </summary>
    public int rewardCoin = 20;

    MainMenuScript parentScript;
    int id;
    /// <summary>
    /// One-shot latch: false while counting down; once set, Update no longer touches the timer, so
    /// the expiry handling runs a single time.
    /// </summary>
    public bool listModified;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (!listModified) {
            votingEndTime-=Time.deltaTime;

            TimeSpan t = TimeSpan.FromSeconds(votingEndTime);

            double secondsLeft = t.TotalSeconds;


            t = TimeSpan.FromSeconds(secondsLeft);



            string time = string.Empty;

            // Example: 90061 seconds is 1 day 1:01:01 and shows "1 Day"; 3725 seconds has no whole
            // day and shows "01:02:05".
            if (t.Days > 0) {

                if (t.Days == 1)
                {
                    time = t.Days + " Day";
                }
                else
                {
                    time = t.Days + " Days";

                }
            } else {
                time = string.Format ("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            }

            timeText.text = time;

            // Pins the clock at zero instead of a negative reading, then reports this button to
            // the menu once.
            if (secondsLeft <= 0) {
                timeText.text =  "00:00:00";
                listModified = true;

                MainMenuScript.instance.ModifyVoteEventList (gameObject);
            }
        }
    }

    //Vote  for the event
    public void showVoteEvent(string onlineImg,int id, string eventName)
    {
        RALVENIXGameConstants.showVoteWinPanel = true;
        // Contest data goes to GameDatas and the reward to RALVENIXGameConstants only when signed
        // in, and before getVotingImage is called; the vote/win panel flag is set either way.
        if (GooglePlus.IsSignedIn ()) {
            GameDatas.instance.contestId = id;
            GameDatas.instance.eventName = eventName;

            GameDatas.instance.onlineInGameBG = onlineImg;
            RALVENIXGameConstants.votingRewardCoin = rewardCoin;
            //Call API 
            OnlineAPIHelper.instance.getVotingImage ();
        } else {
            GameMethods.loadAdditive ("PopUp", "SignInPanel");
        }
    }
        
    // Get the event details(Refresh the page)
    public void initVoteEvents(XmlNodeList node)
    {
        id = int.Parse (node.Item (0).InnerText);

        string str=node.Item (1).InnerText.Trim ();
        eventText.text=str;
        str=node.Item (10).InnerText.Trim ();
        print ("str::::::::::::::::::::::::"+str+":::::this.id::::"+id);
        txtDescription.text = str;
        string time=node.Item (2).InnerText.Trim ();

        rewardCoin = Convert.ToInt32(node.Item(9).InnerText.Trim());
        Debug.Log ("rewardCoin:::"+rewardCoin);

        // This first display ignores days, so 90061 seconds shows "01:01:01" until the next Update
        // rewrites it as "1 Day".
        votingEndTime = Convert.ToInt32 (time);
        TimeSpan t = TimeSpan.FromSeconds( votingEndTime );
        string time1 = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
        timeText.text=time1;

        Debug.Log ("<color=yellow>node.Item (8).InnerText.Trim ();:::::</color>" + node.Item (8).InnerText.Trim ());
        Debug.Log ("str:::::::"+str);
        Debug.Log ("str:::::::"+node.Item (6).InnerText.Trim ());
        Debug.Log ("str:::::::"+LoadPNG(node.Item (7).InnerText.Trim ()));

        imageAvailable.text = node.Item (8).InnerText.Trim ();

        button = (Button)this.GetComponent<Button>();
        // The closure captures node and id, so the online image (node 6) and event name (node 1)
        // are read from the XML when the button is pressed.
        button.onClick.AddListener(() =>
            {
                showVoteEvent(node.Item(6).InnerText.Trim(),id,node.Item(1).InnerText.Trim());
            }
        );

        // A missing header file leaves the header sprite unchanged and shows the loading label
        // instead.
        if (LoadPNG (node.Item (7).InnerText.Trim ()) != null) {
            this.eventHeader.sprite = LoadPNG (node.Item (7).InnerText.Trim ());
            this.eventHeader.SetNativeSize ();
        } else {
            loadingText.gameObject.SetActive (true);
        }
            

        //Mapping the event ID to the image
       
        GameDatas.instance.onlineImageMapping[node.Item(0).InnerText+"-promo"] = this.eventHeader;
	}

    public Sprite LoadPNG(string filePath) {

        Texture2D tex = null;

        // Returns null when the file is absent or reading it throws; once the texture exists a
        // sprite is returned, covering the whole texture with a centred pivot.
        if (File.Exists(filePath)) {
        

            try
            {

       
                byte[] fileData = File.ReadAllBytes(filePath);

                tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
          
                if (fileData != null)
                    tex.LoadImage(fileData);    //LoadImage() will auto-Resize the Texture.

            }
            catch (Exception e) {
                print("Error Reading PNG Bytes: " + e);

            }



        }

        // Uses Unity's implicit bool on Object, which is false for a null texture.
        if (tex) {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    
        }
    


        return null;
    }
}
