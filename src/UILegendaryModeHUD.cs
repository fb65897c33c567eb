/*
 * Runs the in-match HUD for the legendary chase mode. It fills score, target, overs and bowler
 * text from the match data and the live scorecard, shows and hides buttons and panels as gameplay
 * events arrive, and drives the pause menu with its restart, help, exit and forfeit dialogs.
 * OnEnable subscribes to taps, scorecard updates, gameplay events, run-button state and
 * first-ball-of-over notices, and OnDisable removes each of those five. Show calls setInfo, which
 * needs the gameplay adapter to be a GamePlayLegendaryMode already holding match data. Many dialog
 * choices register an animation-complete callback that first unregisters itself and then acts, and
 * the pause flag itself lives in the core engine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using I2.Loc;
using Lean.Touch;
using ss;
using UnityEngine.SceneManagement;

/// <summary>
/// A screen managed by the UI screen stack; most of its public methods are wired to HUD buttons or
/// to static gameplay events.
/// </summary>
public class UILegendaryModeHUD : UiOverlayScreen, IGameHUD
{
    /// <summary>
    /// Panels that replay, third-umpire and HideUI handling switch on and off; _MainPanel is also
    /// hidden when bowling starts and when a match is forfeited.
    /// </summary>
    public GameObject _MainPanel, _BottomPanel, _TopPanel, _RequiredRunPanel, _BowlerSpeedPanel, mBowlerInfoPanel;
    public Image _ImageVibrationOn, _ImageVibrationOff;
    public Text _LogText;
    public Text _TextTeamName;
    public Text _TextTargetScore, _TextTeamScore, _TextTeamOver;
    public Image _DisabledCamera1, _DisabledCamera2;
    public Text _TextsachinScore;
    public Text _TextRequiredRun, _TextRemainingBall, _TextRequiredRunRate, _TextBowlerName, _TextBowlerSpeed;
    public Text _BowlerNameTxt, _BowlerHandTxt, _BowlerTypeTxt, _LNextOver, LRequired, LRunsIn, LBalls;
    public List<Text> _ListCurruntOverBallInfo;
    public GameObject _ButtonRun;
    public GameObject _ButtonDive, _ButtonCancel, _ButtonAgressive, _ButtonBowl, _ButtonReplySkip, _ButtonPause, _ButtonDefend;
    public GameObject _ImageMiniMap;
    public Toggle CameraToggle;
    public Sprite _ImageRunSelected, _ImageRunNonSelected, _ImageCancelSelected, _ImageCancelNonSelected, _ImageDiveSelected, _ImageDiveNonSelected;
    /// <summary>
    /// Initialised once through FirtTimeLoad, then fed the latest over from ScoreUpdateReceiver.
    /// </summary>
    public UICurrentOverInfo _UICurrentOverInfo;

    #region GAMEPLAY UI HUD
    [Header("UI GamePlay HUD")]
    [Space]
    public Toggle SoundToggle;
    #endregion

    /// <summary>
    /// Cleared when an ad reward is granted in GiveAdsRewardToUser.
    /// </summary>
    private bool isZaprListenerAttached = false;
    private bool isSSListenerAttached = false;
    /// <summary>
    /// These builders are reused. setInfo appends the starting values, and the ScoreUpdate call at
    /// its end clears and rebuilds all three, so repeated Show calls don't leave stacked text.
    /// </summary>
    StringBuilder mBuilderScore = new StringBuilder();
    StringBuilder mTargetScore = new StringBuilder();
    StringBuilder mTelreliaScore = new StringBuilder();
    /// <summary>
    /// Filled in setInfo. ScoreUpdate and the restart paths read its fields, so they rely on
    /// setInfo having run first.
    /// </summary>
    LegendaryModeMatchData mMatchData;
    UiGame mRefUiGame;
    /// <summary>
    /// Keeps FirtTimeLoad and the bottom-panel position capture to the first setInfo call.
    /// </summary>
    bool mFirstLoad = true;
    /// <summary>
    /// Captured on first load, with the lower value 160 local units below the panel's starting y.
    /// </summary>
    float mBottomlocalPositionDownY, mBottomlocalPositionUpY;
    /// <summary>
    /// Set by tap handlers and consumed in LateUpdate, so bowling starts at most once per frame
    /// however many taps arrive.
    /// </summary>
    bool mStartBowling;
    /// <summary>
    /// Shown on the no-energy popup. The premium amount is also what ByGemNoEnergyPopup charges to
    /// refill energy.
    /// </summary>
    int mEnergyNeed = 1, mPremiumCurrencyNeedToBuyFullEnergy = 3;
    RestartPopup refRestart;
    /// <summary>
    /// The exit dialog and the forfeit dialog share this reference, which is why OnNoExitPopup can
    /// close either one.
    /// </summary>
    ss.UiDialog refExit;
    NoEnergyPopup refNoEnergyPopup;
    ss.UiDialog refNoInternetPopup;
    ss.UiDialog refNoAdsPopupiOS;
    protected override void Awake()
    {
        // VRManager keeps this instance, and OnBowl reaches _MainPanel through it.
        // FindGameObjectWithTag only finds active objects, so the object tagged Log must be active
        // when Awake runs.
        base.Awake();
        mID = 17;
        mRefUiGame = GetComponentInParent<UiGame>();
        VRManager.pVRManagerInstance.pUILegendaryModeHUD = this;
        VRManager.pVRManagerInstance.Log = GameObject.FindGameObjectWithTag("Log");
        VRManager.pVRManagerInstance.Log.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        // The toggle's isOn means muted. Only a volume of exactly 1 counts as sound on, so a
        // stored volume of 0 or 0.5 shows the toggle as muted.
        SoundToggle.isOn = SoundManager.Instance.pSoundVolume == 1 ? false : true;
        if (!SoundToggle.isOn)
        {
            // With sound on, the crowd ambience starts right away and the target graphic is shown
            // instead of the check graphic.
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true);
            SoundToggle.targetGraphic.gameObject.SetActive(true);
            SoundToggle.graphic.gameObject.SetActive(false);
        }
        else
        {
            SoundToggle.targetGraphic.gameObject.SetActive(false);
            SoundToggle.graphic.gameObject.SetActive(true);
        }

        
    }
    public override void Show()
    {
        // Hides before base.Show so the screen is shown from a hidden state. Then it hides the
        // defend button and refreshes every label through setInfo.
        UiScreenManager.pInstance.StackCountOnEscap(1);

        Hide();
        base.Show();

        UiScreenManager.pInstance.StackCountOnEscap(2);

        _ButtonDefend.SetActive(false);
        setInfo();
    }
    public override bool DeActivateOnBack()
    {
        return true;
    }

    public override void OnBack()
    {
        // base.OnBack runs before the checks. Back then only opens the pause menu when no pause,
        // third-umpire review, dialog or replay is active; otherwise it shows a localized toast.
        base.OnBack();
        if (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus() ||
               mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getThirdUmpireOn() ||
               UiScreenManager.pInstance.GetDialog() ||
               mRefUiGame._RefGameManager.pCoreEngineRef.CEI_IsReplayOn() ||
               mRefUiGame._RefGameManager.pCoreEngineRef.CEI_GetUmpireInternalState()== CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
        {
            //  Other pop up active, so not work
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }
        else
        {
            OnPause();
        }
        
    }
    private void FirtTimeLoad()
    {
        // Places minimap icons from the loaded fielder objects and the current ball position, so
        // the characters must be loaded before the first Show.
        _UICurrentOverInfo.Init();
        GetComponentInChildren<MiniMap>(true).InitiateIcon(mRefUiGame._RefGamePlayAdapter.pCharacterLoader.List_FielderGO, mRefUiGame._RefGameManager.pCoreEngineRef.GetBallPos());
    }
    private void setInfo()
    {
        // A direct cast, so it throws InvalidCastException if the adapter is some other gameplay
        // type.
        mMatchData = ((GamePlayLegendaryMode)mRefUiGame._RefGamePlayAdapter).pLegendaryMatchData;
        _ButtonReplySkip.gameObject.SetActive(false);
        _ButtonBowl.SetActive(false);
        // Match ids start at 1 and the legendary match table is indexed from 0. Match 1 reads
        // entry 0.
        int fId = ProfileManager.Instance.GetCurrentMatchId() - 1;

        LRequired.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_REQUIRED.ToString();
        LRunsIn.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_RUNS_IN.ToString();
        LBalls.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_BALLS.ToString();


        _TextTargetScore.text = mMatchData._TargetScore.ToString();
        mBuilderScore.Append(mMatchData._MatchStartScore);
        mBuilderScore.Append("/");
        mBuilderScore.Append(mMatchData._WicketGone);
        _TextTeamScore.text = mBuilderScore.ToString();

        mTelreliaScore.Append(" ");
        mTargetScore.Append(" ");

        TeamDataContainer playerTeam = StaticGameData.Instance.GetTeamInfo(StaticGameData.Instance.GetLegendaryMatchInfo(fId)._PlayerTeamId, GameMode.LEGEND);
        _TextTeamName.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = playerTeam._DisplayName;


        // Overs are written as completed overs and remaining balls: 14 balls gives 14/6 = 2 and
        // 14%6 = 2, shown as "2.2".
        int totalballs = mMatchData._BallsPlayed;
        int quo1 = totalballs / 6;
        int rem1 = totalballs % 6;
        _TextTeamOver.text = quo1 + "." + rem1;
        _TextsachinScore.text = mMatchData._TelreliaStartScore.ToString();


        if (mFirstLoad)
        {
            mFirstLoad = false;
            FirtTimeLoad();
            mBottomlocalPositionDownY = _BottomPanel.transform.localPosition.y - 160;
            mBottomlocalPositionUpY = _BottomPanel.transform.localPosition.y;
        }
        // The saved camera choice, false when never stored, updates the buttons and vibration and
        // is then broadcast. The event is raised without a null check, so a listener must be
        // subscribed by this point.
        SetSwichCamerabutton(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW", false));
        onCameraChangeEvent(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW", false));
        // Overwrites the starting-score text set above with values that include the live
        // scorecard.
        ScoreUpdate(mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData);
    }
    /// <summary>
    /// Records whether the last pause came from the button. OnInterstitialClosed only auto-resumes
    /// pauses that did not.
    /// </summary>
    bool mIsButtonPressed;
    public void OnPause(bool isButtonPressed = true)
    {
        mIsButtonPressed = isButtonPressed;
        // The pause button stays disabled while the popup is built, so a second press can't open
        // another popup in the meantime.
        _ButtonPause.GetComponent<Button>().interactable = false;
        // Unity's == treats a destroyed popup as null, so a new popup can open only once the old
        // reference is gone.
        if (refPausePopup != null)
        {
            return;
        }
        SoundManager.Instance.PauseAllAudio();

        mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(true);
        // Audio and the engine are paused before the popup appears. ResultPausePopup then receives
        // every button result.
        refPausePopup = UiScreenManager.pInstance.ShowPopup("PfPausePopup", ResultPausePopup, true, true) as PausePopup;
        refPausePopup.SetInfo(mRefUiGame._RefGameManager.pCoreEngineRef.getCoreCamera());
        refPausePopup.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        // The camera-switch control on the popup is offered only when not in helmet mode.
        refPausePopup.SetSwichCamerabutton(!VRManager.pVRManagerInstance.isHelmet);

        refPausePopup._TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_PAUSE_POPUP_TITLE.ToString();
        _ButtonPause.GetComponent<Button>().interactable = true;
    }
    PausePopup refPausePopup;

    public void OnBowl()
    {
        // Runs from LateUpdate through mStartBowling, or directly from the bowl button.
        mRefUiGame._RefGameManager.pGamePlayInstance.StartBowling();
        VRManager.pVRManagerInstance.pUILegendaryModeHUD._MainPanel.SetActive(false);
    }
    public void OnReplySkip()
    {
        // Restores the panels hidden by GAME_IN_ACTION_REPLY, but unlike GAME_IN_ACTION_REPLY_OVER
        // it leaves the bowl button hidden.
        _BottomPanel.SetActive(true);
        _TopPanel.SetActive(true);
        _ButtonPause.SetActive(true);
        _ImageMiniMap.SetActive(true);
        mRefUiGame._RefGameManager.pCoreEngineRef.CEI_handleReplaySkip();
        _ButtonReplySkip.SetActive(false);
        SoundManager.Instance.StopCommentary();

    }
    public void OnRun()
    {
        // Tells the commentary that runs are being taken. The dive button stays disabled until
        // RunButtonState reports DIVE_BUTTON as true.
        Commentator.mIsTakingRuns = true;
        mRefUiGame._RefGameManager.pCoreEngineRef.runButtonCallback();
        _ButtonDive.GetComponent<Button>().GetComponent<Image>().sprite = _ImageDiveNonSelected;
        _ButtonDive.GetComponent<Button>().interactable = false;
    }
    public void OnCancel()
    {
        // Clears the running flag that OnRun set, then hands the cancel to the engine.
        Commentator.mIsTakingRuns = false;
        mRefUiGame._RefGameManager.pCoreEngineRef.cancelRunButtonCallback();
    }
    public void OnDive()
    {
        mRefUiGame._RefGameManager.pCoreEngineRef.diveButtonCallback();
    }
    public void OnLoft(bool on)
    {
        // Forwards the loft toggle's value as the engine's power status.
        mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPowerStatus(on);
    }
    public void ResetBalls()
    {

    }

    public void OnEnable()
    {
        // Each subscription here is undone one-for-one in OnDisable, so these static sources don't
        // call back into a disabled HUD.
        LeanTouch.OnFingerTap += OnFingerTap;
        ScoreCard.RegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent += RunButtonState;
        GamePlayBase.RegisterFirstBallOfOverTriggerCallBack(OnFirsBallOfOverEvent);
    }

    public void OnDisable()
    {
        LeanTouch.OnFingerTap -= OnFingerTap;
        ScoreCard.UnRegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent -= RunButtonState;
        GamePlayBase.UnRegisterFirstBallOfOverTriggerCallBack(OnFirsBallOfOverEvent);
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!focus && (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus() || 
            mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getThirdUmpireOn() || 
            UiScreenManager.pInstance.GetDialog() || 
            mRefUiGame._RefGameManager.pCoreEngineRef.CEI_IsReplayOn() ||
            mRefUiGame._RefGameManager.pCoreEngineRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE))
        {
            //  Other pop up active, so not work
        }
    }

    public void OnFingerTap(LeanFinger finger)
    {
        // Taps are ignored while paused and when they land on UI, so HUD buttons handle their own
        // presses.
        if (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            return;
        }

        if (finger.IsOverGui)
        {
            return;
        }


        if (mRefUiGame._RefGameManager.pCurrGameManagerState == GameManagerStates.RUNNING)
        {
            // A tap only queues bowling, through mStartBowling, while the bowl button is visible
            // and the gameplay waits for user input.
            if (_ButtonBowl.gameObject.activeSelf && mRefUiGame._RefGameManager.pGamePlayInstance.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT)
            {
                mStartBowling = true;
            }

            // A tap skips a replay only after the mReplySkipCnt guard frames have run out and
            // while the engine's replay key isn't down.
            if (_ButtonReplySkip.activeSelf && !mRefUiGame._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt == 0)
            {
                OnReplySkip();
            }

        }
    }

    public void OnFingerTapClicker()
    {
        if (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            return;
        }


        if (mRefUiGame._RefGameManager.pCurrGameManagerState == GameManagerStates.RUNNING)
        {
            if (_ButtonBowl.gameObject.activeSelf && mRefUiGame._RefGameManager.pGamePlayInstance.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT)
            {
                mStartBowling = true;
                VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(false);
            }

            if (_ButtonReplySkip.activeSelf && !mRefUiGame._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt == 0)
            {
                OnReplySkip();
            }
        }
    }
    #region Hide/Show

        
        protected override void Update()
    {
        if (UiScreenManager.pInstance.GetDialog())
        {
            return;
        }
    }

    #endregion

    /// <summary>
    /// Set to 3 when a replay starts. LateUpdate lowers it by one each frame while the skip button
    /// is visible and the replay key isn't down, so taps in the first three such frames don't skip
    /// the replay.
    /// </summary>
    int mReplySkipCnt = 0;
    public void LateUpdate()
    {
        // Bowling queued by taps during the frame starts here, after all Update calls have run.
        if (mStartBowling)
        {
            mStartBowling = false;
            OnBowl();
        }
        if (_ButtonReplySkip.activeSelf && !mRefUiGame._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt > 0)
        {
            mReplySkipCnt--;
        }
    }
    public void OnFirsBallOfOverEvent(int overCount)
    {
        // Enum names have underscores turned into spaces, so a value written A_B displays as "A
        // B".
        _TextBowlerName.text = I2Utility.Instance.GetTermValue(mRefUiGame._RefGamePlayAdapter.pScoreCardData.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
        _TextBowlerSpeed.text = mRefUiGame._RefGamePlayAdapter.pScoreCardData.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");

        // Fills the between-overs bowler panel. Name, hand and bowling type all come from the
        // current bowler in the adapter's bowling lineup, the name through an I2 term lookup.
        _LNextOver.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NEXT_OVER.ToString();
        _BowlerNameTxt.text = I2Utility.Instance.GetTermValue(mRefUiGame._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
        _BowlerHandTxt.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = mRefUiGame._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingHand.ToString();
        _BowlerTypeTxt.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = mRefUiGame._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");
    }

    public void OnBowlerPanelContinue()
    {
        mBowlerInfoPanel.SetActive(false);
    }

    void ScoreUpdate(ScoreCard aScoreCard)
    {
        // Any score change hides the replay-skip button.
        _ButtonReplySkip.gameObject.SetActive(false);
        if (mTelreliaScore != null)
        {
            mTelreliaScore.Remove(0, mTelreliaScore.Length);
        }
        // The star batter's line is his starting figures plus the striker's figures in this chase.
        // A start of 40 off 25 balls plus 12 off 8 shows "52 (33)".
        mTelreliaScore.Append((mMatchData._TelreliaStartScore + aScoreCard.pBattingLineup._BatsManOnStrike.Run));
        mTelreliaScore.Append(" ");
        mTelreliaScore.Append("(");
        mTelreliaScore.Append((mMatchData._TelreliaStartballFaced + aScoreCard.pBattingLineup._BatsManOnStrike.Ball));
        mTelreliaScore.Append(")");
        _TextsachinScore.text = mTelreliaScore.ToString();

        // Balls left is balls already played plus balls to play minus the balls the scorecard has
        // counted. For 30 + 18 - 35, it shows 13.
        _TextRemainingBall.text = (mMatchData._BallsPlayed + mMatchData._BallsToPlay - aScoreCard.pScore.Ball).ToString();
        // The striker's runs are taken from the target, and a result below 0 is clamped to 0. With
        // a target of 20 and 25 runs, it shows 0.
        int requiredrun = mMatchData._TargetScore - aScoreCard.pBattingLineup._BatsManOnStrike.Run;
        if (requiredrun < 0)
        {
            requiredrun = 0;
        }
        _TextRequiredRun.text = requiredrun.ToString();
        mBuilderScore.Remove(0, mBuilderScore.Length);
        // The wicket count comes from the match data, not from the live scorecard.
        mBuilderScore.Append((int)aScoreCard.pScore.Run);
        mBuilderScore.Append("/");
        mBuilderScore.Append(mMatchData._WicketGone);
        _TextTeamScore.text = mBuilderScore.ToString();
        _TextTeamOver.text = ((int)aScoreCard.pScore.Ball / 6) + "." + ((int)aScoreCard.pScore.Ball % 6);

        if (mTargetScore != null)
        {
            mTargetScore.Remove(0, mTargetScore.Length);
        }
        // Built from the two labels just written, giving "required (balls left)", for example "7
        // (13)".
        mTargetScore.Append(_TextRequiredRun.text);
        mTargetScore.Append(" ");
        mTargetScore.Append("(");
        mTargetScore.Append(_TextRemainingBall.text);
        mTargetScore.Append(")");
        _TextTargetScore.text = mTargetScore.ToString();

        // Unlike OnFirsBallOfOverEvent, the bowler name here is written as is, without a
        // localization lookup.
        _TextBowlerName.text = aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name;
        _TextBowlerSpeed.text = aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");

    }

    public void ScoreUpdateReceiver(ScoreCard aScoreCard)
    {
        ScoreUpdate(aScoreCard);
        // With no overs recorded yet, the over strip is reset with 0 instead of reading the last
        // over in the list.
        if (aScoreCard.pScore.OverDataList.Count > 0)
        {
            _UICurrentOverInfo.UpdateCurrentOverInfo(aScoreCard.pScore.OverDataList[aScoreCard.pScore.OverDataList.Count - 1]);
        }
        else
        {
            _UICurrentOverInfo.OnFirstBallOfOverReceiver(0);
        }

    }

    public void OnDefend()
    {
        // Plays the fixed defensive shot through the batting script on the core engine's batting
        // object.
        mRefUiGame._RefGameManager.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().PlayShot(-190);
    }
    public void RunButtonState(RunScript.RunButtonType aRunType, bool aFlag)
    {
        // Swaps the selected or unselected sprite for the reported button. Only dive also changes
        // interactable, which pairs with OnRun disabling it; other button types are ignored.
        switch (aRunType)
        {
            case RunScript.RunButtonType.RUN_BUTTON:
                if (aFlag)
                {
                    _ButtonRun.GetComponent<Button>().GetComponent<Image>().sprite = _ImageRunSelected;
                }
                else
                {
                    _ButtonRun.GetComponent<Button>().GetComponent<Image>().sprite = _ImageRunNonSelected;
                }
                break;
            case RunScript.RunButtonType.CANCEL_RUN_BUTTON:
                if (aFlag)
                {
                    _ButtonCancel.GetComponent<Button>().GetComponent<Image>().sprite = _ImageCancelSelected;
                }
                else
                {
                    _ButtonCancel.GetComponent<Button>().GetComponent<Image>().sprite = _ImageCancelNonSelected;
                }
                break;
            case RunScript.RunButtonType.DIVE_BUTTON:
                if (aFlag)
                {
                    _ButtonDive.GetComponent<Button>().GetComponent<Image>().sprite = _ImageDiveSelected;
                    _ButtonDive.GetComponent<Button>().interactable = true;
                }
                else
                {
                    _ButtonDive.GetComponent<Button>().GetComponent<Image>().sprite = _ImageDiveNonSelected;
                    _ButtonDive.GetComponent<Button>().interactable = false;
                }
                break;
        }
    }

    public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent)
    {
        switch (aEvent)
        {
            case GamePlayEventBroadcasting.Event.BOWLER_RUNNING:
                // Turns the HUD's own object back on and keeps the bowl button hidden while the
                // run-up plays.
                gameObject.SetActive(true);
                _ButtonBowl.gameObject.SetActive(false);
                break;
            case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                // Reapplies the saved camera choice, which raises the camera event and writes the
                // choice back, then resets the aggressive toggle to off before the bowl button
                // appears.
                OnSwitchcameraClicked(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW", false));
                _ButtonAgressive.gameObject.SetActive(true);
                _ButtonAgressive.GetComponent<Toggle>().isOn = false;
                MakeInteractive(true);
                _ButtonBowl.gameObject.SetActive(true);
                break;
            case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY:
                #region SwipeandButtonNotification
                // A replay hides everything except the skip button and arms the three-frame tap
                // guard.
                _ButtonAgressive.SetActive(false);
                _BottomPanel.SetActive(false);
                _TopPanel.SetActive(false);
                _ButtonPause.SetActive(false);
                _ImageMiniMap.SetActive(false);
                _ButtonBowl.SetActive(false);
                _ButtonReplySkip.SetActive(true);
                mReplySkipCnt = 3;
                #endregion
                break;
            case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER:
                // Brings back everything the replay hid, including the bowl button.
                _BottomPanel.SetActive(true);
                _TopPanel.SetActive(true);
                _ButtonPause.SetActive(true);
                _ImageMiniMap.SetActive(true);
                _ButtonBowl.SetActive(true);
                _ButtonReplySkip.SetActive(false);
                break;
            case GamePlayEventBroadcasting.Event.BALL_WENT_IN_FIELDING:
                _ButtonDefend.gameObject.SetActive(false);
                break;
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_STATE:
                // Also hides the top panel, pause button and minimap, and blocks input on the
                // first CanvasGroup until BOWLER_READYTO_BOWL calls MakeInteractive(true).
                MakeInteractive(false);
                break;
            case GamePlayEventBroadcasting.Event.BAT_HIT_BALL:

                break;
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_SIGNAL:
                // Events with no case here, and BAT_HIT_BALL, change nothing.
                _ButtonPause.SetActive(false);
                break;
        }
    }

    #region PAUSE POPUP
    /// <summary>
    /// The codes route as follows. -1 resumes at once and drops any pending animation callback, 0
    /// resumes directly through OnResumePausePopup, 1 to 4 lock the popup and act when its
    /// animation completes, and 5 opens the forfeit dialog at once. Any other code does nothing.
    /// </summary>
    void ResultPausePopup(int aResult)
    {
        if (aResult == -1)
        {
            UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
            refPausePopup._CanvasGroup.interactable = true;
            ResumeGame();
            VRManager.pVRManagerInstance.CanInteract = true;
            SoundManager.Instance.ResumeAllAudio();
        }
        else if (aResult == 0)
        {
            OnResumePausePopup(null);
        }
        else if (aResult == 1)    //resume
        {
            refPausePopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnResumePausePopup);
        }
        else if (aResult == 2)    //restart
        {
            refPausePopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnRestartPausePopup);
        }
        else if (aResult == 3)    //help
        {
            refPausePopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnHelpPause);
        }
        else if (aResult == 4)    //exit
        {
            refPausePopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnExitPausePopup);
        }
        else if (aResult == 5)
        {
            OnForfietPausePopup();
        }
    }
    #region FORFIET POPUP
    void OnForfietPausePopup()
    {
        // The opponent's localized short name is passed to string.Format with the localized
        // forfeit body.
        string oppoCountryName = I2Utility.Instance.GetTermValue(ProfileManager.Instance.GetCurrPlayingMatchData().GetOppoTeamInfo()._CountryShortName);
        refExit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultForfietPopup, true, true);
        refExit.SetTitleText(LocalizationKey.KEY_FORFEIT_POPUP_TITLE);
        refExit.SetBodyText(string.Format(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_FORFEIT_BODY.ToString()), oppoCountryName), false);
        // Concatenating with "" turns the enum key into its name string for SetButtonText.
        refExit.SetButtonText(0, "" + LocalizationKey.KEY_YES);
        refExit.SetButtonText(1, "" + LocalizationKey.KEY_NO);
    }

    void ResultForfietPopup(int aResult)
    {
        // 3 forfeits at once. 4 closes through OnNoExitPopup, which works because the forfeit
        // dialog is held in refExit.
        if (aResult == 3)  //Yes 
        {
            OnYesForfietPopup();
        }
        else if (aResult == 4)
        {
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnNoExitPopup);
        }
    }

    void OnYesForfietPopup()
    {
        // Audio stops and the engine is unpaused before the game-over state is entered. Both
        // dialogs hide immediately, without their close animation.
        SoundManager.Instance.StopCommentary();
        SoundManager.Instance.StopAllAudio();
        _MainPanel.SetActive(false);

        ResumeGame();
        refExit.HideImmediately();
        refPausePopup.HideImmediately();
        mRefUiGame._RefGamePlayAdapter.pLoseReason = "Forfeited";
        mRefUiGame._RefGamePlayAdapter.DeleteSavedMatch();

        // The loss result is set before the state change to game over.
        mRefUiGame._RefGamePlayAdapter.pResult = GameResult.LOST;
        mRefUiGame._RefGamePlayAdapter.ChangeState(GamePlayState.STATE_GAME_OVER);
    }

    #endregion 

    void OnResumePausePopup(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refPausePopup._CanvasGroup.interactable = true;
        refPausePopup.Hide();
        ResumeGame();
        // The HUD toggle copies the one on the pause popup. With sound on, audio resumes and the
        // ambience restarts; with it muted, audio stays paused as OnPause left it.
        SoundToggle.isOn = refPausePopup.SoundToggle.isOn;
        if (!SoundToggle.isOn)
        {
            SoundManager.Instance.ResumeAllAudio();
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true);
            SoundToggle.targetGraphic.gameObject.SetActive(true);
            SoundToggle.graphic.gameObject.SetActive(false);
        }
        else
        {
            SoundToggle.targetGraphic.gameObject.SetActive(false);
            SoundToggle.graphic.gameObject.SetActive(true);
        }
    }

    void OnRestartPausePopup(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refPausePopup._CanvasGroup.interactable = true;
        refRestart = UiScreenManager.pInstance.ShowPopup("PfRestartPopup", ResultRestartPopup, true, true) as RestartPopup;
        // Restarting is shown as costing one energy. The popup is scaled and its second child
        // moved to fit the HUD canvas.
        refRestart._TextEnergy.text = "1";
        refRestart.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        refRestart.transform.GetChild(1).transform.localPosition = new Vector3(0, -350);
        ScoreCard lScorecard = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;
        // Runs still owed are the starting score plus the target minus the scorecard runs. For 100
        // + 30 - 115 this gives 15, and it feeds the lose-RP count shown as a negative value.
        int runsRequired = mMatchData._MatchStartScore + mMatchData._TargetScore - lScorecard.pScore.Run;
        mRestartDebitRP = ProfileManager.Instance.CountLoseRp(ProfileManager.Instance.GetCurrentMatchId() - 1, runsRequired);

        refRestart._TextRP.text = "-" + mRestartDebitRP.ToString();
    }

    void OnHelpPause(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refPausePopup._CanvasGroup.interactable = true;
        refHelpPopup = UiScreenManager.pInstance.ShowPopup("PfHelpPopup", ResultHelpPopup, true, true);
        refHelpPopup.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        refHelpPopup.transform.GetChild(1).transform.localPosition = new Vector3(0, -350);

    }
    ss.UiDialog refHelpPopup;
    void ResultHelpPopup(int aResult)
    {
        // Only result 1 closes help; the pause popup stays open under it.
        if (aResult == 1)
        {
            refHelpPopup.Hide();
        }
    }

    void OnExitPausePopup(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refPausePopup._CanvasGroup.interactable = true;
        // Reuses refExit, the same field the forfeit dialog uses; results go to ResultExitPopup.
        refExit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultExitPopup, true, true);
        refExit.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        refExit.transform.GetChild(1).transform.localPosition = new Vector3(0, -350);
        refExit._TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_EXIT_POPUP_TITLE.ToString();
        refExit._TextBody.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_EXIT_POPUP_INFO.ToString();
        refExit._TextButton[0].gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_YES.ToString();
        refExit._TextButton[1].gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NO.ToString();
    }

    void ResultRestartPopup(int aResult)
    {
        // 3 restarts after the close animation. 4 closes, and VR interaction is enabled again
        // right away.
        if (aResult == 3)
        {
            refRestart._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnYesRestartPopup);
        }
        else if (aResult == 4)
        {
            refRestart._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnNoRestartPopup);
            VRManager.pVRManagerInstance.CanInteract = true;
        }
    }

    /// <summary>
    /// The RP figure shown on the restart popup, computed in OnRestartPausePopup.
    /// </summary>
    int mRestartDebitRP;

    void OnYesRestartPopup(GameObject aObject)
    {
        VRManager.pVRManagerInstance.CanInteract = true;
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refRestart._CanvasGroup.interactable = true;
        // Restarting goes ahead only when the unlimited-energy item is in the inventory. Otherwise
        // the no-energy popup opens and the match isn't restarted from here.
        if (ProfileManager.Instance.IsInventoryHasItem(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForUnlimitedEnergy))
        {
            DebitRPOnServer();
        }
        else
        {
            refNoEnergyPopup = UiScreenManager.pInstance.ShowPopup("PfNoEnergyPopup", ResultNoEnergyPopup, true, true) as NoEnergyPopup;
            refNoEnergyPopup.FillEnergyBarGray(0);

            refNoEnergyPopup._TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_TITLE.ToString();
            refNoEnergyPopup._TextBody.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_INFO.ToString();
            refNoEnergyPopup._TextButton[0].gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_WATCH_AD.ToString();
            // The button shows the premium-currency price of a full refill; the ad option shows
            // mEnergyNeed.
            refNoEnergyPopup._TextButton[1].text = mPremiumCurrencyNeedToBuyFullEnergy.ToString();
            refNoEnergyPopup._TextEnergyByWatchAd.text = mEnergyNeed.ToString();
            refNoEnergyPopup._TextEnergyByGems.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_FULL.ToString();
        }


    }

    void DebitRPOnServer()
    {
        // Goes straight to the restart, just as OnSyncCompleted does after its sound.
        RestartDebitedRP();
    }

    void OnSyncCompleted(bool aSuccess)
    {
        // The forfeit sound plays only on a successful sync, but the restart runs either way.
        if (aSuccess)
        {
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.FORFEIT_MATCH);
        }
        RestartDebitedRP();
    }

    void RestartDebitedRP()
    {
        ScoreCard lScorecard = mRefUiGame._RefGameManager.pGamePlayInstance.pScoreCardData;

        // The remaining balls and runs use the same formulas as ScoreUpdate and
        // OnRestartPausePopup and are recorded as a non-won result for the current legendary set
        // and item.
        int ballsLeft = mMatchData._BallsPlayed + mMatchData._BallsToPlay - lScorecard.pScore.Ball;
        int runsRequired = mMatchData._MatchStartScore + mMatchData._TargetScore - lScorecard.pScore.Run;
        int usrWicket = lScorecard.pBattingLineup._BatsManOnStrike.Fours;
        int oppWicket = lScorecard.pBattingLineup._BatsManOnStrike.Sixs;
        int runs = lScorecard.pBattingLineup._BatsManOnStrike.Run;
        ProfileManager.Instance.UpdateLegendaryModeProgression(
                                                              ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet,
                                                              ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem,
                                                              false,
                                                              0,
                                                              usrWicket, oppWicket, 0, 0, runs, runsRequired, ballsLeft);
        // Audio stops and the engine is unpaused before the gameplay Restart call. The popups then
        // hide, and the dummy ball's run-up flag is set for the next delivery.
        SoundManager.Instance.StopAllAudio();
        ResumeGame();
        mRefUiGame._RefGameManager.pGamePlayInstance.Restart();
        // Restart may be reached without the restart popup ever shown, so it is checked with
        // Unity's bool conversion before hiding.
        if (refRestart) refRestart.Hide();
        refPausePopup.Hide();
        mRefUiGame._RefGameManager.pCoreEngineRef.GetCoreBowling()._DummyBall._DoOnceBowlerRun = true;
    }

    void OnNoRestartPopup(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refRestart._CanvasGroup.interactable = true;
        refRestart.Hide();
    }

    void ResultExitPopup(int aResult)
    {
        // The same 3 and 4 codes as the restart popup: yes leaves the match, no closes the dialog.
        if (aResult == 3)
        {
            refExit._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnYesExitPopup);
        }
        else if (aResult == 4)
        {
            refExit._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(OnNoExitPopup);
        }
    }

    void OnYesExitPopup(GameObject aObject)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refExit._CanvasGroup.interactable = true;
        // The game is unpaused before the scene change, which is delayed by the LoadHomeScene
        // coroutine.
        SoundManager.Instance.StopCommentary();
        SoundManager.Instance.StopAllAudio();
        ResumeGame();
        refExit.Hide();
        refPausePopup.Hide();
        StartCoroutine(LoadHomeScene());
    }

    IEnumerator LoadHomeScene()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the scene switch would
        // wait.
        yield return new WaitForSeconds(0.2f);
        MainContoller.pInstance.SwitchScene("Home");
    }

    void OnNoExitPopup(GameObject aObject)
    {
        // Closes whichever dialog refExit holds, exit or forfeit.
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refExit._CanvasGroup.interactable = true;
        refExit.Hide();
    }



    void ResultNoEnergyPopup(int aResult)
    {
        // 3 just closes. 1 and 2 lock the popup until its animation ends and then try the ad or
        // gem route.
        if (aResult == 3)
        {
            refNoEnergyPopup.Hide();
        }
        else if (aResult == 1)
        {
            refNoEnergyPopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdNoEnergyPopup);
        }
        else if (aResult == 2)
        {
            refNoEnergyPopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ByGemNoEnergyPopup);
        }

    }

    void WatchAdNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refNoEnergyPopup._CanvasGroup.interactable = true;
        // The no-internet popup appears only when reachability is neither verified nor pending.
        if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified || InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
        {
        }
        else
        {
            ShowNoInternetPopup();
        }
    }

    void PauseMusicSuperSonic()
    {
        SoundManager.Instance.PauseAllAudio();
    }

    void ResumeMusicSuperSonic()
    {
        SoundManager.Instance.ResumeAllAudio();
    }

    void ByGemNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refNoEnergyPopup._CanvasGroup.interactable = true;


        // Charges mPremiumCurrencyNeedToBuyFullEnergy. Only on success is energy raised by the
        // maximum amount and the popup closed; on failure the popup stays open and interactive.
        if (ProfileManager.Instance.ConsumePremiumCurrency(mPremiumCurrencyNeedToBuyFullEnergy, false, true, null))
        {
            ProfileManager.Instance.AddEnergy(ProfileManager.Instance.GetMaxEnergy(), false);

            refNoEnergyPopup.Hide();
        }
    }

    void ResultNoGemPopup(int aResult)
    {
        if (aResult == 0)
        {

        }
        else if (aResult == 1)
        {
            // Result 1 closes after the animation; 0 does nothing.
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(CloseNoGemPopup);
        }
    }

    void CloseNoGemPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
    }

    void ResumeGame()
    {
        //  Resume game if game paused
        if (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            mRefUiGame._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(false);
            if (!_MainPanel.activeSelf)
            {
                VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(false);
            }
            if (mRefUiGame._RefGameManager.pCoreEngineRef.CEI_IsReplayOn())
            {
            }

        }
    }

    public void GiveRewardToUser()
    {
        // Grants one energy and closes the popup; it does not restart the match.
        ProfileManager.Instance.AddEnergy(1, false);
        refNoEnergyPopup.Hide();
    }

    public void GiveAdsRewardToUser(string giveReward)
    {
        ProfileManager.Instance.AddEnergy(1, false);
        isZaprListenerAttached = false;
        // Invoke calls the method by name after 0.5 seconds, so renaming HideOnRewardRecieved
        // breaks this call.
        Invoke("HideOnRewardRecieved", 0.5f);
    }
    void HideOnRewardRecieved()
    {
        refNoEnergyPopup.Hide();
    }

    public void MakeInteractive(bool inteactive)
    {
        // GetComponentInChildren searches this object first, then its children, and takes the
        // first active CanvasGroup found. The bottom panel is left as it is.
        GetComponentInChildren<CanvasGroup>().interactable = inteactive;
        _TopPanel.SetActive(inteactive);
        _ButtonPause.SetActive(inteactive);
        _ImageMiniMap.SetActive(inteactive);
    }
    void ShowNoInternetPopup()
    {
        // The popup fades its CanvasGroup alpha to 0 over 2 seconds, then hides once the same 2
        // seconds have passed.
        refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup, true, false);
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR);
        refNoInternetPopup._TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE.ToString();
        StartCoroutine(HideNoInternetPopup());
    }

    void ResultNoInternetPopup(int aResult)
    {
    }

    IEnumerator HideNoInternetPopup()
    {
        LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0, 2);
        yield return new WaitForSeconds(2);
        refNoInternetPopup.Hide();
    }

    void ShowNoAdsPopupiOS()
    {
        // Shown with flags that differ from the no-internet popup, and with the same
        // fade-then-hide timing.
        refNoAdsPopupiOS = UiScreenManager.pInstance.ShowPopup("PfNotAdsPopupiOS", ResultNoAdsPopupiOS, false, true);
        refNoAdsPopupiOS._TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = LocalizationKey.KEY_NO_ADS_AVAILABLE.ToString();
        StartCoroutine(HideNoAdsPopupiOS());
    }

    void ResultNoAdsPopupiOS(int aResult)
    {

    }

    IEnumerator HideNoAdsPopupiOS()
    {
        LeanTween.alphaCanvas(refNoAdsPopupiOS._CanvasGroup, 0, 2);
        yield return new WaitForSeconds(2);
        refNoAdsPopupiOS.Hide();
    }

    #endregion

    /* CAM SWITCH*/
    public delegate void OnCameraChangeDelegate(bool swichValue);
    /// <summary>
    /// A static event: listeners are shared by every HUD instance and stay subscribed until they
    /// remove themselves.
    /// </summary>
    public static event OnCameraChangeDelegate onCameraChangeEvent;
    public void OnSwitchcameraClicked(bool aActivate)
    {
        // false shows the first disabled-camera image and turns vibration on; true shows the
        // second and turns it off. The choice is then broadcast and saved for setInfo and
        // BOWLER_READYTO_BOWL to reapply.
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
        onCameraChangeEvent(aActivate);
        PlayerPrefsPlus.SetBool("KEY_CAMERA_VIEW", aActivate);
    }

    public void OnValueChange()
    {
        // Unlike setInfo and OnSwitchcameraClicked, this raise checks for listeners first. It
        // passes temp.
        if (onCameraChangeEvent != null)
        {
            onCameraChangeEvent(temp);
        }
    }
    /// <summary>
    /// Same visuals and vibration as OnSwitchcameraClicked, without raising the event or saving the
    /// choice.
    /// </summary>
    public void SetSwichCamerabutton(bool aActivate)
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

    bool temp;

    #region GAMEPLAY UI SETTINGS LOGIC
    /// <summary>
    /// The replay-skip button is hidden whether hide is true or false.
    /// </summary>
    public void HideUI(bool hide)
    {
        _BottomPanel.SetActive(!hide);
        _TopPanel.SetActive(!hide);
        _BowlerSpeedPanel.SetActive(!hide);
        _ImageMiniMap.SetActive(!hide);
        _ButtonReplySkip.SetActive(false);
        _ButtonPause.SetActive(!hide);
    }
    void OnInterstitialClosed()
    {
        // Resumes only pauses that didn't come from the button, that is OnPause(false); a pause
        // the player chose stays open.
        if (refPausePopup != null)
        {
            if (!mIsButtonPressed)
            {
                refPausePopup.Hide(false);
                ResumeGame();
            }
        }
    }
        public void OnValueChangeController()
    {
        // Flips the controller flag on each call.
        VRManager.pVRManagerInstance.isController = !VRManager.pVRManagerInstance.isController;
    }
    public void OnSoundButtonClicked(bool aActivate)
    {
        // The bool argument is ignored, and the toggle's current isOn decides. On means mute to
        // volume 0; off resumes audio, restarts the ambience and sets volume 1, matching Start's
        // rule that only volume 1 counts as unmuted.
        if (SoundToggle.isOn)
        {
            SoundManager.Instance.SetSoundVolume(0.0f);
            SoundToggle.graphic.gameObject.SetActive(true);
            SoundToggle.targetGraphic.gameObject.SetActive(false);
        }
        else
        {
            SoundManager.Instance.ResumeAllAudio();
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true);
            SoundManager.Instance.SetSoundVolume(1f);
            SoundToggle.targetGraphic.gameObject.SetActive(true);
            SoundToggle.graphic.gameObject.SetActive(false);
        }
    }
    #endregion
}
