/*
 * Runs the batting HUD during a match, in both quick play and multiplayer. It fills the score,
 * batsman, bowler and run-rate texts from scorecard callbacks, and shows or hides the action
 * buttons as gameplay broadcast events arrive. OnEnable registers the callbacks and OnDisable
 * removes them, and ScoreUpdate is the one formatter that both SetInfo and ScoreUpdateReceiver
 * feed. A tap only raises mStartBowling, and LateUpdate later consumes that flag; LateUpdate also
 * settles the multiplayer result from the shared inter-communication flags. The pause popup chain
 * pauses the core engine, and ResumeGame is the single place that un-pauses it.
 */
using I2.Loc;
using Lean.Touch;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using System;
using System.Collections.Generic;
using ss;

public class UIQuickPlayModeHud : UiOverlayScreen, IGameHUD
{
    public string whoAmI;
    /// <summary>
    /// Copied from the scorecard's wicket count at the end of every ScoreUpdate, so it lags the
    /// engine until the next score callback.
    /// </summary>
    public int lostWickets = 0;
    /// <summary>
    /// Starts as the match's balls-to-play in SetInfo. ScoreUpdate then keeps it as balls-to-play
    /// minus balls bowled; with 30 balls to play and 12 bowled it holds 18.
    /// </summary>
    public int remainingBallsToBePlayed = 0;
    /// <summary>
    /// Turned on by LateUpdate in multiplayer once this player has finished and must wait for the
    /// other side, or once the match is over without a timeout.
    /// </summary>
    public GameObject _waitingScreenForResult;
    public GameObject pauseGoHider;
    public Image _ImageVibrationOn = null; //!< Reference to the image on the button for switching button type.
    public Image _ImageVibrationOff = null; //!< Reference to the image on the button for switching button type.
    public GameObject _BottomPanel = null; //!< Refernce to the bottom panel.
    public GameObject _TopPanel = null; //!< Refernce to the top panel.
    public GameObject _RequiredRunPanel = null; //!< Reference to the required to win panel.
    public GameObject _RequiredRunRatePanel = null; //!< Reference to the required runrate panel.
    public GameObject _BowlerSpeedPanel = null; //!< Reference to the bowler speed panel.
    public GameObject mBowlerInfoPanel;    
    public Image _DisabledCamera1;
    public Image _DisabledCamera2;
    /// <summary>
    /// Multiplayer waiting overlay. While it is active, both tap handlers return early.
    /// BOWLER_READYTO_BOWL shows it for the player whose ball count is ahead, and LateUpdate hides
    /// it once both ball counts match or the game is over.
    /// </summary>
    public GameObject waitingGameObject;

    [Header("UI GamePlay HUD")]
    [Space]
    public Text _TextTeamName; //!< Reference to the Text of the team name.
    public Text _TextTargetScore; //!< Reference to the Text of the score.
    public Text _TextTeamScore; //!< Reference to the Text of the score.
    public Text _TextTeamOver; //!< Reference to the Text of the over.
    public Text LRequired, LRunsIn, LBalls;
    public Toggle SoundToggle;
    public Toggle CameraToggle;
    public GameObject QPHUD;
    public GameObject MPHUD;
    public GameObject side_Panel;
    
    [Space]
    [HeaderAttribute("UI Multiplayer Reference")]
    public Text _player1Name;
    public Text _player2Name;
    public Text _player1Score;
    public Text _player2Score;
    public Text _player1Overs;
    public Text _player2Overs;
    public Text _player1TeamName;
    public Text _player2TeamName;
    //MP
    public Text _player1StickerName;
    public Text _player1NonStrikerName;
    public Text _player1StrikerScore;
    public Text _player1NonStrikerScore;
    public Text _player2StickerName;
    public Text _player2NonStrikerName;
    public Text _player2StrikerScore;
    public Text _player2NonStrikerScore;
    public Text _bowlerNameMP;
    public Text _bowlerSpeedMP;
    public UICurrentOverInfo _CurrentOverInfoP1;
    public UICurrentOverInfo _CurrentOverInfoP2;

    public Text _TextStrikerBatsmanName;
    public Text _TextStrikerScore;
    public Text _TextNonStrikerBatsmanNam;
    public Text _TextNonStrikerScore;
    public Text _TextCurrRunRate;
    public Text _TextReqRunRate;
    public Text _TextRequiredRun;
    public Text _TextRemainingBall;
    public Text _TextRequiredRunRate;
    public Text _TextBowlerName;
    public Text _TextBowlerSpeed;

    public Text _BowlerNameTxt;
    public Text _BowlerHandTxt;
    public Text _BowlerTypeTxt;
    public Text _LNextOver;

    public List<Text> _ListCurruntOverBallInfo;
    public GameObject _ButtonRun;//!< Reference to the Run button.
    public GameObject _ButtonDive;//!< Reference to the Dive button
    public GameObject _ButtonCancel;//!< Reference to the Cancel button.
    public GameObject _ButtonAgressive;//!< Reference to the agressive button button.
    public GameObject _TapToContinueGO;//!< Reference to the Tap to continue button.
    public GameObject _ButtonReplySkip;//!< Reference to the Tap to skip button.    
    public GameObject _ButtonPause;
    public GameObject _ButtonDefend;
    public GameObject _TapToContinueMP;//!< Reference to the Tap to continue button.
    public GameObject _ImageMiniMap;

    public Sprite _ImageRunSelected;//!< Reference to change image of run button.
    public Sprite _ImageRunNonSelected;//!< Reference to change image of run button.
    public Sprite _ImageCancelSelected;//!< Reference to change image of cancel button.
    public Sprite _ImageCancelNonSelected;//!< Reference to change image of cancel button.
    public Sprite _ImageDiveSelected;//!< Reference to change image of dive button.
    public Sprite _ImageDiveNonSelected;//!< Reference to change image of dive button.
    /// <summary>
    /// Neither flag is read or written elsewhere in this class.
    /// </summary>
    private bool isZaprListenerAttached = false;
    private bool isSSListenerAttached = false;

    private MatchDataBase mMatchData = null; //!< Refernce to the current match data.
    /// <summary>
    /// Captured once in FirtTimeLoad as 160 units below the panel's layout position. Keeping it as
    /// a fixed value means later tweens always aim at the same spot, wherever the panel happens to
    /// be at that moment.
    /// </summary>
    private float mBottomlocalPositionDownY; //!< Local position reference of the bottom panel in the down positions.
    private float mBottomlocalPositionUpY; //!< Local position reference of the bottom panel in the up positions.

    /// <summary>
    /// Raised by the tap handlers and cleared by LateUpdate, which then calls OnBowl. Because of
    /// this, bowling always starts from LateUpdate and never from inside the touch callback itself.
    /// </summary>
    private bool mStartBowling = false; //!< Signal that starts the bowling when set true.
    /// <summary>
    /// Set to 3 when a replay starts. LateUpdate lowers it by one each frame while the skip button
    /// is visible and the replay key is not held, and a tap only skips the replay once it has
    /// reached 0.
    /// </summary>
    private int mReplySkipCnt = 0; //!< Counter to control the replay skip.
    public UICurrentOverInfo _CurrentOverInfo;

    /// <summary>
    /// The four builders are reused on every score update. Each is emptied before it is refilled,
    /// so no strings build up across updates.
    /// </summary>
    private StringBuilder mBuilderScore = new StringBuilder(); //!< StringBuilder for the team score and it's wicket.
    private StringBuilder mTargetScore = new StringBuilder(); //!< String builder for the team score and it's over.
    private StringBuilder mStrikerScore = new StringBuilder(); //!< StringBuilder for the batsman on strick score and it's number of ball faced.
	private StringBuilder mNonStrikerScore = new StringBuilder(); //!< StringBuilder for the batsman on non strick score and it's number of ball faced.

    /// <summary>
    /// These cached button, sprite and toggle references are filled in SetInfo. RunButtonState and
    /// OnRun then overwrite the sprite fields to record the selected or unselected image.
    /// </summary>
    private Sprite mRunBtnSprite;
    private Button  mRunBtn;
    private Sprite  mDiveBtnSprite;
    private Button  mDiveBtn;
    private Toggle  mAggresiveToggle;
    private Button  mCancelBtn;
    private Sprite  mCancelBtnSprite;
    /// <summary>
    /// Set to true in Start only when the VR manager reports this device as "Player1"; otherwise it
    /// stays false.
    /// </summary>
    private bool    isHost;
    private UIGameQPM mUIGameSM; //!< Reference reference for GameSM.
    public UIGameQPM pUIGameSM { get { return mUIGameSM; } }
    private bool mIsPowerPlayOn = false; //!< Local bool to check if the power play is on or not.
    /// <summary>
    /// Makes FirtTimeLoad run on the first SetInfo call only. Every later SetInfo raises the bottom
    /// panel instead of capturing its positions again.
    /// </summary>
    private bool mFirstLoad = true; //!< Signal for the first load.
    /// <summary>
    /// Non-null while a pause popup is held. OnPause uses it as a guard so that a second pause
    /// request cannot open another popup.
    /// </summary>
    private PausePopup mRefPausePopup = null; //!< Refernce to the pause popup.
    private bool mIsButtonPressed = false; //!< To check if the buttons are pressed or not.
    private UiDialog mRefExit = null;// Reference to the exit pop UiDialog.
    private UiDialog mRefHelpPopup = null;// Reference to the exit pop help.
    public delegate void OnCameraChangeDelegate(bool swichValue);
    /// <summary>
    /// Both events are static, so subscribers can attach without a reference to the HUD instance.
    /// SetInfo and OnSwitchcameraClicked raise onCameraChangeEvent without checking for null, so a
    /// subscriber must be attached before those calls run.
    /// </summary>
    public static event OnCameraChangeDelegate onCameraChangeEvent;
    public static event OnScoreUpdate onScoreUpdate;
    public delegate void OnScoreUpdate(string number);
    bool temp;
    protected override void Awake()
    {
        base.Awake();
        mID = 41;
        // The parent game state machine is the HUD's route to the game manager, core engine and
        // gameplay adapter, so almost every method below depends on this lookup succeeding.
        mUIGameSM = GetComponentInParent<UIGameQPM>();
        // Registers this instance with the VR manager under its season-mode HUD slot, so other
        // code can reach it through that singleton.
        VRManager.pVRManagerInstance.pUISeasonModeHud = this;
    }

    protected override void Start()
    {
        base.Start();

        // The toggle's "on" state means muted. Full volume (1.0) gives isOn false, and any other
        // volume gives isOn true. With volume 1.0 the crowd ambience starts and the unmuted
        // graphic shows.
        SoundToggle.isOn = SoundManager.Instance.pSoundVolume == 1.0f ? false : true;
        if (!SoundToggle.isOn)
        {
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_AMBIENT, true);
            SoundToggle.targetGraphic.gameObject.SetActive(true);
            SoundToggle.graphic.gameObject.SetActive(false);
        }
        else
        {
            SoundToggle.targetGraphic.gameObject.SetActive(false);
            SoundToggle.graphic.gameObject.SetActive(true);
        }
        // In multiplayer the pause control is hidden, the inter-communication info is set, and the
        // waiting overlay starts out visible until LateUpdate finds both players in step.
        if(VRManager.pVRManagerInstance.isMultiplayer)
        {
            pauseGoHider.SetActive(true);
            VRManager.pVRManagerInstance.pInterCommunication.SetInfo();
            waitingGameObject.SetActive(true);
        }

        SetInfo();

        // Labels the two multiplayer score rows from this device's point of view. Whichever row
        // belongs to the other side gets "Opponent" and a red background on its parent image.
        if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1")
        {
            isHost = true;
            _player1Name.text = "You";
            _player2Name.text = "Opponent";
            _player2Name.transform.parent.GetComponent<Image>().color = Color.red;
        }
        else if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
        {
            _player2Name.text = "You";
            _player1Name.text = "Opponent";
            _player1Name.transform.parent.GetComponent<Image>().color = Color.red;
        }
    }
    public override void Show()
    {
        UiScreenManager.pInstance.StackCountOnEscap(1);

        // Hide runs before base.Show, so every Show goes through a full hide-then-show cycle. The
        // required-run panel is then turned off, and SetInfo rebuilds all HUD content.
        Hide();

        base.Show();

        UiScreenManager.pInstance.StackCountOnEscap(2);

        _RequiredRunPanel.SetActive(false);

        SetInfo();
    }
    public override bool DeActivateOnBack()
    {
        return true;
    }
    public override void OnBack()
    {
        base.OnBack();

        // Back is refused while the game is paused, during a third-umpire review, while a dialog
        // is open, during a cinematic or replay, or while the umpire state is third-umpire; a
        // localized toast explains this. Otherwise only single player pauses, and in multiplayer
        // nothing beyond base.OnBack happens.
        if (mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getPauseStatus() ||
            mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getThirdUmpireOn() ||
            UiScreenManager.pInstance.GetDialog() ||
            mUIGameSM._RefGamePlayAdapter.pCutSceneManagerInstance._IsInGameCinematic ||
            mUIGameSM._RefGamePlayAdapter.pCutSceneManagerInstance._IsShotCinematicPlaying ||
            mUIGameSM._RefGameManager.pCoreEngineRef.CEI_IsReplayOn() ||
            mUIGameSM._RefGameManager.pCoreEngineRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
        {
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }
        else
        {
            if (!VRManager.pVRManagerInstance.isMultiplayer)
            {
                OnPause(false);
            }
        }
    }
    /// <summary>
    /// This function sets the required value at the start of the match.
    /// </summary>
    private void FirtTimeLoad()
    {
        // Refrence to the minimap.
        GetComponentInChildren<MiniMap>(true).InitiateIcon(mUIGameSM._RefGamePlayAdapter.pCharacterLoader.List_FielderGO, mUIGameSM._RefGameManager.pCoreEngineRef.GetBallPos());

        // Refrence to the position ,so that we can use this to lerp the UI.
        mBottomlocalPositionDownY = _BottomPanel.transform.localPosition.y - 160;
        mBottomlocalPositionUpY = _BottomPanel.transform.localPosition.y;
        // Initialization of the Current over info.
        _CurrentOverInfo.Init();

        // A duration of 0 makes LeanTween place the panel in the down position at once, with no
        // visible motion.
        AnimationBottomPanelDown(0f);
    }

    /// <summary>
    /// This function is the base setter for all the UI Component.
    /// </summary>
    private void SetInfo()
    {
        // Getting reference ot the current played match data.
        mMatchData = ProfileManager.Instance.GetCurrPlayingMatchData();

        // get referecne to the ball to be played.
        remainingBallsToBePlayed = mMatchData._BallsToPlay;

        // Initial setting for all the buttons.
        _ButtonRun.gameObject.SetActive(false);
        _ButtonCancel.gameObject.SetActive(false);
        _ButtonDive.gameObject.SetActive(false);
        _ButtonReplySkip.gameObject.SetActive(false);
        // The tap-to-continue prompt is shown only if gameplay is already waiting for user input,
        // for example when the HUD is shown again mid-innings.
        if (mParent._RefGamePlayAdapter.pCurrGamePlayState != GamePlayState.STATE_WAIT_FOR_USER_INPUT)
        {
            _TapToContinueGO.SetActive(false);
        }
        else
        {
            _TapToContinueGO.SetActive(true);
        }
        mBowlerInfoPanel.SetActive(false);
        // Setting up the static text.
        LRequired.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REQUIRED.ToString();
        LRunsIn.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RUNS_IN.ToString();
        LBalls.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_BALLS.ToString();

        // Score setters.
        _TextTargetScore.text = I2Utility.Instance.GetTermValue(mMatchData._TargetScore.ToString());
        // The "0/0" and the single spaces placed in the builders here are placeholders.
        // ScoreUpdate, a few lines below, empties the builders and writes real values.
        mBuilderScore.Append(0); mBuilderScore.Append("/"); mBuilderScore.Append(0);
        _TextTeamScore.text = I2Utility.Instance.GetTermValue(mBuilderScore.ToString());

        mStrikerScore.Append(" ");
        mNonStrikerScore.Append(string.Empty);
        mTargetScore.Append(" ");

        TeamDataContainer aUserTeamInfo = ProfileManager.Instance.GetCurrPlayingMatchData().GetUserTeamInfo();

        // Overall team Info setter.
        _TextTeamName.text = I2Utility.Instance.GetTermValue(aUserTeamInfo._CountryShortName);

        // Starts the overs text as "(0.0", the same shape ScoreUpdate writes from balls bowled.
        int aRun = 0; int aBall = 0; int aWicket = 0; _TextTeamOver.text = "(" + aBall + "." + aWicket;
        _TextStrikerScore.text = string.Concat(0);
        _TextNonStrikerScore.text = string.Concat(0);

        //Update Score
        ScoreUpdate(mUIGameSM._RefGameManager.pGamePlayInstance.pScoreCardData);

        // Getting references to the buttons.
        mRunBtn = _ButtonRun.GetComponent<Button>();
        mDiveBtn = _ButtonDive.GetComponent<Button>();
        mCancelBtn = _ButtonCancel.GetComponent<Button>();

        // Getting references to the button images.
        mDiveBtnSprite = _ButtonDive.GetComponent<Button>().image.sprite;
        mRunBtnSprite = _ButtonRun.GetComponent<Button>().image.sprite;
        mCancelBtnSprite = _ButtonCancel.GetComponent<Button>().image.sprite;
        mAggresiveToggle = _ButtonAgressive.GetComponent<Toggle>();

        // The first load captures panel positions and sets up the mini map and over info. Later
        // loads only tween the panel back up at once.
        if (mFirstLoad)
        {
            mFirstLoad = false;
            // First time load.
            FirtTimeLoad();
        }
        else
        {
            // Animate the bottom panel.
            AnimationBottomPanelUp(0f);
        }
        // Both HUD roots are turned off first, and then exactly one is turned on, depending on
        // whether the match is multiplayer.
        QPHUD.SetActive(false);
        MPHUD.SetActive(false);
        if(VRManager.pVRManagerInstance.isMultiplayer)
        {
            MPHUD.SetActive(true);
            QPHUD.SetActive(false);
        }
        else
        {
            QPHUD.SetActive(true);
            MPHUD.SetActive(false);
        }

        // Reapplies the stored camera preference: camera icons, vibration and the saved key. The
        // event is then raised again with the same value.
        OnSwitchcameraClicked(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW"));
        onCameraChangeEvent(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW"));
    }

    public void OnEnable()
    {
        // Each registration here has a matching removal in OnDisable. Adding one without its
        // removal would leave callbacks pointing at a disabled HUD.
        LeanTouch.OnFingerTap += OnFingerTap;
        ScoreCard.RegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent += RunButtonState;
        GamePlayBase.RegisterFirstBallOfOverTriggerCallBack(OnFirsBallOfOverEvent);
        GamePlayBase.RegisterBatsManOutTriggeredCallBack(OnBatsManOutEvent);
    }

    public void OnDisable()
    {
        LeanTouch.OnFingerTap -= OnFingerTap;
        ScoreCard.UnRegisterScoreUpdateCallBack(ScoreUpdateReceiver);
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
        RunScript.OnRunButtonEvent -= RunButtonState;
        GamePlayBase.UnRegisterFirstBallOfOverTriggerCallBack(OnFirsBallOfOverEvent);
        GamePlayBase.UnRegisterBtsManOutTriggeredCallBack(OnBatsManOutEvent);
        StopCoroutine("MyUpdate");
    }


    public void OnApplicationFocus(bool focus)
    {
        // Runs only when focus is lost. It uses the same blocking conditions as OnBack, but here
        // nothing is shown when blocked. Single player pauses, and multiplayer keeps running.
        if (!focus)
        {
            if (mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getPauseStatus() ||
                mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getThirdUmpireOn() ||
                UiScreenManager.pInstance.GetDialog() ||
                mUIGameSM._RefGamePlayAdapter.pCutSceneManagerInstance._IsInGameCinematic ||
                mUIGameSM._RefGamePlayAdapter.pCutSceneManagerInstance._IsShotCinematicPlaying ||
                mUIGameSM._RefGameManager.pCoreEngineRef.CEI_IsReplayOn() ||
                mUIGameSM._RefGameManager.pCoreEngineRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
            { }
            else
            {
                if (!VRManager.pVRManagerInstance.isMultiplayer)
                {
                    OnPause(false);
                }
            }
        }
    }
    public void OnFingerTap(LeanFinger finger)
    {
        // In multiplayer a tap is ignored if this player has finished while the game is neither
        // over nor timed out, or if the game is over without a timeout. It is also ignored while
        // the waiting overlay is up.
        if (VRManager.pVRManagerInstance.isMultiplayer)
        {
            if(VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1")
            {
                if(!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player1Finished)
                {
                    return;
                }
                else if(VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                {
                    return;
                }
            }
            if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
            {
                if (!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player2Finished)
                {
                   return;
                }
                else if (VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                {
                    return;
                }
            } 
            if (waitingGameObject.activeSelf)
            {
                return;
            }   
        }

        if(mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            return;
        }
        // Taps on UI elements are ignored, so pressing a HUD button does not also count as
        // tap-to-continue.
        if (finger.IsOverGui)
        {
            return;
        }

        if (mUIGameSM._RefGameManager.pCurrGameManagerState == GameManagerStates.RUNNING)
        {
            // A tap only requests bowling when the prompt is visible and gameplay is actually
            // waiting for input. The request is carried out in LateUpdate.
            if (_TapToContinueGO.activeSelf &&
               mUIGameSM._RefGameManager.pGamePlayInstance.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT)
            {
                mStartBowling = true;
            }

            // A tap skips a replay only once mReplySkipCnt has counted down to zero and the replay
            // key is not held, so a tap in the first few frames of a replay is ignored.
            if (_ButtonReplySkip.activeSelf && !mUIGameSM._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt == 0)
            {
                OnReplySkip();
            }
        }
    }
    /// <summary>
    /// Button-driven version of OnFingerTap. It uses the same multiplayer and pause gating, but has
    /// no over-GUI check because it is called by a control, and it also hides the VR reticle when
    /// bowling is requested.
    /// </summary>
    public void OnFingerTapClicker()
    {
        if (VRManager.pVRManagerInstance.isMultiplayer)
        {
            if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1")
            {
                if (!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player1Finished)
                {
                    return;
                }
                else if (VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                {
                    return;
                }
            }
            if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
            {
                if (!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player2Finished)
                {
                   return;
                }
                else if (VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                {
                    return;
                }
            }
            if (waitingGameObject.activeSelf)
            {
                return;
            }
        }

        if (mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            return;
        }
        if (mUIGameSM._RefGameManager.pCurrGameManagerState == GameManagerStates.RUNNING)
        {
            if (_TapToContinueGO.activeSelf &&
                mUIGameSM._RefGameManager.pGamePlayInstance.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT)
            {
                mStartBowling = true;
                VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(false);
            }

            if (_ButtonReplySkip.activeSelf && !mUIGameSM._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt == 0)
            {
                OnReplySkip();
            }
        }
    }
    /// <summary>
    /// Function bound to the pause button click.
    /// </summary>
    /// <param name="isButtonTapped"></param>
    public void OnPause(bool isButtonTapped = true)
    {
        // Records whether the pause came from the button before the early return, so a repeated
        // request still updates this flag.
        mIsButtonPressed = isButtonTapped;
        if (mRefPausePopup != null)
        {
            return;
        }
        // Audio is paused and the core engine is paused before the popup opens. ResumeGame and
        // ResumeAllAudio undo these two steps on the way out.
        SoundManager.Instance.PauseAllAudio();

        mUIGameSM._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(true);
        mRefPausePopup = UiScreenManager.pInstance.ShowPopup("PfSeasonModePausePopup", ResultPausePopup) as PausePopup;
        mRefPausePopup.SetInfo(mUIGameSM._RefGameManager.pCoreEngineRef.getCoreCamera());
        mRefPausePopup.SetTitleText(LocalizationKey.KEY_PAUSE_POPUP_TITLE);
        // Button slots 0, 1, 2 and 6 receive localized labels for resume, scorecard, help and
        // forfeit.
        mRefPausePopup.SetButtonText(0, "" + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_RESUME.ToString()));
        mRefPausePopup.SetButtonText(1, "" + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SCORECARD.ToString())); 
        mRefPausePopup.SetButtonText(2, "" + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_HELP.ToString()));
        mRefPausePopup.SetButtonText(6, "" + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_FORFEIT.ToString()));
        if (VRManager.pVRManagerInstance.isMultiplayer)
        {
            mRefPausePopup._ExitButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resultant delegate of the pause popup.
    /// </summary>
    /// <param name="aResult">Result signal of the popup.</param>
    private void ResultPausePopup(int aResult)
    {
        // BACK resumes both the game and all audio. RESUME_GAME and SCORECARD_POPUP go through
        // OnResumePausePopup, which also syncs the sound toggle. SCORECARD hides the pause popup
        // and opens a child screen.
        if (aResult == (int)PausePopup.PauseResult.BACK)
        {
            ResumeGame();
            SoundManager.Instance.ResumeAllAudio();
        }
        else if (aResult == (int)PausePopup.PauseResult.RESUME_GAME)
        {
            OnResumePausePopup(null);
        }
        else if (aResult == (int)PausePopup.PauseResult.SCORECARD_POPUP)
        {
            OnResumePausePopup(null);
        }
        else if (aResult == (int)PausePopup.PauseResult.SCORECARD)
        {
            // Click on PausePopup ScoreCard Butotn , then hide pause Popup, and show ScorecardPopup
            mRefPausePopup.HideImmediately();
            mParent.ShowChildScreen(48);
        }
        else if (aResult == (int)PausePopup.PauseResult.HELP)
        {
            OnHelpPause();
        }
        else if (aResult == (int)PausePopup.PauseResult.EXIT)
        {
            OnExitPausePopup();
        }
        else if (aResult == (int)PausePopup.PauseResult.FORFIET)
        {
            OnForfietPausePopup();
        }
    }

    private void OnExitPausePopup()
    {
        mRefExit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultExitPopup);
        mRefExit._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_EXIT_POPUP_TITLE.ToString();
        mRefExit._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_EXIT_POPUP_INFO.ToString();
        mRefExit._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YES.ToString();
        mRefExit._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO.ToString();
        // Colours are given as 0–255 RGB components divided by 255, to fit Unity's 0–1 colour
        // range.
        Color aBgColor = new Color(25.0f / 255.0f, 40.0f / 255.0f, 90.0f / 255.0f, 1.0f);
        Color aArrowButtonColor = new Color(73.0f / 255.0f, 108.0f / 255.0f, 190.0f / 255.0f, 1.0f);
        mRefExit.SetBGColor(aBgColor);
        mRefExit.SetTitleColor(Color.white, aBgColor);
        mRefExit.SetTextBodyColor(Color.white);
        mRefExit.SetButtonColor(0, aArrowButtonColor, Color.white);
        mRefExit.SetButtonColor(1, aArrowButtonColor, Color.white);
    }

    private void ResultExitPopup(int aResult)
    {
        // Determining result signal of the popup.
        if (aResult == (int)UiDialog.MessageResult.Custom1Click)
        {
            OnYesExitPopup();
        }
        else if (aResult == (int)UiDialog.MessageResult.Custom2Click)
        {
            OnNoExitPopup();
        }
    }



    void OnYesExitPopup()
    {
        // Audio is stopped and the engine un-paused before both popups close and the scene
        // switches to "Home" in single mode.
        SoundManager.Instance.StopCommentary();
        SoundManager.Instance.StopAllAudio();

        ResumeGame();

        mRefExit.HideImmediately();

        mRefPausePopup.HideImmediately();

        MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
    }

    void OnForfietPausePopup()
    {
        // The opponent's short team name is localized and passed as the format argument of the
        // localized forfeit body text.
        string teamShortName = ProfileManager.Instance.GetCurrPlayingMatchData().GetOppoTeamInfo()._CountryShortName;
        string body = I2Utility.Instance.GetTermValue(teamShortName);
        mRefExit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultForfietPopup);

        mRefExit.SetTitleText(LocalizationKey.KEY_FORFEIT_POPUP_TITLE);
        mRefExit.SetBodyText(string.Format(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_IPL_FORFEIT_BODY.ToString()), body), false);
        mRefExit.SetButtonText(0, string.Empty + LocalizationKey.KEY_YES);
        mRefExit.SetButtonText(1, string.Empty + LocalizationKey.KEY_NO);

        Color bgColor = new Color(25f / 255f, 40f / 255f, 90f / 255f, 1f);
        Color arrowButtonColor = new Color(73f / 255f, 108f / 255f, 190f / 255f, 1f);
        mRefExit.SetBGColor(bgColor);
        mRefExit.SetTitleColor(Color.white, bgColor);
        mRefExit.SetTextBodyColor(Color.white);
        mRefExit.SetButtonColor(0, arrowButtonColor, Color.white);
        mRefExit.SetButtonColor(1, arrowButtonColor, Color.white);
    }

    void ResultForfietPopup(int aResult)
    {
        // A "no" answer uses the same handler as the exit popup, which hides only the confirmation
        // dialog and leaves the pause popup up.
        if (aResult == (int)UiDialog.MessageResult.Custom1Click)
        {
            OnYesForfietPopup();
        }
        else if (aResult == (int)UiDialog.MessageResult.Custom2Click)
        {
            OnNoExitPopup();
        }
    }

    void CallAnalytics(string aForeFit)
    {
        int aMatchIndex = StaticGameData.Instance.GetSeasonModeData().GetSeasonModePbData()._LastUnlockMacthIndex;
        int aTargetScore = ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore;
        int aBallsToPlay = ProfileManager.Instance.GetCurrPlayingMatchData()._BallsToPlay;
    }

    void OnYesForfietPopup()
    {
        SoundManager.Instance.StopCommentary();
        SoundManager.Instance.StopAllAudio();
        QPHUD.SetActive(false);
        side_Panel.SetActive(false);
        // Un-pauses the engine before the popups close and before gameplay moves to game over, so
        // the state change does not run against a paused core.
        ResumeGame();

        mRefExit.HideImmediately();
        mRefPausePopup.HideImmediately();

        mUIGameSM._RefGamePlayAdapter.pLoseReason = "Forfeited";

        // A forfeited fixture of the season (its index is still stored) counts there as lost.
        if (OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) > -1)
        {
            StaticGameData.Instance.GetSeasonModeData().UpdateAfterMatchResult(false, mUIGameSM._RefGamePlayAdapter.pScoreCardData);
        }
        // The saved match is deleted and the result set to LOST before the switch to
        // STATE_GAME_OVER, so the game-over state sees both.
        mUIGameSM._RefGamePlayAdapter.DeleteSavedMatch();
        mUIGameSM._RefGamePlayAdapter.pResult = GameResult.LOST;
        mUIGameSM._RefGamePlayAdapter.ChangeState(GamePlayState.STATE_GAME_OVER);
    }
    /// <summary>
    /// Reports progression for the current legendary mode set item. A state of 0 passes true; any
    /// other value passes false. A quick match or a season fixture is no legend match: the
    /// legend's progression and its match rewards are not theirs.
    /// </summary>
    public void UpdateQuickPlayModeProgression(int state)
    {
        if (ProfileManager.Instance.GetCurrGameMode() != GameMode.LEGEND)
        {
            return;
        }
        ScoreCard aScoreCard = mUIGameSM._RefGamePlayAdapter.pScoreCardData;
        // Unlike ScoreUpdate, these differences are not clamped at zero. Example: target 120 over
        // 60 balls, at 95 off 48, gives remainingRuns 25 and remainingBalls 12.
        int remainingBalls = mMatchData._BallsToPlay - aScoreCard.pScore.Ball;
        int remainingRuns = mMatchData._TargetScore - aScoreCard.pScore.Run;
        int fourCount = 0;
        int sixCount = 0;
        int highestRun = 0;

        BatsMan[] batsMan = mParent._RefGamePlayAdapter.pBattingLineup._ListBatsMan;
        for (int i = 0; i < batsMan.Length; i++)
        {
            fourCount += batsMan[i].Fours;
            sixCount += batsMan[i].Sixs;
            // This keeps the best individual run tally in the lineup.
            highestRun = Math.Max(highestRun, (int)batsMan[i].Run);
        }
        // Both calls pass the same tallies, and only the boolean differs: true when state is 0,
        // false for any other value.
        if (state == 0)
        {
            ProfileManager.Instance.UpdateLegendaryModeProgression(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet,
            ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem,
           true, 0, fourCount, sixCount, 0, 0, highestRun, remainingRuns, remainingBalls);
        }
        else
        {
            ProfileManager.Instance.UpdateLegendaryModeProgression(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet,
            ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem,
            false, 0, fourCount, sixCount, 0, 0, highestRun, remainingRuns, remainingBalls);
        }
    }
    IEnumerator LoadHomeScene()
    {
        // Waits 0.2 seconds of scaled game time before switching to the home scene.
        yield return new WaitForSeconds(0.2f);
        MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
    }

    /// <summary>
    /// Function is same as button for popup button help.
    /// </summary>
    void OnHelpPause()
    {
        mRefHelpPopup = UiScreenManager.pInstance.ShowPopup("PfHelpPopup", ResultHelpPopup);

        Color aBgColor = new Color(25.0f / 255.0f, 40.0f / 255.0f, 90.0f / 255.0f, 1.0f);
        mRefHelpPopup.SetTitleColor(Color.white, aBgColor);
    }

    /// <summary>
    /// Resultant signal for help popup button.
    /// </summary>
    /// <param name="aResult">Result signaal of the popup.</param>
    void ResultHelpPopup(int aResult)
    {
        // Only result 1 closes the help popup; any other result leaves it open.
        if (aResult == 1)
        {
            mRefHelpPopup.Hide();
        }
    }

    void OnNoExitPopup()
    {
        mRefExit.Hide();
    }

    void OnResumePausePopup(GameObject aObject)
    {
        // After the game resumes, the HUD's sound toggle copies the popup's toggle, since either
        // control can change the mute state. Unmuted resumes audio and restarts the crowd
        // ambience.
        mRefPausePopup.Hide();
        ResumeGame();
        SoundToggle.isOn = mRefPausePopup.SoundToggle.isOn;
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
    private void ResumeGame()
    {
        // Only acts if the engine is actually paused, so calling it twice is harmless. The VR
        // reticle is hidden only when neither the quick-play HUD, batsman selection nor the
        // scoreboard is showing.
        if (mUIGameSM._RefGameManager.pCoreEngineRef.CEI_getPauseStatus())
        {
            mUIGameSM._RefGameManager.pCoreEngineRef.CEI_setPauseStatus(false);
            if (!QPHUD.activeSelf &&
                !VRManager.pVRManagerInstance.pUISeasonModeBatsmanSelection.gameObject.activeSelf &&
                !VRManager.pVRManagerInstance.pUIQuickPlayModeScoreBoard.gameObject.activeSelf)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(false);
#pragma warning restore CS0618 // Type or member is obsolete
            }
        }
    }
    private IEnumerator MyUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
        }
    }
    public void LateUpdate()
    {
        if (VRManager.pVRManagerInstance.isMultiplayer)
        {
            // While the client is reported disconnected, the game manager is moved to OVER on
            // every frame.
            if (VRManager.pVRManagerInstance.isCientDisconnected)
            {
                mUIGameSM._RefGameManager.ChangeState(GameManagerStates.OVER);
            }

            //No result declaration until ball completes
            if (mUIGameSM.interCom.player1SelectionDone && mUIGameSM.interCom.player2SelectionDone)
            {
                if (!VRManager.pVRManagerInstance.multiplayerGameOver)
                {
                    // Before game over, the waiting overlay is lifted only when both players have
                    // bowled the same number of balls, which keeps the two sides one ball in step.
                    if(mUIGameSM.interCom.player1Ball == mUIGameSM.interCom.player2Ball)
                    {
                        waitingGameObject.SetActive(false);
                    }
                }
                else
                {
                    waitingGameObject.SetActive(false);
                    waitingGameObject.GetComponent<WaitingTimer>().GameOver();
                }

                // When player 1 has finished, a higher player 2 score ends the match at once.
                // Otherwise the match ends only when this device's own game is over. Example:
                // player 1 finishes on 80 and player 2 reaches 81, so the game is over.
                if (mUIGameSM.interCom.player1Finished)
                {
                    if (mUIGameSM.interCom.player2SocreValue > mUIGameSM.interCom.player1SocreValue)
                    {
                        VRManager.pVRManagerInstance.isTimeOut = false;
                        VRManager.pVRManagerInstance.multiplayerGameOver = true;
                        waitingGameObject.SetActive(false);
                        waitingGameObject.GetComponent<WaitingTimer>().GameOver();
                    }
                    else
                    {
                        if (VRManager.pVRManagerInstance.isMyGameOver)
                        {
                            VRManager.pVRManagerInstance.isTimeOut = false;
                            VRManager.pVRManagerInstance.multiplayerGameOver = true;
                            waitingGameObject.SetActive(false);
                            waitingGameObject.GetComponent<WaitingTimer>().GameOver();
                        }
                    }
                }
                // Mirrors the block above for player 2: a lower player 2 score than player 1 ends
                // the match once player 2 has finished; otherwise it waits for this device's own
                // game over.
                if (mUIGameSM.interCom.player2Finished)
                {
                    if (mUIGameSM.interCom.player2SocreValue < mUIGameSM.interCom.player1SocreValue)
                    {
                        VRManager.pVRManagerInstance.isTimeOut = false;
                        VRManager.pVRManagerInstance.multiplayerGameOver = true;
                        waitingGameObject.SetActive(false);
                        waitingGameObject.GetComponent<WaitingTimer>().GameOver();
                    }
                    else
                    {
                        if (VRManager.pVRManagerInstance.isMyGameOver)
                        {
                            VRManager.pVRManagerInstance.isTimeOut = false;
                            VRManager.pVRManagerInstance.multiplayerGameOver = true;
                            waitingGameObject.SetActive(false);
                            waitingGameObject.GetComponent<WaitingTimer>().GameOver();
                        }
                    }
              
                }
                if(VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1" )
                {
                    if(!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player1Finished)
                    {
                        _waitingScreenForResult.SetActive(true);
                    }
                    else if(VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                    {
                        _waitingScreenForResult.SetActive(true);
                    }
                }
                if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
                {
                    if (!VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut && mUIGameSM.interCom.player2Finished)
                    {
                        _waitingScreenForResult.SetActive(true);
                    }
                    else if (VRManager.pVRManagerInstance.multiplayerGameOver && !VRManager.pVRManagerInstance.isTimeOut)
                    {
                        _waitingScreenForResult.SetActive(true);
                    }
                }
            }
        }
        // The flag is cleared before OnBowl is called, so one tap starts exactly one delivery.
        if (mStartBowling)
        {           
            mStartBowling = false;
            OnBowl();
        }

        if (_ButtonReplySkip.activeSelf && !mUIGameSM._RefGameManager.pCoreEngineRef.replayKeyDownOn && mReplySkipCnt > 0)
        {
            mReplySkipCnt--;
        }
    }


    /// <summary>
    /// Function triggers the bowl event which is put up on tap onn the tap to continue.
    /// </summary>
    public void OnBowl()
    {
        // Starts the delivery and then hides the quick-play HUD, side panel, multiplayer prompt
        // and bowler info for the ball in play.
        mUIGameSM._RefGameManager.pGamePlayInstance.StartBowling();
        QPHUD.SetActive(false);
        side_Panel.SetActive(false);
        _TapToContinueMP.SetActive(false);
        mBowlerInfoPanel.SetActive(false);
    }

    public void OnReplySkip()
    {
        // Restores the HUD that GAME_IN_ACTION_REPLY hid. The pause button comes back only in
        // single player.
        _BottomPanel.SetActive(true);
        _TopPanel.SetActive(true);
        if (!VRManager.pVRManagerInstance.isMultiplayer)
        {
            _ButtonPause.SetActive(true);
        }

        _ImageMiniMap.SetActive(false);
        mUIGameSM._RefGameManager.pCoreEngineRef.CEI_handleReplaySkip();
        _ButtonReplySkip.SetActive(false);
        SoundManager.Instance.StopCommentary();
    }

    /// <summary>
    /// Function bound for the run button click.
    /// </summary>
    public void OnRun()
    {
        // Marks the commentator as taking runs and forwards the run to the core engine. The run
        // button is then swapped for cancel, and dive is made non-interactive until RunButtonState
        // enables it again.
        Commentator.mIsTakingRuns = true;
        mUIGameSM._RefGameManager.pCoreEngineRef.runButtonCallback();
        _ButtonRun.gameObject.SetActive(false);
        _ButtonCancel.gameObject.SetActive(true);
        mDiveBtnSprite = _ImageDiveNonSelected;
        mDiveBtn.interactable = false;
    }

    /// <summary>
    /// Function binded on cancel button click.
    /// </summary>
    public void OnCancel()
    {
        Commentator.mIsTakingRuns = false;
        mUIGameSM._RefGameManager.pCoreEngineRef.cancelRunButtonCallback();
    }

    /// <summary>
    /// Function binded on dive button click.
    /// </summary>
    public void OnDive()
    {
        mUIGameSM._RefGameManager.pCoreEngineRef.diveButtonCallback();
    }

    /// <summary>
    /// Function binded on loft button click.
    /// </summary>
    /// <param name="on"></param>
    public void OnLoft(bool on)
    {
        mUIGameSM._RefGameManager.pCoreEngineRef.CEI_setPowerStatus(on);
    }

    public void OnDefend()
    {
        // Asks the core batting script to play the shot identified by the fixed value passed here.
        mUIGameSM._RefGameManager.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().PlayShot(-190);
    }


    /// <summary>
    /// Event receiver for OnFirstBallOfOver.
    /// </summary>
    /// <param name="overCount"></param>
    public void OnFirsBallOfOverEvent(int overCount)
    {
        // Bowling-type enum names have underscores turned into spaces for display, so a value
        // written A_B shows as "A B".
        _TextBowlerName.text = I2Utility.Instance.GetTermValue(mUIGameSM._RefGamePlayAdapter.pScoreCardData.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
        _TextBowlerSpeed.text = mUIGameSM._RefGamePlayAdapter.pScoreCardData.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");
        _LNextOver.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NEXT_OVER.ToString();
        _BowlerNameTxt.text = I2Utility.Instance.GetTermValue(mUIGameSM._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
        _BowlerHandTxt.GetOrAddComponent<Localize>().Term = mUIGameSM._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingHand.ToString();
        _BowlerTypeTxt.GetOrAddComponent<Localize>().Term = mUIGameSM._RefGamePlayAdapter.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString();
    }



    void OnBatsManOutEvent(ScoreCard aScoreCard)
    {
        if (mStrikerScore != null)
        {
            mStrikerScore.Remove(0, mStrikerScore.Length);
        }
        // Builds "runs (balls)" for each batsman; 23 runs off 15 balls reads "23 (15)". The
        // striker's name gets a trailing "*", and any "*" is removed from the non-striker's name.
        mStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManOnStrike.Run);
        mStrikerScore.Append(" ");
        mStrikerScore.Append("(");
        mStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManOnStrike.Ball);
        mStrikerScore.Append(")");
        _TextStrikerBatsmanName.text = I2Utility.Instance.GetTermValue(aScoreCard.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name + "*");
        _TextStrikerScore.text = I2Utility.Instance.GetTermValue(mStrikerScore.ToString());

        if (mNonStrikerScore != null)
        {
            mNonStrikerScore.Remove(0, mNonStrikerScore.Length);
        }
        mNonStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManNonStrike.Run);
        mNonStrikerScore.Append(" ");
        mNonStrikerScore.Append("(");
        mNonStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManNonStrike.Ball);
        mNonStrikerScore.Append(")");
        Debug.LogError("Name::SC:: " + aScoreCard.pBattingLineup._BatsManNonStrike.AssignedCricketer._Name);
        _TextNonStrikerBatsmanNam.text = I2Utility.Instance.GetTermValue(aScoreCard.pBattingLineup._BatsManNonStrike.AssignedCricketer._Name.Replace("*", string.Empty));
        _TextNonStrikerScore.text = I2Utility.Instance.GetTermValue(mNonStrikerScore.ToString());
    }

    /// <summary>
    /// Delegate reseiver from the GamePlayEvenBrodCasting to accomplish the respective task.
    /// </summary>
    /// <param name="aEvent"></param>
    public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent)
    {
        switch (aEvent)
        {

            case GamePlayEventBroadcasting.Event.BOWLER_RUNNING:
                {
                    _ButtonAgressive.gameObject.SetActive(true);
                    _TapToContinueGO.gameObject.SetActive(false);
                    // The bottom panel tweens down over 0.4 seconds while the bowler runs in, and
                    // BOWLER_READYTO_BOWL tweens it back up over the same time.
                    AnimationBottomPanelDown(0.4f);
                    break;
                }
            case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                {
                    OnSwitchcameraClicked(PlayerPrefsPlus.GetBool("KEY_CAMERA_VIEW"));
                    _ButtonAgressive.gameObject.SetActive(true);
                    // Each new ball resets the aggressive toggle to off and makes the HUD
                    // interactive again after any third-umpire lockout.
                    mAggresiveToggle.isOn = false;
                    MakeInteractive(true);
                    _TapToContinueGO.gameObject.SetActive(true);
                    AnimationBottomPanelUp(0.4f);
                    // While both players are still batting, the player who is a ball ahead waits.
                    // For example, player1Ball 5 against player2Ball 4 shows the overlay on the
                    // Player1 device only.
                    if (!mUIGameSM.interCom.player1Finished && !mUIGameSM.interCom.player2Finished)
                    {
                        if (mUIGameSM.interCom.player1Ball > mUIGameSM.interCom.player2Ball)
                        {
                            if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player1")
                            {
                                waitingGameObject.SetActive(true);
                            }
                        }
                        else if (mUIGameSM.interCom.player1Ball < mUIGameSM.interCom.player2Ball)
                        {
                            if (VRManager.pVRManagerInstance.whoAmIBelongTo == "Player2")
                            {
                                waitingGameObject.SetActive(true);
                            }
                        }
                    }
                    Debug.LogError("ReadyToBall");
                    break;
                }

            case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY:
                {
                    _ButtonAgressive.SetActive(false);
                    _BottomPanel.SetActive(false);
                    _TopPanel.SetActive(false);
                    _ButtonPause.SetActive(false);
                    _ImageMiniMap.SetActive(false);
                    _TapToContinueGO.SetActive(false);
                    _ButtonReplySkip.SetActive(true);
                    // Starts the countdown that blocks replay-skip taps for the next three
                    // LateUpdate passes.
                    mReplySkipCnt = 3;
                    break;
                }
            case GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER:
                {
                    _BottomPanel.SetActive(true);
                    _TopPanel.SetActive(true);
                    if (!VRManager.pVRManagerInstance.isMultiplayer)
                    {
                        _ButtonPause.SetActive(true);
                    }
                    _ImageMiniMap.SetActive(false);
                    _TapToContinueGO.SetActive(true);
                    _ButtonReplySkip.SetActive(false);
                    break;
                }
            case GamePlayEventBroadcasting.Event.BALL_WENT_IN_FIELDING:
                {
                    _ButtonAgressive.SetActive(false);
                    break;
                }
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_STATE:
                {
                    MakeInteractive(false);
                    break;
                }
            case GamePlayEventBroadcasting.Event.POWER_PLAY_ON:
                {
                    break;
                }
            case GamePlayEventBroadcasting.Event.POWER_PLAY_OFF:
                {
                    break;
                }
            case GamePlayEventBroadcasting.Event.BAT_HIT_BALL:
                {
                    _ButtonAgressive.SetActive(true);
                    break;
                }
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_SIGNAL:
                {
                    _ButtonPause.SetActive(false);
                    break;
                }

        }
    }

    private void ScoreUpdate(ScoreCard aScoreCard)
    {
        // Activation bool parameter of the buttons to zero.
        _ButtonRun.gameObject.SetActive(false);
        // Action buttons are hidden on every score change; RunButtonState turns them back on as
        // the run logic allows.
        _ButtonCancel.gameObject.SetActive(false);
        _ButtonDive.gameObject.SetActive(false);
        _ButtonReplySkip.gameObject.SetActive(false);
        // Clearing the batsman score and its ball faced.
        if (mStrikerScore != null)
        {
            mStrikerScore.Length = 0;

        }
        // append the score info to the builder.
        mStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManOnStrike.Run);
        mStrikerScore.Append(" ");
        mStrikerScore.Append("(");
        mStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManOnStrike.Ball);
        mStrikerScore.Append(")");
        // Setting up the UI.
        _TextStrikerBatsmanName.text = I2Utility.Instance.GetTermValue(aScoreCard.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name + "*");
        _TextStrikerScore.text = I2Utility.Instance.GetTermValue(mStrikerScore.ToString());

        // Clearing the batsman score and its ball faced.
        if (mNonStrikerScore != null)
        {
            mNonStrikerScore.Remove(0, mNonStrikerScore.Length);
        }
        // append the score info to the builder.
        mNonStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManNonStrike.Run);
        mNonStrikerScore.Append(" ");
        mNonStrikerScore.Append("(");
        mNonStrikerScore.Append((int)aScoreCard.pBattingLineup._BatsManNonStrike.Ball);
        mNonStrikerScore.Append(")");
        // Setting up the UI.
        _TextNonStrikerBatsmanNam.text = I2Utility.Instance.GetTermValue(aScoreCard.pBattingLineup._BatsManNonStrike.AssignedCricketer._Name.Replace("*", string.Empty));
        _TextNonStrikerScore.text = I2Utility.Instance.GetTermValue(mNonStrikerScore.ToString());

        // Setting up the UI for remaining ball and required run.
        _TextRemainingBall.text = I2Utility.Instance.GetTermValue((mMatchData._BallsToPlay - aScoreCard.pScore.Ball).ToString());
        remainingBallsToBePlayed = mMatchData._BallsToPlay - aScoreCard.pScore.Ball;
        int aRequiredRun = mMatchData._TargetScore - aScoreCard.pScore.Run;
        // if the run is less than zero then make it zero.
        if (aRequiredRun < 0) { aRequiredRun = 0; }
        _TextRequiredRun.text = I2Utility.Instance.GetTermValue(aRequiredRun.ToString());

        // Setting up the UI for Team score and its overs.
        mBuilderScore.Remove(0, mBuilderScore.Length);
        mBuilderScore.Append((int)aScoreCard.pScore.Run);
        mBuilderScore.Append("/");
        mBuilderScore.Append((int)aScoreCard.pScore.Wicket);
        _TextTeamScore.text = I2Utility.Instance.GetTermValue(mBuilderScore.ToString());
        TeamDataContainer aUserTeamInfo = ProfileManager.Instance.GetCurrPlayingMatchData().GetUserTeamInfo();
        // Converts balls to overs: 27 balls gives 27 / 6 = 4 and 27 % 6 = 3, shown as "(4.3".
        _TextTeamOver.text = "(" + (aScoreCard.pScore.Ball / 6) + "." + aScoreCard.pScore.Ball % 6 + "";
        if (onScoreUpdate != null)
        {
            // Sends ten newline-separated fields in this order: score, overs, runs, balls, team
            // short name, striker name with "*", non-striker name, striker score, non-striker
            // score, wickets. Changing the order changes what every subscriber receives.
            onScoreUpdate(mBuilderScore.ToString() + "\n" +
                         _TextTeamOver.text.ToString() + "\n" +
                         aScoreCard.pScore.Run + "\n" +
                         aScoreCard.pScore.Ball + "\n" +
                         aUserTeamInfo._CountryShortName + "\n" +
                         aScoreCard.pBattingLineup._BatsManOnStrike.AssignedCricketer._Name + "*" + "\n" +
                         aScoreCard.pBattingLineup._BatsManNonStrike.AssignedCricketer._Name.Replace("*", string.Empty) + "\n" +
                         mStrikerScore.ToString() + "\n" +
                         mNonStrikerScore.ToString() + "\n" +
                         aScoreCard.pScore.Wicket);



            // The multiplayer bowler texts update only when someone is subscribed to
            // onScoreUpdate.
            _bowlerNameMP.text = aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name;
            _bowlerSpeedMP.text = aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");
        }
        lostWickets = aScoreCard.pScore.Wicket;
        if (mTargetScore != null)
        {
            mTargetScore.Remove(0, mTargetScore.Length);
        }
        // Builds the need-text from localized keys and the numbers just written, in the form "need
        // X runs in Y balls".
        mTargetScore.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEED.ToString()));
        mTargetScore.Append(I2Utility.Instance.GetTermValue(" " + _TextRequiredRun.text + " "));
        mTargetScore.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_RUNS_IN.ToString()));
        mTargetScore.Append(I2Utility.Instance.GetTermValue(" " + _TextRemainingBall.text.ToString() + " "));
        mTargetScore.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BALLS.ToString()));
        _TextTargetScore.text = I2Utility.Instance.GetTermValue(mTargetScore.ToString());

        _TextBowlerName.text = I2Utility.Instance.GetTermValue(aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._Name);
        _TextBowlerSpeed.text = aScoreCard.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType.ToString().Replace("_", " ");


        // Setting up the UI for the run rate.
        int aTempRun = aScoreCard.pScore.Run;
        int aTempBall = aScoreCard.pScore.Ball;
        float aTempRunRate = 0f;

        // The current rate is runs per ball times six and stays 0 until a run is scored. Example:
        // 45 runs off 30 balls gives 45 / 30 × 6 = 9.00.
        if (aTempRun != 0 && aTempBall > 0)
        {
            aTempRunRate = ((float)aTempRun / (float)aTempBall) * 6.0f;
        }
        mTargetScore.Length = 0;
        _TextCurrRunRate.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CURR_RUNRATE.ToString()) + aTempRunRate.ToString("0.00");

        // The required rate is computed only while balls remain, so it never divides by zero;
        // otherwise aTempRunRate keeps the current-rate value from above. Example: target 120, 120
        // balls, at 45 off 30 gives 75 / 90 × 6 = 5.00.
        if (mMatchData._BallsToPlay - aScoreCard.pScore.Ball > 0)
        {
            aTempRunRate = ((float)(mMatchData._TargetScore - aScoreCard.pScore.Run) / (float)(mMatchData._BallsToPlay - aScoreCard.pScore.Ball)) * 6.0f;

        }
        _TextReqRunRate.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_REQUIRED_RUNRATE.ToString()) + aTempRunRate.ToString("0.00");

    }

    /// <summary>
    /// Event delegate receiver for handling scorecard update event generated by Scorecard.cs.
    /// </summary>
    public void ScoreUpdateReceiver(ScoreCard aScoreCard)
    {

        // Invoke the same chain function here.        
        ScoreUpdate(aScoreCard);

        // current over info.
        if (aScoreCard.pScore.OverDataList.Count > 0)
        {
            _CurrentOverInfo.UpdateCurrentOverInfo(aScoreCard.pScore.OverDataList[aScoreCard.pScore.OverDataList.Count - 1]);
        }
        else
        {
            _CurrentOverInfo.OnFirstBallOfOverReceiver(0);
        }
    }

    /*
     * Invokes on run button Tneabled is true and so on..
     */
    public void RunButtonState(RunScript.RunButtonType aRunType, bool aFlag)
    {
        switch (aRunType)
        {
            case RunScript.RunButtonType.RUN_BUTTON:
                // A run becoming available hides the aggressive toggle. Either way, the selected
                // run sprite is recorded.
                if (aFlag)
                {
                    _ButtonAgressive.SetActive(false);
                }
                mRunBtnSprite = _ImageRunSelected;
                break;
            case RunScript.RunButtonType.CANCEL_RUN_BUTTON:
                // The cancel button's visibility follows the flag directly, and the matching
                // selected or unselected sprite is recorded.
                _ButtonCancel.gameObject.SetActive(aFlag);
                if (aFlag)
                {
                    mCancelBtnSprite = _ImageCancelSelected;
                }
                else
                {
                    mCancelBtnSprite = _ImageCancelNonSelected;
                }
                break;
            case RunScript.RunButtonType.DIVE_BUTTON:
                if (aFlag)
                {
                    mDiveBtnSprite = _ImageDiveSelected;
                    mDiveBtn.interactable = true;
                }
                else
                {
                    mDiveBtnSprite = _ImageDiveNonSelected;
                    mDiveBtn.interactable = false;
                }
                break;
        }
    }

    /// <summary>
    /// Function that takes care of the lerping of the UI.
    /// </summary>
    /// <param name="aTime">Task complition time for lerp.</param>
    void AnimationBottomPanelDown(float aTime)
    {
        // LeanTween moves only the local Y toward the down position captured in FirtTimeLoad, over
        // aTime seconds.
        LTDescr aLanChange =
        LeanTween.moveLocalY(_BottomPanel, mBottomlocalPositionDownY, aTime);
    }

    /// <summary>
    /// Function that takes care of the lerping of the UI.
    /// </summary>
    /// <param name="aTime">Task complition time for lerp.</param>
    void AnimationBottomPanelUp(float aTime)
    {
        LTDescr aLanChange =
        LeanTween.moveLocalY(_BottomPanel, mBottomlocalPositionUpY, aTime);
    }

    /// <summary>
    /// Sets whether the HUD controls are interactive and visible.
    /// </summary>
    /// <param name="inteactive">Whether the controls are interactive.</param>
    public void MakeInteractive(bool inteactive)
    {
        // Only the first CanvasGroup found under this object is toggled. The mini map is hidden
        // whatever the argument is.
        GetComponentInChildren<CanvasGroup>().interactable = inteactive;
        _TopPanel.SetActive(inteactive);
        if (!VRManager.pVRManagerInstance.isMultiplayer)
        {
            _ButtonPause.SetActive(inteactive);
        }
        _ImageMiniMap.SetActive(false);
    }

    public void SetPowerPlay(bool state)
    {
    }
    public void OnSwitchcameraClicked(bool aActivate)
    {
        // False shows the first disabled-camera icon and turns vibration on; true shows the second
        // and turns vibration off. The choice is then broadcast and saved under KEY_CAMERA_VIEW,
        // which SetInfo and BOWLER_READYTO_BOWL read back.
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
        if (onCameraChangeEvent != null)
        {
            // Raises the camera event with the value held in temp, and only when there is a
            // subscriber.
            onCameraChangeEvent(temp);
        }
    }
    public void HideUI(bool hide)
    {
        _BottomPanel.SetActive(!hide);
        _TopPanel.SetActive(!hide);
        // The required-run panels, bowler info, mini map and replay skip are turned off whatever
        // the argument is; only the other controls follow hide. The pause button is touched only
        // in single player.
        _RequiredRunPanel.SetActive(false);
        _RequiredRunRatePanel.SetActive(false);
        _BowlerSpeedPanel.SetActive(!hide);
        mBowlerInfoPanel.SetActive(false);
        _ImageMiniMap.SetActive(false);
        _ButtonAgressive.SetActive(!hide);
        _TapToContinueGO.SetActive(!hide);
        _ButtonReplySkip.SetActive(false);
        if (!VRManager.pVRManagerInstance.isMultiplayer)
        {
            _ButtonPause.SetActive(!hide);
        }
    }
    public void OnSoundButtonClicked(bool aActivate)
    {
        // The toggle's current state decides the action, not the passed argument. On means mute:
        // volume drops to 0. Off resumes audio, restarts the crowd ambience and sets volume to 1,
        // which matches what Start reads back.
        if (SoundToggle.isOn)
        {
            SoundManager.Instance.SetSoundVolume(0f);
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


}
