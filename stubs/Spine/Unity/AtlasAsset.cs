// Stand-in for Spine.Unity.AtlasAsset (art: a skeleton's texture atlas). It loads nothing, so Reset has nothing to drop.
namespace Spine.Unity
{
    public class AtlasAsset : UnityEngine.Object
    {
        public void Reset() { }
    }
}
