/*
 * Runs the automatic attack and death cycle of a hero's Spine skeleton from per-hero timing data,
 * and plays the hero's unique skill. The constructor turns HeroData arrays into per-animation
 * waits. ExecuteAnimation then sets the inherited countDown and nextStep for each step, and at the
 * hit point it either reports a direct HeroAttack or fires a registered long distance effect.
 * Death is a timed state: deadTimer calls Revival when it runs out. A static flag shared by every
 * instance allows only one unique skill at a time, and the Spine events hit3 and reserve, hooked
 * in Activate, spawn the skill and reserve effects.
 */
using UnityEngine;
using CalviNor;
using Spine;
using System.Collections.Generic;

/// <summary>
/// Script to control Spine animation of Hero
/// </summary>
public class HeroAnimationHandler : AutoAnimationHandler
{
    /// <summary>
    /// Static, so one subscriber list serves every hero; both UniqueSkill and the static
    /// UniqueSkillUsed raise it.
    /// </summary>
    public static event MethodInt OnUniqueSkillUsed;

    protected int animationCount = 2;
    protected int currentAnimation;

    /// <summary>
    /// Keyed by attack animation index. HitPoint looks up the current index here whenever
    /// isDistanceEffect flags it, so each flagged index needs an AddLongDistanceAttack call first,
    /// or the indexer throws KeyNotFoundException.
    /// </summary>
    protected Dictionary<int, LongDistanceEffect> LongDistanceAttackDic = new Dictionary<int, LongDistanceEffect>();
    protected float attackPeroidOffset;
    protected float[] attackCircleTime;
    protected float[] attackDuration;
    protected float[] attackHitTime;
    protected bool[] isDistanceEffect;

    /// <summary>
    /// Per-animation waits built in the constructor: attackRemainTime is the part of an attack
    /// after its hit, and idleTime is the gap left over in the attack cycle.
    /// </summary>
    protected float[] attackRemainTime;
    protected float[] idleTime;
    /// <summary>
    /// Indexed by currentAnimation, so it covers animation counts of up to 2.
    /// </summary>
    protected AnimationsName[] attackAnimation = new AnimationsName[2] { AnimationsName.attack, AnimationsName.attack2 };

    protected Timer deadTimer = new Timer(0);
    protected float dieTime;

    protected HeroData animationData;
    protected SkeletonAnimation animationController;
    protected string origLayer = "Heroes";
    protected int origLayerOrder;

    protected Transform uniqueSkillEmitter = null;
    static Dictionary<string, int> offsetSetting;
    static Dictionary<string, int> emitPointIndex;

    protected enum AnimationsName
    {
        attack, attack2, attack3, idle, emit, die1, die2
    }

    /// <summary>
    /// Static and shared by all heroes. It is set true when a unique skill starts and cleared only
    /// by the callback given to UniqueSkillBlocker in UniqueSkill.
    /// </summary>
    public static bool UniqueSkillExecuting = false;

    #region Property
    public SkeletonAnimation AnimationController { get { return animationController; } }
    public Timer DeadTimer { get { return deadTimer; } }
    public bool IsAlive { get; private set; }
    #endregion

    /// <summary>
    /// Raises OnUniqueSkillUsed for a hero whose unique skill starts outside a handler (a hero tank).
    /// </summary>
    public static void UniqueSkillUsed(int heroId)
    {
        OnUniqueSkillUsed.SafeInvoke(heroId);
    }

    /// <summary>
    /// The base class receives the first attack frequency. Every HeroData array read below must
    /// hold at least AnimationCount entries. Example: frequency 2.0, duration 0.8 and hit time 0.3
    /// give attackRemainTime 0.5 and idleTime 1.2, so the Attack wait (0.3), the HitPoint wait
    /// (0.5) and the Idle wait (1.2) add back up to the 2.0 cycle.
    /// </summary>
    public HeroAnimationHandler(HeroData data, SkeletonAnimation controller) : base(data.Id, data.AttackFrequency[0])
    {
        animationData = data;
        animationCount = data.AnimationCount;
        attackPeroidOffset = data.AttackPeroidOffset;
        attackCircleTime = data.AttackFrequency;
        attackDuration = data.AttackDuration;
        attackHitTime = data.AttackHitTime;
        attackRemainTime = new float[animationCount];
        idleTime = new float[animationCount];
        for (int i = 0; i < animationCount; ++i)
        {
            attackRemainTime[i] = data.AttackDuration[i] - data.AttackHitTime[i];
            idleTime[i] = data.AttackFrequency[i] - data.AttackDuration[i];
        }
        dieTime = data.DieTime;
        isDistanceEffect = data.IsLongDistanceAttack;
        animationController = controller;
        animationController.skeleton.FlipX = true;  //by default, flip X to make hero point to right
        // Revival ignores the timer's int argument, so expiry simply brings the hero back.
        deadTimer.OnTimeIsUp += Revival;

        // Keeps the renderer's own sorting layer and order so UniqueSkill can restore them after
        // lifting the hero to the Effect layer. Without a Renderer, the defaults "Heroes" and 0
        // stay.
        Renderer render = AnimationController.GetComponent<Renderer>();
        if (render != null)
        {
            origLayer = render.sortingLayerName;
            origLayerOrder = render.sortingOrder;
        }
    }

    public void AddLongDistanceAttack(int attackIndex, Transform emitPoint, GameObject pathEffect, GameObject explosionEffect, float explosionTime)
    {
        // Registers or replaces the effect for attackIndex, and hands it this handler's Attack
        // method as a callback.
        LongDistanceAttackDic[attackIndex] = new LongDistanceEffect(attackIndex, emitPoint, pathEffect, explosionEffect, explosionTime, Attack);
    }

    public void UniqueSkill(int heroId)
    {
        // Calls made while any hero's unique skill is still running are dropped.
        if(UniqueSkillExecuting)
        {
            return;
        }
        UniqueSkillExecuting = true;
        ExecuteAnimation(HeroAnimation.UniqueSkill);
        if (OnUniqueSkillUsed != null)
        {
            OnUniqueSkillUsed.SafeInvoke(heroId);
        }
        // Order 1000 on the Effect layer lifts the hero above the scene during the skill; the
        // reserve effect uses 1100 so it still draws over it.
        AnimationController.gameObject.SetSortingLayerWithOrder("Effect", 1000, false);

        // The callback restores the saved layer and order and clears the shared flag.
        // UniqueSkillEffect calls ResetTimeout(2f) on this same blocker when the hit3 event
        // arrives.
        UniqueSkillBlocker.Instance.Show(() =>
        {
            AnimationController.gameObject.SetSortingLayerWithOrder(origLayer, origLayerOrder, false);
            UniqueSkillExecuting = false;
        }, 2f);
    }

    /// <summary>
    /// Starts the hero alive. If the save holds remaining dead time for this id, it restarts the
    /// death timer with that time and switches to the dead state, so a hero that was down stays
    /// down for the rest of it. Subscribes HandleEvent on each call.
    /// </summary>
    public virtual void Activate()
    {
        SetAlive();
        float remainTime = GameSave.GetHeroDeadTime(id);
        if (remainTime > 0)
        {
            deadTimer.Reset(remainTime);
            deadTimer.StartTimer();
            SetDie();
        }
        AnimationController.state.Event += HandleEvent;
    }

    public override void SetAlive()
    {
        base.SetAlive();
        IsAlive = true;
        ExecuteAnimation(HeroAnimation.Ready);
    }

    /// <summary>
    /// base.SetDie is not called here; the base version runs only at DeadIdle, after the die1 clip
    /// has had dieTime to play.
    /// </summary>
    public override void SetDie()
    {
        IsAlive = false;
        ExecuteAnimation(HeroAnimation.Dead);
        SoundManager.Instance.Play("HeroWounded");
    }

    public void Die(float deadTime)
    {
        // A zero or negative deadTime leaves the hero as it is.
        if (deadTime > 0)
        {
            deadTimer.Reset(deadTime);
            deadTimer.StartTimer();
            SetDie();
        }
    }

    public void Revive()
    {
        // Only a dead hero is revived. The pending timer is stopped first so it cannot fire
        // Revival a second time.
        if (!IsAlive)
        {
            DeadTimer.StopTimer();
            Revival(0);
        }
    }

    public void Revival(int timeId)
    {
        SetAlive();
        SoundManager.Instance.Play("HeroRevive");
        SceneInstance<ActionController>.Instance.HeroRevived(id);
    }

    protected override void Attack()
    {
        // The parameterless override only logs an error; hits go through Attack(int), which passes
        // the attack cycle time of the current animation on to ActionController.
        Debug.LogError("Dont use this");
    }

    protected virtual void Attack(int animation)
    {
        SceneInstance<ActionController>.Instance.HeroAttack(id, attackCircleTime[animation]);
    }
    protected virtual void UniqueSkillAttack()
    {

    }
    /// <summary>
    /// The nextStep chain set here runs Ready or Idle to Attack, Attack to HitPoint, HitPoint to
    /// Idle, Dead to DeadIdle, and UniqueSkill to Idle. DeadIdle sets no new wait or step.
    /// </summary>
    protected override void ExecuteAnimation(HeroAnimation animation)
    {
        switch (animation)
        {
            case HeroAnimation.Ready:
                // Ready picks the next attack but waits only attackPeroidOffset, so the first
                // attack is offset rather than delayed by a full idle gap.
                currentAnimation = Random.Range(0, animationCount);
                SetAnimation(AnimationsName.idle, true);
                countDown = attackPeroidOffset;
                nextStep = HeroAnimation.Attack;
                break;
            case HeroAnimation.Idle:
                // The attack variant is chosen at idle time, so this idleTime and the following
                // Attack and HitPoint steps all use the same index.
                currentAnimation = Random.Range(0, animationCount);
                SetAnimation(AnimationsName.idle, true);
                countDown = idleTime[currentAnimation];
                nextStep = HeroAnimation.Attack;
                break;
            case HeroAnimation.Attack:
                SetAnimation(attackAnimation[currentAnimation], false);
                countDown = attackHitTime[currentAnimation];
                nextStep = HeroAnimation.HitPoint;
                break;
            case HeroAnimation.HitPoint:
                countDown = attackRemainTime[currentAnimation];
                nextStep = HeroAnimation.Idle;
                // Flagged animations fire the registered long distance effect instead of reporting
                // the hit directly.
                if (isDistanceEffect[currentAnimation])
                {
                    LongDistanceAttackDic[currentAnimation].Attack();
                }
                else
                {
                    Attack(currentAnimation);
                }
                break;
            case HeroAnimation.Dead:
                countDown = dieTime;
                nextStep = HeroAnimation.DeadIdle;
                SetAnimation(AnimationsName.die1, false);
                break;
            case HeroAnimation.DeadIdle:
                base.SetDie();
                SetAnimation(AnimationsName.die2, true);
                break;
            case HeroAnimation.UniqueSkill:
                // Waits for the length of the attack3 clip, looked up by name in the skeleton
                // data. If the skeleton has no attack3, the wait falls back to 5 seconds.
                Spine.Animation skillAnimation = AnimationController.Skeleton.Data.FindAnimation(AnimationsName.attack3.ToString());
                if (skillAnimation != null)
                {
                    countDown = skillAnimation.Duration;
                }
                countDown = skillAnimation != null? skillAnimation.Duration : 5;
                nextStep = HeroAnimation.Idle;
                SetAnimation(AnimationsName.attack3, false);
                break;
        }
    }

    protected virtual void SetAnimation(AnimationsName animationName, bool isLoop = false)
    {
        // Always plays on track 0, so each call replaces whatever clip was playing; the enum name
        // is used as the Spine animation name.
        animationController.state.SetAnimation(0, animationName.ToString(), isLoop);
    }

    #region Hero skill
    public void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // hit3 triggers the unique skill effect and reserve triggers the reserve effect; other
        // event names are ignored.
        switch (e.Data.Name)
        {
            case "hit3":
                UniqueSkillEffect();
                break;
            case "reserve":
                ReserveEffect();
                break;
        }
    }
    protected void ReserveEffect()
    {
        // Parented to the hero so it follows it. It is placed 0.1 in front on z and sorted at
        // 1100, above the 1000 the hero gets during a unique skill.
        GameObject effect = ReuseableObjectManager.Instantiate("Prefab/Effect/PassiveSkills/weapon_upgrade/" + animationData.ReservePrefab, AnimationController.transform);
        effect.transform.localScale = Vector3.one;
        effect.transform.position = AnimationController.transform.position + new Vector3(0, 0, -0.1f);
        effect.SetSortingLayerWithOrder("Effect", 1100, true);
    }
    protected void UniqueSkillEffect()
    {
        // Calls ResetTimeout(2f) on the blocker shown by UniqueSkill at the moment the skill hits.
        UniqueSkillBlocker.Instance.ResetTimeout(2f);
        // EmitFrom "na" means no travelling skill effect, so only the hit effect and damage in the
        // else branch run. Any value other than EmitPoint or GlobalPoint leaves effectPosition at
        // zero.
        if (animationData.EmitFrom != "na")
        {
            Vector3 effectPosition = Vector3.zero;
            switch (animationData.EmitFrom)
            {
                case "EmitPoint":
                    // The emitter is built once and cached. Its BoneFollower keeps it on the
                    // EmitPointName bone, and DoUpdate moves it there at once so the first read of
                    // its position is already correct.
                    if (uniqueSkillEmitter == null)
                    {
                        GameObject emitDummy = new GameObject();
                        emitDummy.name = "UniqueSkill";
                        emitDummy.transform.SetParent(AnimationController.transform);
                        emitDummy.transform.localScale = Vector3.one;
                        BoneFollower boneFollower = emitDummy.AddComponent<BoneFollower>();
                        boneFollower.SkeletonRenderer = AnimationController;
                        boneFollower.boneName = animationData.EmitPointName;
                        boneFollower.DoUpdate();
                        uniqueSkillEmitter = emitDummy.transform;
                    }
                    effectPosition = uniqueSkillEmitter.position;
                    break;
                case "GlobalPoint":
                    effectPosition = animationData.GlobalEmitPoint;
                    break;
            }
            GameObject effect = ReuseableObjectManager.Instantiate("Prefab/Effect/PassiveSkills/weapon_upgrade/" + animationData.UniqueSkillPrefab, SceneInstance<BattleEffect>.Instance.transform);
            // The effect is deactivated before moving and reactivated after, so the reused object
            // starts up at effectPosition.
            effect.SetActive(false);
            effect.transform.position = effectPosition;
            effect.SetActive(true);
            SequenceAction sequenceAction = effect.GetComponent<SequenceAction>();
            if (sequenceAction == null)
            {
                sequenceAction = effect.AddComponent<SequenceAction>();
            }

            // Both branches queue two TimeActions: HeroUniqueAttack fires with HitTime, then the
            // effect object is hidden with HitDuration. When a HitPrefab exists, the hit effect
            // also spawns wherever the effect object is at that moment.
            if (animationData.HitPrefab != "na")
            {
                sequenceAction.Play(new[]{
                    new TimeAction( () =>{
                        GameObject hitEffect = ReuseableObjectManager.Instantiate("Prefab/Effect/PassiveSkills/weapon_upgrade/" + animationData.HitPrefab, SceneInstance<BattleEffect>.Instance.transform);
                        hitEffect.transform.position = sequenceAction.transform.position;
                        SceneInstance<ActionController>.Instance.HeroUniqueAttack(animationData.Id);
                    }, animationData.HitTime),
                    new TimeAction( () =>{ sequenceAction.gameObject.SetActive(false);}, animationData.HitDuration)});
            }
            else
            {
                sequenceAction.Play(new[]{
                    new TimeAction( () =>{ SceneInstance<ActionController>.Instance.HeroUniqueAttack(animationData.Id); }, animationData.HitTime),
                    new TimeAction( () =>{ sequenceAction.gameObject.SetActive(false);}, animationData.HitDuration)});
            }

            // The chase uses the same HitTime as the damage action and moves the effect from its
            // start to a point around (0, 2) with random offsets.
            if (animationData.ChaseMonster)
            {
                PointToPointAnimator pointToPoint = effect.GetComponent<PointToPointAnimator>();
                if (pointToPoint == null)
                {
                    pointToPoint = effect.AddComponent<PointToPointAnimator>();
                }

                pointToPoint.Play(effectPosition, PGMath.ToVector3(Random.insideUnitCircle) + Calculation.GetPointFromCircle(new Vector3(0, 2, effectPosition.z), 0.2f), animationData.HitTime, PointToPointAnimator.PathType.StraightLine);
            }
        }
        else
        {
            // Without an emitted effect, damage is applied immediately, and any hit effect appears
            // at a randomised point near (0, 2, 0).
            if (animationData.HitPrefab != "na")
            {
                GameObject hitEffect = ReuseableObjectManager.Instantiate("Prefab/Effect/PassiveSkills/weapon_upgrade/" + animationData.HitPrefab, SceneInstance<BattleEffect>.Instance.transform);
                hitEffect.transform.position = PGMath.ToVector3(Random.insideUnitCircle) + Calculation.GetPointFromCircle(new Vector3(0,2,0), 0.2f);
            }
            SceneInstance<ActionController>.Instance.HeroUniqueAttack(animationData.Id);
        }
    }
    #endregion
}
