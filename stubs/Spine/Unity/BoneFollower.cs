// Stand-in for Spine.Unity's BoneFollower (global, as the game's files use it without importing Spine.Unity): keeps
// its object on a bone of a skeleton (the stand-in's bones sit at the skeleton's origin).
using System;
using Spine;
using UnityEngine;

public class BoneFollower : MonoBehaviour
{
    public SkeletonRenderer skeletonRenderer;
    public string boneName;
    public bool followZPosition = true;

    [NonSerialized]
    Bone bone;

    public SkeletonRenderer SkeletonRenderer
    {
        get => skeletonRenderer;
        set
        {
            skeletonRenderer = value;
            Reset();
        }
    }

    /// <summary>Forgets the bone, so that the next update finds boneName again.</summary>
    public void Reset()
    {
        bone = null;
    }

    void LateUpdate()
    {
        DoUpdate();
    }

    public void DoUpdate()
    {
        if (skeletonRenderer == null || skeletonRenderer.skeleton == null) return;
        if (bone == null)
        {
            if (string.IsNullOrEmpty(boneName)) return;
            bone = skeletonRenderer.skeleton.FindBone(boneName);
        }
        Transform skeletonTransform = skeletonRenderer.transform;
        if (transform.parent == skeletonTransform)
        {
            transform.localPosition = new Vector3(bone.worldX, bone.worldY, followZPosition ? 0f : transform.localPosition.z);
        }
        else
        {
            Vector3 position = skeletonTransform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0f));
            if (!followZPosition) position.z = transform.position.z;
            transform.position = position;
        }
    }
}
