/*
 * Maps the system language onto three choices: Russian and Arabic each map to themselves, and
 * every other language maps to English.
 */
using UnityEngine;

public class Languages
{
    public enum Language { English, Russian, Arabic }

    public static Language GetLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian: return Language.Russian;
            case SystemLanguage.Arabic: return Language.Arabic;
            default: return Language.English;
        }
    }
}
