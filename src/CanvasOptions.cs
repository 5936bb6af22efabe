/*
 * Side-canvas counterpart of the category tab. initObject sets its icons, Category and index. A
 * click stores that index and the category's string form on InGameScript.instance, makes this the
 * single selected option in GameDatas.instance and asks the parent script to act on the category.
 */
using System;

public class CanvasOptions : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Button button;
    // -- [Private/Internal Environment State ] --
    public UnityEngine.UI.Image selectedSprite;
    public UnityEngine.UI.Image unSelectedSprite;
    public UnityEngine.UI.Image selIcon;
    public UnityEngine.UI.Image unSIcon;

    private MyGame.Category myCat;
    private InGameScript parentScript;

    public int id;

    #region Unity State
    private void Start() {
        button = GetComponent<UnityEngine.UI.Button>();
        button.onClick.AddListener(() => { clickedButton(); });
    }
    #endregion

    // --- (Actions :: full invocation ) ---

    #region Actions
    public MyGame.Category getMe() {
        return myCat;
    }

    public void clickedButton () {
        // Any exception in these steps is caught and discarded, so a failure part way keeps the
        // assignments made before it and skips the parent call.
        try{
                    InGameScript.instance.currentItemIndex = id;
                     if(GameDatas.instance.sideCanvasSelected != null) {
                         GameDatas.instance.sideCanvasSelected.setSelected(false);
                     }

                     GameDatas.instance.sideCanvasSelected = this;
                     setSelected (true);
                     InGameScript.instance.CANVASOPTION = myCat.ToString();


                    parentScript.performSideCanvasClick(myCat);
                }catch
                {
                }
        }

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
    /// <summary>
    /// The index becomes id, which each click reads as the current item index. selIcon and unSIcon
    /// take the given sprites, while setSelected switches the backgrounds.
    /// </summary>
    public void initObject (UnityEngine.Sprite selected, UnityEngine.Sprite unSelected, MyGame.Category myCat, InGameScript ing, int index) {
                        selIcon.sprite = selected;
                        unSIcon.sprite = unSelected;
                        this.myCat = myCat;
                        parentScript = ing;
                        id = index;
                    }
    #endregion

}
