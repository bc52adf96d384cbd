/*
 * Holds the Animator parameter or state names for seven character actions. Each name is a
 * serialized field with a default, so it can be edited per instance in the Inspector. Calling code
 * reads the names through plain get and set properties. CharacterMovement passes them to the
 * Animator either as triggers or as states to cross-fade to.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Animator trigger names used for character animations.
/// </summary>
[Serializable]
public class CharacterAnimationTriggers
{
    /// <summary>
    /// These defaults are used until the Inspector or a setter replaces them. They must match names
    /// defined in the Animator controller, or the triggers will have no effect.
    /// </summary>
    private const string kDefaultAttackAnimName = "Attack";
    private const string kDefaultIdleAnimName = "Idle";
    private const string kDefaultShowUpAnimName = "ShowUp";
    private const string kDefaultDieAnimName = "Die";
    private const string kDefaultDisappearAnimName = "Disappear";
    private const string kDefaultMoveAnimName = "Move";
    private const string kDefaultHurtAnimName = "Hurt";

    /// <summary>
    /// FormerlySerializedAs lets values saved under the old field names such as "Attack" still load
    /// into the renamed fields, so scenes and prefabs keep their settings.
    /// </summary>
    [FormerlySerializedAs("Attack")]
    [SerializeField]
    private string m_AttackTrigger = kDefaultAttackAnimName;

    public string AttackTrigger {
        get { return m_AttackTrigger; }
        set { m_AttackTrigger = value; }
    }

    [FormerlySerializedAs("Idle")]
    [SerializeField]
    private string m_IdleTrigger = kDefaultIdleAnimName;

    public string IdleTrigger {
        get { return m_IdleTrigger; }
        set { m_IdleTrigger = value; }
    }

    [FormerlySerializedAs("ShowUp")]
    [SerializeField]
    private string m_ShowUpTrigger = kDefaultShowUpAnimName;

    public string ShowUpTrigger {
        get { return m_ShowUpTrigger; }
        set { m_ShowUpTrigger = value; }
    }

    [FormerlySerializedAs("Die")]
    [SerializeField]
    private string m_DieTrigger = kDefaultDieAnimName;

    public string DieTrigger {
        get { return m_DieTrigger; }
        set { m_DieTrigger = value; }
    }

    [FormerlySerializedAs("Disappear")]
    [SerializeField]
    private string m_DisappearTrigger = kDefaultDisappearAnimName;

    public string DisappearTrigger {
        get { return m_DisappearTrigger; }
        set { m_DisappearTrigger = value; }
    }

    [FormerlySerializedAs("Move")]
    [SerializeField]
    private string m_MoveTrigger = kDefaultMoveAnimName;

    public string MoveTrigger {
        get { return m_MoveTrigger; }
        set { m_MoveTrigger = value; }
    }

    [FormerlySerializedAs("Hurt")]
    [SerializeField]
    private string m_HurtTrigger = kDefaultHurtAnimName;

    public string HurtTrigger {
        get { return m_HurtTrigger; }
        set { m_HurtTrigger = value; }
    }
}
