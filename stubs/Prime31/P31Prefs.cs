// Replaces Prime31's P31Prefs (ints, floats and bools kept in UnityEngine.PlayerPrefs); a missing key gives the default.
using UnityEngine;

namespace Prime31
{
    public static class P31Prefs
    {
        public static int getInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void setInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static float getFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void setFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static bool getBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }

        public static void setBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
