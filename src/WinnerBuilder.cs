/*
 * Fills one winner row from an XML node list, showing the player's name, score and a creation
 * sprite chosen by row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class WinnerBuilder : MonoBehaviour
{
    public Text playerName, playerScore;
    public Image rank;
    public Image userIcon;
    public Image countryFlag;

    public Image creation;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// node needs at least seven items: item 1 is parsed as an integer rank, item 3 is the name and
    /// item 6 the score.
    /// </summary>
    public void initWinnerDetails(XmlNodeList node, int index)
    {

        string str = node.Item(1).InnerText.Trim();

        print("str*************" + str + "node:::" + node.Count + ":::playerName:::::::" + node.Item(3).InnerText.Trim() + ":::playerScore:::::::" + node.Item(6).InnerText.Trim());
        playerName.text = node.Item(3).InnerText.Trim();
        playerScore.text = node.Item(6).InnerText.Trim();
        int rank = int.Parse(node.Item(1).InnerText.Trim());



        if (rank <= 3)
        {
        }

        // Sprites are looked up one past the row index, so row 0 uses onlineWinner[1].
        creation.GetComponent<Image>().sprite = GameDatas.instance.onlineWinner[index+1];
        creation.SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
