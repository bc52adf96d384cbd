/*
 * Plays the main hero's Spine animations from player input. Taps run chained general attacks whose
 * speed follows the tap rate, an angle starts a two-arc jump attack in a coroutine, and active
 * skills play once before returning to idle. heroStatus is the shared state read by Update, the
 * Spine Complete callback and the input methods. Activate must run first, because it assigns the
 * skeleton and hooks that callback. Switching to the long distance weapon prefixes every clip name
 * with gun_ and moves the hero to its long stand position. On first use it also adds a
 * bone-following emit point, whose long_attack event fires pooled projectile effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainHeroAnimationHandler : MonoBehaviour
{
    /// <summary>
    /// attackDuration is both the idle timeout after the last attack clip and the reference for tap
    /// speed.
    /// </summary>
    private const float attackDuration = 0.3f;
    private const float jumpDuration = 1f;
    /// <summary>
    /// The horizontal reach of a short distance jump, and also the bound its landing x must stay
    /// within.
    /// </summary>
    protected const float jumpRadius = 1.2f;

    public const string LongDistanceModeString = "gun_";

    private float tapSpeed = 1;
    /// <summary>
    /// -1 marks that no tap has been seen since the last return to idle.
    /// </summary>
    private float lastAttackTime = -1;
    private float preferTimeScale = 1;

    protected SkeletonAnimation animationController;
    protected SpineCustomizationSetter customizationSetter;
    protected HeroAnimation heroStatus;
    protected Vector3 centerPoint = new Vector3(0, 0.5f, 0);

    protected PointToPointAnimator jumpAnimator;
    protected bool isLongDistanceMode;

    protected int shortSortingOrder;
    protected int heroSortingOrder;
    float countDown;
    protected bool isJumpReady;

    protected float positionY;

    #region LongDistance
    protected bool isInitLongDistanceMode;
    protected GameObject emitPoint;
    protected List<TargetlessLongDistanceEffect> longDistanceEffectList = new List<TargetlessLongDistanceEffect>();

    protected string pathEffectName = "tier_16_lightball2";
    protected string explosionEffectName = "tier_16_hit2";
    /// <summary>
    /// Sorting order while in long distance mode; ChangeWeaponMode swaps between this and
    /// shortSortingOrder.
    /// </summary>
    protected int longSortingOrder = 40;
    #endregion
    #region Animation Name Settings
    protected string[] generalAttack = new string[2] { "attack_01", "attack_04" };
    protected string[] jumpAnimation = new string[3] { "jumpstart", "jumpattack", "jumpend" };
    protected string idle = "idle";
    /// <summary>
    /// Seconds for jumpstart, jumpattack and jumpend. JumpAttack waits these fixed times rather
    /// than listening for clip completion.
    /// </summary>
    protected float[] jumpAnimationTime = new float[3] { 0.167f, 0.567f, 0.167f };
    #endregion
    #region Property
    public SkeletonAnimation AnimationController { get { return animationController; } }
    public bool IsJumping { get { return heroStatus == HeroAnimation.JumpAttack; } }
    public bool IsLongDistanceMode { get { return isLongDistanceMode; } set { isLongDistanceMode = value; } }
    public int HeroSortingOrder { get { return heroSortingOrder; } }
    #endregion

    /// <summary>
    /// Resets state to Idle and gets or adds the SpineCustomizationSetter only once. It then places
    /// the hero at GameController's first hero position, applies the saved customization,
    /// subscribes AnimationCompleted and sets facing from GameController.IsLeft(0).
    /// </summary>
    public void Activate(SkeletonAnimation animation)
    {
        heroStatus = HeroAnimation.Idle;
        animationController = animation;
        if (customizationSetter == null)
        {
            customizationSetter = gameObject.GetComponent<SpineCustomizationSetter>();
            if (customizationSetter == null)
            {
                customizationSetter = gameObject.AddComponent<SpineCustomizationSetter>();
            }
            customizationSetter.SetSkeletonRenderer(animation);
        }
        transform.position = GameController.GetHeroPosition(0);
        RefreshCustomization();
        animationController.state.Complete += AnimationCompleted;
        animationController.skeleton.FlipX = GameController.IsLeft(0);
    }

    /// <summary>
    /// The gap between this tap and the previous one sets the speed of an attack that is already
    /// running: timeScale = clamp(0.3 / gap, 1, max). Taps 0.1 s apart give 3 in short mode, capped
    /// at 2 in long mode; taps 0.5 s apart give 0.6, raised to 1. A tap in any state other than
    /// Attack or JumpAttack, including Skill, starts a new attack.
    /// </summary>
    public void SetGeneralAttackAnimation()
    {
        if (lastAttackTime != -1)
        {
            tapSpeed = Time.realtimeSinceStartup - lastAttackTime;
            if (heroStatus == HeroAnimation.Attack)
            {
                int maxSpeed = IsLongDistanceMode ? 2 : 3;
                preferTimeScale = Mathf.Max(1, Mathf.Min(maxSpeed, attackDuration / tapSpeed));
                animationController.timeScale = preferTimeScale;
            }
        }
        if (heroStatus != HeroAnimation.Attack && heroStatus != HeroAnimation.JumpAttack)
        {
            SetGeneralAttack();
        }
        lastAttackTime = Time.realtimeSinceStartup;
    }

    protected void AnimationCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Each finished clip while attacking starts another random attack, keeping the chain
        // going, and a finished skill returns to idle. Idle and JumpAttack ignore completion; the
        // jump ends through its coroutine.
        switch (heroStatus)
        {
            case HeroAnimation.Idle:
                break;
            case HeroAnimation.Attack:
                SetGeneralAttack();
                break;
            case HeroAnimation.Skill:
                SetIdle();
                break;
            case HeroAnimation.JumpAttack:
                break;
        }
    }

    void SetGeneralAttack()
    {
        // Restarts the idle timeout each time an attack clip begins.
        countDown = attackDuration;
        string animationName = generalAttack[Random.Range(0, generalAttack.Length)];
        SetAnimation(0, animationName, false);
        heroStatus = HeroAnimation.Attack;
    }

    void SetIdle()
    {
        SetAnimation(0, idle, true);
        // Idle always plays at normal speed, dropping any tap-based speed-up.
        animationController.timeScale = 1;
        heroStatus = HeroAnimation.Idle;
    }

    public void SetActiveSkillAnimation(string animationName)
    {
        SetAnimation(0, animationName, false);
        heroStatus = HeroAnimation.Skill;
    }

    public void SetJumpAttack(float angle)
    {
        // A jump already in progress blocks a new one. The PointToPointAnimator is added only
        // once, and the jump starts only when ValidateJumpPosition accepts the angle.
        if (heroStatus != HeroAnimation.JumpAttack)
        {
            if (!isJumpReady)
            {
                if (jumpAnimator == null)
                {
                    jumpAnimator = gameObject.AddComponent<PointToPointAnimator>();
                }
                isJumpReady = true;
            }

            Vector3 fixedTarget;
            if (ValidateJumpPosition(angle, out fixedTarget))
            {
                heroStatus = HeroAnimation.JumpAttack;
                // Stores the starting height so the second arc can land back on it.
                positionY = transform.position.y;
                StartCoroutine(JumpAttack(fixedTarget));
            }
        }
    }

    private void Update()
    {
        if (heroStatus == HeroAnimation.Attack)
        {
            // Uses scaled Time.deltaTime, so when no attack clip completes within attackDuration
            // the hero goes back to idle.
            countDown -= Time.deltaTime;
            if (countDown <= 0)
            {
                GeneralAttackCompleted();
            }
        }
    }

    protected void GeneralAttackCompleted()
    {
        // Clears the tap streak so the next tap does not compute a speed from an old time.
        lastAttackTime = -1;
        SetIdle();
    }

    protected IEnumerator JumpAttack(Vector3 targetPosition)
    {
        animationController.timeScale = 1;
        // The hero faces the target during the jump and, after landing, faces the center point
        // again.
        AnimationController.Skeleton.FlipX = transform.position.x < targetPosition.x;
        SetAnimation(0, jumpAnimation[0], false);

        yield return new WaitForSeconds(jumpAnimationTime[0]);

        // The jumpattack time is split into two equal arcs of about 0.28 s each: up to the target,
        // then down to the stored height. The whole jump takes about 0.9 s.
        float time = jumpAnimationTime[1] / 2;
        SetAnimation(0, jumpAnimation[1], false);
        jumpAnimator.Play(transform.position, targetPosition, time, PointToPointAnimator.PathType.Gravity);

        yield return new WaitForSeconds(time);

        Vector3 target = transform.position;
        target.y = positionY;

        jumpAnimator.Play(transform.position, target, time, PointToPointAnimator.PathType.Gravity);
        yield return new WaitForSeconds(time);

        SetAnimation(0, jumpAnimation[2], false);
        yield return new WaitForSeconds(jumpAnimationTime[2]);

        AnimationController.Skeleton.FlipX = transform.position.x < centerPoint.x;
        SetIdle();
    }

    protected bool ValidateJumpPosition( float angle, out Vector3 fixedTarget)
    {
        Vector3 position = transform.position;
        // Long distance mode only jumps across the field. From the left (x below 0) with angle ≥ 0
        // it goes to the right stand position; from the right with angle ≤ 0 it goes to the left
        // one. The target is raised by 1 and scaled like the positions in ChangeWeaponMode.
        // Anything else keeps the position and returns false.
        if ( IsLongDistanceMode )
        {
            bool isLeft = position.x < 0;
            if (angle >= 0 && isLeft)
            {
                fixedTarget = (GameController.MainHeroLongDistanceStandPositionR + new Vector3(0, 1)) * 0.7812f;
                return true;
            }
            else if (angle <= 0 && !isLeft)
            {
                fixedTarget = (GameController.MainHeroLongDistanceStandPositionL + new Vector3(0, 1)) * 0.7812f;
                return true;
            }
            fixedTarget = position;
            return false;
        }

        // Short mode treats angle as radians from straight up: target = (x + 1.2 sin a, 1.2 cos
        // a). From x = 0.5, a = 0 gives (0.5, 1.2) and is accepted; a = π/2 gives x = 1.7 and is
        // rejected, because the landing x must lie strictly inside ±1.2.
        fixedTarget = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle)) * jumpRadius + new Vector3(position.x, 0);
        if (fixedTarget.x < jumpRadius && fixedTarget.x > -jumpRadius)
        {
            return true;
        }

        return false;
    }

    public void RefreshCustomization()
    {
        if (customizationSetter != null)
        {
            Debug.Log("Refresh Customization");
            // Applies the selected attachment for every customization key. The weapon and effect
            // keys also switch the weapon mode, the projectile effects and the global click effect
            // name.
            foreach (string key in DataCenter.CustomizationContentHelperDic[0].Keys)
            {
                customizationSetter.SetAttachment(GameSave.GetSelectedCustomization(key));

                if (key == "weapon")
                {
                    CustomizationContentData data;
                    if (DataCenter.CustomizationContentDic.TryGetValue(GameSave.GetSelectedCustomization(key), out data))
                    {
                        // Only WeaponSystem "long" selects long distance mode; any other value
                        // returns to short.
                        ChangeWeaponMode(data.WeaponSystem == "long");
                    }
                }
                else if (key == "effect")
                {
                    CustomizationContentData data;
                    if (DataCenter.CustomizationContentDic.TryGetValue(GameSave.GetSelectedCustomization(key), out data))
                    {
                        if (data.LongDistanceVersion)
                        {
                            ExchangeEffect(data.PathEffectName, data.ExplosionName);
                        }

                        if (data.Mark == "fx_06")
                        {
                            MainUIController.ClickEffectName = "Hit_easter_egg";
                        }
                        else
                        {
                            MainUIController.ClickEffectName = "Hit_Effect";
                        }
                    }
                }
            }
        }
    }

    public void SetAnimation(int trackIndex, string animationName, bool loop)
    {
        if (IsLongDistanceMode)
        {
            // In long distance mode every clip name gains the gun_ prefix, so idle becomes
            // gun_idle and the skeleton needs both sets of clips.
            animationName = LongDistanceModeString + animationName;
        }
        animationController.state.SetAnimation(trackIndex, animationName, loop);
    }

    public void ChangeWeaponMode(bool isLongDistance)
    {
        // Setting the same mode does nothing. The side is read before the move, so the hero stays
        // on its half of the field.
        if (IsLongDistanceMode != isLongDistance)
        {
            IsLongDistanceMode = isLongDistance;
            bool isLeft = transform.position.x < centerPoint.x;
            heroSortingOrder = IsLongDistanceMode ? longSortingOrder : shortSortingOrder;
            gameObject.SetSortingOrderRecursively(heroSortingOrder);
            if (IsLongDistanceMode)
            {
                if (!isInitLongDistanceMode)
                {
                    // The emit point and event hook are created only the first time long distance
                    // mode is entered.
                    SetupLongDistanceMode();
                    isInitLongDistanceMode = true;
                }
                transform.position = (isLeft ? GameController.MainHeroLongDistanceStandPositionL : GameController.MainHeroLongDistanceStandPositionR) * 0.7812f;
            }
            else
            {
                transform.position = (isLeft ? GameController.MainHeroPositionL : GameController.MainHeroPositionR) * 0.7812f;
            }
            AnimationController.Skeleton.FlipX = transform.position.x < centerPoint.x;
        }
    }

    public void SetupLongDistanceMode()
    {
        if (emitPoint == null)
        {
            emitPoint = new GameObject();
            emitPoint.name = "EmitPointM";
            emitPoint.transform.SetParent(transform);
            emitPoint.transform.localScale = Vector3.one;
            BoneFollower boneFollower = emitPoint.AddComponent<BoneFollower>();
            boneFollower.SkeletonRenderer = AnimationController;
            boneFollower.boneName = "empoint1";
            boneFollower.followZPosition = true;

            // Subscribed inside the null check, so each long_attack event is handled once.
            AnimationController.state.Event += HandleEvent;
        }
    }

    public void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.Name == "long_attack")
        {
            LongDistanceAttack();
        }
    }

    public void LongDistanceAttack()
    {
        // Passes the skeleton's current FlipX to the effect's Attack.
        GetLongDistanceEffect().Attack(AnimationController.Skeleton.FlipX);
    }

    public TargetlessLongDistanceEffect GetLongDistanceEffect()
    {
        // Reuses the first effect that is not playing. New path and explosion objects are loaded
        // and a new entry added only when all are busy, so the pool grows to the most shots in
        // flight at once. It needs the emitPoint made by SetupLongDistanceMode.
        foreach (TargetlessLongDistanceEffect effect in longDistanceEffectList)
        {
            if (!effect.IsPlaying)
            {
                return effect;
            }
        }

        GameObject path = (Resources.Load("Prefab/Effect/PassiveSkills/" + pathEffectName) as GameObject).ToInstantiate(SceneInstance<BattleEffect>.Instance.transform);
        GameObject explode = (Resources.Load("Prefab/Effect/PassiveSkills/" + explosionEffectName) as GameObject).ToInstantiate(SceneInstance<BattleEffect>.Instance.transform);
        TargetlessLongDistanceEffect newLongDistanceEffect = new TargetlessLongDistanceEffect(-1, emitPoint.transform, path, explode, 0.2f, null, 5);
        longDistanceEffectList.Add(newLongDistanceEffect);
        return newLongDistanceEffect;
    }

    public void ExchangeEffect(string pathEffectName, string explosionEffectName)
    {
        // The stored names apply to effects created later, and every pooled effect also gets fresh
        // path and explosion instances now.
        this.pathEffectName = pathEffectName;
        this.explosionEffectName = explosionEffectName;

        foreach (TargetlessLongDistanceEffect effect in longDistanceEffectList)
        {
            GameObject path = (Resources.Load("Prefab/Effect/PassiveSkills/" + pathEffectName) as GameObject).ToInstantiate(SceneInstance<BattleEffect>.Instance.transform);
            GameObject explode = (Resources.Load("Prefab/Effect/PassiveSkills/" + explosionEffectName) as GameObject).ToInstantiate(SceneInstance<BattleEffect>.Instance.transform);
            effect.EffectExchange(path, explode);
        }
    }
}
