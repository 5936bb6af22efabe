/*
 * Applies a per-device layout to the attached RectTransform once, in Awake, choosing among three
 * inspector-set groups of position, size and scale: iPhone X, phone and iPad. The iPhone X group
 * is used only when the shared isPhoneX flag is true and scale_x.x is positive. Otherwise
 * DeviceSize.isPhone picks between the phone and iPad values.
 */
using UnityEngine;
using UnityEngine.UI;

public class iOSResolutionHandler : MonoBehaviour
{
    [Header("iPhone")]
	public Vector2 position_iPhone = new Vector2();
    public Vector2 deltaSize_iPhone = new Vector2(100, 100);
	public Vector3 scale_iPhone = new Vector3(1, 1, 1);
    public RectTransform scrollViewRect;
	public Vector2 scrollViewDelta_iPhone;

    [Header("iPad")]
	public Vector2 position_iPad = new Vector2();
	public Vector2 deltaSize_iPad = new Vector2(100, 100);
	public Vector3 scale_iPad = new Vector3(1, 1, 1);
	public Vector2 scrollViewDelta_iPad;

    [Header("iPhoneX")]
    public bool transformForIPhoneX = false;
    public Vector2 position_x = new Vector2();
    public Vector2 deltaSize_x = new Vector2(100, 100);
    /// <summary>
    /// Defaults to zero, so the iPhone X layout stays off until a positive x scale is set in the
    /// inspector.
    /// </summary>
    public Vector3 scale_x = new Vector3(0, 0, 0);
    public Vector2 scrollViewDelta_x;

    private RectTransform thisObject;

    void Awake()
    {
        // Replaces any inspector value of transformForIPhoneX with the shared flag before the
        // layout is chosen.
        this.transformForIPhoneX = RALVENIXGameConstants.isPhoneX;
        this.HandleResolution();
    }

    void HandleResolution()
    {
        this.thisObject = gameObject.GetComponent<RectTransform>();

		// For example, on an iPhone X with scale_x left at (0,0,0) this test fails and the phone
		// values are applied instead.
		if (this.transformForIPhoneX && this.scale_x.x > 0)
		{
            // scrollViewRect is optional. With none assigned, only this object is resized.
            if(this.scrollViewRect != null)
            {
				this.scrollViewRect.sizeDelta = this.scrollViewDelta_x;
            }


            this.thisObject.anchoredPosition = this.position_x;
            this.thisObject.sizeDelta = this.deltaSize_x;
            this.thisObject.localScale = this.scale_x;
		}
        else
        {
            if (DeviceSize.isPhone())
            {
				this.thisObject.anchoredPosition = this.position_iPhone;
				this.thisObject.sizeDelta = this.deltaSize_iPhone;
				this.thisObject.localScale = this.scale_iPhone;
            }
            else
            {
				this.thisObject.anchoredPosition = this.position_iPad;
				this.thisObject.sizeDelta = this.deltaSize_iPad;
				this.thisObject.localScale = this.scale_iPad;
            }
            if (this.scrollViewRect != null)
            {
                if(DeviceSize.isPhone())
				    this.scrollViewRect.sizeDelta = this.scrollViewDelta_iPhone;
                else
				    this.scrollViewRect.sizeDelta = this.scrollViewDelta_iPad;
            }
        }

    }
}
