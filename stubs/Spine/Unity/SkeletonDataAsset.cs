// Stand-in for Spine.Unity's SkeletonDataAsset (art: a skeleton's exported data). Global, as the game's files use it
// without importing Spine.Unity. The wiring makes it blank; a layout may give it clip lengths, clip events and skins:
//   { "name": "hero", "duration": 1, "clips": [ { "name": "attack_01", "duration": 0.3, "events": [] } ], "skins": ["red"] }
// A clip entry without "events" keeps the blank art's events for that name (Spine/SkeletonData.cs).
using System;
using Spine;
using Spine.Unity;

public class SkeletonDataAsset : UnityEngine.Object
{
    [Serializable]
    public class Clip
    {
        public string name;
        public float duration = 1f;
        public string[] events;
    }

    /// <summary>The length of every clip that clips does not list.</summary>
    public float duration = 1f;
    public Clip[] clips = new Clip[0];
    /// <summary>Named skins after "default".</summary>
    public string[] skins = new string[0];
    public AtlasAsset[] atlasAssets = new AtlasAsset[0];

    [NonSerialized]
    SkeletonData data;

    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (data == null)
        {
            data = new SkeletonData(duration);
            foreach (Clip c in clips) data.AddAnimation(c.name, c.duration, c.events);
            foreach (string s in skins) data.skins.Add(new Skin(s));
        }
        return data;
    }

    /// <summary>Drops the loaded data; the next GetSkeletonData reads the asset again.</summary>
    public void Reset()
    {
        data = null;
    }
}
