/*
 * Drives a scripted batting tutorial as a state machine over FTUEType: each step shows a pop-up,
 * and closing it (by the continue button, a swipe, or the run or loft button) runs
 * OnActionHidePopUp, which picks the next step, may bowl a configured delivery through
 * OnStartAction, and starts WaitAndShowNextPopUp. That coroutine waits until mIsTimerAllow is true
 * and then mWaitTime seconds before showing the next pop-up. For steps that depend on play, Update
 * watches the core engine's game state, opens that gate and disables itself. CheckForAvoidReplay
 * polls the engine alongside for the whole session. After the result step, OnStartSyncing grants
 * or withholds rewards, plays a top-bar reward animation and loads the Home scene, or shows a
 * popup that leads to the Startup scene.
 */
using System.Collections;
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Must sit under a UiIngameFTUE parent, since Start reads the game manager through
/// GetComponentInParent and casts its gameplay instance to GamePlayLegendaryMode.
/// </summary>
public class UIFTUEWaitForInput : MonoBehaviour
{
	public GameObject _HelpPanel;

	/// <summary>
	/// _PfFTUEPopUp and _HelpPanel are prefabs; the live copies are held in mFTUEPopUp and
	/// mHelpPanel, created on first use by GetFTUEPrefab and GetHelpPanelPrefab.
	/// </summary>
	public FTUEPopUp _PfFTUEPopUp;
	public Button _ContinueButton;
	public GameObject _MinimapFieldObj;
	public GameObject _SwipeAnimObj;
	public GameObject _HandObj;
	public GameObject _RunAnimObj;
	public GameObject _LoftAnimObj;
	/// <summary>
	/// All of these are hidden when the loft button is pressed.
	/// </summary>
	public GameObject[] _LoftButtonTutGOS;
	private FTUEPopUp mFTUEPopUp;
	private GameObject mHelpPanel;

	/// <summary>
	/// Read by AnimateMinimapField at the start of each pulse cycle, so turning it off takes effect
	/// only when the running cycle ends.
	/// </summary>
	private bool mIsMinimapAnimationOn;
	private GamePlayLegendaryMode mGamePlayLegendMode;
	/// <summary>
	/// Current tutorial step; OnActionHidePopUp advances it, and Update changes it when a hit is
	/// detected, before the next pop-up reads it.
	/// </summary>
	private FTUEType mCurrentFTUEStatus;
	/// <summary>
	/// Gate for WaitAndShowNextPopUp: timed steps set it true directly, play-driven steps leave it
	/// false until Update sees the awaited game state; the coroutine clears it again before
	/// showing.
	/// </summary>
	private bool mIsTimerAllow;
	/// <summary>
	/// Shared by the three miss-tracking steps in Update; set on seeing BALLRELEASE and cleared
	/// when either the hit or the miss branch fires.
	/// </summary>
	private bool mBallReleased = false;
	/// <summary>
	/// Index into pList_FTUE_Delivery of the delivery last set up by OnStartAction; the swipe steps
	/// read its _ForceShotParam for timing, hand rotation and swipe region, so OnStartAction must
	/// run before those reads.
	/// </summary>
	private int mCurrentBallIndex = 0;

	private bool mIsFirstPopUp = true;

	#region TIME_BASED_DELAY//timings are handled on popup shown,not on popup hide,so mWaitTime is used to show popup

	private float mTimeBowlerRunToMinMapShow = 3;
	private float mTimeDelayPopupShow = 0.5f;
	private float mTimeSpineBallSwipeShotSuccess = 3;
	private float mTimeSpineBallHitSuccess = 3;
	private float mTimeToRunCross = 3;
	private float mTimeMediumFastBallSwipeShotSuccess = 3;
	private float mTimeMediumFastBallHitSuccess = 3;
	private float mTimeChargeSwipeShotSuccess = 3;
	private float mTimePowerSwipeShotSuccess = 3;
	/// <summary>
	/// Read by WaitAndShowNextPopUp only after the gate opens, so Update can still replace it, as
	/// the hit branches do, before the delay starts.
	/// </summary>
	private float mWaitTime = 0;
#endregion

    /// <summary>
    /// Non-null while a reward popup is up; both Show methods return early then, so repeated calls
    /// do not stack popups. It is cleared only on result 3.
    /// </summary>
    private UiDialog mMessageBox;
    private UiTopBar mUiTopBar;

    public void Start()
    {
        // GetHelpPanelPrefab instantiates the panel on this first call, so it exists, hidden, from
        // the start.
        GetHelpPanelPrefab().SetActive(false);
        // Configured delays replace the field defaults; mTimeBowlerRunToMinMapShow and
        // mTimeDelayPopupShow keep their built-in 3 and 0.5 seconds.
        mTimeSpineBallSwipeShotSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterSpineSwipeSuccessDelay;
        mTimeSpineBallHitSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterSpineSwipeHitDelay;
        mTimeToRunCross = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterRunBallHitDelay;
        mTimeMediumFastBallSwipeShotSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterMediumFastSwipeSuccessDelay;
        mTimeMediumFastBallHitSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterMediumFastSwipeHitDelay;
        mTimeChargeSwipeShotSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterChargeSwipeSuccessDelay;
        mTimePowerSwipeShotSuccess = StaticGameData.Instance.pFTUEParam.pTime_Param._AfterPowerSwipeSuccessDelay;

        mGamePlayLegendMode = (GamePlayLegendaryMode)GetComponentInParent<UiIngameFTUE>().pGameManagerRef.pGamePlayInstance;
        // The field preset and bowler type of delivery 0 are applied before the minimap icons are
        // built from the fielder list and ball position.
        GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPositionForFtue(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[0]._FieldSetting);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setBowlerTypeId(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[0]._BowlerType);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_SetField();
        //set wickets disable here
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript().wicketsObj.GetComponent<wicketScript>().DisableWicketColliders();
        _MinimapFieldObj.GetComponent<MiniMap>().InitiateIcon(mGamePlayLegendMode.pCharacterLoader.List_FielderGO, mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.GetBallPos());
        // All hint objects start hidden; OnActionShowPopUp turns each one on at its step.
        _MinimapFieldObj.SetActive(false);
        _SwipeAnimObj.SetActive(false);
        _RunAnimObj.SetActive(false);
        _LoftAnimObj.SetActive(false);

        SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true);

        // The welcome pop-up comes first, after mTimeDelayPopupShow (0.5 s), because the gate is
        // opened here.
        mCurrentFTUEStatus = FTUEType.eWelcomeInfoLegendaryFTUE;
        // The button stays off until OnShowPopUpCoroutine has finished sliding the pop-up in.
        _ContinueButton.interactable = false;
        mIsTimerAllow = true;
        mWaitTime = mTimeDelayPopupShow;
        StartCoroutine(WaitAndShowNextPopUp());
        mGamePlayLegendMode.GetCurrBatsmanGO().GetComponent<HeroCricketerCharacter>().ActivateHelmet();
        // Runs for the life of this component, independent of the step chain.
        StartCoroutine(CheckForAvoidReplay());
    }
    /// <summary>
    /// Creates the panel on demand if it does not exist yet.
    /// </summary>
    public void SetHelpPanelActiveStatus(bool aIsActive)
    {
        GetHelpPanelPrefab().SetActive(aIsActive);
    }
    /// <summary>
    /// Sets up and bowls delivery aBallIndex: field preset, bowler type, right-handed bowler,
    /// field, batting reset, then the throw and the start-bowling flag. With aIsForceShot the bat
    /// force, shot type and region are fixed from _ForceShotParam; otherwise the force vector is
    /// passed with the _NaturalShotParam minimum and maximum magnitudes. The steps use indices 0 to
    /// 6.
    /// </summary>
    void OnStartAction(int aBallIndex,bool aIsForceShot )
    {
        // Stored first so later reads of the current delivery, such as SetHandRotaion and the
        // _Timing lookups, use this entry.
        mCurrentBallIndex = aBallIndex;
        mGamePlayLegendMode.SetBowlingBattingParamForEachDelivery(false);
        GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPositionForFtue(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._FieldSetting);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setBowlerTypeId(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._BowlerType);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setIsBowlerLefty(false);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_SetField();
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_throwBall(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._BallDeliveryType);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(true);
        if (aIsForceShot)
        {
            mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript().SetBatForceForTutorialOnly(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._ForceShotParam._ForceVector);
            mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef._ShotSelectionData.SetTutorialShot(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._ForceShotParam._ShotType,StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._ForceShotParam._Region);
        }
        else
        {
            mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript().SetBatForceForTutorialOnly(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._ForceShotParam._ForceVector,StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._NaturalShotParam._MinMagnitude,StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[aBallIndex]._NaturalShotParam._MaxMagnitude);
        }
    }
    #region POPUP

    /// <summary>
    /// Lazily instantiates the pop-up under this transform; Unity's null check also treats a
    /// destroyed copy as missing, so a call after TutorialEnd would make a new one.
    /// </summary>
    FTUEPopUp GetFTUEPrefab()
	{
		if (mFTUEPopUp == null)
		{
			mFTUEPopUp = Instantiate(_PfFTUEPopUp, transform);
		}
		return mFTUEPopUp;
	}

	/// <summary>
	/// Same lazy pattern for the help panel.
	/// </summary>
	GameObject GetHelpPanelPrefab()
	{
		if (mHelpPanel == null)
		{
			mHelpPanel = Instantiate(_HelpPanel, transform);
		}
		return mHelpPanel;
	}

	private void OnShowPopUp()
	{
		StartCoroutine(OnShowPopUpCoroutine());
	}

	private void OnHidePopUp()
	{
		StartCoroutine(OnHidePopUpCoroutine());
	}

	/// <summary>
	/// Runs the step's show-side actions first, so pauses and hint objects appear with the pop-up,
	/// then fills it for the current step and slides it in over 0.6 s.
	/// </summary>
	private IEnumerator OnShowPopUpCoroutine()
	{
		OnActionShowPopUp();
		float delayTime = 0;
		GetFTUEPrefab().SetData(mCurrentFTUEStatus);
		GetFTUEPrefab().gameObject.SetActive(true);
		GetFTUEPrefab().MoveUp(0.6f, delayTime);
		delayTime += 0.6f;
		yield return new WaitForSeconds(delayTime);
		delayTime = 0;
		// After the slide-in, steps whose pop-up closes another way keep the continue button off:
		// the four swipe-info steps close through SwipeDetectedOnExpectedRegion, and
		// ePowerShotInfo and eRunBallHitInfo through the loft and run buttons.
		switch (mCurrentFTUEStatus)
		{
			case FTUEType.eChargeSwipeShotInfo:
			case FTUEType.ePowerSwipeShotInfo:
			case FTUEType.eMediumFastBallSwipeShotInfo:
			case FTUEType.eSpineBallSwipeShotInfo:
				break;
			case FTUEType.ePowerShotInfo:
			case FTUEType.eRunBallHitInfo:
				break;
			default:
				_ContinueButton.interactable = true;
				break;

		}

		yield return null;
	}
	
	/// <summary>
	/// Slides the pop-up out over 0.6 s and only then advances the step, so the next step's actions
	/// start after the pop-up is gone.
	/// </summary>
	private IEnumerator OnHidePopUpCoroutine()
	{
		float delayTime = 0;
		GetFTUEPrefab().MoveDown(0.6f, delayTime);
		delayTime += 0.6f;
		yield return new WaitForSeconds(delayTime);
		delayTime = 0;
		OnActionHidePopUp();
		yield return null;
	}

	/// <summary>
	/// Every path that closes a pop-up ends here, including the swipe, run and loft callbacks; the
	/// button is disabled at once so a second tap cannot start a second hide. On eResultScreenInfo
	/// the reward flow starts instead of a hide.
	/// </summary>
	public void OnClickContinue()
	{
		_ContinueButton.interactable = false;

        if (mCurrentFTUEStatus == FTUEType.eResultScreenInfo)
        {
            OnStartSyncing();
        }else
        {
            OnHidePopUp();
        }

    }

    /// <summary>
    /// Sets the z rotation of the swipe arrow and the hand from the current delivery's
    /// _SwipeArrowRotation and _HandRotation; called once the step's delivery index is set.
    /// </summary>
    void SetHandRotaion()
    {
        _SwipeAnimObj.transform.eulerAngles = new Vector3(0, 0, StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._SwipeArrowRotation);
		_HandObj.transform.eulerAngles = new Vector3(0, 0, StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._HandRotation);
    }
    /// <summary>
    /// Chooses the step after the one whose pop-up was just hidden. Timed steps open mIsTimerAllow
    /// themselves; steps that wait on play keep it closed, enable Update and let Update open it.
    /// CEI_setPauseStatus(false) resumes the play that the matching show action paused.
    /// </summary>
    private void OnActionHidePopUp()
	{
		switch (mCurrentFTUEStatus)
		{
			case FTUEType.eWelcomeInfoLegendaryFTUE:
				mCurrentFTUEStatus = FTUEType.eCommonInfo;
				mIsTimerAllow = true;
				mWaitTime = 0.4f;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Delivery 0 is bowled now with a forced shot; the minimap pop-up appears
			// mTimeBowlerRunToMinMapShow (3 s) later and pauses play there.
			case FTUEType.eCommonInfo:
				mCurrentFTUEStatus = FTUEType.eMinimapFieldInfo;
				OnStartAction(0,true);
				mIsTimerAllow = true;
                mWaitTime = mTimeBowlerRunToMinMapShow;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Play resumes; Update opens the gate at BALLRELEASE, and the swipe pop-up then waits
			// this delivery's _Timing seconds before pausing play for the swipe.
			case FTUEType.eMinimapFieldInfo:
				mCurrentFTUEStatus = FTUEType.eSpineBallSwipeShotInfo;
				SetMinimapAnimStatus(false);
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
                mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>()._IsFTUE = true;
                mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Timing;
                SetHandRotaion();
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Reached from the swipe callback, which has already resumed play; the success pop-up
			// follows after the configured delay.
			case FTUEType.eSpineBallSwipeShotInfo:
				mCurrentFTUEStatus = FTUEType.eSpineBallSwipeShotSuccess;
				mIsTimerAllow = true;
                mWaitTime = mTimeSpineBallSwipeShotSuccess;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eSpineBallSwipeShotSuccess:
				mCurrentFTUEStatus = FTUEType.eSpineBallTryYourSelfInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Bowls delivery 1 with a natural shot; Update then decides hit or miss.
			case FTUEType.eSpineBallTryYourSelfInfo:
				mCurrentFTUEStatus = FTUEType.eSpineBallMissInfo;
				OnStartAction(1,false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// A miss keeps the same step and bowls delivery 1 again, so the learner retries until
			// a hit makes Update switch to eSpineBallHitInfo.
			case FTUEType.eSpineBallMissInfo:
				mCurrentFTUEStatus = FTUEType.eSpineBallMissInfo;
				OnStartAction(1,false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eSpineBallHitInfo:
				mCurrentFTUEStatus = FTUEType.eRunTryInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Delivery 2 runs through the same hit-or-miss loop; a hit leads to the run prompt.
			case FTUEType.eRunTryInfo:
				mCurrentFTUEStatus = FTUEType.eRunBallMissInfo;
				OnStartAction(2, false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
                break;

			case FTUEType.eRunBallMissInfo:
				mCurrentFTUEStatus = FTUEType.eRunBallMissInfo;
                OnStartAction(2,false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Reached from OnClickRunButton; Update stays off and the success pop-up waits
			// mTimeToRunCross seconds.
			case FTUEType.eRunBallHitInfo:
				mCurrentFTUEStatus = FTUEType.eRunBallSuccessInfo;
				mIsTimerAllow = true;
				enabled = false;
                mWaitTime = mTimeToRunCross;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			// No delivery is bowled here: the show action for eChangeBowlerInfo bowls delivery 3
			// and pauses when its pop-up appears.
			case FTUEType.eRunBallSuccessInfo:
				mCurrentFTUEStatus = FTUEType.eChangeBowlerInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// mCurrentBallIndex is already 3 from that show action, so _Timing and the hand
			// rotation come from delivery 3.
			case FTUEType.eChangeBowlerInfo:
				mCurrentFTUEStatus = FTUEType.eMediumFastBallSwipeShotInfo;
                mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>()._IsFTUE = true;
                mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Timing;
                SetHandRotaion();
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eMediumFastBallSwipeShotInfo:
				mCurrentFTUEStatus = FTUEType.eMediumFastBallSwipeShotSuccess;
				mIsTimerAllow = true;
                mWaitTime = mTimeMediumFastBallSwipeShotSuccess;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eMediumFastBallSwipeShotSuccess:
				mCurrentFTUEStatus = FTUEType.eMediumFastBallTryYourSelfInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Delivery 4 with a natural shot; the miss step below repeats it until a hit.
			case FTUEType.eMediumFastBallTryYourSelfInfo:
				mCurrentFTUEStatus = FTUEType.eMediumFastBallMissInfo;
				OnStartAction(4,false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eMediumFastBallMissInfo:
				mCurrentFTUEStatus = FTUEType.eMediumFastBallMissInfo;
				OnStartAction(4,false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eMediumFastBallHitInfo:
				mCurrentFTUEStatus = FTUEType.eChargeShotInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;
				
			// Delivery 5 is bowled with a forced shot before its _Timing is read, so the delay and
			// rotation match it.
			case FTUEType.eChargeShotInfo:
				mCurrentFTUEStatus = FTUEType.eChargeSwipeShotInfo;
                mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>()._IsFTUE = true;
                OnStartAction(5,true);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Timing;
                SetHandRotaion();
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eChargeSwipeShotInfo:
				mCurrentFTUEStatus = FTUEType.eChargeSwipeShotSuccess;
				mIsTimerAllow = true;
                mWaitTime = mTimeChargeSwipeShotSuccess;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.eChargeSwipeShotSuccess:
				mCurrentFTUEStatus = FTUEType.ePowerShotInfo;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Reached from OnClickLoftButton, which has already set power status; delivery 6
			// follows the same forced-swipe pattern.
			case FTUEType.ePowerShotInfo:
				mCurrentFTUEStatus = FTUEType.ePowerSwipeShotInfo;
                mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>()._IsFTUE = true;
                OnStartAction(6,true);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Timing;
                SetHandRotaion();
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.ePowerSwipeShotInfo:
				mCurrentFTUEStatus = FTUEType.ePowerSwipeShotSuccess;
				mIsTimerAllow = true;
                mWaitTime = mTimePowerSwipeShotSuccess;
				StartCoroutine(WaitAndShowNextPopUp());
				break;

			case FTUEType.ePowerSwipeShotSuccess:
				mCurrentFTUEStatus = FTUEType.eTutorialEndLegendaryMode;
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
				mIsTimerAllow = false;
				enabled = true;//until its disbled from other method
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;

			// Update stays off and the result pop-up opens after 0.5 s; its continue runs
			// OnStartSyncing.
			case FTUEType.eTutorialEndLegendaryMode:
				mCurrentFTUEStatus = FTUEType.eResultScreenInfo;
				mIsTimerAllow = true;
				enabled = false;
                mWaitTime = mTimeDelayPopupShow;
                StartCoroutine(WaitAndShowNextPopUp());
				break;
		}
	}

	/// <summary>
	/// Show-side actions for the step about to appear; most pause play so the pop-up is read while
	/// the ball is frozen. The swipe-info steps also show the swipe hint and register
	/// SwipeDetectedOnExpectedRegion for the delivery's _ForceShotParam._Region.
	/// </summary>
	private void OnActionShowPopUp()
	{
		switch (mCurrentFTUEStatus)
		{
			case FTUEType.eMinimapFieldInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_MinimapFieldObj.SetActive(true);
				SetMinimapAnimStatus(true);
				break;

			case FTUEType.eSpineBallSwipeShotInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_SwipeAnimObj.SetActive(true);
				UiIngameFTUE aIngameFTUE = FindObjectOfType<UiIngameFTUE>();
				aIngameFTUE.ActivateSwipeRecorder(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Region, SwipeDetectedOnExpectedRegion);
				break;

			case FTUEType.eSpineBallSwipeShotSuccess:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			case FTUEType.eSpineBallHitInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			case FTUEType.eRunBallHitInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_RunAnimObj.SetActive(true);
				break;

			case FTUEType.eRunBallSuccessInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			// Bowls delivery 3 and pauses at once; the hide action for this step resumes it.
			case FTUEType.eChangeBowlerInfo:
                OnStartAction(3,true);
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			case FTUEType.eMediumFastBallSwipeShotInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_SwipeAnimObj.SetActive(true);
				UiIngameFTUE aIngameFTUEMediumFast = FindObjectOfType<UiIngameFTUE>();
				aIngameFTUEMediumFast.ActivateSwipeRecorder(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Region, SwipeDetectedOnExpectedRegion);
				break;

			case FTUEType.eMediumFastBallSwipeShotSuccess:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			case FTUEType.eMediumFastBallHitInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			case FTUEType.eChargeSwipeShotInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_SwipeAnimObj.SetActive(true);
				UiIngameFTUE aIngameFTUECharge = FindObjectOfType<UiIngameFTUE>();
				aIngameFTUECharge.ActivateSwipeRecorder(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Region, SwipeDetectedOnExpectedRegion);
				break;

			case FTUEType.eChargeSwipeShotSuccess:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			// This step does not pause; the game stays running and Update waits for WAITFORSTARTBOWLING.
			case FTUEType.ePowerShotInfo:
				_LoftAnimObj.SetActive(true);
				break;

			case FTUEType.ePowerSwipeShotInfo:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				_SwipeAnimObj.SetActive(true);
				UiIngameFTUE aIngameFTUEPowerSwipe = FindObjectOfType<UiIngameFTUE>();
				aIngameFTUEPowerSwipe.ActivateSwipeRecorder(StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[mCurrentBallIndex]._ForceShotParam._Region, SwipeDetectedOnExpectedRegion);
				break;

			case FTUEType.ePowerSwipeShotSuccess:
				mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);
				break;

			// The help panel appears with the end pop-up and stays until it is hidden or
			// TutorialEnd destroys it.
			case FTUEType.eTutorialEndLegendaryMode:
				GetHelpPanelPrefab().SetActive(true);

				break;
		}
	}

	/// <summary>
	/// Shared delay for every pop-up: waits for the gate, then mWaitTime seconds, then closes the
	/// gate and shows the current step. Both mWaitTime and the step are read when reached, so what
	/// Update writes before opening the gate is used. Example: after a hit in eSpineBallMissInfo,
	/// Update sets the step to eSpineBallHitInfo and mWaitTime to mTimeSpineBallHitSuccess, so that
	/// hit pop-up shows after that delay.
	/// </summary>
	private IEnumerator WaitAndShowNextPopUp()
	{
		yield return new WaitUntil(delegate { return mIsTimerAllow; });
		yield return new WaitForSeconds(mWaitTime);
		mIsTimerAllow = false;
		OnShowPopUp();
		yield return null;
	}

	/// <summary>
	/// Checks the engine state once per frame for as long as the component runs.
	/// </summary>
	private IEnumerator CheckForAvoidReplay()
	{
		while (true)
		{
			// In WAITFORSTARTBOWLING or USER_CONTROL_ON any running replay is skipped, so the tutorial never
			// waits on a replay before the next delivery.
			if ((mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
				|| (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON))
			{
				// ResetGame(true) is called on every frame USER_CONTROL_ON is seen, so the game is
				// not left in that state.
				if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
				{
					mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.ResetGame(true);
				}
				if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn())
				{
					mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
				}
			}
			yield return null;
		}
	}

    
    /// <summary>
    /// Polls the game state each waiting step needs. It runs only while enabled, which the hide
    /// actions set and each branch here clears after opening the gate, so a branch fires once per
    /// enable. Swipe-info steps wait for BALLRELEASE; the other waiting steps wait for
    /// WAITFORSTARTBOWLING.
    /// </summary>
    private void Update()
    {
        switch (mCurrentFTUEStatus)
        {
            case FTUEType.eSpineBallSwipeShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eSpineBallTryYourSelfInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            // A miss is recognised only after BALLRELEASE has been seen at least once, because
            // WAITFORSTARTBOWLING is also the state before the ball is bowled and would otherwise count as a
            // miss at once.
            case FTUEType.eSpineBallMissInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mBallReleased = true;
                }
                if (mBallReleased)
                {
                    // A caught ball counts as a miss here: the hit branch needs the bat flag and
                    // no catch, otherwise the loop waits for WAITFORSTARTBOWLING and repeats the same
                    // delivery.
                    if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef._BallHitTheBatFlag &&
                        !mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_getCatchOut())
                    {
						// Hit: the step switches here to the hit pop-up, using the configured hit
						// delay.
						mBallReleased = false;
                        mCurrentFTUEStatus = FTUEType.eSpineBallHitInfo;
                        mWaitTime = mTimeSpineBallHitSuccess;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                    else if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)//means ball missed
                    {
						// Miss: the step stays the same, so the miss pop-up shows and its hide
						// bowls delivery 1 again.
						mBallReleased = false;
						mCurrentFTUEStatus = FTUEType.eSpineBallMissInfo;
                        mWaitTime = mTimeDelayPopupShow;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                }
                break;
            case FTUEType.eRunTryInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eRunBallMissInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mBallReleased = true;
                }
                if (mBallReleased)
                {
                    if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef._BallHitTheBatFlag &&
                        !mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_getCatchOut())
                    {
						// Hit on the run delivery: the run pop-up shows after 0.5 s and waits for
						// the run button.
						mBallReleased = false;
                        mCurrentFTUEStatus = FTUEType.eRunBallHitInfo;
                        mWaitTime = mTimeDelayPopupShow;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                    else if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)//means ballmissed
                    {
						mBallReleased = false;
						mCurrentFTUEStatus = FTUEType.eRunBallMissInfo;
                        mWaitTime = mTimeDelayPopupShow;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                }
                break;
            case FTUEType.eChangeBowlerInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eMediumFastBallSwipeShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eMediumFastBallTryYourSelfInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eMediumFastBallMissInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mBallReleased = true;
                }
                if (mBallReleased)
                {
                    if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef._BallHitTheBatFlag &&
                        !mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_getCatchOut())
                    {
						// Hit on delivery 4: the step switches to eMediumFastBallHitInfo with its
						// configured delay.
						mBallReleased = false;
                        mCurrentFTUEStatus = FTUEType.eMediumFastBallHitInfo;
                        mWaitTime = mTimeMediumFastBallHitSuccess;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                    else if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)//means ball miss
                    {
						mBallReleased = false;
						mCurrentFTUEStatus = FTUEType.eMediumFastBallMissInfo;
                        mWaitTime = mTimeDelayPopupShow;
                        mIsTimerAllow = true;
                        enabled = false;
                    }
                }
                break;
            case FTUEType.eChargeShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eChargeSwipeShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.ePowerShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) 
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.ePowerSwipeShotInfo:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
            case FTUEType.eTutorialEndLegendaryMode:
                if (mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
                {
                    mIsTimerAllow = true;
                    enabled = false;
                }
                break;
        }
    }
    /// <summary>
    /// Callback passed to ActivateSwipeRecorder. Only the four swipe-info steps react, and only
    /// while the swipe hint is visible; hiding it first means a later callback in the same step
    /// does nothing. It then clears _IsFTUE, resumes play and closes the pop-up through
    /// OnClickContinue.
    /// </summary>
    public void SwipeDetectedOnExpectedRegion(bool aSuccess)
    {
        switch (mCurrentFTUEStatus)
        {
            case FTUEType.eChargeSwipeShotInfo:
            case FTUEType.ePowerSwipeShotInfo:
            case FTUEType.eSpineBallSwipeShotInfo:
            case FTUEType.eMediumFastBallSwipeShotInfo:
                if (_SwipeAnimObj.activeSelf) {
                    _SwipeAnimObj.SetActive(false);
                    mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>()._IsFTUE = false;
                    mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
                    OnClickContinue();
                }
                break;
        }
    }

    /// <summary>
    /// Hides the run hint, resumes play, triggers the engine's run, then closes the eRunBallHitInfo
    /// pop-up.
    /// </summary>
    public void OnClickRunButton()
	{
		_RunAnimObj.SetActive(false);
		mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
        mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.runButtonCallback();
        OnClickContinue();
    }

	/// <summary>
	/// Disables the loft button so it acts once, sets power status and resumes play before closing
	/// the ePowerShotInfo pop-up.
	/// </summary>
	public void OnClickLoftButton()
	{
		_LoftAnimObj.GetComponent<Button>().interactable = false;
		mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPowerStatus(true);
		mGamePlayLegendMode.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
		for (int i = 0; i < _LoftButtonTutGOS.Length; i++)
		{
			_LoftButtonTutGOS[i].SetActive(false);
		}
        OnClickContinue();
    }
	#endregion
	#region MINIMAP_SCALE_ANIMATION

	/// <summary>
	/// Pulses the minimap: scale to 1.08 over 0.4 s, back to 1 over the next 0.4 s, then calls
	/// itself from the second tween's completion, so one cycle takes 0.8 s. If the flag is off at
	/// that point, the scale snaps back to 1 and the loop ends.
	/// </summary>
	private void AnimateMinimapField()
	{
		if (mIsMinimapAnimationOn)
		{
			float duration = 0.4f;
			float delayTime = 0;
			LeanTween.scale(_MinimapFieldObj, new Vector3(1.08f, 1.08f, 1.08f), duration).setDelay(delayTime);
			delayTime += duration;
			LeanTween.scale(_MinimapFieldObj, Vector3.one, duration).setDelay(delayTime).setOnComplete(AnimateMinimapField);
		}
		else
		{
			_MinimapFieldObj.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Turning off only clears the flag; the running cycle completes and its next call restores the
	/// scale.
	/// </summary>
	private void SetMinimapAnimStatus(bool aIsAnimOn)
	{

		mIsMinimapAnimationOn = aIsAnimOn;
		if (aIsAnimOn)
		{
			AnimateMinimapField();
		}
	}
	#endregion
	#region END_GAME

	/// <summary>
	/// Destroys the pop-up and help panel copies and nulls both references, so the lazy getters
	/// would create new ones.
	/// </summary>
	void TutorialEnd()
	{
        if (mFTUEPopUp != null)
        {
            Destroy(mFTUEPopUp.gameObject);
        }
        mFTUEPopUp = null;
		Destroy(mHelpPanel);
        mHelpPanel = null;
    }
    /// <summary>
    /// Picks the reward path from the profile's offline flag and the connection check. An online
    /// profile with a verified connection gets XP, reputation and premium currency, has the FTUE
    /// completion saved, and goes straight to the top-bar animation. An unverified connection, in
    /// either mode, leads to the offline popup; an offline profile with a verified connection leads
    /// to the retry popup.
    /// </summary>
    public void OnStartSyncing()
    {
        if (!ProfileManager.Instance.IsGameOffline)
        {
            if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                ProfileManager.Instance.AddXp(StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP, null);
                ProfileManager.Instance.AddReputationPoint(StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP, null, true, "TAG_SYNC_POINT_PROFILE_SCORE_SYNC");
                ProfileManager.Instance.AddPremiumCurrency(StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency, true, false, "TAG_SYNC_POINT_WALLET_UPDATE_SYNC");
                ProfileManager.Instance.SaveFtue(ProfileData.FTUEMode.LEGENDARY, "TAG_SYNC_POINT_USER_ATTRIB_SYNC");
                // The escape stack count is reset to 0 after granting, so back navigation does not
                // leave the flow. The rewards are kept on this device: the sync is complete.
                UiScreenManager.pInstance.StackCountOnEscap(0);
                OnSyncCompleted(true);
            }
            else
            {
                ShowOfflineReward();
            }
        }
        else
        {
            if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                ShowOnlineIssueReward();
            }
            else
            {
                ShowOfflineReward();
            }
        }
    }
    /// <summary>
    /// Single-button popup: the second button's parent is hidden. Its result handler continues only
    /// on result 3.
    /// </summary>
    void ShowOfflineReward()
    {
        if (mMessageBox != null)
        {
            return;
        }
        mMessageBox = ss.UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultOfflineReward, false, true);
        mMessageBox._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OFFLINE_FTUE_TITLE.ToString();
        mMessageBox._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OFFLINE_REWARD_INFO.ToString();
        mMessageBox._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
        mMessageBox._TextButton[1].transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same popup layout with a retry label and the online-fetch message.
    /// </summary>
    void ShowOnlineIssueReward()
    {
        if (mMessageBox != null)
        {
            return;
        }
        mMessageBox = ss.UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultOnlineIssueReward, false, true);
        mMessageBox._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OFFLINE_FTUE_TITLE.ToString();
        mMessageBox._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_ONLINE_FETCH_ISSUE_REWARD_INFO.ToString();
        mMessageBox._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RETRY.ToString();
        mMessageBox._TextButton[1].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// On result 3 the tutorial is marked complete in PlayerPrefsPlus, saved objects are destroyed,
    /// the file manager is re-initialised and the Startup scene loads, with no top bar. Any other
    /// result leaves mMessageBox set, so neither Show method can open another popup.
    /// </summary>
    void ResultOnlineIssueReward(int aResult)
    {
        if (aResult == 3)
        {
            PlayerPrefsPlus.SetInt("KEY_LEGENDARY_FTUE_COMPLETE", 1);
            ObjectExtension.DestroyAllSavedObjects();
            FileManager.Instance.InitFileManager();
            MainContoller.pInstance.SwitchScene("Startup");
            mMessageBox = null;
        }
    }

    /// <summary>
    /// On result 3 the top-bar sequence runs; its increments are zero unless the profile is online
    /// and the connection verified when the bar appears.
    /// </summary>
    void ResultOfflineReward(int aResult)
    {
        if (aResult == 3)
        {
            OnSyncCompleted();
            mMessageBox = null;
        }
    }

    void OnSyncCompleted(bool aSuccess = false)
    {
        CreateTopBar();
    }
    /// <summary>
    /// Marks the tutorial complete, then builds the top bar from the pop-up's prefab, so mFTUEPopUp
    /// must still exist. The bar is moved up 100 units in zero time, shown, and slid back down over
    /// 0.2 s.
    /// </summary>
    void CreateTopBar()
    {
        PlayerPrefsPlus.SetInt("KEY_LEGENDARY_FTUE_COMPLETE", 1);

        mUiTopBar = Instantiate(mFTUEPopUp._PfUiTopBar, transform);
        mUiTopBar.gameObject.SetActive(false);
        mUiTopBar._IsScoreAnimationRunning = true;
        LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y + 100, 0f).setOnComplete(() =>
        {
            mUiTopBar.gameObject.SetActive(true);
            LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y - 100, 0.2f);
            int aCashIcrement = 0;
            int aXPIcrement = 0;
            // Rewards are shown only for an online profile with a verified connection; offline,
            // all three increments stay 0 and the animation shows no gain.
            int aRpIncrement = 0;
            if (!ProfileManager.Instance.IsGameOffline && InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                aRpIncrement = StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP;
                aXPIcrement = StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP;
                aCashIcrement = StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency;
            }
            // animationCompeleted unsubscribes itself, so the handler runs once.
            mUiTopBar._RefUiAnimation.UIAnimationCompleted += animationCompeleted;
            mUiTopBar._RefUiAnimation.StartAnimationScoreValue(aXPIcrement, aRpIncrement, 0, aCashIcrement, 0, 0, 0, mFTUEPopUp._IconRewardXP, mFTUEPopUp._IconRewardRP, null, mFTUEPopUp._IconRewardCurrency, null);
        });

    }

    /// <summary>
    /// Slides the bar up 100 units over 0.2 s, then hides it, tears down the tutorial UI, clears
    /// the game mode, stops sound and loads the Home scene.
    /// </summary>
    void animationCompeleted()
    {
        mUiTopBar._RefUiAnimation.UIAnimationCompleted -= animationCompeleted;
        LeanTween.moveLocalY(mUiTopBar.gameObject, mUiTopBar.GetComponent<RectTransform>().localPosition.y + 100, 0.2f).setOnComplete(() =>
        {
            mUiTopBar.gameObject.SetActive(false);
            TutorialEnd();
            ProfileManager.Instance.SetCurrGameMode(GameMode.NONE);
            SoundManager.Instance.StopSFXSound();
            MainContoller.pInstance.SwitchScene("Home");
        });
    }


    #endregion
}
