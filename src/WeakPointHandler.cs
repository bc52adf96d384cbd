/*
 * Moves one weak point toward the enemy's centre at the speed GetSpeed gives. It ends on tap or
 * when its timer runs out, and then returns to the generator's pool.
 */
using UnityEngine;
using CalviNor;

public class WeakPointHandler : MonoBehaviour {

	bool isMoving = false;

    Vector3 fromPosition;
	Vector3 targetPosition;
    Timer weakpointTimer;
    float count = 0f;
    float modifier = 1f;

    public bool IsMoving {
        get { return isMoving; }
    }

    public Timer WeakpointTimer {
        get 
        {
            // Created once on first use, so EndWeakPoint is subscribed to OnTimeIsUp only once;
            // StartWeakPoint replaces the 7.5 with GetDuration.
            if (weakpointTimer == null)
            {
                weakpointTimer = new Timer(7.5f);
                weakpointTimer.OnTimeIsUp += EndWeakPoint;
            }
            return weakpointTimer;
        }
    }

    void OnDestroy()
    {
        WeakPointGenerator.Instance.RemoveWeakPoint(this);
    }

	public void StartWeakPoint()
    {
        // The guard keeps a running point from resetting its timer or path.
        if (!isMoving)
        {
            isMoving = true;
            WeakpointTimer.Reset(WeakPointGenerator.Instance.GetDuration());
            WeakpointTimer.StartTimer();
            Refresh();
        }
    }
	
	public void EndWeakPoint()
    {
        EndWeakPoint(0);
    }

    void EndWeakPoint(int timerId)
    {
        isMoving = false;
        WeakpointTimer.StopTimer();
        WeakPointGenerator.Instance.AddUsableWeakPointObject(gameObject);
    }

    public void OnMouseDown() 
    {
        ActionController.Instance.TriggerTapAttack(AttackType.WeakPoint);
        EndWeakPoint(0);
    }

    void Update()
    {
        if (isMoving)
        {
            // count is the fraction of the path covered; with modifier = speed / distance, a
            // distance of 2 and a speed of 0.16 give 0.08 per second, reaching the target after
            // 12.5 seconds.
            count += Time.deltaTime * modifier;

            transform.position = Vector3.Lerp(fromPosition, targetPosition, count);
            if(count >= 1) { 
                Refresh();
            }
        }
    }

	void Refresh()
	{
		fromPosition = transform.position;
		targetPosition = (Vector3)WeakPointGenerator.WeakPointCenterPosition;
        float distance = Vector3.Distance(fromPosition, targetPosition);
        modifier = distance > 0f ? 1 / distance * WeakPointGenerator.Instance.GetSpeed() : 0f;
        // At zero distance, count starts at 1 and modifier is 0, so Update calls Refresh again
        // each frame to re-aim.
        count = distance > 0f ? 0f : 1f;
	}

}
