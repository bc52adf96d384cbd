/*
 * Enemy unit built on Tank that drives its CharacterMovement animations and its TankUI. Init must
 * run before ShowUp, Idle, Hurt or Die, since it fetches the movement component and subscribes to
 * its animation-end event. SetTankData fills in the UI and activates the unit. Attacking is gated
 * by IsAllowAttack, which only the end of the Idle animation turns on, and which ShowUp or death
 * turn off.
 */
using UnityEngine;
using CalviNor;

public class EvilTank : Tank
{
    #region Member Variables

    public bool IsAllowAttack = false;

    public CharacterMovement movement;
    //HUD
    public IndividualEnemyData TankData;

    public TankUI EvilTankUI;

    protected bool isDestroying;

    #endregion

    #region Methods

    /// <summary>
    /// The unit is only activated when a TankUI is present. Effect and explosion names are turned
    /// into paths under the passive skill effects folder.
    /// </summary>
    public void SetTankData(IndividualEnemyData data)
    {
        TankData = data;
        EvilTankUI = GetComponent<TankUI>();
        if (EvilTankUI != null)
        {
            EvilTankUI.TankImage.sprite = Singleton<SpriteDicCenter>.Instance.GetTankImageDic().GetSpriteByName(data.SkinName);

            EvilTankUI.TankDes.text = DataCenter.Instance.CurrentStage.CurrentRound.ToString();
            EvilTankUI.ProgressBar.fillAmount = 0;
            //Tank's info need to be setted after get DataCenter info by ref
            Activate(data.Id, 0.5f, data.AttackFrequency, "Prefab/Effect/PassiveSkills/" + data.EffectName, "Prefab/Effect/PassiveSkills/" + data.ExplosionName, data.AttackSpeed, data.PathType);
        }

    }

    public void Init()
    {
        movement = GetComponent<CharacterMovement>();
        // Calling Init twice subscribes OnAnimationEnd twice.
        movement.OnAnimationEnd += OnAnimationEnd;     
        IsAllowAttack = false;
    }

    protected override void Update()
    {
        base.Update();
        if (EvilTankUI != null)
        {
            // Copies the inherited ReserveProgress into the bar each frame, after the base update.
            EvilTankUI.ProgressBar.fillAmount = ReserveProgress;
        }
    }
    /// <summary>
    /// Trigger when state change to new Tank, AKA created onto the screen
    /// </summary>
    public void ShowUp()
    {
        IsAllowAttack = false;
        movement.ShowUp();
        EvilTankUI.TankDes.text = DataCenter.Instance.CurrentStage.CurrentRound.ToString();
    }

   
    public void Idle()
    {
        movement.Idle();
    }

    /// <summary>
    /// The attack type is not used; every hit plays the same animation.
    /// </summary>
    public void Hurt(AttackType type)
    {
        movement.Hurt();
    }

    /// <summary>
    /// Stops attacks without playing the death animation.
    /// </summary>
    public void SetDie()
    {
        IsAllowAttack = false;
    }
    public void Die()
    {
        IsAllowAttack = false;
        movement.Die();
    }

    public void OnAnimationEnd(string animation)
    {
        switch (animation)
        {
            case "Hurt":
                break;
            case "Die":
                // The object is destroyed only when the Die animation ends, so the death animation
                // plays out.
                Destroy(gameObject);
                break;
            case "ShowUp":
                break;
            case "Idle":
                IsAllowAttack = true;
                break;
        }
    }

    public void DestroyTank()
    {
        // isDestroying is set in OnDestroy, so this does nothing once destruction has begun.
        if (!isDestroying)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        isDestroying = true;
    }

    public override TargetEnemyData GetTarget()
    {
        // Enemies aim at the hero target supplied by TankCenter.
        return SceneInstance<TankCenter>.Instance.GetTargetHeroPosition();
    }

    public override Vector3 GetOriginPosition()
    {
        return this.transform.position;
    }

    public void SetActiveGoldEffect(bool active)
    {
        EvilTankUI.SetActiveGoldEffect(active);
    }

    public void SetActiveForceMonsterGoldEffect(bool active)
    {
        EvilTankUI.SetActiveForceMonsterGoldEffect(active);
    }

    /// <summary>
    /// The start event always fires; the attack animation plays only when attacks are allowed.
    /// </summary>
    protected override void AttackAnimationStart(TankAttackData data)
    {
        base.AttackAnimationStart(data);
        if(IsAllowAttack)
        {
            movement.Attack();
        }
    }

    #endregion

}
