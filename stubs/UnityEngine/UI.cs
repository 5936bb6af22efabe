// Stand-in for the Unity engine: the UI controls (UnityEngine.UI) and Canvas, as fields and events with no drawing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool preserveAspect;

        // Sizes the object to the sprite's pixels.
        public override void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;

        public override void SetNativeSize()
        {
            if (texture != null) ((RectTransform)transform).sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Image image;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOnField;

        // A new value is sent to the onValueChanged listeners.
        public bool isOn
        {
            get { return isOnField; }
            set
            {
                if (isOnField == value) return;
                isOnField = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    // The range (minValue/maxValue) is scene data that is not in src, so the value is kept as set.
    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        int valueField;

        // As in the engine, a value is ignored while there are no options, and kept within them.
        public int value
        {
            get { return valueField; }
            set
            {
                if (options.Count == 0) return;
                valueField = Mathf.Max(0, Mathf.Min(value, options.Count - 1));
                RefreshShownValue();
            }
        }

        public void AddOptions(List<OptionData> newOptions) { options.AddRange(newOptions); }

        public void ClearOptions() { options.Clear(); valueField = 0; }

        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = valueField < options.Count ? options[valueField].text ?? "" : "";
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Constraint constraint;
        public int constraintCount = 2;
    }
}
