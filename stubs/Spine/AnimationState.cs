// Stand-in for Spine's AnimationState: the animation that each track plays, by name; there is no skeleton data, so each lasts one second.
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

        /// <summary>The events keyed in an animation; without skeleton data no animation has any, so none is raised.</summary>
        public event EventDelegate Event { add { } remove { } }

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
                entry.Time += delta;
                if (entry.Time < Duration * (entry.LoopCount + 1)) continue;
                entry.LoopCount++;
                if (Complete != null) Complete(this, pair.Key, entry.LoopCount);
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

    /// <summary>An event keyed in an animation.</summary>
    public class Event { }
}
