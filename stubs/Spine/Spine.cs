// Stand-in for the Spine runtime (skeleton animation), which is not available here: no skeleton is drawn;
// tracks only remember which animation plays, and a non-looping one completes after a fixed time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class TrackEntry
    {
        public bool Loop;
        // Seconds played so far.
        public float TrackTime;
        public bool Completed;
    }

    public class AnimationState
    {
        // How long every non-looping animation plays before it completes.
        public const float Duration = 0.3f;

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Loop = loop };
            tracks[trackIndex] = entry;
            Debug.Log("spine: play " + animationName + " on track " + trackIndex + (loop ? " (loop)" : ""));
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
            Debug.Log("spine: clear track " + trackIndex);
        }

        public void Update(float delta)
        {
            // Copy: a Complete handler may clear or set tracks.
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                entry.TrackTime += delta;
                if (!entry.Loop && !entry.Completed && entry.TrackTime >= Duration)
                {
                    entry.Completed = true;
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state;

        void Awake()
        {
            // Made here, not as a field initializer, so an instantiated copy gets its own.
            state = new Spine.AnimationState();
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }

    // A skeleton drawn in the UI; only its material is used.
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
    }

    // Marks a string field as holding an animation name; has no effect here.
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute
    {
        public SpineAnimationAttribute()
        {
        }

        public SpineAnimationAttribute(string startsWith, string dataField, bool includeNone, bool fallbackToTextField)
        {
        }
    }
}
