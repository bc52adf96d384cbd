/*
 * Fires a pooled projectile repeatedly from this object's position toward a cached target. Start
 * waits startTime, caches the target position, picks a randomized end point and calls Play. Play
 * shows an optional visual and invokes the start action on animationObject. End spawns an
 * explosion, hides the visual and, if isRepeat is set, starts a delay. UpdateProgress counts that
 * delay and then calls Repeat, which resets the position and plays again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

using CalviNor;

public class PointToPointEmitter : PointToPointAnimator
{
    [SerializeField] protected string visualObjectPath;
    [SerializeField] protected string explsionObjectPath;
    [SerializeField] protected CharacterMovement animationObject;
    [SerializeField] protected Vector3 targetError = Vector3.zero;
    [SerializeField] protected bool isRepeat;
    [SerializeField] protected Transform targetObject;
    [SerializeField] protected float startTime;
    [SerializeField] protected float repeatDelay;
    [SerializeField] protected string triggerActionAtStart = "Attack";

    protected Vector3 chachedTarget;
    protected GameObject visualObject;
    protected bool waitForRepeat;
    protected float waitingTime;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(startTime);
        if (targetObject != null)
        {
            // The target position is read once. Later movement of targetObject is not followed by
            // repeats.
            chachedTarget = targetObject.position;
        }
        else
        {
            // Without a target object, the end point already set in toPosition becomes the fixed
            // aim point.
            chachedTarget = toPosition;
        }
        toPosition = GetRandomTarget();
        fromPosition = transform.position;
        Play();
    }

    public override void Play()
    {
        base.Play();
        if(!string.IsNullOrEmpty(visualObjectPath))
        {
            visualObject = ReuseableObjectManager.Instantiate(visualObjectPath, transform);
            visualObject.transform.rotation = Quaternion.identity;
            visualObject.SetActive(true);
        }

        if (!string.IsNullOrEmpty(triggerActionAtStart) && animationObject != null)
        {
            CharacterMovement movement = animationObject.GetComponent<CharacterMovement>();
            // Calls the CharacterMovement method with this name, for example "Attack" calls
            // Attack().
            animationObject.Invoke(triggerActionAtStart, 0);
        }

    }

    public Vector3 GetRandomTarget()
    {
        Vector2 err = UnityEngine.Random.insideUnitCircle;
        // For example, targetError (1,2,0.5) and err (-0.5,0.5) give an offset of (-0.5,1,0.5).
        return chachedTarget + new Vector3(targetError.x * err.x, targetError.y * err.y, targetError.z);
    }

    public override void End()
    {
        base.End();
        TriggerExplsion();
        if(visualObject != null)
        {
            visualObject.SetActive(false);
            visualObject = null;
        }        
        // Repeat is not started here. UpdateProgress waits repeatDelay first.
        if(isRepeat)
        {
            waitForRepeat = true;
            waitingTime = 0;
        }
    }

    public void TriggerExplsion()
    {
        if (!string.IsNullOrEmpty(explsionObjectPath))
        {
            GameObject g = ReuseableObjectManager.Instantiate(explsionObjectPath, transform.position, Quaternion.identity);
            g.SetActive(true);
        }
    }

    protected override void UpdateProgress(float deltaTime)
    {
        base.UpdateProgress(deltaTime);

        if (!isPlaying && waitForRepeat)
        {
            // The check runs before adding time, so Repeat fires on the first frame where the
            // accumulated time is at least repeatDelay. For example, with a delay of 0.5 and dt
            // 0.2, the time goes 0, 0.2, 0.4, 0.6 and the repeat fires on the fourth check.
            if(waitingTime >= repeatDelay)
            {
                waitForRepeat = false;
                Repeat();
            }else
            {
                waitingTime += deltaTime;
            }
        }
    }

    public void Repeat()
    {
        toPosition = GetRandomTarget();
        // Moves back to the original launch point, so every repeat starts from the same place.
        transform.position = fromPosition;
        Play();
    }
}
