// Stand-in for UnityEngine colliders and Physics raycasts (engine stand-in, not Unity): rays tested against axis-aligned boxes and spheres, no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider hitCollider;

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get { return hitCollider; } }

        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public abstract class Collider : Component
    {
        bool enabledValue = true;

        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

        public bool isTrigger { get; set; }

        // The collider's world bounds: its local shape moved and scaled by the transform, kept axis-aligned.
        public Bounds bounds
        {
            get
            {
                LocalBox(out Vector3 center, out Vector3 size);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }

        internal abstract void LocalBox(out Vector3 center, out Vector3 size);

        /// <summary>
        /// Box, capsule and mesh colliders are hit on the axis-aligned box of their world bounds,
        /// so rotation, a capsule's rounded ends and a mesh's triangles play no part, unlike
        /// Unity's exact shapes.
        /// </summary>
        internal virtual bool Test(Ray ray, float maxDistance, out RaycastHit hit) { return Physics.RayBox(ray, bounds, maxDistance, this, out hit); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return enabledValue && gameObject.activeInHierarchy && Test(ray, maxDistance, out hitInfo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * radius * 2f; }

        internal override bool Test(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - r * r;
            float disc = b * b - q;
            if (disc < 0f) return false;
            float t = -b - Mathf.Sqrt(disc);
            // A ray whose origin is inside the sphere hits at distance 0 here, while Unity's
            // raycasts do not detect a collider the ray starts inside; a sphere wholly behind the
            // origin gives -1 and misses.
            if (t < 0f) t = q <= 0f ? 0f : -1f;
            if (t < 0f || t > maxDistance) return false;
            Vector3 p = ray.GetPoint(t);
            hit = new RaycastHit { hitCollider = this, point = p, distance = t, normal = (p - c).normalized };
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public int direction { get; set; } = 1;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = radius * 2f, h = Mathf.Max(height, d);
            s = new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
        }
    }

    // Tested against its mesh's bounds.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public bool convex { get; set; }

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            Mesh m = sharedMesh;
            if (m == null && gameObject.GetComponentNoCreate(typeof(MeshFilter)) is MeshFilter f) m = f.sharedMesh;
            c = m != null ? m.bounds.center : Vector3.zero;
            s = m != null ? m.bounds.size : Vector3.zero;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int AllLayers = ~0;

        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction), out _, Mathf.Infinity, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(new Ray(origin, direction), out _, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out _, maxDistance, layerMask); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }

        public static bool Raycast(Ray ray) { return Raycast(ray, out _, Mathf.Infinity, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray, out _, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray, out _, maxDistance, layerMask); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return RaycastAll(new Ray(origin, direction), maxDistance, layerMask); }

        // Every enabled collider on an active object in a layer of the mask, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Test(ray, maxDistance, out RaycastHit hit)) hits.Add(hit);
            }
            // Sorted by distance here, while Unity gives RaycastAll hits in no guaranteed order.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Slab test of a ray against an axis-aligned box; a ray starting inside hits at distance 0.
        internal static bool RayBox(Ray ray, Bounds box, float maxDistance, Collider c, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // tMin starts at 0, so a box containing the origin is reported as hit at distance 0,
            // which Unity's raycasts would not report.
            float tMin = 0f, tMax = maxDistance;
            int axis = -1;
            float sign = 0f;
            Vector3 ro = ray.origin, rd = ray.direction, bmin = box.min, bmax = box.max;
            float[] os = { ro.x, ro.y, ro.z }, ds = { rd.x, rd.y, rd.z }, los = { bmin.x, bmin.y, bmin.z }, his = { bmax.x, bmax.y, bmax.z };
            for (int i = 0; i < 3; i++)
            {
                float o = os[i], d = ds[i], lo = los[i], hi = his[i];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
                if (near > tMin) { tMin = near; axis = i; sign = d > 0f ? -1f : 1f; }
                tMax = Mathf.Min(tMax, far);
                if (tMin > tMax) return false;
            }
            Vector3 normal = axis < 0 ? -rd : new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            hit = new RaycastHit { hitCollider = c, point = ray.GetPoint(tMin), distance = tMin, normal = normal };
            return true;
        }
    }
}
