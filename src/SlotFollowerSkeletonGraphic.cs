/*
 * Copies the alpha of one named Spine slot onto this object's CanvasGroup every LateUpdate, in
 * edit mode as well. Reset checks the SkeletonGraphic and subscribes to its OnRebuild, so each
 * rebuild clears the cached slot. DoUpdate retries Reset while the graphic is invalid, finds the
 * slot by name once and then reuses it.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasGroup))]
[AddComponentMenu("Spine/SlotFollowSkeletonGraphic")]
public class SlotFollowerSkeletonGraphic : MonoBehaviour {
	public SkeletonGraphic skeletonGraphic;
	/// <summary>Returns whether the followed slot is valid for tracking.</summary>
	[System.NonSerialized] public bool valid;

	/// <summary>The slot followed by this GameObject.</summary>
	[System.NonSerialized] public Slot slot;

	private Transform skeletonTransform;
	
	[SpineSlotSkeletonGraphics("","skeletonGraphic")]
	public string slotName = string.Empty;

	/// <summary>Whether Reset is called on Awake.</summary>
	public bool resetOnAwake = true;

	public SkeletonGraphic SkeletonGraphic { 
		get { return skeletonGraphic; }
		set { 
			skeletonGraphic = value;
			Reset();
		}
	}

	public void HandleResetRenderer (SkeletonGraphic skeletonGraphic) {
		Reset();
	}

	public void Reset () {
		// Clearing slot makes DoUpdate look it up again against the current skeleton.
		slot = null;
		// valid needs both a SkeletonGraphic and its IsValid. While it is false nothing else is
		// set, and DoUpdate calls Reset every frame.
		valid = skeletonGraphic != null && skeletonGraphic.IsValid;
		if (!valid) return;
		skeletonTransform = skeletonGraphic.transform;
		// Removing before adding keeps a single subscription however often Reset runs, from the
		// setter, from Awake and from each rebuild.
		skeletonGraphic.OnRebuild -= HandleResetRenderer;
		skeletonGraphic.OnRebuild += HandleResetRenderer;
	}

	void OnDestroy () {
		if (skeletonGraphic != null)
			skeletonGraphic.OnRebuild -= HandleResetRenderer;
	}

	public void Awake () {
		if (resetOnAwake) Reset();
	}

	void LateUpdate () {
		DoUpdate();
	}

	public void DoUpdate () {
		if (!valid) {
			Reset();
			return;
		}

		if (slot == null) {
			// A null or empty slot name means nothing to follow, and the method returns quietly
			// each frame.
			if (slotName == null || slotName.Length == 0) return;
			slot = skeletonGraphic.Skeleton.FindSlot(slotName);
			if (slot == null) {
				// The lookup is retried and logged every frame until the slot exists.
				Debug.LogError("Slot not found: " + slotName, this);
				return;
			}
		}
		Skeleton skeleton = skeletonGraphic.Skeleton;

		// slot.A is the slot colour's alpha, so this object and its children fade with the slot.
		GetComponent<CanvasGroup>().alpha = slot.A;
	}
}
