// Stand-in for UnityEngine.UI.Text: the label's text, colour and font size; its preferred size is estimated, not measured.
using System;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        string m_Text = "";
        [SerializeField]
        int m_FontSize = 14;
        [SerializeField]
        bool m_BestFit;
        [SerializeField]
        int m_MaxSize = 40;

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }

        public int fontSize
        {
            get => m_FontSize;
            set => m_FontSize = value;
        }

        public bool resizeTextForBestFit
        {
            get => m_BestFit;
            set => m_BestFit = value;
        }

        public int resizeTextMaxSize
        {
            get => m_MaxSize;
            set => m_MaxSize = value;
        }

        /// <summary>The longest line's length, a character taken as half the font size wide.</summary>
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * m_FontSize * 0.5f;
            }
        }

        /// <summary>One font size per line.</summary>
        public virtual float preferredHeight => m_Text.Split('\n').Length * m_FontSize;

        // The layout passes: the preferred size is worked out when it is read, so they have nothing to store.
        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }
    }
}
