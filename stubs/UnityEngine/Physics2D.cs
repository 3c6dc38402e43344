// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D, Collision2D, Physics2D,
// RaycastHit2D, LayerMask): axis-aligned boxes and circles, contacts with their messages, simple dynamic bodies.
// Written here from what the game calls; it is not the real Unity library.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "PrevBall" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal virtual Vector2 Half { get { return Vector2.zero; } }
        internal virtual float Radius { get { return -1; } }
        internal bool IsCircle { get { return Radius >= 0; } }

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public bool OverlapPoint(Vector2 p)
        {
            Vector2 d = p - Center;
            if (IsCircle) return d.magnitude <= Radius;
            return Math.Abs(d.x) <= Half.x && Math.Abs(d.y) <= Half.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half { get { return new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius * Math.Max(Scale.x, Scale.y); } }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public float mass = 1;
        public Vector2 velocity;
        public float angularVelocity;
        internal Vector2 force;
        internal Vector2? moveTo;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
        public void AddForce(Vector2 f) { force += f; }
        /// <summary>
        /// Divides by mass where Unity divides by the body's rotational inertia, and changes
        /// angularVelocity at once instead of at the next step.
        /// </summary>
        public void AddTorque(float torque) { angularVelocity += torque / mass * Time.fixedDeltaTime * 57.29578f; }
        public void MovePosition(Vector2 position) { moveTo = position; }
    }

    /// <summary>
    /// Carries only the two colliders, while Unity's Collision2D also gives contacts,
    /// relativeVelocity and rigidbody.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return !(hit.collider is null); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();

        internal static void Reset() { contacts.Clear(); }

        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (Collider2D c in Engine.Active<Collider2D>())
                if (c.enabled) all.Add(c);
            return all;
        }

        /// <summary>The collider that a click at the point reaches: smallest z, then the latest made.</summary>
        internal static Collider2D Topmost(Vector2 p, int layerMask)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.OverlapPoint(p)) continue;
                if (best == null || c.transform.position.z < best.transform.position.z
                    || c.transform.position.z == best.transform.position.z && c.id > best.id) best = c;
            }
            return best;
        }

        /// <summary>
        /// Samples the ray every 0.01 units and takes the collider at the first sampled point, so a
        /// collider thinner than a step can be missed, unlike Unity's exact cast. The hit fills
        /// only collider, where Unity's also gives point, normal and distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            for (float s = 0; s <= distance; s += 0.01f)
            {
                Collider2D c = Topmost(origin + dir * s, layerMask);
                if (c != null || dir.magnitude == 0) return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        /// <summary>Colliders closer than this touch, as Unity's contact offset makes them.</summary>
        const float ContactOffset = 0.01f;

        /// <summary>Whether the two overlap (or, given a margin, come that near), and the push that takes a out of b.</summary>
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push, float margin = 0)
        {
            Vector2 d = a.Center - b.Center;
            push = Vector2.zero;
            if (a.IsCircle && b.IsCircle)
            {
                float depth = a.Radius + b.Radius - d.magnitude;
                if (depth <= -margin) return false;
                push = (d.magnitude > 1e-5f ? d.normalized : Vector2.up) * depth;
                return true;
            }
            if (!a.IsCircle && !b.IsCircle)
            {
                float ox = a.Half.x + b.Half.x - Math.Abs(d.x), oy = a.Half.y + b.Half.y - Math.Abs(d.y);
                if (ox <= -margin || oy <= -margin) return false;
                push = ox < oy ? new Vector2(d.x < 0 ? -ox : ox, 0) : new Vector2(0, d.y < 0 ? -oy : oy);
                return true;
            }
            Collider2D circle = a.IsCircle ? a : b, box = a.IsCircle ? b : a;
            Vector2 c = circle.Center, bc = box.Center, h = box.Half;
            Vector2 near = new Vector2(Math.Clamp(c.x, bc.x - h.x, bc.x + h.x), Math.Clamp(c.y, bc.y - h.y, bc.y + h.y));
            Vector2 n = c - near;
            if (n.magnitude >= circle.Radius + margin) return false;
            if (n.magnitude > 1e-5f) n = n.normalized * (circle.Radius - n.magnitude);
            else
            {
                Vector2 e = c - bc;
                float ox = h.x + circle.Radius - Math.Abs(e.x), oy = h.y + circle.Radius - Math.Abs(e.y);
                n = ox < oy ? new Vector2(e.x < 0 ? -ox : ox, 0) : new Vector2(0, e.y < 0 ? -oy : oy);
            }
            push = a.IsCircle ? n : n * -1;
            return true;
        }

        /// <summary>
        /// Resolves a contact by pushing the dynamic body fully out and removing only the velocity
        /// into it. There is no friction or bounce, and no mass is shared between two bodies, while
        /// Unity's solver applies the physics materials.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D rb in Engine.Active<Rigidbody2D>())
            {
                Transform t = rb.transform;
                if (rb.moveTo.HasValue)
                {
                    t.position = new Vector3(rb.moveTo.Value.x, rb.moveTo.Value.y, t.position.z);
                    rb.moveTo = null;
                }
                if (rb.bodyType != RigidbodyType2D.Dynamic) continue;
                rb.velocity += (gravity * rb.gravityScale + rb.force * (1 / rb.mass)) * dt;
                rb.force = Vector2.zero;
                t.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) t.rotation = t.rotation * Quaternion.Euler(0, 0, rb.angularVelocity * dt);
            }
            List<Collider2D> all = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in all) bodies[c] = c.Body;
            foreach (Collider2D a in all)
            {
                Rigidbody2D rb = bodies[a];
                if (rb == null || rb.bodyType != RigidbodyType2D.Dynamic || a.isTrigger) continue;
                foreach (Collider2D b in all)
                    if (!b.isTrigger && bodies[b] != rb && Overlap(a, b, out Vector2 push) && push.magnitude > 0)
                    {
                        rb.transform.position += (Vector3)push;
                        Vector2 n = push.normalized;
                        float into = rb.velocity.x * n.x + rb.velocity.y * n.y;
                        if (into < 0) rb.velocity -= n * into;
                    }
            }
            Contacts(all, bodies);
            Particles(all);
        }

        static void Contacts(List<Collider2D> all, Dictionary<Collider2D, Rigidbody2D> bodies)
        {
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodies[a], rb = bodies[b];
                    float margin = a.isTrigger || b.isTrigger ? 0 : ContactOffset;
                    // Kinematic and static pairs still get collision messages here, while Unity
                    // sends none for them unless full kinematic contacts are turned on.
                    if (ra == null && rb == null || ra == rb || !Overlap(a, b, out _, margin)) continue;
                    if (a.id > b.id) { Collider2D s = a; a = b; b = s; }
                    long key = (long)a.id << 32 | (uint)b.id;
                    now.Add(key);
                    bool stay = contacts.ContainsKey(key);
                    contacts[key] = new[] { a, b };
                    Message(a, b, stay ? "Stay" : "Enter");
                }
            foreach (KeyValuePair<long, Collider2D[]> pair in new List<KeyValuePair<long, Collider2D[]>>(contacts))
                if (!now.Contains(pair.Key))
                {
                    contacts.Remove(pair.Key);
                    Message(pair.Value[0], pair.Value[1], "Exit");
                }
        }

        static void Message(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger, phase);
            Send(b, a, trigger, phase);
        }

        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self.destroyed) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other, otherCollider = self };
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Engine.SendTo(self.gameObject, name, arg);
            Rigidbody2D body = self.Body;
            if (body != null && body.gameObject != self.gameObject) Engine.SendTo(body.gameObject, name, arg);
        }

        /// <summary>
        /// Uses the system's own enabled Collider2D components in place of its particles, and sends
        /// OnParticleCollision every step while they overlap; Unity tests each particle.
        /// </summary>
        static void Particles(List<Collider2D> all)
        {
            foreach (ParticleSystem ps in Engine.Active<ParticleSystem>())
            {
                if (!ps.isPlaying || !ps.collision.enabled || !ps.collision.sendCollisionMessages) continue;
                foreach (Collider2D own in ps.gameObject.GetComponents<Collider2D>())
                {
                    if (!own.enabled) continue;
                    foreach (Collider2D other in all)
                        if (other.gameObject != ps.gameObject && Overlap(own, other, out _))
                        {
                            Engine.SendTo(other.gameObject, "OnParticleCollision", ps.gameObject);
                            Engine.SendTo(ps.gameObject, "OnParticleCollision", other.gameObject);
                        }
                }
            }
        }
    }
}
