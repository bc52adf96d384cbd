/*
 * Points a tutorial arrow at a world position and can show a caption under it. SetIndicator turns
 * the arrow on and sets its facing. It then moves the arrow to the target and nudges it by an
 * offset in its own rect space. The overload that takes text does all of that first, then fills
 * the caption and places it a fixed distance below the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

using CalviNor;

public class GeneralTutorialSheet : MonoBehaviour {
    [SerializeField]
    protected RectTransform indicator;
    [SerializeField]
    protected Text description;
    [SerializeField]
    protected UILocalize descriptionKey;

    /// <summary>
    /// The arrow's transform is rewritten only when the requested direction differs from this
    /// cached value. Right is the starting value and matches unit scale with no rotation.
    /// </summary>
    protected IndicatorDirection currentDirection = IndicatorDirection.Right;
    public void SetIndicator(Vector3 pointTo, IndicatorDirection d, Vector3 rectOffset) {
        indicator.gameObject.SetActive(true);

        if(currentDirection != d) {
            currentDirection = d;

            switch(currentDirection) {
                case IndicatorDirection.Right:
                    indicator.transform.localScale = Vector3.one;
                    indicator.transform.localEulerAngles = Vector3.zero;
                    break;
                case IndicatorDirection.Left:
                    // Left mirrors the arrow with a negative x scale instead of rotating it 180
                    // degrees, so the graphic is not turned upside down.
                    indicator.transform.localScale = new Vector3(-1, 1, 1);
                    indicator.transform.localEulerAngles = Vector3.zero;
                    break;
                case IndicatorDirection.Up:
                    indicator.transform.localScale = Vector3.one;
                    indicator.transform.localEulerAngles = new Vector3(0, 0 ,90);
                    break;
                case IndicatorDirection.Down:
                    indicator.transform.localScale = Vector3.one;
                    indicator.transform.localEulerAngles = new Vector3(0, 0, -90);
                    break;
            }
        }

        // The world position is set first so the anchored offset is added on top of the target
        // point. Doing these in the other order would throw the offset away.
        indicator.transform.position = pointTo;
        indicator.anchoredPosition3D += rectOffset;
    }

    public void SetIndicator(Vector3 pointTo, IndicatorDirection d, Vector3 rectOffset, string text, bool isKey) {
        SetIndicator(pointTo, d, rectOffset);

        description.gameObject.SetActive(true);
        // When isKey is true, the string is a localization key handed to UILocalize; otherwise it
        // is shown as literal text.
        if(isKey) {
            descriptionKey.Key = text;
        } else {
            description.text = text;
        }
        RectTransform rt = description.transform as RectTransform;
        // The caption is centred horizontally and sits 130 units below the arrow's anchored y. For
        // example, an arrow at y 200 puts the caption at y 70. This relies on the arrow already
        // having been moved by the call above.
        rt.anchoredPosition3D = new Vector3(0, indicator.anchoredPosition.y - 130);
    }
}
