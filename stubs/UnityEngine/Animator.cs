// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController and AnimationClip: plays named states and remembers the current one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Plays named states and remembers the one playing; its controller's clips (name, length)
    /// come from the prefab's <c>clips</c> list.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>A clip of the controller as a prefab lists it.</summary>
        [Serializable]
        public class ClipEntry
        {
            public string name;
            public float length;
        }

        [SerializeField] private List<ClipEntry> clips;

        string currentState;
        readonly HashSet<string> triggers = new HashSet<string>();
        RuntimeAnimatorController controller;

        /// <summary>The controller holding the listed clips; null when the prefab lists none, like an Animator without a controller.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (controller == null && clips != null)
                    controller = new RuntimeAnimatorController(clips.Select(c => new AnimationClip(c.name, c.length)).ToArray());
                return controller;
            }
        }

        /// <summary>Starts the named state from its beginning.</summary>
        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        /// <summary>Starts the named state; the project's clips carry no frames, so the start time changes nothing seen.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
        }

        /// <summary>Sets the trigger parameter; it stays set until a transition would use it.</summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        /// <summary>The state now playing.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }
    }

    /// <summary>What an Animator layer is playing.</summary>
    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public bool IsName(string name) => stateName == name;
    }

    /// <summary>The animation controller of an Animator: its clips.</summary>
    public class RuntimeAnimatorController : Object
    {
        readonly AnimationClip[] clips;

        internal RuntimeAnimatorController(AnimationClip[] clips)
        {
            this.clips = clips;
        }

        public AnimationClip[] animationClips => clips.ToArray();
    }

    /// <summary>A named clip with a length in seconds.</summary>
    public class AnimationClip : Object
    {
        internal AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }
}
