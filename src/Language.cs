/*
 * Lazily created singleton holding translation tables keyed first by language code, then by text
 * key. Tables are added with InjectLanguage; GetText looks the key up in the current language's
 * table, replaces ${name} placeholders when replacements are given, and on a missing key returns
 * an empty string after reporting a custom Crashlytics exception. SetCurrent only accepts codes in
 * supportedLanguages.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Language
{
    private static Language instance;

    private Language() { }

    public static Language Instance()
    {
        if (instance == null)
        {
            instance = new Language();
        }
        return instance;
    }

    /// <summary>
    /// Static and shared; injecting the same code again replaces that whole table.
    /// </summary>
    static Dictionary<string, Dictionary<string, string>> languageKeys = new Dictionary<string, Dictionary<string, string>>();
    public string currentLanguage = "en";
    public static List<string> supportedLanguages = new List<string> { "en", "de", "es", "fr", "it", "nl", "pt", "sv", "tr", "zh", "ru", "ja", "ko", "th" };
    public static string GetText(string key, Dictionary<string, string> replacements = null)
    {		
        // An empty key returns here, so it is never reported as missing.
        if (key == string.Empty)
        {
            return string.Empty;
        }

        if (Instance().HasText(key))
        {
            if (replacements != null)
            {
                return Substitute(languageKeys[Instance().currentLanguage][key], replacements);
            }
            else
            {
                return languageKeys[Instance().currentLanguage][key];
            }
        }
        else
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("LanguageKey Exception", "Language key: \"" + key + "\" not found", StackTraceUtility.ExtractStackTrace());
            Debug.Log("StackTraceUtility.ExtractStackTrace (): " + StackTraceUtility.ExtractStackTrace());
            return string.Empty;
        }
    }

    public static string GetCurrent()
    {			
        return Instance().currentLanguage;
    }

    public static string SetCurrent(string locale)
    {
        // Any locale outside supportedLanguages falls back to English, e.g. "pl" stores and
        // returns "en".
        string currentLanguage = "en";

        if (supportedLanguages.Contains(locale))
        {
            currentLanguage = locale;
        }

        return Instance().currentLanguage = currentLanguage;

    }

    private bool HasText(string key)
    {
        // A key whose value is null or empty counts as missing, so GetText reports it.
        if ((languageKeys != null) && languageKeys.ContainsKey(currentLanguage) && languageKeys[currentLanguage].ContainsKey(key) && languageKeys[currentLanguage][key] != null && languageKeys[currentLanguage][key].Length > 0)
        {
            return true;
        }

        return false;
    }

    private static string Substitute(string text, Dictionary<string, string> replacements)
    {
        if (text == null) return string.Empty;
        foreach (KeyValuePair<string, string> pair in replacements)
        {
            // Every occurrence is replaced, e.g. "${n} left" with n = "3" gives "3 left";
            // placeholders without an entry stay as written.
            text = text.Replace("${" + pair.Key + "}", pair.Value);
        }
        return text;
    }

    public void InjectLanguage(string language, Dictionary<string, string> values)
    {
        languageKeys[language] = values;
    }

    public Dictionary<string, string> GetTextMap(string language) 
    {
        // Throws KeyNotFoundException for a language that was never injected.
        return languageKeys[language];
    }
}
