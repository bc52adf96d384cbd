/*
 * Drives a summoned Spine character through entering, attacking on a timer and leaving. SetAlive
 * enters Idle, plays the forward animation and slides the character in from past the right edge.
 * After the come step's duration the base timer starts attacks, which rearm every attackFrequency
 * seconds with playback scaled to fit that interval. SetDie stops the timer, plays backward and
 * slides the character back out. FadeIn and FadeOut share one set of interpolation fields that
 * Moving reads on each tick.
 */
using CalviNor;
using UnityEngine;

/// <summary>
/// 戰鬥副本召喚動物動畫.
/// </summary>
public class BattleCatAnimationHandler : AutoAnimationHandler
{
    /// <summary>
    /// 退場距離.
    /// </summary>
    protected const float outDistance = 2.5f;

    /// <summary>
    /// The position.
    /// </summary>
    protected readonly Vector3 position = new Vector3(0.73f, -0.16f, 0);
    /// <summary>
    /// The come step.
    /// 出場動畫步驟.
    /// </summary>
    protected FadeCrossStep comeStep;
    /// <summary>
    /// The leave step.
    /// 退場動畫步驟.
    /// </summary>
    protected FadeCrossStep leaveStep;
    /// <summary>
    /// 攻擊動畫時間.
    /// </summary>
    protected float attackDuration;
    /// <summary>
    /// 攻擊2動畫時間.
    /// </summary>
    protected float attack2Duration;
    /// <summary>
    /// 技能動畫時間.
    /// </summary>
    protected float skillDuration;

    /// <summary>
    /// 動畫transform.
    /// </summary>
    protected Transform animationTransform;
    /// <summary>
    /// 動畫控制器.
    /// </summary>
    protected SkeletonAnimation animationController;

    /// <summary>
    /// 預定進場位置.
    /// </summary>
    protected Vector3 fadeInPosition;

    /// <summary>
    /// 動畫速度源數值.
    /// </summary>
    protected float multiplier = 1;

    /// <summary>
    /// 動畫播放速度增加數值.
    /// </summary>
    protected float animationTimeScale = 1;

    /// <summary>
    /// Counts attacks modulo childAttackInAnimation; the looping attack animation is restarted only
    /// when the count is 0.
    /// </summary>
    private int attackCount;

    /// <summary>
    /// 子項攻擊於動畫中攻擊次數.
    /// </summary>
    protected int childAttackInAnimation = 6;

    /// <summary>
    /// These hold the start, end and time window of the current slide. A new fade overwrites them,
    /// so Moving calls from an older timer also follow the newest values.
    /// </summary>
    private Vector3 fadeInFrom;
    private Vector3 fadeOutTo;
    private float movingFromTime;
    private float stopAtTime;

    private float progress;

    /// <summary>
    /// Initializes a new instance of the <see cref="BattleCatAnimationHandler"/> class.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="attackDuration">Attack duration.</param>
    /// <param name="attack2Duration">Attack2 duration.</param>
    /// <param name="comeStep">Come step.</param>
    /// <param name="leaveStep">Leave step.</param>
    /// <param name="controller">Controller.</param>
    public BattleCatAnimationHandler(int id, float attackDuration, float attack2Duration, FadeCrossStep comeStep, FadeCrossStep leaveStep, SkeletonAnimation controller) : base(id, attackDuration)
    {
        this.attackDuration = attackDuration;
        this.attack2Duration = attack2Duration;
        this.comeStep = comeStep;
        this.leaveStep = leaveStep;
        animationController = controller;
        animationTransform = controller.transform;

        // The character starts outDistance units right of the right-centre coordinate, at the
        // fixed position's height, so it enters from off screen.
        Vector3 dropZone = SceneInstance<InGameCoordinate>.Instance.GetCoordinate(Horizontal.Right, Vertical.Center);
        fadeInPosition = new Vector3(dropZone.x + outDistance, position.y);
        animationTransform.localPosition = fadeInPosition;
    }

    /// <summary>
    /// 啟動攻擊計時器並依技能持續時間修正.
    /// </summary>
    /// <param name="skillDuration">Skill duration.</param>
    public void StartEffect(float skillDuration)
    {
        this.skillDuration = skillDuration;
        // Resetting the count makes the first attack restart the attack animation.
        attackCount = 0;
        SetAlive();
    }

    /// <summary>
    /// 依據頻率啟動本體.
    /// </summary>
    /// <param name="frequency">Frequency.</param>
    public void SetAlive(float frequency)
    {
        // The interval is clamped to at least 0.1 seconds, and multiplier records how much was
        // lost. For example, frequency 0.05 gives attackFrequency 0.1 and multiplier 2, while 0.5
        // gives 0.5 and 1.
        attackFrequency = Mathf.Max(0.1f, frequency);
        multiplier = attackFrequency / frequency;
        SetAlive();
    }

    /// <summary>
    /// 啟動本體.
    /// </summary>
    public override void SetAlive()
    {
        base.SetAlive();
        // Idle runs even when the base was already active, so every call restarts the entry and
        // schedules the first attack after comeStep.Duration.
        ExecuteAnimation(HeroAnimation.Idle);
        FadeIn();
    }

    /// <summary>
    /// 關閉本體動畫.
    /// </summary>
    public override void SetDie()
    {
        base.SetDie();
        // Dead sets no new countdown, and the timer is already unsubscribed, so no further attack
        // fires.
        ExecuteAnimation(HeroAnimation.Dead);
        FadeOut();
    }

    /// <summary>
    /// 攻擊.
    /// </summary>
    protected override void Attack()
    {
    }

    /// <summary>
    /// 執行動畫.
    /// </summary>
    /// <param name="animation">Animation.</param>
    protected override void ExecuteAnimation(HeroAnimation animation)
    {
        switch (animation)
        {
            case HeroAnimation.Idle:
                animationController.timeScale = 1;
                SetAnimation(AnimationsName.forward, false);
                countDown = comeStep.Duration;
                nextStep = HeroAnimation.Attack;
                break;
            case HeroAnimation.Attack:
                // Playback speed fits one attack animation into one interval; for example,
                // attackDuration 1 and attackFrequency 0.5 give timeScale 2.
                animationController.timeScale = attackDuration / attackFrequency;
                if (attackCount == 0)
                {
                    SetAnimation(AnimationsName.attack, true);
                }
                // Adding to countDown keeps the overshoot, unlike the base reset. For example,
                // countDown -0.02 with frequency 0.5 becomes 0.48, so the rhythm doesn't drift.
                countDown += attackFrequency;
                nextStep = HeroAnimation.Attack;
                Attack();

                attackCount = (attackCount + 1) % childAttackInAnimation;
                break;
            case HeroAnimation.Dead:
                animationController.timeScale = 1;
                SetAnimation(AnimationsName.backward, false);
                break;
        }
    }

    /// <summary>
    /// 動作.
    /// </summary>
    protected enum AnimationsName
    {
        backward,
        forward,
        attack,
        attack2
    }

    /// <summary>
    /// 設置動畫.
    /// </summary>
    /// <param name="animationName">Animation name.</param>
    /// <param name="isLoop">If set to <c>true</c> is loop.</param>
    protected virtual void SetAnimation(AnimationsName animationName, bool isLoop = false)
    {
        // Animation names come from the enum member names, so they must match the skeleton's
        // animation names exactly; setting track 0 replaces whatever was playing there.
        animationController.state.SetAnimation(0, animationName.ToString(), isLoop);
    }

    /// <summary>
    /// 淡入.
    /// </summary>
    protected virtual void FadeIn()
    {
        fadeInFrom = fadeInPosition;
        fadeOutTo = position;
        movingFromTime = comeStep.DelayTime;
        stopAtTime = comeStep.EndTime;
        Timer timer = new Timer(comeStep.Duration);
        timer.OnCounting += Moving;
        timer.StartTimer();
    }

    /// <summary>
    /// 淡出.
    /// </summary>
    protected virtual void FadeOut()
    {
        // Leaving starts from the current position, so a character that leaves during its entry
        // moves back from wherever it stands.
        fadeInFrom = animationTransform.localPosition;
        fadeOutTo = fadeInPosition;
        movingFromTime = leaveStep.DelayTime;
        stopAtTime = leaveStep.EndTime;
        Timer timer = new Timer(leaveStep.Duration);
        timer.OnCounting += Moving;
        timer.StartTimer();
    }

    /// <summary>
    /// 移動.
    /// </summary>
    /// <param name="remainTime">Remain time.</param>
    /// <param name="totalTime">Total time.</param>
    protected virtual void Moving(float remainTime, float totalTime)
    {
        // Elapsed time is total minus remaining. With DelayTime 0.2, EndTime 0.8 and 0.5 seconds
        // elapsed, progress is 0.5 and the character is halfway. Outside the window the position
        // is left unchanged.
        float timeProgress = totalTime - remainTime;

        if (timeProgress > movingFromTime && timeProgress < stopAtTime)
        {
            progress = (timeProgress - movingFromTime) / (stopAtTime - movingFromTime);
            animationTransform.localPosition = Vector3.Lerp(fadeInFrom, fadeOutTo, progress);
        }
    }
}
