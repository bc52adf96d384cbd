/*
 * Moves its object outward along a spiral from a centre point. Over duration seconds it turns
 * through the set number of full loops plus a target angle, while its distance grows linearly to
 * targetDistance. It then snaps to the exact end point and raises a static completion event. The
 * Play overloads set parameters and start the motion, and per-frame stepping comes through
 * UpdateProgress.
 */
using UnityEngine;

public class SwirlEffect : AnimatingUpdater
{
    /// <summary>
    /// Static, so every SwirlEffect that finishes raises this same event.
    /// </summary>
    public static CalviNor.MethodVoid OnSwirlComplete;

    [SerializeField]
    protected float targetDistance = 10f;
    [SerializeField]
    protected float targetAngle = 0f; // DEGREE!!!
    [SerializeField]
    protected float duration = 1f;
    [SerializeField]
    protected Vector3 centerPoint = Vector3.zero;
    [SerializeField]
    protected int atLeastLoop = 0;

    protected bool isPlaying;
    bool hasPlayed;
    protected float count;
    protected float rotationProgress;
    protected float enlargeProgress;
    protected float totalRotationAngle;

    public void Play(float angle, float distance, float duration, int loop, Vector3 center)
    {
        centerPoint = center;
        Play(angle, distance, duration, loop);
    }

    public void Play(float angle, float distance, float duration, int loop)
    {
        targetAngle = angle;
        targetDistance = distance;
        this.duration = duration;
        atLeastLoop = loop;
        Play();
    }

    public void Play()
    {
        // Total turn in radians. For example, loop 1 and angle 90 give 2π + π/2 + π/2 = 3π; the
        // added π/2 shifts the end point a quarter turn further.
        totalRotationAngle = atLeastLoop * (Mathf.PI * 2) + Calculation.AngleToRadians(targetAngle) + (Mathf.PI / 2);
        count = 0f;
        isPlaying = true;
        hasPlayed = true;
    }

    protected override void UpdateProgress(float deltaTime)
    {
        if (isPlaying)
        {
            if (count <= 1f)
            {
                // Both angle and radius scale with count, so the path widens as it turns, starting
                // at the centre.
                count += deltaTime / duration;
                rotationProgress = count * totalRotationAngle;
                enlargeProgress = count * targetDistance;
                transform.position = centerPoint + (new Vector3(Mathf.Cos(rotationProgress), Mathf.Sin(rotationProgress), 0f) * enlargeProgress);
            }
            else
            {
                // The end position is set exactly, dropping any overshoot from the last step.
                transform.position = centerPoint + (new Vector3(Mathf.Cos(totalRotationAngle), Mathf.Sin(totalRotationAngle), 0f) * targetDistance);
                isPlaying = false;
                // hasPlayed ensures the completion event fires once per Play call.
                if(hasPlayed){
                    if(OnSwirlComplete != null){
                        OnSwirlComplete();
                    }
                    hasPlayed = false;
                }
            }

        }

    }
}
