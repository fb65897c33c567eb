/*
 * Watches network reachability every frame. When the verifier reports neither a verified nor a
 * pending status, and no popup is open, it shows a one-button retry popup with localized texts.
 * The popup's callback, on result 3, clears the stored popup, destroys saved objects,
 * reinitializes FileManager and reloads the Startup scene. mMessageBox is shared between Update
 * and that callback and acts as the open-popup flag.
 */
using UnityEngine;
using I2.Loc;
using System;
namespace ss
{
    public class UserProfile : MonoBehaviour
    {
        public UiDialog mMessageBox;
        /// <summary>
        /// -1 means the timer is stopped. Update only adds frame time while the value differs from
        /// -1.
        /// </summary>
        float mSecondsSinceInit = -1;

        public bool IsFreshInstall()
        {
            return false;
        }

        private void Energy_ValueChanged(int aValue)
        {
        }

        void ShutDown()
        {
        }

        public void SaveAll()
        {
        }

        public void FetchAll()
        {

        }

        public void RefetchAll(string aTagForWallet, string aTagForProfileScore, string aTagForInventory)
        {

        }

        void Update()
        {
            if (mSecondsSinceInit != -1)
                mSecondsSinceInit += Time.deltaTime;

            // The check against a null mMessageBox keeps a second popup from opening while the
            // first is held. A check still pending counts as online, as elsewhere in the game.
            if (mMessageBox == null && InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified
                && InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.PendingVerification)
            {
                mSecondsSinceInit = -1;
                mMessageBox = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultServerError, false, true);
                mMessageBox._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_ERROR_SERVER_POPUP_TITLE.ToString();
                mMessageBox._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_ERROR_SERVER_POPUP_INFO.ToString();
                mMessageBox._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RETRY.ToString();
                // The second button's parent is hidden, which leaves only the retry button.
                mMessageBox._TextButton[1].transform.parent.gameObject.SetActive(false);
            }
        }

        void ResultServerError(int aResult)
        {
            Debug.LogError("In USER PROFILE");
            // Other results leave mMessageBox set, so Update shows no new popup.
            if (aResult == 3)
            {
                //logout
                mMessageBox = null;

                ObjectExtension.DestroyAllSavedObjects();
                FileManager.Instance.InitFileManager();
                MainContoller.pInstance.SwitchScene("Startup", UnityEngine.SceneManagement.LoadSceneMode.Single);
            }
        }

        void OnButtonPress(int buttonID)
        {
        }
    }
}
