/*
 * Runs the overlay screen where batsmen are picked before a match. Awake registers the screen with
 * VRManager, marks the game as started, hides the restart canvas and raises
 * onLoadBatsManSelection. Show hides the on-field characters while the menu is up. OnContinue
 * applies the table choice, raises the selection events and restores the characters. It then hands
 * control to child screen 41 of the parent and tells the game-play adapter that selection is over.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace ss
{
    public class UIQuickPlayModeBatsmanSelection : UiOverlayScreen
    {
        #region Delegates and Events
        public delegate void OnLoadBatsManSelection(bool sucess);
        /// <summary>
        /// Static, so handlers hear from any instance; Awake raises it with true each time an
        /// instance wakes.
        /// </summary>
        public static event OnLoadBatsManSelection onLoadBatsManSelection;
        public delegate void OnBatsManSelectionSucessful(bool sucess);
        public static event OnBatsManSelectionSucessful onBatsManSelectionSucessful;

        public delegate void OnPlayDelegateSM();
        /// <summary>
        /// Raised in OnContinue before onBatsManSelectionSucessful, so its handlers run first.
        /// </summary>
        public static event OnPlayDelegateSM onPlayEventSM;
        #endregion

        #region Public Variables
        public GameObject waitingImage = null;
        #endregion

        #region Private Variables
        /// <summary>
        /// Filled in Awake from the nearest UIGameQPM ancestor; OnContinue works through mParent
        /// instead.
        /// </summary>
        private UIGameQPM mUIGameSM = null;
        #endregion

        #region Accessors
        public UIGameQPM pUIGameSM { get { return mUIGameSM; } }

        #endregion

        #region Unity Methods
        protected override void Awake()
        {
            base.Awake();
            mID = 49;

            VRManager.pVRManagerInstance.pUISeasonModeBatsmanSelection = this;
            VRManager.pVRManagerInstance._isGameStarted = true;
            VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera.GetComponent<VRMainCamera>().restartQuickPlayCanvas.SetActive(false);
            mUIGameSM = GetComponentInParent<UIGameQPM>();
            // The waiting image starts hidden on every Awake.
            waitingImage.SetActive(false);

            // An event with no subscribers is null, so raising it unchecked would throw.
            if (onLoadBatsManSelection != null)
            {
                onLoadBatsManSelection(true);
            }
        }

        public override void Show()
        {
            // OnContinue turns these characters back on, so the two must stay paired.
            VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);

            if (VRManager.pVRManagerInstance.telreliaParentTransform)
            {
                VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);
            }


            // Only with a helmet and a striker whose name lacks "Telrelia" is the view moved to the
            // crease; rotation.x and rotation.z are quaternion components, not degrees.
            if (VRManager.pVRManagerInstance.isHelmet && !VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().name.Contains("Telrelia"))
            {
                VRManager.pVRManagerInstance.playerTrns.position = new Vector3(0f, 2.16f, -12f);
                VRManager.pVRManagerInstance.playerTrns.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman()
                    .GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, 0f, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
            }

            // Base Hide runs before base Show, so the screen goes through its hide step before it
            // is shown.
            base.Hide();
            base.Show();
        }

        public override void OnBack()
        {
            base.OnBack();
            // Back first runs the base handling, then shows a localized toast.
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }

        private void OnDisable()
        {
            // Deactivating the object, including the last step of OnContinue, also hides the
            // screen.
            Hide();

        }
        #endregion

        #region Other Public Methods
        public void OnContinue()
        {
            // Apply runs first, so the event handlers and BatsmanSelectionOver see the committed
            // choice. A UIBatsmanSelectionTable must exist among the children, or this throws.
            GetComponentInChildren<UIBatsmanSelectionTable>().Apply();

            if (onPlayEventSM != null)
            {
                onPlayEventSM();
            }

            if (onBatsManSelectionSucessful != null)
            {
                onBatsManSelectionSucessful(true);
            }

            // Undoes the hiding done in Show.
            VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(true);

            if (VRManager.pVRManagerInstance.telreliaParentTransform)
            {
                VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(true);
            }
            if (VRManager.pVRManagerInstance.isHelmet && !VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().name.Contains("Telrelia"))
            {
                VRManager.pVRManagerInstance.playerTrns.position = new Vector3(0f, 2.16f, -12f);
                VRManager.pVRManagerInstance.playerTrns.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman()
                    .GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, 0f, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
            }

            // The parent's adapter must be a GamePlaySeasonMode, or the cast two lines down throws
            // before BatsmanSelectionOver runs.
            Hide();

            ((UIGameQPM)mParent).ShowChildScreen(41);

            (((GamePlaySeasonMode)((UIGameQPM)mParent)._RefGamePlayAdapter)).BatsmanSelectionOver();
            // Deactivating fires OnDisable, which calls Hide a second time.
            gameObject.SetActive(false);
        }
        #endregion
    }
}
