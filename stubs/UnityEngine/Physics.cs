// Engine stand-in: colliders, rigidbodies and the physics step. Box colliders are world-space boxes
// (their rotated corners' bounds), capsules and spheres are segments with a radius. Each frame moves
// rigidbodies by their velocity and sends OnTriggerEnter/Stay/Exit for overlapping pairs where one is a
// trigger and one has a rigidbody, as Unity does; Raycast honours layer masks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual void Shape(out Vector3 a, out Vector3 b, out float radius, out Vector3 min, out Vector3 max)
        {
            a = b = transform.position; radius = 0; min = max = a;
        }
        internal bool IsBox { get { return this is BoxCollider; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Unlike Unity, which tests a box in its own orientation, a rotated box here fills the
        /// world-axis bounds of its eight corners. It can therefore reach further than the real
        /// collider, and the raycast and overlap tests below use only these bounds.
        /// </summary>
        internal override void Shape(out Vector3 a, out Vector3 b, out float radius, out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3(size.x * ((i & 1) == 0 ? -0.5f : 0.5f),
                    size.y * ((i & 2) == 0 ? -0.5f : 0.5f), size.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                Vector3 w = t.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
            a = b = (min + max) / 2; radius = 0;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 e = new Vector3(r, r, r);
            min = a - e; max = a + e;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public int direction = 1;

        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float axisScale = Math.Abs(direction == 0 ? s.x : direction == 1 ? s.y : s.z);
            float radial = direction == 0 ? Math.Max(Math.Abs(s.y), Math.Abs(s.z))
                : direction == 1 ? Math.Max(Math.Abs(s.x), Math.Abs(s.z)) : Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            r = radius * radial;
            float half = Math.Max(0, height * axisScale / 2 - r);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
            Vector3 c = transform.TransformPoint(center);
            Vector3 d = transform.TransformDirection(axis) * half;
            a = c - d; b = c + d;
            Vector3 e = new Vector3(r, r, r);
            min = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)) - e;
            max = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)) + e;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public static class Physics
    {
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        static readonly Dictionary<Collider, int> ids = new Dictionary<Collider, int>();
        static int nextId;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, distance, layerMask, out hitInfo);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            RaycastHit hit;
            return Cast(origin, direction, distance, layerMask, out hit);
        }

        static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in World.Objects())
                if (go.activeSelf)
                    foreach (Component c in go.components)
                    {
                        Collider col = c as Collider;
                        if (col != null && col.enabled && !col.destroyed) yield return col;
                    }
        }

        static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = distance;
            Collider found = null;
            foreach (Collider c in Colliders())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Vector3 a, b, min, max; float r;
                c.Shape(out a, out b, out r, out min, out max);
                float t = c.IsBox ? RayBox(origin, dir, min, max) : RayCapsule(origin, dir, a, b, r);
                if (t >= 0 && t <= best) { best = t; found = c; }
            }
            if (found == null) return false;
            // Only point and transform are set; Unity also fills distance, normal and collider.
            hit.point = origin + dir * best;
            hit.transform = found.transform;
            return true;
        }

        static float RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z) return -1;
            float tmin = 0, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        static float RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r)
        {
            // Marches along the ray to the first point within r of the segment; a ray that starts
            // inside a collider does not hit it, as in Unity.
            if (Distance(o, a, b) <= r) return -1;
            float t = 0, step = Math.Max(r / 4, 0.05f);
            // Marching gives up 2000 units out, so a sphere or capsule further along the ray is
            // missed, unlike Unity, where the only limit is the distance passed in.
            float limit = 2000;
            while (t < limit)
            {
                float dist = Distance(o + d * t, a, b);
                if (dist <= r) return t;
                t += Math.Max(step, dist - r);
            }
            return -1;
        }

        static Vector3 Closest(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-9f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
            return a + ab * t;
        }
        static float Distance(Vector3 p, Vector3 a, Vector3 b) { return (p - Closest(p, a, b)).magnitude; }

        static Vector3 ClampToBox(Vector3 p, Vector3 min, Vector3 max)
        {
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        static bool Overlap(Collider c1, Collider c2)
        {
            Vector3 a1, b1, min1, max1, a2, b2, min2, max2; float r1, r2;
            c1.Shape(out a1, out b1, out r1, out min1, out max1);
            c2.Shape(out a2, out b2, out r2, out min2, out max2);
            if (min1.x > max2.x || min2.x > max1.x || min1.y > max2.y || min2.y > max1.y || min1.z > max2.z || min2.z > max1.z)
                return false;
            if (c1.IsBox && c2.IsBox) return true;
            if (c1.IsBox || c2.IsBox)
            {
                Vector3 a = c1.IsBox ? a2 : a1, b = c1.IsBox ? b2 : b1, min = c1.IsBox ? min1 : min2, max = c1.IsBox ? max1 : max2;
                float r = c1.IsBox ? r2 : r1;
                // Box against sphere or capsule checks nine points spaced along the segment, so a
                // thin box lying between two of them can be missed; Unity tests the shapes
                // exactly.
                for (int i = 0; i <= 8; i++)
                {
                    Vector3 p = Vector3.Lerp(a, b, i / 8f);
                    if ((p - ClampToBox(p, min, max)).magnitude <= r) return true;
                }
                return false;
            }
            return SegmentDistance(a1, b1, a2, b2) <= r1 + r2;
        }

        static float SegmentDistance(Vector3 a1, Vector3 b1, Vector3 a2, Vector3 b2)
        {
            float best = float.MaxValue;
            for (int i = 0; i <= 8; i++)
            {
                best = Math.Min(best, Distance(Vector3.Lerp(a1, b1, i / 8f), a2, b2));
                best = Math.Min(best, Distance(Vector3.Lerp(a2, b2, i / 8f), a1, b1));
            }
            return best;
        }

        static int Id(Collider c)
        {
            int id;
            if (!ids.TryGetValue(c, out id)) { id = ++nextId; ids[c] = id; }
            return id;
        }

        internal static void Forget(Component c)
        {
            Collider col = c as Collider;
            if (col != null) ids.Remove(col);
        }

        /// <summary>The rigidbody a collider belongs to: its own object's or the nearest parent's.</summary>
        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in World.Objects())
            {
                if (!go.activeSelf) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                // Unlike Unity, there is no gravity, drag, collision response or fixed timestep: a
                // non-kinematic body only moves by its velocity times the frame's scaled dt.
                if (rb != null && !rb.isKinematic && dt > 0) go.transform.position += rb.velocity * dt;
            }
            List<Collider> list = new List<Collider>(Colliders());
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    Collider x = list[i], y = list[j];
                    // Pairs where neither collider is a trigger are skipped, so unlike Unity solid
                    // colliders never push apart and no OnCollisionEnter, Stay or Exit is sent.
                    if (!x.isTrigger && !y.isTrigger) continue;
                    Rigidbody bx = Body(x), by = Body(y);
                    if (x.gameObject == y.gameObject || (bx != null && bx == by)) continue;
                    if (bx == null && by == null) continue;
                    if (!Overlap(x, y)) continue;
                    int ix = Id(x), iy = Id(y);
                    long key = ix < iy ? ((long)ix << 32) | (uint)iy : ((long)iy << 32) | (uint)ix;
                    now.Add(key);
                    pairs[key] = new KeyValuePair<Collider, Collider>(x, y);
                    string message = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
                    Notify(x, y, message);
                }
            foreach (long key in touching)
            {
                if (now.Contains(key)) continue;
                KeyValuePair<Collider, Collider> p;
                if (pairs.TryGetValue(key, out p))
                {
                    if (!p.Key.destroyed && !p.Value.destroyed) Notify(p.Key, p.Value, "OnTriggerExit");
                    pairs.Remove(key);
                }
            }
            touching = now;
        }

        static void Notify(Collider x, Collider y, string message)
        {
            Deliver(x.gameObject, y, message);
            Deliver(y.gameObject, x, message);
        }

        static void Deliver(GameObject go, Collider other, string message)
        {
            if (go.destroyed || !go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                // As in Unity, trigger messages reach disabled scripts too.
                if (mb == null || mb.destroyed) continue;
                System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), message);
                if (m != null) Messages.Invoke(mb, m, other, true);
            }
        }

        internal static void Reset() { touching.Clear(); pairs.Clear(); ids.Clear(); }
    }
}
