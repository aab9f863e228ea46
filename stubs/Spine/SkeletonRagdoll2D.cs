// Stand-in for Spine's Spine.Unity.Modules.SkeletonRagdoll2D: hands a skeleton over to 2D physics.
using UnityEngine;

namespace Spine.Unity.Modules
{
    /// <summary>Turns the skeleton into a ragdoll.</summary>
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        /// <summary>Hands the bones to physics; these skeletons have no bones, and the parts that fall are the prefab's own Rigidbody2D objects.</summary>
        public void Apply()
        {
        }
    }
}
