// Stand-in for TMPro.TextMeshProUGUI: a TextMesh Pro label in the UI, holding its text and font sizes (colour and
// enabled come from Graphic); nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField]
        string m_text = "";
        [SerializeField]
        float m_fontSize = 36f;
        [SerializeField]
        float m_fontSizeMax = 72f;
        [SerializeField]
        bool m_enableAutoSizing;

        public string text
        {
            get => m_text;
            set => m_text = value;
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }

        public float fontSizeMax
        {
            get => m_fontSizeMax;
            set => m_fontSizeMax = value;
        }

        public bool enableAutoSizing
        {
            get => m_enableAutoSizing;
            set => m_enableAutoSizing = value;
        }
    }
}
