/*
 * Registers itself as the scene instance on Awake; PlayHit and PlayMiss only activate the hit or
 * miss animator's object.
 */
using UnityEngine;
using CalviNor;
using CalviNor.AssetConfig;

public class TopLayerTransitionHandler : SceneInstance<TopLayerTransitionHandler> {

    [SerializeField]
    private Animator hitAnimation;
    [SerializeField]
    private Animator missAnimation;

	void Awake () {
        instance = this;
	}

    public void PlayHit()
    {
        hitAnimation.gameObject.SetActive(true);
    }

    public void PlayMiss()
    {
        missAnimation.gameObject.SetActive(true);
    }

}
