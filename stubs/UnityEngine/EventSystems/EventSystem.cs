// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI): current system, selected object, and each frame runs its input module.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> sEventSystems = new List<EventSystem>();

        private GameObject mCurrentSelected;
        private BaseInputModule mCurrentInputModule;

        static EventSystem()
        {
            Engine.ResetHook += () => sEventSystems.Clear();
        }

        public static EventSystem current
        {
            get { return sEventSystems.Count > 0 ? sEventSystems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return mCurrentSelected; }
        }

        public BaseInputModule currentInputModule
        {
            get { return mCurrentInputModule; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            mCurrentSelected = selected;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            sEventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (mCurrentInputModule != null)
            {
                mCurrentInputModule.DeactivateModule();
                mCurrentInputModule = null;
            }
            sEventSystems.Remove(this);
            base.OnDisable();
        }

        // As in Unity: the modules on this GameObject are ticked, and the first one that wants to run processes input.
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            BaseInputModule[] modules = GetComponents<BaseInputModule>();
            foreach (BaseInputModule module in modules)
            {
                if (module.IsActive())
                {
                    module.UpdateModule();
                }
            }
            foreach (BaseInputModule module in modules)
            {
                if (module.IsActive() && module.IsModuleSupported() && module.ShouldActivateModule())
                {
                    if (mCurrentInputModule != module)
                    {
                        if (mCurrentInputModule != null)
                        {
                            mCurrentInputModule.DeactivateModule();
                        }
                        mCurrentInputModule = module;
                        module.ActivateModule();
                    }
                    module.Process();
                    return;
                }
            }
        }
    }
}
