/*
 * Drives the in-game pause dialog. Awake sets the three volume sliders to a 0–1 range at
 * SoundManager's current volumes, localizes the labels, disables exit and forfeit in multiplayer,
 * and sets the mute toggles from the volumes. Slider drags and toggle clicks write volumes back to
 * SoundManager, and each toggle swaps between its two graphics to show whether it is muted.
 * SetInfo hides the running camera while the dialog is shown and OnDisable brings it back.
 * Camera-view changes are broadcast through the static onCameraChangeEvent and saved with
 * PlayerPrefsPlus.
 */
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : UiDialog
{
	/// <summary>
	/// What the pause popup's buttons report: -1 the back key, then resume, the scorecard popup, the
	/// scorecard, help, exit and forfeit from 0 to 5.
	/// </summary>
	public enum PauseResult
	{
		BACK = -1,
		RESUME_GAME,
		SCORECARD_POPUP,
		SCORECARD,
		HELP,
		EXIT,
		FORFIET
	}

	/// <summary>
	/// Signature for onCameraChangeEvent listeners; the bool is the new camera-switch state.
	/// </summary>
	public delegate void OnCameraChangeDelegate(bool swichValue);

	public Color _ColorVibrationOn = new Color(0.3f, 0.85f, 0.3f, 1f);

	public Color _ColorVibrationOff = new Color(0.5f, 0.5f, 0.5f, 1f);

	public Toggle CameraSwicher;

	public Slider _SliderMusicVolume;

	public Slider _SliderSoundVolume;

	public Slider _SliderCommentaryVolume;

	public Text _TextMusic;

	public Text _TextSound;

	public Text _TextCommentary;

	public Text _TextResume;

	public Text _TextHelp;

	public Text _TextForfiet;

	public Text _TextVibration;

	public Text _LTextVibrationNotSupported;

	public Image _ImageVibrationOn;

	public Image _ImageVibrationOff;

	public Button _ButtonVibratiOn;

	public Button _ButtonVibratiOff;

	public Button _ExitButton;

	public Button _ForfietButton;

	public Toggle _LogToggle;

	public Toggle musicToggle;

	public Toggle SoundToggle;

	public Toggle commentaryToggle;

	/// <summary>
	/// Records whether runCam was active when SetInfo ran, so OnDisable re-enables it only if this
	/// dialog hid it.
	/// </summary>
	private bool isRunCamera;

	private CoreCameraScript mRefCoreCameraScript;

	/// <summary>
	/// Static, so subscribers hear camera changes from any PausePopup instance, not just one
	/// dialog.
	/// </summary>
	public static event OnCameraChangeDelegate onCameraChangeEvent;

	private void Awake()
	{
		_SliderMusicVolume.maxValue = 1f;
		_SliderMusicVolume.minValue = 0f;
		_SliderSoundVolume.maxValue = 1f;
		_SliderSoundVolume.minValue = 0f;
		_SliderCommentaryVolume.maxValue = 1f;
		_SliderCommentaryVolume.minValue = 0f;
		// The 0–1 range is set before the values, so the loaded volumes are clamped against that
		// range and not an earlier one.
		_SliderMusicVolume.value = SoundManager.Instance.pMusicVolume;
		_SliderSoundVolume.value = SoundManager.Instance.pSoundVolume;
		_SliderCommentaryVolume.value = SoundManager.Instance.pCommentaryVolume;
		_TextMusic.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_MUSIC.ToString();
		_TextSound.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_SOUND_EFFECTS.ToString();
		_TextCommentary.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_COMMENTARY.ToString();
		_TextResume.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESUME.ToString();
		_TextHelp.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_HELP.ToString();
		_TextForfiet.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FORFEIT.ToString();
		// In multiplayer, the exit and forfeit buttons are made non-clickable and tinted.
		if (VRManager.pVRManagerInstance.isMultiplayer)
		{
			_ExitButton.interactable = false;
			_ForfietButton.interactable = false;
			_ForfietButton.image.color = new Color(25f, 41f, 77f, 0.2f);
			_ExitButton.image.color = new Color(25f, 41f, 77f, 0.2f);
		}
		if ((bool)musicToggle || (bool)SoundToggle || (bool)commentaryToggle)
		{
			// A toggle is on, meaning muted, whenever its volume is anything other than 1, so a
			// partly lowered slider volume also shows as muted.
			musicToggle.isOn = ((SoundManager.Instance.pMusicVolume != 1f) ? true : false);
			SoundToggle.isOn = ((SoundManager.Instance.pSoundVolume != 1f) ? true : false);
			commentaryToggle.isOn = ((SoundManager.Instance.pCommentaryVolume != 1f) ? true : false);
			if (musicToggle.isOn)
			{
				// When the toggle is on, the target graphic is hidden and the check graphic is
				// shown; the click handlers below repeat this same pairing.
				musicToggle.targetGraphic.gameObject.SetActive(value: false);
				musicToggle.graphic.gameObject.SetActive(value: true);
			}
			else
			{
				musicToggle.targetGraphic.gameObject.SetActive(value: true);
				musicToggle.graphic.gameObject.SetActive(value: false);
			}
			if (SoundToggle.isOn)
			{
				SoundToggle.targetGraphic.gameObject.SetActive(value: false);
				SoundToggle.graphic.gameObject.SetActive(value: true);
			}
			else
			{
				SoundToggle.targetGraphic.gameObject.SetActive(value: true);
				SoundToggle.graphic.gameObject.SetActive(value: false);
			}
			if (commentaryToggle.isOn)
			{
				commentaryToggle.targetGraphic.gameObject.SetActive(value: false);
				commentaryToggle.graphic.gameObject.SetActive(value: true);
			}
			else
			{
				commentaryToggle.targetGraphic.gameObject.SetActive(value: true);
				commentaryToggle.graphic.gameObject.SetActive(value: false);
			}
		}
	}

	public void SetInfo(CoreCameraScript aCoreCameraScript)
	{
		mRefCoreCameraScript = aCoreCameraScript;
		isRunCamera = aCoreCameraScript.runCam.gameObject.activeSelf;
		if (isRunCamera)
		{
			aCoreCameraScript.runCam.gameObject.SetActive(value: false);
		}
	}

	private void OnDisable()
	{
		if (isRunCamera)
		{
			// isRunCamera can only be true after SetInfo has stored mRefCoreCameraScript, so the
			// reference is set by the time this line runs.
			mRefCoreCameraScript.runCam.gameObject.SetActive(value: true);
		}
	}

	public void OnMusicSliderDrag()
	{
		// Slider changes go straight to SoundManager, and the mute toggles are not updated here.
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
	/// The decision comes from musicToggle.isOn: on sets volume 0 and off sets 1, so unmuting
	/// returns to full volume whatever the slider showed before.
	/// </summary>
	public void OnMusicButtonClicked(bool isOn)
	{
		if (musicToggle.isOn)
		{
			SoundManager.Instance.SetMusicVolume(0f);
			musicToggle.targetGraphic.gameObject.SetActive(value: false);
			musicToggle.graphic.gameObject.SetActive(value: true);
		}
		else
		{
			SoundManager.Instance.SetMusicVolume(1f);
			musicToggle.targetGraphic.gameObject.SetActive(value: true);
			musicToggle.graphic.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Follows the same pattern as the music toggle, for sound effects.
	/// </summary>
	public void OnSoundButtonClicked(bool isOn)
	{
		if (SoundToggle.isOn)
		{
			SoundManager.Instance.SetSoundVolume(0f);
			SoundToggle.targetGraphic.gameObject.SetActive(value: false);
			SoundToggle.graphic.gameObject.SetActive(value: true);
		}
		else
		{
			SoundManager.Instance.SetSoundVolume(1f);
			SoundToggle.targetGraphic.gameObject.SetActive(value: true);
			SoundToggle.graphic.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Follows the same pattern for the commentary volume.
	/// </summary>
	public void OnCommentaryButtonClicked(bool isOn)
	{
		if (commentaryToggle.isOn)
		{
			SoundManager.Instance.SetCommentaryVolume(0f);
			commentaryToggle.targetGraphic.gameObject.SetActive(value: false);
			commentaryToggle.graphic.gameObject.SetActive(value: true);
		}
		else
		{
			SoundManager.Instance.SetCommentaryVolume(1f);
			commentaryToggle.targetGraphic.gameObject.SetActive(value: true);
			commentaryToggle.graphic.gameObject.SetActive(value: false);
		}
	}

	public void OnSwitchcameraClicked(bool aActivate)
	{
		if (aActivate)
		{
			// Each line gives the UiAnimationHandler's non-selected colour and the image's colour
			// the same value. The on image gets the 'on' colour when aActivate is true, and the
			// off image gets the other colour.
			_ImageVibrationOn.color = (_ImageVibrationOn.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOn);
			_ImageVibrationOff.color = (_ImageVibrationOff.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOff);
		}
		else
		{
			_ImageVibrationOn.color = (_ImageVibrationOn.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOff);
			_ImageVibrationOff.color = (_ImageVibrationOff.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOn);
		}
		// The new view is broadcast first, then saved under KEY_CAMERA_VIEW.
		PausePopup.onCameraChangeEvent(aActivate);
		PlayerPrefsPlus.SetBool("KEY_CAMERA_VIEW", aActivate);
	}

	/// <summary>
	/// Applies the same colours as OnSwitchcameraClicked but raises no event and saves nothing.
	/// </summary>
	public void SetSwichCamerabutton(bool aActivate)
	{
		if (aActivate)
		{
			_ImageVibrationOn.color = (_ImageVibrationOn.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOn);
			_ImageVibrationOff.color = (_ImageVibrationOff.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOff);
		}
		else
		{
			_ImageVibrationOn.color = (_ImageVibrationOn.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOff);
			_ImageVibrationOff.color = (_ImageVibrationOff.GetComponent<UiAnimationHandler>()._ColorNonSelectedColor = _ColorVibrationOn);
		}
	}

	private void GetVibrationSetting()
	{
	}

	public void OnValueChange()
	{
		// Listeners get CameraSwicher's current isOn, and nothing is sent when no one is
		// subscribed.
		if (PausePopup.onCameraChangeEvent != null)
		{
			PausePopup.onCameraChangeEvent(CameraSwicher.isOn);
		}
	}

	public void LogON()
	{
		// The shared log object is shown or hidden to match _LogToggle.
		VRManager.pVRManagerInstance.Log.SetActive(_LogToggle.isOn);
	}
}
