/*
 * Acts as the hub that the other game scripts talk through: it caches the batting, bowling,
 * fielding, ball, physics, camera, run and wicketkeeper components at Start and forwards many
 * calls straight to them. It also holds the shared match state for the current delivery, such as
 * the game, run, out and umpire states and flags for boundaries, catches, no-balls, replay and
 * pause, which other scripts read and write through plain getters and setters. Each frame it
 * pushes the current game state to the run and wicketkeeper scripts and shows the skip button only
 * while a replay is on. Pausing freezes the 22 player animators and the ball's rigidbody, and
 * resuming restores them. Start must have run before any method that uses the cached references is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This Script is the interface between all the game objects and game mechanics.
/// 
/// Currently this object as reference to user interface elements as well.
/// 
/// </summary>
public class CoreEngineInterfaceScript : MonoBehaviour {
  /// <summary>
  /// Signature of the OnStateChange event; subscribers receive the new game state.
  /// </summary>
  public delegate void StateChangeDelegate(CEI_GAMESTATE newState);

  /// <summary>
  /// Kinds of moment passed to myCommentaryDelegate. In this class only BOUNDARY_FOUR and
  /// BOUNDARY_SIX are raised, from CEI_setIsFour and CEI_setIsSix.
  /// </summary>
  public enum TriggerCommentaryType
  {
    UMPIRE_LBW_NOTOUT,
    APPEAL_LBW_OUT,
    RUN_TWO_TRIGGERED,
    RUN_SINGLE_TRIGGERED,
    LEFT_ALONE,
    HIT_BY_THE_BALL,
    FIELDING_CATCH_DIVE,
    WICKETKEEPER_PRAISE,
    BATSMAN_PRAISE,
    EDGED_OUT_TRIGGER,
    DIVE_AND_MISS,
    DEFENCE_SHOT,
    OUT_BOWLED,
    OUT_STUMPING,
    OUT_RUNOUT,
    OUT_CAUGHT,
    REPLAY_BOUNDARY,
    REPLAY_OUT,
    UMPIRE_LBW_OUT,
    CATCH_TRIGGERED,
    FIELDING_ANIM,
    BALL_RELEASE,
    BOUNDARY_FOUR,
    BOUNDARY_SIX,
    UMPIRE_SIGNAL_WIDE,
    THIRD_UMPIRE_OUT,
    THIRD_UMPIRE_NOT_OUT,
    CANCEL_RUN
  };

  /// <summary>
  /// aVal defaults to 0; both calls in this class pass 0 explicitly.
  /// </summary>
  public delegate void OnTriggerCommentary(TriggerCommentaryType triggerType, int aVal = 0);

  // Member variables //
  // I need a reference to my Ball Physics Script
  private ballphysicsScript ballPhysicsScriptRef;
  private CoreCameraScript coreCameraScriptRef;
  // I need references to other scripts as well
  private CoreBattingScript mCoreBattingScript;

  private CoreBowlingScript mCoreBowlingScript;

  private CoreFieldingScript mCoreFieldingScript;

  /// <summary>
  /// Public delegate field rather than an event, so any script can replace or clear the whole
  /// listener list by assigning to it. Invocations check it for null first.
  /// </summary>
  public OnTriggerCommentary myCommentaryDelegate;
  private WicketKeeperScript mWicketKeeperScript;
  private CoreBallModuleScript mCoreBallModule;
  private RunScript mRunScript;
  /// <summary>
  /// The inspector fields below must be assigned before Start runs, because Start calls
  /// GetComponent on them without null checks.
  /// </summary>
  public GameObject CoreBallModuleObj;
  public GameObject CoreBowlingObj;
  public CoreFieldingScript coreFieldingScriptRef;
  public GameObject CoreWKObj;
  public GameObject CoreBattingObj;
  public GameObject WicketKeeper;
  public GameObject runningScript;

  public Umpire umpireScriptRef;

  // Flags to control the General state of the device
  private bool resetCamera;
  public GameObject skipButton, CoreCameraObj;
  /// <summary>
  /// Ball velocity captured when pausing and written back on resume. Angular velocity is not
  /// stored, so it restarts from zero.
  /// </summary>
  Vector3 storedVelocity = Vector3.zero;
  private bool batsmanAnimSpeed;

  // Define an enum with game state in it.
  public enum CEI_GAMESTATE {
    WAITFORSTARTBOWLING,
    BOWLERRUN,
    BALLRELEASE,
    INBOWLING,
    BALLHITBAT,
    BALLMISSBAT,
    INFIELDING,
    FIELDERPICKUPBALL,
    FIELDERTHROWBALL,
    FIDLERTHROWINPROGRESS,
    BALLWITHWK,
    BALLCATCHOUT,
    BOWLEDOUT,
    UMPIRE_STATE,
    LBWSTATE,
    THIRD_UMPIRE_STATE,
    USER_CONTROL_ON,
    BOWLER_REGRET,
    BOWLER_MARKUP,
    BOWLER_FIELD_ADJUST,
    BATSMAN_CELEBRATION,
    BATSMAN_SLEDGING,
    BATSMAN_STRIKER_NONSTRIKER,
    // No code in this engine sets the three states below; the checks for them stay inert.
    ALLOUT_STATE,
    INITIALWAIT,
    NONE
  };

  public enum CEI_RUNSTATE {
    NORUN,
    ONERUN,
    TWORUNS,
    THREERUNS,
    FOURRUNSRUNNING,
    FOURRUNS,
    FIVERUNSRUNNING,
    FIVERUNS,
    SIXRUNS,
    OUTCATCH,
    OUTBOWLED,
    OUTRUNOUT,
    RUNSTATE_WIDE
  };

  public enum CEI_OUTSTATE {
    NOTOUT,
    OUTCATCH,
    OUTBOWLED,
    OUTRUNOUT,
    LBWOUT,
    STUMPINGOUT
  };

  public enum CEI_BOWLER_TYPE_ID {
    FAST_BOWLER_1,
    FAST_BOWLER_3,
    FAST_BOWLER_2,
    FAST_BOWLER_LEFTY,
    MEDIUM_PACER_1,
    MEDIUM_PACER_LEFTY_1,
    OFF_SPINNER_1,
    OFF_SPINNER_2,
    OFF_SPINNER_LEFTY_1,
    OFF_SPINNER_LEFTY_2,
    LEG_SPINNER_1,
    LEG_SPINNER_2,
    LEG_SPINNER_LEFTY_1,
    MEDIUM_PACER_MIRROR,
    FAST_BOWLER_MIRROR
  };

  public enum CEI_UMPIRE_GAMESTATES {
    UMPIRE_DEFAULT,
    UMPIRE_NOT_OUT,
    UMPIRE_OUT,
    UMPIRE_FOUR,
    UMPIRE_SIX,
    UMPIRE_THIRD_UMPIRE,
    UMPIRE_LBW,
    UMPIRE_FREEHIT,
    UMPIRE_NOBALL,
    UMPIRE_WIDEBALL,
    UMPIRE_BYES,
    UMPIRE_LEGBYE,
    UMPIRE_DECISION_DISPLAY
  };

  // Define State Change Delegate so that any body can register to this event.
  public event StateChangeDelegate OnStateChange;

  /// <summary>
  /// Read by Update each frame and forwarded to the run and wicketkeeper scripts. Changed through
  /// setCEIGameState, setUserControlStatus and setMultiplayerMode.
  /// </summary>
  private CEI_GAMESTATE currGameState;
  private CEI_RUNSTATE currRunState;
  private CEI_OUTSTATE currOutState;
  private CEI_UMPIRE_GAMESTATES umpireInternalState;
  public GameObject _cube;
  private bool isBatsmanLefty;
  private bool isPaused;
  private bool isNoBall;
  private GameObject[] _fielderObjs;

  private bool isReplayOn;
  private bool freeHitOn;
  private bool changePlayer;
  /// <summary>
  /// Last delivery type thrown outside a replay. CEI_throwBall reuses it during replays so the
  /// replayed ball matches the live one.
  /// </summary>
  private string prevDelivery;
  private CEI_BOWLER_TYPE_ID bowlerIdType;
  private bool bowlerLefty;
  private bool bowlerSideChange;
  private int bowlerId;
  public bool replaySkipped;
  private bool gameWon;
  private bool overEnd;
  private bool bowlerFieldSetting;
  private bool isFour;
  private bool isSix;
  private bool catchOut;
  private bool highInAir;
  private bool bowled;
  private bool batHitBall;
  private bool stumpsDisplacement;
  private bool lbwOut;
  private bool thirdUmpireOn;
  private int currentRuns;
  private bool userControlOn;
  private bool sideChange;
  private bool edgeCatch;
  private bool compulsaryCatch;
  private bool mThirdUmpireDecisionOut;
  /// <summary>
  /// Cleared at the start of every delivery by CEI_setStartBowlingStatus. Other scripts set it
  /// directly, since it is public.
  /// </summary>
  public bool _BallHitTheBatFlag;
  public bool replayKeyDownOn;
  private float waitTimer;
  private int batsmanType;
  private bool mInitThirdUmpire;
  private bool playerOutBowlerEnd;
  private bool legendaryMode;
  private bool multiPlayerMode;
  private float fielderY;
  private int fielderId;
  float dampFactor = 4f;
  private bool initialWait = true;
  /// <summary>
  /// Defaults to 7 until setWKId overrides it.
  /// </summary>
  private int wicketKeeperId = 7;
  /// <summary>
  /// Stored and returned unchanged by setBallPitchPos and getBallPitchPos.
  /// </summary>
  private Vector3 ballHitPos = Vector3.zero;
  private bool lastBallOfOver;
  private bool ballRotating;
  public ShotSelectionData _ShotSelectionData;
  /// <summary>
  /// The ball module is fetched before the physics script because the physics component is found
  /// through the module's ballPhysicsObj. Shot selection data comes from the GamePlayData singleton
  /// and is initialised once here.
  /// </summary>
  private void Start() {
    coreCameraScriptRef = CoreCameraObj.GetComponent<CoreCameraScript>();
    mRunScript = runningScript.GetComponent<RunScript>();
    mWicketKeeperScript = WicketKeeper.GetComponent<WicketKeeperScript>();
    mCoreBattingScript = CoreBattingObj.GetComponent<CoreBattingScript>();
    mCoreBowlingScript = CoreBowlingObj.GetComponent<CoreBowlingScript>();
    // The fielding reference is the inspector field itself, so mCoreFieldingScript and
    // coreFieldingScriptRef always point to the same component.
    mCoreFieldingScript = coreFieldingScriptRef;
    mCoreBallModule = CoreBallModuleObj.GetComponent<CoreBallModuleScript>();
    ballPhysicsScriptRef = mCoreBallModule.ballPhysicsObj.GetComponent<ballphysicsScript>();

    _ShotSelectionData = GamePlayData.Instance.GetShotData();
    _ShotSelectionData.Init();
  }

  public bool getReplayKeyDown(){
    return replayKeyDownOn;
  }

  public ballphysicsScript getBallPhysicsScript(){
    return ballPhysicsScriptRef;
  }

  public CoreCameraScript getCoreCamera(){
    return coreCameraScriptRef;
  }

  public CoreBattingScript GetCoreBatting() {
    return mCoreBattingScript;
  }

  public CoreBowlingScript GetCoreBowling() {
    return mCoreBowlingScript;
  }

  public CoreFieldingScript GetCoreFielding() {
    return mCoreFieldingScript;
  }

  // Update is called once per frame
  void Update() {
    // Call any other script Here . Note that all the scripts will be called sequentially based on 
    // how this interface script is being called.
    mRunScript.SetCurrentGameState(currGameState);
    // Both scripts are told the state every frame, so a state change becomes visible to them on
    // the next Update at the latest.
    mWicketKeeperScript.SetGameState(currGameState);

   if(CEI_IsReplayOn()) {
      skipButton.gameObject.SetActive(true);
    } else {
      skipButton.gameObject.SetActive(false);
    }

    // Runs on every frame that replaySkipped is true. This class never resets it, so the animators
    // are re-enabled and the ball is reset to wait for as long as another script leaves it set.
    if (replaySkipped) {
      // Assumes both battingTeam and fielders hold at least 11 entries. The same bound appears in
      // CEI_setPauseStatus.
      for (int i = 0; i < 11; i++) {
        mCoreBattingScript.battingTeam[i].GetComponent<Animator>().enabled = true;
        coreFieldingScriptRef.fielders[i].GetComponent<Animator>().enabled = true;
      }

      ballPhysicsScriptRef.resetBallToWait();
    }
  }

  /// <summary>
  /// Ends the replay and switches back from the user-control camera to the main camera before
  /// sending the ball back to its waiting state. It does not touch replaySkipped or the animators.
  /// </summary>
  public void CEI_handleReplaySkip() {
    Debug.Log("CEI_handleReplaySkip ");
    CEI_SetIsReplayOn(false);
    coreCameraScriptRef.userControlCamera.gameObject.SetActive(false);
    coreCameraScriptRef.mainCamera.gameObject.SetActive(true);
    ballPhysicsScriptRef.resetBallToWait();
  }

  /// <summary>
  /// The early return matters: pausing twice would read the zero velocity of the already kinematic
  /// ball and overwrite storedVelocity, so resuming would leave the ball motionless.
  /// </summary>
  public void CEI_setPauseStatus(bool _pauseVal) {
    //Pause needs to be applicable for all the game objects
    if (isPaused == _pauseVal)
      return;

    isPaused = _pauseVal;

    if (isPaused) {
      for (int i = 0; i < 11; i++) {
        coreFieldingScriptRef.fielders[i].GetComponent<Animator>().enabled = false;
        mCoreBattingScript.battingTeam[i].GetComponent<Animator>().enabled = false;
      }
      // The velocity is captured before isKinematic is set, and it is the value that resume writes
      // back.
      storedVelocity = ballPhysicsScriptRef.gameObject.GetComponent<Rigidbody>().velocity;
      ballPhysicsScriptRef.gameObject.GetComponent<Rigidbody>().isKinematic = true;
      ballPhysicsScriptRef.gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);
    } else {
      for (int i = 0; i < 11; i++) {
        mCoreBattingScript.battingTeam[i].GetComponent<Animator>().enabled = true;
        coreFieldingScriptRef.fielders[i].GetComponent<Animator>().enabled = true;
      }

      // isKinematic is cleared before the velocity is restored, so the physics engine moves the
      // ball again from the stored speed.
      ballPhysicsScriptRef.gameObject.GetComponent<Rigidbody>().isKinematic = false;
      ballPhysicsScriptRef.gameObject.GetComponent<Rigidbody>().velocity = storedVelocity;
    }
  }


  public void setBatsmanLegendary(int _val) {
    batsmanType = _val;
  }

  public void setAtBowlerEnd(bool _val) {
    // Writes straight to the keeper's component, looked up on every call.
    WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd = _val;
  }

  public int getBatsmanLegendary() {
    return batsmanType;
  }

  public void setCompulsaryCatch(bool _val) {
    compulsaryCatch = _val;
  }

  public bool getCompulsaryCatch() {
    return compulsaryCatch;
  }

  public void setEdgeCatch(bool val) {
    edgeCatch = val;
  }

  public bool getEdgeCatch() {
    return edgeCatch;
  }

  public void setWKId(int _val) {
    wicketKeeperId = _val;
  }

  public int getWKId() {
    return wicketKeeperId;
  }

  public void setOldBowling(bool _val) {
    coreCameraScriptRef.oldBowling(_val);
  }
  public bool CEI_getPauseStatus() {
    return isPaused;
  }

  public void CEI_setOverEnd(bool _val) {
    overEnd = _val;
  }

  public void CEI_setGameWon(bool _val) {
    gameWon = _val;
  }

  public void CEI_setBowlerFieldSetting(bool _val) {
    bowlerFieldSetting = _val;
  }

  public bool CEI_getOverEnd() {
    return overEnd;
  }

  public bool CEI_getGameWon() {
    return gameWon;
  }

  public bool CEI_getBowlerFieldSetting() {
    return bowlerFieldSetting;
  }
  // Get/Set Game State
  public CEI_GAMESTATE CEI_GetGAMESTATE() {
    return currGameState;
  }

  // Get Run state
  public CEI_RUNSTATE CEI_GetRUNSTATE() {
    return currRunState;
  }

  /// <summary>
  /// In practice mode, requests for UMPIRE_STATE are dropped and the previous state stays. For
  /// example, during practice, BALLHITBAT followed by a request for UMPIRE_STATE leaves BALLHITBAT
  /// in place. Every other state is stored as given.
  /// </summary>
  public void setCEIGameState(CEI_GAMESTATE _gamestate) {
    if (_gamestate == CEI_GAMESTATE.UMPIRE_STATE && GetCoreBatting()._IsPractice) {
      return;
    }

    currGameState = _gamestate;
  }

  public void setCEIRunState(CEI_RUNSTATE _runstate) {
    currRunState = _runstate;
  }

  public void setCEIOutState(CEI_OUTSTATE _outState) {
    currOutState = _outState;
  }

  public CEI_OUTSTATE getCEIOutState() {
    return currOutState;
  }

  /// <summary>
  /// A replay is turned on only after a catch-out, a four or a six, and only when aIsReplay is true
  /// and getMultiplayerMode is false. Because getMultiplayerMode always returns false, aIsReplay
  /// decides. For example, a six with the default argument starts a replay, a six with false does
  /// not, and a single never does. In every case the cameras revert to the main one and the ball is
  /// reset to wait.
  /// </summary>
  public void ResetGame(bool aIsReplay = true) {
    print("in Reset game");
    coreCameraScriptRef.userControlCamera.gameObject.SetActive(false);
    coreCameraScriptRef.mainCamera.gameObject.SetActive(true);
    if (currOutState == CEI_OUTSTATE.OUTCATCH || currRunState == CEI_RUNSTATE.FOURRUNS || currRunState == CEI_RUNSTATE.SIXRUNS) {
      // Play back in input is always turned off. This so that player cannot skip the replay.
      if(!getMultiplayerMode() && aIsReplay)CEI_SetIsReplayOn(true);
      else CEI_SetIsReplayOn(false);
    }else
      CEI_SetIsReplayOn(false);

    ballPhysicsScriptRef.resetBallToWait();
  }

  // Replay property get, set functions.
  public bool CEI_IsReplayOn() {
    return isReplayOn;
  }

  public void CEI_SetIsReplayOn(bool _value) {
    // Keeps the device screen awake while a replay is on and returns it to the system sleep
    // setting when the replay ends.
    Screen.sleepTimeout = (_value == true) ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
    isReplayOn = _value;
  }

  public void CEI_SetUmpireInternalState(CEI_UMPIRE_GAMESTATES _state) {
    umpireInternalState = _state;
  }

  public CEI_UMPIRE_GAMESTATES CEI_GetUmpireInternalState() {
    return umpireInternalState;
  }

  public void setUmpireModels(GameObject _obj1, GameObject _obj2) {
    umpireScriptRef.SetUmpireModel(_obj1, _obj2);
  }


  /// <summary>
  /// Only stores the decision. CEI_ThirdUmpireReset clears the initialised flag but leaves this
  /// value as it was.
  /// </summary>
  public void CEI_setThirdUmpireDecision(bool isOut) {
    mThirdUmpireDecisionOut = isOut;
  }

  public void CEI_InitThirdUmpireDecision() {
    mInitThirdUmpire = true;
  }

  public bool CEI_ThirdUmpireInitialized() {
    return mInitThirdUmpire;
  }

  public bool CEI_getThirdUmpireDecision() {
    return mThirdUmpireDecisionOut;
  }

  public void CEI_ThirdUmpireReset() {
    mInitThirdUmpire = false;
  }

  /// <summary>
  /// Toggles the pause through CEI_setPauseStatus, so the same freeze and restore steps apply as
  /// for a direct call.
  /// </summary>
  public void pauseBtnCallBack() {
    bool isPauseVal = isPaused;
    isPauseVal = !isPauseVal;
    CEI_setPauseStatus(isPauseVal);
  }

  public void setBallPitchPos(Vector3 _Pos){
    ballHitPos = _Pos;
  }

  public Vector3 getBallPitchPos(){
    return ballHitPos;
  }

  #region Bowler & Ball Related Stuff
  // Setter / Getter functions for bowler related stuff.
  public void CEI_setBowlerSide(bool _value) {
    bowlerSideChange = _value;
  }

  public bool CEI_getBowlerSide() {
    return bowlerSideChange;
  }

  public bool CEI_getIsBowlerLefty() {
    return bowlerLefty;
  }

  public void CEI_setIsBowlerLefty(bool _value) {
    bowlerLefty = _value;
  }

  public CEI_BOWLER_TYPE_ID CEI_getBowlerTypeId() {
    return bowlerIdType;
  }

  public void CEI_setBowlerTypeId(CEI_BOWLER_TYPE_ID _status) {
    bowlerIdType = _status;
  }

  public void CEI_setStartBowlingStatus(bool _status) {
    // Clears the bat-hit flag before the ball module starts the delivery, so a hit from the
    // previous ball does not carry over.
    _BallHitTheBatFlag = false;
    mCoreBallModule.setStartBowlingStatus(_status);
  }

  public void CEI_throwBall(string _ballType) {
    // During a replay the argument is ignored and prevDelivery is thrown again. For example, a
    // live "A" followed by a replay call with "B" throws "A". Only live throws update the keeper
    // and prevDelivery.
    if (isReplayOn) {
      mCoreBallModule.setBallThrowType(prevDelivery);
    } else {
      mCoreBallModule.setBallThrowType(_ballType);
    	WicketKeeper.GetComponent<WicketKeeperScript>().setCurrDelivery(_ballType);
      Debug.Log("CEI throw ball - " + _ballType);
      prevDelivery = _ballType;
    }
  }

  public void CEI_throwBall(Vector3 _force, float _bounce, float _windF,float _spinF,float _swingF) {
    mCoreBallModule.throwBall(_force,_bounce, _windF,_spinF,_swingF);
  }

  // Bowler. This should be called only by the GUi script
  public void CEI_SetBowler(int _id, CEI_BOWLER_TYPE_ID _typeId, bool _isLefty) {
    // Records the type, id and handedness here before asking the bowling script to switch, so they
    // are already stored when SetBowler runs.
    CEI_setBowlerTypeId(_typeId);
    bowlerId = _id;
    CEI_setIsBowlerLefty(_isLefty);
    mCoreBowlingScript.SetBowler(_id);
  }

  public int CEI_GetBowlerId() {
    return bowlerId;
  }
  #endregion

  #region Fielding Related Classes
  public void CEI_SetField() {
    coreFieldingScriptRef.SetFielderPositions();
  }

  public void setFielderModels(GameObject[] _objs) {
    // Models are assigned before positions are initialised, so positioning works on the new
    // models.
    coreFieldingScriptRef.SetFielderModels(_objs);
    coreFieldingScriptRef.InitFielderPositions();
  }

  public bool CEI_IsPlayerRunOutBowlerEnd() {
    return playerOutBowlerEnd;
  }

  public void CEI_SetPlayerRunOutBowlerEnd(bool _val) {
    playerOutBowlerEnd = _val;
  }
  #endregion

  #region Batting Related Stuff
  public void setBatsmanLefty(bool _isLefty) {
    isBatsmanLefty = _isLefty;
  }

  public bool getBatsmanLefty() {
    return isBatsmanLefty;
  }

  public void CEI_setBatsmanPerfectTimingVariance(float _val) {
    mCoreBattingScript.setBatsmanPerfectTiming(_val);
  }


  public void CEI_setBatsmanForceVariance(float _val) {
    mCoreBattingScript.setBatsmanForceVariance(_val);
  }

  public void CEI_setPowerStatus(bool _val) {
    ballPhysicsScriptRef.SetPowerStatus(_val);
  }
  #endregion

  #region Scene Panel Updates
  public void setBatsmanModels(GameObject[] _objs) {
    mCoreBattingScript.SetBatsmanModels(_objs);
  }
  #endregion

  #region  Run Methods
  /// <summary>
  /// The three run button callbacks pass straight through to RunScript without checking the game
  /// state.
  /// </summary>
  public void runButtonCallback() {
    mRunScript.RunBtnCallBack();
  }

  public void cancelRunButtonCallback() {
    mRunScript.CancelRunCallBack();
  }

  public void diveButtonCallback() {
    mRunScript.diveButtonCallBack();
  }
  #endregion


  public void setStrikerAndNonStrikerID(int _striker, int _nonStriker, bool _changePlayer) {
    mCoreBattingScript.SetStrikersId(_striker, _nonStriker, _changePlayer);
  }

  /// <summary>
  /// Runs for the ball come from RunScript, not from currentRuns, which is a separate value set
  /// through CEI_setCurrentRuns.
  /// </summary>
  public int getThisBallRuns() {
    return mRunScript.getRuns();
  }

  public bool CEI_getFreeHitStatus() {
    return freeHitOn;
  }

  public void CEI_SetFreeHitStatus(bool _status) {
    freeHitOn = _status;
  }

  public void CEI_setNoBallStatus(bool _noBallVal) {
    isNoBall = _noBallVal;
  }

  public bool CEI_getNoBallStatus() {
    return isNoBall;
  }

  public bool getLegendaryMode() {
    return legendaryMode;
  }

  public void setLegendaryMode(bool _val) {
    legendaryMode = _val;
  }

  /// <summary>
  /// Returns a constant false whatever setMultiplayerMode stored in multiPlayerMode.
  /// </summary>
  public bool getMultiplayerMode() {
    return false;
  }

  public void setMultiplayerMode(bool _val) {
    // Passing false writes USER_CONTROL_ON directly instead of going through setCEIGameState, and
    // swaps to the user-control camera. Passing true only stores the flag.
    if (!_val) {
      currGameState = CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON;
      coreCameraScriptRef.userControlCamera.gameObject.SetActive(true);
      coreCameraScriptRef.mainCamera.gameObject.SetActive(false);
    }

    multiPlayerMode = _val;
  }

  public void setFielderY(float _val) {
    fielderY = _val;
  }

  public float getFielderY() {
    return fielderY;
  }

  public void setFielderId(int _val) {
    fielderId = _val;
  }

  /// <summary>
  /// The stored int is returned widened to float.
  /// </summary>
  public float getFielderId() {
    return fielderId;
  }

  public void CEI_setIsFour(bool _val) {
    isFour = _val;
    // Commentary fires only when the flag is set to true and a listener is assigned. Setting it to
    // false clears the flag without any commentary.
    if (isFour && myCommentaryDelegate != null) {
      myCommentaryDelegate(TriggerCommentaryType.BOUNDARY_FOUR, 0);
    }

  }
  public bool CEI_getIsFour() {
    return isFour;
  }

  public void CEI_setIsSix(bool _val) {
    isSix = _val;

    // Same rule as for fours: only a true value with a listener triggers BOUNDARY_SIX.
    if (isSix && myCommentaryDelegate != null) {
      myCommentaryDelegate(TriggerCommentaryType.BOUNDARY_SIX, 0);
    }
  }
  public bool CEI_getIsSix() {
    return isSix;
  }

  public void CEI_setCatchOut(bool _val) {
    catchOut = _val;
  }
  public bool CEI_getCatchOut() {
    return catchOut;
  }

  public void CEI_setHighInAir(bool _val) {
    highInAir = _val;
  }

  public bool CEI_getHighInAir() {
    return highInAir;
  }

  public void CEI_setBowledStatus(bool _val) {
    bowled = _val;
  }
  public bool CEI_getBowledStatus() {
    return bowled;
  }

  public void CEI_setBatHitBall(bool _val) {
    batHitBall = _val;
  }
  public bool CEI_getBatHitBall() {
    return batHitBall;
  }

  public void CEI_setStumpsDisplacement(bool _val) {
    stumpsDisplacement = _val;
  }
  public bool CEI_getStumpsDisplacement() {
    return stumpsDisplacement;
  }


  public void CEI_setLbwOut(bool _val) {
    lbwOut = _val;
  }

  public bool CEI_getLbwOut() {
    return lbwOut;
  }

  public void CEI_setThirdUmpireOn(bool _val) {
    thirdUmpireOn = _val;
  }

  public bool CEI_getThirdUmpireOn() {
    return thirdUmpireOn;
  }


  public void CEI_setCurrentRuns(int _val) {
    currentRuns = _val;
  }

  public int CEI_getCurrentRuns() {
    return currentRuns;
  }

  public void CEI_setDampFactpr(float _val) {
    dampFactor = _val;
  }

  public float CEI_getDampFactpr() {
    return dampFactor;
  }

  public void CEI_setLastBAllOfTheOver(bool _val) {
    lastBallOfOver = _val;
  }

  public bool CEI_getLastBallOfOver() {
    return lastBallOfOver;
  }

  /// <summary>
  /// Turning control on also moves the game to USER_CONTROL_ON. Turning it off leaves the current
  /// game state unchanged.
  /// </summary>
  public void setUserControlStatus(bool isOn) {
    userControlOn = isOn;
    if (userControlOn)
      setCEIGameState(CEI_GAMESTATE.USER_CONTROL_ON);
  }

  public bool getUserControlStatus() {
    return userControlOn;
  }

  public void SetInitialWait(bool _val) {
    initialWait = _val;
  }

  public bool GetInitialWait() {
    return initialWait;
  }

  public Transform GetBallPos() {
    // The Unity object test is also false for a destroyed component. Callers must handle the null
    // result.
    if (ballPhysicsScriptRef) {
      return ballPhysicsScriptRef.transform;
    }
    Debug.Log("ballPhysicsScriptRef Null : Returning Zero Vector");
    return null;
  }

  public void setSideChange(bool _val) {
    sideChange = _val;
  }

  public bool getSideChange() {
    return sideChange;
  }

  /// <summary>
  /// The closest-point getters read the batting script's fields at call time. The arrays are
  /// returned by reference, not copied.
  /// </summary>
  public string CEI_getClosestPointName() {
    return mCoreBattingScript.closestPointName;
  }

  public float CEI_getClosestPointDist() {
    return mCoreBattingScript.closestPointDist;
  }

  public string[] CEI_getClosestPointNameArray() {
    return mCoreBattingScript.closestCollidedPointsName;
  }

  public float[] CEI_getClosestPointDistArray() {
    return mCoreBattingScript.closestCollidedPointsDist;
  }

  public void CEI_setBatsmanPower(float _val) {
    // Batsman power is stored in the ball physics script, not in this class. The getter below
    // reads it back from there.
    ballPhysicsScriptRef.SetBatsmanPower(_val);
  }

  public float CEI_getBatsmanPower() {
    return ballPhysicsScriptRef.GetBatsmanPower();
  }


  public void CEI_setBatHitYFactor(float _val) {
    ballPhysicsScriptRef.SetYFactor(_val);
  }

  public void CEI_setBatsmanAnimSpeed(bool _val){
    batsmanAnimSpeed = _val;
  }

  /// <summary>
  /// Returns the flag set by CEI_setBatsmanAnimSpeed.
  /// </summary>
  public bool CEI_ChangeBatsmanAnimSpeed(){
    return batsmanAnimSpeed;
  }

  public void CEI_SetBallRotating(bool _val) {
    ballRotating = _val;
  }

  /// <summary>
  /// Returns the flag set by CEI_SetBallRotating.
  /// </summary>
  public bool CEI_StopBallRotating() {
    return ballRotating;
  }

  /// <summary>
  /// Writes the batting script's movement flag directly.
  /// </summary>
  public void CEI_SetBatsmanMovement(bool allow) {
    mCoreBattingScript._AllowBatsmanMovement = allow;
  }
}
