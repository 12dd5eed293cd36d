// Stand-in for Spine's AnimationState: the animation that each track plays, by name; there is no skeleton data, so each lasts one second
// and raises the events that its skeleton keys in it.
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        /// <summary>How long every animation lasts here, in seconds.</summary>
        public const float Duration = 1f;

        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Raised when a track's animation reaches its end: once, or at each loop of a looping one.</summary>
        public event CompleteDelegate Complete;

        /// <summary>Raised when a track's animation passes an event keyed in it.</summary>
        public event EventDelegate Event;

        /// <summary>The events keyed in the skeleton's animations.</summary>
        internal List<EventKey> Keys = new List<EventKey>();

        /// <summary>Plays that animation on the track from its start, in place of what the track played.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Name = animationName, Loop = loop };
            _tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta seconds; a non-looping animation then stays at its end.</summary>
        public void Update(float delta)
        {
            foreach (var pair in _tracks.ToArray())
            {
                var entry = pair.Value;
                if (!entry.Loop && entry.LoopCount > 0) continue;
                float from = entry.Time;
                entry.Time += delta;
                RaiseEvents(pair.Key, entry, from);
                if (entry.Time < Duration * (entry.LoopCount + 1)) continue;
                entry.LoopCount++;
                if (Complete != null) Complete(this, pair.Key, entry.LoopCount);
            }
        }

        private void RaiseEvents(int trackIndex, TrackEntry entry, float from)
        {
            foreach (var key in Keys.ToArray())
            {
                if (key.animation != entry.Name) continue;
                // The key's time in the loop being played, and in the next one for a looping animation.
                for (int loop = entry.LoopCount; loop <= (entry.Loop ? entry.LoopCount + 1 : entry.LoopCount); loop++)
                {
                    float at = key.time + Duration * loop;
                    if (from < at && at <= entry.Time && Event != null) Event(this, trackIndex, new Event { Name = key.name });
                }
            }
        }

        internal void ClearTracks() { _tracks.Clear(); }
    }

    /// <summary>An animation that a track plays.</summary>
    public class TrackEntry
    {
        internal string Name;
        internal bool Loop;
        internal float Time;
        internal int LoopCount;
    }

    /// <summary>An event raised by an animation.</summary>
    public class Event
    {
        public string Name;
    }

    /// <summary>An event keyed in an animation: the animation's name, the time in it in seconds, and the event's name.</summary>
    [System.Serializable]
    public class EventKey
    {
        public string animation;
        public float time;
        public string name;
    }
}
