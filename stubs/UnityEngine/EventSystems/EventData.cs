// Stand-in for UnityEngine.EventSystems event data (Unity UI): BaseEventData, PointerEventData and RaycastResult keep their values.
using System;

namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual bool used
        {
            get { return m_Used; }
        }

        public virtual void Use()
        {
            m_Used = true;
        }

        public virtual void Reset()
        {
            m_Used = false;
        }
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem mEventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            mEventSystem = eventSystem;
        }

        public BaseInputModule currentInputModule
        {
            get { return mEventSystem == null ? null : mEventSystem.currentInputModule; }
        }

        public GameObject selectedObject
        {
            get { return mEventSystem == null ? null : mEventSystem.currentSelectedGameObject; }
            set
            {
                if (mEventSystem == null)
                {
                    throw new NullReferenceException("Cannot set selected object: the event data has no EventSystem");
                }
                mEventSystem.SetSelectedGameObject(value, this);
            }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public int pointerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public GameObject pointerEnter { get; set; }

        public GameObject pointerPress { get; set; }

        public GameObject rawPointerPress { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public InputButton button { get; set; }

        public int clickCount { get; set; }
    }

    public struct RaycastResult
    {
        private GameObject mGameObject;

        public BaseRaycaster module;
        public float distance;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;

        public GameObject gameObject
        {
            get { return mGameObject; }
            set { mGameObject = value; }
        }

        public bool isValid
        {
            get { return module != null && mGameObject != null; }
        }

        public void Clear()
        {
            this = new RaycastResult();
        }
    }
}
