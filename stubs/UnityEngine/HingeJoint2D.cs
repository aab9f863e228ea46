// Stand-in for Unity's UnityEngine.HingeJoint2D and JointAngleLimits2D: a hinge that keeps its angle limits.
namespace UnityEngine
{
    /// <summary>The lowest and highest angle (degrees) a hinge may turn to.</summary>
    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    /// <summary>A hinge between two bodies; the project only sets its limits.</summary>
    public class HingeJoint2D : Behaviour
    {
        public JointAngleLimits2D limits;
    }
}
