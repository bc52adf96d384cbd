/*
 * Drives a bonus fairy that weaves back and forth across the screen until tapped or sent away,
 * then rises off screen. The status selects what UpdateProgress does each tick: Handaround weaves,
 * Leave rises, and Stay and Idle hold still. A tap starts leaveTimer, whose end calls ReadyLeave;
 * finishing the rise calls SetIdle, which raises OnFairyEnd. count is reused by both motions,
 * running 0 to 1 across the screen or along the rise.
 */
using UnityEngine;
using Spine.Unity;
using CalviNor;

public class FairyAnimator : AnimatingUpdater {

	public enum FairyStatus{
		Handaround,
		Leave,
		Stay,
		Idle
	}

	public event MethodVoid OnFairyEnd;
	public event MethodVoid OnFairyClicked;

	[SerializeField]protected SkeletonGraphic fairyAnimation;
	[SerializeField]protected GameObject flyingEffect;
	[SerializeField]protected GameObject giftsEffect;

	protected FairyStatus currentStatus = FairyStatus.Idle;

	protected Vector3 offset;
	protected Vector3 nextPosition;
	protected float width = 6.5f;
	[SerializeField]protected float height = 1.2f;
	[SerializeField]protected float flyHeight = 2f;
	private float count;
	private float flySpeed = 0.4f;

	protected Vector3 leavePoistion;
	protected Vector3 targetPosition;
	private float leaveSpeed = 1f;
	private float sideModifier = 1f;

	private Timer leaveTimer = new Timer(0.667f);

	private bool isCollected;
	public FairyStatus CurrentStatus{
		get {return currentStatus;}
	}

    public bool IsCollected
    {
        get { return isCollected; }
    }

    // Use this for initialization
    void Start () {
		// width is twice the distance from world x 0 to the left screen edge, and offset starts
		// the path at that edge at flyHeight. With the left edge at -3.25, width is 6.5, and count
		// 0.5 puts the fairy at x 0, y flyHeight.
		Vector3 leftDown = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		width = Mathf.Abs(leftDown.x * 2f);
		offset = new Vector3(leftDown.x, flyHeight);
		leaveTimer.OnTimeIsUp += ReadyLeave;
	}

	public void Play(){
		// Starting at an edge, the first Handaround step bounces if sideModifier points off
		// screen, so the fairy always heads inward.
		bool fromLeft = UnityEngine.Random.Range(0, 100)%2==0;
		Play(fromLeft ? 0:1);
		fairyAnimation.Skeleton.FlipX = fromLeft;
	}

	public void Play(float progress){
		isCollected = false;
		count = progress;
		currentStatus = FairyStatus.Handaround;
		fairyAnimation.AnimationState.SetAnimation(0, "backward", true);
		flyingEffect.SetActive(true);
	}

	protected override void UpdateProgress (float deltaTime)
	{
		switch(currentStatus){
			case FairyStatus.Handaround:
				{
					Handaround(deltaTime);
					break;
				}
			case FairyStatus.Leave:
				{
					Leave(deltaTime);
					break;
				}

		}
	}

	protected void Handaround(float deltaTime)
	{
		count += deltaTime * flySpeed * sideModifier;
		nextPosition.x = count;
		// sideModifier reverses both the horizontal direction and the sign of the wave.
		nextPosition.y = Mathf.Sin(count * Mathf.PI * 2) * sideModifier;

		if(nextPosition.x >= 1f)
		{
			sideModifier *= -1;
			count = 1f;
			fairyAnimation.Skeleton.FlipX = false;
		}
		else if(nextPosition.x <= 0f)
		{
			sideModifier *= -1;
			count = 0f;
			fairyAnimation.Skeleton.FlipX = true;
		}

		transform.position = new Vector3(nextPosition.x * width, nextPosition.y * height) + offset;
	}

	protected void Leave(float deltaTime)
	{
		count +=  deltaTime* leaveSpeed;
		if(count < 1f)
		{
			transform.position = Vector3.Lerp(leavePoistion, targetPosition, count);
		}
		else
		{
			SetIdle();
		}
	}

	public void OnMouseDown()
	{
		if(!isCollected)
		{
			// Only a flying or leaving fairy that is not yet collected reacts, so OnFairyClicked
			// fires at most once per Play.
			if((currentStatus == FairyStatus.Handaround) || (currentStatus == FairyStatus.Leave)){
				isCollected = true;
				currentStatus = FairyStatus.Stay;
				fairyAnimation.AnimationState.SetAnimation(0, "gifts", false);
				giftsEffect.SetActive(true);
				leaveTimer.Reset();
				leaveTimer.StartTimer();
				Collect();
			}
				
		}
	

	}

	private void Collect()
	{
		if(OnFairyClicked != null){OnFairyClicked();}
	}

	/// <summary>
	/// The rise starts from wherever the fairy is and goes straight up to world y 6, taking one
	/// second at leaveSpeed 1.
	/// </summary>
	protected void ReadyLeave(int id)
	{
		leavePoistion = transform.position;
		targetPosition = new Vector3(leavePoistion.x, 6f);
		currentStatus = FairyStatus.Leave;
		count = 0f;
	}

	public void SetLeave()
	{
		// Ignored while the gift timer runs, so a forced leave cannot cut the gift animation
		// short.
		if(!leaveTimer.IsCounting)
		ReadyLeave(0);
	}

	public void SetIdle()
	{
		currentStatus = FairyStatus.Idle;
		flyingEffect.SetActive(false);
		giftsEffect.SetActive(false);
		if(OnFairyEnd != null){OnFairyEnd();}
	}

}
