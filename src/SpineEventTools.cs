/*
 * Maps Spine animation event names to inspector-set UnityEvents: Start subscribes to the
 * SkeletonAnimation's event stream, and HandleEvent invokes the action at each index whose name
 * matches the event.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SkeletonAnimation))]
public class SpineEventTools : MonoBehaviour
{
    [SerializeField]
    List<string> eventNames;
    [SerializeField]
    List<UnityEvent> eventActions;

    protected SkeletonAnimation spineAnimation;

    void Start()
    {
        spineAnimation = gameObject.GetComponent<SkeletonAnimation>();
        if (spineAnimation)
        {
            spineAnimation.state.Event += HandleEvent;
        }
    }


    public void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Nothing fires when the two lists differ in length; a name listed twice fires each
        // matching action.
        if (eventNames.Count == eventActions.Count)
        {
            for (int i = 0; i < eventNames.Count; i++)
            {
                if (e.Data.Name == eventNames[i])
                {
                    eventActions[i].Invoke();
                }
            }
        }
    }
}
