/*
 * Shows a loading message in a UI text box on a repeating timer. Start first picks a string array
 * for the current global language, then starts an index at a random position in it and schedules
 * DisplayText every 7 seconds after a 0.1-second delay; OnDisable cancels that schedule.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAssetsTextDisplay : MonoBehaviour
{
    public Text textBox;

    public string[] textsEnglish;
    public string[] textsFrench;
    public string[] textsItalian;
    public string[] textsSpanish;
    public string[] textsPortuguese;
    public string[] textsGerman;
    public string[] textsIndonesian;

    private int iter;
    private string[] textsToDisplay;

	// Use this for initialization
	void Start ()
    {
        Debug.Log("yyxx: LoadingAssetsTextDisplay Start ");
        ChooseLanguage ();
        iter = 0;
        // Integer Random.Range excludes its upper bound, so with 5 texts the start index is 0 to
        // 4.
        iter = UnityEngine.Random.Range(0, textsToDisplay.Length);
        this.InvokeRepeating("DisplayText", 0.1f, 7f);
	}

    void OnDisable()
    {
        // Start runs only once, so re-enabling the object does not restart the repeating call.
        this.CancelInvoke("DisplayText");
    }

    void DisplayText()
    {
        // Wraps the index back to 0 once it reaches the array length, for example 5 with 5 texts.
        if (iter >= textsToDisplay.Length)
        {
            iter = 0;
        }

        if (this.textBox != null)
        {
            this.textBox.text = "加载中...";
            Debug.Log("yyxx: LoadingAssetsTextDisplay this.textBox.text: " + this.textBox.text);
        }

        iter++;
    }

    /// <summary>
    /// Any language value not matched below gets the English array.
    /// </summary>
    void ChooseLanguage()
    {
        if(RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.French)
        {
            textsToDisplay = textsFrench;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.English)
        {
            textsToDisplay = textsEnglish;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.Germany)
        {
            textsToDisplay = textsGerman;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.Italy)
        {
            textsToDisplay = textsItalian;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.Spain)
        {
            textsToDisplay = textsSpanish;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.Portugal)
        {
            textsToDisplay = textsPortuguese;
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)GameConstants.Language.Indonesia)
        {
            textsToDisplay = textsIndonesian;
        }
        else
        {
            textsToDisplay = textsEnglish;
        }
    }
}
