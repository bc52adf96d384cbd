using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Handle ScrollRect Component and Scrollbar disability.
/// If the scrollview is inactive when Start called,
/// scrollrect component will be null during first SetEnable event refer to https://forum.unity3d.com/threads/onenable-問題.236212/
/// To avoid this, we don't use Start here.
/// </summary>
public class ScrollRectHandler: MonoBehaviour
{
    protected List<ScrollRect> scrollviews;

    public void SetEnable(bool isEnable)
    {
        if (null == scrollviews)
        {
            // The children are gathered on the first call, including inactive ones, not in Start,
            // so a view that starts inactive still finds its scroll rects.
            scrollviews = new List<ScrollRect>(gameObject.GetComponentsInChildren<ScrollRect>(true));
        }
        for (int i = 0; i < scrollviews.Count; i++)
        {
            scrollviews[i].enabled = isEnable;
        }
    }
}
