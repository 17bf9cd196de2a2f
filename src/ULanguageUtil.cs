/*
 * Turns a Unity SystemLanguage value into the short code that ULanguageManager appends to
 * Language/ when loading its text asset, both at startup from Application.systemLanguage and from
 * SetLanguage(SystemLanguage). Each case assigns one fixed string and breaks, and the single
 * return at the end passes on whatever was assigned.
 */
using UnityEngine;

public class ULanguageUtil {
    /// <summary>
    /// Unlisted languages, including Unknown, fall back to simplified Chinese.
    /// </summary>
    public static string SystemLanguageToCode(SystemLanguage lang)
    {
        // Set to the fallback before the switch, so the default branch needs no assignment of its
        // own and the method never returns null.
        string langCode = "zh_Hans";
        // Cases share a body only where labels are stacked, as with the two Chinese values, so
        // each enum value maps to exactly one code.
        switch (lang)
        {
            case SystemLanguage.Afrikaans:
                langCode = "af";
                break;
            case SystemLanguage.Arabic:
                langCode = "ar";
                break;
            case SystemLanguage.Basque:
                langCode = "eu";
                break;
            case SystemLanguage.Belarusian:
                langCode = "be";
                break;
            case SystemLanguage.Bulgarian:
                langCode = "bg";
                break;
            case SystemLanguage.Catalan:
                langCode = "ca";
                break;
            // The generic Chinese value shares the simplified code, so a device that reports plain
            // Chinese loads the same zh_Hans file as ChineseSimplified.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                langCode = "zh_Hans";
                break;
            // Traditional Chinese is the only Chinese variant with its own file, zh_Hant.
            case SystemLanguage.ChineseTraditional:
                langCode = "zh_Hant";
                break;
            case SystemLanguage.Czech:
                langCode = "cs";
                break;
            case SystemLanguage.Danish:
                langCode = "da";
                break;
            case SystemLanguage.Dutch:
                langCode = "nl";
                break;
            // For a device set to English, Initialize gets "en" here and ULanguageManager loads
            // Language/en.
            case SystemLanguage.English:
                langCode = "en";
                break;
            case SystemLanguage.Estonian:
                langCode = "et";
                break;
            case SystemLanguage.Faroese:
                langCode = "fo";
                break;
            case SystemLanguage.Finnish:
                // The returned code must match the file name under Resources/Language exactly, or
                // loading fails and all text is empty.
                langCode = "fi";
                break;
            case SystemLanguage.French:
                langCode = "fr";
                break;
            case SystemLanguage.German:
                langCode = "de";
                break;
            case SystemLanguage.Greek:
                langCode = "el";
                break;
            case SystemLanguage.Hebrew:
                langCode = "he";
                break;
            case SystemLanguage.Hungarian:
                langCode = "hu";
                break;
            case SystemLanguage.Icelandic:
                langCode = "is";
                break;
            case SystemLanguage.Indonesian:
                langCode = "id";
                break;
            case SystemLanguage.Italian:
                langCode = "it";
                break;
            case SystemLanguage.Japanese:
                langCode = "ja";
                break;
            case SystemLanguage.Korean:
                langCode = "ko";
                break;
            case SystemLanguage.Latvian:
                langCode = "lv";
                break;
            case SystemLanguage.Lithuanian:
                langCode = "lt";
                break;
            // Every code here needs a matching language file, since no second fallback exists.
            case SystemLanguage.Norwegian:
                langCode = "nn";
                break;
            case SystemLanguage.Polish:
                langCode = "pl";
                break;
            case SystemLanguage.Portuguese:
                langCode = "pt";
                break;
            case SystemLanguage.Romanian:
                langCode = "ro";
                break;
            case SystemLanguage.Russian:
                langCode = "ru";
                break;
            // SerboCroatian maps to a single code, so one file serves that whole enum value.
            case SystemLanguage.SerboCroatian:
                langCode = "sr";
                break;
            case SystemLanguage.Slovak:
                langCode = "sk";
                break;
            case SystemLanguage.Slovenian:
                langCode = "sl";
                break;
            case SystemLanguage.Spanish:
                langCode = "es";
                break;
            case SystemLanguage.Swedish:
                langCode = "sv";
                break;
            case SystemLanguage.Thai:
                langCode = "th";
                break;
            case SystemLanguage.Turkish:
                langCode = "tr";
                break;
            case SystemLanguage.Ukrainian:
                langCode = "uk";
                break;
            case SystemLanguage.Vietnamese:
                langCode = "vi";
                break;
            // Reached for any enum value not named above; langCode keeps its initial value and the
            // manager loads that file like any other.
            default:
                break;
        }
        // The result goes straight into a Resources path, so file names must use these codes
        // exactly as written, underscore included.
        return langCode;
    }
	
}
