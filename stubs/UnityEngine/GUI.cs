// Stand-in for the Unity engine: the immediate-mode GUI used by the debug harnesses (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // Label -> the frame count when it was pressed; pressed labels are clicked during the next frame's OnGUI.
        static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();

        // Hook for the host and tests: during the next OnGUI, GUI.Button with this label returns true once.
        public static void PressButton(string label) { lock (pressed) pressed[label] = Runtime.FrameCount; }

        public static bool Button(Rect position, string text)
        {
            lock (pressed)
                return pressed.TryGetValue(text, out int at) && at < Runtime.FrameCount && pressed.Remove(text);
        }

        // Called by the runtime at the end of each frame.
        internal static void EndFrame()
        {
            lock (pressed)
                foreach (var entry in new List<KeyValuePair<string, int>>(pressed))
                    if (entry.Value < Runtime.FrameCount) pressed.Remove(entry.Key);
        }
    }
}
