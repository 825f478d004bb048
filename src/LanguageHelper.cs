/*
 * Maps Unity's detected system language to a two-letter code used to pick a translation. Unknown
 * and every unlisted language fall back to "en", and the three Chinese variants collapse to one
 * code.
 */
using UnityEngine;

public class LanguageHelper
{
	public LanguageHelper ()
	{

	}


    /// <summary>
    /// Gets the ISO 639-1 Code from system language.
    /// </summary>
    /// <returns>The ISO letter2 code from system language.</returns>
    public static string Get2LetterISOCodeFromSystemLanguage() {
        // Several codes returned here, such as "af" or "pl", are not in
        // Language.supportedLanguages, so passing them to Language.SetCurrent ends in "en".
        switch (Application.systemLanguage) {
        case SystemLanguage.Afrikaans:
            return "af";
        case SystemLanguage.Arabic:
            return "ar";
        case SystemLanguage.Basque:
            return "eu";
        case SystemLanguage.Belarusian:
            return "be";
        case SystemLanguage.Bulgarian:
            return "bg";
        case SystemLanguage.Catalan:
            return "ca";
        // Plain, simplified and traditional Chinese all map to "zh", so one Chinese table serves
        // all three.
        case SystemLanguage.Chinese:
            return "zh";
        case SystemLanguage.ChineseSimplified:
            return "zh";
        case SystemLanguage.ChineseTraditional:
            return "zh";
        case SystemLanguage.Czech:
            return "cs";
        case SystemLanguage.Danish:
            return "da";
        case SystemLanguage.Dutch:
            return "nl";
        case SystemLanguage.English:
            return "en";
        case SystemLanguage.Estonian:
            return "et";
        case SystemLanguage.Faroese:
            return "fo";
        case SystemLanguage.Finnish:
            return "fi";
        case SystemLanguage.French:
            return "fr";
        case SystemLanguage.German:
            return "de";
        case SystemLanguage.Greek:
            return "el";
        case SystemLanguage.Hebrew:
            // Hebrew returns "iw" and Indonesian "in" exactly as written; a translation table must
            // use these same codes to match.
            return "iw";
        case SystemLanguage.Hungarian:
            return "hu";
        case SystemLanguage.Icelandic:
            return "is";
        case SystemLanguage.Indonesian:
            return "in";
        case SystemLanguage.Italian:
            return "it";
        case SystemLanguage.Japanese:
            return "ja";
        case SystemLanguage.Korean:
            return "ko";
        case SystemLanguage.Latvian:
            return "lv";
        case SystemLanguage.Lithuanian:
            return "lt";
        case SystemLanguage.Norwegian:
            return "no";
        case SystemLanguage.Polish:
            return "pl";
        case SystemLanguage.Portuguese:
            return "pt";
        case SystemLanguage.Romanian:
            return "ro";
        case SystemLanguage.Russian:
            return  "ru";
        case SystemLanguage.SerboCroatian:
            return "sh";
        case SystemLanguage.Slovak:
            return "sk";
        case SystemLanguage.Slovenian:
            return "sl";
        case SystemLanguage.Spanish:
            return "es";
        case SystemLanguage.Swedish:
            return "sv";
        case SystemLanguage.Thai:
            return "th";
        case SystemLanguage.Turkish:
            return "tr";
        case SystemLanguage.Ukrainian:
            return "uk";
        // Unknown maps to English explicitly, the same result as the default branch.
        case SystemLanguage.Unknown:
            return "en";
        case SystemLanguage.Vietnamese:
            return "vi";
        // Any SystemLanguage value without a case here, for example Hindi-less or newer entries,
        // returns English.
        default:
            return "en";
        }
    }
}
