/*
 * A UiScreen that links itself to the UiScreen on its parent transform during Awake. On back it is
 * deactivated rather than destroyed, and Hide pops it from the screen manager.
 */
using UnityEngine;

namespace ss {
    public class UiOverlayScreen : UiScreen {
        #region Unity Framework Functions
        protected override void Awake() {   
            base.Awake();
            // The parent object must carry a UiScreen for the link to be made; otherwise SetParent
            // receives null.
            UiScreen lParentScreen = (UiScreen)base.transform.parent.GetComponent(typeof(UiScreen));                         
            SetParent(lParentScreen);
        }

        protected override void Start() {
            base.Start();            
        }
        #endregion

        public override bool DestroyOnBack() {
            return false;
        }

        public override bool DeActivateOnBack() {
            return true;
        }

        public override void Hide() {
            mUIManager.PopScreen(false, false);
        }
    }
}
