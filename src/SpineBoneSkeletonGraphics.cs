/// <summary>
/// Bone attribute for SkeletonGraphic fields that stores a name prefix and a data field. GetBone
/// returns null when the skeleton is missing.
/// </summary>
public class SpineBoneSkeletonGraphics : SpineAttributeBase {

	public SpineBoneSkeletonGraphics (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}

	public static Spine.Bone GetBone (string boneName, SkeletonGraphic renderer) {
		return renderer.Skeleton == null ? null : renderer.Skeleton.FindBone(boneName);
	}

	public static Spine.BoneData GetBoneData (string boneName, SkeletonDataAsset skeletonDataAsset) {
		Spine.SkeletonData data = skeletonDataAsset.GetSkeletonData(true);
		return data.FindBone(boneName);
	}
}
