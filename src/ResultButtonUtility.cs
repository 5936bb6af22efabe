using UnityEngine;
using UnityEngine.UI;
using System.Xml;

/// <summary>
/// One entry of the won-contests list (WonEvents.txt). It shows the contest's theme, score,
/// position and prize, and keeps MainMenuScript.totalReward at the sum of all listed prizes, which
/// PopUp.getReward pays out.
/// </summary>
public class ResultButtonUtility : MonoBehaviour
{
    public Text eventNameText;
    public Text scoreText;
    public Text rankText;
    public Text coinText;

    /// <summary>
    /// node holds one event's children: 0 contest_id (not shown), 1 assignment, 2 score, 3 position, 4 coins.
    /// </summary>
    public void initWinner(XmlNodeList node)
    {
        eventNameText.text = node.Item(1).InnerText.Trim();
        scoreText.text = node.Item(2).InnerText.Trim();
        rankText.text = node.Item(3).InnerText.Trim();
        coinText.text = node.Item(4).InnerText.Trim();

        // Summed over the whole list rather than added, so building the list again does not
        // count a prize twice.
        int total = 0;
        foreach (XmlNode result in GameDatas.instance.resultXML)
        {
            int coins;
            if (int.TryParse(result.ChildNodes.Item(4).InnerText.Trim(), out coins))
            {
                total += coins;
            }
        }
        MainMenuScript.instance.totalReward = total;
    }
}
