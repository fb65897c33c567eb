// Stand-in for UnityEngine.Collision (Unity engine): the other collider of a collision message and where they touched.
namespace UnityEngine
{
    public class Collision
    {
        private readonly Collider mOther;

        internal Collision(Collider other, ContactPoint[] contacts)
        {
            mOther = other;
            this.contacts = contacts;
        }

        public GameObject gameObject
        {
            get { return mOther != null ? mOther.gameObject : null; }
        }

        public ContactPoint[] contacts { get; }
    }
}
