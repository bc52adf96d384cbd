/*
 * Plays stage, boss and boss-fail transitions by activating their animators. Stage transitions
 * store a callback and a deactivate flag, which OnStageTransitionEnd applies when the stage
 * animation ends.
 */
using UnityEngine;
using CalviNor;
using CalviNor.AssetConfig;

public class TransitionHandler : SceneInstance<TransitionHandler> {

    [SerializeField]
    private Animator stageTransition;
    [SerializeField]
    private Animator bossTransition;
    [SerializeField]
    private Animator bossFailTransition;

    /// <summary>
    /// Only one pending callback is kept, so starting another stage transition before the end
    /// replaces it.
    /// </summary>
    MethodVoid stageTransitionCallback;
    bool isDeactivateStageTransition;

    void Awake () {
        instance = this;
	}

    public void StartStageTransitionFadeIn(bool isDeactivate, MethodVoid callback = null)
    {
        stageTransitionCallback = callback;
        isDeactivateStageTransition = isDeactivate;
        if (!stageTransition.gameObject.activeSelf)
        {
            stageTransition.gameObject.SetActive(true);
        }
        // A zero-length crossfade switches to the state at once.
        stageTransition.CrossFade("Victory", 0);
    }

    public void StartStageTransitionFadeOut(bool isDeactivate, MethodVoid callback = null)
    {
        stageTransitionCallback = callback;
        isDeactivateStageTransition = isDeactivate;
        if (!stageTransition.gameObject.activeSelf)
        {
            stageTransition.gameObject.SetActive(true);
        }
        stageTransition.CrossFade("fadeout", 0);
    }

    public void OnStageTransitionEnd()
    {
        if (isDeactivateStageTransition)
        {
            stageTransition.gameObject.SetActive(false);
        }
        if (stageTransitionCallback != null)
        {
            // The field is cleared before the call, so the callback can start a new transition and
            // keep its own callback, and a second end call will not rerun it.
            MethodVoid callback = stageTransitionCallback;
            stageTransitionCallback = null;
            callback();
        }
        Debug.Log("End");
    }

    public void PlayBossTransition() {
        bossTransition.gameObject.SetActive(true);
    }

    public void PlayBossFailTransition() {
        bossFailTransition.gameObject.SetActive(true);
    }

}
