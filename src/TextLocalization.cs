// Localised UI strings: one "key=value" file per language in Resources/Localization, English as the fallback.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI strings of the selected language. Each language is the TextAsset
/// Localization/&lt;Language&gt; with one "key=value" line per string ("\n" in a value is a line
/// break). A key missing in the selected language falls back to English, and a key missing there
/// too shows the key itself.
/// </summary>
public static class TextLocalization
{
    const string FOLDER = "Localization/";
    const string FALLBACK_LANGUAGE = "English";

    // Same order as RALVENIXGameConstants.currentLanguage and Settings.changelanguage.
    static readonly string[] languageNames = { "English", "French", "Italian", "Spanish", "Portuguese", "German", "Indonesian", "Russian", "Turkish", "Japanese", "Mandarin" };

    static Dictionary<string, string> fallbackStrings;
    static Dictionary<string, string> currentStrings;

    /// <summary>
    /// Loads the English strings. The selected language is kept, so Init followed by
    /// SelectLanguage switches languages.
    /// </summary>
    public static void Init()
    {
        fallbackStrings = LoadStrings(FALLBACK_LANGUAGE) ?? new Dictionary<string, string>();
        if (currentStrings == null)
        {
            currentStrings = fallbackStrings;
        }
    }

    /// <summary>
    /// language is one of the names Settings passes, e.g. "French" or "Mandarin". An unknown
    /// language shows English.
    /// </summary>
    public static void SelectLanguage(string language)
    {
        if (fallbackStrings == null)
        {
            Init();
        }
        currentStrings = LoadStrings(language);
        if (currentStrings == null)
        {
            Debug.Log("TextLocalization: no strings for " + language + ", using " + FALLBACK_LANGUAGE);
            currentStrings = fallbackStrings;
        }
    }

    /// <summary>
    /// The string for key in the selected language. Before any selection, the language stored in
    /// RALVENIXGameConstants.currentLanguage is selected.
    /// </summary>
    public static string Get(string key)
    {
        if (currentStrings == null)
        {
            int index = RALVENIXGameConstants.currentLanguage;
            SelectLanguage(index >= 0 && index < languageNames.Length ? languageNames[index] : FALLBACK_LANGUAGE);
        }
        string value;
        if (currentStrings.TryGetValue(key, out value) || fallbackStrings.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    /// <summary>
    /// Localises key into textBox, then puts amount into "@@@" and "{0}".
    /// </summary>
    public static void manageLocalizedText(Text textBox, int amount, string key)
    {
        string text = Get(key);
        text = text.Replace("@@@", amount.ToString());
        textBox.text = text.Replace("{0}", amount.ToString());
    }

    static Dictionary<string, string> LoadStrings(string language)
    {
        TextAsset asset = Resources.Load(FOLDER + language, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            return null;
        }
        Dictionary<string, string> strings = new Dictionary<string, string>();
        foreach (string line in asset.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator <= 0)
            {
                continue;
            }
            strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
        }
        return strings;
    }
}
