/*
 * A popup dialog screen. Awake wires each child Button to ButtonClick, choosing an id from the
 * button's name, and ButtonClick forwards that id to OnButtonPress subscribers. Show sets the
 * title and body, records the dialog type and subscribes the caller's callback. Hide removes that
 * callback, slides the main panel down and pops the screen once the tween ends. OnEnable slides
 * the panel in, stopping lower when certain popups open over a PausePopup.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
namespace ss
{
	public partial class UiDialog : UiScreen
	{
		public CanvasGroup _CanvasGroup;
		public Image help;
		public Image controller;
		public GameObject _BgPanel;
		public RectTransform _MainPanel;
		public Text[] _TextButton;
		public Text _TextTitle;
		public Text _TextBody;
		public GameObject _GemAvailablePanel;
		public Text _LTextAvailable;
		public Text _TextUserGemCount;
		/// <summary>
		/// Button ids that the Awake listeners pass to ButtonClick and that SetButtonText uses to
		/// pick a button by name.
		/// </summary>
		public const int BTN_OK = 1;
		public const int BTN_CANCEL = 2;
		public const int BTN_YES = 3;
		public const int BTN_NO = 4;

		/// <summary>
		/// Show stores the dialog type in mDialogType. DIA_OK and DIA_YESNO share the value 1.
		/// </summary>
		public const int DIA_OK = 1;
		public const int DIA_OKCANCEL = 2;
		public const int DIA_YESNO = 1;

		/// <summary>
		/// Results of the one- and two-button popups: the first button reports 1, the second 2, and
		/// the back key -1 (see UiScreenManager.Update).
		/// </summary>
		public enum ButtonResult
		{
			OUT_SIDE_POPUP = -1,
			BUTTON_1 = 1,
			BUTTON_2 = 2
		}

		/// <summary>
		/// Index of a button in _TextButton, for SetButtonText, SetButtonOff and SetButtonColor.
		/// </summary>
		public enum ButtonPositions
		{
			BUTTON_1 = 0,
			BUTTON_2 = 1
		}

		/// <summary>
		/// Results of the generic two-button message popup: its first button reports Yes (3), its
		/// second No (4).
		/// </summary>
		public enum MessageResult
		{
			Custom1Click = BTN_YES,
			Custom2Click = BTN_NO
		}

		/// <summary>
		/// Results of the yes/no popups that report their buttons by position, Yes first.
		/// </summary>
		public enum Result
		{
			ButtonYes = 0,
			ButtonNo = 1
		}

		/// <summary>
		/// ChangeColor's pair: the highlighted image takes fColor, the other cColor.
		/// </summary>
		public Color fColor = new Color(1f, 1f, 1f, 1f);
		public Color cColor = new Color(0.5f, 0.5f, 0.5f, 1f);

		private Button[] mButtons;
		private ButtonPress mCallback;
		/// <summary>
		/// Stays -1 until Show runs, and SetButtonText does nothing while it is -1.
		/// </summary>
		private int mDialogType = -1;

		public delegate void ButtonPress(int buttonID);
		public event ButtonPress OnButtonPress;

		protected void Awake()
		{
			// Passing true includes inactive children, so buttons hidden in the prefab are still
			// wired and can later be re-enabled.
			mButtons = GetComponentsInChildren<Button>(true);
			for (int i = 0; i < mButtons.Length; i++) {
				// Names are tested for ok, cancel, yes, then no, and the first match wins. A name
				// containing none of these gets no listener.
				if (mButtons [i].name.Contains ("ok")) {
					mButtons [i].onClick.AddListener (() => ButtonClick (BTN_OK));
				} else if (mButtons [i].name.Contains ("cancel")) {
					mButtons [i].onClick.AddListener (() => ButtonClick (BTN_CANCEL));
				} else if (mButtons [i].name.Contains ("yes")) {
					mButtons [i].onClick.AddListener (() => ButtonClick (BTN_YES));
				} else if (mButtons [i].name.Contains ("no")) {
					mButtons [i].onClick.AddListener (() => ButtonClick (BTN_NO));
				}
			}
		}

		protected override void Start()
		{
			base.Start ();

		}

		public void HideImmediately()
		{
			HideDialog ();
		}

		public void ButtonClick(int btnID)
		{
			if (OnButtonPress != null) {
				// A negative id, such as -1 from the back key, is forwarded without the click
				// sound. With no subscriber the whole click is ignored, sound included.
				if (btnID > -1) {
					SoundManager.Instance.PlayUISound (SoundManager.UISOUND.BUTTON_CLICK, false, 1f);
				}
				OnButtonPress.Invoke (btnID);
			}
		}

		public void SetButtonOff(int aIndex)
		{
			// aIndex indexes _TextButton, not a button id. The text's parent is hidden as the
			// button, and an index at or past the end is ignored.
			if (aIndex < _TextButton.Length) {
				_TextButton [aIndex].transform.parent.gameObject.SetActive (false);
			}
		}

		public override bool DestroyOnBack()
		{
			return true;
		}

		public override bool DeActivateOnBack()
		{
			return false;
		}

		public void SetBodyText(string aText, bool aLocalizeFlag = false)
		{
			// With the flag set, aText becomes the I2 Localize term on a component added if
			// absent. Without it, the string is shown as is.
			if (aLocalizeFlag) {
				_TextBody.gameObject.GetOrAddComponent<I2.Loc.Localize> ().Term = aText;
			} else {
				_TextBody.text = aText;
			}
		}

		public void SetTitleText(LocalizationKey aKey)
		{
			// The enum member's name serves as the localization term.
			_TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize> ().Term = aKey.ToString ();
		}

		public void SetTitleText(string aText, bool aLocalizeFlag = false)
		{
			if (aLocalizeFlag) {
				_TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize> ().Term = aText;
			} else {
				_TextTitle.text = aText;
			}

		}

		public void EnableAllBtns()
		{
			for (int i = 0; i < mButtons.Length; i++) {
				mButtons [i].gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// The buttons keep the listeners Awake gave them; this subscribes callback to
		/// OnButtonPress.
		/// </summary>
		public void Show(string titleTxt, string messageTxt, int diaType, ButtonPress callback)
		{
			_TextTitle.text = titleTxt;
			_TextBody.text = messageTxt;
			mDialogType = diaType;
			gameObject.SetActive (true);
			mCallback = callback;
			// Hide removes only the callback stored here, which is the one from the most recent
			// Show.
			OnButtonPress += mCallback;
		}

		public void SetButtonText(int buttonID, string aLocalizationKey)
		{
			if (mDialogType == -1) {
				Debug.Log ("SetButtonText should be called after Dialog Show");
				return;
			}
			for (int i = 0; i < mButtons.Length; i++) {
				Button tmpButton = null;
				// These tests are not chained with else. Every button whose name contains the word
				// for the requested id is enabled, and aLocalizationKey is written straight to its
				// text with no lookup.
				if (mButtons [i].name.Contains ("ok") && buttonID == BTN_OK) {
					tmpButton = mButtons [i];
				}
				if (mButtons [i].name.Contains ("cancel") && buttonID == BTN_CANCEL) {
					tmpButton = mButtons [i];
				}
				if (mButtons [i].name.Contains ("yes") && buttonID == BTN_YES) {
					tmpButton = mButtons [i];
				}
				if (mButtons [i].name.Contains ("no") && buttonID == BTN_NO) {
					tmpButton = mButtons [i];
				}
				if (null != tmpButton) {
					tmpButton.gameObject.SetActive (true);
					tmpButton.GetComponentInChildren<Text> ().text = aLocalizationKey;
				}
			}
		}

		public void ChangeColor(int i)
		{
			// 0 highlights help and dims controller, 1 does the reverse, and any other value
			// leaves both unchanged.
			if (i == 0) {
				help.color = fColor;
				controller.color = cColor;
			} else if (i == 1) {
				help.color = cColor;
				controller.color = fColor;
			}

		}

		public void HideButton(int aButtonId)
		{
			// If Awake has not run, the array is filled from active children only. aButtonId is an
			// index into that array, not a BTN_ id.
			if (mButtons == null) {
				mButtons = GetComponentsInChildren<Button> ();
			}
			mButtons [aButtonId].gameObject.SetActive (false);

		}

		public void SetBGColor(Color aColor)
		{
			// With the sprite cleared, the Image draws a plain rectangle in aColor.
			Image bgImage = _MainPanel.GetComponent<Image> ();
			bgImage.sprite = null;
			bgImage.color = aColor;
		}

		// Add functions or screens when this dialog or screen is Hidden depends on request...
		public override void Hide()
		{
			// The callback is removed before the slide-out, so clicks during the tween no longer
			// reach it.
			if (mCallback != null) {
				OnButtonPress -= mCallback;
			}
			DisablePopup ();
		}

		public virtual void Hide(bool aIsAnimation)
		{
			
			// true slides out through Hide, which also removes the callback. false pops the screen
			// at once and keeps the subscription.
			if (aIsAnimation) {
				Hide ();
			} else {
				HideDialog ();
			}
		}

		protected virtual void OnEnable()
		{
			if (_MainPanel != null) {
				// setIgnoreTimeScale lets these tweens run while the game is paused. The panel
				// stops lower (at -350 in LEGEND mode, -209 otherwise) only for these popups while
				// a PausePopup exists. Every other case slides it to 0.
				if (_MainPanel.parent.gameObject.name.Contains ("PausePopup") || _MainPanel.parent.gameObject.name.Contains ("PfHelpPopup") || _MainPanel.parent.gameObject.name.Contains ("PfGenericPopup2Btn")|| _MainPanel.parent.gameObject.name.Contains ("PfRestartPopup")) {
					// FindObjectOfType finds only active objects, so this holds while a PausePopup
					// is shown.
					if (FindObjectOfType<PausePopup> ()) {
						if (ProfileManager.Instance.GetCurrGameMode () == GameMode.LEGEND) {
							LeanTween.moveLocalY (_MainPanel.gameObject, -350, 0.2f).setIgnoreTimeScale (true);
						} else {
							LeanTween.moveLocalY (_MainPanel.gameObject, -209, 0.2f).setIgnoreTimeScale (true);
						}
						return;
					}
				}
				LeanTween.moveLocalY (_MainPanel.gameObject, 0, 0.2f).setIgnoreTimeScale (true);
			}
		}

		protected virtual void OnDisable()
		{
			
		}

		public void DisablePopup()
		{

			if (_MainPanel != null) {
				SoundManager.Instance.PlayUISound (SoundManager.UISOUND.INFO_DISAPPEAR, false, 1f);

				// The panel slides 1000 units down over 0.2 s. The screen is popped, and the
				// manager told the animation finished, only when the tween completes.
				LeanTween.moveLocalY (_MainPanel.gameObject, -1000, 0.2f).setOnComplete (() => {
					HideDialog ();
					UiScreenManager.pInstance.AnimationComplete ();
				});
			} else {
				// With no panel to animate, the screen is popped at once and AnimationComplete is
				// not called.
				HideDialog ();
			}
		}

		void HideDialog()
		{
			// Unity's bool test also fails for a destroyed manager, and in that case the singleton
			// is used instead.
			if (mUIManager) {
				mUIManager.PopScreen (false, false);
			} else {
				UiScreenManager.pInstance.PopScreen (false, false);
			}

		}


		/// <summary>
		/// Does the same as SetBGColor.
		/// </summary>
		public void SetGBColor(Color aColor)
		{
			Image bgImage = _MainPanel.GetComponent<Image> ();
			bgImage.sprite = null;
			bgImage.color = aColor;
		}

		public void SetTitleColor(Color aBgColor, Color aTextColor)
		{
			// The tinted image is the nearest Image on the title or its parents.
			_TextTitle.GetComponentInParent<Image> ().color = aBgColor;
			_TextTitle.color = aTextColor;
		}

		public void SetTextBodyColor(Color aColor)
		{
			_TextBody.color = aColor;
		}

		public void SetButtonColor(int aIndex, Color aBgColor, Color aTextColor)
		{
			// aIndex indexes _TextButton, as ButtonPositions does. The tinted image is the nearest
			// Image on the text or its parents.
			_TextButton [aIndex].color = aTextColor;
			_TextButton [aIndex].GetComponentInParent<Image> ().color = aBgColor;
		}

	}
}
