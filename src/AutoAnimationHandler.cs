/*
 * Runs a repeating action on the game's own timer. Activating subscribes Update to
 * InGameTimer.OnCounterUpdate, and each tick lowers countDown by the delta. When countDown runs
 * out, Update calls ExecuteAnimation with nextStep; in this base class that rearms the countdown
 * and calls the empty Attack. SetAlive and SetDie are paired so the subscription is added once and
 * removed once.
 */
using CalviNor;

/// <summary>
/// 自動動畫管理者.
/// </summary>
public class AutoAnimationHandler
{
    /// <summary>
    /// 動畫啟動標記.
    /// </summary>
    protected bool isActivated;
    /// <summary>
    /// 識別碼.
    /// </summary>
    protected int id;
    /// <summary>
    /// 攻擊動畫剩餘時間.
    /// </summary>
    protected float countDown;
    /// <summary>
    /// 攻擊頻率.
    /// </summary>
    protected float attackFrequency;
    /// <summary>
    /// 下一步動作.
    /// </summary>
    protected HeroAnimation nextStep;

    /// <summary>
    /// Constructor with id and attack frequency.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="attackFrequency">Attack frequency.</param>
    public AutoAnimationHandler(int id, float attackFrequency)
    {
        this.id = id;
        this.attackFrequency = attackFrequency;
    }

    /// <summary>
    /// Sets the alive.
    /// </summary>
    public virtual void SetAlive()
    {
        // The flag stops repeated SetAlive calls from subscribing Update more than once, which
        // would count down several times per tick.
        if (!isActivated)
        {
            isActivated = true;
            InGameTimer.OnCounterUpdate += Update;
        }
    }

    /// <summary>
    /// Sets the die.
    /// </summary>
    public virtual void SetDie()
    {
        if (isActivated)
        {
            InGameTimer.OnCounterUpdate -= Update;
            isActivated = false;
        }
    }

    /// <summary>
    /// Attack.
    /// </summary>
    protected virtual void Attack()
    { }

    /// <summary>
    /// Executes the animation.
    /// </summary>
    /// <param name="animation">Animation.</param>
    protected virtual void ExecuteAnimation(HeroAnimation animation)
    {
        // The countdown is reset to the full interval, so any overshoot below zero is dropped.
        countDown = attackFrequency;
        Attack();
    }

    /// <summary>
    /// 由計時器每幀呼叫進行加入動畫時間.
    /// </summary>
    /// <param name="deltaTime">Delta time.</param>
    protected virtual void Update(float deltaTime)
    {
        if (isActivated)
        {
            countDown -= deltaTime;
            if (countDown <= 0)
            {
                ExecuteAnimation(nextStep);
            }
        }
    }
}
