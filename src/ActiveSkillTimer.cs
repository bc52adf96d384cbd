/*
 * The face of one active-skill button, with three looks: ready (full gold ring, no text),
 * executing (gold ring draining) and cooling down (green ring refilling, with an mm:ss countdown).
 * The state methods StartSkill, StartCoolDown and ActivateSkill set CurrentStatus and swap the
 * look. The two counting callbacks update the ring and text from the remaining and total time. Id
 * is assigned by the manager right after instantiation, before Start runs. A click asks
 * ActionController to use the skill with this Id.
 */
using UnityEngine;
using UnityEngine.UI;

using CalviNor;

public class ActiveSkillTimer : MonoBehaviour {
    public enum ActiveSkillStatus {
        Ready,
        CoolingDown,
        Executing,
        Deactivated
    }
    [SerializeField]
    protected Image bg;

    [SerializeField]
    protected Image icon;

    [SerializeField]
    protected Image timerImage;

    [SerializeField]
    protected Image coolDownImage;

    [SerializeField]
    protected Text coolDownText;

    [SerializeField]
    protected Button executeButton;

    [SerializeField]
    protected Image countDownTextBg;

    [SerializeField]
    protected Image videoIcon;

    public Image Icon {
        get {
            return icon;
        }
    }

    public Image VideoIcon {
        get {
            return videoIcon;
        }
    }

    public int Id {
        get;
        set;
    }

    /// <summary>
    /// A plain field written by the state methods; changing it directly does not update the
    /// visuals.
    /// </summary>
    public ActiveSkillStatus CurrentStatus;

    protected readonly Color ReadyColor = new Color32(253, 221, 79, 255);
    protected readonly Color CoolDown = new Color32(0, 191, 122, 255);

    private void Start() {
        // If a cooldown timer already exists for this Id when the button starts, the skill is
        // still recharging. The button then takes the cooldown look and follows that timer's
        // ticks; otherwise it starts in the ready look.
        if(ActiveEffectController.Instance.CoolDownTimer.ContainsKey(Id)) {
            StartCoolDown();

            ActiveEffectController.Instance.CoolDownTimer[Id].OnCounting += OnCoolDownCounting;
        } else {
            Reset();
        }
    }

    private void OnDestroy() {
        if(ActiveEffectController.Instance != null && ActiveEffectController.Instance.CoolDownTimer.ContainsKey(Id)) {
            ActiveEffectController.Instance.CoolDownTimer[Id].OnCounting -= OnCoolDownCounting;
        }
        if(ActiveEffectController.Instance != null && ActiveEffectController.Instance.ActiveEffectTimer.ContainsKey(Id)) {
            ActiveEffectController.Instance.ActiveEffectTimer[Id].OnCounting -= OnTimerCounting;
        }
    }

    public virtual void StartSkill() {
        // A pooled Skill_BT effect is parented to the button's container and centred over it, with
        // unit scale.
        GameObject EffectButton = ReuseableObjectManager.Instantiate("Prefab/Effect/Skill_BT", Vector3.zero, Quaternion.identity);
        EffectButton.transform.SetParent(transform.parent);
        EffectButton.transform.localPosition = Vector3.zero;
        EffectButton.transform.localScale = Vector3.one;

        CurrentStatus = ActiveSkillStatus.Executing;
        SetToCountDown();
    }

    public virtual void StartCoolDown() {
        CurrentStatus = ActiveSkillStatus.CoolingDown;
        SetToCoolDown();
    }

    public virtual void OnTimerCounting(float remainTime, float totalTime) {
        // While executing, the fill is the remaining fraction, so the ring drains from 1 to 0. For
        // example, 15 s left of 30 gives 0.5.
        timerImage.fillAmount = remainTime / totalTime;

        int secs = (int)remainTime;

        // The remaining time is truncated to whole seconds, so 75.9 s shows as 01:15.
        coolDownText.text = string.Format("{0:00}:{1:00}", secs / 60, secs % 60);
    }

    public virtual void OnCoolDownCounting(float remainTime, float totalTime) {
        float fillAmount = remainTime / totalTime;
        // During cooldown the fraction is inverted, so the ring grows from 0 to 1 as the skill
        // recharges. For example, 30 s left of 120 gives 0.75.
        timerImage.fillAmount = 1 - fillAmount;

        int secs = (int)remainTime;

        coolDownText.text = string.Format("{0:00}:{1:00}", secs / 60, secs % 60);
    }

    public virtual void ActivateSkill() {
        CurrentStatus = ActiveSkillStatus.Ready;
        Reset();
    }


    void SetToCountDown() {
        timerImage.fillAmount = 1f;
        // The ring fills counterclockwise while executing and clockwise during cooldown.
        timerImage.fillClockwise = false;
        timerImage.color = ReadyColor;
        coolDownText.color = ReadyColor;
        countDownTextBg.enabled = true;
        coolDownImage.fillAmount = 0;
        videoIcon.enabled = false;
    }

    void SetToCoolDown() {
        timerImage.fillAmount = 0f;
        timerImage.fillClockwise = true;
        timerImage.color = CoolDown;
        coolDownText.color = CoolDown;
        countDownTextBg.enabled = true;

        // The video icon is shown only when the plugin reports a video available. It is hidden
        // again by SetToCountDown and Reset.
        if(PluginWrapper.Instance.CheckVideoAvailability()) {
            videoIcon.enabled = true;
        }
        // coolDownImage fully covers the button during cooldown and is cleared to 0 in the other
        // two looks.
        coolDownImage.fillAmount = 1;
    }

    void Reset() {
        timerImage.fillAmount = 1f;
        coolDownImage.fillAmount = 0;
        timerImage.color = ReadyColor;
        coolDownText.color = ReadyColor;
        coolDownText.text = string.Empty;
        videoIcon.enabled = false;
        countDownTextBg.enabled = false;
    }

    public void OnButtonClick() {
        ActionController.Instance.UseActiveSkill(Id);
    }
}
