// Stand-in for UnityEngine.ContactPoint (Unity engine): where two colliders touched.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point)
        {
            this.point = point;
        }

        public Vector3 point { get; }
    }
}
