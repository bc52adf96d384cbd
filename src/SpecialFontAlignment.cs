/*
 * Shifts a RectTransform's pivot by the current font's pivot offset from Localization, reapplying
 * it whenever the language updates while the object is enabled.
 */
using UnityEngine;

public class SpecialFontAlignment : MonoBehaviour
{
    protected RectTransform rTransform;
    protected Vector2 origPivot;
    protected bool mStarted;

    void Awake ()
    {
        rTransform = GetComponent<RectTransform>();
        if (rTransform)
        {
            // The original pivot is kept so that offsets are added to it rather than stacked on
            // each other.
            origPivot = rTransform.pivot;
        }
    }

    protected virtual void Start ()
    {
        mStarted = true;
        OnLocalize();
    }

    protected virtual void OnEnable()
    {
        CalviNor.Localization.LocalizeUpdate += OnLocalize;
        // The first application waits for Start; later re-enables apply the offset at once.
        if (mStarted)
        {
            OnLocalize();
        }
    }

    protected virtual void OnDisable()
    {
        CalviNor.Localization.LocalizeUpdate -= OnLocalize;
    }

    public virtual void OnLocalize()
    {
        if (rTransform)
        {
            // A pivot of (0.5, 0.5) with an offset of (0, 0.1) becomes (0.5, 0.6).
            rTransform.pivot = new Vector2(
                origPivot.x + CalviNor.Localization.instance.currentFontPivotOffset.x , 
                origPivot.y + CalviNor.Localization.instance.currentFontPivotOffset.y);
        }
    }
}
