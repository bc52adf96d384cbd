/*
 * Restyles a sibling Text's color to match a ButtonStatus, using three colors set in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextSetter : StatusSetter
{
    protected Text target;

    /// <summary>
    /// By default Normal and Active share the same color, so only Deactive looks different unless
    /// the inspector changes them.
    /// </summary>
    [SerializeField]
    protected Color normalColor = new Color32(80, 51, 0, 255);

    [SerializeField]
    protected Color activeColor = new Color32(80, 51, 0, 255);

    [SerializeField]
    protected Color deactiveColor = new Color32(95, 123, 108, 255);

    public Text Target
    {
        get
        {
            // The Text is looked up on first use and cached. RequireComponent ensures it exists.
            if (target == null)
            {
                target = GetComponent<Text>();
            }
            return target;
        }
    }

    public override void SetStatus(ButtonStatus status)
    {
        switch (status)
        {
            case ButtonStatus.Normal:
                Target.color = normalColor;
                break;
            case ButtonStatus.Active:
                Target.color = activeColor;
                break;
            case ButtonStatus.Deactive:
                Target.color = deactiveColor;
                break;
        }
    }

    public override void SetUIActive(bool isActive)
    {
        // Active maps to Normal and inactive to Deactive. The Active status is never chosen here.
        if (isActive)
        {
            SetStatus(ButtonStatus.Normal);
        }
        else
        {
            SetStatus(ButtonStatus.Deactive);
        }
    }
}
