/*
 * Shows one purchasable item in an unlock list from an id such as "top_12". It splits the id into
 * a type and an asset number and sets InGameScript.availableItem to the bundled count for that
 * type. It then loads the thumbnail from Resources or persistent storage, shows the coin cost, and
 * adds that cost to ProfilePage.CostCalc.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockOutfitScript : MonoBehaviour
{
    public Image itemImage;
    public Text coins;

    Table table;
    List<Table> outfitList = new List<Table>();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initObject(Table myT, Color col, int index)
    {
        Table t1 = new Table(myT);
    }



    public void initObject(string itemID, int arrIndex)
    {
        ResourceLoader r1 = new ResourceLoader();
        string[] t1 = itemID.Split('_');
        int assetID = int.Parse(t1[t1.Length - 1]);
        Debug.Log("assetId:::::::::::::::::::::::::::" + assetID+"::::::DKKKKKKKKKKKKKKKKKKKKKKKK::::"+ t1[0]);

        string itemType = t1[0];

        // Besides setting the bundled count, this maps item spellings to folder spellings
        // ("bottoms" to "bottom", "jewelry" to "jewellery"). An unknown type leaves availableItem
        // at its previous value. Because availableItem is a shared static, ThumbnailScript's loads
        // read whatever this last set.
        switch (itemType)
        {
            case "top":
                InGameScript.availableItem = RALVENIXGameConstants.topCount;
                break;
            case "bottoms":
                t1[0] = "bottom";
                InGameScript.availableItem = RALVENIXGameConstants.pantCount;
                break;
            case "dress":
                InGameScript.availableItem = RALVENIXGameConstants.dressCount;
                break;

            case "swim":
                InGameScript.availableItem = RALVENIXGameConstants.beachCount;
                break;
            case "accessory":
                InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
                break;
            case "jewelry":
                t1[0] = "jewellery";
                InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
                break;
            case "shoes":
                InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
                break;
            case "bag":
                InGameScript.availableItem = RALVENIXGameConstants.bagCount;
                break;
            case "prop":
                InGameScript.availableItem = RALVENIXGameConstants.propCount;
                break;
        }

        if (assetID <= InGameScript.availableItem)
        {
            // For example, "top_12" with topCount 20 loads "top_thumb/top_thumb_12" from
            // Resources.
            itemImage.sprite = ResourceLoader.Load(t1[0] + "_thumb/" + t1[0] + "_thumb_" +assetID);
        }
        else
        {
            itemImage.sprite = ResourceLoader.loadPersistantFile(t1[0] + "_thumb/" + t1[0] + "_thumb_" + assetID);
        }
        itemImage.GetComponent<Image>().preserveAspect = true;
        Debug.Log("itemID:::::::::::::::::" + itemID);
        // Failures, such as a missing entry or a non-numeric cost, are swallowed. If parsing fails
        // after coins.text is set, the cost still shows but is not added to the total.
        try
        {
            coins.text = (string)GameDatas.instance.itemCoinage[itemID]["coins"];
            Debug.Log("GameDatas.instance.itemCoinage [itemID]" + (string)GameDatas.instance.itemCoinage[itemID]["coins"]);
            // CostCalc is a running static sum, so each call adds this item's cost to it.
            ProfilePage.CostCalc = ProfilePage.CostCalc + int.Parse((string)GameDatas.instance.itemCoinage[itemID]["coins"]);
            if (itemID.IndexOf("top") != -1)
            {

                    Debug.Log("INSIDE IF::::::::::::::::::::::" + itemID);
            }
            }
        catch
        {

        }

    }


}
