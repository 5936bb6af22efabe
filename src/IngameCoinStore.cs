/*
 * Builds the in-game coin pack list. The comma-separated order in
 * RALVENIXGameConstants.IngameCoinPackOrder drives one prefab instance per entry, and each
 * instance is set up through its CoinPackHandler. The static instance is the first copy to wake,
 * and later copies remove this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameCoinStore : MonoBehaviour {
    public GameObject ingameStorePatch,ingameStoreShoePatch,IAPText ;
    public GameObject coinPackPrefab;
    public static IngameCoinStore instance;
    public static string FireBaseSource = string.Empty;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Only this component is destroyed; its GameObject stays.
            Destroy(this);
        }
    }

    void Start () {
      
    }

    public void displayCoinPack()
    {
        IAPText.SetActive(true);
        // Old packs are cleared from both containers so that a repeated call does not stack
        // duplicates; Unity destroys them at the end of the frame.
        foreach (Transform child in ingameStorePatch.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in ingameStoreShoePatch.transform)
        {
            Destroy(child.gameObject);
        }
        ingameStoreShoePatch.SetActive(true);
        ingameStorePatch.SetActive(true);
        string order = RALVENIXGameConstants.IngameCoinPackOrder;
        Debug.Log("GameDatas.instance.StoreOrder ::::::::" + order);

        string[] stringSplit = order.Split(new string[] { "," }, System.StringSplitOptions.None);
        CoinPackHandler.EventTriggered = false;

        if (stringSplit.Length > 0)
        {
            for (int i = 0; i < stringSplit.Length; i++)
            {
                GameObject coinPack;
               // In the Ingame scene, the Shoes and Prop categories use the shoe container; every
               // other case uses the main container.
               if (SceneManager.GetActiveScene().name == "Ingame" )
                {
                    if(((MyGame.Category)GameDatas.instance.sideCanvasSelected.getMe()).ToString()=="Shoes"||
                        ((MyGame.Category)GameDatas.instance.sideCanvasSelected.getMe()).ToString()=="Prop")
                    {
                        coinPack = Instantiate(coinPackPrefab, ingameStoreShoePatch.transform);
                    }
                    else
                    {
                        coinPack = Instantiate(coinPackPrefab, ingameStorePatch.transform);
                    }
                }
                else
                {
                    coinPack = Instantiate(coinPackPrefab, ingameStorePatch.transform);
                }
                coinPack.name = stringSplit[i];
                CoinPackHandler coinPackHandler = coinPack.GetComponent<CoinPackHandler>();
                // IDs are one-based by position, so the order "a,b" gives packs named a and b with
                // IDs 1 and 2.
                coinPackHandler.instanceID = i + 1;
                coinPackHandler.initCoinPack();
            }
        }
    }
}
