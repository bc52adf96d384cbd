/*
 * Retargets a Spine BoneFollower to a named bone, resetting it so the new bone takes effect.
 */
using UnityEngine;
using Spine.Unity;

public class EffectContainer : MonoBehaviour
{
	[SerializeField]private BoneFollower container;

	public void SetContainer(string containerName)
	{
		container.boneName = containerName;
		container.Reset();
	}
}
