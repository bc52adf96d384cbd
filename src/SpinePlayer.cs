/*
 * Plays a list of animation names in order on track 0 of the required SkeletonAnimation, waiting
 * each animation's duration plus a gap. Each pass starts with delayStart, ends with endTimeOffset,
 * and repeats while isLoop is set. Start begins playback when playOnStart is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

[RequireComponent(typeof(SkeletonAnimation))]
public class SpinePlayer : MonoBehaviour
{
    [SerializeField]
    List<string> animationArray = new List<string>();
    [SerializeField]
    bool playOnStart = true;
    [SerializeField]
    bool isLoop;
    [SerializeField]
    float delayStart;
    [SerializeField]
    float durationBetweenAnimation;
    [SerializeField]
    float endTimeOffset;

    SkeletonAnimation sAnimation;

    SkeletonAnimation SAnimation
    {
        get
        {
            if (sAnimation == null)
                sAnimation = GetComponent<SkeletonAnimation>();
            return sAnimation;
        }

        set
        {
            sAnimation = value;
        }
    }

    private void Start()
    {
        if (playOnStart)
        {
            StartCoroutine(Play());
        }
    }

    IEnumerator Play()
    {
        // isLoop is checked after every pass, and delayStart applies again on each pass.
        do
        {
            yield return new WaitForSeconds(delayStart);

            // Count is read on every step, so names added through AddAnimation during playback
            // join the current pass.
            for (int i = 0; i < animationArray.Count; i++)
            {
                string aName = animationArray[i];

                SAnimation.state.SetAnimation(0, aName, false);
                // The wait uses the duration from the skeleton data, so each non-looping animation
                // finishes before the next one starts.
                yield return new WaitForSeconds(SAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation(aName).Duration);
                yield return new WaitForSeconds(durationBetweenAnimation);
            }
            yield return new WaitForSeconds(endTimeOffset);
        } while (isLoop);
    }

    public void AddAnimation(string s)
    {
        animationArray.Add(s);
    }

    public string[] GetAnimation()
    {
        Spine.Animation[] a = SAnimation.skeletonDataAsset.GetSkeletonData(true).Animations.ToArray();
        var animationList = new string[a.Length];

        for (int i = 0; i < animationList.Length; i++)
        {
            animationList[i] = a[i].Name;
        }

        return animationList;
    }
}
