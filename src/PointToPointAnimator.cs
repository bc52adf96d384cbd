/*
 * Moves its GameObject from fromPosition to toPosition over duration seconds along one of four
 * path shapes, optionally rotating it to face the direction of travel. Play with arguments stores
 * the parameters and marks the animator initialised; the parameterless Play requires that or a
 * serialized isInit. Reset picks the path function and draws any random shape values.
 * UpdateProgress, driven by the base class, advances count and places the transform. Once count
 * reaches duration, it snaps to the end point, stops and invokes the callback.
 */
using UnityEngine;
using UnityEngine.Events;

public class PointToPointAnimator : AnimatingUpdater
{
    public enum PathType
    {
        StraightLine,
        Gravity,
        RandomCurve,
        SinCurve
    }

    /// <summary>
    /// Maps elapsed seconds to a position; Reset assigns one of the four formula methods.
    /// </summary>
    protected delegate Vector3 PathCalculator(float delta);

    [SerializeField]
    protected bool isInit = false;
    [SerializeField]
    protected Vector3 fromPosition;
    [SerializeField]
    protected Vector3 toPosition;
    [SerializeField]
    protected float duration;
    [SerializeField]
    protected PathType path;
    [SerializeField]
    protected float angleCorrention = 90f;
    [SerializeField]
    protected UnityEvent callback;
    [SerializeField]
    protected bool isFollowAngle;

    protected PathCalculator formular;
    protected bool isPlaying = false;
    protected float count = 0f;
    /// <summary>
    /// a serves Gravity, amp serves RandomCurve and vAmp serves SinCurve; each is set in Reset.
    /// </summary>
    private float a;
    private float amp;
    private Vector3 vAmp;

    public UnityEvent Callback
    {
        get { return callback; }
    }

    public virtual void Play()
    {
        if (isInit)
        {
            Reset();

            if (isFollowAngle)
            {
                // Places the object at the start and aims it at the position one frame ahead, so
                // its rotation is correct before the first update.
                transform.position = formular(0);
                transform.eulerAngles = new Vector3(0, 0, Calculation.CalculateAngle(transform.position,
                                                                                    formular(Time.deltaTime)) + angleCorrention);
            }

            isPlaying = true;
        }
        else
        {
            Debug.Log("Required Init Animator");
        }
    }

    public virtual void Play(Vector3 fromPosition, Vector3 toPosition, float duration, PathType path)
    {
        this.fromPosition = fromPosition;
        this.toPosition = toPosition;
        // Duration is floored at 0.2 seconds, so 0.05 becomes 0.2, which keeps count / duration
        // from dividing by zero.
        this.duration = Mathf.Max(0.2f, duration);
        this.path = path;

        isInit = true;

        Play();
    }

    public virtual void SetCallback(UnityAction callback)
    {
        if (this.callback == null)
        {
            this.callback = new UnityEvent();
        }
        // RemoveAllListeners drops only listeners added in code, so persistent listeners set in
        // the inspector still run alongside the new one.
        this.callback.RemoveAllListeners();
        this.callback.AddListener(callback);
    }

    public virtual void SetAutoDirection(bool isActive, float correction)
    {
        this.isFollowAngle = isActive;
        this.angleCorrention = correction;
    }

    protected virtual void Reset()
    {
        count = 0;

        switch (path)
        {
            case PathType.Gravity:
                // From y = y0 + ½at², reaching toPosition.y at duration needs a = 2Δy/d²; with Δy
                // = 2 and d = 1, a = 4, and at t = 1 the offset is 0.5·4·1 = 2.
                a = 2f * (toPosition.y - fromPosition.y) / Mathf.Pow(duration, 2f);
                formular = GravityFormular;
                break;
            case PathType.StraightLine:
                formular = StraightLineFormular;
                break;
            case PathType.RandomCurve:
                // A fresh amp is drawn on each Reset, so each play bends by a different amount
                // along x.
                amp = Random.Range(-1f, 1f);
                formular = CurveFormular;
                break;
            case PathType.SinCurve:
                // The displacement rotated by 90 degrees and divided by the distance sets the
                // sideways direction, and the random factor in [-1, 1] scales its peak offset.
                vAmp = Calculation.Rotation2D(toPosition - fromPosition, 90f) / Vector3.Distance(toPosition, fromPosition) * Random.Range(-1f, 1f);
                formular = SinCurveFormular;
                break;
        }
    }

    protected override void UpdateProgress(float deltaTime)
    {
        if (isPlaying)
        {
            count += deltaTime;
            Vector3 nextPosition = formular(count);
            if (isFollowAngle)
            {
                transform.eulerAngles = new Vector3(0, 0, Calculation.CalculateAngle(transform.position, nextPosition) + angleCorrention);
            }
            transform.position = nextPosition;

            // count usually overshoots; with duration 1 and count 1.02, the object is re-placed at
            // formular(1), since the gravity y term is not clamped.
            if (count >= duration)
            {
                nextPosition = formular(duration);
                if (isFollowAngle)
                {
                    transform.eulerAngles = new Vector3(0, 0, Calculation.CalculateAngle(transform.position, nextPosition) + angleCorrention);
                }
                transform.position = nextPosition;
                End();
            }
        }
    }

    public virtual void End()
    {
        isPlaying = false;

        if (callback != null)
        {
            callback.Invoke();
        }
    }

    protected Vector3 GravityFormular(float count)
    {
        Vector3 vector = fromPosition;
        // x moves linearly and y accelerates from zero vertical speed, while z stays at
        // fromPosition.z.
        vector.x = Mathf.Lerp(fromPosition.x, toPosition.x, (count / duration));
        vector.y += 0.5f * a * Mathf.Pow(count, 2f);

        return vector;
    }

    protected Vector3 StraightLineFormular(float count)
    {
        return Vector3.Lerp(fromPosition, toPosition, (count / duration));
    }

    protected Vector3 CurveFormular(float count)
    {
        // sin(π·t/d) is 0 at both ends and 1 halfway, so the path leaves and rejoins the straight
        // line, with an x offset of amp at the midpoint.
        return StraightLineFormular(count) + new Vector3(Mathf.Sin(count * Mathf.PI / duration) * amp, 0);
    }

    protected Vector3 SinCurveFormular(float count)
    {
        // Uses the same sine bulge as CurveFormular, but along vAmp instead of x.
        return StraightLineFormular(count) + vAmp * Mathf.Sin(Mathf.PI * count / duration);
    }
}
