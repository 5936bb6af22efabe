using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script of the "Store" scene. Opening the store plays a rewarded ad instead of loading that
/// scene, so instance stays null unless the scene is loaded.
/// </summary>
public class Store : MonoBehaviour
{
    public static Store instance;
    public Text coinText;

    void Awake()
    {
        instance = this;
    }
}
