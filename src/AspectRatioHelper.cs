/*
 * Moves this UI element to one of two anchored positions, chosen in Start from the screen's
 * height-to-width ratio.
 */
using UnityEngine;
using System.Diagnostics;

public class AspectRatioHelper : MonoBehaviour
{
    public Vector2 targetPositionForLowerAspect;
    public Vector2 targetPositionForHigherAspect;

    public float aspect;

    GameObject UIObject;

    void Awake()
    {
        UIObject = this.gameObject;

        aspect = AspecRatio();
        UnityEngine.Debug.Log("Aspect: " + aspect);
    }

    // Use this for initialization
    void Start()
    {
        // For example, a 1080x1920 portrait screen gives 1920/1080 ≈ 1.78 and takes the higher
        // position, while a 1536x2048 screen gives about 1.33 and takes the lower one.
        if (AspecRatio() < 1.7f)
        {
            UIObject.GetComponent<RectTransform>().anchoredPosition = targetPositionForLowerAspect;
        }
        else
        {
            UIObject.GetComponent<RectTransform>().anchoredPosition = targetPositionForHigherAspect;
        }

        
    }

    
    
    /// <summary>
    /// The ratio is height divided by width, so it grows as the screen gets taller.
    /// </summary>
    private float AspecRatio()
    {
        float height = ((float)Screen.height / (float)Screen.width);

        return height;
    }
}
