// Part of the plain stand-in for the Unity engine (Unity can't run here): simple box physics in one place.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Only stored: Step never turns a body by it, while Unity rotates non-kinematic bodies by
        /// their angular velocity.
        /// </summary>
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool detectCollisions = true;
        public RigidbodyConstraints constraints;
        Vector3 force;

        public void AddForce(Vector3 f) { force += f; }

        internal Vector3 TakeForce() { Vector3 f = force; force = Vector3.zero; return f; }

        internal bool Frozen(int axis)
        {
            return (constraints & (RigidbodyConstraints)(2 << axis)) != 0;
        }
    }

    public abstract class Collider : Component
    {
        bool isEnabled = true;
        public bool isTrigger;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public abstract Bounds bounds { get; }

        // Counts for contacts and rays: enabled, active, and its body (if any) detects collisions.
        internal virtual bool Counts()
        {
            if (!isEnabled || this == null || !gameObject.activeInHierarchy) return false;
            Rigidbody rb = attachedRigidbody;
            return rb == null || rb.detectCollisions;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box stays axis-aligned and keeps its local size whatever the transform's rotation
        /// and scale. Unity's bounds enclose the rotated and scaled box in world space.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), size); } }
    }

    // Exists as a type; collides with nothing.
    public class MeshCollider : Collider
    {
        public override Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal override bool Counts() { return false; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
        public static Vector3 gravity = defaultGravity;

        // A contact between two colliders; equal regardless of order, by reference.
        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public bool trigger;
            public Vector3 point;
            public bool Equals(Pair o)
            {
                return trigger == o.trigger && ((ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)));
            }
            public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        struct Entry
        {
            public Collider col;
            public Rigidbody rb;
            public Vector3 min, max;
        }

        static HashSet<Pair> contacts = new HashSet<Pair>();
        static readonly HashSet<Pair> ignored = new HashSet<Pair>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            Pair p = new Pair { a = a, b = b };
            if (ignore) ignored.Add(p); else ignored.Remove(p);
        }

        internal static void Reset()
        {
            gravity = defaultGravity;
            contacts = new HashSet<Pair>();
            ignored.Clear();
        }

        static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

        static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static Vector3 Unit(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }
        static Vector3 Axis(Vector3 v, int i) { return Unit(i) * C(v, i); }
        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

        static List<Entry> Counted()
        {
            List<Entry> list = new List<Entry>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.Counts()) continue;
                Bounds b = c.bounds;
                list.Add(new Entry { col = c, rb = c.attachedRigidbody, min = b.min, max = b.max });
            }
            return list;
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        internal static void Step(float dt)
        {
            // Bodies: gravity, forces, then motion by velocity on the axes not frozen.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                Vector3 f = rb.TakeForce();
                if (rb.isKinematic) continue;
                Vector3 v = rb.velocity;
                if (rb.useGravity) v += gravity * dt;
                v += f / rb.mass * dt;
                v *= Mathf.Max(0f, 1f - rb.drag * dt);
                for (int i = 0; i < 3; i++)
                    if (rb.Frozen(i)) v -= Axis(v, i);
                rb.velocity = v;
                if (v.sqrMagnitude > 0f) rb.transform.position += v * dt;
            }

            // Contacts between overlapping counted colliders.
            List<Entry> all = Counted();
            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> pushes = new List<Pair>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Entry a = all[i], b = all[j];
                    if (a.rb == null && b.rb == null) continue;
                    if (ReferenceEquals(a.rb, b.rb)) continue;
                    if (!Overlap(a.min, a.max, b.min, b.max)) continue;
                    Pair p = new Pair { a = a.col, b = b.col };
                    if (ignored.Contains(p)) continue;
                    p.point = (Max(a.min, b.min) + Min(a.max, b.max)) * 0.5f;
                    // Only a dynamic body meeting a non-dynamic one is pushed apart. Two
                    // overlapping dynamic bodies get collision messages here but stay inside each
                    // other, whereas Unity's solver separates them.
                    if (a.col.isTrigger || b.col.isTrigger) p.trigger = true;
                    else if (!Dynamic(a.rb) && !Dynamic(b.rb)) continue;
                    else if (Dynamic(a.rb) != Dynamic(b.rb)) pushes.Add(p);
                    now.Add(p);
                }

            foreach (Pair p in pushes) PushOut(p, dt);

            HashSet<Pair> before = contacts;
            contacts = now;
            // Ends: a contact gone while both colliders still count (Unity sends no exit for a disabled one).
            foreach (Pair p in new List<Pair>(before))
                if (!now.Contains(p) && p.a.Counts() && p.b.Counts())
                    Deliver(p, p.trigger ? "OnTriggerExit" : "OnCollisionExit");
            // Stay is sent only for collisions, so OnTriggerStay never arrives here, while Unity
            // sends it every physics step that a trigger contact lasts.
            foreach (Pair p in new List<Pair>(now))
            {
                if (!before.Contains(p)) Deliver(p, p.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                else if (!p.trigger) Deliver(p, "OnCollisionStay");
            }
        }

        // Pushes the non-kinematic body out of the solid along the axis of least overlap (not a frozen one). A body
        // resting on it with no rotation constraint settles back to level pitch and roll, keeping its heading.
        static void PushOut(Pair p, float dt)
        {
            Collider body = Dynamic(p.a.attachedRigidbody) ? p.a : p.b;
            Collider solid = body == p.a ? p.b : p.a;
            Rigidbody rb = body.attachedRigidbody;
            Bounds bb = body.bounds, sb = solid.bounds;
            Vector3 bmin = bb.min, bmax = bb.max, smin = sb.min, smax = sb.max;
            if (!Overlap(bmin, bmax, smin, smax)) return;
            int axis = -1;
            float best = float.MaxValue, move = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (rb.Frozen(i)) continue;
                float d = C(bb.center, i) >= C(sb.center, i) ? C(smax, i) - C(bmin, i) : C(smin, i) - C(bmax, i);
                if (Math.Abs(d) < best) { best = Math.Abs(d); axis = i; move = d; }
            }
            if (axis < 0) return;
            rb.transform.position += Unit(axis) * move;
            rb.velocity -= Axis(rb.velocity, axis);
            if (axis != 1 || move <= 0f || (rb.constraints & RigidbodyConstraints.FreezeRotation) != 0) return;
            Vector3 e = rb.transform.eulerAngles;
            rb.transform.eulerAngles = new Vector3(Mathf.LerpAngle(e.x, 0f, 4f * dt), e.y, Mathf.LerpAngle(e.z, 0f, 4f * dt));
        }

        static void Deliver(Pair p, string method)
        {
            Send(p.a, p.b, method, p);
            Send(p.b, p.a, method, p);
        }

        // To the collider's object and, if different, its body's object; each given the other collider.
        static void Send(Collider to, Collider other, string method, Pair p)
        {
            if (to == null || other == null) return;
            object arg = other;
            if (!p.trigger)
                arg = new Collision { collider = other, gameObject = other.gameObject, transform = other.transform, contacts = new[] { new ContactPoint { point = p.point } } };
            GameObject go = to.gameObject;
            Rigidbody rb = to.attachedRigidbody;
            GameObject bodyGo = rb != null ? rb.gameObject : null;
            if (go != null && go.activeInHierarchy) Host.Send(go, method, arg, true);
            if (bodyGo != null && !ReferenceEquals(bodyGo, go) && bodyGo.activeInHierarchy) Host.Send(bodyGo, method, arg, true);
        }

        // Nearest counted box along the ray, skipping boxes that contain the origin.
        internal static Collider Cast(Vector3 origin, Vector3 direction, float maxDistance, bool solidOnly)
        {
            Vector3 d = direction.normalized;
            Collider hit = null;
            float nearest = maxDistance;
            foreach (Entry e in Counted())
            {
                if (solidOnly && e.col.isTrigger) continue;
                if (new Bounds((e.min + e.max) * 0.5f, e.max - e.min).Contains(origin)) continue;
                float tmin = 0f, tmax = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = C(origin, i), di = C(d, i), lo = C(e.min, i), hi = C(e.max, i);
                    if (Math.Abs(di) < 1e-8f)
                    {
                        if (o < lo || o > hi) miss = true;
                        continue;
                    }
                    float t1 = (lo - o) / di, t2 = (hi - o) / di;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    if (tmin > tmax) miss = true;
                }
                if (!miss && tmin <= nearest) { nearest = tmin; hit = e.col; }
            }
            return hit;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            return Cast(origin, direction, maxDistance, false) != null;
        }
    }
}
