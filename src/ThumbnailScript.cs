/*
 * Sets up one outfit thumbnail in the dressing screen. It loads the thumbnail sprite, builds an
 * item id from the sprite's name, and looks up the coin cost in GameDatas.itemCoinage. It then
 * wires the button to either the locked-purchase path or the free-apply path and shows "hot" or
 * "perfect" tags from GameDatas.recommended and mustHave. Clicks are handed to InGameScript, which
 * applies the item. The work runs in a coroutine that resumes one frame after initObject is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThumbnailScript : MonoBehaviour
{
    public Image image;
    public Image tagHot;
    public Image tagRecomnded;
    public Image tagMusthave;
    public Image taggedItemCost;
    public Image lockedImage;
    public Image coinImg;
    public Image freeImg;
    public Image confirmBtn;
    public Text coins;
    public Text tagItemCoin;
    Button btn;
    Table table;
    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Works on a copy of the Table with colorOptions set to -2 and then tints the image. The
    /// coroutine only sets the sprite a frame later, so the tint set here stays.
    /// </summary>
    public void initObject(Table myT, Color col, int index)
    {
        Table t1 = new Table(myT);
        t1.colorOptions = -2;
        initObject(t1, index);
        image.color = col;

    }


    public void initObject(Table myT, int canvasIndex)
    {

        StartCoroutine(initObj(myT, canvasIndex));

    }

    IEnumerator initObj(Table myT, int canvasIndex)
    {
        table = myT;
        ResourceLoader r1 = new ResourceLoader();

        // Everything below runs one frame later. btn is fetched again below in case Start has not
        // run by then.
        yield return null;

        // The asset number is the last '_' part of the thumbnail path. Numbers up to
        // InGameScript.availableItem load from Resources and higher ones from persistent storage;
        // for example, "…_12" with availableItem 10 loads from persistent storage.
        string[] t1 = table.getThumbnailPath().Split('_');
        int assetID = int.Parse(t1[t1.Length - 1]);
        try
        {
            if (assetID <= InGameScript.availableItem)
                image.sprite = ResourceLoader.Load(table.getThumbnailPath());
            else
                image.sprite = ResourceLoader.loadPersistantFile(table.getThumbnailPath());
        }
        catch
        {

        }
        // The sprite name needs at least three '_' parts. Its first and third parts form the id,
        // with folder spellings mapped to item spellings, for example "jewellery_x_7" becomes
        // "jewelry_7" and "bottom_x_3" becomes "bottoms_3", to match the itemCoinage keys and the
        // tag lists.
        string[] nam = image.sprite.name.Split('_');
        string myId = string.Empty;

        if (nam[0] == "jewellery")
        {
            myId = "jewelry" + "_" + nam[2];
        }
        else if (nam[0] == "bottom")
        {
            myId = "bottoms" + "_" + nam[2];
        }
        else
        {
            myId = nam[0] + "_" + nam[2];
        }
        int id = int.Parse(nam[2]);

        table.score = getUnLockValue(myId);
        lockedImage.gameObject.SetActive(false);

        if (btn == null)
        {
            btn = GetComponent<Button>();
        }

        // Locked items that cost more than 0 go to the purchase path. Locked items with a cost of
        // 0 are treated as free.
        if (myT.lockState.Equals("locked") && table.score > 0)
        {
            coins.text = tagItemCoin.text = table.score.ToString();
            btn.onClick.AddListener(() => { itsLocked(myId, table.score); });
            coinImg.gameObject.SetActive(true);
        }
        else
        {
            btn.onClick.AddListener(() => { takeAction(myId); });
            freeImg.gameObject.SetActive(false);
        }

        // A tag hides both price icons. The mustHave loop runs separately, so an item can carry
        // both tags.
        for (int i = 0; i < GameDatas.instance.recommended.Length; i++)
        {
            if (myId == GameDatas.instance.recommended[i])
            {
                tagRecomnded.gameObject.SetActive(true);
                coinImg.gameObject.SetActive(false);
                freeImg.gameObject.SetActive(false);
                break;
            }
        }


        for (int j = 0; j < GameDatas.instance.mustHave.Length; j++)
        {

            if (myId == GameDatas.instance.mustHave[j])
            {
                tagMusthave.gameObject.SetActive(true);
                coinImg.gameObject.SetActive(false);
                freeImg.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 when the item has no itemCoinage entry or when reading "coins" as an int throws.
    /// </summary>
    int getUnLockValue(string itemID)
    {
        int val = 0;

        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            try
            {
                val = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
            }
            catch
            {
                val = 0;
            }
        }

        return val;
    }

    /// <summary>
    /// The item type follows tag precedence: "perfect" first, then "hot", then "locked". If the
    /// player can afford the item, the unlock screen opens. Otherwise a rewarded video is offered
    /// that adds 1000 coins on success; for example, a cost of 500 against a balance of 300 takes
    /// this branch. Either way, takeActionFromLockedThumbnail runs afterwards.
    /// </summary>
    void itsLocked(string itemID, int unlockCoins)
    {
        InGameScript.instance.currentItem = itemID;
        InGameScript.instance.unlockCoin = unlockCoins;

        if (tagMusthave.gameObject.activeSelf == true)
        {
            InGameScript.instance.ItemType = "perfect";
        }
        else if (tagRecomnded.gameObject.activeSelf == true)
        {
            InGameScript.instance.ItemType = "hot";
        }
        else
        {
            InGameScript.instance.ItemType = "locked";
        }
        if (unlockCoins <= RALVENIXGameConstants.coinBalance)
        {
            InGameScript.instance.displayLockedScreen(itemID, unlockCoins);
        }
        else
        {
			if (GameDatas.instance.onlineContest == true)
			{
				GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events", false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary", false);
			}

			GAHelper.LogFireBaseEvent("assets", "event_name", InGameScript.instance.EventName.ToString(), true);
			// The success callback is registered before showads so that a completed video triggers
			// it.
			PRISATORGameJUCall.GetInstance().setRewardVideoAdSuccessEvent(() =>
			{
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = 1000;

				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;

				PlayerPrefs.Save();
				if (MainMenuScript.instance != null)
				{
					MainMenuScript.instance.refreshCoinUI();
				}
				Debug.Log("yyxx: GameMethods loadAdditive RALVENIXAdHelper.instance == null:  has not reward");
			});
			PRISATORGameJUCall.GetInstance().showads("videorewardads", "ThumbnailScript itsLocked");
        }

        InGameScript.instance.takeActionFromLockedThumbnail(table);
    }
    void itHasColorOptions()
    {

        InGameScript.instance.displayMultiColorPanel(table);

    }
    void takeAction(string itemID)
    {
        // The flag is cleared first, so the check that follows always passes and the active
        // preview button is shown before the item is applied.
        InGameScript.instance.lockedItemApplied = false;

        if (!InGameScript.instance.lockedItemApplied)
        {
            InGameScript.instance.PreviewButtonGrey.gameObject.SetActive(false);
            InGameScript.instance.PreviewButton.gameObject.SetActive(true);
        }
        InGameScript.instance.takeActionFromThumbnail(table);
    }

    public void unlockItem()
    {

    }
    void takeActionWithColor()
    {
        InGameScript.instance.takeActionFromThumbnail(table, image.color, false);
    }
}
