/*
 * Handles popup button presses: the back key (ID -1) shows a toast, while button 1 does nothing.
 */
using UnityEngine;

using ss;

public class InternetCheck : MonoBehaviour {
    private UiDialog mMessageBox;


    private void OnButtonPress(int aButtonID) {
        if (aButtonID == -1) {
            ShowToast.Instance.ShowToastOnUiThread("Back key functionality is not available here");
        } else if (aButtonID == 1) {
        }
    }
}
