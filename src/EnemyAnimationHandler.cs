/*
 * Drives one enemy's Spine animations as a small state machine on track 0, switching state when an
 * animation completes. SetHandler must be called first: it hooks the completion callback and plays
 * "born". Attacks are refused until born finishes. At that point the enemy tells ActionController
 * it is ready and loops "idle". Hurt returns to idle, and die destroys the object.
 */
using UnityEngine;
using CalviNor;
using Spine;

public class EnemyAnimationHandler : MonoBehaviour {
    protected SkeletonAnimation animationController;
    protected EnemyAnimations currentStatus;

    private bool isAllowAttack = true;

    public SkeletonAnimation AnimationController
    {
        get
        {
            return animationController;
        }
    }

    public void SetHandler(SkeletonAnimation animation)
    {
        isAllowAttack = false;
        animationController = animation;
        animationController.state.Complete += new Spine.AnimationState.CompleteDelegate(AnimationCompleted);
        SetAnimation(EnemyAnimations.born);
    }

    public bool IsAllowAttack
    {
        get
        {
            return isAllowAttack;
        }
    }

    /// <summary>
    /// Attacks of type Heroes never play the hurt animation. A hit that lands while hurt is already
    /// playing doubles the playback speed. The completion handler sets the speed back to 1.
    /// </summary>
    public void Hurt(AttackType type)
    {
        if (type != AttackType.Heroes && isAllowAttack)
        {
            if (currentStatus == EnemyAnimations.hurt)
            {
                animationController.timeScale = 2;
            }
            SetAnimation(EnemyAnimations.hurt);
        }
    }
    public void Die()
    {
        isAllowAttack = false;
        SetAnimation(EnemyAnimations.die);
    }

    protected void AnimationCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        switch (currentStatus)
        {
            case EnemyAnimations.idle:
                break;

            case EnemyAnimations.hurt:
                animationController.timeScale = 1;
                SetAnimation(EnemyAnimations.idle, true);
                break;

            case EnemyAnimations.die:
                Destroy(gameObject);
                break;

            case EnemyAnimations.born:
                isAllowAttack = true;
                SceneInstance<ActionController>.Instance.MonsterReadyForFight();
                SetAnimation(EnemyAnimations.idle, true);
                break;
        }
    }

    /// <summary>
    /// The Spine animation name is the enum member's name, so every EnemyAnimations value must
    /// match an animation in the skeleton.
    /// </summary>
    protected void SetAnimation(EnemyAnimations animation, bool isLoop = false)
    {
        currentStatus = animation;
        animationController.state.SetAnimation(0, animation.ToString(), isLoop);
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
    }
}
