// Stand-in for Unity's physics, kept plain: a Rigidbody moves by its velocity, overlapping collider bounds raise
// trigger/collision messages, and rays hit box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        internal bool m_Sleeping;
        public bool IsSleeping() { return m_Sleeping; }
        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// This stub moves the transform at once, whereas Unity applies MovePosition during the
        /// next physics step and honours the body's interpolation setting.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// CapsuleCollider and MeshCollider do not override this, so their bounds are a box the
        /// size of the transform's scale. Rotation is ignored for every collider here. Unity's
        /// bounds enclose the real, rotated shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                float r = radius * Math.Max(s.x, Math.Max(s.y, s.z)) * 2f;
                return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        // as Unity's: the other body's object (the car that the collider is part of), else the collider's own
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + m_Direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();
        internal static void Clear() { s_Contacts.Clear(); }

        static bool Live(Component c) { return !c.m_Destroyed && c.m_GameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Scene.s_Rigidbodies.ToArray())
            {
                if (!Live(rb) || rb.isKinematic || rb.m_Sleeping) continue;
                // Only velocity and angular velocity move a body here. useGravity, drag and
                // angularDrag have no effect, and bodies pass through each other. Unity's step
                // applies gravity and drag and resolves collisions.
                if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
                float w = rb.angularVelocity.magnitude;
                if (w > 1e-6f && !rb.freezeRotation) rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
        }

        // Once a frame: pairs of overlapping colliders (at least one with a Rigidbody) raise Enter/Stay/Exit.
        internal static void DetectContacts()
        {
            var all = new List<Collider>();
            foreach (Collider c in Scene.s_Colliders) if (c.enabled && Live(c)) all.Add(c);
            var now = new HashSet<(Collider, Collider)>();
            var bodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in all) bodies[c] = c.attachedRigidbody;
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody ra = bodies[all[i]];
                if (ra == null) continue;
                Bounds ba = all[i].bounds;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j) continue;
                    Rigidbody rb = bodies[all[j]];
                    // Pairs come only from overlapping axis-aligned bounds, and a kinematic body
                    // counts like any other. Unity tests the actual collider shapes and sends no
                    // collision messages between two kinematic bodies, or between a kinematic body
                    // and a static collider.
                    if (rb != null && j < i) continue;
                    if (ReferenceEquals(ra, rb)) continue;
                    if (!ba.Intersects(all[j].bounds)) continue;
                    var key = all[i].GetInstanceID() < all[j].GetInstanceID() ? (all[i], all[j]) : (all[j], all[i]);
                    now.Add(key);
                }
            }
            var events = new List<((Collider, Collider), string)>();
            foreach (var p in now) events.Add((p, s_Contacts.Contains(p) ? "Stay" : "Enter"));
            foreach (var p in s_Contacts) if (!now.Contains(p) && !p.Item1.m_Destroyed && !p.Item2.m_Destroyed) events.Add((p, "Exit"));
            s_Contacts = now;
            foreach (var ev in events)
            {
                Collider a = ev.Item1.Item1, b = ev.Item1.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    Raise(a, "OnTrigger" + ev.Item2, b);
                    Raise(b, "OnTrigger" + ev.Item2, a);
                }
                else
                {
                    Raise(a, "OnCollision" + ev.Item2, MakeCollision(a, b));
                    Raise(b, "OnCollision" + ev.Item2, MakeCollision(b, a));
                }
            }
        }

        static Collision MakeCollision(Collider self, Collider other)
        {
            Bounds bs = self.bounds, bo = other.bounds;
            Vector3 d = bs.center - bo.center;
            Vector3 n = Math.Abs(d.x) >= Math.Abs(d.y) && Math.Abs(d.x) >= Math.Abs(d.z) ? new Vector3(Math.Sign(d.x), 0, 0)
                : Math.Abs(d.y) >= Math.Abs(d.z) ? new Vector3(0, Math.Sign(d.y), 0) : new Vector3(0, 0, Math.Sign(d.z));
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 rel = (rs != null ? rs.velocity : Vector3.zero) - (ro != null ? ro.velocity : Vector3.zero);
            var cp = new ContactPoint { point = (bs.center + bo.center) * 0.5f, normal = n, thisCollider = self, otherCollider = other };
            // Each Collision holds one contact at the midpoint of the two bounds centres, with an
            // axis-aligned normal. Unity reports contact points computed from the actual collider
            // shapes.
            return new Collision { collider = other, rigidbody = ro, relativeVelocity = rel, contacts = new[] { cp } };
        }

        static void Raise(Collider target, string message, object arg)
        {
            if (target.m_Destroyed) return;
            var gos = new List<GameObject> { target.gameObject };
            Rigidbody rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) gos.Add(rb.gameObject);
            foreach (GameObject go in gos)
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                    {
                        object r = Messages.CallWithArg(mb, message, arg, true);
                        if (r is System.Collections.IEnumerator e) Coroutines.Start(mb, e, message);
                    }
        }

        // ---- raycasts against box colliders ----
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, out _, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, float maxDistance) { return Cast(ray.origin, ray.direction, out _, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray) { return Cast(ray.origin, ray.direction, out _, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(origin, direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Cast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(origin, direction, out _, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(origin, direction, out _, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Cast(origin, direction, out _, float.PositiveInfinity, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return CastAll(ray.origin, ray.direction, maxDistance, layerMask).ToArray(); }
        public static RaycastHit[] RaycastAll(Ray ray) { return CastAll(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers).ToArray(); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return CastAll(origin, direction, maxDistance, layerMask).ToArray(); }

        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            bool any = false;
            foreach (RaycastHit h in CastAll(origin, direction, maxDistance, layerMask))
                if (!any || h.distance < hit.distance) { hit = h; any = true; }
            return any;
        }

        static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return hits;
            foreach (Collider c in Scene.s_Colliders.ToArray())
            {
                // Only BoxColliders can be hit, and they are tested as unrotated boxes. Unity's
                // raycasts hit every collider type against its real oriented shape.
                if (!(c is BoxCollider) || !c.enabled || !Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (RayBox(origin, dir, b, out float dist, out Vector3 normal) && dist <= maxDistance)
                    hits.Add(new RaycastHit { point = origin + dir * dist, normal = normal, distance = dist, collider = c });
            }
            return hits;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float tEnter, out Vector3 normal)
        {
            tEnter = 0f; normal = Vector3.zero;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 mn = b.min, mx = b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = o[axis], da = d[axis];
                if (Math.Abs(da) < 1e-9f) { if (oa < mn[axis] || oa > mx[axis]) return false; continue; }
                float t1 = (mn[axis] - oa) / da, t2 = (mx[axis] - oa) / da;
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[axis] = sign; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            // An origin inside the box counts as a hit at distance 0. Unity's raycasts do not
            // detect a collider that contains the ray's origin.
            if (tmin < 0f) { tEnter = 0f; normal = -d; return true; }
            tEnter = tmin;
            return true;
        }
    }
}
