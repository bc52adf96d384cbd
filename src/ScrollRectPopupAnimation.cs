/*
 * Extends the scale transition so that child ScrollRects switch off while closing and back on
 * after opening, and raises inspector events at those points.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScrollRectPopupAnimation : GeneralPopupAnimation
{
    [SerializeField]
    protected UnityEvent OnPopupShown;
    [SerializeField]
    protected UnityEvent OnPopupClose;

    protected List<ScrollRect> scrollviews;

    public override void Close(CalviNor.MethodVoid callback)
    {
        base.Close(callback);
        SetEnable(false);
        if (OnPopupClose != null)
        {
            OnPopupClose.Invoke();
        }
    }

    protected override void TransitionCallback()
    {
        // The base callback runs first, and transitionStatus still says which transition ended.
        base.TransitionCallback();
        if (transitionStatus == TRANSITION_OPEN && OnPopupShown != null)
        {
            OnPopupShown.Invoke();
            SetEnable(true);
        }
    }

    public void SetEnable(bool isEnable)
    {
        if (scrollviews == null)
        {
            // ScrollRects, including inactive ones, are collected once and cached.
            scrollviews = new List<ScrollRect>(gameObject.GetComponentsInChildren<ScrollRect>(true));
        }

        for (int i = 0; i < scrollviews.Count; i++)
        {
            scrollviews[i].enabled = isEnable;
        }
    }
}
