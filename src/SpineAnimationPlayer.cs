/*
 * Plays the inspector-set animationFlow on track 0 of the attached SkeletonGraphic one entry at a
 * time. OnEnable restarts at step 0, and each Complete event from the animation state advances to
 * the next entry; after the last entry nothing more is set.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SkeletonGraphic))]
public class SpineAnimationPlayer : MonoBehaviour
{
    protected SkeletonGraphic animationController;
    protected int step;

    [SerializeField]
    protected List<SpineAnimationSet> animationFlow = new List<SpineAnimationSet>();

    void Awake()
    {
        animationController = GetComponent<SkeletonGraphic>();
        animationController.AnimationState.Complete += AnimationStateCompleted;
    }

    void OnEnable()
    {
        step = 0;
        Play();
    }

    protected virtual void AnimationStateCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Spine raises Complete at the end of each loop, so a looping entry also advances after
        // its first pass.
        Play();
    }

    protected virtual void Play()
    {
        if (step < animationFlow.Count)
        {
            SpineAnimationSet animationData = animationFlow[step];
            animationController.AnimationState.SetAnimation(0, animationData.AnimationName, animationData.isLoop);
            step += 1;
        }
    }
}

[Serializable]
public class SpineAnimationSet
{
    public string AnimationName;
    public bool isLoop;

    public SpineAnimationSet(string name, bool isLoop)
    {
        this.AnimationName = name;
        this.isLoop = isLoop;
    }
}
