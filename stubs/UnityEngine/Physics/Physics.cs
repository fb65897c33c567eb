// Stand-in for UnityEngine.Physics (Unity engine): the gravity that the fixed step applies to rigidbodies.
namespace UnityEngine
{
    public static class Physics
    {
        internal static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get; set; } = DefaultGravity;
    }
}
