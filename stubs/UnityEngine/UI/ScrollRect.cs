// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): keeps its content and velocity; nothing is dragged or scrolled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;

        private Vector2 mVelocity;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public Vector2 velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; }
        }
    }
}
