// Stand-in for Spine.Unity's SkeletonRenderer and SkeletonAnimation (global, as the game's files use them without
// importing Spine.Unity). The skeleton and the animation state are built from skeletonDataAsset when first asked for;
// SkeletonAnimation's Update moves its state on by Time.deltaTime * timeScale, raising the state's callbacks. As on the
// engine, a MeshRenderer comes with it (the sorting layer and order that the game sets are kept there).
using System;
using Spine;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;

    [NonSerialized]
    protected Skeleton builtSkeleton;

    public Skeleton skeleton
    {
        get
        {
            Initialize(false);
            return builtSkeleton;
        }
    }

    public Skeleton Skeleton => skeleton;

    public virtual void Initialize(bool overwrite)
    {
        if (builtSkeleton != null && !overwrite) return;
        builtSkeleton = skeletonDataAsset == null ? null : new Skeleton(skeletonDataAsset.GetSkeletonData(false));
    }

    /// <summary>Rebuilds the mesh: nothing is drawn here.</summary>
    public virtual void LateUpdate() { }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public float timeScale = 1f;

    [NonSerialized]
    Spine.AnimationState builtState;

    public Spine.AnimationState state
    {
        get
        {
            Initialize(false);
            return builtState;
        }
    }

    public override void Initialize(bool overwrite)
    {
        if (builtSkeleton != null && !overwrite) return;
        base.Initialize(overwrite);
        builtState = builtSkeleton == null ? null : new Spine.AnimationState(builtSkeleton.Data);
    }

    public virtual void Update()
    {
        Update(Time.deltaTime);
    }

    public virtual void Update(float deltaTime)
    {
        state?.Update(deltaTime * timeScale);
    }
}
