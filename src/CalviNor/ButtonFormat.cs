/*
 * Describes one popup button: the localization key for its label, an optional click action and,
 * from AlignmentObject, where to place it. Every constructor funnels into SetParameters, so
 * missing arguments get the same defaults.
 */
using System;
using UnityEngine;

namespace CalviNor
{
    public class ButtonFormat : AlignmentObject
    {
        public string ButtonText;
        public Action ButtonAction;

        public ButtonFormat()
        {
            SetParameters(string.Empty, null, SpriteAlignment.Custom, Vector3.zero, false);
        }

        public ButtonFormat(string text)
        {
            SetParameters(text, null, SpriteAlignment.Custom, Vector3.zero, false);
        }

        public ButtonFormat(Action action)
        {
            SetParameters(string.Empty, action, SpriteAlignment.Custom, Vector3.zero, false);
        }

        public ButtonFormat(string text, Action action)
        {
            SetParameters(text, action, SpriteAlignment.Custom, Vector3.zero, false);
        }

        /// <summary>
        /// Without an explicit alignment the button keeps SpriteAlignment.Custom, which
        /// GeneralReusablePopup reads as leaving the prefab's placement unchanged; the offset stays
        /// zero and auto-pivot stays off.
        /// </summary>
        public ButtonFormat(string text, Action action, SpriteAlignment align, bool isAutoPivot)
        {
            SetParameters(text, action, align, Vector3.zero, isAutoPivot);
        }

        public ButtonFormat(string text, Action action, SpriteAlignment align, bool isAutoPivot, Vector3 alignOffset)
        {
            SetParameters(text, action, align, alignOffset, isAutoPivot);
        }

        /// <summary>
        /// The argument order differs here: the offset comes before isAutoPivot, the reverse of the
        /// last public constructor.
        /// </summary>
        protected virtual void SetParameters(string text, Action action, SpriteAlignment align, Vector3 alignOffset, bool isAutoPivot)
        {
            ButtonText = text;
            ButtonAction = action;
            AlignmentMethod = align;
            IsAutoPivot = isAutoPivot;
            AlignOffset = alignOffset;
        }
    }
}
