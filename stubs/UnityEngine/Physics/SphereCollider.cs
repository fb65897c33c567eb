// Stand-in for UnityEngine.SphereCollider (Unity engine): a sphere given by center and radius, scaled by the largest axis of the transform.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 e = new Vector3(r, r, r);
            min = c - e;
            max = c + e;
        }

        internal override Vector3 ClosestWorldPoint(Vector3 p)
        {
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 d = p - c;
            float len = d.magnitude;
            if (len <= r)
            {
                return p;
            }
            return c + d * (r / len);
        }

        internal override bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 oc = origin - c;
            float cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f)
            {
                return false;
            }
            float b = Vector3.Dot(oc, dir);
            float disc = b * b - cc;
            if (b > 0f || disc < 0f)
            {
                return false;
            }
            distance = -b - (float)Math.Sqrt(disc);
            normal = (origin + dir * distance - c).normalized;
            return true;
        }
    }
}
