/*
 * Shows the winners screen for a contest. On Start it parses the saved leaderboard file into
 * GameDatas.instance.xmls, sets the background and builds one WinnerBuilder entry per winner. The
 * order matters, since loadWinner indexes the event nodes that makeOnlineXml fills in. setDetails
 * fills the detail panel from one event's child nodes, and goBack leaves the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Xml;
using System;
using System.Linq;
using System.IO;

public class WinnerDetail : MonoBehaviour
{
    public Image inGameBG;

    public GameObject winnerImagePrefab;
    public GameObject winnerContentHolder;
    public Button btnNext, btnPrev;
    public Text eventName;
    public Text playerName, playerScore;
    public Image rank, userIcon, countryFlag;
    public static WinnerDetail instance;
    public List<GameObject> toggleButton;
    public int currentPage = 1;
    public static int counter = 1;
    private float nextpos = 0;
    void Start()
    {

        instance = this;
        eventName.text = GameDatas.instance.eventName;
        makeOnlineXml("LeaderBoardDetails.txt");
        putbg();
        loadWinner();
        currentPage = 1;
        int count = GameDatas.instance.onlineWinner.Count;
        // Shows one toggle per winner; toggleButton needs at least as many entries as onlineWinner
        // has, or indexing throws.
        for (int i = 0; i < count; i++)

        {
            toggleButton[i].gameObject.SetActive(true);

        }
        counter = 1;
        Debug.Log("COUNTER:::::::::::::::::" + counter);

    }

    void putbg()
    {
        if (!GameDatas.instance.onlineContest)
        {
            // Offline contests use bundled backgrounds numbered from 1, so contestId 0 loads
            // BGS/backgrounds_1.
            inGameBG.sprite = ResourceLoader.Load("BGS/backgrounds_" + (GameDatas.instance.contestId + 1));
        }
        else
        {
            inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);    
        }
    }

    public Sprite LoadPNG(string filePath)
    {

        Texture2D tex = null;
        byte[] fileData;

        if (File.Exists(filePath))
        {
            fileData = File.ReadAllBytes(filePath);
            // The 2x2 size is only a placeholder that LoadImage replaces with the image's real
            // size. If the file is missing, tex stays null and the method returns null.
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);                   //..this will auto-resize the texture dimensions.
        }
        if (tex)
            return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        return null;
    }

    public void loadWinner()
    {


        XmlNodeList nodes = GameDatas.instance.xmls;

        foreach (Transform t in winnerContentHolder.transform)
        {
            // Destroy takes effect at the end of the frame, so the old entries stay until then
            // alongside the new ones.
            Destroy(t.gameObject);
        }

        for (int i = 1; i <= GameDatas.instance.onlineWinner.Count; i++)
        {

            GameObject go = Instantiate(winnerImagePrefab, winnerContentHolder.transform);

            Debug.Log("go:::::::"+go);
            WinnerBuilder winnerBuilder = go.GetComponent<WinnerBuilder>();
            // Entry i uses event node i-1, so xmls must hold at least onlineWinner.Count nodes.
            winnerBuilder.initWinnerDetails(GameDatas.instance.xmls[i - 1].ChildNodes, i-1);
        }
        btnPrev.interactable = true;
        btnNext.interactable = true;

    }
    public void setDetails(XmlNodeList node)
    {
        // Fields are read by child position: 1 is the rank, 3 the name, 6 the score and 7 the
        // country code.
        playerName.text = node.Item(3).InnerText.Trim();
        playerScore.text = node.Item(6).InnerText.Trim();
        string cname = node.Item(7).InnerText.Trim().ToString();

        // An empty country code falls back to the generic flag sprite.
        if (cname != string.Empty)
        {
            countryFlag.sprite = Resources.Load<Sprite>("LeaderBoard/C_" + cname);
        }
        else
        {
            countryFlag.sprite = Resources.Load<Sprite>("LeaderBoard/flag");
        }

        // int.Parse throws if the rank text is not a whole number. Ranks of 3 or less get a
        // matching badge sprite, such as rank_2 for rank 2; any higher rank hides the badge.
        int r = int.Parse(node.Item(1).InnerText.Trim());
        if (r <= 3)
        {
            rank.sprite = Resources.Load<Sprite>("LeaderBoard/rank_" + r);
            rank.gameObject.SetActive(true);

        }
        else
            rank.gameObject.SetActive(false);


    }
    public void initWinners()
    {
    }

    public void savePageNo()
    {
        print("save&&&&&&&&&&&&&&&&&&&&&");

    }
    public void goBack()
    {
        RALVENIXGameConstants.showVoteWinPanel = false;
        RALVENIXAdHelper.CheckForInterstitial(string.Empty);
        BackButtonScript.instance.backButtonPressed();
    }
    void Update()
    {

    }
    void makeOnlineXml(string fileName)
    {
        XmlDocument xmldoc = new XmlDocument();
        TextReader tr = new StreamReader(Application.persistentDataPath + "/" + fileName);
        string strLine, data = "";
        // Lines are joined without separators, so line breaks in the file do not reach the parser.
        while ((strLine = tr.ReadLine()) != null)
        {
            data += strLine;
        }

        Debug.Log(data);

        xmldoc.LoadXml(data);
        // Every event element in the document becomes one entry in the shared node list that
        // loadWinner reads.
        XmlNodeList onlineXmls = xmldoc.GetElementsByTagName("event");
        GameDatas.instance.xmls = onlineXmls;
        tr.Close();
        Debug.Log("Total XML Size : " + onlineXmls.Count);

    }
}
