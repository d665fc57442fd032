// Stand-in for the Spine runtime's AnimationState and TrackEntry (namespace Spine): which animation plays on
// which track. Nothing is drawn. An animation lasts as long as the skeleton data says; the skeleton data (art
// exported from Spine) is not here, so an animation it doesn't know lasts 0 s. A non-looping animation ends when
// its time is up and its track entry completes; a looping one completes at the end of each loop and goes on.
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
    public class AnimationState
    {
        private readonly SkeletonDataAsset data;
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        internal AnimationState(SkeletonDataAsset data) { this.data = data; }

        // Plays the animation on the track from its start, in place of what the track played.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null) throw new ArgumentNullException("animationName");
            var entry = new TrackEntry(trackIndex, animationName, loop, data == null ? 0f : data.DurationOf(animationName));
            tracks[trackIndex] = entry;
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex)
        {
            return tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }

        internal void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); }

        // Advances every track by delta seconds (of the skeleton's time).
        internal void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                entry.Advance(delta);
                if (entry.ended && tracks.TryGetValue(entry.trackIndex, out TrackEntry current) && current == entry) tracks.Remove(entry.trackIndex);
            }
        }
    }

    public class TrackEntry
    {
        internal readonly int trackIndex;
        internal readonly string animationName;
        internal readonly bool loop;
        internal readonly float animationEnd;
        internal float trackTime;
        internal int completions;
        internal bool ended;
        internal event Action<TrackEntry> Complete;

        internal TrackEntry(int trackIndex, string animationName, bool loop, float animationEnd)
        {
            this.trackIndex = trackIndex;
            this.animationName = animationName;
            this.loop = loop;
            this.animationEnd = Math.Max(0f, animationEnd);
        }

        internal void Advance(float delta)
        {
            if (ended) return;
            trackTime += Math.Max(0f, delta);
            if (!loop)
            {
                if (trackTime < animationEnd) return;
                ended = true;
                Completed();
                return;
            }
            // One completion for each loop that ended during this step (at least one for a 0 s animation).
            int loopsDone = animationEnd <= 0f ? completions + 1 : (int)(trackTime / animationEnd);
            while (completions < loopsDone) Completed();
        }

        private void Completed()
        {
            completions++;
            Complete?.Invoke(this);
        }
    }
}
