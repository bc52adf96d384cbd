/*
 * Moves this transform each LateUpdate, in edit mode too, to follow a named bone of a Spine
 * SkeletonGraphic. Reset checks that the graphic is valid, caches its transform and subscribes to
 * OnRebuild, so each rebuild runs Reset again. DoUpdate looks the bone up by name only when it is
 * needed. It then places this object either locally, when parented directly to the skeleton, or in
 * world space.
 */
using System;
using UnityEngine;

[AddComponentMenu("Spine/BoneFollowerSkeletonGraphics")]
[ExecuteInEditMode]
public class BoneFollowerSkeletonGraphic : MonoBehaviour {
	public SkeletonGraphic skeletonGraphic;

	[SpineBoneSkeletonGraphics("", "skeletonGraphic")]
	public string boneName = string.Empty;

	public bool followZPosition = true;
	public bool followBoneRotation = true;
	public bool resetOnAwake = true;

	[NonSerialized] public bool valid;
	[NonSerialized] public Spine.Bone bone;
	private Transform skeletonTransform;

	public SkeletonGraphic SkeletonGraphic {
		get { return skeletonGraphic; }
		set {
			skeletonGraphic = value;
			Reset();
		}
	}

	public void HandleResetRenderer (SkeletonGraphic skeletonGraphic){
		Reset();
	}

	public void Reset () {
		// Clearing the bone makes DoUpdate look it up again on the next frame.
		bone = null;
		valid = skeletonGraphic != null && skeletonGraphic.IsValid;
		if (!valid)
			return;

		skeletonTransform = skeletonGraphic.transform;

		// Removing before adding keeps repeated Resets to a single subscription.
		skeletonGraphic.OnRebuild -= HandleResetRenderer;
		skeletonGraphic.OnRebuild += HandleResetRenderer;
	}

	void OnDestroy () {
		if (skeletonGraphic != null)
		skeletonGraphic.OnRebuild -= HandleResetRenderer;
	}

	public void Awake () {
		if (resetOnAwake)
			Reset();
	}

	void LateUpdate () {
		DoUpdate();
	}

	public void DoUpdate () {
		// While invalid, every frame retries Reset and skips positioning.
		if (!valid) {
			Reset();
			return;
		}

		if (bone == null) {
			if (boneName == null || boneName.Length == 0) return;
			bone = skeletonGraphic.Skeleton.FindBone(boneName);
			if (bone == null) {
				Debug.LogError("Bone not found: " + boneName, this);
				return;
			}
		}

		var skeleton = skeletonGraphic.Skeleton;
		// A flip on exactly one axis mirrors the skeleton and negates the bone rotation; flipping
		// both axes cancels out.
		float skeletonFlipRotation = (skeleton.flipX ^ skeleton.flipY) ? -1f : 1f;

		var thisTransform = this.transform;

		// Bone coordinates are in skeleton units and are scaled by the canvas's reference pixels
		// per unit. For example, worldX 1.5 with 100 ppu gives local x 150.
		var ppu = skeletonGraphic.canvas.referencePixelsPerUnit;

		// Apply
		if (thisTransform.parent == skeletonTransform) {
			// local, Same hierarchy
			thisTransform.localPosition = new Vector3(bone.worldX * ppu, bone.worldY * ppu, followZPosition? 0f : thisTransform.localPosition.z);
			if (followBoneRotation) {
				var localRotation = thisTransform.localRotation.eulerAngles;
				thisTransform.localRotation = Quaternion.Euler(localRotation.x, localRotation.y, bone.WorldRotationX * skeletonFlipRotation);
			}
		} else {
			// Not same hierarchy, world
			Vector3 targetWorldPosition = skeletonTransform.TransformPoint(new Vector3(bone.worldX * ppu, bone.worldY * ppu, 0f));
			// In the world branch the point goes through the skeleton transform, and z keeps its
			// current value unless followZPosition is set.
			if (!followZPosition) targetWorldPosition.z = thisTransform.position.z;
			thisTransform.position = targetWorldPosition;

			if (followBoneRotation) {
				var boneWorldRotation = skeletonTransform.rotation.eulerAngles;
				// The skeleton's own z rotation is added to the bone angle, and x and y come from
				// the skeleton.
				thisTransform.rotation = Quaternion.Euler(boneWorldRotation.x, boneWorldRotation.y, skeletonTransform.rotation.eulerAngles.z + (bone.WorldRotationX * skeletonFlipRotation));
			}
		}
	}
}
