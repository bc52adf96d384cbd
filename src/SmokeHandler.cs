/*
 * Plays a one-shot Spine smoke animation on demand. Play shows the skeleton and starts "die_smoke"
 * on track 0 without looping, and the completion callback hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using CalviNor;
using Spine.Unity;
public class SmokeHandler : SceneInstance<SmokeHandler>
{
    [SerializeField]
    private SkeletonAnimation animationHandler;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // The handler is attached once and the object is then hidden, so it stays invisible until
        // Play.
        animationHandler.state.Complete += OnAnimationCompleted;
        animationHandler.gameObject.SetActive(false);
    }

    public void Play()
    {
        if (!animationHandler.gameObject.activeSelf)
        {
            animationHandler.gameObject.SetActive(true);
        }
        animationHandler.state.SetAnimation(0,"die_smoke", false);
    }

    private void OnAnimationCompleted(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        animationHandler.gameObject.SetActive(false);
    }
}
