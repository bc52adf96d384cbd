/*
 * A timed bomber built on Tank. Each Repeat drops a projectile onto the current target from above,
 * tilted at a random angle, then cools down for attackFrequency. Each hit also triggers a shadow
 * clone attack with multiplier. SetAlive and SetDie drive it through Tank's status.
 */
using System;
using CalviNor;
using UnityEngine;

/// <summary>
/// 炸彈手.用來細部控制技能播放.
/// </summary>
public class BombingHandler : Tank
{
    protected float multiplier = 1;

    /// <summary>
    /// 攻擊.後面插入新的角度設置.
    /// </summary>
    public override void Repeat()
    {
        TargetEnemyData target = GetTarget();
        Vector3 start = new Vector3(target.Position.x, 5f);
        float distance = Vector3.Distance(start, target.Position);
        // Example: a target at (1, -1, 0) gives a start at (1, 5, 0) and a 6-unit fall, which
        // takes 0.5 seconds at speed 12.
        float duration = distance / speed;

        PointToPointAnimator animator = Attack(start, target.Position, duration, new TankAttackData()
        {
            AttackerId = this.id,
            AttackerFrequency = attackFrequency,
            DamageType = AttackType.Heroes,
            EnemyData = target
        }, false);

        animator.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-45f, -5f));

        CurrentStatus = TankStatus.Cooling;
        waitingTime = 0;
        targetTime = attackFrequency;
    }

    protected override void AttackAnimationHit(TankAttackData data)
    {
        base.AttackAnimationHit(data);
        SceneInstance<ActionController>.Instance.ShadowCloneAttack(multiplier, data.EnemyData.Position);
    }

    /// <summary>
    /// 設置火砲頻率式啟動.
    /// </summary>
    /// <param name="frequency">Frequency.</param>
    public void SetAlive(float frequency)
    {
        attackFrequency = Mathf.Max(0.1f, frequency);
        // The interval is clamped to at least 0.1 seconds. For example, frequency 0.05 gives
        // multiplier 2, which is passed to ShadowCloneAttack on each hit.
        multiplier = attackFrequency / frequency;
        CurrentStatus = TankStatus.Idle;
        waitingTime = 0;
        targetTime = startTime;
    }

    /// <summary>
    /// 關閉這個物件.
    /// </summary>
    public void SetDie()
    {
        CurrentStatus = TankStatus.End;
    }
}
