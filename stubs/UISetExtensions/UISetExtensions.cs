// Replaces UISetExtensions: sets a Toggle's isOn with or without calling its onValueChanged listeners.
using UnityEngine.UI;

public static class UISetExtensions
{
    public static void Set(this Toggle instance, bool value, bool sendCallback)
    {
        if (sendCallback)
        {
            instance.isOn = value;
            return;
        }
        Toggle.ToggleEvent originalEvent = instance.onValueChanged;
        instance.onValueChanged = new Toggle.ToggleEvent();
        instance.isOn = value;
        instance.onValueChanged = originalEvent;
    }
}
