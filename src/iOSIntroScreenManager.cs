/*
 * Picks an intro sprite on Awake from the screen's height-to-width ratio, choosing between
 * tall-phone, regular-phone and tablet art.
 */
using UnityEngine;
using UnityEngine.UI;

public class iOSIntroScreenManager : MonoBehaviour
{
    public Image introImage;
    public Sprite[] introSprites;
    public Sprite[] ratio2IntroSprites;
    public Sprite[] tabletSprite;
    public GameObject tapToContinue;

    void Awake()
    {
        float ratio = (float)Screen.height / (float)Screen.width;
        Debug.Log("ratio;::::::" + ratio);
        // Example: a 2436-high, 1125-wide screen gives about 2.17 and runs this branch. A
        // 1280-high, 800-wide screen gives exactly 1.6f and takes the phone branch, while 1024 by
        // 768 (1.33) on a non-phone gets the tablet sprite. Random.Range excludes its upper bound,
        // so any array index can be picked.
        if (ratio >= 2)
        {
            RALVENIXGameConstants.isPhoneX = true;
            introImage.sprite = ratio2IntroSprites[Random.Range(0, ratio2IntroSprites.Length)];
            introImage.transform.localScale = Vector2.one * 0.724f;
            introImage.SetNativeSize();
        }
        else if (DeviceSize.isPhone() || ratio == 1.6f)
        {
            introImage.sprite = introSprites[Random.Range(0, introSprites.Length)];

            tapToContinue.GetComponent<RectTransform>().anchoredPosition = new Vector2(17f, -590f);
        }
        else
        {
            introImage.sprite = tabletSprite[0];
        }
    }
}
