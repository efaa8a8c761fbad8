// A plain stand-in for the Unity engine, written from what src/ calls: 2D bodies, colliders and their step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

    /// <summary>Mass 1; gravity (0, -9.81) times gravityScale.</summary>
    public class Rigidbody2D : Component
    {
        internal List<Collider2D> contacts = new List<Collider2D>();

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }

        public void AddForce(Vector2 force) =>
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);

        /// <summary>
        /// The rotation is set at once, unlike Unity, which applies MoveRotation during the next
        /// physics step.
        /// </summary>
        public void MoveRotation(float angle) =>
            transform.rotation = new Quaternion(0, 0, (float)Math.Sin(angle * Math.PI / 360), (float)Math.Cos(angle * Math.PI / 360));

        public int GetContacts(Collider2D[] colliders)
        {
            int count = Math.Min(colliders.Length, contacts.Count);
            contacts.CopyTo(0, colliders, 0, count);
            return count;
        }
    }

    /// <summary>Every shape is taken as an axis-aligned box around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        /// <summary>
        /// The size ignores the transform's scale, unlike Unity, where a collider grows and shrinks
        /// with its object's scale.
        /// </summary>
        internal virtual Vector2 Size => default;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct ContactPoint2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider is not null;
    }

    public static class Physics2D
    {
        // Weaker than the push of the player's input (6 units/s²).
        const float Gravity = -9.81f, Friction = 3;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                Vector2 p = c.transform.position, half = new Vector2(c.Size.x / 2, c.Size.y / 2);
                float enter = 0, leave = distance;
                if (Cross(origin.x, direction.x, p.x - half.x, p.x + half.x, ref enter, ref leave)
                    && Cross(origin.y, direction.y, p.y - half.y, p.y + half.y, ref enter, ref leave) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Cross(float origin, float direction, float min, float max, ref float enter, ref float leave)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
            return enter <= leave;
        }

        internal static void Reset() => touching.Clear();

        static List<Collider2D> Colliders() =>
            Host.Live().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        // How far a must move to leave b, on each axis; both positive while they overlap.
        static bool Overlap(Collider2D a, Collider2D b, out float dx, out float dy)
        {
            Vector2 p = a.transform.position, q = b.transform.position;
            float ox = (a.Size.x + b.Size.x) / 2 - Math.Abs(p.x - q.x), oy = (a.Size.y + b.Size.y) / 2 - Math.Abs(p.y - q.y);
            dx = p.x < q.x ? -ox : ox;
            dy = p.y < q.y ? -oy : oy;
            return ox > 0 && oy > 0;
        }

        /// <summary>One physics step: moves the bodies, pushes them out of solid colliders and sends the messages of each contact that began.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> all = Colliders();
            Rigidbody2D[] bodies = all.Select(c => c.GetComponentInParent<Rigidbody2D>()).ToArray();
            var now = new List<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D rb in Host.Live().SelectMany(go => go.components.OfType<Rigidbody2D>()))
            {
                Vector2 v = rb.velocity;
                v.y += Gravity * rb.gravityScale * dt;
                if (rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX)) v.x = 0;
                if (rb.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionY)) v.y = 0;
                rb.transform.position += new Vector3(v.x * dt, v.y * dt, 0);
                rb.contacts = new List<Collider2D>();
                bool grounded = false;
                for (int i = 0; i < all.Count; i++)
                {
                    if (all[i].isTrigger || bodies[i] != rb) continue;
                    for (int j = 0; j < all.Count; j++)
                    {
                        // Bodies are pushed out only of solid colliders with no Rigidbody2D in
                        // their parents, so two bodies pass through each other here, unlike Unity,
                        // which separates them.
                        if (all[j].isTrigger || bodies[j] is not null || !Overlap(all[i], all[j], out float dx, out float dy)) continue;
                        if (Math.Abs(dx) < Math.Abs(dy))
                        {
                            rb.transform.position += new Vector3(dx, 0, 0);
                            v.x = 0;
                        }
                        else
                        {
                            rb.transform.position += new Vector3(0, dy, 0);
                            v.y = 0;
                            grounded |= dy > 0;
                        }
                        rb.contacts.Add(all[j]);
                        now.Add((all[i], all[j]));
                    }
                }
                if (grounded) v.x = Math.Sign(v.x) * Math.Max(0, Math.Abs(v.x) - Friction * dt);
                rb.velocity = v;
            }
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && (bodies[i] is not null || bodies[j] is not null)
                        && !ReferenceEquals(bodies[i], bodies[j]) && Overlap(all[i], all[j], out _, out _))
                        now.Add((all[i], all[j]));
            List<(Collider2D, Collider2D)> began = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = new HashSet<(Collider2D, Collider2D)>(now);
            // Only Enter messages are sent; nothing is sent while a pair stays in contact or when
            // it parts, unlike Unity's OnCollisionStay2D, OnCollisionExit2D, OnTriggerStay2D and
            // OnTriggerExit2D.
            foreach ((Collider2D a, Collider2D b) in began)
            {
                // A message before may have turned one of them off.
                if (!a.enabled || !b.enabled) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Host.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Host.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }
    }
}
