/*
 * Makes its button call RewardInterface.instance.RewardBoxOpened with the coins and index it holds
 * at click time, so values assigned after Start are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBox : MonoBehaviour {
	public Button BoxButton;
	[SerializeField]
	public int coins;
	public int index;
	
	void Awake()
	{
		BoxButton = GetComponent<Button>();
	}

	// Use this for initialization
	void Start () {

		BoxButton.onClick.AddListener(
			() => RewardInterface.instance.RewardBoxOpened(coins, index)
			);
		
		
	}
}
