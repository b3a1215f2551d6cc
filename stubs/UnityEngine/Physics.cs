// Stand-in for Unity's physics: rigid bodies, sphere and axis-aligned box colliders, contacts
// with bounce and friction, collision and trigger messages, SphereCast and SweepTest. A plain
// engine of its own, written from the scripts' calls; not Unity's or PhysX's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    // Bounce and friction of a surface; a contact takes the smaller bounce and the larger
    // friction of its two surfaces.
    public class PhysicMaterial : Object
    {
        /// <summary>
        /// A new material here starts with bounciness 0.5 and dynamic friction 0.2. A new Unity
        /// PhysicMaterial starts at 0 and 0.6, and by default averages the two surfaces.
        /// </summary>
        public float bounciness = 0.5f;
        public float dynamicFriction = 0.2f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; } = new PhysicMaterial();
        internal Rigidbody body => GetComponent<Rigidbody>();
        internal bool InScene => enabled && !destroyed && Engine.Live(gameObject) && gameObject.activeInHierarchy;
        // The nearest surface point to p, the outward normal there, and p's distance from the
        // surface (negative inside).
        internal abstract (Vector3 point, Vector3 normal, float distance) Closest(Vector3 p);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        /// <summary>
        /// The centre is always the transform's position. This stub has no center offset, unlike
        /// Unity's colliders.
        /// </summary>
        internal Vector3 Centre => transform.position;
        internal override (Vector3 point, Vector3 normal, float distance) Closest(Vector3 p)
        {
            Vector3 d = p - Centre;
            float m = d.magnitude;
            Vector3 n = m > 1e-6f ? d / m : Vector3.up;
            return (Centre + n * WorldRadius, n, m - WorldRadius);
        }
    }

    // Axis-aligned: the transform's rotation is not applied.
    public class BoxCollider : Collider
    {
        // Whether p lies on this box's top face.
        internal bool Carries(Vector3 p)
        {
            Vector3 c = Centre, h = Half;
            return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.z - c.z) <= h.z && Math.Abs(p.y - (c.y + h.y)) < 0.02f;
        }

        public Vector3 size { get; set; } = Vector3.one;
        internal Vector3 Centre => transform.position;
        internal Vector3 Half { get { Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)); } }
        internal override (Vector3 point, Vector3 normal, float distance) Closest(Vector3 p)
        {
            Vector3 c = Centre, h = Half, d = p - c;
            Vector3 q = new Vector3(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y), Mathf.Clamp(d.z, -h.z, h.z));
            Vector3 out_ = d - q;
            if (out_.sqrMagnitude > 1e-12f) return (c + q, out_.normalized, out_.magnitude);
            // Inside: the nearest face.
            float dx = h.x - Math.Abs(d.x), dy = h.y - Math.Abs(d.y), dz = h.z - Math.Abs(d.z);
            if (dx <= dy && dx <= dz) return (c + new Vector3(Math.Sign(d.x) * h.x, d.y, d.z), new Vector3(d.x < 0 ? -1 : 1, 0, 0), -dx);
            if (dy <= dz) return (c + new Vector3(d.x, Math.Sign(d.y) * h.y, d.z), new Vector3(0, d.y < 0 ? -1 : 1, 0), -dy);
            return (c + new Vector3(d.x, d.y, Math.Sign(d.z) * h.z), new Vector3(0, 0, d.z < 0 ? -1 : 1), -dz);
        }
    }

    public class Rigidbody : Component
    {
        bool kinematic;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public bool detectCollisions { get; set; } = true;
        public float maxAngularVelocity { get; set; } = 7;
        // A kinematic body moves only when code moves it, and loses its velocity.
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; } } }
        public Vector3 position => transform.position;

        internal SphereCollider Sphere => GetComponent<SphereCollider>();
        internal bool Dynamic => !kinematic && !destroyed && Engine.Live(gameObject) && gameObject.activeInHierarchy;
        /// <summary>
        /// Inertia is always that of a solid sphere of this mass, using the body's sphere radius,
        /// or 0.5 without one. Unity derives an inertia tensor from the attached colliders.
        /// </summary>
        internal float InverseInertia { get { float r = Sphere?.WorldRadius ?? 0.5f; return 1f / (0.4f * mass * r * r); } }

        public void AddForceAtPosition(Vector3 force, Vector3 point, ForceMode mode)
        {
            if (kinematic) return;
            velocity += force / mass;
            if (!freezeRotation) angularVelocity += Vector3.Cross(point - position, force) * InverseInertia;
        }
        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - position);

        public bool SweepTest(Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            SphereCollider own = Sphere;
            // Only the body's sphere collider is swept, against all layers. Unity's SweepTest
            // sweeps every collider on the body.
            return Physics.Cast(position, own.WorldRadius, direction, out hit, maxDistance, ~0, c => c.gameObject != gameObject);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is fixed and private here, where Unity's Physics.gravity can be read and set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Slop = 0.005f, BounceThreshold = 1f, SleepSpeed = 0.05f, SleepSpin = 0.25f, RollingResistance = 0.01f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        // Bodies lying on a level surface: only these can fall asleep.
        static HashSet<Rigidbody> resting = new HashSet<Rigidbody>();

        internal static void Reset() { touching.Clear(); overlapping.Clear(); resting.Clear(); }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
            Cast(origin, radius, direction, out hit, maxDistance, layerMask, c => true);

        // The nearest collider on the mask that a sphere moving from origin meets; colliders it
        // already overlaps at the start are passed over.
        internal static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, Func<Collider, bool> accept)
        {
            hit = default;
            direction = direction.normalized;
            float best = float.MaxValue;
            List<Collider> all = Colliders();
            foreach (Collider c in all.Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && accept(c)))
            {
                if (c.Closest(origin).distance < radius + 1e-3f) continue;
                float? t = c is SphereCollider s ? CastSphere(origin, radius, direction, s) : March(origin, radius, direction, c, maxDistance, all);
                if (t is float d && d <= maxDistance && d < best)
                {
                    best = d;
                    var (point, normal, _) = c.Closest(origin + direction * d);
                    hit = new RaycastHit { collider = c, point = point, normal = normal, distance = d };
                }
            }
            return best < float.MaxValue;
        }

        static float? CastSphere(Vector3 o, float r, Vector3 dir, SphereCollider s)
        {
            Vector3 m = o - s.Centre;
            float R = r + s.WorldRadius, b = Vector3.Dot(m, dir), c = m.sqrMagnitude - R * R;
            if (b > 0) return null;
            float disc = b * b - c;
            if (disc < 0) return null;
            return Math.Max(0, -b - (float)Math.Sqrt(disc));
        }

        // Steps the sphere along the ray by its clearance until it touches the shape while moving
        // into it; a surface it slides along, or a seam of the floor, is passed over.
        static float? March(Vector3 o, float r, Vector3 dir, Collider c, float maxDistance, List<Collider> all)
        {
            float t = 0;
            for (int i = 0; i < 400 && t <= maxDistance; i++)
            {
                Vector3 p = o + dir * t;
                var (_, normal, distance) = c.Closest(p);
                float gap = distance - r;
                if (gap < 1e-4f && Vector3.Dot(dir, normal) < -1e-3f && !Seam(c, p, r, normal, all)) return t;
                t += Math.Max(gap, 1e-3f);
            }
            return null;
        }

        // The edge where two blocks of a floor meet is not felt by a ball rolling across it.
        static bool Seam(Collider other, Vector3 centre, float r, Vector3 outward, List<Collider> all)
        {
            Vector3 under = centre - new Vector3(0, r, 0);
            return other is BoxCollider && outward.y > 0.05f && all.Any(o => o != other && o is BoxCollider box && box.Carries(under));
        }

        static List<Collider> Colliders() => Engine.Scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.InScene).ToList();

        static List<Rigidbody> Bodies() => Engine.Scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => b.Dynamic).ToList();

        internal static void Simulate(float dt)
        {
            List<Collider> all = Colliders();
            List<Rigidbody> bodies = Bodies();
            var messages = new List<(GameObject to, string method, object arg)>();
            float fastest = bodies.Count == 0 ? 0 : bodies.Max(b => b.velocity.magnitude);
            int steps = Math.Clamp((int)Math.Ceiling(fastest * dt / 0.04f), 1, 60);
            float h = dt / steps;
            var solid = all.Where(c => !c.isTrigger && (c.body == null || c.body.detectCollisions)).ToList();
            // Only spheres on dynamic bodies take part in contacts. Two boxes, or a box and a
            // static sphere, never collide here as they would in Unity.
            var spheres = solid.OfType<SphereCollider>().Where(s => s.body != null && s.body.Dynamic).ToList();
            var others = solid.Where(c => !spheres.Contains(c)).ToList();
            for (int step = 0; step < steps; step++)
            {
                foreach (Rigidbody b in bodies)
                {
                    if (b.useGravity) b.velocity += gravity * h;
                    b.velocity *= 1f / (1f + h * b.drag);
                    b.angularVelocity *= 1f / (1f + h * b.angularDrag);
                    b.transform.position += b.velocity * h;
                    Vector3 w = b.angularVelocity;
                    if (!b.freezeRotation && w.sqrMagnitude > 1e-8f)
                        b.transform.rotation = Quaternion.AngleAxis(w.magnitude * h * Mathf.Rad2Deg, w) * b.transform.rotation;
                }
                // Pairs close enough to touch, then a few rounds of impulses over them.
                var pairs = new List<(SphereCollider, Collider)>();
                for (int i = 0; i < spheres.Count; i++)
                {
                    SphereCollider s = spheres[i];
                    Vector3 c = s.Centre;
                    float reach = s.WorldRadius + Slop;
                    for (int j = i + 1; j < spheres.Count; j++)
                    {
                        float both = reach + spheres[j].WorldRadius;
                        if ((spheres[j].Centre - c).sqrMagnitude < both * both) pairs.Add((s, spheres[j]));
                    }
                    foreach (Collider o in others)
                        if (o.Closest(c).distance < reach) pairs.Add((s, o));
                }
                var now = new HashSet<(Collider, Collider)>();
                resting.Clear();
                for (int pass = 0; pass < 4; pass++)
                    foreach (var (s, o) in pairs) Contact(s, o, h, pass == 0, now, messages, others);
                touching = now;
            }
            foreach (Rigidbody b in bodies)
            {
                if (b.angularVelocity.magnitude > b.maxAngularVelocity) b.angularVelocity = b.angularVelocity.normalized * b.maxAngularVelocity;
                if (b.velocity.magnitude < SleepSpeed && b.angularVelocity.magnitude < SleepSpin && resting.Contains(b))
                { b.velocity = Vector3.zero; b.angularVelocity = Vector3.zero; }
            }
            Triggers(all, messages);
            foreach (var (to, method, arg) in messages) Engine.Send(to, method, arg, false);
        }

        static void Contact(SphereCollider s, Collider other, float h, bool first, HashSet<(Collider, Collider)> now, List<(GameObject, string, object)> messages, List<Collider> others)
        {
            Rigidbody a = s.body, b = other.body != null && other.body.Dynamic ? other.body : null;
            float r = s.WorldRadius;
            var (point, outward, dist) = other.Closest(s.Centre);
            float gap = dist - r;
            if (gap > Slop) return;
            if (outward.y < 0.999f && Seam(other, s.Centre, r, outward, others)) return;
            Vector3 n = outward; // from the other shape toward the sphere
            if (first)
            {
                if (n.y > 0.99f) resting.Add(a);
                now.Add((s, other));
                if (!touching.Contains((s, other)))
                {
                    Vector3 vb = b?.velocity ?? Vector3.zero;
                    var contact = new[] { new ContactPoint { point = point } };
                    // Only OnCollisionEnter is sent. This stub never sends OnCollisionStay or
                    // OnCollisionExit, which Unity does.
                    messages.Add((s.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject, relativeVelocity = vb - a.velocity, contacts = contact }));
                    messages.Add((other.gameObject, "OnCollisionEnter", new Collision { gameObject = s.gameObject, relativeVelocity = a.velocity - vb, contacts = contact }));
                }
            }
            float ia = 1f / a.mass, ib = b == null ? 0 : 1f / b.mass;
            if (gap < 0)
            {
                Vector3 push = n * (-gap / (ia + ib));
                a.transform.position += push * ia;
                if (b != null) b.transform.position -= push * ib;
            }
            float rb = b?.Sphere?.WorldRadius ?? 0;
            Vector3 ra = -n * r, rbv = n * rb;
            Vector3 rel = a.GetPointVelocity(a.position + ra) - (b == null ? Vector3.zero : b.GetPointVelocity(b.position + rbv));
            float vn = Vector3.Dot(rel, n);
            if (vn >= 0) return;
            float e = -vn > BounceThreshold ? Math.Min(s.material.bounciness, other.material.bounciness) : 0;
            float jn = -(1 + e) * vn / (ia + ib);
            a.velocity += n * (jn * ia);
            if (b != null) b.velocity -= n * (jn * ib);
            // Friction toward rolling, no more than the surface allows.
            Vector3 rel2 = a.GetPointVelocity(a.position + ra) - (b == null ? Vector3.zero : b.GetPointVelocity(b.position + rbv));
            Vector3 vt = rel2 - n * Vector3.Dot(rel2, n);
            float slip = vt.magnitude;
            float mu = Math.Max(s.material.dynamicFriction, other.material.dynamicFriction);
            if (slip > 1e-6f)
            {
                Vector3 t = vt / slip;
                float ka = ia + (a.freezeRotation ? 0 : r * r * a.InverseInertia), kb = b == null ? 0 : ib + (b.freezeRotation ? 0 : rb * rb * b.InverseInertia);
                float jt = Math.Min(slip / (ka + kb), mu * jn);
                Vector3 impulse = -t * jt;
                a.velocity += impulse * ia;
                if (!a.freezeRotation) a.angularVelocity += Vector3.Cross(ra, impulse) * a.InverseInertia;
                if (b != null)
                {
                    b.velocity -= impulse * ib;
                    if (!b.freezeRotation) b.angularVelocity += Vector3.Cross(rbv, -impulse) * b.InverseInertia;
                }
            }
            // Rolling resistance of a ball resting on a surface below it.
            if (b == null && n.y > 0.7f)
            {
                Vector3 flat = new Vector3(a.velocity.x, 0, a.velocity.z);
                float loss = RollingResistance * -gravity.y * h;
                a.velocity -= flat.magnitude > loss ? flat.normalized * loss : flat;
            }
        }

        static void Triggers(List<Collider> all, List<(GameObject, string, object)> messages)
        {
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in all.Where(c => c.isTrigger))
                foreach (Collider o in all.Where(c => c != t && c.gameObject != t.gameObject && !(c.isTrigger && c.GetHashCode() < t.GetHashCode())))
                {
                    // Only overlaps with a sphere on one side are seen, and no Rigidbody is
                    // needed. Unity sends trigger messages only when a Rigidbody is involved, and
                    // also sends OnTriggerExit, which never comes here.
                    bool overlap = t is SphereCollider ts ? o.Closest(ts.Centre).distance < ts.WorldRadius
                        : o is SphereCollider os && t.Closest(os.Centre).distance < os.WorldRadius;
                    if (!overlap) continue;
                    now.Add((t, o));
                    string method = overlapping.Contains((t, o)) ? "OnTriggerStay" : "OnTriggerEnter";
                    messages.Add((t.gameObject, method, o));
                    messages.Add((o.gameObject, method, t));
                }
            overlapping = now;
        }
    }
}
