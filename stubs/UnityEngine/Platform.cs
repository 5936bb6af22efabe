// Stand-in for the Unity engine: Screen, SystemInfo, Input, JsonUtility, Caching and the Android bridge, with plain values.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class MissingReferenceException : Exception { }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in Device";
        public static int systemMemorySize { get; set; } = 3072;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        // Key -> the frame count when it was pressed; it is down during the next frame only.
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        // Hook for the host and tests: GetKeyDown(key) is true during the next frame step.
        public static void PressKey(KeyCode key) { lock (pressed) pressed[key] = Runtime.FrameCount; }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (pressed) return pressed.TryGetValue(key, out int at) && at < Runtime.FrameCount;
        }

        // There is no pointer: no button goes down or up.
        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        // Called by the runtime at the end of each frame.
        internal static void EndFrame()
        {
            lock (pressed)
                foreach (var entry in new List<KeyValuePair<KeyCode, int>>(pressed))
                    if (entry.Value < Runtime.FrameCount) pressed.Remove(entry.Key);
        }
    }

    // Public fields are read, as by the engine's JSON serializer.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    // The Android bridge: there is no Java VM, so every call returns the default value.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }

        public void Call(string methodName, params object[] args) { }

        public T GetStatic<T>(string fieldName) { return default(T); }

        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) { return IntPtr.Zero; }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return 0; }
    }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}
