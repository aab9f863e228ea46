// Stand-in for Spine's Spine.Unity.SkeletonUtilityBone: a GameObject that follows a bone, or drives it in Override mode.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>A bone's GameObject: Follow copies the bone onto the object, Override lets the object move the bone.</summary>
    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode { Follow, Override }

        public Mode mode;
    }
}
