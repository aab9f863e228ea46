// Stand-in for Spine's Spine.AnimationState, TrackEntry, Animation, Event and EventData: the tracks of a skeleton's animation.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>An animation of a skeleton: its name and length in seconds.</summary>
    [Serializable]
    public class Animation
    {
        public string name;
        public float duration;
    }

    /// <summary>An animation set on a track.</summary>
    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
    }

    /// <summary>The data of a user event keyed in an animation.</summary>
    public class EventData
    {
        public string name;
    }

    /// <summary>A user event fired by an animation.</summary>
    public class Event
    {
        public EventData Data;
    }

    /// <summary>Plays animations on numbered tracks; Event reports the user events the animations fire.</summary>
    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        /// <summary>Raised for each user event an animation reaches; the animations here carry none.</summary>
        public event TrackEntryEventDelegate Event;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        /// <summary>Poses the skeleton with the current animations; these skeletons have no bones to pose.</summary>
        public void Apply(Skeleton skeleton)
        {
        }

        internal TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry { animation = animation, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }
    }

    /// <summary>A skeleton instance: which skin it wears.</summary>
    public class Skeleton
    {
        /// <summary>The name of the skin worn, or null for the default skin.</summary>
        public string Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            Skin = skinName;
        }

        /// <summary>Puts every slot back to its setup attachment; these skeletons have no slots.</summary>
        public void SetSlotsToSetupPose()
        {
        }
    }
}
