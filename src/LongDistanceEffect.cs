/*
 * Plays a projectile-style effect. A path object flies from an emit point toward a computed
 * target, then an explosion object appears where it is and a callback receives the attack index.
 * Two timers keyed by attackIndex drive the sequence: one calls Explosion after explosionTime, and
 * the other calls End two seconds later to clear IsPlaying. Attack starts both timers and then
 * Emit. EffectExchange swaps in new effect objects and keeps the timers and callback.
 */
using UnityEngine;
using CalviNor;


public class LongDistanceEffect
{
    /// <summary>
    /// Passed to both timers as their id, which comes back to Explosion and End and from there to
    /// attackCallback.
    /// </summary>
    protected int attackIndex;

    protected GameObject pathEffect;
    protected GameObject explosionEffect;

    protected float explosionTime;

    protected Timer explosionTimer;
    protected Timer endTimer;

    protected Transform emitPoint;

    /// <summary>
    /// Invoked from Explosion with the timer id; it may be null.
    /// </summary>
    protected MethodInt attackCallback;

    protected bool isPlaying;
    protected PointToPointAnimator effectPathAnimator;

    public LongDistanceEffect(int attackIndex,
                                Transform emitPoint,
                                GameObject pathEffect,
                                GameObject explosionEffect,
                                float explosionTime,
                                MethodInt attack)
    {
        this.attackIndex = attackIndex;
        this.emitPoint = emitPoint;

        this.pathEffect = pathEffect;
        this.explosionEffect = explosionEffect;

        this.explosionTime = explosionTime;

        attackCallback = attack;

        // pathEffect must be non-null here, or AddComponent throws a NullReferenceException.
        effectPathAnimator = pathEffect.AddComponent<PointToPointAnimator>();

        explosionTimer = new Timer(attackIndex, explosionTime);
        explosionTimer.OnTimeIsUp += Explosion;

        // End fires two seconds after the explosion: an explosionTime of 1.5 ends play 3.5 seconds
        // after Attack.
        endTimer = new Timer(attackIndex, explosionTime + 2f);
        endTimer.OnTimeIsUp += End;

        // Both effects stay hidden until Emit or Explosion activates them.
        this.pathEffect.SetActive(false);
        this.explosionEffect.SetActive(false);
    }

    public bool IsPlaying
    {
        get { return isPlaying; }
        set { isPlaying = value; }
    }

    public virtual void Attack()
    {
        isPlaying = true;
        // Both timers are reset and started on every call, so Explosion and End are timed from
        // this Attack.
        explosionTimer.Reset();
        explosionTimer.StartTimer();

        endTimer.Reset();
        endTimer.StartTimer();

        Emit();
    }

    public virtual void Emit()
    {
        pathEffect.transform.position = emitPoint.position;
        pathEffect.gameObject.SetActive(true);
        // The target comes from Calculation.GetPointFromCircle around (0, 2, emit z) with 1f. The
        // flight lasts 1 second on a straight line, independent of explosionTime.
        effectPathAnimator.Play(emitPoint.position,
                                Calculation.GetPointFromCircle(new Vector3(0, 2, emitPoint.position.z), 1f),
                                1f,
                                PointToPointAnimator.PathType.StraightLine);
    }

    protected virtual void Explosion(int id)
    {
        // The explosion appears wherever the path effect is when the timer fires, so an
        // explosionTime under 1 second bursts mid-flight.
        explosionEffect.transform.position = pathEffect.transform.position;
        explosionEffect.SetActive(true);

        pathEffect.gameObject.SetActive(false);

        if (attackCallback != null)
        {
            attackCallback(id);
        }
    }

    protected virtual void End(int id)
    {
        isPlaying = false;
    }

    public void EffectExchange(GameObject pathEffect, GameObject explosionEffect)
    {
        // The old objects are destroyed, and the new path object gets its own animator in place of
        // the previous one.
        Object.Destroy(this.pathEffect);
        Object.Destroy(this.explosionEffect);

        this.pathEffect = pathEffect;
        this.explosionEffect = explosionEffect;

        effectPathAnimator = pathEffect.AddComponent<PointToPointAnimator>();

        this.pathEffect.SetActive(false);
        this.explosionEffect.SetActive(false);
    }
}
