/*
 * Drives the settings dialog. Three volume sliders and three mute toggles write to SoundManager, a
 * tips toggle and two vibration buttons write saved preferences, and a mail button opens a
 * pre-filled feedback message. Start copies the current volumes, the tips flag and the vibration
 * choice into the controls, and from then on each control's handler changes its setting and
 * updates its own visuals. The slider and toggle handlers here don't update each other. SetInfo
 * assigns the localization terms, and resuming from pause refreshes the connection label.
 */
using I2.Loc;
using JetFuel.GooglePlayGameServices;
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : ss.UiDialog
{

    public Slider _SliderMusicVolume;
    public Slider _SliderSoundVolume;
    public Slider _SliderCommentaryVolume;
    public Text _TextMusic;
    public Text _TextSound;
    public Text _TextCommentary;
    public Text _LTextVibrationNotSupported;
    public Sprite iOSIcon;
    public Image iOSImage;
    public Image _ImageVibrationOn;
    public Image _ImageVibrationOff;
    public Button _ButtonVibratiOn;
    public Button _ButtonVibratiOff;
    /// <summary>
    /// A toggle that is on means its channel is muted or, for tipsToggle, that tips are hidden;
    /// when a toggle is on, its targetGraphic is hidden and its graphic is shown.
    /// </summary>
    public Toggle musicToggle, SoundToggle, commentaryToggle;
    /// <summary>
    /// Vibration state images: the first is shown while vibration is on, the second while it is
    /// off.
    /// </summary>
    public Image _DisabledCamera1, _DisabledCamera2;
    public Toggle tipsToggle;
    protected override void Start()
    {
        base.Start();

        // Volumes run from 0 to 1, matching the 0 and 1 that the mute toggles write.
        _SliderMusicVolume.maxValue = 1.0f;
        _SliderMusicVolume.minValue = 0.0f;
        _SliderSoundVolume.maxValue = 1.0f;
        _SliderSoundVolume.minValue = 0.0f;
        _SliderCommentaryVolume.maxValue = 1.0f;
        _SliderCommentaryVolume.minValue = 0.0f;
        _SliderMusicVolume.value = SoundManager.Instance.pMusicVolume;
        _SliderSoundVolume.value = SoundManager.Instance.pSoundVolume;
        _SliderCommentaryVolume.value = SoundManager.Instance.pCommentaryVolume;
        if (musicToggle || SoundToggle || commentaryToggle || tipsToggle)
        {
            // A toggle starts on for any volume other than exactly 1, so a slider left at 0.4
            // opens with its mute toggle on even though sound still plays.
            musicToggle.isOn = (SoundManager.Instance.pMusicVolume == 1.0f) ? false : true;
            SoundToggle.isOn = (SoundManager.Instance.pSoundVolume == 1.0f) ? false : true; ;
            commentaryToggle.isOn = (SoundManager.Instance.pCommentaryVolume == 1.0f) ? false : true; ;
            // A saved KEY_TIPS_TOGGLE of true means the player chose to hide tips, so the toggle
            // starts on and isTipsOn is set false below.
            tipsToggle.isOn = PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE") ? true : false;

            // Uses the same visual rule as OnMusicButtonClicked but leaves the volume as it is.
            if (musicToggle.isOn)
            {
                musicToggle.targetGraphic.gameObject.SetActive(false);
                musicToggle.graphic.gameObject.SetActive(true);
            }
            else
            {
                musicToggle.targetGraphic.gameObject.SetActive(true);
                musicToggle.graphic.gameObject.SetActive(false);
            }

            if (SoundToggle.isOn)
            {
                SoundToggle.targetGraphic.gameObject.SetActive(false);
                SoundToggle.graphic.gameObject.SetActive(true);

            }
            else
            {
                SoundToggle.targetGraphic.gameObject.SetActive(true);
                SoundToggle.graphic.gameObject.SetActive(false);
            }

            if (commentaryToggle.isOn)
            {
                commentaryToggle.targetGraphic.gameObject.SetActive(false);
                commentaryToggle.graphic.gameObject.SetActive(true);

            }
            else
            {
                commentaryToggle.targetGraphic.gameObject.SetActive(true);
                commentaryToggle.graphic.gameObject.SetActive(false);

            }

            if (tipsToggle.isOn)
            {
                tipsToggle.targetGraphic.gameObject.SetActive(false);
                tipsToggle.graphic.gameObject.SetActive(true);
                VRManager.pVRManagerInstance.isTipsOn = false;

            }
            else
            {
                tipsToggle.targetGraphic.gameObject.SetActive(true);
                tipsToggle.graphic.gameObject.SetActive(false);
                VRManager.pVRManagerInstance.isTipsOn = true;

            }
        }
        // The vibration buttons show the saved vibration choice.
        SetSwichCamerabutton(!VibrationSetting.Instance.isVibrationOn);



    }

    public void SetInfo()
    {
        // GetOrAddComponent attaches a Localize component the first time, so later calls only
        // reassign its Term.
        _TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_SETTING_POPUP_TITLE.ToString();
        _TextMusic.gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_MUSIC.ToString());
        _TextSound.gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_SOUND_EFFECTS.ToString());
        _TextCommentary.gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_COMMENTARY.ToString());
        // _TextButton needs at least six entries: credits, help, privacy, achievements, connection
        // status and support, in that order.
        _TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_CREDITS.ToString());
        _TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_HELP.ToString());
        _TextButton[2].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_PRIVACY.ToString());
        _TextButton[3].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_ACHIEVEMENTS.ToString());
        // The label says connected only when the social adapter is signed in and the reachability
        // check has verified the network; if either fails it says disconnected.
        if ((GameSocialAdapter.Instance.Authenicated && InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified) == true)
        {
            _TextButton[4].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_CONNECTED.ToString());
        }
        else
        {
            _TextButton[4].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_DISCONNECTED.ToString());
        }


        _TextButton[5].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_SUPPORT.ToString());
    }

    public void OnMusicSliderDrag()
    {
        // Applies the slider value as it is dragged; the mute toggle is left as it is, so dragging
        // music up to 1 does not turn off a toggle that is on.
        SoundManager.Instance.SetMusicVolume(_SliderMusicVolume.value);
    }

    public void OnSoundSliderDrag()
    {
        SoundManager.Instance.SetSoundVolume(_SliderSoundVolume.value);
    }
    public void OnCommentarySliderDrag()
    {
        SoundManager.Instance.SetCommentaryVolume(_SliderCommentaryVolume.value);
    }

    /// <summary>
    /// Vibration is set to the inverse of the button argument (VibrationSetting saves it): false
    /// shows the first camera image and turns vibration on.
    /// </summary>
    public void OnVibrationSettingClicked(bool aActivate)
    {
        if (!aActivate)
        {
            _DisabledCamera1.gameObject.SetActive(true);
            _DisabledCamera2.gameObject.SetActive(false);
            VibrationSetting.Instance.SetVibrationOn(true);
        }
        else
        {
            _DisabledCamera1.gameObject.SetActive(false);
            _DisabledCamera2.gameObject.SetActive(true);
            VibrationSetting.Instance.SetVibrationOn(false);
        }
    }
    /// <summary>
    /// Applies the saved vibration choice (the inverse of the argument); keep these branches in
    /// step with OnVibrationSettingClicked.
    /// </summary>
    public void SetSwichCamerabutton(bool aActivate)
    {
        // Start passes the inverse of the saved choice, so a saved true arrives here as false,
        // takes this branch and writes true back unchanged.
        if (!aActivate)
        {
            _DisabledCamera1.gameObject.SetActive(true);
            _DisabledCamera2.gameObject.SetActive(false);
            VibrationSetting.Instance.SetVibrationOn(true);
        }
        else
        {
            _DisabledCamera1.gameObject.SetActive(false);
            _DisabledCamera2.gameObject.SetActive(true);
            VibrationSetting.Instance.SetVibrationOn(false);
        }
    }
    private void GetVibrationSetting()
    {
        bool isVibrationOn = VibrationSetting.Instance.isVibrationOn;
    }

    //Email us
    public void EmailUs()
    {
        string email = "support@helpdesk.example";
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION");
        // Below the space for the player's message, the body holds a marked block with the device
        // model and operating system.
        string body = MyEscapeURL("Please Enter your message here\n\n" + "\n\n" + "________" + "\n\n" +
        "Please Do Not Modify This\n\n" + "Model: " + SystemInfo.deviceModel + "\n\n"
        + "OS: " + SystemInfo.operatingSystem + "\n\n" + "________");

        // Subject and body are already escaped, so the mailto link keeps their spaces, slashes and
        // line breaks.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL form-encodes a space as a plus sign, which a mail client would show as is. A
        // literal plus is already encoded, so only spaces change: 'a b' becomes 'a+b' and then
        // 'a%20b'.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    //GooglePlayServices reconnect
    private void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app has resumed; sign-in or network state may have changed
        // meanwhile, so the label is rebuilt with SetInfo's rule.
        if (!pauseStatus)
        {
            if ((GameSocialAdapter.Instance.Authenicated && InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified) == true)
            {
                _TextButton[4].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_CONNECTED.ToString());
            }
            else
            {
                _TextButton[4].gameObject.GetOrAddComponent<Localize>().Term = (LocalizationKey.KEY_DISCONNECTED.ToString());
            }
        }
    }

    public void OnMusicButtonClicked(bool isOn)
    {
        // The bool argument is ignored and the toggle's current isOn decides. On mutes music at 0,
        // and off restores full volume 1 rather than the earlier slider level, which fits Start
        // reading any value other than 1 as muted.
        if (musicToggle.isOn)
        {
            SoundManager.Instance.SetMusicVolume(0.0f);
            musicToggle.targetGraphic.gameObject.SetActive(false);
            musicToggle.graphic.gameObject.SetActive(true);

        }
        else
        {
            SoundManager.Instance.SetMusicVolume(1.0f);
            musicToggle.targetGraphic.gameObject.SetActive(true);
            musicToggle.graphic.gameObject.SetActive(false);

        }
    }

    public void OnSoundButtonClicked(bool isOn)
    {
        // Same rule as music: on writes 0 and off writes 1.
        if (SoundToggle.isOn)
        {
            SoundManager.Instance.SetSoundVolume(0.0f);
            SoundToggle.targetGraphic.gameObject.SetActive(false);
            SoundToggle.graphic.gameObject.SetActive(true);

        }
        else
        {
            SoundManager.Instance.SetSoundVolume(1.0f);
            SoundToggle.targetGraphic.gameObject.SetActive(true);
            SoundToggle.graphic.gameObject.SetActive(false);
        }
    }

    public void OnCommentaryButtonClicked(bool isOn)
    {
        // Same rule for the commentary volume.
        if (commentaryToggle.isOn)
        {
            SoundManager.Instance.SetCommentaryVolume(0.0f);
            commentaryToggle.targetGraphic.gameObject.SetActive(false);
            commentaryToggle.graphic.gameObject.SetActive(true);

        }
        else
        {
            SoundManager.Instance.SetCommentaryVolume(1.0f);
            commentaryToggle.targetGraphic.gameObject.SetActive(true);
            commentaryToggle.graphic.gameObject.SetActive(false);

        }
    }

    public void OnTipsButtonClicked(bool isOn)
    {
        // Saves the choice under the key Start reads and shows or hides the help panel under the
        // VR reticle pointer; isTipsOn is always the inverse of the toggle.
        if (tipsToggle.isOn)
        {
            PlayerPrefsPlus.SetBool("KEY_TIPS_TOGGLE", true);
            VRManager.pVRManagerInstance.gvrRecticlePointer.GetComponent<CustomReticlePointer>().vrHelpParent.gameObject.SetActive(false);
            tipsToggle.targetGraphic.gameObject.SetActive(false);
            tipsToggle.graphic.gameObject.SetActive(true);
            VRManager.pVRManagerInstance.isTipsOn = false;

        }
        else
        {
            PlayerPrefsPlus.SetBool("KEY_TIPS_TOGGLE", false);
            VRManager.pVRManagerInstance.gvrRecticlePointer.GetComponent<CustomReticlePointer>().vrHelpParent.gameObject.SetActive(true);
            tipsToggle.targetGraphic.gameObject.SetActive(true);
            tipsToggle.graphic.gameObject.SetActive(false);
            VRManager.pVRManagerInstance.isTipsOn = true;

        }
    }
}
