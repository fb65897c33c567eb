/*
 * Keeps a single, scene-persistent stack of UiScreen objects and drives back navigation and popup
 * dialogs over it. Screens enter through ShowScreen, which pushes them and makes them current.
 * PopScreen destroys or deactivates the top one, and Update sends Escape into PopScreen or into a
 * dialog's ButtonClick(-1). Popups are cloned by name from the _UiDialog templates, or from
 * _DialogPrefab, under this object, and the newest one is held in mCurrentDialog.
 * mStackCountOnBack limits how far unforced pops can shrink the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ss{
    public class UiScreenManager : MonoBehaviour {

        public Camera                   _UiCamera;
        public GameObject               _DialogPrefab;

        private UiScreen                mCurrentScreen;         
        private string                  mCurrentScene;         
        private Stack<UiScreen>         mScreenStack            = new Stack<UiScreen>();
        /// <summary>
        /// The first manager to wake becomes the shared instance read through pInstance.
        /// </summary>
        private static UiScreenManager  mInstance;
        /// <summary>
        /// Stack size at or below which PopScreen refuses unless forced; with 1, a single remaining
        /// screen stays on Escape.
        /// </summary>
        private int                     mStackCountOnBack;       

        private UiDialog                mCurrentDialog;         
        public  UiDialog[]              _UiDialog;               

        public         delegate void    PopupAnimationComlete();
        public event   PopupAnimationComlete OnPopupAnimationComlete;
        /// <summary>
        /// Last callback given to RegisterAnimationCompleteEvent, kept so
        /// UnRegisterAnimationCompleteEvent can remove it; registering again overwrites it while
        /// the earlier one stays subscribed.
        /// </summary>
        PopupAnimationComlete mPopupAnimationComlete;

        public  static  UiScreenManager pInstance           { get { return mInstance; }  }
        public  UiScreen                pCurrentScreen      { get { return mCurrentScreen; }  }


        private void Awake() {
            if (mInstance == null) {
                mInstance = this;
            } else {
                UnityEngine.Object.DestroyObject(this.gameObject);
            }
            // Keeps the surviving manager alive across scene loads.
            this.gameObject.DontDestroyOnLoad();
        }

        void Start() {
            ClearStack(true);
        }

        private void ResultCallback(int aResult) {
            if (aResult == 1) {
            }
        }

        /// <summary>
        /// A current dialog is first popped with the limit bypassed; then every remaining entry is
        /// dropped, and only entries that are UiDialogs are destroyed, while plain screens are just
        /// removed from the stack.
        /// </summary>
        public  void ClearStack(bool aIsHomeScreen) {
            if (mCurrentDialog != null) {
                PopScreen(false, true);
            } 

            while (mScreenStack.Count > 0) {
                UiDialog aDialog = mScreenStack.Pop() as UiDialog;
                if (aDialog != null) {
                    Destroy(aDialog.gameObject);
                }
            }
            mScreenStack.Clear();
            mCurrentScreen = null;
            mCurrentDialog = null;
        }

        /// <summary>
        /// Sets the floor that PopScreen checks; see mStackCountOnBack.
        /// </summary>
        public void StackCountOnEscap(int aStackCount) {
            mStackCountOnBack = aStackCount;
        }

        #region FindScene
        void OnEnable() {
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        }

        void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1) {
            // Stores the active scene's name, which under additive loading can differ from the
            // scene just loaded.
            mCurrentScene = SceneManager.GetActiveScene().name;
        }

        void OnDisable() {
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }
        #endregion


        /// <summary>
        /// Nothing happens while no screen is current. Escape on a _HideOnBack screen first answers
        /// a top-of-stack dialog with -1, then tries PopScreen(true), and if nothing was popped
        /// calls OnExit then OnBack on the current screen. On other screens Escape only reaches
        /// dialogs.
        /// </summary>
        void Update() {
            if (mCurrentScreen == null) {
                return;
            }
            if (Input.GetKeyDown(KeyCode.Escape) && mCurrentScreen._HideOnBack) {
                Debug.Log("Escape");  
                if (GetDialog()) {
                    var aDialog = mCurrentScreen as UiDialog;
                    aDialog.ButtonClick(-1);
                }
                if (!PopScreen(true)) {
                    mCurrentScreen.OnExit();
                    mCurrentScreen.OnBack();
                }
            }else if (Input.GetKeyDown(KeyCode.Escape) && GetDialog()) {
                 var aDialog = mCurrentScreen as UiDialog;
                aDialog.ButtonClick(-1);
            }
        }

        #region Screen
        public void ShowScreen(UiScreen aScreen) {
            // The previous top screen is left as it is here; it only becomes current again after a
            // pop.
            mCurrentScreen = aScreen;
            mScreenStack.Push(aScreen);
            Debug.Log(" Stack size = " + aScreen.name + " " + mScreenStack.Count);
        }

        /// <summary>
        /// Pops only when forced or when the count exceeds mStackCountOnBack; a forced pop needs a
        /// non-empty stack because Peek throws on an empty Stack. Returns false when blocked or
        /// when the top neither destroys nor deactivates on back.
        /// </summary>
        public bool PopScreen(bool aEscape = false, bool isFrmCallStack = false) {
            if (isFrmCallStack || mScreenStack.Count > mStackCountOnBack) {
                UiScreen aScreen = mScreenStack.Peek();
                /// If the screen needs to destroyed on back
                if (aScreen.DestroyOnBack()) {
                    aScreen.OnExit();
                    aScreen = mScreenStack.Pop();
                    Destroy(aScreen.gameObject);
                    Debug.Log(" Stack size = " + mScreenStack.Count);
                    // With an empty stack mCurrentScreen is left as is; once Unity destroys the
                    // object it compares equal to null, so Update stops.
                    if (mScreenStack.Count != 0) {
                        mCurrentScreen = mScreenStack.Peek();
                    }
                    return true;
                } else if (aScreen.DeActivateOnBack()) {//If the screen cannot destroyed on back. For example Home screen

                    aScreen = mScreenStack.Pop();

                    // OnBack runs only for Escape-driven pops; forced or programmatic pops skip
                    // it.
                    if (aEscape) {
                        aScreen.OnBack();
                    }
                    aScreen.gameObject.SetActive(false);
                    Debug.Log(" Stack size = " + mScreenStack.Count);
                    // An emptied stack leaves no current screen until the next ShowScreen.
                    mCurrentScreen = mScreenStack.Count != 0 ? mScreenStack.Peek() : null;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Popup
        /// <summary>
        /// Returns null when no template name matches. The clone becomes mCurrentDialog without
        /// being pushed on the screen stack, and aResult is added to its OnButtonPress.
        /// </summary>
        public UiDialog ShowPopup(string aDialogName, UiDialog.ButtonPress aResult = null, bool aCanDissmissFromOutSide = false, bool aIsPlaySound = true) {
            if (!GetPopUpInstance(aDialogName)) {
                return null;
            }
            if (aIsPlaySound) {
                SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INFO_APPEAR);
            }
            mCurrentDialog = GetPopUpInstance(aDialogName);
            // Instantiate returns a new copy, so the template held in _UiDialog is never shown
            // itself.
            mCurrentDialog = Instantiate(mCurrentDialog, transform);
            mCurrentDialog.transform.localScale = new Vector3(1f, 1f, 1f);
            mCurrentDialog.OnButtonPress += aResult;
            mCurrentDialog._HideOnBack = aCanDissmissFromOutSide;
            UiScreen aScreen = mCurrentDialog as UiScreen;
            aScreen._HideOnBack = aCanDissmissFromOutSide;

            // Only named popups turn on the VRManager reticle pointer; ShowGenericPopup does not.
            VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
            return mCurrentDialog;
        }
        //Show popup with more option depending upon the dialog type
        public UiDialog ShowGenericPopup(UiDialog.ButtonPress aResult, string aTitleKey, string aTextMessageKey, int aDialogType, bool aCanDissmissFromOutSide = false, bool aIsPlaySound = true) {

            if (aIsPlaySound) {
                SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INFO_APPEAR);
            }
            // Built from _DialogPrefab; UiDialog.Show fills it from the two keys and aDialogType
            // and receives aResult, instead of it being subscribed here.
            mCurrentDialog = Instantiate<GameObject>(_DialogPrefab, transform).GetComponent<UiDialog>();
            mCurrentDialog.transform.localScale = new Vector3(1f, 1f, 1f);
            mCurrentDialog._HideOnBack = aCanDissmissFromOutSide;
            mCurrentDialog.Show(aTitleKey, aTextMessageKey, aDialogType, aResult);
            return mCurrentDialog;
        }

        private UiDialog GetPopUpInstance(string aPopupName) {
            // Skips null slots and compares names ordinally, so case matters; the first match wins
            // when names repeat.
            for (int i = 0; i < _UiDialog.Length; ++i) {
                UiDialog aDialog = _UiDialog[i];
                if (aDialog && string.CompareOrdinal(_UiDialog[i].name, aPopupName) == 0) {
                    return _UiDialog[i];
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the stack top is a UiDialog; an empty stack gives false.
        /// </summary>
        public bool GetDialog() {
            UiDialog aDialog = null;
            if (mScreenStack.Count != 0) {
                aDialog = mScreenStack.Peek() as UiDialog;
            }
            if (aDialog) {
                return true;
            } 
            return false;
        }

        public bool GetDialogAvailable(string aPopupName) {
            // Needs a non-empty stack, since Peek throws otherwise. Unity names clones with a
            // "(Clone)" suffix, so matching a cloned popup needs that suffix.
            string aDialog = mScreenStack.Peek().name;
            if (string.CompareOrdinal(aDialog, aPopupName) == 0) {
                return true;
            } 
            return false;
        }

        /// <summary>
        /// Calls every subscribed listener, and does nothing when none are subscribed.
        /// </summary>
        public void AnimationComplete() {
            if (OnPopupAnimationComlete != null) {
                OnPopupAnimationComlete();
            }
        }

        public void RegisterAnimationCompleteEvent(PopupAnimationComlete callback) {
            mPopupAnimationComlete = callback;
            OnPopupAnimationComlete += mPopupAnimationComlete;
        }

        public void UnRegisterAnimationCompleteEvent() {
            // Removes only the most recently registered callback.
            OnPopupAnimationComlete -= mPopupAnimationComlete;
        }
        #endregion
    }
}
