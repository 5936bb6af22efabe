using UnityEngine;
using UnityEngine.UI;

namespace MyGame
{
    /// <summary>
    /// Shows the localised string of key in the Text on the same object. The text is refreshed
    /// when the key is set and each time the object is enabled, so turning a text off and on again
    /// picks up a language change.
    /// </summary>
    public class TextLocalize : MonoBehaviour
    {
        [SerializeField] string textKey;

        public string key
        {
            get { return textKey; }
            set
            {
                textKey = value;
                Localize();
            }
        }

        void OnEnable()
        {
            Localize();
        }

        // A component without a key leaves its text as it is.
        void Localize()
        {
            if (string.IsNullOrEmpty(textKey))
            {
                return;
            }
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = TextLocalization.Get(textKey);
            }
        }
    }
}
