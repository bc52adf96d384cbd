// Stand-in for Spine.SkeletonData, BoneData, Animation, Event and EventData: the clips, skins and bones of a
// skeleton's art. The stand-in's art is blank: any clip name is found (one second long unless the asset says
// otherwise) and any bone name is found.
//
// Events in the blank art: the clips below carry, in their middle, the event the game's handlers wait for; a
// SkeletonDataAsset clip entry may give a clip other events (or none).
//   "attack3"                          -> "hit3"         a hero's unique skill lands (HeroAnimationHandler)
//   "gun_attack_01", "gun_attack_04"   -> "long_attack"  the commander's ranged shot (MainHeroAnimationHandler)
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        static readonly Dictionary<string, string[]> DefaultEvents = new Dictionary<string, string[]>
        {
            { "attack3", new[] { "hit3" } },
            { "gun_attack_01", new[] { "long_attack" } },
            { "gun_attack_04", new[] { "long_attack" } },
        };

        /// <summary>"default" first, then the art's named skins.</summary>
        public List<Skin> skins = new List<Skin> { new Skin("default") };

        readonly float defaultDuration;
        readonly Dictionary<string, Animation> unlisted = new Dictionary<string, Animation>();
        readonly Dictionary<string, BoneData> bones = new Dictionary<string, BoneData>();

        internal SkeletonData(float defaultDuration)
        {
            this.defaultDuration = defaultDuration;
        }

        /// <summary>The clips the art lists.</summary>
        public List<Animation> Animations { get; } = new List<Animation>();

        internal void AddAnimation(string name, float duration, string[] events)
        {
            Animations.Add(new Animation(name, duration, events ?? Events(name)));
        }

        static string[] Events(string name) { return DefaultEvents.TryGetValue(name, out string[] e) ? e : new string[0]; }

        /// <summary>A listed clip, else a clip of the default length, so that every clip the game names plays.</summary>
        public Animation FindAnimation(string animationName)
        {
            Animation found = Animations.Find(a => a.Name == animationName);
            if (found != null) return found;
            if (!unlisted.TryGetValue(animationName, out found))
            {
                found = new Animation(animationName, defaultDuration, Events(animationName));
                unlisted[animationName] = found;
            }
            return found;
        }

        public BoneData FindBone(string boneName)
        {
            if (!bones.TryGetValue(boneName, out BoneData bone))
            {
                bone = new BoneData(boneName);
                bones[boneName] = bone;
            }
            return bone;
        }
    }

    public class BoneData
    {
        internal readonly string name;

        internal BoneData(string name)
        {
            this.name = name;
        }
    }

    public class Animation
    {
        /// <summary>Each event with its point in the clip as a fraction of its length.</summary>
        internal readonly List<KeyValuePair<float, EventData>> events = new List<KeyValuePair<float, EventData>>();

        internal Animation(string name, float duration, string[] eventNames)
        {
            Name = name;
            Duration = duration;
            foreach (string e in eventNames) events.Add(new KeyValuePair<float, EventData>(0.5f, new EventData(e)));
        }

        public string Name { get; }

        public float Duration { get; }
    }

    public class EventData
    {
        internal EventData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Event
    {
        internal Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; }
    }
}
