/*
 * Scales a popup target between a vertically flattened state and full size, optionally fading a
 * CanvasGroup alongside. Show and Close only record the start, end, duration and curve. Update
 * advances the transition each frame and, once the duration has elapsed, snaps to the end state
 * and runs the stored callback once. Starting a new transition while one plays discards the
 * pending callback, unless executeCallbackIfStopDuringAnimation is set, in which case that
 * callback runs first.
 */
using UnityEngine;

public class GeneralPopupAnimation : CalviNor.PopupAnimation
{
    protected const int TRANSITION_OPEN = 1;
    protected const int TRANSITION_CLOSE = -1;
    protected const int TRANSITION_IDLE = 0;

    [SerializeField]
    protected Transform target;
    [SerializeField]
    protected float openDuration = 0.2f;
    [SerializeField]
    protected AnimationCurve inAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    [SerializeField]
    protected float closeDuration = 0.2f;
    [SerializeField]
    protected AnimationCurve outAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    /// <summary>
    /// Closed state: X and Z are kept and Y collapses to zero.
    /// </summary>
    protected Vector3 closeScale = new Vector3(1, 0, 1);
    [SerializeField]
    protected bool executeCallbackIfStopDuringAnimation;
    [SerializeField]
    protected bool alphaCross;

    protected CanvasGroup targetCanvas;
    protected bool isPlaying;

    private CalviNor.MethodVoid mCallback;

    private float mProgress;
    private float mProgressPrecentage;
    private Vector3 mCurrentScale;
    private Vector3 mTargetScale;
    private float mDuration;
    private AnimationCurve mCurve;
    private float mTargetAlpha;
    private float mCurrentAlpha;
    /// <summary>
    /// Holds one of the TRANSITION_ constants and is still set when the end callback runs, so
    /// overrides can tell which transition finished.
    /// </summary>
    protected int transitionStatus;

    protected virtual void OnEnable()
    {
        // Every activation starts collapsed and, with alphaCross, transparent, so the first Show
        // grows from nothing; a CanvasGroup is added if the object lacks one.
        target.localScale = closeScale;

        if (alphaCross)
        {
            if (targetCanvas == null)
            {
                targetCanvas = gameObject.GetComponent<CanvasGroup>();
                if (targetCanvas == null) targetCanvas = gameObject.AddComponent<CanvasGroup>();
            }

            targetCanvas.alpha = 0f;
        }

        mProgress = 0f;
    }

    public override void Show(CalviNor.MethodVoid callback)
    {
        if (isPlaying && executeCallbackIfStopDuringAnimation && mCallback != null)
        {
            mCallback.Invoke();
        }

        // Opening always restarts from the closed scale, even if a close was halfway through.
        mCurrentScale = closeScale;
        mTargetScale = Vector3.one;

        mCallback = callback;
        mDuration = openDuration;
        mCurve = inAnimationCurve;

        if (alphaCross)
        {
            mCurrentAlpha = targetCanvas.alpha;
            mTargetAlpha = 1f;
        }

        mProgress = 0f;
        transitionStatus = TRANSITION_OPEN;
        isPlaying = true;
    }

    public override void Close(CalviNor.MethodVoid callback)
    {
        if (isPlaying && executeCallbackIfStopDuringAnimation && mCallback != null)
        {
            mCallback.Invoke();
        }
        
        mCallback = callback;

        // Closing starts from the current scale, so an interrupted open shrinks from where it
        // stopped.
        mCurrentScale = target.localScale;
        mTargetScale = closeScale;

        mCallback = callback;
        mDuration = closeDuration;
        mCurve = outAnimationCurve;

        if (alphaCross)
        {
            mCurrentAlpha = targetCanvas.alpha;
            mTargetAlpha = 0f;
        }

        mProgress = 0f;
        transitionStatus = TRANSITION_CLOSE;
        isPlaying = true;
    }

    protected virtual void Update()
    {
        if (isPlaying && mProgress < mDuration)
        {
            mProgress += Time.deltaTime;
            // With openDuration 0.2 and frames of 0.05 s, the fraction runs 0.25, 0.5, 0.75, 1.
            // Scale follows the curve, while alpha follows the fraction linearly.
            mProgressPrecentage = mProgress / mDuration;

            target.localScale = Vector3.Lerp(mCurrentScale, mTargetScale, mCurve.Evaluate(mProgressPrecentage));
            if (alphaCross)
            {
                targetCanvas.alpha = Mathf.Lerp(mCurrentAlpha, mTargetAlpha, mProgressPrecentage);
            }
        }
        else if (isPlaying)
        {
            // On the final frame the exact end values are forced, then the callback runs; the state
            // returns to idle unless the callback started a new transition.
            target.localScale = Vector3.Lerp(mCurrentScale, mTargetScale, mCurve.Evaluate(1f));
            if (alphaCross)
            {
                targetCanvas.alpha = mTargetAlpha;
            }

            isPlaying = false;
            TransitionCallback();
            if (!isPlaying) transitionStatus = TRANSITION_IDLE;
        }
    }

    protected virtual void TransitionCallback()
    {
        if (mCallback != null)
        {
            CalviNor.MethodVoid callback = mCallback;
            mCallback = null;
            callback.Invoke();
        }
    }
}
