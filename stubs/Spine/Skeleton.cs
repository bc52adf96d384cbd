// Stand-in for Spine.Skeleton, Bone, Slot and Skin: a posed skeleton; the stand-in draws nothing, so every bone
// stays at the skeleton's origin and every slot is opaque.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public bool flipX, flipY;

        readonly SkeletonData data;
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public SkeletonData Data => data;

        public bool FlipX { get => flipX; set => flipX = value; }

        /// <summary>Every name finds a bone (the blank art has them all), the same one each time.</summary>
        public Bone FindBone(string boneName)
        {
            if (!bones.TryGetValue(boneName, out Bone bone))
            {
                bone = new Bone();
                bones[boneName] = bone;
            }
            return bone;
        }

        public Slot FindSlot(string slotName)
        {
            if (!slots.TryGetValue(slotName, out Slot slot))
            {
                slot = new Slot();
                slots[slotName] = slot;
            }
            return slot;
        }

        /// <summary>Nothing is drawn, so the attachment shown in a slot is not kept.</summary>
        public void SetAttachment(string slotName, string attachmentName) { }

        /// <summary>Nothing is drawn, so the skin worn is not kept.</summary>
        public void SetSkin(Skin newSkin) { }
    }

    public class Bone
    {
        public float worldX, worldY;

        public float WorldRotationX => 0f;
    }

    public class Slot
    {
        public float A => 1f;
    }

    public class Skin
    {
        internal readonly string name;

        internal Skin(string name)
        {
            this.name = name;
        }
    }
}
