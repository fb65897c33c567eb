// Stand-in for UnityEngine.BoxCollider (Unity engine): a box given by center and size in the transform's local space.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        private void GetLocalBox(out Vector3 min, out Vector3 max)
        {
            Vector3 half = size * 0.5f;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            min = center - half;
            max = center + half;
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 lo;
            Vector3 hi;
            GetLocalBox(out lo, out hi);
            Transform t = transform;
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
                Vector3 w = t.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        // The box turns and scales with its transform: the point is clamped in local space.
        internal override Vector3 ClosestWorldPoint(Vector3 p)
        {
            Vector3 lo;
            Vector3 hi;
            GetLocalBox(out lo, out hi);
            Transform t = transform;
            return t.TransformPoint(ClampToBox(t.InverseTransformPoint(p), lo, hi));
        }

        // The ray is taken into local space; a unit world direction keeps the ray parameter equal to world distance.
        internal override bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Vector3 lo;
            Vector3 hi;
            GetLocalBox(out lo, out hi);
            Transform t = transform;
            Vector3 localOrigin = t.InverseTransformPoint(origin);
            Vector3 localDir = t.InverseTransformPoint(origin + dir) - localOrigin;
            Vector3 localNormal;
            if (!RaycastBox(localOrigin, localDir, lo, hi, out distance, out localNormal))
            {
                normal = Vector3.zero;
                return false;
            }
            normal = (t.rotation * localNormal).normalized;
            return true;
        }
    }
}
