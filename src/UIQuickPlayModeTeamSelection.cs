using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ss;

public class UIQuickPlayModeTeamSelection : UiOverlayScreen
{
	public List<CountryFlagContainer> countryFlags;
	public Image myTeamImage, oppTeamImage;


	public Text _TimerText;
	public GameObject _SeasonTeamPrefab;

	public Transform _TeamObjectContainer;

	public SeasonModePlayerInfo[] _PlayerInfos;

	public Toggle[] _difficultyGroup;
	public Toggle[] _oversToggleGroup;

	public Toggle[] _timeOfDayToggleGroup;

	public Toggle[] _stadiumsToggleGroup;

	public Selector _myTeam, _oppTeam, _stadium;


	private QuickPlayModeTeam[] mTotalTeamData;
	private QuickPlayModeTeam mSelectTeamData;

	private int currentSelectedTeamId = -1;

	public Text _SelectTeamTitleText;
	public Text _TeamRoasterTitleText;
	public Text _NextButtonText;
	public Text _YourTeamTitleTextPanel;
	public Text _OpponentTeamTitleTextPanel;
	public Text _NextBtnOnTeamSelectionPanel;
	public Text _BackBtnOnTeamSelectionPanel;
	public Text _MatchLengthOnSelectionPanel;
	public Text _TimeOfDayOnSelectionPanel;
	public Text _DifficultyOnSelectionPanel;
	public Text _EasyOnSelectionPanel;
	public Text _MediumOnSelectionPanel;
	public Text _HardOnSelectionPanel;
	public Text _NextBtnOnSelectionPanel;
	public Text _BackBtnOnSelectionPanel;
	public Text _OverOption1Txt;
	public Text _OverOption2Txt;
	public Text _OverOption3Txt;
	public Text _DayTxt;
	public Text _NightTxt;

	private bool mIsShowCalled;
	private bool mIsStartCalled;

	private SeasonModeData mSeasonModeData;
	private bool isUpdating;

	private SeasonModeData.UserSeasonStatus mUserCurrentStatus;

	private UiDialog mConfirmationPopUp;
	private UiDialog mExpirePopUp;

	protected override void Awake ()
	{
		base.Awake ();
		mID = UiScreenID.SCREEN_SEASON_MODE_TEAM_SELECTION_SCREEN;
	}

	void OnEnable ()
	{
		if (mSeasonModeData == null) {
			mSeasonModeData = StaticGameData.Instance.GetSeasonModeData ();
		}

		isUpdating = false;
		_TimerText.text = string.Empty;
	}

	void OnDisable ()
	{
	}

	void HandleSeasonStatusResponse (SeasonModeData.UserSeasonStatus aStatus)
	{
		mUserCurrentStatus = aStatus;
		// Both known states restart the countdown. Any other status leaves isUpdating unchanged.
		switch (mUserCurrentStatus) {
		case SeasonModeData.UserSeasonStatus.eNotEnterYet:
			isUpdating = true;
			break;
		case SeasonModeData.UserSeasonStatus.ePlayingSeasonMode:
			isUpdating = true;
			break;
		}
	}

	void HandleTimerStatusUpdate (SeasonModeData.StatusFor aStatusFor)
	{
		switch (aStatusFor) {
		// When a season-related timer changes, the countdown stops and the status is requested
		// again. HandleSeasonStatusResponse turns the countdown back on.
		case SeasonModeData.StatusFor.eSeasonRelated: {
				isUpdating = false;
				_TimerText.text = string.Empty;

				mSeasonModeData.RequestForUserSeasonStatus (aStatusFor);
			}
			break;
		}
	}

	protected override void Start ()
	{
		base.Start ();
		mIsStartCalled = true;
		ResetData ();
		Init ();
		CreateTeams ();
	}

	public override void Show ()
	{
		mIsShowCalled = true;

		// Setup runs here only after Start has run. Before that, the screen is switched on and
		// Start performs the same reset, Init and team build itself.
		if (!mIsStartCalled) {
			gameObject.SetActive (true);
		} else {
			Hide ();
			base.Show ();

			// The status is cleared before the new request, so the timer waits for a fresh
			// response.
			mUserCurrentStatus = SeasonModeData.UserSeasonStatus.eNone;

			mSeasonModeData.RequestForUserSeasonStatus (SeasonModeData.StatusFor.eSeasonRelated);

			ResetData ();

			Init ();

			CreateTeams ();
		}
	}


	protected override void Update ()
	{
		if (isUpdating) {
			// The label is rebuilt every frame while the countdown runs.
			_TimerText.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_PACK_CARD_TIME_LEFT.ToString ()) + " " + mSeasonModeData.GetSeasonDisplayTimer (SeasonModeData.StatusFor.eSeasonRelated);
		} else {
			_TimerText.text = string.Empty;
		}

	}


	private void Init ()
	{

		_SelectTeamTitleText.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_SELECT_YOUR_TEAM.ToString ());
		_TeamRoasterTitleText.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_TEAM_ROASTER_TEXT.ToString ());
		_NextButtonText.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_NEXT.ToString ());
		_YourTeamTitleTextPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_YOUR_TEAM_TITLE.ToString ());
		_OpponentTeamTitleTextPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_OPPONENT_TEAM_TITLE.ToString ());
		_NextBtnOnTeamSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_NEXT_BUTTON.ToString ());
		_BackBtnOnTeamSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_BACK_BUTTON.ToString ());
		_MatchLengthOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_MATCH_LENGTH.ToString ());
		_TimeOfDayOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_MATCH_TIME_TITLE.ToString ());
		_DifficultyOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_DIFFICULTY.ToString ());
		_OverOption1Txt.text = "2 " + I2Utility.Instance.GetTermValue (LocalizationKey.KEY_OVERS_TXT.ToString ());
		_OverOption2Txt.text = "5 " + I2Utility.Instance.GetTermValue (LocalizationKey.KEY_OVERS_TXT.ToString ());
		_OverOption3Txt.text = "10 " + I2Utility.Instance.GetTermValue (LocalizationKey.KEY_OVERS_TXT.ToString ());
		_DayTxt.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_MATCH_TIME_DAY.ToString ());
		_NightTxt.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_MATCH_TIME_NIGHT.ToString ());
		_EasyOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_EASY.ToString ());
		_MediumOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_MEDIUM.ToString ());
		_HardOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_HARD.ToString ());
		_NextBtnOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_NEXT_BUTTON.ToString ());
		_BackBtnOnSelectionPanel.text = I2Utility.Instance.GetTermValue (LocalizationKey.KEY_BACK_BUTTON.ToString ());

		// The id is forced to 1 and then checked against the quick play ids. If 1 is not among
		// them, the first season-mode id is used.
		currentSelectedTeamId = 1;

		if (currentSelectedTeamId < 0) {
			currentSelectedTeamId = StaticGameData.Instance.GetSeasonModeData ().GetTeamIds () [0];
		} else {
			// An empty idList leaves isMatch false and falls through to the season-mode fallback.
			int[] idList = StaticGameData.Instance.GetTeamIds (GameMode.QuickPlay);
			bool isMatch = false;
			for (int i = 0; i < idList.Length; i++) {
				if (currentSelectedTeamId == idList [i]) {
					isMatch = true;
					break;
				}
			}

			if (!isMatch) {
				currentSelectedTeamId = StaticGameData.Instance.GetSeasonModeData ().GetTeamIds () [0];
			}
		}
	}

	private void SetPlayerInfos ()
	{
		TeamDataContainer _data = StaticGameData.Instance.GetTeamInfo (currentSelectedTeamId, GameMode.QuickPlay);
		Cricketer[] cricketersInfo = _data.GetCricketerList ();

		// cricketersInfo must hold at least as many entries as _PlayerInfos, or indexing throws.
		for (int i = 0; i < _PlayerInfos.Length; i++) {
			_PlayerInfos [i].SetData (cricketersInfo [i]);
		}
	}

	private void CreateTeams ()
	{
		// The old lists are emptied before being replaced, so anything else still holding them
		// also sees them empty.
		_myTeam.valuesList.Clear ();
		_oppTeam.valuesList.Clear ();
		_myTeam.valuesList = new List<string> ();
		_oppTeam.valuesList = new List<string> ();

		// The quick play team table is read with keys 1 to Count, so selector position 0 holds key
		// 1. OnConfirmClick relies on this by reading entry currentCount + 1. For example, a
		// selector on position 2 maps to table key 3.
		for (int i = 1; i < StaticGameData.Instance.GetQuickPlayTeamInfo ().Count + 1; i++) {
			_myTeam.valuesList.Add (StaticGameData.Instance.GetQuickPlayTeamInfo () [i]._CountryShortName);
			_oppTeam.valuesList.Add (StaticGameData.Instance.GetQuickPlayTeamInfo () [i]._CountryShortName);
		}
		// The opponent starts on the second entry, position 1, rather than on position 0.
		_oppTeam.currentCount = 1;
		// The flag lookups read valuesList[currentCount], so they must run after both lists are
		// filled.
		MyTeamIndex ();
		OppTeamIndex ();
		_myTeam.showInitialTeamNames ();
		_oppTeam.showInitialTeamNames ();

		gameObject.SetActive (true);
	}

	private void ResetData ()
	{
		mSelectTeamData = null;

		if (mTotalTeamData != null) {
			for (int i = 0; i < mTotalTeamData.Length; i++) {
				// Each slot is nulled before its object is destroyed. Destroy takes effect at the
				// end of the frame, so the object still exists until then.
				GameObject _uss = mTotalTeamData [i].gameObject;
				mTotalTeamData [i] = null;
				Destroy (_uss);
			}
		}

		// The array itself is dropped, so later calls see null and skip the loop.
		mTotalTeamData = null;
	}

	private void ShowSelectedItem ()
	{
		for (int j = 0; j < mTotalTeamData.Length; j++) {
			if (mTotalTeamData [j]._TeamID == currentSelectedTeamId) {
				mTotalTeamData [j].OnSelected (true);
			} else {
				mTotalTeamData [j].OnSelected (false);
			}
		}
	}

	private int GetIndexOfSelectedTeam ()
	{
		// If no team matches, or the array is empty, the method returns 0, the same value as a
		// match at the first slot.
		for (int i = 0; i < mTotalTeamData.Length; i++) {
			if (mTotalTeamData [i]._TeamID == currentSelectedTeamId) {
				return i;
			}
		}

		return 0;
	}

	public override void OnBack ()
	{
		mIsShowCalled = false;
		// Team objects are destroyed before control returns to the parent.
		ResetData ();
		base.OnBack ();

		SoundManager.Instance.PlayUISound (SoundManager.UISOUND.BUTTON_CLICK, false, 1.0f);
		((UiHome)mParent).OnClickHome ();
		VRManager.pVRManagerInstance.ActivateMiddlePanel ();
		gameObject.SetActive (false);
	}

	public void OnNextClick ()
	{
		OnConfirmClick ();
	}

	public void MyTeamIndex ()
	{
		int flagIndex = FindFlagIndex (_myTeam);
		// When no flag has the selected short name, the image is hidden instead of showing a stale
		// sprite.
		if (flagIndex != -1) {
			myTeamImage.gameObject.SetActive (true);
			myTeamImage.sprite = countryFlags [flagIndex].flagImage;
		} else {
			myTeamImage.gameObject.SetActive (false);
		}
	}

	public void OppTeamIndex ()
	{
		int flagIndex = FindFlagIndex (_oppTeam);
		if (flagIndex != -1) {
			oppTeamImage.gameObject.SetActive (true);
			oppTeamImage.sprite = countryFlags [flagIndex].flagImage;
		} else {
			oppTeamImage.gameObject.SetActive (false);
		}
	}

	private int FindFlagIndex (Selector currentList)
	{
		for (int i = 0; i < countryFlags.Count; i++) {
			// Matching is exact string equality between the flag name and the selector's current
			// value.
			if (countryFlags [i].flagName == currentList.valuesList [currentList.currentCount]) {
				return i;
			}
		}
		return -1;
	}

	private void ResultConfirmationPopup (int aResult)
	{
		// Result 3 closes the popup and result 4 confirms the match. Any other value is ignored.
		switch (aResult) {
		case 3:
			{
				mConfirmationPopUp.Hide ();
			}
			break;
		case 4:
			{
				OnConfirmClick ();
			}
			break;
			
		}
	}

	private void ResultExpirePopup (int aResult)
	{
		mExpirePopUp.HideImmediately ();
		OnBack ();
	}

	public void OnConfirmClick ()
	{
		Debug.LogError (_myTeam.currentCount + "::: move to team selection::: " + _oppTeam.currentCount);



		// If no toggle is on, the first option, index 0, is used. Difficulty below follows the
		// same rule.
		int overSelection = 0;
		for (int i = 0; i < _oversToggleGroup.Length; i++) {
			if (_oversToggleGroup [i].isOn) {
				overSelection = i;
				break;
			}
		}

		int diffcultySelection = 0;
		for (int i = 0; i < _difficultyGroup.Length; i++) {
			if (_difficultyGroup [i].isOn) {
				diffcultySelection = i;
				break;
			}
		}

		string stadiumSelection = string.Empty;
		bool nighName = false;

		// The time-of-day toggle only chooses a fallback stadium. It also fixes the night flag,
		// which the stadium loop below never changes.
		if (_timeOfDayToggleGroup [0].isOn) {
			stadiumSelection = "Newzealand_Stadium";
			nighName = false;
		} else {
			stadiumSelection = "Sharjah_Stadium_Night";
			nighName = true;
		}

		for (int i = 0; i < _stadiumsToggleGroup.Length; i++) {
			if (_stadiumsToggleGroup [i].isOn) {
				// The first stadium toggle that is on replaces the fallback, and its child label
				// text becomes the stadium name.
				stadiumSelection = _stadiumsToggleGroup [i].GetComponentInChildren<Text> ().text;
				break;
			}
		}

		// int.Parse throws FormatException if an overs entry is not a whole number. The same
		// parsed value is used for the target, the match data and the saved overs.
		int targetScore = StaticGameData.Instance.GetQuickPlayTarget (StaticGameData.Instance.QuickPlayDifficulty () [diffcultySelection], int.Parse (StaticGameData.Instance.QuickPlayOvers () [overSelection]));

		StaticGameData.Instance.SetQuickPlayMatchData (StaticGameData.Instance.GetQuickPlayTeamInfo () [_myTeam.currentCount + 1]._TeamId, StaticGameData.Instance.GetQuickPlayTeamInfo () [_oppTeam.currentCount + 1]._TeamId, int.Parse (StaticGameData.Instance.QuickPlayOvers () [overSelection]), stadiumSelection, targetScore, nighName);


		// These keys keep the last choices, using the same team ids that were sent to
		// SetQuickPlayMatchData.
		PlayerPrefsPlus.SetInt ("KEY_MY_TEAM", StaticGameData.Instance.GetQuickPlayTeamInfo () [_myTeam.currentCount + 1]._TeamId);
		PlayerPrefsPlus.SetInt ("KEY_OPP_TEAM", StaticGameData.Instance.GetQuickPlayTeamInfo () [_oppTeam.currentCount + 1]._TeamId);
		PlayerPrefsPlus.SetInt ("KEY_OVERS", int.Parse (StaticGameData.Instance.QuickPlayOvers () [overSelection]));
		PlayerPrefsPlus.SetString ("KEY_STADIUM", stadiumSelection);
		PlayerPrefsPlus.SetInt ("KEY_TARGET_SCORE", targetScore);
		PlayerPrefsPlus.SetBool ("KEY_MODE", nighName);

		// Before the match starts, the offline season-mode progress is cleared: revive data, loss
		// count, pending reward, last score and match index.
		OfflineModeProfileData.Instance.SetSeasonModeReviveData (string.Empty);
		OfflineModeProfileData.Instance.SetMatchLoseCount (0);
		OfflineModeProfileData.Instance.SetRewardPendingStatus (string.Empty, string.Empty, true, true);
		OfflineModeProfileData.Instance.SetLastScore (0, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
		OfflineModeProfileData.Instance.SetCurrentPlayingMatchIndex (-1, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
		OfflineModeProfileData.Instance.ClearCurrentPlayingMatchIndex (OfflineModeProfileData.ProfileDataFor.eForSeasonMode);


		ResetData ();

		TeamDataContainer _dataContainer = StaticGameData.Instance.GetTeamInfo (currentSelectedTeamId, GameMode.QuickPlay);

		gameObject.SetActive (false);

		// Shown by Home as the season's team screen (Show), the chosen team joins the season and
		// the fixtures open.
		if (mIsShowCalled) {
			mIsShowCalled = false;
			JoinSeason (StaticGameData.Instance.GetQuickPlayTeamInfo () [_myTeam.currentCount + 1]._TeamId);
			((UiHome)mParent).ShowChildScreen (UiScreenID.SCREEN_SEASON_MODE_FIXTURE);
		}
	}

	/// <summary>
	/// The player's team for the season. Joining this season for the first time also keeps its id
	/// and the player's own end time. The IPL team id makes Home open the fixtures from now on.
	/// </summary>
	private void JoinSeason (int aTeamId)
	{
		SeasonModePBData aSeasonModePBData = mSeasonModeData.GetSeasonModePbData ();
		aSeasonModePBData._CurrentUserTeamID = aTeamId;
		if (aSeasonModePBData._CurrentSeasonID != mSeasonModeData.SeasonId) {
			aSeasonModePBData._CurrentSeasonID = mSeasonModeData.SeasonId;
			aSeasonModePBData._UserSeasonEndDateTime = mSeasonModeData.GetEndDateTimeToSaveInServer (SeasonModeData.StatusFor.eSeasonRelated).ToString ();
			aSeasonModePBData._TotalTourParticipationCount = aSeasonModePBData._TotalTourParticipationCount + 1;
		}
		mSeasonModeData.SaveSeasonModePbData (aSeasonModePBData);
		mSeasonModeData.UpdateUserSeasonStatus ();
		OfflineModeProfileData.Instance.SetIPLTeamId_Fixtures (aTeamId, mSeasonModeData.GetTeamIds ().Length);
	}

	private void OnClickTeam (int teamIndex)
	{
		currentSelectedTeamId = teamIndex;
		ShowSelectedItem ();

		SetPlayerInfos ();
	}
}
