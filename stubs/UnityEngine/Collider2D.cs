// Stand-in for Unity's UnityEngine.Collider2D, BoxCollider2D and CircleCollider2D: shapes in the object's space that Physics2D casts and triggers test.
using System;

namespace UnityEngine
{
    /// <summary>A 2D shape placed by its object's transform; a trigger only reports overlaps.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        static Collider2D()
        {
            Physics2D.Hook();
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent, if any.</summary>
        internal Rigidbody2D AttachedBody => GetComponentInParent<Rigidbody2D>();

        /// <summary>The world centre: the offset carried by the transform.</summary>
        internal Vector2 WorldCenter
        {
            get
            {
                Vector3 p = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                return new Vector2(p.x, p.y);
            }
        }

        /// <summary>The shape in world space.</summary>
        internal abstract Physics2D.Shape WorldShape();
    }

    /// <summary>A rectangle of <see cref="size"/> around the offset, turned and scaled with the object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Physics2D.Shape WorldShape()
        {
            Vector3 scale = transform.lossyScale;
            return Physics2D.Shape.Box(WorldCenter,
                new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f),
                transform.rotation.eulerAngles.z);
        }
    }

    /// <summary>A circle of <see cref="radius"/> around the offset, scaled by the larger axis.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Physics2D.Shape WorldShape()
        {
            Vector3 scale = transform.lossyScale;
            return Physics2D.Shape.Circle(WorldCenter, radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)));
        }
    }
}
