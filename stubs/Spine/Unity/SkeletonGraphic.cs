// Stand-in for Spine.Unity's SkeletonGraphic (global, as the game's files use it without importing Spine.Unity): a
// skeleton drawn in the UI. Its skeleton and animation state are built from skeletonDataAsset when first asked for;
// Update moves the state on by Time.deltaTime, raising the state's callbacks.
using System;
using Spine;
using UnityEngine;
using UnityEngine.UI;

public class SkeletonGraphic : MaskableGraphic
{
    public SkeletonDataAsset skeletonDataAsset;

    [NonSerialized]
    Skeleton builtSkeleton;
    [NonSerialized]
    Spine.AnimationState builtState;

    /// <summary>Raised when the skeleton is built anew.</summary>
    public event Action<SkeletonGraphic> OnRebuild;

    public Skeleton Skeleton
    {
        get
        {
            Initialize(false);
            return builtSkeleton;
        }
    }

    public SkeletonData SkeletonData => Skeleton?.Data;

    public Spine.AnimationState AnimationState
    {
        get
        {
            Initialize(false);
            return builtState;
        }
    }

    public bool IsValid => Skeleton != null;

    public void Initialize(bool overwrite)
    {
        if (builtSkeleton != null && !overwrite) return;
        if (skeletonDataAsset == null) return;
        builtSkeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
        builtState = new Spine.AnimationState(builtSkeleton.Data);
        OnRebuild?.Invoke(this);
    }

    public virtual void Update()
    {
        Update(Time.deltaTime);
    }

    public virtual void Update(float deltaTime)
    {
        AnimationState?.Update(deltaTime);
    }
}
