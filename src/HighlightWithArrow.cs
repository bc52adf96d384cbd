/*
 * Draws a highlight frame and an animated arrow on a target UI object while this component is
 * enabled, and hides them when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightWithArrow : MonoBehaviour
{
    [SerializeField]
    protected RectTransform highlightTransform;
    [SerializeField]
    protected Vector2 highlightTransformSizeOffset;
    [SerializeField]
    protected RectTransform arrow;
    [SerializeField]
    protected Vector3 arrowOriginPosition = new Vector3(0, 74, 0);
    [SerializeField]
    protected MoveAnimation arrowAnimation;

    public GameObject TargetGameObject { get; set; }

    void OnEnable()
    {
        if (TargetGameObject == null)
        {
            return;
        }
        // The frame takes the target's sizeDelta plus the offset. For example, 200x80 with offset
        // (20,20) gives 220x100.
        highlightTransform.sizeDelta = (TargetGameObject.transform as RectTransform).sizeDelta + highlightTransformSizeOffset;

        highlightTransform.SetParent(TargetGameObject.transform, false);
        // As the first children, the frame and arrow are drawn before the target's other children.
        highlightTransform.SetAsFirstSibling();
        highlightTransform.gameObject.SetActive(true);

        arrow.SetParent(TargetGameObject.transform, false);
        arrow.SetAsFirstSibling();
        arrow.gameObject.SetActive(true);

        arrowAnimation.Reset();
        arrowAnimation.Play();
    }

    void OnDisable()
    {
        highlightTransform.gameObject.SetActive(false);
        arrow.gameObject.SetActive(false);

        // Resets the arrow so the next highlight's animation starts from its origin.
        arrow.anchoredPosition3D = arrowOriginPosition;
    }
}
