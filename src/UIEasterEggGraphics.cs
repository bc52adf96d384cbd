/*
 * Draws one egg and reports its collect. Init picks a Spine skin from a seed, and the Button on
 * the same object forwards taps to listeners. Collect plays particles and then raises
 * OnParticleEnd for UIEasterEgg.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;
using System;
using Spine.Unity;

public class UIEasterEggGraphics : MonoBehaviour
{
	[SerializeField]
    SkeletonGraphic skeletonGraphic;
	[SerializeField]
    ParticleSystem particle;
	int skinIndex;
	public int SkinIndex
	{
		get { return skinIndex; }
	}
	public void Init(int rndSeed)
	{
        skinIndex = Calculation.UnityRandomWithSeed(rndSeed, 0, skeletonGraphic.SkeletonData.skins.Count);
        skeletonGraphic.Skeleton.SetSkin(skeletonGraphic.SkeletonData.skins.ToArray()[skinIndex]);
    }

    public void AddListener(UnityEngine.Events.UnityAction action)
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener
        (
            () =>
            {
                    action();
            }
        );
    }

	public void RegisterOnSpineAnimationEnd(Spine.AnimationState.StartEndDelegate action)
	{
		skeletonGraphic.AnimationState.End += action;
	}

	public void RegisterOnParticleEnd(ParticleEndDelegate action)
	{
		OnParticleEnd += action;
	}

	public void Collect()
	{
		var button = GetComponent<Button>();
        button.interactable = false;
		particle.Play();
		// The button is disabled first, so a second tap cannot collect again. Invoke finds
		// ParticleEnd by name, so renaming that method stops the event. The delay lets the last
		// particle finish, e.g. duration 1 s plus lifetime 0.5 s gives 1.5 s.
		Invoke("ParticleEnd", particle.duration + particle.startLifetime);
	}

	void ParticleEnd()
	{
		if(OnParticleEnd != null)
		{
			OnParticleEnd();
		}
	}

	public event ParticleEndDelegate OnParticleEnd;
	public delegate void ParticleEndDelegate();
}
