/*
 * Moves an object from movingFrom to movingTo along an eased curve while adding a sine wobble on
 * one axis; the AnimatingUpdater base steps it through UpdateProgress. Play works out the run's
 * duration, either fixed or from distance over speed, and resets the clock. Each step puts the
 * object at the eased point between the two ends plus the wobble, and floatingCurve sets how
 * strong the wobble is at that point of the run.
 */
using UnityEngine;
using UnityEngine.Events;
/*
 * Animating Attributes
 */public class FloatingAnimator : AnimatingUpdater {

	/*
	 * Floating
	 */
	[SerializeField]
	protected DirectionType floatingDirection;
	[SerializeField]
	protected float floatingStrength = 1; // [-strength, strength]
	[SerializeField]
	protected float floatingSpeed = 1; // in radian/second
	[SerializeField]
	protected AnimationCurve floatingCurve = new AnimationCurve (new Keyframe (0.0f, 0.0f), new Keyframe (1.0f, 1.0f));
	protected Vector3 floatingVector;

	/*
	 * Moving
	 */
	[SerializeField]
	protected Vector3 movingFrom;
	[SerializeField]
	protected Vector3 movingTo;
	[SerializeField]
	protected float movingSpeed = 0.1f;
	[SerializeField]
	protected float movingDuration = 0.5f;
	[SerializeField]
	protected MovingCountType durationCountBy;
	[SerializeField]
	protected AnimationCurve movingCurve = new AnimationCurve (new Keyframe (0.0f, 0.0f), new Keyframe (1.0f, 1.0f));
	protected Vector3 initPosition;

	[SerializeField]
	protected UnityEvent Callback;
	protected Vector3 movingVector;

	/*
	 * Context
	 */
	protected bool isPlaying;
	/// <summary>
	/// Run length in seconds, set by Precalculation on every Play.
	/// </summary>
	protected float duration;
	protected float progress;
	protected float count;
	protected float dif;


	/*
	 * Control
	 */
	public void Play()
	{
		Precalculation ();
		isPlaying = true;
		count = 0;
	}

	/// <summary>
	/// Also snaps the object to the start point, so the first step makes no jump.
	/// </summary>
	public void Set(Vector3 fromPosition, Vector3 toPosition)
	{
		movingFrom = fromPosition;
		movingTo = toPosition;
		this.transform.position = fromPosition;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	protected void Precalculation()
	{
		if(durationCountBy == MovingCountType.Duration)
		{
			duration = movingDuration;
		}else
		{
			// Distance over speed, e.g. 2 units at 0.1 per second gives 20 seconds.
			duration = Vector3.Distance(movingFrom, movingTo) / movingSpeed;
		}
	}

	protected override void UpdateProgress (float deltaTime)
	{
		if (isPlaying && count < duration) 
		{
			count += deltaTime;
			progress = movingCurve.Evaluate (count / duration);

			// The wobble angle grows with elapsed time at floatingSpeed radians per second, and
			// floatingCurve at the current progress scales its amplitude; with the default curves
			// it starts at zero and reaches full strength at the end.
			dif = Mathf.Sin (count * floatingSpeed) * floatingStrength * floatingCurve.Evaluate (progress);
			floatingVector = new Vector3 (floatingDirection == DirectionType.Horizontal ? dif : 0.0f, floatingDirection == DirectionType.Vertical ? dif : 0.0f);
			movingVector = Vector3.Lerp(movingFrom, movingTo, progress) + floatingVector; 
			this.transform.position = movingVector;
		}else if (isPlaying)
		{
			isPlaying = false;
			if (Callback != null) {
				Callback.Invoke ();
			}
		}
	}
}
