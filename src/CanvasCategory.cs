/*
 * Represents one lower-canvas category tab. A click turns off the previously selected tab recorded
 * in GameDatas.instance, records and highlights this one, then passes its SubCategory to the
 * InGameScript given in initObject. initObject must therefore run before any click.
 */
using System;
using MyGame;

public class CanvasCategory : UnityEngine.MonoBehaviour {
    // -- [Private/Internal Environment State ] --
    private UnityEngine.UI.Button button;
    public UnityEngine.UI.Image selectedSprite;
    public UnityEngine.UI.Image unSelectedSprite;
    public UnityEngine.UI.Text myText;

    private MyGame.SubCategory myCat;
    private InGameScript parentScript;

    #region Unity State
    private void Start() {
        button = GetComponent<UnityEngine.UI.Button>();

        button.onClick.AddListener(() => { clickedButton(); });
    }
    #endregion

    // --- (Actions :: full invocation ) ---
    #region Actions
    public MyGame.SubCategory getMe() {
        return myCat;
    }

    /// <summary>
    /// Only one tab stays highlighted, because the shared lowerCanvasSelected slot is swapped
    /// before performLowerCanvasClick runs.
    /// </summary>
    public void clickedButton() {
        if (GameDatas.instance.lowerCanvasSelected != null) {
             GameDatas.instance.lowerCanvasSelected.setSelected(false);
         }

         GameDatas.instance.lowerCanvasSelected = this;
         setSelected(true);

        parentScript.performLowerCanvasClick(myCat);
    }

    /// <summary>
    /// Shows exactly one of the two backgrounds.
    /// </summary>
    public void setSelected(bool b) {
        if(b) {
            unSelectedSprite.gameObject.SetActive(false);
            selectedSprite.gameObject.SetActive(true);
        }else{
            unSelectedSprite.gameObject.SetActive(true);
            selectedSprite.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Data
    public void initObject(String text, MyGame.SubCategory myCat, InGameScript ing) {
        // The label only picks the TextLocalize key; any other label leaves the component's
        // existing key as it is.
        switch (text)
        {
            case "HAIRSTYLE":
                myText.GetComponent<TextLocalize>().key = "hairstyle";
                break;
            case "CLOSET":
                myText.GetComponent<TextLocalize>().key = "closetbutton";
                break;
            case "ITEMS":
                myText.GetComponent<TextLocalize>().key = "itemsbutton";
                break;
            default:
                break;
        }

        this.myCat = myCat;
        parentScript = ing;
    }
    #endregion
}
