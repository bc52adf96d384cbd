/*
 * One bingo square. It shows a number, or a star when the number is -1, and switches between hit
 * and non-hit images and colours by NumberBoardStatus. SetNumberBoardStatus acts only when the
 * status changes. currentStatus starts as None, so the first real status is always applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class BingoNumber : MonoBehaviour
{
    /// <summary>
    /// The switch has no None case. None serves only as the initial value, so that any first status
    /// counts as a change.
    /// </summary>
    public enum NumberBoardStatus
    {
        Normal,
        Hit,
        HitLine,
        White,
        None
    }

    [SerializeField]
    protected UnityEngine.UI.Image nonHitImage;
    [SerializeField]
    protected UnityEngine.UI.Image hitImage;

    [SerializeField]
    protected ImageSetter hitImageSetter;
    [SerializeField]
    protected ImageSetter nonHitImageSetter;

    [SerializeField]
    protected UnityEngine.UI.Text number;
    [SerializeField]
    protected UnityEngine.UI.Image star;

    [SerializeField]
    protected Animator animator;

    /// <summary>
    /// Yellow for squares in a completed line, pale blue for hits, and a darker blue for normal and
    /// White squares. The star and the number share these colours.
    /// </summary>
    public readonly Color32 HitLineNumberColour = new Color32(251, 228, 65, 255);
    public readonly Color32 HitNumberColour =  new Color32(220, 245, 255, 255);
    public readonly Color32 NormalNumberColour = new Color32(182, 216, 242, 255);

    protected BingoNumber.NumberBoardStatus currentStatus = NumberBoardStatus.None;



    public void SetNumber(int n)
    {
        // -1 marks the star square, which hides the number text.
        if (n == -1)
        {
            star.enabled = true;
            number.enabled = false;
        }
        else
        {
            star.enabled = false;
            number.enabled = true;
            number.text = n.ToString();
        }
    }

    public void PlayZoomAnimation()
    {
        // A zero-length crossfade switches straight to the "Zoom" state.
        animator.CrossFade("Zoom", 0f);
    }

    public void SetNumberBoardStatus(NumberBoardStatus status)
    {
        // Repeating the current status does nothing, so the images and colours are not set again
        // on every board refresh.
        if (currentStatus != status)
        {
            currentStatus = status;
            switch (status)
            {
                // HitLine and Hit both show the hit image. They differ only in the setter status,
                // Active versus Normal, and in the colour.
                case NumberBoardStatus.HitLine:
                    hitImage.enabled = true;
                    hitImageSetter.SetStatus(ButtonStatus.Active);
                    nonHitImage.enabled = false;
                    star.color = HitLineNumberColour;
                    number.color = HitLineNumberColour;
                    break;

                case NumberBoardStatus.Hit:
                    hitImage.enabled = true;
                    hitImageSetter.SetStatus(ButtonStatus.Normal);
                    nonHitImage.enabled = false;
                    star.color = HitNumberColour;
                    number.color = HitNumberColour;
                    break;

                case NumberBoardStatus.Normal:
                    hitImage.enabled = false;
                    nonHitImage.enabled = true;
                    nonHitImageSetter.SetStatus(ButtonStatus.Normal);
                    star.color = NormalNumberColour;
                    number.color = NormalNumberColour;
                    break;

                // White shows the non-hit image with the Active setter but keeps the normal
                // colours.
                case NumberBoardStatus.White:
                    hitImage.enabled = false;
                    nonHitImage.enabled = true;
                    nonHitImageSetter.SetStatus(ButtonStatus.Active);
                    star.color = NormalNumberColour;
                    number.color = NormalNumberColour;
                    break;
            }
        }
    }
}
