/*
 * Drives a character's Animator by action: each public action method looks up its name in
 * CharacterAnimationTriggers and hands it to TriggerAnimation. Depending on TransitionType, the
 * name is fired as an Animator trigger or cross-faded to as a state. The Animator is found lazily
 * on the same GameObject when none is assigned. AnimationEnd passes a name on to any
 * OnAnimationEnd subscribers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterMovement : MonoBehaviour
{
    public enum TransitionMode
    {
        TriggerMode,
        CrossFadeMode
    }
    /// <summary>
    /// Chooses how TriggerAnimation uses a name: as a trigger parameter, or as the name of a state
    /// to jump to.
    /// </summary>
    public TransitionMode TransitionType;

    [SerializeField]
    private Animator m_Animator;
    [SerializeField]
    private CharacterAnimationTriggers m_AnimationTriggers = new CharacterAnimationTriggers();

    public CharacterAnimationTriggers AnimationTriggers
    {
        get { return m_AnimationTriggers; }
        set { m_AnimationTriggers = value; }
    }

    public Animator CharacterAnimator
    {
        get
        {
            // Lazy lookup. If no Animator is assigned, the one on this GameObject is used and
            // cached. If there is none, the result stays null and TriggerAnimation returns early.
            if (m_Animator == null)
            {
                m_Animator = GetComponent<Animator>();
            }
            return m_Animator;
        }
        set
        {
            m_Animator = value;
        }
    }

    public virtual void Attack()
    {
        TriggerAnimation(m_AnimationTriggers.AttackTrigger);
    }

    public virtual void Idle()
    {
        TriggerAnimation(m_AnimationTriggers.IdleTrigger);
    }

    public virtual void ShowUp()
    {
        TriggerAnimation(m_AnimationTriggers.ShowUpTrigger);
    }

    public virtual void Die()
    {
        TriggerAnimation(m_AnimationTriggers.DieTrigger);
    }

    public virtual void Disappear()
    {
        TriggerAnimation(m_AnimationTriggers.DisappearTrigger);
    }

    public virtual void Move()
    {
        TriggerAnimation(m_AnimationTriggers.MoveTrigger);
    }

    public virtual void Hurt()
    {
        TriggerAnimation(m_AnimationTriggers.HurtTrigger);
    }

    public void TriggerAnimation(string triggername)
    {
        // Does nothing when there is no Animator, it is inactive, it has no controller, or the
        // name is null or empty.
        if (CharacterAnimator == null || !CharacterAnimator.isActiveAndEnabled || CharacterAnimator.runtimeAnimatorController == null || string.IsNullOrEmpty(triggername))
            return;

        if (TransitionType == TransitionMode.TriggerMode)
        {
            // Clears every known trigger before setting the new one, so a trigger set earlier but
            // not yet consumed cannot fire a second transition after this one.
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.AttackTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.IdleTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.DieTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.DisappearTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.ShowUpTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.MoveTrigger);
            CharacterAnimator.ResetTrigger(m_AnimationTriggers.HurtTrigger);
            CharacterAnimator.SetTrigger(triggername);
        }
        else
        {
            // In cross-fade mode the name must be an Animator state name. A duration of 0 switches
            // to that state at once.
            CharacterAnimator.CrossFade(triggername, 0);
        }
    }

    public delegate void CharacterMovementEvent(string animation);
    public event CharacterMovementEvent OnAnimationEnd;

    /// <summary>
    /// Passes the name to OnAnimationEnd subscribers. It does nothing when there are none.
    /// </summary>
    public void AnimationEnd(string anim)
    {
        if(OnAnimationEnd != null)
        {
            OnAnimationEnd(anim);
        }
    }
}
