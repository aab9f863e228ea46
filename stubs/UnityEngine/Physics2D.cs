// Stand-in for Unity's UnityEngine.Physics2D and RaycastHit2D: casts over the enabled colliders of the masked layers, rigidbody steps and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One hit of a cast: the collider and how far along the cast it lies (0..1).</summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float fraction;
    }

    /// <summary>Casts and the physics step. Rays and casts also hit triggers and colliders they start in.</summary>
    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            EngineHost.BeforeUpdate += dt => Simulate(dt);
        }

        /// <summary>Touching the class hooks the step into the frame loop (its static constructor).</summary>
        internal static void Hook() { }

        /// <summary>The first collider the ray meets within distance, or an empty hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new RaycastHit2D[1];
            return RaycastNonAlloc(origin, direction, hits, distance, layerMask) > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>Fills results with the colliders the ray meets, nearest first; returns how many.</summary>
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var found = new List<RaycastHit2D>();
            foreach (Collider2D collider in Colliders(layerMask))
            {
                float t = length > 0f ? collider.WorldShape().RayEntry(origin, new Vector2(direction.x / length, direction.y / length), distance)
                    : (collider.WorldShape().Overlaps(Shape.Circle(origin, 0f)) ? 0f : -1f);
                if (t >= 0f) found.Add(new RaycastHit2D { collider = collider, fraction = distance > 0f && !float.IsInfinity(distance) ? t / distance : 0f });
            }
            return Fill(found, results);
        }

        /// <summary>Moves a box of size turned by angle (degrees) from origin along direction; a zero direction or distance tests the box where it stands.</summary>
        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            return Cast(Shape.Box(origin, new Vector2(Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f), angle), direction, results, distance, layerMask);
        }

        /// <summary>Moves a circle from origin along direction; a zero direction or distance tests the circle where it stands.</summary>
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            return Cast(Shape.Circle(origin, radius), direction, results, distance, layerMask);
        }

        /// <summary>
        /// One physics step: moves the rigidbodies by their velocities (dynamic ones also by gravity and
        /// forces), then sends OnTriggerEnter2D to both objects of each pair that started to overlap
        /// with a trigger among them.
        /// </summary>
        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Step(step, gravity);

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            Collider2D[] colliders = Colliders(~0).ToArray();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    Rigidbody2D body = a.AttachedBody;
                    if (body != null && body == b.AttachedBody) continue;
                    if (!a.WorldShape().Overlaps(b.WorldShape())) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
            return true;
        }

        /// <summary>Tells the collider's object (and its rigidbody's object, when that is another one) that other came in.</summary>
        static void SendTrigger(Collider2D self, Collider2D other)
        {
            if (self == null || other == null) return;
            self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = self.AttachedBody;
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Enabled colliders on active objects whose layer is in the mask.</summary>
        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        static int Cast(Shape shape, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var found = new List<RaycastHit2D>();
            foreach (Collider2D collider in Colliders(layerMask))
            {
                Shape target = collider.WorldShape();
                if (length == 0f || distance <= 0f)
                {
                    if (target.Overlaps(shape)) found.Add(new RaycastHit2D { collider = collider, fraction = 0f });
                    continue;
                }
                // Swept in steps no longer than a quarter of the cast shape's smallest reach.
                float reach = Math.Max(shape.IsCircle ? shape.Radius : Math.Min(shape.Half.x, shape.Half.y), 0.01f);
                int steps = (int)Math.Min(Math.Ceiling(distance / (reach / 4f)), 10000);
                for (int s = 0; s <= steps; s++)
                {
                    float t = distance * s / steps;
                    if (target.Overlaps(shape.Moved(new Vector2(direction.x / length * t, direction.y / length * t))))
                    {
                        found.Add(new RaycastHit2D { collider = collider, fraction = (float)s / steps });
                        break;
                    }
                }
            }
            return Fill(found, results);
        }

        static int Fill(List<RaycastHit2D> found, RaycastHit2D[] results)
        {
            int count = 0;
            foreach (RaycastHit2D hit in found.OrderBy(h => h.fraction))
            {
                if (count == results.Length) break;
                results[count++] = hit;
            }
            return count;
        }

        /// <summary>A box (centre, half size, angle) or a circle (centre, radius) in world space.</summary>
        internal struct Shape
        {
            public bool IsCircle;
            public Vector2 Center;
            public Vector2 Half;
            public float Radius;
            float cos, sin;

            public static Shape Box(Vector2 center, Vector2 half, float angleDegrees)
            {
                double a = angleDegrees * Math.PI / 180.0;
                return new Shape { Center = center, Half = half, cos = (float)Math.Cos(a), sin = (float)Math.Sin(a) };
            }

            public static Shape Circle(Vector2 center, float radius)
            {
                return new Shape { IsCircle = true, Center = center, Radius = radius, cos = 1f };
            }

            public Shape Moved(Vector2 by)
            {
                Shape moved = this;
                moved.Center = new Vector2(Center.x + by.x, Center.y + by.y);
                return moved;
            }

            /// <summary>A world point in the box's own axes, relative to its centre.</summary>
            Vector2 ToLocal(Vector2 p)
            {
                float dx = p.x - Center.x, dy = p.y - Center.y;
                return new Vector2(dx * cos + dy * sin, -dx * sin + dy * cos);
            }

            public bool Overlaps(Shape other)
            {
                if (IsCircle && other.IsCircle)
                {
                    float dx = other.Center.x - Center.x, dy = other.Center.y - Center.y, r = Radius + other.Radius;
                    return dx * dx + dy * dy <= r * r;
                }
                if (other.IsCircle) return BoxTouchesCircle(this, other);
                if (IsCircle) return BoxTouchesCircle(other, this);
                return BoxesOverlap(this, other);
            }

            static bool BoxTouchesCircle(Shape box, Shape circle)
            {
                Vector2 p = box.ToLocal(circle.Center);
                float cx = Math.Max(-box.Half.x, Math.Min(box.Half.x, p.x));
                float cy = Math.Max(-box.Half.y, Math.Min(box.Half.y, p.y));
                float dx = p.x - cx, dy = p.y - cy;
                return dx * dx + dy * dy <= circle.Radius * circle.Radius;
            }

            /// <summary>Separating axes: the two axes of each box.</summary>
            static bool BoxesOverlap(Shape a, Shape b)
            {
                float dx = b.Center.x - a.Center.x, dy = b.Center.y - a.Center.y;
                float[][] axes =
                {
                    new[] { a.cos, a.sin }, new[] { -a.sin, a.cos },
                    new[] { b.cos, b.sin }, new[] { -b.sin, b.cos },
                };
                foreach (float[] n in axes)
                {
                    float ra = a.Half.x * Math.Abs(a.cos * n[0] + a.sin * n[1]) + a.Half.y * Math.Abs(-a.sin * n[0] + a.cos * n[1]);
                    float rb = b.Half.x * Math.Abs(b.cos * n[0] + b.sin * n[1]) + b.Half.y * Math.Abs(-b.sin * n[0] + b.cos * n[1]);
                    if (Math.Abs(dx * n[0] + dy * n[1]) > ra + rb) return false;
                }
                return true;
            }

            /// <summary>How far along the unit direction the ray enters the shape (0 when it starts inside), or -1 when it misses within distance.</summary>
            public float RayEntry(Vector2 origin, Vector2 direction, float distance)
            {
                float t;
                if (IsCircle)
                {
                    float ox = origin.x - Center.x, oy = origin.y - Center.y;
                    float c = ox * ox + oy * oy - Radius * Radius;
                    if (c <= 0f) return 0f;
                    float b = ox * direction.x + oy * direction.y;
                    float disc = b * b - c;
                    if (b > 0f || disc < 0f) return -1f;
                    t = -b - (float)Math.Sqrt(disc);
                }
                else
                {
                    Vector2 o = ToLocal(origin);
                    float ddx = direction.x * cos + direction.y * sin, ddy = -direction.x * sin + direction.y * cos;
                    float near = 0f, far = float.PositiveInfinity;
                    if (!Slab(o.x, ddx, Half.x, ref near, ref far) || !Slab(o.y, ddy, Half.y, ref near, ref far)) return -1f;
                    t = near;
                }
                return t <= distance ? t : -1f;
            }

            static bool Slab(float o, float d, float half, ref float near, ref float far)
            {
                if (d == 0f) return o >= -half && o <= half;
                float t1 = (-half - o) / d, t2 = (half - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                return near <= far;
            }
        }
    }
}
