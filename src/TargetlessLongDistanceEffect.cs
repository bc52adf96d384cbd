/*
 * Fires an effect in a straight line from an emit point to a spot a set distance away, with no
 * target needed.
 */
using UnityEngine;
using CalviNor;

/// <summary>
/// Directional long distance effect.
/// </summary>
public class TargetlessLongDistanceEffect : LongDistanceEffect
{
    protected bool isFlipX;
    protected float distance = 10f;

    public TargetlessLongDistanceEffect(int attackIndex, Transform emitPoint, GameObject pathEffect, GameObject explosionEffect, float explosionTime, MethodInt attack, float distance)
        : base(attackIndex, emitPoint, pathEffect, explosionEffect, explosionTime, attack)
    {
        this.distance = distance;
    }

    public virtual void Attack(bool flipX)
    {
        // Emit reads this flag, so it is set before the base Attack runs.
        isFlipX = flipX;
        Attack();
    }

    public override void Emit()
    {
        pathEffect.transform.position = emitPoint.position;
        pathEffect.gameObject.SetActive(true);
        effectPathAnimator.Play(emitPoint.position, TargetPoint(emitPoint.position, emitPoint.eulerAngles.z, distance, isFlipX), 1f, PointToPointAnimator.PathType.StraightLine);
    }

    public Vector3 TargetPoint(Vector3 original, float emitAngle, float distance, bool flipX)
    {
        float radians = Calculation.AngleToRadians(emitAngle);
        // Adds between -1 and +2 units to the range on every call.
        distance += Random.Range(-1f, 2f);
        int flipScale = flipX ? 1 : -1;
        // x always points against the cosine of the angle, and the sign of y follows flipX. At
        // angle 0 with distance 10, the point lands 10 units along −x. At 90° it lands 10 units up
        // when flipX is true and 10 units down otherwise.
        return original + new Vector3(-distance * Mathf.Cos(radians), distance * Mathf.Sin(radians) * flipScale);
    }
}
