/*
 * Extends WeaponIcon with level and amount labels, frame sizing and effects for draw result icons.
 * While enabled it listens to the static UITweenResizeAnimation.OnAnimationEnd event. When any
 * resize animation ends, this icon starts its colour tween, and when Swirl is set it also plays a
 * one-second, single-loop swirl around CenterPoint.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor.UIAnimation;

public class WeaponDrawIcon : WeaponIcon
{
    [SerializeField]
    private TMPro.TextMeshProUGUI amountText;

    [SerializeField]
    private UITweenColor colorAnim;

    [SerializeField]
    private ParticleSystem upgradeEffect;

    [SerializeField]
    private TMPro.TextMeshProUGUI levelText;

    private SwirlEffect swirlAnim;

    private float duration = 1f;

    private int loop = 1;

    public bool Swirl { get; set; }

    public float Angle { get; set; }

    public float Distance { get; set; }

    public Vector3 CenterPoint { get; set; }

    private void OnEnable()
    {
        UITweenResizeAnimation.OnAnimationEnd += OnFadeInCompleted;
    }

    private void OnDisable()
    {
        UITweenResizeAnimation.OnAnimationEnd -= OnFadeInCompleted;
    }

    private void Start()
    {
        swirlAnim = gameObject.GetComponent<SwirlEffect>();
    }

    /// <summary>
    /// levelUp is shown as given, and the amount becomes text such as "x 3".
    /// </summary>
    public void SetAmountText(string levelUp, int amount)
    {
        levelText.gameObject.SetActive(true);
        levelText.text = levelUp;

        amountText.gameObject.SetActive(true);
        amountText.text = "x " + amount;
    }

    private void OnFadeInCompleted()
    {
        if (Swirl)
        {
            swirlAnim.Play(Angle, Distance, duration, loop, CenterPoint);
            colorAnim.PlayForward();
        }
        else
        {
            colorAnim.PlayForward();
        }
    }

    public void SetSpinIconSize()
    {
        iconImage.SetNativeSize();
        // Grows the frame past its anchors by 37 units left and right and 23 up and down, 74 by 46
        // in all. The result size below adds 44 by 24.
        frameImage.rectTransform.offsetMax = new Vector2(37f, 23f);
        frameImage.rectTransform.offsetMin = new Vector2(-37f, -23f);
    }

    public void SetResultIconSize()
    {
        frameImage.rectTransform.offsetMax = new Vector2(22f, 12f);
        frameImage.rectTransform.offsetMin = new Vector2(-22f, -12f);
    }

    public void DisableEffects()
    {
        colorAnim.gameObject.SetActive(false);
        upgradeEffect.Stop();
    }

    /// <summary>
    /// Exposes the protected frame selection to callers such as WeaponResultPopup.
    /// </summary>
    public void SetWeaponFrame()
    {
        SetFrame();
    }
}
