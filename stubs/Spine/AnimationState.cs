// Stand-in for Spine.AnimationState (spine-csharp 3.5 generation): tracks of clips played on the owner's frame clock.
//
// How the stand-in plays a clip (nothing is drawn; only time and the callbacks are kept):
// - A clip lasts its Animation.Duration: one second unless the skeleton data asset lists it otherwise
//   (SkeletonDataAsset.duration / clips). A length of 0 or less is taken as one frame (1/30 s).
// - Update(delta) moves each track's clip on. A clip's events (those its skeleton data gives it, e.g. "hit3" in
//   "attack3": see SkeletonData.cs) are raised as Event when the clip passes its middle, on every pass.
// - Complete is raised each time a clip reaches its end: once for a one-shot clip (loopCount 1), at the end of every
//   pass for a looping one (loopCount 1, 2, ...). A finished one-shot clip stays on its track, holding its last frame.
// - End is raised for a track's clip when another clip replaces it: SetAnimation, or a queued clip taking over.
// - AddAnimation queues a clip behind the track's last one; it starts delay seconds after that clip starts, or, for
//   a delay of 0 or less, when that clip's first pass ends (plus the delay). On an empty track it starts at once.
// - Callbacks may set new clips; a clip replaced inside a callback raises nothing more.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        const float MinDuration = 1f / 30f;
        // Frame times add up with rounding errors; a point this close counts as reached, as on the engine's clock.
        const float Epsilon = 1e-4f;

        sealed class Entry
        {
            public Animation animation;
            public bool loop;
            public float time;
            public float startAfter;
        }

        sealed class Track
        {
            public Entry current;
            public readonly List<Entry> queue = new List<Entry>();
        }

        readonly SkeletonData data;
        readonly SortedDictionary<int, Track> tracks = new SortedDictionary<int, Track>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Track track = GetTrack(trackIndex);
            track.queue.Clear();
            Replace(trackIndex, track, new Entry { animation = data.FindAnimation(animationName), loop = loop });
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Track track = GetTrack(trackIndex);
            var entry = new Entry { animation = data.FindAnimation(animationName), loop = loop };
            if (track.current == null)
            {
                track.current = entry;
                return;
            }
            Entry last = track.queue.Count > 0 ? track.queue[track.queue.Count - 1] : track.current;
            entry.startAfter = delay > 0f ? delay : Length(last) + delay;
            track.queue.Add(entry);
        }

        /// <summary>Moves every track on by deltaTime seconds and raises the callbacks that fall within.</summary>
        public void Update(float deltaTime)
        {
            foreach (KeyValuePair<int, Track> pair in new List<KeyValuePair<int, Track>>(tracks))
            {
                Track track = pair.Value;
                Entry entry = track.current;
                if (entry == null) continue;
                float before = entry.time;
                entry.time += deltaTime;
                Raise(pair.Key, track, entry, before, entry.time);
                if (track.current == entry && track.queue.Count > 0 && entry.time + Epsilon >= track.queue[0].startAfter)
                {
                    Entry next = track.queue[0];
                    track.queue.RemoveAt(0);
                    Replace(pair.Key, track, next);
                }
            }
        }

        Track GetTrack(int trackIndex)
        {
            if (!tracks.TryGetValue(trackIndex, out Track track))
            {
                track = new Track();
                tracks[trackIndex] = track;
            }
            return track;
        }

        static float Length(Entry entry) { return Math.Max(entry.animation.Duration, MinDuration); }

        void Replace(int trackIndex, Track track, Entry entry)
        {
            Entry old = track.current;
            track.current = entry;
            if (old != null) End?.Invoke(this, trackIndex);
        }

        void Raise(int trackIndex, Track track, Entry entry, float before, float after)
        {
            float length = Length(entry);
            int lastPass = entry.loop ? (int)((after + Epsilon) / length) : 0;
            for (int pass = entry.loop ? (int)((before + Epsilon) / length) : 0; pass <= lastPass; pass++)
            {
                foreach (KeyValuePair<float, EventData> e in entry.animation.events)
                {
                    float at = (pass + e.Key) * length;
                    if (at > before + Epsilon && at <= after + Epsilon)
                    {
                        Event?.Invoke(this, trackIndex, new Event(e.Value));
                        if (track.current != entry) return;
                    }
                }
                float end = (pass + 1) * length;
                if (end > before + Epsilon && end <= after + Epsilon)
                {
                    Complete?.Invoke(this, trackIndex, pass + 1);
                    if (track.current != entry) return;
                }
            }
        }
    }
}
