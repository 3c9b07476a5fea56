// Stand-in for Unity's colliders, RaycastHit and Physics.Raycast: only the members this project calls.
// No physics engine: a ray is tested against each enabled collider's world bounds (an axis-aligned box).
using System;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public partial struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// A collider type with no override, such as CapsuleCollider or CharacterController, is a
        /// unit box here whatever its shape settings, whereas Unity's bounds follow the collider's
        /// shape.
        /// </summary>
        protected virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                var lb = LocalBounds;
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(lb.center), Vector3.Scale(lb.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var b = bounds;
            float tMin = 0f, tMax = maxDistance;
            // The normal is that of the box face the ray enters through (against the ray when it starts inside).
            Vector3 normal = -ray.direction;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (Math.Min(t1, t2) > tMin) { tMin = Math.Min(t1, t2); normal = Vector3.zero; normal[i] = -Math.Sign(d); }
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts do not report colliders that contain the ray's origin.
            hitInfo = new RaycastHit { point = ray.GetPoint(tMin), normal = normal, distance = tMin, collider = this };
            return true;
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        protected override Bounds LocalBounds => new Bounds(center, size);
    }

    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        protected override Bounds LocalBounds => sharedMesh != null ? sharedMesh.bounds : new Bounds();
    }

    public partial class CapsuleCollider : Collider { }
    public partial class CharacterController : Collider { }
    public partial class Collider2D : Behaviour { }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool any = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out var h, maxDistance) && (!any || h.distance < hitInfo.distance))
                { hitInfo = h; any = true; }
            return any;
        }
    }
}
