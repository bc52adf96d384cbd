/*
 * Moves this object around centerPoint in a local XZ circle of Radius, making RotateFrequency
 * turns per vertical cycle. count resets on enable, so the motion restarts from angle zero.
 */
using UnityEngine;

public class CircleAnimator : AnimatingUpdater
{
    #region declaration

    protected float count;
    public float Radius = 0.6f;
    public float Height = 0.7f;
    public int RotateFrequency = 3;
    public float Speed = 1;
    public Vector3 centerPoint = Vector3.zero;

    #endregion

    protected override void OnEnable()
    {
        base.OnEnable();
        count = 0;
    }

    protected override void UpdateProgress(float deltaTime)
    {
        count += deltaTime * Speed;
        // (sin + 1) / 2 maps to 0..1, so the height stays between 0 and Height.
        float currentHeight =  (Mathf.Sin(count) + 1) * Height * 0.5f;
        transform.localPosition = centerPoint + new Vector3(
                                    Mathf.Cos(count * RotateFrequency) * Radius,
                                    currentHeight,
                                    Mathf.Sin(count * RotateFrequency) * Radius);
    }
}
