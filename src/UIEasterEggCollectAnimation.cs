/*
 * Plays the reveal that follows an egg collect. The single scene instance stays hidden until
 * UIEasterEgg calls PlayAnimation. It then shows the drawn bingo number with its board status and
 * plays a particle burst and the egg's Spine animation in the egg's skin. After a short delay it
 * plays the hit or miss transition and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviNor;
using Spine.Unity;

public class UIEasterEggCollectAnimation : SceneInstance<UIEasterEggCollectAnimation>
{
    [SerializeField]
    SkeletonGraphic skeletonGraphic;
    [SerializeField]
    BingoNumber bingoNumber;
    [SerializeField]
    ParticleSystem particle;
    bool isHit = false;

    void OnEnable()
    {
        var skeleton = skeletonGraphic.Skeleton;
    }

    void OnDisable()
    {
    }

    void Awake()
    {
        // Awake runs only once the object is active, so it must start active in the scene to
        // register the instance before hiding itself.
        instance = this;
        gameObject.SetActive(false);
    }

    public void PlayAnimation(int randomNumberChosen, BingoNumber.NumberBoardStatus status, bool hit, int skinIndex)
    {
        gameObject.SetActive(true);
        bingoNumber.SetNumber(randomNumberChosen);
        bingoNumber.SetNumberBoardStatus(status);
        particle.Play();
        // skinIndex comes from UIEasterEggGraphics, which picks it from its own skeleton's skin
        // count, so both skeletons need the same skins; Rebuild applies the skin before track 0
        // plays "animation" once.
        skeletonGraphic.Skeleton.SetSkin(skeletonGraphic.SkeletonData.skins.ToArray()[skinIndex]);
        skeletonGraphic.Rebuild(UnityEngine.UI.CanvasUpdate.PreRender);
        skeletonGraphic.AnimationState.SetAnimation(0, "animation", false);
        Singleton<SoundManager>.Instance.Play("CrackingEgg");
        isHit = hit;
        StartCoroutine(PlayHitMiss(hit));
    }

    private void ResetSkeleton(SkeletonGraphic component)
    {
        //https://zh.esotericsoftware.com/spine-unity-faq#Notes-on-Spine--Runtime-Versions-and-Cross-Compatibility
        if (component.skeletonDataAsset != null)
        {
            foreach (AtlasAsset atlasAsset in component.skeletonDataAsset.atlasAssets)
            {
                if (atlasAsset != null)
                {
                    atlasAsset.Reset();
                }
            }

            component.skeletonDataAsset.Reset();
        }

        component.Initialize(overwrite: true);
    }

    private IEnumerator PlayHitMiss(bool hit)
    {
        // A hit waits 0.2 s and a miss 0.5 s before TopLayerTransitionHandler plays the matching
        // effect.
        if (hit)
        {
            yield return new WaitForSeconds(0.2f);
            TopLayerTransitionHandler.Instance.PlayHit();
            Singleton<SoundManager>.Instance.Play("HitSound");
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            TopLayerTransitionHandler.Instance.PlayMiss();
            Singleton<SoundManager>.Instance.Play("MissSound");
        }
    }
}
