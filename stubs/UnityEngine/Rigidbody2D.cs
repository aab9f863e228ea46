// Stand-in for Unity's UnityEngine.Rigidbody2D and RigidbodyType2D: a body that the physics step moves by its velocity.
using System;

namespace UnityEngine
{
    /// <summary>How the physics step treats a body.</summary>
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>
    /// Moves its transform each physics step by velocity; a dynamic body also falls by gravity times
    /// gravityScale and takes the forces added since the last step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity;

        Vector2 force;
        float torque;
        bool hasTarget;
        Vector2 target;

        static Rigidbody2D()
        {
            Physics2D.Hook();
        }

        /// <summary>Adds a force (mass times units per second squared) for the next step.</summary>
        public void AddForce(Vector2 force)
        {
            this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
        }

        /// <summary>Adds a force applied at a world point: it pushes the body and turns it about its position.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            Vector3 center = transform.position;
            torque += (position.x - center.x) * force.y - (position.y - center.y) * force.x;
        }

        /// <summary>Puts the body at the position in the next physics step.</summary>
        public void MovePosition(Vector2 position)
        {
            target = position;
            hasTarget = true;
        }

        internal void Step(float dt, Vector2 gravity)
        {
            if (bodyType == RigidbodyType2D.Static)
            {
                force = new Vector2(0f, 0f);
                torque = 0f;
                hasTarget = false;
                return;
            }
            if (bodyType == RigidbodyType2D.Dynamic && dt > 0f)
            {
                velocity = new Vector2(
                    velocity.x + (gravity.x * gravityScale + force.x / mass) * dt,
                    velocity.y + (gravity.y * gravityScale + force.y / mass) * dt);
                angularVelocity += (float)(torque / Inertia() * dt * 180.0 / Math.PI);
            }
            if (dt > 0f)
            {
                force = new Vector2(0f, 0f);
                torque = 0f;
            }
            Vector3 p = transform.position;
            if (hasTarget)
            {
                hasTarget = false;
                transform.position = new Vector3(target.x, target.y, p.z);
            }
            else if (dt > 0f && (velocity.x != 0f || velocity.y != 0f))
            {
                transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
            }
            if (dt > 0f && angularVelocity != 0f)
                transform.Rotate(0f, 0f, angularVelocity * dt);
        }

        /// <summary>The moment of inertia of the body's own collider shape (mass alone without one).</summary>
        float Inertia()
        {
            Vector3 scale = transform.lossyScale;
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            if (box != null)
            {
                float w = box.size.x * scale.x, h = box.size.y * scale.y;
                return Math.Max(mass * (w * w + h * h) / 12f, 1e-4f);
            }
            CircleCollider2D circle = GetComponent<CircleCollider2D>();
            if (circle != null)
            {
                float r = circle.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                return Math.Max(mass * r * r / 2f, 1e-4f);
            }
            return mass;
        }
    }
}
