using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One ray of a character's collision checks. It is placed at Extent from Transform and points
    /// down for the foot or sideways for a side; a cast starts Length before that point and reaches
    /// LookAhead past it, so a hit's distance past the point is fraction * (Length + LookAhead) - Length.
    /// </summary>
    public abstract class BasicRaycast
    {
        protected float length;
        protected int layerMask;

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public float LookAhead { get; set; }

        public Vector3 Extent { get; set; }

        public Transform Transform { get; set; }

        public MyRaycastType RaycastType { get; set; }

        /// <summary>
        /// A disabled ray reports no hits.
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Where the cast starts, in world space.
        /// </summary>
        public virtual Vector3 WorldPosition
        {
            get { return Transform.position + Transform.rotation * (Extent - GetDirection() * Length); }
        }

        /// <summary>
        /// The ray's direction before the transform's rotation: down for the foot, right or left for
        /// the sides.
        /// </summary>
        public virtual Vector3 GetDirection()
        {
            if (RaycastType.Contains(MyRaycastType.SIDE_RIGHT))
                return Vector3.right;
            if (RaycastType.Contains(MyRaycastType.SIDE_LEFT))
                return Vector3.left;
            return Vector3.down;
        }

        public abstract RaycastHit2D[] GetRaycastHits();

        public abstract RaycastHit2D GetRaycastHit();
    }
}
