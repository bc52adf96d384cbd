/*
 * Text label that, after Unity computes its layout, reports its preferred width and height through
 * UnityEvents so other components can resize to fit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TitleLabel : Text
{
    [System.Serializable]
	public class FloatEvent : UnityEngine.Events.UnityEvent<float> { }

    public FloatEvent OnLayoutInputHorizontalChanged;
    public FloatEvent OnLayoutInputVerticalChanged;

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        if (OnLayoutInputHorizontalChanged != null) {
            // The event fires after the base calculation, so preferredWidth is already up to date.
            OnLayoutInputHorizontalChanged.Invoke(preferredWidth);
        }
    }

    public override void CalculateLayoutInputVertical()
    {
        base.CalculateLayoutInputVertical();
        if (OnLayoutInputVerticalChanged != null) {
            OnLayoutInputVerticalChanged.Invoke(preferredHeight);
        }
    }
}
