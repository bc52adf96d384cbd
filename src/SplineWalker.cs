/*
 * Moves this object along a spline each frame. A 0 to 1 progress value advances by elapsed time
 * over duration and is remapped through the speed curve before sampling. The mode decides what
 * happens at the end: stop, wrap or bounce back.
 */
using UnityEngine;

public enum SplineWalkerMode
{
    Once,
    Loop,
    PingPong
}

public class SplineWalker : MonoBehaviour {

	public BezierSpline spline;
	public float duration;
    public bool lookForward;
    public SplineWalkerMode mode;

    /// <summary>
    /// The default curve is linear from 0 to 1, so position follows progress directly.
    /// </summary>
    public AnimationCurve speed = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    private float progress;
	private bool goingForward = true;

	void Update () {
		if (goingForward) {
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop) {
					progress -= 1f;
				}
				else {
					// Any overshoot is reflected: 1.1 becomes 0.9, and the walker then heads back
					// toward 0.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				progress = - progress;
				goingForward = true;
			}
		}
        var point = spline.GetPoint(speed.Evaluate(progress));
        transform.localPosition = point;
		if (lookForward) {
			// Direction is sampled at the same remapped progress as the position above.
			transform.LookAt(point + spline.GetDirection(speed.Evaluate(progress)));
		}
	}
}
