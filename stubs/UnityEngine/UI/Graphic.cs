// Stand-in for UnityEngine.UI.Graphic (Unity UI): base of the drawn UI elements; keeps color and raycastTarget, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color mColor = Color.white;
        private bool mRaycastTarget = true;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        public virtual bool raycastTarget
        {
            get { return mRaycastTarget; }
            set { mRaycastTarget = value; }
        }

        // Nothing is laid out by pixel size here, so the rect is left as it is.
        public virtual void SetNativeSize()
        {
        }
    }
}
