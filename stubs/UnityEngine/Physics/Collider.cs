// Stand-in for UnityEngine.Collider (Unity engine): a shape on a GameObject for overlap messages and Collider.Raycast; a bare Collider is a point.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private PhysicMaterial mMaterial;

        public Collider()
        {
            PhysicsWorld.EnsureHooked();
        }

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // Unity hands out the collider's own copy of its material; this one is made on first use with Unity's defaults.
        public PhysicMaterial material
        {
            get
            {
                if (mMaterial == null)
                {
                    mMaterial = new PhysicMaterial();
                }
                return mMaterial;
            }
            set { mMaterial = value; }
        }

        // The world axis-aligned box around the collider.
        public Bounds bounds
        {
            get
            {
                Vector3 min;
                Vector3 max;
                GetWorldBox(out min, out max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // As in Unity, a ray that starts inside the collider does not hit it.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = ray.direction;
            float len = dir.magnitude;
            if (len < 1e-12f)
            {
                return false;
            }
            dir = dir / len;
            float distance;
            Vector3 normal;
            if (!RaycastShape(ray.origin, dir, out distance, out normal) || distance > maxDistance)
            {
                return false;
            }
            hitInfo.point = ray.origin + dir * distance;
            hitInfo.normal = normal;
            hitInfo.distance = distance;
            hitInfo.collider = this;
            return true;
        }

        // The Rigidbody on this GameObject or the nearest parent, as Unity attaches it.
        internal Rigidbody FindRigidbody()
        {
            Transform t = transform;
            while (t != null)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    return rb;
                }
                t = t.parent;
            }
            return null;
        }

        internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            min = transform.position;
            max = min;
        }

        // Closest point of the shape to p, in world space (p itself when inside).
        internal virtual Vector3 ClosestWorldPoint(Vector3 p)
        {
            Vector3 min;
            Vector3 max;
            GetWorldBox(out min, out max);
            return ClampToBox(p, min, max);
        }

        // Distance along a unit direction to where the ray enters the shape; false when it misses or starts inside.
        internal virtual bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Vector3 min;
            Vector3 max;
            GetWorldBox(out min, out max);
            return RaycastBox(origin, dir, min, max, out distance, out normal);
        }

        internal static Vector3 ClampToBox(Vector3 p, Vector3 min, Vector3 max)
        {
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }

        // Slab test of a ray against an axis-aligned box; normal is the entered face's outward axis.
        internal static bool RaycastBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int a = 0; a < 3; a++)
            {
                if (Math.Abs(d[a]) < 1e-12f)
                {
                    if (o[a] < lo[a] || o[a] > hi[a])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[a] - o[a]) / d[a];
                float t2 = (hi[a] - o[a]) / d[a];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    axis = a;
                    sign = d[a] > 0f ? -1f : 1f;
                }
                if (t2 < tExit)
                {
                    tExit = t2;
                }
            }
            if (axis < 0 || tEnter > tExit || tEnter < 0f)
            {
                return false;
            }
            distance = tEnter;
            normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            return true;
        }
    }
}
