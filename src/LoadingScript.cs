/*
 * Drives a loading screen. On start it either opens the Profile scene additively, or picks which
 * headline and random tip to show from shared static flags. Each frame it copies
 * OnlineAPIHelper.progressVal into the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using MyGame;

public class LoadingScript : MonoBehaviour
{

    public Slider progressBar;
    public Text loadingText;
    public Text voteText;
    public Text winnerText;
    public Text[] loadingTextAtr; 
    public RectTransform loadindTxt;
    public GameObject cancelButton;

    void Start()
    {
		Debug.Log("yyxx: LoadingScript Start: ");
		// openProfile is a one-shot flag. It is cleared here, so the next load takes the normal
		// path.
		if (RALVENIXGameConstants.openProfile)
		{
            loadingText.gameObject.SetActive(false);
            winnerText.gameObject.SetActive(false);
			voteText.gameObject.SetActive(false);
            RALVENIXGameConstants.openProfile = false;
			loadindTxt.gameObject.SetActive(true);
			GameMethods.loadAdditive("Profile", string.Empty);
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so an index from 0 to 4 is chosen and
			// loadingTextAtr needs at least five entries.
			loadingTextAtr[UnityEngine.Random.Range(0, 5)].gameObject.SetActive(true);
			// Picks a key from loadingtext_1 to loadingtext_5. Update overwrites it with
			// winnerloading every frame.
			loadingText.GetComponent<TextLocalize>().key = "loadingtext_" + UnityEngine.Random.Range(1, 6);
			// Screen 3 shows only the vote text and screen 4 only the winner text. Any other value
			// leaves loadingText as the visible headline.
			if (MainMenuScript.MainMenuScreenNum == 3)
			{
				loadingText.gameObject.SetActive(false);
				winnerText.gameObject.SetActive(false);
				voteText.gameObject.SetActive(true);
			}
			else if (MainMenuScript.MainMenuScreenNum == 4)
			{
				loadingText.gameObject.SetActive(false);
				winnerText.gameObject.SetActive(true);
				voteText.gameObject.SetActive(false);
			}
			else
			{
				winnerText.gameObject.SetActive(false);
				voteText.gameObject.SetActive(false);
			}

			// With the vote/win panel flag set, the screen stays up and shows a cancel button.
			// Otherwise changeScene is called at once.
			if (RALVENIXGameConstants.showVoteWinPanel)
            {
                this.cancelButton.SetActive(true);
			}
			else
				GameMethods.changeScene("OnlineEventsLists", "MainMenu", "Scene");
		}


    }

    public void HELLO()
    {
    }

	public void stopLoading()
	{
		Debug.Log("yyxx: LoadingScript stopLoading: ");
		// Resets the menu screen number, so a later Start does not reuse the vote or winner
		// headline.
		MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.unloadAdditive("Loading");
        RALVENIXGameConstants.showVoteWinPanel = false;
		OnlineAPIHelper.instance.cancelSHAREDCall();
	}




    private void Update()
    {
        loadingText.GetComponent<TextLocalize>().key = "winnerloading";
        progressBar.value = OnlineAPIHelper.progressVal;
    }

}
