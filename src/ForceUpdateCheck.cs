using UnityEngine;
using ss;

public class ForceUpdateCheck : MonoBehaviour {
    public string _packageID = "com.example.cricketgame";
    public string _iOSAppID = string.Empty;

    public float _Version = 5.0f;

    public bool CheckVersion() {
        float cachedVersion = PlayerPrefsPlus.GetFloat("REQ_VERSION", 0f);
        float requiredVersion = _Version;

        if(cachedVersion > requiredVersion) {
            string title = I2.Loc.ScriptLocalization.Get(LocalizationKey.KEY_FORCEUPDATE_TITLE.ToString());
            if (string.IsNullOrEmpty(title)) title = "NEW VERSION AVAILABLE";

            string message = I2.Loc.ScriptLocalization.Get(LocalizationKey.KEY_FORCEUPDATE_TEXT.ToString());
            if (string.IsNullOrEmpty(message)) message = "We've made some changes to the game that will improve your experience.";

            string buttonText = I2.Loc.ScriptLocalization.Get(LocalizationKey.KET_FORCEUPDATE_BUTTON_TEXT.ToString());
            if (string.IsNullOrEmpty(buttonText)) buttonText = "UPDATE NOW";

            UiDialog popup =  UiScreenManager.pInstance.ShowGenericPopup(OnButtonPress,
                                                                         title,
                                                                         message,
                                                                         1, false, true);
            popup.SetButtonText(1, buttonText);
            return false;
        }

        return true;
    }

    private void OnButtonPress(int aButtonID) {
        if (aButtonID == 1) {
            string url =
#if UNITY_IOS
            "https://itunes.apple.com/app/id" + _iOSAppID;
#else
            "https://play.google.com/store/apps/details?id=" + _packageID;
#endif

            Application.OpenURL(url);
        }
    }
}
