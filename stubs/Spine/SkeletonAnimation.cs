// Stand-in for Spine's Spine.Unity.SkeletonAnimation: a skeleton on a GameObject playing a named animation on track 0.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Plays a skeleton's animation by name on track 0. The skeleton's animations (name and length)
    /// are the prefab's <c>animations</c> list, as the skeleton file would give them.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>The skeleton's animations.</summary>
        public List<Spine.Animation> animations = new List<Spine.Animation>();
        /// <summary>The animation set on start.</summary>
        [SerializeField] private string _animationName;
        public bool loop;
        public float timeScale = 1f;

        Spine.AnimationState animationState;
        Skeleton skeleton;

        /// <summary>The animation state; there from the start, so other components may hook its events in their Awake.</summary>
        public Spine.AnimationState state
        {
            get
            {
                if (animationState == null) animationState = new Spine.AnimationState();
                return animationState;
            }
        }

        public Spine.AnimationState AnimationState => state;

        public Skeleton Skeleton
        {
            get
            {
                if (skeleton == null) skeleton = new Skeleton();
                return skeleton;
            }
        }

        /// <summary>
        /// The animation on track 0. Setting it starts that animation there with the current loop
        /// flag; a name the skeleton lacks throws, as a skeleton without that animation does.
        /// </summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry != null ? entry.animation.name : _animationName;
            }
            set
            {
                Spine.Animation animation = animations.Find(a => a.name == value);
                if (animation == null) throw new ArgumentException("Animation not found: " + value, nameof(value));
                _animationName = value;
                state.SetAnimation(0, animation, loop);
            }
        }

        void Awake()
        {
            if (!string.IsNullOrEmpty(_animationName) && state.GetCurrent(0) == null)
                AnimationName = _animationName;
        }
    }
}
