/*
 * Swaps the single-player and multiplayer mode images between two sprite variants, and for the
 * second variant it moves the locked and unlocked panels; a static instance gives other scripts
 * access to the first handler created.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSceneImageHandler : MonoBehaviour
{
    public static ModeSceneImageHandler instance;
    public Sprite[] singlePlayerImage;
    public Sprite[] MultiplayerImage;
    public Image singlePlayer;
    public Image multiPlayer;
    public GameObject singlePlayerLockedPanel;
    public GameObject singlePlayerUnlockedPanel;
    public GameObject multiPlayerLockedPanel;
    public GameObject multiPlayerUnlockedPanel;
    public GameObject singlePlayerText;
    public GameObject multiPlayerText;

    private void Awake()
    {
        // Only the first handler registers as instance; a later one destroys just this component,
        // not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }


    /// <summary>
    /// True selects sprite index 1 and moves all four panels; false restores the index 0 sprites
    /// only, leaving panel positions as they are.
    /// </summary>
    public void FlipImage(bool isChanged)
    {
        if (isChanged)
        {
            singlePlayer.sprite = singlePlayerImage[1];
            multiPlayer.sprite = MultiplayerImage[1];
            multiPlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(198f, -45f);
            multiPlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(221f, -63f);
            singlePlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-193f, -61f);
            singlePlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-207f, -68f);
        }
        else
        {
            singlePlayer.sprite = singlePlayerImage[0];
            multiPlayer.sprite = MultiplayerImage[0];
        }
    }
}
