/*
 * Listens for localization updates while enabled. On each update, it maps the current language
 * name to a language tag, falling back to "en" for any name it does not list.
 */
using System.Collections.Generic;
using CalviNor;

public class PowerCoreLocalization : Singleton<PowerCoreLocalization>
{
    static Dictionary<string, int> button;
    
    protected virtual void OnEnable ()
    {
        Localization.LocalizeUpdate += OnLocalize;
    }

    protected virtual void OnDisable ()
    {
        Localization.LocalizeUpdate -= OnLocalize;
    }

    public void OnLocalize ()
    {
        string language = Localization.language;
        // Kept when Localization.language matches none of the cases, including when it is null,
        // since a switch on a null string takes no case.
        string stringLCID = "en";
        // Names must match exactly, case included; "SC" and "TC" map to the simplified and
        // traditional Chinese tags, and the Spanish and Portuguese variants get separate regional
        // tags.
        switch (language)
        {
            case "English":
            stringLCID = "en";
            break;
            case "French":
            stringLCID = "fr";
            break;
            case "German":
            stringLCID = "de";
            break;
            case "Italian":
            stringLCID = "it";
            break;
            case "Portuguese":
            stringLCID = "pt";
            break;
            case "BrazilianPortuguese":
            stringLCID = "pt-BR";
            break;
            case "Japanese":
            stringLCID = "ja";
            break;
            case "LatinSpanish":
            stringLCID = "es-MX";
            break;
            case "Spanish":
            stringLCID = "es";
            break;
            case "Korean":
            stringLCID = "ko";
            break;
            case "SC":
            stringLCID = "zh-CN";
            break;
            case "TC":
            stringLCID = "zh-TW";
            break;
            case "Turkish":
            stringLCID = "tr";
            break;
            case "Russian":
            stringLCID = "ru";
            break;
        }
    }
}
