/*
 * The game's texts by key for the current language. Each language's table is the text asset
 * Resources/Localization/<language>.json, an object of key to text. A key with no text comes back
 * as it is, because callers also pass text that is already finished. Setting the language loads
 * its table and raises LocalizeUpdate, on which the labels redraw themselves.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor
{
    public class Localization
    {
        /// <summary>
        /// Holds the current language's font offsets, which the font setters add to each label's
        /// own size and pivot. The tables carry texts only, so both stay zero.
        /// </summary>
        public static readonly Localization instance = new Localization();

        public int CurrentFontSizeOffset;
        public Vector2 currentFontPivotOffset;

        public static event MethodVoid LocalizeUpdate;

        private static string currentLanguage;
        private static Dictionary<string, string> texts;

        public static string language
        {
            get
            {
                LoadSavedLanguage();
                return currentLanguage;
            }
            set
            {
                LoadTexts(value);
                if (LocalizeUpdate != null)
                {
                    LocalizeUpdate();
                }
            }
        }

        public static string Get(string key)
        {
            LoadSavedLanguage();
            string text;
            if (key != null && texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        public static void SetText(string key, ref Text textField)
        {
            textField.text = Get(key);
        }

        public static void SetText(string key, ref TextMeshProUGUI textField)
        {
            textField.text = Get(key);
        }

        public static void SetTextWithParameters(string key, ref Text textField, object[] parameters)
        {
            textField.text = string.Format(Get(key), parameters);
        }

        public static void SetTextWithParameters(string key, ref TextMeshProUGUI textField, object[] parameters)
        {
            textField.text = string.Format(Get(key), parameters);
        }

        /// <summary>
        /// The tables carry no fonts, so every language keeps the font the label was made with.
        /// </summary>
        public static void SetFont(Text textField)
        {
        }

        public static void SetFont(TextMeshProUGUI textField)
        {
        }

        /// <summary>
        /// Only the settings menu sets the language, so until then it is the saved choice
        /// (GameSave.GameLanguage, English when none was saved).
        /// </summary>
        private static void LoadSavedLanguage()
        {
            if (texts == null)
            {
                LoadTexts(GameSave.GameLanguage);
            }
        }

        private static void LoadTexts(string newLanguage)
        {
            TextAsset table = Resources.Load("Localization/" + newLanguage) as TextAsset;
            texts = table == null
                ? new Dictionary<string, string>()
                : JsonConvert.DeserializeObject<Dictionary<string, string>>(table.text);
            currentLanguage = newLanguage;
        }
    }
}
