/*
 * Moves this object each frame around centerObject in a circle of Radius, on the plane of the
 * center's z. The angle grows with the time supplied by AnimatingUpdater, scaled by Speed and
 * RotateFrequency, and resets to zero on enable.
 */
using UnityEngine;

public class CircleAnimator2 : AnimatingUpdater {
    [SerializeField] protected Transform centerObject;

    protected float count;

    public float Radius = 0.6f;
    public float Height = 0.7f;
    public int RotateFrequency = 3;
    public float Speed = 1;

    protected override void OnEnable()
    {
        base.OnEnable();
        count = 0;
    }

    protected override void UpdateProgress(float deltaTime)
    {
        count += deltaTime * Speed;
        // Angle in radians is count * RotateFrequency. For example, with Speed 1 and
        // RotateFrequency 3, after 0.5 s the angle is 1.5 radians, about 86 degrees.
        transform.position = centerObject.position + new Vector3(Mathf.Cos(count * RotateFrequency) * Radius, 
                                                                Mathf.Sin(count * RotateFrequency) * Radius);
    }
}
