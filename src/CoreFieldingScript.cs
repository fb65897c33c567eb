/*
 * Runs the fielding side of a cricket match in Unity. It places the fielders, predicts where a
 * struck ball will go, picks the fielder who will catch or field it, then moves and animates that
 * fielder frame by frame. After a shot, CalculateFielderId is the entry point. It first calls
 * CalculateCatchParameters, which steps a simple ball-flight model to the first landing and looks
 * for a fielder who can get there in time. Only when that finds no catch and no six does it run a
 * second ball-and-runner simulation to find the fielder who reaches the ball first. If nobody can
 * reach it, the shot becomes a four and the fielders near the ball's line are listed as chasers.
 * These calls fill shared fields such as fielderId, fieldingAnimId, timeRequiredToField,
 * firstBounceXZPos and fieldingOn, which Update and FixedUpdate read each frame to run the chase,
 * pickup, throw or catch and to report state changes back through CoreEngineInterfaceScript.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CoreFieldingScript : MonoBehaviour
{

    //RUN VARIABLES
    private GameObject _tempobj1, _tempobj2, _tempobj3, _newFielderPosObj,_ballEndPosObj;
    /// <summary>
    /// Point the chosen fielder runs toward and faces during the pickup run. It is the ball's stop
    /// point shifted by an animation-specific XZ offset, or fielderEndPos for a cut-off on the
    /// boundary. CalculateFielderId sets it, with y forced to 0, and FixedUpdate reads it.
    /// </summary>
    public Vector3 newFielderEndPos = Vector3.zero;
    /// <summary>
    /// Start point of the pickup run lerp in FixedUpdate. CalculateFielderId sets it to the chosen
    /// fielder's spine-bone XZ at fielderY.
    /// </summary>
    Vector3 calculationPosition = Vector3.zero;

    //FIELDERS AND BALL
    public GameObject[] fielders;
    public GameObject[] fielderMarker;
    /// <summary>
    /// Ball position and velocity at the moment of the shot, set from outside. Both simulations
    /// start every run from these values, so they must be set before CalculateFielderId or
    /// CalculateCatchParameters is called.
    /// </summary>
    public Vector3 ballInitialPos;
    public Vector3 ballVelocity;
    /// <summary>
    /// Live ball position used by Update for distances. The simulations move it as their working
    /// position, and CalculateFielderId restores it to ballInitialPos at its end.
    /// </summary>
    public Vector3 ballPos;
    /// <summary>
    /// Direction of the shot. It scales the per-axis damping in both simulations, defines the
    /// ball's line for the boundary cut-off and chaser checks, and decides which side a fielder
    /// must be on.
    /// </summary>
    public Vector3 ballDirection;
    /// <summary>
    /// Where the simulated ball was when the chosen fielder met it, later flattened to y 0.
    /// SetFielderPositions parks it at (-99,-99,-99) between deliveries.
    /// </summary>
    public Vector3 ballEndPos;
    /// <summary>
    /// Update sets x to 100 every frame of the bowler's run. When the chosen fielder is the bowler,
    /// any other x value makes him skip the approach and start the pickup at once.
    /// </summary>
    public Vector3 newVelocity;
    Vector3 fielderDirection;
    public float ballSpeed;
    /// <summary>
    /// Index into fielders of the fielder handling the ball, or -1 when none.
    /// CalculateCatchParameters or CalculateFielderId set it, and resetVals clears it back to -1.
    /// </summary>
    int fielderId;
    public GameParamsScript gameParamsScriptRef;

    //FIELD SETTINGS
    public const int FIELD_SETTINGS_SPINOFF1 = 0;
    public const int FIELD_SETTINGS_SPINOFF2 = 1;
    public const int FIELD_SETTINGS_SPINOFF3 = 2;
    public const int FIELD_SETTINGS_SPINOFF4 = 3;

    public const int FIELD_SETTINGS_SPINLEG1 = FIELD_SETTINGS_SPINOFF4 + 1;//4
    public const int FIELD_SETTINGS_SPINLEG2 = FIELD_SETTINGS_SPINLEG1 + 1;//5
    public const int FIELD_SETTINGS_SPINLEG3 = FIELD_SETTINGS_SPINLEG2 + 1;//6
    public const int FIELD_SETTINGS_SPINLEG4 = FIELD_SETTINGS_SPINLEG3 + 1;//7

    public const int FIELD_SETTINGS_FAST1 = FIELD_SETTINGS_SPINLEG4 + 1;//8
    public const int FIELD_SETTINGS_FAST2 = FIELD_SETTINGS_FAST1 + 1;//9
    public const int FIELD_SETTINGS_FAST3 = FIELD_SETTINGS_FAST2 + 1;//10
    public const int FIELD_SETTINGS_FAST4 = FIELD_SETTINGS_FAST3 + 1;//11

    public const int FIELD_SETTINGS_MEDIUM1 = FIELD_SETTINGS_FAST4 + 1;//12
    public const int FIELD_SETTINGS_MEDIUM2 = FIELD_SETTINGS_MEDIUM1 + 1;//13
    public const int FIELD_SETTINGS_MEDIUM3 = FIELD_SETTINGS_MEDIUM2 + 1;//14
    public const int FIELD_SETTINGS_MEDIUM4 = FIELD_SETTINGS_MEDIUM3 + 1;//15

    public const int FIELD_SETTINGS_POWERPLAYLEG1 = FIELD_SETTINGS_MEDIUM4 + 1;//16
    public const int FIELD_SETTINGS_POWERPLAYLEG2 = FIELD_SETTINGS_POWERPLAYLEG1 + 1;//17
    public const int FIELD_SETTINGS_POWERPLAYOFF3 = FIELD_SETTINGS_POWERPLAYLEG2 + 1;//18
    public const int FIELD_SETTINGS_POWERPLAYOFF4 = FIELD_SETTINGS_POWERPLAYOFF3 + 1;//19

    //FIELDING STATES
    public int FIELDING_STATE_NO_STATE = 0;
    public int FIELDING_STATE_GET_READY = 1;
    public int FIELDING_STATE_CHASING_ON = 2;
    public int FIELDING_STATE_THROW_ON = 3;
    /// <summary>
    /// WAITING_TO_CATCH and CATCH_ON share the value 4, so the two states cannot be told apart by
    /// value.
    /// </summary>
    public int FIELDING_STATE_WAITING_TO_CATCH = 4; public int FIELDING_STATE_CATCH_ON = 4;
    int currentFieldingState;

    /// <summary>
    /// doOnceAttachBall limits the attach-and-turn step of Update's throw branch to once per shot.
    /// It is re-armed during the bowler's run and by CalculateCatchParameters.
    /// </summary>
    bool doOnceAttachBall, doOnceTriggerThrow, throwOn;
    /// <summary>
    /// Fielder ground height copied from the engine in SetFielderPositions. The simulations put the
    /// fielder's start positions at this height.
    /// </summary>
    float fielderY;
    /// <summary>
    /// Which FIELDINGANIM_* pickup the chosen fielder plays. CalculateFielderId picks it; Update
    /// and FixedUpdate then use it to choose the clip name, start offset, attach and throw times,
    /// approach speed and lerp threshold.
    /// </summary>
    private int fieldingAnimId;
    private int catchAnimId;

    //FIELDING ANIM ID
    public const int FIELDINGANIM_OVERARM_THROW = 0; public const int FIELDINGANIM_UNDERARM_FLICK = 1; public const int FIELDINGANIM_CHASE_N_THROW_BACK = 2; public const int FIELDINGANIM_GROUND_COLLECT = 3;
    /// <summary>
    /// Pickup animation ids 0 to 9. The two LEFTY ids play mirrored clips and attach the ball to
    /// the left-hand bone instead of the right.
    /// </summary>
    public const int FIELDINGANIM_CHASE_SLIDE_COLLECT = 4; public const int FIELDINGANIM_KNEE_TOUCH_GROUND = 5; public const int FIELDINGANIM_L_LONG_BARRIER = 6; public const int FIELDINGANIM_UNDERARM_01 = 7;
    public const int FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY = 8; public const int FIELDINGANIM_UNDERARM_01_LEFTY = 9;
    float fielderFacingStumpsAngle;

    /// <summary>
    /// Direction and duration of a straight run from the fielder's spine bone to newFielderEndPos
    /// at fielderSpeed, estimated in CalculateFielderId. _angleToCalculateXZDeflection is the yaw
    /// used to offset that end point from the ball's stop point.
    /// </summary>
    private Vector3 _dirPredict;
    private float _timeToReachFielder;
    private float _angleToCalculateXZDeflection;

    //CATCH ANIMS
    public const int R_SIDE_CATCH = 0; public const int HIGH_CATCH = 1; public const int HIGH_JUMP_CATCH = 2; public const int DIVE_FORWARD_CATCH = 3; public const int DIVE_BACKWARD_CATCH = 4; public const int WHILE_RUNNING_CATCH = 5; public const int HIGH_ON_BOUNDRY_CATCH = 6; public const int LEFT_DIVE_CATCH = 7;public const int LOWER_CATCH = 8;public const int SHOULDER_CATCH = 9;
    /// <summary>
    /// Index shared by catchAnimNames and the four per-catch tables, holding one of the catch
    /// constants 0 to 9. CalculateCatchParameters chooses it.
    /// </summary>
    int currentCatchAnimId;

    //BOOL
    public bool throwBallInAir;
    /// <summary>
    /// throwBallInAir is raised when the catch clip passes catchThrowBallTime. throwBallInAirOnce
    /// stops it from being raised again until resetVals runs.
    /// </summary>
    bool throwBallInAirOnce;

    //REFERENCES
    CoreEngineInterfaceScript coreEngineInterfaceRef;
    /// <summary>
    /// Keeper's script. This class writes its atBowlerEnd/atKeepersEnd flags to choose where a
    /// throw goes, and reads isSpinBall to keep the keeper out of spin-ball catches and
    /// celebrations.
    /// </summary>
    WicketKeeperScript wicketKeeperScriptRef;
    /// <summary>
    /// Receives setFielderPos every fielding frame and setFirstBouncePos once per predicted catch.
    /// </summary>
    public GameObject coreCameraObj;

    //BOOL
    
    bool checkForAnimOver;
    /// <summary>
    /// Armed once during the bowler's run. While it is true in INFIELDING, Update keeps calling
    /// ballNearFielder, until the chosen fielder comes within 7 of the ball.
    /// </summary>
    bool playOnceAnimOn;
    /// <summary>
    /// Master switch for the per-frame fielding work in Update and FixedUpdate. The two Calculate
    /// methods set it; resetVals clears it, as does the ball crossing 81 from centre before it is
    /// gathered.
    /// </summary>
    public bool fieldingOn;
    /// <summary>
    /// When true, CalculateCatchParameters hands the ball to the wicketkeeper.
    /// </summary>
    public bool onTheEdge;
    /// <summary>
    /// While true, Update slides the chosen fielder toward the ball until the end point of his
    /// pickup clip is within 0.3 of it.
    /// </summary>
    bool animIsOn;
    //FLOAT
    
    float timeToReachBoundary;



    //BOOL

    public bool dontTriggerRun;
    /// <summary>
    /// Raised in legendary mode at the moment the fielder takes the ball, and cleared each
    /// delivery.
    /// </summary>
    public bool disappearRunCancelButton;
    bool doOncePlaySlidingAnim;
    /// <summary>
    /// Set when the chosen fielder index equals the engine's keeper id. A keeper pickup always
    /// throws to the bowler's end and faces z 12.
    /// </summary>
    public bool fielderIsWicketKeeper;
    /// <summary>
    /// Set when the chosen fielder index equals the engine's bowler id. It changes the throw end
    /// when no runs were taken, the catch clip choice, the catch rotation and the run start.
    /// </summary>
    public bool fielderIsBowler;
    /// <summary>
    /// Raised when the bowler is the catcher, after predictedBallEndPos is replaced by his spine
    /// point. It is cleared each delivery.
    /// </summary>
    public bool resetPredictedBallPos;
    int storedGivenAnimId;



    //FLOAT

    Vector3 catchFeilderStartPos,catchFeilderEndPos;
    Vector3 catchBallEndPos;

    /// <summary>
    /// Per catch id, the lead time in seconds: the catch clip starts once fieldingTimeCounter
    /// exceeds totalBallTime minus this value. For example, R_SIDE_CATCH with totalBallTime 1.2
    /// starts at 1.2 - 0.62 = 0.58 s.
    /// </summary>
    float[] startCatchAnimTime = { 0.62f, 1.3f, 0.7f, 1.75f, 1.396f, 1.66f, 2.264f, 1.231f ,0.63f,0.66f };
    /// <summary>
    /// Per catch id, the hand-to-ball distance at or below which the ball is attached, even if the
    /// clip has not yet reached catchAttachBallTime.
    /// </summary>
    float[] attachBallDistance = { 0.1f, 0.3f, 0.3f, 0.1f, 0.2f, 0.35f, 0.5f, 0.5f,0.4f,0.4f };
    /// <summary>
    /// Per catch id, the normalized clip time at which the ball is attached to the hand and the
    /// catch is resolved.
    /// </summary>
    float[] catchAttachBallTime = { 0.275f, 0.36f, 0.23f, 0.271f, 0.281f, 0.449f, 0.489f, 0.267f ,0.184f,0.389f};
    /// <summary>
    /// Animator state names indexed by catch id. Their order must match the catch constants and the
    /// three float tables around them.
    /// </summary>
    private string[] catchAnimNames ={"r_side_catch",
                                        "high_catch",
                                        "high_jump_catch",
                                        "dive_forward_catch",
                                        "dive_backward_catch",
                                        "high_catch_while_running",
                                        "high_catch_on_boundary",
                                        "l_dive_from_place",
                                        "lower_catch",
                                        "shoulder_catch"};
    /// <summary>
    /// Per catch id, the normalized clip time after which throwBallInAir is raised.
    /// </summary>
    float[] catchThrowBallTime = { 0.582f, 0.628f, 0.522f, 0.815f, 0.842f, 0.829f, 0.677f, 0.826f ,0.704f,0.867f};
    /// <summary>
    /// The catcher's Euler rotation, saved before catch setup moves and turns him. It is reapplied
    /// when the catch clip starts and when a running catch reaches its target.
    /// </summary>
    Vector3 CatchTempY;
    float fielderDistWithBall;
    /// <summary>
    /// Simulated ball velocity at the moment the chosen fielder met it. Its magnitude lowers the
    /// lerp thresholds at which the chase-slide and underarm-flick pickups start.
    /// </summary>
    Vector3 ballVelocityWhenBallInHand = Vector3.zero;
    /// <summary>
    /// Where the ball should end up for the catch. It is a catch-specific spine-bone point of the
    /// catcher, or for the bowler his spine point plus a fixed offset.
    /// </summary>
    public Vector3 predictedBallEndPos;
    /// <summary>
    /// True for catches where the fielder first runs to firstBounceXZPos, false where he catches
    /// from where he stands.
    /// </summary>
    bool needToRun;
    /// <summary>
    /// Assumed flight time for the chosen catch. Together with startCatchAnimTime it decides when
    /// the catch clip starts.
    /// </summary>
    public float totalBallTime;
    float timeToReachEndPos;
    /// <summary>
    /// Catch target kept for replays and returned by getPreviousFirstBouncePos.
    /// </summary>
    Vector3 prevFirstBounceXZPos;


    /// <summary>
    /// ballFielded ends the chase and catch branches once the ball is gathered. attachBall and
    /// attachObj tell the rest of the game which hand bone holds the ball. triggerThrow is raised
    /// once the throw point of the clip is reached.
    /// </summary>
    public bool ballFielded, attachBall, triggerThrow;

    /// <summary>
    /// Raised when the pickup clip reaches its attach point. It is cleared for each delivery and
    /// each shot.
    /// </summary>
    public bool stopMovingBall;

    //GAMEOBJECT
    public GameObject attachObj;

    /// <summary>
    /// Makes Update's first fielding frame set INFIELDING and queue the run once.
    /// </summary>
    bool doOnceFielding;

    /// <summary>
    /// Working distance between the simulated ball and runner. It starts at 100 so the loop
    /// condition holds on entry.
    /// </summary>
    float _fielderDistWithBall = 100f;

    /// <summary>
    /// throwAnimOn switches Update into the pickup-and-throw branch. runAnimOn drives the run lerp
    /// in FixedUpdate and the catch run in Update.
    /// </summary>
    bool doOnceThrowAnim, throwAnimOn, runAnimOn;

    /// <summary>
    /// minTime is the best meeting time found so far in a simulation. timeRequiredToField is the
    /// chosen fielder's seconds until he meets the ball, measured against fieldingTimeCounter. Both
    /// are reset to large start values before each search.
    /// </summary>
    float minTime = 50f, timeRequiredToField = 100f;
    /// <summary>
    /// Meeting threshold, 1 or 2, used when the chosen fielder was found. It selects the start
    /// offset of the overarm clip.
    /// </summary>
    float minDistWithBallToField = 1f;
    
    bool triggerThrowOnce;
    /// <summary>
    /// Simulated seconds until the ball's first landing, saved in previousTimeRequired for replays.
    /// </summary>
    float timeRequiredByBallToReachBouncePos = 100f;

    //FIELDING RUN STATE
    bool doOnceCatchAnim;
    /// <summary>
    /// Simulated time for the fielder being tested. It is also used as a marker: the value 100
    /// means the ball passed 78 from centre before the fielder reached it.
    /// </summary>
    float _timeExitCtr;
    /// <summary>
    /// Seconds since fielding began, advanced in FixedUpdate. It is compared against
    /// timeRequiredToField for pickups and totalBallTime for catches.
    /// </summary>
    public float fieldingTimeCounter;
    bool firstBounce;
    /// <summary>
    /// Where the ball first lands. For catches it is then overwritten with the point where the
    /// catcher stands or runs to.
    /// </summary>
    Vector3 firstBounceXZPos;
    /// <summary>
    /// Per-fielder distance to the ball at its first landing; 1000 marks no landing recorded in
    /// that slot.
    /// </summary>
    float[] firstBounceXZDist;
    /// <summary>
    /// True when CalculateCatchParameters found a catcher. It routes Update into the catch branch
    /// and makes CalculateFielderId return early.
    /// </summary>
    public bool ballCanBeCaught;
    /// <summary>
    /// Boundary flags. While either is set, Update runs the chase-and-give-up logic over
    /// closestFielder instead of a pickup.
    /// </summary>
    public bool isSixOn;
    public bool isFourOn;
    /// <summary>
    /// Shot angle in degrees. CheckForBoundaryCatchAnim and CheckForForceCatch map it to one of
    /// eight fixed points about 57 from centre.
    /// </summary>
    public float SwipeAngle;
    /// <summary>
    /// Set when a catch is taken on a no-ball or free hit. Once the catch clip is 95% done, the
    /// fielder throws the ball back and the catch does not count as out.
    /// </summary>
    bool noBallCatchAnimOn;
    bool checkFourOnce;
    /// <summary>
    /// Set by setFielderGiveUpAnim. In the four branch it makes every chaser whose run clip already
    /// started give up.
    /// </summary>
    bool givenUp;
    float returnCounter;
    bool startCatchAnim;
    bool doOnceStartAnim;
    /// <summary>
    /// Progress 0 to 1 along the current run lerp, restarted at 0 when a run clip starts.
    /// </summary>
    float lerpTimer;
    /// <summary>
    /// Estimated seconds for the catcher to run to firstBounceXZPos. It sets the rate of lerpTimer
    /// during a running catch.
    /// </summary>
    float timeToReachFielder;
    /// <summary>
    /// incrementAngle makes Update ease the fielder's yaw from currRotationAngle toward
    /// angleToRotateTo on every frame of the throw branch.
    /// </summary>
    bool incrementAngle;
    bool reverseTheRotation;
    bool playOnceRunAnim;
    bool startLerp;
    bool playOnceSlideSaveAnim;
    float currRotationAngle;
    float angleToRotateTo;
    float flickAnimTime;
    /// <summary>
    /// Drives the one-second lowering of the catcher's height to 0 after the catch clip ends.
    /// </summary>
    float FielderYLerpCounter;
    float closeFielderDis;
    int closeFielderId;


    //TEMP
    Vector3 tempPosForLerp = Vector3.zero;

    //BOOL
    bool doOnceInitialWait = true;
    /// <summary>
    /// Limits the per-delivery animation reset and replay repositioning to once per bowler run.
    /// Ball release and all-out re-arm it.
    /// </summary>
    bool doOnceInBowlerRun = true;
    /// <summary>
    /// Limits the umpire-state facing and celebrations to once. Ball release re-arms it.
    /// </summary>
    bool doOnceUmpireState = true;
    bool doOnceAlertWhileCatch;

    /// <summary>
    /// Best distance and fielder index found by CheckForForceCatch.
    /// </summary>
    float fielderDist = float.PositiveInfinity;
    int catchFielderId = -1;
    /// <summary>
    /// Fielder chosen by CheckForBoundaryCatchAnim for the high boundary catch.
    /// </summary>
    int boundryCatchAnimId = -1;



    //BOOL
    bool isReplayCatchOn;
    /// <summary>
    /// Bounce time saved alongside isReplayCatchOn, prevFielderID and prevFirstBounceXZPos, so that
    /// a replay repeats the same catch without simulating it again.
    /// </summary>
    float previousTimeRequired;


    //FLOAT checkdistances

    public float checkDistanceFromBall = 25f;
    /// <summary>
    /// Sixteen rows split the field into a 4 by 4 grid of cells about 40 wide. fielderInArea reads
    /// each row as {x upper, z lower, x lower, z upper}. For example, a fielder at (10, 0, 20)
    /// falls in row 6, where x is between 0 and 40 and z between 0 and 40.
    /// </summary>
    private float[,] areaArray = new float[,] { { 81, -81, 40, -40 },
                                                { 81, -40, 40, 0  },
                                                { 81, 0, 40    , 40 },
                                                { 81, 40, 40   , 80 },
                                 { 40, -81, 0, -40 },
                                 { 40, -40, 0, 0 },
                                 { 40, 0, 0 , 40 },
                                 { 40, 40, 0, 80 },
                                 { 0, -81, -40, -40 },
                                 { 0, -40, -40, 0 },
                                 { 0, 0, -40, 40 },
                                 { 0, 40, -40, 80 },
                                 { -40, -81, -80, -40 },
                                 { -40, -40, -80, 0 },
                                  { -40, 0, -80, 40 },
                                  { -40, 40, -80, 80 }

    };
    bool inFieldOnce;
    float PrevDist;
    /// <summary>
    /// Counts up during ALLOUT_STATE. After 5 s one fielder may start cheering and the timer resets
    /// to -3, so the next chance comes 8 s later.
    /// </summary>
    float cheeringTimer;
    bool delayGiveUpOn;
    float delayGiveUpOnCounter;
    /// <summary>
    /// Raised by FixedUpdate when the run is close enough; Update then plays the pickup clip once
    /// and clears it.
    /// </summary>
    bool startAnim;
    float[] distArrayForAnim;

    /// <summary>
    /// Indexed by fielder: his perpendicular distance from the ball's line, filled only for
    /// fielders listed in closestFielder.
    /// </summary>
    float[] distArray;
    /// <summary>
    /// Fielder indices near the ball's line on a four, packed from slot 0 and padded with -1.
    /// </summary>
    int[] closestFielder;
    Vector3[] PrevFielderPos;
    /// <summary>
    /// Indexed by slot in closestFielder, not by fielder. RunAnim stays true until the chase clip
    /// starts, GiveupAnim marks a chaser who stopped, and DiveAnim a chaser who already dived.
    /// </summary>
    bool[] closestFielderRunAnim;
    bool[] closestFielderGiveupAnim;
    bool[] closestFielderDiveAnim;
    /// <summary>
    /// Indexed by fielder. It picks whether a boundary chaser dives left or right when the ball
    /// passes him.
    /// </summary>
    bool[] pointOnRightSide;
    /// <summary>
    /// Each fielder's areaArray cell index, filled by fielderInArea.
    /// </summary>
    int[] fielderAreaArray;

    /// <summary>
    /// The chosen fielder's simulated meeting point, or the boundary intercept for a cut-off. It is
    /// the end of the FixedUpdate run lerp.
    /// </summary>
    Vector3 fielderEndPos = Vector3.zero;
    bool nextBounce;


    bool isBatsmanLefty;
    bool isBowlingSideChange;

    /// <summary>
    /// Latch once damping has driven a velocity component through zero, so that axis is no longer
    /// damped. CalculateFielderId clears them for each fielder and resetVals clears them per
    /// delivery.
    /// </summary>
    bool stopXPlus, stopXMinus, stopZPlus, stopZMinus;
    bool doOnceFieldId;
    int fieldId;
    FieldPresetData.BowlerType mBowlerType;     //For Presets checking
    FieldPresetData.Hand mBatsmanHand;          //For Presets checking

    FieldPresetData.BowlerType mPrevBowlerType;     //For Presets checking
    FieldPresetData.Hand aPrevBatsmanHand;          //For Presets checking
    /// <summary>
    /// Radius and extra angle in degrees of the shift from the ball's stop point to the fielder's
    /// end point, one pair per pickup family. Start sets them.
    /// </summary>
    float underarmMultiplier, overArmMultiplier, underarmAngle, overArmAngle;
    float slideMultiplier, slideAngle, chaseMultiplier, chaseAngle;


    /// <summary>
    /// Remember whether the last delivery ended in a four or six, so a replay can restore that
    /// outcome without simulating.
    /// </summary>
    bool prevDeliveryFour, prevDeliverySixOn;
    /// <summary>
    /// fieldCrossAtBoundary marks a cut-off on the boundary line. FIELDFLICKON turns on the
    /// knee-touch and flick search. fieldKneeOrFlick makes FixedUpdate start such a pickup after a
    /// set time instead of after a run.
    /// </summary>
    bool fieldCrossAtBoundary, FIELDFLICKON, fieldKneeOrFlick;

    bool doOnceGivingDirectionAnim;
    /// <summary>
    /// Run speed in units per second, used by every simulated and scripted fielder run except
    /// ballNearFielder, which uses 6.
    /// </summary>
    float fielderSpeed = 8;
    /// <summary>
    /// Distance within which the simulated ball must pass a knee or flick clip's end point for that
    /// pickup to be chosen.
    /// </summary>
    float flickFieldDist = 1.5f;
    /// <summary>
    /// Catcher from the last catch prediction. Update's post-catch height lerp uses it when it is
    /// not -1.
    /// </summary>
    int prevFielderID = -1;
    int prevFieldId = -1;
    float underarmReachTime = 1f;
    float overarmReachTime = 1f;
    float overarmAnimTime = 0.335f;
    float underarmAnimTime = 0.41f;
    /// <summary>
    /// Creates the scratch GameObjects and looks up the engine interface by the scene object name
    /// CoreEngineInterfaceObj, then the keeper script through it. Anything that uses
    /// coreEngineInterfaceRef therefore needs Start to have run first.
    /// </summary>
    void Start()
    {
        _tempobj1 = new GameObject();
        _tempobj2 = new GameObject();
        _tempobj3 = new GameObject();
        _newFielderPosObj = new GameObject();
        _ballEndPosObj = new GameObject();

        coreEngineInterfaceRef = GameObject.Find("CoreEngineInterfaceObj").gameObject.GetComponent<CoreEngineInterfaceScript>();
        wicketKeeperScriptRef = coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>();

        checkForAnimOver = false;
        ballDirection = new Vector3(0, 0, 0);
        // Offset settings for the pickup end point: radius in units and extra angle in degrees for
        // the underarm, overarm, slide and chase families.
        underarmMultiplier = 0.36f; overArmMultiplier = 0.31f; underarmAngle = 0; overArmAngle = 0;
        slideMultiplier = 0.5f; slideAngle = 0; chaseMultiplier = 0.5f; chaseAngle = 0;

        // Per-fielder arrays hold FIELD_SETTINGS_FAST4 (11) entries, one per fielder index.
        closestFielder = new int[FIELD_SETTINGS_FAST4];
        closestFielderRunAnim = new bool[FIELD_SETTINGS_FAST4];
        closestFielderGiveupAnim = new bool[FIELD_SETTINGS_FAST4];
        closestFielderDiveAnim = new bool[FIELD_SETTINGS_FAST4];
        pointOnRightSide = new bool[FIELD_SETTINGS_FAST4];

        PrevFielderPos = new Vector3[FIELD_SETTINGS_FAST4];
        distArray = new float[FIELD_SETTINGS_FAST4];

        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            PrevFielderPos[i] = Vector3.zero;
            closestFielder[i] = 0;
            closestFielderRunAnim[i] = false;
            closestFielderGiveupAnim[i] = false;
            closestFielderDiveAnim[i] = false;
            pointOnRightSide[i] = false;
            distArray[i] = 0;
        }
    }

    /// <summary>
    /// Clears the per-shot fielding flags. Update calls it once per delivery during the bowler's
    /// run and on every frame of ALLOUT_STATE.
    /// </summary>
    private void resetVals()
    {

        inFieldOnce = true;
        givenUp = false;
        checkForAnimOver = false;
        FielderYLerpCounter = 0;
        playOnceRunAnim = false;
        fieldingOn = false;
        throwAnimOn = false;
        triggerThrowOnce = false;
        doOnceFielding = false;
        fielderId = -1;
        ballCanBeCaught = false;
        runAnimOn = false;
        startCatchAnim = false;
        doOnceStartAnim = true;
        closeFielderDis = 0;
        closeFielderId = 0;
        playOnceSlideSaveAnim = false;
        checkFourOnce = true;
        throwBallInAir = false;
        throwBallInAirOnce = true;
        stopXPlus = false; stopXMinus = false; stopZPlus = false; stopZMinus = false;

    }
    /// <summary>
    /// Per-frame state machine driven by the engine's game state. The INFIELDING helper block runs
    /// before the initial-wait check. After it come the post-catch height lerp, the bowler-run
    /// reset, the all-out and umpire reactions (the umpire state returns), and, while fieldingOn,
    /// the throw, catch, boundary-chase and pickup branches, ending with the camera update.
    /// </summary>
    void Update()
    {

        // Under user control or while paused, none of the fielding logic below runs.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            return;
        }

        if (coreEngineInterfaceRef.CEI_getPauseStatus())
        {
            return;
        }

        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
        {
            // Once a fielder is chosen his marker is shown. Inside 7 of the ball, the other
            // fielders still in aggressive_run are told to stop chasing, once. Farther out,
            // ballNearFielder keeps steering helpers each frame.
            if (fielderId != -1)
            {
                float _dis = Vector3.Distance(fielders[fielderId].transform.position, ballPos);
                fielders[fielderId].GetComponent<CricketCharacter>().pMarkerGO.SetActive(true);
                if (_dis <= 7)
                {
                    if (playOnceAnimOn)
                    {
                        for (int i = 0; i < fielders.Length; i++)
                        {
                            if (fielderId != i)
                            {
                                if (fielders[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("aggressive_run"))
                                {
                                    fielders[i].GetComponent<Animator>().SetBool("tempFielderChasing", true);
                                }
                            }
                        }
                        playOnceAnimOn = false;
                    }
                }
                else
                {
                    if (playOnceAnimOn)
                    {
                        ballNearFielder();
                    }
                }
            }
        }
        // Everything below waits until the engine reports that the initial wait has ended. The
        // flag then stays false for the rest of the session.
        if (doOnceInitialWait)
        {
            if (!coreEngineInterfaceRef.GetInitialWait())
            {
                doOnceInitialWait = false;
            }
            return;
        }

        // A recorded catch out while the striker is at z 0 or beyond sets the engine's side-change
        // flag.
        if (coreEngineInterfaceRef.CoreBattingObj.GetComponent<CoreBattingScript>().GetStrikerBatsman().transform.position.z>=0)
        {
            if (coreEngineInterfaceRef.getCEIOutState()==CoreEngineInterfaceScript.CEI_OUTSTATE.OUTCATCH)
            coreEngineInterfaceRef.setSideChange(true);
        }
        
        // After a catch clip passes 98%, the catcher's height is eased from where the clip left it
        // down to 0 over one second. prevFielderID is used when set, otherwise fielderId.
        if (checkForAnimOver)
        {
            int _tempfieldingId = prevFielderID == -1 ? fielderId : prevFielderID;
            if (fielders[_tempfieldingId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
            {
                if (fielders[_tempfieldingId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.98f)
                {
                    startLerp = true;
                    tempPosForLerp = fielders[_tempfieldingId].transform.position;
                    FielderYLerpCounter = 0;
                }
            }
            if (startLerp)
            {
                FielderYLerpCounter += Time.deltaTime;
                float _tempy = 0f;
                if (FielderYLerpCounter > 1.0f)
                {
                    FielderYLerpCounter = 1.0f;
                    startLerp = false;
                }
                // For example, a clip that ended at y 0.6 gives y 0.3 half a second later.
                _tempy = Mathf.Lerp(tempPosForLerp.y, 0, FielderYLerpCounter);
                fielders[_tempfieldingId].transform.position = new Vector3(fielders[_tempfieldingId].transform.position.x, _tempy, fielders[_tempfieldingId].transform.position.z);
            }
        }


        // Fielders in the alert clip are pinned to the engine's fielder height every frame.
        for (int i = 0; i < fielders.Length; i++)
        {
            if (fielders[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("alert"))
            {
                fielders[i].transform.position = new Vector3(fielders[i].transform.position.x, coreEngineInterfaceRef.getFielderY(), fielders[i].transform.position.z);
            }
        }
        // Per-delivery reset during the bowler's run. The flags here are cleared on every frame of
        // that state, while the block under doOnceInBowlerRun runs once per delivery.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
        {
            storedGivenAnimId = 0;
            delayGiveUpOn = false;
            delayGiveUpOnCounter = 0f;
            isFourOn = false;
            isSixOn = false;
            fieldingTimeCounter = 0;
            ballFielded = false;
            stopMovingBall = false;
            throwAnimOn = false;
            triggerThrowOnce = true;
            doOnceAttachBall = true;
            triggerThrow = false;
            attachBall = false;
            doOnceGivingDirectionAnim = true;
            fielderIsWicketKeeper = false;
            doOncePlaySlidingAnim = true;
            disappearRunCancelButton = false;
            doOnceFieldId = true;
            // Sets newVelocity.x to 100, the value the bowler-fielder checks compare against.
            newVelocity.x = 100;
            for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
            {
                fielders[i].GetComponent<Animator>().SetBool("tempFielderChasing", false);
                fielders[i].GetComponent<Animator>().SetBool("directhitappeal", false);
            }
            resetPredictedBallPos = false;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn()) { coreEngineInterfaceRef.setSideChange(false); }
            if (doOnceInBowlerRun)
            {
                fieldingTimeCounter = 0;
                dontTriggerRun = false;
                resetVals();
                // In a replay, fielders other than the bowler and keeper go back to the positions
                // CalculateFielderId saved, so the replay starts from the same field.
                if (coreEngineInterfaceRef.CEI_IsReplayOn())
                {
                    for (int q = 0; q < FIELD_SETTINGS_FAST4; q++)
                    {
                        if (q != coreEngineInterfaceRef.CEI_GetBowlerId() && q != coreEngineInterfaceRef.getWKId())
                        {
                            fielders[q].transform.position = PrevFielderPos[q];
                        }
                    }
                }
                // Re-arms the INFIELDING helper steering for the coming shot.
                playOnceAnimOn = true;
                for (int i = 0; i < fielders.Length; i++)
                {
                    if (i == coreEngineInterfaceRef.CEI_GetBowlerId() || i == coreEngineInterfaceRef.getWKId())
                    { continue; }
                    float _dis = Vector3.Distance(new Vector3(0, 0, 0), fielders[i].transform.position);
                    Vector3 _pos = fielders[i].transform.position;
                    Debug.Log("id " + i + " " + _pos + " " + fielders.Length);
                    // Fielders in the close box (x between -20 and 20, z between -30 and 0) take
                    // the alertSlip stance; the rest play idleinbowling.
                    if (_pos.x > -20 && _pos.x < 20 && _pos.z < 0 && _pos.z > -30)
                    {
                        fielders[i].GetComponent<Animator>().Play("alertSlip");
                    }
                    else
                    {
                        fielders[i].GetComponent<Animator>().Play("idleinbowling");
                    }
                }
                doOnceInBowlerRun = false;
            }
        }
        // Ball release re-arms the once-per-delivery blocks for the bowler run and umpire state.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            doOnceInBowlerRun = true;
            doOnceUmpireState = true;
        }
        // Runs on every frame of ALLOUT_STATE, so resetVals and SetFielderPositions are applied
        // again each frame.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.ALLOUT_STATE)
        {
            doOnceInBowlerRun = true;
            doOnceGivingDirectionAnim = true;
            fielderIsWicketKeeper = false;

            resetVals();
            SetFielderPositions();
            cheeringTimer += Time.deltaTime;
            if (cheeringTimer > 5)
            {
                for (int i = 0; i < fielders.Length; i++)
                {
                    if (i == coreEngineInterfaceRef.CEI_GetBowlerId())
                    { continue; }
                    // A fielder between 22 and a random 30 to 39 units from centre, who also wins
                    // a coin flip, cheers. The break limits it to one cheering fielder per pass.
                    float _dis = Vector3.Distance(new Vector3(0, 0, 0), fielders[i].transform.position);

                    //Idle status of feilders
                    if (_dis > 22 && _dis < UnityEngine.Random.Range(30, 40) && UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fielders[i].GetComponent<Animator>().Play("cheer01");
                        cheeringTimer = -3;
                        break;
                    }
                }
            }
        }
        // Once per umpire decision, every non-bowler faces the centre. An out plays
        // celebration_type_01 on rolls 0 and 3, celebration_type_02 on 1 and 2, and cheer01 on 4.
        // Fours, sixes, wides, no-balls and third-umpire calls play cheer01. Each start is offset
        // by 0.05 times the fielder index, so fielder 6 starts at normalized time 0.3. Update
        // returns for the whole state.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE)
        {
            if (doOnceUmpireState)
            {
                doOnceUmpireState = false;
                for (int i = 0; i < fielders.Length; i++)
                {
                    if (coreEngineInterfaceRef.CEI_GetBowlerId() == i)
                    { continue; }
                    fielders[i].transform.LookAt(new Vector3(0, 0, 0));
                    if (coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT)
                    {
                        int _rand = UnityEngine.Random.Range(0, 5);
                        if (_rand == 0)
                        {
                            fielders[i].GetComponent<Animator>().Play("celebration_type_01", 0, 0.05f * i);
                        }
                        else if (_rand == 1)
                        {
                            fielders[i].GetComponent<Animator>().Play("celebration_type_02", 0, 0.05f * i);
                        }
                        else if (_rand == 2)
                        {
                            fielders[i].GetComponent<Animator>().Play("celebration_type_02", 0, 0.05f * i);
                        }
                        else if (_rand == 3)
                        {
                            fielders[i].GetComponent<Animator>().Play("celebration_type_01", 0, 0.05f * i);
                        }
                        else
                        {
                            fielders[i].GetComponent<Animator>().Play("cheer01", 0, 0.05f * i);
                        }
                    }
                    if (coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FOUR ||
                   coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_SIX ||
                   coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_WIDEBALL ||
                   coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL ||
                   coreEngineInterfaceRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
                    {
                        fielders[i].GetComponent<Animator>().Play("cheer01", 0, 0.05f * i);
                    }
                }
            }
            return;
        }
        // All per-shot fielding work for the chosen fielder, the catcher or the boundary chasers.
        if (fieldingOn)
        {
            // Pickup-and-throw clip in progress. _timenear is the normalized time at which the
            // ball is attached and _timethrow the time at which the throw is released. Ids not
            // listed keep 1 and 2.
            if (throwAnimOn)
            {
                flickAnimTime += Time.deltaTime;
                AnimatorStateInfo sinfo = fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                float _timenear = 1.0f;
                float _timethrow = 2.0f;
                if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                {
                    _timenear = 0.33f; _timethrow = 0.5f;
                }
                if (fieldingAnimId == FIELDINGANIM_UNDERARM_FLICK)
                {
                    _timenear = 0.41f; _timethrow = 0.49f;
                }
                if (fieldingAnimId == FIELDINGANIM_CHASE_N_THROW_BACK)
                {
                    _timenear = 0.23f; _timethrow = 0.63f;
                }
                if (fieldingAnimId == FIELDINGANIM_GROUND_COLLECT)
                {
                    _timenear = 0.41f; _timethrow = 2f;
                }
                if (fieldingAnimId == FIELDINGANIM_CHASE_SLIDE_COLLECT)
                {
                    _timenear = 0.31f; _timethrow = 0.75f;
                }
                if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND)
                {
                    _timenear = 0.26f; _timethrow = 0.457f;
                }
                if (fieldingAnimId == FIELDINGANIM_UNDERARM_01)
                {
                    _timenear = 0.30f; _timethrow = 0.466f;
                }

                if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY)
                {
                    _timenear = 0.26f; _timethrow = 0.457f;
                }
                if (fieldingAnimId == FIELDINGANIM_UNDERARM_01_LEFTY)
                {
                    _timenear = 0.30f; _timethrow = 0.466f;
                }

                if (fieldingAnimId == FIELDINGANIM_L_LONG_BARRIER)
                {
                    _timenear = 0.43f; _timethrow = 0.870f;
                }

                // Once per shot, at the attach point: the ball trail is cleared, the ball stops
                // being moved and the hand bone (left hand for the lefty clips) becomes attachObj.
                // The throw end is then chosen: legendary mode asks RunScript, a keeper throws to
                // the bowler's end, a bowler with no runs taken this ball throws to the keeper's
                // end, and anyone else picks at random.
                if (sinfo.normalizedTime >= _timenear&&doOnceAttachBall)
                {
                    animIsOn = false;
                    coreEngineInterfaceRef.getBallPhysicsScript().pTrail.Clear();
                    coreEngineInterfaceRef.getBallPhysicsScript().pTrail.enabled = false;
                    if (coreEngineInterfaceRef.getLegendaryMode())
                    {
                        disappearRunCancelButton = true;
                    }

                    Debug.Log("StopMOvingTrue");
                    stopMovingBall = true;
                    if (fielderId != 1)
                    {
                        fielders[fielderId].GetComponent<IKControlFielder>().ikActive = false;
                    }
                    doOnceAttachBall = false;
                    attachBall = true;
                    if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY || fieldingAnimId == FIELDINGANIM_UNDERARM_01_LEFTY)
                    {
                        attachObj = fielders[fielderId].GetComponent<GetFielderHandBone>().GetLeftHandBonePositionObject();
                    }
                    else
                    {
                        attachObj = fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject();
                    }
                    fielders[fielderId].GetComponent<Animator>().applyRootMotion = false;

                    Vector3 _tempRot = new Vector3(fielders[fielderId].transform.rotation.eulerAngles.x,
                                                  fielders[fielderId].transform.rotation.eulerAngles.y, fielders[fielderId].transform.rotation.eulerAngles.z);

                    if (coreEngineInterfaceRef.getLegendaryMode())
                    {
                        coreEngineInterfaceRef.runningScript.GetComponent<RunScript>().CheckAndSetThrowEnd();
                    }
                    else if (fielderIsWicketKeeper)
                    {
                        wicketKeeperScriptRef.atBowlerEnd = true;
                        wicketKeeperScriptRef.atKeepersEnd = false;
                    }
                    else if (fielderIsBowler && coreEngineInterfaceRef.getThisBallRuns() == 0)
                    {
                        wicketKeeperScriptRef.atBowlerEnd = false;
                        wicketKeeperScriptRef.atKeepersEnd = true;
                    }
                    else
                    {
                        int _rnd = UnityEngine.Random.Range(0, 2);
                        if (_rnd == 0)
                        {
                            wicketKeeperScriptRef.atBowlerEnd = true;
                            wicketKeeperScriptRef.atKeepersEnd = false;
                        }
                        else
                        {
                            wicketKeeperScriptRef.atBowlerEnd = false;
                            wicketKeeperScriptRef.atKeepersEnd = true;
                        }
                    }
                    Debug.Log("FIELDING " + wicketKeeperScriptRef.atBowlerEnd);
                    // The fielder faces the stumps of the chosen end, at z 12 or z -12. A keeper
                    // always faces z 12.
                    if (wicketKeeperScriptRef.atBowlerEnd || fielderIsWicketKeeper)
                    {
                        fielders[fielderId].transform.LookAt(new Vector3(0, 0, 12));
                    }
                    else
                    {
                        fielders[fielderId].transform.LookAt(new Vector3(0, 0, -12));
                    }
                    // The two chase clips are turned by 180 degrees, in a direction set by the
                    // sign of ballDirection.x. The other clips keep their current yaw as the
                    // target.
                    if (fieldingAnimId == FIELDINGANIM_CHASE_N_THROW_BACK || fieldingAnimId == FIELDINGANIM_CHASE_SLIDE_COLLECT)
                    {
                        if (ballDirection.x > 0)
                        {
                            angleToRotateTo = fielders[fielderId].transform.rotation.eulerAngles.y - 180;
                        }
                        else
                        {
                            angleToRotateTo = fielders[fielderId].transform.rotation.eulerAngles.y + 180;
                        }
                    }
                    else if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                    {
                        angleToRotateTo = fielders[fielderId].transform.rotation.eulerAngles.y;
                    }
                    else
                    {
                        angleToRotateTo = fielders[fielderId].transform.rotation.eulerAngles.y;
                    }

                    reverseTheRotation = false;
                    currRotationAngle = _tempRot.y;
                    fielders[fielderId].transform.rotation = Quaternion.Euler(_tempRot.x, _tempRot.y, _tempRot.z);
                    fielders[fielderId].GetComponent<Animator>().applyRootMotion = true;
                    incrementAngle = true;
                    Debug.Log("Target Angle " + angleToRotateTo + "CurrAngle " + currRotationAngle);

                    // Wrap-around handling so the eased turn takes the short way: when the gap
                    // crosses the 0/360 seam, 360 is added to the smaller angle. For example, a
                    // current yaw of 350 and a target of 10 differ by 340, so the target becomes
                    // 370 and the fielder turns 20 degrees.
                    if (currRotationAngle > 180f)
                    {
                        if (angleToRotateTo > 180f)
                        {
                            if (currRotationAngle > angleToRotateTo)
                            {
                                reverseTheRotation = true;
                            }
                        }
                        else
                        {
                            if (currRotationAngle - angleToRotateTo > 180f)
                            {
                                angleToRotateTo += 360f;
                            }
                            else
                            {
                                reverseTheRotation = true;
                            }
                        }
                    }
                    else
                    {
                        if (angleToRotateTo < 180f)
                        {
                            if (angleToRotateTo > currRotationAngle)
                            {
                            }
                            else
                            {
                                reverseTheRotation = true;
                            }
                        }
                        else
                        {
                            if (angleToRotateTo - currRotationAngle > 180)
                            {
                                currRotationAngle += 360f;
                                reverseTheRotation = true;
                            }
                        }
                    }
                }
                // Exponential ease: each frame closes 9.9 × deltaTime of the remaining gap. At 60
                // fps a 30 degree gap shrinks by about 4.95 degrees in one frame.
                if (incrementAngle)
                {
                    float _currIncrementAngle = 0f;
                    _currIncrementAngle += (angleToRotateTo - currRotationAngle) * .99f * Time.deltaTime * 10;
                    currRotationAngle += _currIncrementAngle;
                    fielders[fielderId].transform.rotation = Quaternion.Euler(fielders[fielderId].transform.rotation.eulerAngles.x, currRotationAngle, fielders[fielderId].transform.rotation.eulerAngles.z);
                }

                // During the ground-collect clip, the ball physics is reset to waiting once
                // fielding has run for more than 3 s.
                if (fieldingAnimId == FIELDINGANIM_GROUND_COLLECT)
                {
                    if (fieldingTimeCounter > 3)
                    {
                        coreEngineInterfaceRef.getBallPhysicsScript().resetBallToWait();

                    }
                }
                // Once per shot, at the throw point, the engine moves to FIELDERTHROWBALL, the
                // turn stops and ballFielded closes the chase branches.
                if (sinfo.normalizedTime >= _timethrow && triggerThrowOnce)
                {
                    Debug.Log("ballFielded = true;");
                    reverseTheRotation = false;
                    triggerThrowOnce = false;

                    triggerThrow = true;
                    coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL);
                    incrementAngle = false;
                    ballFielded = true;
                }
            }
            // The ball's distance from centre on the ground plane, used by the boundary check of
            // the pickup branch.
            float _ballDistFromCentre = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(ballPos.x, 0, ballPos.z));
            // During a catch clip, passing catchThrowBallTime raises throwBallInAir once.
            if (attachBall && throwBallInAirOnce)
            {
                if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
                {
                    if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= catchThrowBallTime[currentCatchAnimId])
                    {
                        throwBallInAir = true;
                        throwBallInAirOnce = false;
                    }
                }
            }
            // No-ball or free-hit catch: once the clip is 95% done, the ball goes to the hand
            // bone, the engine moves to FIELDERTHROWBALL and an overarm throw plays facing the
            // centre, turned 90 degrees.
            if (noBallCatchAnimOn)
            {

                if (AnimOverStatus())
                {
                    attachBall = true;
                    attachObj = fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject();
                    coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL);
                    fielders[fielderId].GetComponent<Animator>().Play("overarm_throw");
                    throwAnimOn = true;
                    fielders[fielderId].transform.LookAt(new Vector3(0, 0, 0));
                    fielders[fielderId].transform.rotation = Quaternion.Euler(fielders[fielderId].transform.rotation.eulerAngles.x,
                                                                    fielders[fielderId].transform.rotation.eulerAngles.y + 90f, fielders[fielderId].transform.rotation.eulerAngles.z);

                    doOnceThrowAnim = false;
                    runAnimOn = false;
                    fielders[fielderId].GetComponent<Animator>().applyRootMotion = true;
                    noBallCatchAnimOn = false;
                }
            }
            else
                if (!ballFielded)
            {


                // First fielding frame: the engine enters INFIELDING. For a pickup or catch the
                // fielder is reported to the engine and his run clip is queued; boundaries skip
                // that step.
                if (doOnceFielding)
                {
                    doOnceFielding = false;
                    coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING);
                    if (isSixOn || isFourOn)
                    {

                    }
                    else if (fielderId != -1)
                    {
                        coreEngineInterfaceRef.setFielderId(fielderId);
                        playOnceRunAnim = true;
                    }
                    runAnimOn = true;
                    lerpTimer = 0f;
                }
                if (isFourOn || isSixOn)
                {
                    // Boundary chase. Only the first nine slots of closestFielder are scanned, and
                    // slots holding -1 are skipped.
                    float _boundDist = Vector3.Distance(new Vector3(0, 0, 0), ballPos);

                    //FOUR ON
                    for (int i = 0; i < 9; i++)
                    {
                        if (closestFielder[i] != -1)
                        {
                            float _fieldDist = Vector3.Distance(new Vector3(0, 0, 0), fielders[closestFielder[i]].transform.position);
                            Vector3 _fielderPos = fielders[closestFielder[i]].transform.position;

                            // _angle is the angle in degrees between the fielder-to-ball direction
                            // and ballDirection, valid when ballDirection has unit length.
                            Vector3 _CheckPointAngle = Vector3.Normalize((new Vector3(ballPos.x, 0, ballPos.z) - new Vector3(_fielderPos.x, 0, _fielderPos.z)));
                            float _Angle = Vector3.Dot(_CheckPointAngle, ballDirection);
                            float _angle = (Mathf.Acos((_Angle / _CheckPointAngle.magnitude) * ballDirection.magnitude)) * Mathf.Rad2Deg;

                            float _ballFielderDist = Vector3.Distance(ballPos, fielders[closestFielder[i]].transform.position);
                            // A fielder more than 60 from centre, within 4 of a ball that is 62 to
                            // 72 from centre and moving within 25 degrees of his line to it, plays
                            // the sliding save. This happens once per delivery, and he is then
                            // treated as having given up.
                            if (_boundDist > 62 && _boundDist < 72 && _fieldDist > 60 && _ballFielderDist < 4 && _angle < 25&&doOncePlaySlidingAnim)
                            {
                                doOncePlaySlidingAnim = false;
                                fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = true;
                                fielders[closestFielder[i]].transform.forward = new Vector3(ballDirection.x, 0, ballDirection.z);
                                fielders[closestFielder[i]].GetComponent<Animator>().Play("r_sliding_save");
                                closestFielderGiveupAnim[i] = true;
                            }

                            // Reach radius for a chaser: 20 for fielders within 45 of centre, 40
                            // for those farther out.
                            float _tempadd = 20;
                            if (_fieldDist < 45)
                            {
                                _tempadd = 20f;
                                
                            }
                            else
                            {
                                _tempadd = 40;
                            }

                            float _saveDistAdd = 15;
                            // Inside reach, with the run clip not yet started and no dive yet:
                            // fielders more than 7 off the line start running (close-box fielders
                            // only when ballDirection.z is negative). Nearer fielders switch to
                            // root motion. Those more than 60 from centre also run, and the rest,
                            // once within 15, play a diving miss, left or right by
                            // pointOnRightSide, while the ball is under 2.5 high.
                            if (_ballFielderDist < _tempadd && closestFielderRunAnim[i] && !closestFielderDiveAnim[i])
                            {
                                if (closestFielder[i] != coreEngineInterfaceRef.CEI_GetBowlerId())
                                {
                                    if (distArray[closestFielder[i]] > 7)
                                    {
                                        if (_fielderPos.x > -20 && _fielderPos.x < 20 && _fielderPos.z < 0 && _fielderPos.z > -30)
                                        {
                                            if (ballDirection.z < 0)
                                            {
                                                fielders[closestFielder[i]].GetComponent<Animator>().Play("aggressive_run");
                                                fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = false;
                                                closestFielderRunAnim[i] = false;
                                            }
                                        }
                                        else
                                        {
                                            fielders[closestFielder[i]].GetComponent<Animator>().Play("aggressive_run");
                                            fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = false;
                                            closestFielderRunAnim[i] = false;
                                        }
                                    }
                                    else
                                    {
                                        fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = true;
                                        if (_fieldDist > 60)
                                        {
                                            fielders[closestFielder[i]].GetComponent<Animator>().Play("aggressive_run");
                                            fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = false;
                                            closestFielderRunAnim[i] = false;
                                        }
                                        else if (_ballFielderDist < _saveDistAdd)
                                        {
                                            if (pointOnRightSide[closestFielder[i]])
                                            {
                                                Debug.Log("y " + ballPos.y + " " + _fielderPos + " " + ballDirection.z);

                                                if (ballPos.y < 2.5f)
                                                {

                                                    if (_fielderPos.x > -20 && _fielderPos.x < 20 && _fielderPos.z < 0 && _fielderPos.z > -30)
                                                    {
                                                        if (ballDirection.z < 0)
                                                        {
                                                            if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                                                            {
                                                            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.DIVE_AND_MISS,0);
                                                            }
                                                            fielders[closestFielder[i]].GetComponent<Animator>().Play("l_dive_from_place_fieldmiss");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (coreEngineInterfaceRef.myCommentaryDelegate != null)
                                                        {
                                                            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.DIVE_AND_MISS,0);
                                                        }
                                                        fielders[closestFielder[i]].GetComponent<Animator>().Play("l_dive_from_place_fieldmiss");
                                                    }
                                                }
                                            }
                                            else
                                            {

                                                Debug.Log("y " + ballPos.y + " " + _fielderPos + " " + ballDirection.z);
                                                if (ballPos.y < 2.5f)
                                                {
                                                    if (_fielderPos.x > -20 && _fielderPos.x < 20 && _fielderPos.z < 0 && _fielderPos.z > -30)
                                                    {
                                                        if (ballDirection.z < 0)
                                                        {
                                                            if (coreEngineInterfaceRef.myCommentaryDelegate != null)
                                                            {
                                                            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.DIVE_AND_MISS,0);
                                                            }
                                                            fielders[closestFielder[i]].GetComponent<Animator>().Play("r_dive_from_place_fieldmiss");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (coreEngineInterfaceRef.myCommentaryDelegate != null)
                                                        {
                                                            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.DIVE_AND_MISS,0);
                                                        }
                                                        fielders[closestFielder[i]].GetComponent<Animator>().Play("r_dive_from_place_fieldmiss");
                                                    }
                                                }
                                            }
                                            closestFielderDiveAnim[i] = true;
                                        }
                                    }
                                }
                            }
                            else if (_ballFielderDist > _tempadd && !closestFielderRunAnim[i] && !closestFielderGiveupAnim[i] ||
                                (givenUp && !closestFielderRunAnim[i]))
                            {
                                // Out of reach after the run clip started and not already given
                                // up, or any fielder whose run clip started once
                                // setFielderGiveUpAnim was called: the chase parameter is set,
                                // root motion is restored and the fielder counts as given up.
                                if (closestFielder[i] != coreEngineInterfaceRef.CEI_GetBowlerId())
                                {
                                    fielders[closestFielder[i]].GetComponent<Animator>().SetBool("tempFielderChasing", true);
                                    closestFielderGiveupAnim[i] = true;
                                    fielders[closestFielder[i]].GetComponent<Animator>().applyRootMotion = true;
                                }
                            }
                            else if (_ballFielderDist < _tempadd && !closestFielderRunAnim[i] && !closestFielderGiveupAnim[i])
                            {
                                // Inside reach with the run clip started: the bowler, keeper and
                                // slip-stance fielders are skipped. The rest move toward the ball
                                // at fielderSpeed, are pinned to fielder height and turned to face
                                // it.
                                if (closestFielder[i] == coreEngineInterfaceRef.CEI_GetBowlerId()||
                                    closestFielder[i] == coreEngineInterfaceRef.getWKId() ||
                                    fielders[closestFielder[i]].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("alertSlip"))
                                { continue; }
                                Vector3 _fieldDir = ballPos - fielders[closestFielder[i]].transform.position;
                                fielderDirection = Vector3.Normalize(_fieldDir);
                                fielders[closestFielder[i]].transform.position = fielders[closestFielder[i]].transform.position + (fielderDirection * fielderSpeed * Time.deltaTime);
                                fielders[closestFielder[i]].transform.localPosition = new Vector3(fielders[closestFielder[i]].transform.position.x, coreEngineInterfaceRef.getFielderY(), fielders[closestFielder[i]].transform.position.z);
                                fielders[closestFielder[i]].transform.LookAt(new Vector3(ballPos.x, 0.0f, ballPos.z));
                            }
                        }
                    }
                }
                else
                if (ballCanBeCaught)
                {
                    // Catch branch. needToRun splits it into catches taken on the spot and catches
                    // after a run to firstBounceXZPos.
                    if (fielderId != -1)
                    {
                        if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
                        {
                            float _tempDist = Vector3.Distance(fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position, coreEngineInterfaceRef.getBallPhysicsScript().gameObject.transform.position);
                            PrevDist = _tempDist;
                        }


                        {
                            if (!needToRun)
                            {


                                if (doOnceStartAnim)
                                {
                                    // A bowler catch uses a fixed 0.7 s flight and the spine point
                                    // for the chosen catch as the predicted end point.
                                    if (fielderId == coreEngineInterfaceRef.CEI_GetBowlerId())
                                    {
                                        totalBallTime = 0.7f;
                                        predictedBallEndPos = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject(currentCatchAnimId).transform.position;
                                        resetPredictedBallPos = true;
                                    }
                                    // The clip starts startCatchAnimTime seconds before the
                                    // assumed flight time. For example, LOWER_CATCH with
                                    // totalBallTime 1.2 and a lead of 0.63 starts once
                                    // fieldingTimeCounter passes 0.57 s.
                                    if (fieldingTimeCounter > (totalBallTime - startCatchAnimTime[currentCatchAnimId]))
                                    {
                                        //Play Catch Anim
                                        startCatchAnim = true;
                                        doOnceStartAnim = false;
                                    }
                                }
                                float _boneBallDis = Vector3.Distance(fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position, coreEngineInterfaceRef.getBallPhysicsScript().gameObject.transform.position);
                                if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
                                {
                                    // The ball is taken when the clip passes catchAttachBallTime
                                    // or the hand bone comes within attachBallDistance, and every
                                    // other fielder then celebrates. On a no-ball or free hit the
                                    // catch becomes a fielding action. Otherwise the engine is set
                                    // to BALLCATCHOUT with OUTCATCH, the catch-out flag is set and
                                    // commentary is notified.
                                    if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= catchAttachBallTime[currentCatchAnimId]
                                        || _boneBallDis <= attachBallDistance[currentCatchAnimId])
                                    {
                                        attachBall = true;
                                        attachObj = fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject();
                               PlayCelebrateAnimAllFielders(fielderId);

                                        if (coreEngineInterfaceRef.CEI_getNoBallStatus() || coreEngineInterfaceRef.CEI_getFreeHitStatus())
                                        {
                                            noBallCatchAnimOn = true;
                                        }
                                        else
                                        {
                                            coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT);
                                            coreEngineInterfaceRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTCATCH);
                                            coreEngineInterfaceRef.CEI_setCatchOut(true);
                                            if (coreEngineInterfaceRef.myCommentaryDelegate != null)
                                            {
                                                coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.OUT_CAUGHT,0);
                                            }
                                        }
                                        ballFielded = true;
                                    }
                                }
                                // Starting the catch clip: a bowler is turned to yaw 180. One of
                                // four celebration bools is set at random, except for a keeper
                                // catch off a spin ball. Root motion drives the clip, and
                                // checkForAnimOver arms the post-catch height lerp.
                                if (startCatchAnim)
                                {

                                    if (fielderIsBowler)
                                    {
                                        fielders[fielderId].transform.rotation = Quaternion.Euler(0, 180, 0);
                                    }
                                    bool _noCheer = false;
                                    if (fielderId == coreEngineInterfaceRef.getWKId() && wicketKeeperScriptRef.isSpinBall)
                                    {
                                        _noCheer = true;
                                    }
                                    if (!_noCheer)
                                    {
                                        int _Temprand = UnityEngine.Random.Range(0, 4);
                                        if (_Temprand == 0)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_1", true);
                                        }
                                        else if (_Temprand == 1)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_3", true);
                                        }
                                        else if (_Temprand == 2)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_2", true);
                                        }
                                        else
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_4", true);
                                        }
                                    }
                                    fielders[fielderId].GetComponent<Animator>().Play(catchAnimNames[currentCatchAnimId]);
                                    fielders[fielderId].GetComponent<Animator>().applyRootMotion = true;

                                    startCatchAnim = false;
                                    checkForAnimOver = true;
                                }
                            }
                            else
                            {
                                Debug.Log("FIELDER R " + fielders[fielderId].transform.rotation.eulerAngles);

                                // Running catch: the fielder lerps from catchFeilderStartPos to
                                // firstBounceXZPos over timeToReachFielder seconds, at fielder
                                // height and facing the target. Near the end, unless he is already
                                // in the catch clip, he is placed on the point, idles and is
                                // turned back to CatchTempY.
                                if (runAnimOn)
                                {
                                    if (playOnceRunAnim)
                                    {
                                        fielders[fielderId].GetComponent<Animator>().Play("aggressive_run");
                                        fielders[fielderId].GetComponent<Animator>().applyRootMotion = false;
                                        playOnceRunAnim = false;
                                        lerpTimer = 0;
                                    }
                                    // For example, timeToReachFielder 2 s at 60 fps adds about
                                    // 0.0083 per frame, reaching 1 after 2 s.
                                    lerpTimer += Time.deltaTime / timeToReachFielder;

                                    fielders[fielderId].transform.localPosition = Vector3.Lerp(catchFeilderStartPos, firstBounceXZPos, lerpTimer);
                                    fielders[fielderId].transform.position = new Vector3(fielders[fielderId].transform.position.x, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z);
                                    fielders[fielderId].transform.LookAt(new Vector3(firstBounceXZPos.x, 0.0f, firstBounceXZPos.z));
                                    if (lerpTimer > 0.99)
                                    {
                                        if (!fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
                                        {
                                            print("in lerp Rot lookat angle" + CatchTempY);
                                            fielders[fielderId].transform.position = new Vector3(firstBounceXZPos.x, 0f, firstBounceXZPos.z);

                                            fielders[fielderId].GetComponent<Animator>().Play("Standing_Idle");
                                            fielders[fielderId].transform.rotation = Quaternion.Euler(CatchTempY);
                                            runAnimOn = false;
                                        }
                                    }
                                }
                                // Same lead-time rule as the standing catch. Starting the clip
                                // also ends the run lerp.
                                if (doOnceStartAnim && fieldingTimeCounter > (totalBallTime - startCatchAnimTime[currentCatchAnimId]))
                                {
                                    print("in start catch anim " + totalBallTime + " " + startCatchAnimTime[currentCatchAnimId] + " " + fieldingTimeCounter + " " + CatchTempY);
                                    startCatchAnim = true;
                                    doOnceStartAnim = false;
                                    runAnimOn = false;
                                }
                                float _boneBallDis = Vector3.Distance(fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position, coreEngineInterfaceRef.getBallPhysicsScript().gameObject.transform.position);

                                if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(catchAnimNames[currentCatchAnimId]))
                                {
                                    if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= catchAttachBallTime[currentCatchAnimId]
                                        || _boneBallDis <= attachBallDistance[currentCatchAnimId])
                                    {
                                        attachBall = true;
                                        attachObj = fielders[fielderId].GetComponent<GetFielderHandBone>().GetBonePositionObject();
                              PlayCelebrateAnimAllFielders(fielderId);
                                        if (coreEngineInterfaceRef.CEI_getNoBallStatus() || coreEngineInterfaceRef.CEI_getFreeHitStatus())
                                        {
                                            noBallCatchAnimOn = true;
                                        }
                                        else
                                        {
                                            coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT);
                                            coreEngineInterfaceRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTCATCH);
                                            coreEngineInterfaceRef.CEI_setCatchOut(true);
                                            if (coreEngineInterfaceRef.myCommentaryDelegate != null)
                                            {
                                                coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.OUT_CAUGHT,0);
                                            }
                                        }
                                        ballFielded = true;
                                    }
                                }
                                // Same start as the standing catch, but the saved rotation
                                // CatchTempY is reapplied after the clip is played.
                                if (startCatchAnim)
                                {
                                    Debug.Log("CATCH " + fielderId + " " + coreEngineInterfaceRef.getWKId() + " " + wicketKeeperScriptRef.isSpinBall);
                                    bool _noCheer = false;
                                    if (fielderId == coreEngineInterfaceRef.getWKId() && wicketKeeperScriptRef.isSpinBall)
                                    {
                                        _noCheer = true;
                                    }
                                    if (!_noCheer)
                                    {
                                        int _Temprand = UnityEngine.Random.Range(0, 4);
                                        if (_Temprand == 0)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_1", true);
                                        }
                                        else if (_Temprand == 1)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_3", true);
                                        }
                                        else if (_Temprand == 2)
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_2", true);
                                        }
                                        else
                                        {
                                            fielders[fielderId].GetComponent<Animator>().SetBool("celebration_4", true);
                                        }
                                    }
                                    fielders[fielderId].GetComponent<Animator>().Play(catchAnimNames[currentCatchAnimId]);
                                    fielders[fielderId].GetComponent<Animator>().applyRootMotion = true;
                                    checkForAnimOver = true;
                                    startCatchAnim = false;

                                    fielders[fielderId].transform.rotation = Quaternion.Euler(CatchTempY);
                                    Debug.Log("FIELDER ROT " + fielders[fielderId].transform.rotation.eulerAngles);
                                }
                            }
                        }
                    }
                }
                else if (fielderId != -1)
                {
                    // The ball passed 81 from centre before it was gathered. It becomes a four
                    // unless a six is already flagged, the fielder returns to alert and fielding
                    // stops for this shot. checkFourOnce limits this to once per delivery.
                    if (_ballDistFromCentre > 81 && checkFourOnce)
                    {
                        checkFourOnce = false;
                        if (isSixOn)
                        {
                        }
                        else if (!isFourOn)
                        {
                            isFourOn = true;
                            coreEngineInterfaceRef.CEI_setIsFour(isFourOn);
                        }


                        fielders[fielderId].GetComponent<Animator>().Play("alert");
                        fieldingOn = false;
                        return;
                    }

                    // Approach slide: while animIsOn, the fielder is pushed toward the ball until
                    // the end point of his clip is within 0.3 of it. Speeds are 15 per second for
                    // a cut-off, 4 for the knee-touch and underarm_01 clips, 10 for overarm and 7
                    // for the rest. A bowler-fielder with newVelocity.x other than 100 ends the
                    // slide.
                    if (animIsOn)
                    {
                        float tempRan = Vector3.Distance(fielders[fielderId].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(fieldingAnimId).transform.position, ballPos);
                        if (fielderIsBowler && newVelocity.x != 100)
                        {
                            animIsOn = false;

                        }
                        if (tempRan > 0.3f)
                        {
                            Vector3 _fieldDir = new Vector3(ballPos.x, ballPos.y, ballPos.z)
                                - fielders[fielderId].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(fieldingAnimId).transform.position;
                            fielderDirection = Vector3.Normalize(_fieldDir);
                            if (fieldCrossAtBoundary)
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 15f * Time.deltaTime;
                            }
                            else
                            if (fieldingAnimId == FIELDINGANIM_UNDERARM_01 || fieldingAnimId == FIELDINGANIM_UNDERARM_01_LEFTY)
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 4f * Time.deltaTime;
                            }
                            else if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND || fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY)
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 4f * Time.deltaTime;
                            }
                            else if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 10f * Time.deltaTime;
                            }
                            else if (fieldingAnimId == FIELDINGANIM_UNDERARM_FLICK)
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 7f * Time.deltaTime;
                            }
                            else
                            {
                                fielders[fielderId].transform.localPosition += fielderDirection * 7f * Time.deltaTime;
                            }

                            fielders[fielderId].transform.localPosition = new Vector3(fielders[fielderId].transform.localPosition.x, coreEngineInterfaceRef.getFielderY(),
                                                                                    fielders[fielderId].transform.localPosition.z);


                        }
                        else
                        {
                            animIsOn = false;
                        }
                    }
                    fielderDistWithBall = Vector3.Distance(fielders[fielderId].transform.localPosition, ballPos);
                    float tempAdd = 5.0f;
                    float tempAddLower = 0.5f;
                    float tempAddGround = 1.0f;
                    float tempAddFAGanim = 2.0f;
                    if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                    {
                        tempAdd = 0.0f;
                        tempAddLower = 0.5f;
                    }

                    if (fieldingAnimId == FIELDINGANIM_UNDERARM_FLICK)
                    {
                        tempAdd = 0.0f;
                        tempAddLower = 0.5f;
                    }
                    if (fieldingAnimId == FIELDINGANIM_CHASE_N_THROW_BACK)
                    {
                        tempAdd = 0.0f;
                        tempAddLower = 0.5f;
                    }
                    if (fieldingAnimId == FIELDINGANIM_GROUND_COLLECT)
                    {

                        tempAdd = 5.0f;
                    }
                    if (fieldingAnimId == FIELDINGANIM_CHASE_SLIDE_COLLECT)
                    {
                        tempAdd = 0.0f;
                        tempAddLower = 0.5f;
                    }
                    if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND)
                    {
                        tempAdd = 0.0f;
                    }
                    if (fieldingAnimId == FIELDINGANIM_UNDERARM_01)
                    {
                        tempAdd = 0.0f;
                    }

                    // When FixedUpdate raises startAnim, the chosen pickup clip plays once from
                    // its own normalized start offset, the commentary hook gets the animation id,
                    // and the throw branch takes over on the next frame.
                    if (startAnim)
                    {
                        animIsOn = true;
                        startAnim = false;
                        Debug.Log("fieldingAnimId " + fieldingAnimId +" "+ballVelocityWhenBallInHand.magnitude
                            +"ballVelocity "+ballVelocity+"mag "+ballVelocity.magnitude);
                        dontTriggerRun = true;
                        // Overarm starts later in the clip when the meeting threshold is smaller:
                        // 0.313 under 1, 0.293 under 1.5 and 0.283 otherwise. A boundary cut-off
                        // overrides this with 0.27.
                        if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                        {
                            if (minDistWithBallToField < 1.0f)
                            {
                                fielders[fielderId].GetComponent<Animator>().Play("overarm_throw", 0, 0.313f);
                            }
                            else if (minDistWithBallToField < 1.5f)
                            {
                                fielders[fielderId].GetComponent<Animator>().Play("overarm_throw", 0, 0.293f);
                            }
                            else
                            {
                                fielders[fielderId].GetComponent<Animator>().Play("overarm_throw", 0, 0.283f);
                            }

                            if (fieldCrossAtBoundary)
                            {
                                fielders[fielderId].GetComponent<Animator>().Play("overarm_throw", 0, 0.27f);
                            }
                        }
                        if (fieldingAnimId == FIELDINGANIM_UNDERARM_FLICK)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("underarm_flick", 0, 0.38f);
                        }
                        if (fieldingAnimId == FIELDINGANIM_CHASE_N_THROW_BACK)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("chase_&_throw_back", 0, 0.17f);
                        }
                        if (fieldingAnimId == FIELDINGANIM_GROUND_COLLECT)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("ground_collect", 0, 0.1f);

                        }
                        if (fieldingAnimId == FIELDINGANIM_CHASE_SLIDE_COLLECT)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("chase_&_slide_collect_T2", 0, 0.19f);
                        }
                        if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("throw_knee_touch_ground_2");
                        }
                        if (fieldingAnimId == FIELDINGANIM_UNDERARM_01)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("underarm_flick_01");
                        }

                        if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("throw_knee_touch_ground_2_mirror");
                        }
                        if (fieldingAnimId == FIELDINGANIM_UNDERARM_01_LEFTY)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("underarm_flick_01_mirror");
                        }
                        if (fieldingAnimId == FIELDINGANIM_L_LONG_BARRIER)
                        {
                            fielders[fielderId].GetComponent<Animator>().Play("l_long_barrier", 0, 0.28f);
                        }

                        if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                        {
                            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_ANIM,fieldingAnimId);
                        }
                        throwAnimOn = true;
                        doOnceThrowAnim = false;

                        runAnimOn = false;
                        fielders[fielderId].GetComponent<Animator>().applyRootMotion = true;
                    }

                }
            }
            // On a boundary the camera follows the first listed chaser; otherwise it follows the
            // chosen fielder, along with the fielding flags and his distance to the ball.
            float _dist1 = 0;
            if (fielderId != -1 || isSixOn || isFourOn)
            {
                if (isSixOn || isFourOn)
                {
                    if (closestFielder[0] != -1)
                    {
                        _dist1 = Vector3.Distance(fielders[closestFielder[0]].transform.position, ballPos);
                        coreCameraObj.GetComponent<CoreCameraScript>().setFielderPos(fielders[closestFielder[0]].transform.position, ballCanBeCaught, ballFielded, _dist1, isSixOn, isFourOn,currentCatchAnimId);
                    }
                }
                else
                {
                    _dist1 = Vector3.Distance(fielders[fielderId].transform.position, ballPos);
                    coreCameraObj.GetComponent<CoreCameraScript>().setFielderPos(fielders[fielderId].transform.position, ballCanBeCaught, ballFielded, _dist1, isSixOn, isFourOn,currentCatchAnimId);
                }
            }       
        }
    }

    public int getFielderId()
    {
        return fielderId;
    }

    /// <summary>
    /// True when the point projects within the screen, allowing 20 pixels past the left and bottom
    /// edges and 10 past the top.
    /// </summary>
    private bool isObjectInScreen(Vector3 objectPos)
    {
        Vector3 _screenPos = Camera.main.WorldToScreenPoint(objectPos);
        bool _onScreen = false;
        if (_screenPos.x >= -20 && _screenPos.x <= Screen.width && _screenPos.y >= -20 && _screenPos.y <= Screen.height + 10)
        {
            _onScreen = true;
        }
        return _onScreen;
    }
    /// <summary>
    /// Runs the timed part of a pickup at fixed steps. It advances fieldingTimeCounter while
    /// fielding, and for a plain pickup (no catch, boundary or no-ball catch) moves the chosen
    /// fielder along his run lerp and raises startAnim when he is close enough. Unlike Update, it
    /// stops only on pause.
    /// </summary>
    void FixedUpdate()
    {
       if (coreEngineInterfaceRef.CEI_getPauseStatus())
        {
            return;
        }

        if (fieldingOn)
        {
            fieldingTimeCounter += Time.deltaTime;
            // The ball's distance from centre on the ground plane. Under 1.5, the long-barrier
            // pickup starts early.
            float tempRan = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(ballPos.x, 0, ballPos.z));
            
            if (noBallCatchAnimOn)
            {

            }
            else
            {
                if (!ballFielded)
                {
                    if (isFourOn || isSixOn)
                    {

                    }
                    else
                    {

                        if (ballCanBeCaught)
                        {

                        }
                        else
                        {

                            if (fielderId != -1)
                            {
                                

                                // Knee-touch or flick pickup with no run. The clip starts a fixed
                                // lead before the simulated meeting time: 1.5 s for knee-touch and
                                // 1.16 s for underarm_01. For example, a meeting at 2.4 s with a
                                // knee-touch starts the clip after 0.9 s.
                                if (fieldKneeOrFlick)
                                {
                                    if(FIELDFLICKON)
                                    {
                                                                             
                                    runAnimOn = false;
                                    float _addDist = 0;
                                    if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND ||
                                        fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY)
                                    {
                                        _addDist = 1.5f; 
                                    }
                                    if (fieldingAnimId == FIELDINGANIM_UNDERARM_01 ||
                                            fieldingAnimId == FIELDINGANIM_UNDERARM_01_LEFTY)
                                    {
                                        _addDist = 1.16f;
                                    }

                                    if (fieldingTimeCounter > timeRequiredToField - _addDist)
                                    {
                                        startAnim = true;
                                        fieldKneeOrFlick = false;
                                    }
                                    }
                                }
                                else
                                if (runAnimOn)
                                {
                                    float tempadd = 0f;
                                    if (fieldingTimeCounter > tempadd)
                                    {
                                        float timenear = 0.99f;
                                        // Long barrier: the lerp spans timeRequiredToField seconds
                                        // and the clip starts at 85% of the way. The method
                                        // returns here, before the generic path.
                                        if (fieldingAnimId == FIELDINGANIM_L_LONG_BARRIER)
                                        {
                                            timenear = 0.85f;
                                            float _tempftimeaddBarrier = (Time.deltaTime / (timeRequiredToField * 1.0f));
                                            Debug.Log(_tempftimeaddBarrier);
                                            lerpTimer += _tempftimeaddBarrier;
                                            fielders[fielderId].transform.localPosition = Vector3.Lerp(calculationPosition, fielderEndPos, lerpTimer);
                                            if (lerpTimer >= timenear || tempRan < 1.5f)
                                            {
                                                startAnim = true;
                                                runAnimOn = false;
                                            }
                                            fielders[fielderId].transform.localPosition = new Vector3(fielders[fielderId].transform.localPosition.x, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.localPosition.z);
                                            fielders[fielderId].transform.LookAt(new Vector3(newFielderEndPos.x, 0.0f, newFielderEndPos.z));
                                            return;
                                        }

                                        // Chase-and-throw-back scales the lerp time by 0.83 when
                                        // fielderEndPos has positive x and z, by 0.89 when x is
                                        // negative, and by 1 otherwise. For example, a 3 s meeting
                                        // scaled by 0.89 completes in 2.67 s.
                                        float tempLerpAdjust = 1;
                                        if (fieldingAnimId == FIELDINGANIM_CHASE_N_THROW_BACK)
                                        {
                                            if (fielderEndPos.x > 0 && fielderEndPos.z > 0)
                                            {

                                                tempLerpAdjust = 0.83f;
                                            }
                                            else if (fielderEndPos.x < 0 && fielderEndPos.z > 0)
                                            {
                                                tempLerpAdjust = 0.89f;
                                            }
                                            else if (fielderEndPos.x < 0 && fielderEndPos.z < 0)
                                            {
                                                tempLerpAdjust = 0.89f;
                                            }
                                        }
                                        // Each step adds deltaTime over the scaled time, so
                                        // lerpTimer reaches 1 just as that time elapses.
                                        float _tempftimeadd = (Time.deltaTime / ((timeRequiredToField - tempadd) * tempLerpAdjust));
                                        lerpTimer += _tempftimeadd;
                                        fielders[fielderId].transform.localPosition = Vector3.Lerp(calculationPosition, fielderEndPos, lerpTimer);
                                        // Chase-slide starts at 0.88 of the way when x is negative
                                        // and z positive, and at 0.92 otherwise. A further 0.15 is
                                        // taken off when the in-hand speed is over 10, then 0.2
                                        // when it is over 20, else 0.1. For example, speed 25
                                        // gives 0.92 - 0.15 - 0.2 = 0.57, and speed 5 gives 0.82.
                                        if (fieldingAnimId == FIELDINGANIM_CHASE_SLIDE_COLLECT)
                                        {
                                            timenear = 0.92f;

                                            if (fielderEndPos.x > 0 && fielderEndPos.z > 0)
                                            {
                                                timenear = 0.92f;

                                            }
                                            else if (fielderEndPos.x < 0 && fielderEndPos.z > 0)
                                            {
                                                timenear = 0.88f;
                                            }
                                            else if (fielderEndPos.x < 0 && fielderEndPos.z < 0)
                                            {
                                                timenear = 0.92f;
                                            }
                                            else if (fielderEndPos.x > 0 && fielderEndPos.z < 0)
                                            {
                                                timenear = 0.92f;
                                            }
                                            if (ballVelocityWhenBallInHand.magnitude > 10)
                                            {
                                                timenear -= 0.15f;
                                            }
                                            if (ballVelocityWhenBallInHand.magnitude > 20)
                                            {
                                                timenear -= 0.2f;
                                            }
                                            else
                                            {
                                                timenear -= 0.1f;
                                            }
                                        }
                                        if (fieldingAnimId == FIELDINGANIM_L_LONG_BARRIER)
                                        {
                                            timenear = 0.85f;
                                        }
                                        if (fieldingAnimId == FIELDINGANIM_UNDERARM_01)
                                        {
                                            timenear = 0.90f;
                                        }
                                        if (fieldingAnimId == FIELDINGANIM_KNEE_TOUCH_GROUND)
                                        {
                                            timenear = 0.90f;
                                        }

                                        // Underarm flick starts at 0.92 below speed 15, 0.875
                                        // below 23 and 0.85 above that. A ball stopping inside x
                                        // ±4 and z ±12 uses 0.88 instead.
                                        if (fieldingAnimId == FIELDINGANIM_UNDERARM_FLICK)
                                        {
                                            if (ballVelocityWhenBallInHand.magnitude < 15.0f)
                                            {
                                                timenear = 0.92f;
                                            }
                                            else if (ballVelocityWhenBallInHand.magnitude < 23.0f)
                                            {
                                                timenear = 0.875f;
                                            }
                                            else
                                            {
                                                timenear = 0.85f;
                                            }
                                            if (ballEndPos.x < 4 && ballEndPos.x > -4 && ballEndPos.z < 12 && ballEndPos.z > -12)
                                            {
                                                timenear = 0.88f;
                                            }
                                        }
                                        // Overarm uses the shot's launch speed rather than the
                                        // in-hand speed: 0.92 below 15 and 0.88 otherwise, or on a
                                        // cut-off.
                                        if (fieldingAnimId == FIELDINGANIM_OVERARM_THROW)
                                        {
                                            timenear = 0.90f;

                                            if (ballVelocity.magnitude < 15.0f)
                                            {
                                                timenear = 0.92f;
                                            }
                                            else
                                            {
                                                timenear = 0.88f;
                                            }
                                            if (fieldCrossAtBoundary)
                                            {
                                                timenear = 0.88f;
                                            }
                                        }
                                        // A boundary cut-off also starts its clip once the fielder
                                        // is within 10 of the ball.
                                        bool _distCut = false;
                                        if (fieldCrossAtBoundary)
                                        {


                                            float _dist = Vector3.Distance(fielders[fielderId].transform.localPosition, ballPos);
                                            float _distCutVal = 10.0f;
                                            if (_dist < _distCutVal)
                                            {
                                                Debug.Log("DIST CUT " + _distCutVal);
                                                _distCut = true;
                                            }

                                        }
                                        if (lerpTimer >= timenear || _distCut)
                                        {
                                            Debug.Log("Lerp " + lerpTimer + " " + timenear);
                                            startAnim = true;
                                            runAnimOn = false;
                                        }

                                        fielders[fielderId].transform.localPosition = new Vector3(fielders[fielderId].transform.localPosition.x, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.localPosition.z);
                                        // A cut-off faces its intercept point; other pickups face
                                        // newFielderEndPos.
                                        if (fieldCrossAtBoundary)
                                        {
                                            fielders[fielderId].transform.LookAt(new Vector3(fielderEndPos.x, 0.0f, fielderEndPos.z));
                                        }
                                        else
                                        {
                                            fielders[fielderId].transform.LookAt(new Vector3(newFielderEndPos.x, 0.0f, newFielderEndPos.z));
                                        }


                                        // First run step: root motion is turned off so the lerp
                                        // controls position, the run clip plays and lerpTimer
                                        // restarts at 0. A bowler-fielder with newVelocity.x other
                                        // than 100 goes straight to the pickup.
                                        if (playOnceRunAnim)
                                        {
                                            
                                            if(fielderIsBowler && newVelocity.x !=100)
                                            {
                                                startAnim=true;
                                                runAnimOn = false;
                                            }
                                            fielders[fielderId].GetComponent<Animator>().applyRootMotion = false;
                                            fielders[fielderId].GetComponent<Animator>().Play("aggressive_run");
                                            playOnceRunAnim = false;
                                            lerpTimer = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true, with boundryCatchAnimId set, for the first fielder in index order who is more
    /// than 70 from centre and within 15 of the point that SwipeAngle selects. The 45-degree
    /// sectors map to eight points; for example, 0 to 45 gives (24, 0, 52) and 45 to 90 gives (53,
    /// 0, 22), and negative angles mirror x. An angle in no sector, such as exactly -180, leaves
    /// the point at the origin.
    /// </summary>
    bool CheckForBoundaryCatchAnim()
    {
        distArrayForAnim = new float[FIELD_SETTINGS_FAST4];
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            float _fieldDist = Vector3.Distance(new Vector3(0, 0, 0), fielders[i].transform.position);

            if (_fieldDist > 70)
            {
                Vector3 _checkPos = Vector3.zero;
                if (SwipeAngle >= 0 && SwipeAngle <= 45)
                {
                    _checkPos = new Vector3(24, 0, 52);
                }
                if (SwipeAngle > 45 && SwipeAngle <= 90)
                {
                    _checkPos = new Vector3(53, 0, 22);
                }
                if (SwipeAngle > 90 && SwipeAngle <= 135)
                {
                    _checkPos = new Vector3(53, 0, -22);
                }
                if (SwipeAngle > 135 && SwipeAngle <= 180)
                {
                    _checkPos = new Vector3(24, 0, -52);
                }
                if (SwipeAngle > -180 && SwipeAngle <= -135)
                {
                    _checkPos = new Vector3(-24, 0, -52);
                }
                if (SwipeAngle > -135 && SwipeAngle <= -90)
                {
                    _checkPos = new Vector3(-53, 0, -22);
                }
                if (SwipeAngle > -90 && SwipeAngle <= -45)
                {
                    _checkPos = new Vector3(-53, 0, 22);
                }
                if (SwipeAngle > -45 && SwipeAngle < 0)
                {
                    _checkPos = new Vector3(-24, 0, 52);
                }
                float _distFromPoint = Vector3.Distance(_checkPos, fielders[i].transform.position);
                if (_distFromPoint < 15)
                {
                    print("checkPointFielderDis" + _distFromPoint);
                    boundryCatchAnimId = i;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the non-bowler, non-keeper fielder nearest the SwipeAngle point, using the same
    /// sector mapping as CheckForBoundaryCatchAnim. Because the comparison is &lt;=, ties go to the
    /// later index; -1 means no fielder qualified.
    /// </summary>
    int CheckForForceCatch()
    {
        fielderDist = Mathf.Infinity;
        catchFielderId = -1;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            if (i == coreEngineInterfaceRef.CEI_GetBowlerId() || i == coreEngineInterfaceRef.getWKId())
            { continue; }

            Vector3 _checkPos = Vector3.zero;
            if (SwipeAngle >= 0 && SwipeAngle <= 45)
            {
                _checkPos = new Vector3(24, 0, 52);
            }
            if (SwipeAngle > 45 && SwipeAngle <= 90)
            {
                _checkPos = new Vector3(53, 0, 22);
            }
            if (SwipeAngle > 90 && SwipeAngle <= 135)
            {
                _checkPos = new Vector3(53, 0, -22);
            }
            if (SwipeAngle > 135 && SwipeAngle <= 180)
            {
                _checkPos = new Vector3(24, 0, -52);
            }
            if (SwipeAngle > -180 && SwipeAngle <= -135)
            {
                _checkPos = new Vector3(-24, 0, -52);
            }
            if (SwipeAngle > -135 && SwipeAngle <= -90)
            {
                _checkPos = new Vector3(-53, 0, -22);
            }
            if (SwipeAngle > -90 && SwipeAngle <= -45)
            {
                _checkPos = new Vector3(-53, 0, 22);
            }
            if (SwipeAngle > -45 && SwipeAngle < 0)
            {
                _checkPos = new Vector3(-24, 0, 52);
            }
            float _distFromPoint = Vector3.Distance(_checkPos, fielders[i].transform.position);

            if (_distFromPoint <= fielderDist)
            {
                print("checkPointFielderDis" + _distFromPoint);
                fielderDist = _distFromPoint;
                catchFielderId = i;
            }
        }
        print("catchFielderId " + catchFielderId);

        return catchFielderId;
    }

    /// <summary>
    /// Makes boundary chasers give up and clears the replay-catch flag, so the next replay does not
    /// restore a catch.
    /// </summary>
    public void setFielderGiveUpAnim()
    {
        playOnceSlideSaveAnim = false;
        givenUp = true;
        isReplayCatchOn = false;
    }

    /// <summary>
    /// Stores each fielder's areaArray cell. The bounds are strict, so a fielder on a cell edge or
    /// outside every cell keeps 0, the same value as cell 0.
    /// </summary>
    void fielderInArea()
    {
        fielderAreaArray = new int[FIELD_SETTINGS_FAST4];
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            for (int j = 0; j < FIELD_SETTINGS_POWERPLAYLEG1; j++)
            {

                if (fielders[i].transform.position.x < areaArray[j, 0])
                {
                    if (fielders[i].transform.position.x > areaArray[j, 2])
                    {
                        if (fielders[i].transform.position.z > areaArray[j, 1])
                        {
                            if (fielders[i].transform.position.z < areaArray[j, 3])
                            {
                                fielderAreaArray[i] = j;
                            }
                        }
                    }
                }

            }
        }


    }
    /// <summary>
    /// Chooses who fields a ground ball after a shot; practice mode skips it entirely. It clears
    /// flags, replays a previous four directly, saves positions for replay, calls
    /// CalculateCatchParameters and returns on a catch or six. Otherwise it simulates the ball
    /// against a straight run by every fielder, keeps the earliest allowed meeting, then picks the
    /// pickup animation and end point, or declares a four and lists the chasers.
    /// </summary>
    public void CalculateFielderId()
    {
        if (coreEngineInterfaceRef.GetCoreBatting()._IsPractice)
            return;

        fieldKneeOrFlick = false;
        fieldCrossAtBoundary = false;
        fielderInArea();
        fielderIsBowler = false;
        fielderIsWicketKeeper = false;

        incrementAngle = false;
        animIsOn = false;

        // Replaying a delivery that was a four: the chase state is restored and no simulation
        // runs.
        if (coreEngineInterfaceRef.CEI_IsReplayOn() && prevDeliveryFour)
        {
            isFourOn = true;
            prevDeliveryFour = false;
            doOnceFielding = true;
            fieldingOn = true;
            doOnceThrowAnim = true;
            for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
            {
                closestFielderRunAnim[i] = true;
                closestFielderGiveupAnim[i] = false;
                closestFielderDiveAnim[i] = false;
            }
            return;
        }
        prevDeliveryFour = false;
        prevDeliverySixOn = false;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            if (i != coreEngineInterfaceRef.CEI_GetBowlerId() && i != coreEngineInterfaceRef.getWKId())
            {
                PrevFielderPos[i] = fielders[i].transform.position;

            }
            Vector3 _CheckPointAngle = Vector3.Normalize((new Vector3(fielders[i].transform.position.x, 0, fielders[i].transform.position.z)
                - new Vector3(0, 0, -12)));
            float _Angle = Vector3.Dot(_CheckPointAngle, ballDirection);
            float _angle = (Mathf.Acos((_Angle / _CheckPointAngle.magnitude) * ballDirection.magnitude)) * Mathf.Rad2Deg;
            Debug.Log("i " + i + "ang " + _angle + "ballDirection " + ballDirection + "pos " + fielders[i].transform.position);
        }
        CalculateCatchParameters();
        if (ballCanBeCaught || isSixOn)
        {
            return;
        }

        // Marks every slot as having no landing distance yet.
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            if (firstBounceXZDist == null)
            {
                firstBounceXZDist = new float[FIELD_SETTINGS_FAST4];
            }
            firstBounceXZDist[i] = 1000f;
        }
        ballPos = ballInitialPos;
        Vector3 _ballVelocity = ballVelocity;
        Vector3 _fielderPos;
        Vector3 _fieldDir = Vector3.zero;
        Vector3 _fieldDirNormalized = Vector3.zero;
        //Minimum time to reach that point
        //If Ball time is very less for all then dive
        //If ball time is lil bigger - he is behind the needed pos and needs to run back more
        minTime = 100f;
        // Resets the best time, chosen fielder and meeting threshold before the search over all
        // fielders.
        fielderId = -1;
        timeRequiredToField = 100f;
        minDistWithBallToField = 1.0f;
        string _fieldPosName = "aaa";
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {

            _timeExitCtr = 0f;
            _fielderDistWithBall = 100f;
            // The runner starts from the spine bone's XZ at fielderY. _tempobj1 takes the
            // fielder's pose and keeps facing the simulated ball.
            _fielderPos = new Vector3(fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.x, fielderY, fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.z);
            _fielderPos = new Vector3(_fielderPos.x, fielderY, _fielderPos.z);

            _tempobj1.transform.position = fielders[i].transform.position;
            _tempobj1.transform.rotation = fielders[i].transform.rotation;

            ballPos = ballInitialPos;
            _ballVelocity = ballVelocity;

            _fieldDir = ballPos - _fielderPos;

            _fieldDirNormalized = Vector3.Normalize(_fieldDir);
            bool _allowEntry = false;
            bool _crossAtBoundary = false;

            float _targetYCheck = ballPos.y;
            firstBounce = false;
            nextBounce = false;
            stopXPlus = false; stopXMinus = false; stopZPlus = false; stopZMinus = false;
            //here wait for the bounce 

            float _deltaTimeD = 0;
            UnityEngine.Vector3 _kneePosFO = fielders[i].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(FIELDINGANIM_KNEE_TOUCH_GROUND).transform.position;
            UnityEngine.Vector3 _flickPosFO = fielders[i].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(FIELDINGANIM_UNDERARM_01).transform.position;
             UnityEngine.Vector3 _kneePosLeftyFO = fielders[i].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY).transform.position;
            UnityEngine.Vector3 _flickPosLeftyFO = fielders[i].GetComponent<GetFielderHandBone>().GetFieldingAnimEndPos(FIELDINGANIM_UNDERARM_01_LEFTY).transform.position;
             
            float _kneeTimeFO = 100;
            float distThresholdWhile = 1;

            // Fielders more than 45 from centre meet the ball at 2 units instead of 1.
            float tempBoundDist=Vector3.Distance(_fielderPos,new Vector3(0,0,0));
            if(tempBoundDist > 45)
            {
                distThresholdWhile=2;
            }
            // With the flick search on, once any fielder has a knee or flick match, later fielders
            // are skipped.
            if (FIELDFLICKON)
            {
                if (_fieldPosName != "aaa")
                {
                    continue;
                }
                Debug.Log("POs " + i + " " + _kneePosFO + " " + _flickPosFO + " " + _kneePosLeftyFO + " " + _flickPosLeftyFO);
            }
            // Steps the ball and a runner heading straight at it until they are within the
            // threshold or 30 simulated seconds pass. The step is 3 frames when they are more than
            // 10 apart, 1 frame over 1, half a frame over 0.5 and a quarter frame below that.
            // Steps are multiples of the current Time.deltaTime, so results depend on the frame
            // time when this runs.
            while (_fielderDistWithBall > distThresholdWhile&&_timeExitCtr<30)
            {
                _targetYCheck = _fielderDistWithBall;
                if (_fielderDistWithBall > 10f)
                {
                    _deltaTimeD = Time.deltaTime * 3;
                }
                else if (_fielderDistWithBall > 1f)
                {
                    _deltaTimeD = Time.deltaTime;
                }
                else if (_fielderDistWithBall > 0.5)
                {
                    _deltaTimeD = Time.deltaTime * 0.5f;
                }
                else if (_fielderDistWithBall > 0.0f)
                {
                    _deltaTimeD = Time.deltaTime * .25f;
                }
                _timeExitCtr += _deltaTimeD;
                _fieldDir = new Vector3(ballPos.x, 0, ballPos.z) - _fielderPos;

                _fieldDirNormalized = Vector3.Normalize(_fieldDir);

                _fielderPos = _fielderPos + (_fieldDirNormalized * fielderSpeed * _deltaTimeD);

                _fielderPos = new Vector3(_fielderPos.x, 0, _fielderPos.z);
                //Simulate the ball physics here
                if (_ballVelocity.x > 0 && ballDirection.x > 0 && !stopXPlus)
                {
                    // Damping reduces each horizontal velocity component by CEI_getDampFactpr()
                    // times the matching ballDirection component per second, until it crosses zero
                    // and the stop flag latches. For example, damping 5, a direction x of 0.6 and
                    // a velocity x of 12 lose 3 per second and stop after 4 s.
                    _ballVelocity -= new Vector3(_deltaTimeD * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.x, 0, 0);
                    if (_ballVelocity.x < 0)
                    {
                        stopXPlus = true;
                    }
                }
                if (_ballVelocity.z > 0 && ballDirection.z > 0 && !stopZPlus)
                {
                    _ballVelocity -= new Vector3(0, 0, _deltaTimeD * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.z);
                    if (_ballVelocity.z < 0)
                    {
                        stopZPlus = true;
                    }
                }



                if (_ballVelocity.x < 0 && ballDirection.x < 0 && !stopXMinus)
                {
                    _ballVelocity += new Vector3(-_deltaTimeD * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.x, 0, 0);
                    if (_ballVelocity.x > 0)
                    {
                        stopXMinus = true;
                    }
                }
                if (_ballVelocity.z < 0 && ballDirection.z < 0 && !stopZMinus)
                {
                    _ballVelocity += new Vector3(0, 0, -_deltaTimeD * coreEngineInterfaceRef.CEI_getDampFactpr()*ballDirection.z);
                    if (_ballVelocity.z > 0)
                    {
                        stopZMinus = true;
                    }
                }

                // Gravity acts on y. Position then advances by the new velocity over the step.
                _ballVelocity += Physics.gravity * _deltaTimeD;
                ballPos = ballPos + (_ballVelocity * _deltaTimeD);

                _fielderDistWithBall = Vector3.Distance(_fielderPos, new Vector3(ballPos.x, 0, ballPos.z));
                // Knee, flick, lefty flick and lefty knee end points are checked in that order. A
                // ball passing within flickFieldDist of one records its name and time, and later
                // matches overwrite earlier ones.
                if (FIELDFLICKON)
                {
                    if (!ballCanBeCaught)
                    {
                        float _DistWithFieldPos = Vector3.Distance(_kneePosFO, new Vector3(ballPos.x, 0, ballPos.z));
                        if (_DistWithFieldPos < 5)
                        {
                            Debug.Log("_DistWithFieldPos " + _DistWithFieldPos);
                        }
                        if (_DistWithFieldPos < flickFieldDist)
                        {
                            Debug.Log("KNEE " + i + " " + _DistWithFieldPos + "Time " + _timeExitCtr +"_kneeAnimPos "+_kneePosFO);
                            _fieldPosName = "kneetouch";
                            _kneeTimeFO = _timeExitCtr;
                        }
                        _DistWithFieldPos = Vector3.Distance(_flickPosFO, new Vector3(ballPos.x, 0, ballPos.z));
                        if (_DistWithFieldPos < 5)
                        {
                            Debug.Log("_DistWithFieldPos " + _DistWithFieldPos);
                        }
                        if (_DistWithFieldPos < flickFieldDist)
                        {
                            Debug.Log("KNEE " + i + " " + _DistWithFieldPos + "Time " + _timeExitCtr +"_underArmFlick01Pos "+_flickPosFO);
                            _fieldPosName = "flick01";
                            _kneeTimeFO = _timeExitCtr;
                        }
                        _DistWithFieldPos = Vector3.Distance(_flickPosLeftyFO, new Vector3(ballPos.x, 0, ballPos.z));
                        if (_DistWithFieldPos < 5)
                        {
                            Debug.Log("_DistWithFieldPos " + _DistWithFieldPos);
                        }
                        if (_DistWithFieldPos < flickFieldDist)
                        {
                            Debug.Log("KNEE " + i + " " + _DistWithFieldPos + "Time " + _timeExitCtr +"_underArmFlick01PosLeft "+_flickPosLeftyFO);
                            _fieldPosName = "flick01lefty";
                            _kneeTimeFO = _timeExitCtr;
                        }
                       
                        _DistWithFieldPos = Vector3.Distance(_kneePosLeftyFO, new Vector3(ballPos.x, 0, ballPos.z));
                        if (_DistWithFieldPos < 5)
                        {
                            Debug.Log("_DistWithFieldPos " + _DistWithFieldPos);
                        }
                        if (_DistWithFieldPos < flickFieldDist)
                        {
                            Debug.Log("KNEE " + i + " " + _DistWithFieldPos + "Time " + _timeExitCtr +"_kneeAnimPosLeft "+_kneePosLeftyFO);
                            _fieldPosName = "kneetouchlefty";
                            _kneeTimeFO = _timeExitCtr;
                        }

                    }
                }

                _tempobj1.transform.LookAt(new Vector3(ballPos.x, 0.0f, ballPos.z));
                // Landing sends vertical speed back up at 1/2.83 of its size, so a landing at
                // -14.15 leaves at 5. The first landing also records this fielder's distance from
                // the ball.
                if (!firstBounce && ballPos.y < 0)
                {
                    firstBounce = true;
                    float temppos;
                    if (_ballVelocity.y < 0)
                    {
                        temppos = -_ballVelocity.y / 2.83f;
                    }
                    else
                    {
                        temppos = _ballVelocity.y / 2.83f;
                    }
                    _ballVelocity = new Vector3(_ballVelocity.x, temppos, _ballVelocity.z);
                    firstBounceXZDist[i] = _fielderDistWithBall;
                }
                else
                    if (ballPos.y < 0)
                {
                    nextBounce = true;
                    float temppos;
                    if (_ballVelocity.y < 0)
                    {
                        temppos = -_ballVelocity.y / 2.83f;
                    }
                    else
                    {
                        temppos = _ballVelocity.y / 2.83f;
                    }
                    _ballVelocity = new Vector3(_ballVelocity.x, temppos, _ballVelocity.z);
                }
                // A fielder meeting the ball before its first landing while it is more than 2 high
                // is kept from being chosen.
                if (_fielderDistWithBall < distThresholdWhile && !firstBounce)
                {
                    if (ballPos.y > 2.0f)
                    {
                        _allowEntry = true;
                    }
                    Debug.Log("cannotFieldTheBall y is " + ballPos.y);
                }
                if (_fielderDistWithBall < distThresholdWhile && i == coreEngineInterfaceRef.CEI_GetBowlerId())
                {
                    Debug.Log(("Id " + i + "vel " + _ballVelocity + "Bowler Id " + coreEngineInterfaceRef.CEI_GetBowlerId() + "Dist " + _fielderDistWithBall));
                }
                // A ball passing 78 from centre ends this fielder's run, records the time to the
                // boundary and sets the marker value 100.
                float boundryDist = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(ballPos.x, 0, ballPos.z));
                if (boundryDist > 78)
                {
                    timeToReachBoundary = _timeExitCtr;
                    Debug.Log("Time to reeach Boundary " + timeToReachBoundary + " " + i);
                    _timeExitCtr = 100;
                    break;
                }
            }

            // Boundary cut-off for a fielder more than 60 from centre whose spine point lies
            // within 16 of the ball's line, on the side the ball travels toward and never on the
            // opposite x side. He gets a meeting time shortly before the boundary: 1.5 s earlier
            // under 3 s, 1.2 s under 4.5 s, else 0.8 s. If that beats minTime, his meeting point
            // becomes the foot of the perpendicular from him to the line. For example, a boundary
            // reached at 3.6 s gives 2.4 s.
            if (_timeExitCtr == 100)
            {
                Ray newRay = new Ray(ballInitialPos, ballDirection);
                newRay.origin = ballInitialPos;
                newRay.direction = ballDirection;
                Vector3 _headPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                float _headDist = Vector3.Distance(Vector3.zero, _headPos);
                if (_headDist > 60)
                {
                    Vector3 intersectPoint = newRay.origin + newRay.direction * Vector3.Dot(newRay.direction, _headPos - newRay.origin);
                    float _lineDist = DistanceToLine(newRay, _headPos);
                    bool _allowEntryTemp = false;
                    if ((ballDirection.z < 0 && _headPos.z < 0) ||
                        (ballDirection.x < 0 && _headPos.x < 0) ||
                        (ballDirection.z > 0 && _headPos.z > 0) ||
                        (ballDirection.x > 0 && _headPos.x > 0))
                    {
                        _allowEntryTemp = true;
                    }
                    if ((ballDirection.x < 0 && _headPos.x > 0) ||
                        (ballDirection.x > 0 && _headPos.x < 0))
                    {
                        _allowEntryTemp = false;
                    }
                    Debug.Log("___dist i " + i + " " + _lineDist + " pos " + _headPos +
                        "IntersectionPoint " + intersectPoint + "aloowEntry " + _allowEntryTemp);
                    float _minAllow = _headDist > 40 ? 35 : 20;
                    if (_lineDist < 16f && _allowEntryTemp)
                    {
                        if (timeToReachBoundary < 3)
                        {
                            _timeExitCtr = timeToReachBoundary - 1.5f;
                        }
                        else if (timeToReachBoundary < 4.5f)
                        {
                            _timeExitCtr = timeToReachBoundary - 1.2f;
                        }
                        else
                        {
                            _timeExitCtr = timeToReachBoundary - 0.8f;
                        }
                        if (_timeExitCtr < minTime)
                        {
                            ballEndPos = intersectPoint;
                            fielderEndPos = intersectPoint;
                            fieldCrossAtBoundary = true;
                            _crossAtBoundary = true;
                            distThresholdWhile = 2;
                        }
                        else
                        {
                            _timeExitCtr = 100;
                        }
                    }
                }
            }

            // A knee or flick match counts only for a fielder whose spine point lies in one of two
            // side boxes (x 15 to 45 or -15 to -45, with z -14 to 46), on the ball's side, not
            // bowler or keeper, with the pass under 5 s. The pass time then becomes his meeting
            // time and he does not move; otherwise the match is dropped.
            if (FIELDFLICKON && _fieldPosName != "aaa")
            {
                bool _whileFieldAllow = false;
                Vector3 _headPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                if ((ballDirection.z < 0 && _headPos.z < 0) ||
                    (ballDirection.x < 0 && _headPos.x < 0) ||
                    (ballDirection.z > 0 && _headPos.z > 0) ||
                    (ballDirection.x > 0 && _headPos.x > 0))
                {
                    _whileFieldAllow = true;
                }
                if ((ballDirection.x < 0 && _headPos.x > 0) ||
                        (ballDirection.x > 0 && _headPos.x < 0))
                {
                    _whileFieldAllow = false;
                }
                if (_headPos.x < 45 && _headPos.x > 15 &&
                    _headPos.z < 46 && _headPos.z > -14)
                {
                }
                else if (_headPos.x < -15 && _headPos.x > -45 &&
                    _headPos.z < 46 && _headPos.z > -14)
                {
                }
                else
                {
                    _whileFieldAllow = false;
                }
                if (i == coreEngineInterfaceRef.CEI_GetBowlerId() || i == coreEngineInterfaceRef.getWKId())
                {
                    _whileFieldAllow = false;
                }
                Debug.Log("_allowEntry " + _whileFieldAllow + " " + _fieldPosName + " " + _timeExitCtr + "_kneeflicl01Time " + _kneeTimeFO);
                if (_kneeTimeFO < 5 && _whileFieldAllow)//Without this FieldWont play FieldingAnim
                {
                    _timeExitCtr = _kneeTimeFO;
                    if (_fieldPosName == "_kneetouch")
                    {

                        ballEndPos = _kneePosFO;
                    }
                    if (_fieldPosName == "_kneetouchlefty")
                    {

                        ballEndPos = _kneePosLeftyFO;
                    }
                    if (_fieldPosName == "_flick01")
                    {

                        ballEndPos = _flickPosFO;
                    }
                    if (_fieldPosName == "_flick01lefty")
                    {
                        ballEndPos = _flickPosLeftyFO;
                    }
                    fielderEndPos = fielders[i].transform.position;
                }
                else
                {
                    Debug.Log("RESET ANIMNAME ");
                    _fieldPosName = "aaa";
                }
            }

            // The keeper is not chosen for a meeting under 0.3 s.
            if (_timeExitCtr < 0.3f && i == coreEngineInterfaceRef.getWKId())
            {
                _timeExitCtr = 100;
                Debug.Log("KEEPER FIELD SKIPPED");

            }

            // Keeps the earliest allowed meeting, or any knee or flick match. It stores the
            // fielder's start direction, the ball's stop point (except on a cut-off), his end
            // position, the ball's velocity there and the threshold used.
            if ((_timeExitCtr < minTime && !_allowEntry) || _fieldPosName != "aaa")
            {
                minTime = _timeExitCtr;
                timeRequiredToField = minTime;
                fielderId = i;
                fielderDirection = _fieldDirNormalized;
                fieldCrossAtBoundary = _crossAtBoundary;
                if (!fieldCrossAtBoundary)
                {
                    ballEndPos = ballPos;
                }
                _tempobj2.transform.position = _tempobj1.transform.position;
                _tempobj2.transform.rotation = _tempobj1.transform.rotation;
                fielderEndPos = _fielderPos;
                ballVelocityWhenBallInHand = _ballVelocity;
                minDistWithBallToField = distThresholdWhile;
            }

        }

        // Marks a bowler or keeper pickup, which changes the throw end and the approach.
        if (!ballCanBeCaught)
        {
            if (fielderId == coreEngineInterfaceRef.CEI_GetBowlerId())
            {
                fielderIsBowler = true;
            }
            if (fielderId == coreEngineInterfaceRef.getWKId())
            {
                fielderIsWicketKeeper = true;
            }
        }

        // Nobody can reach the ball, so it is a four. Every non-bowler, non-keeper fielder on the
        // ball's x side within 20 of its line is listed in closestFielder for Update's chase; the
        // limit is 35 for fielders more than 40 from centre. For example, a fielder 50 from centre
        // and 30 off the line is listed.
        if (fielderId == -1 && !isSixOn)
        {
            isFourOn = true;
            coreEngineInterfaceRef.CEI_setIsFour(isFourOn);
            prevDeliveryFour = isFourOn;

            int _tempCount = 0;
            for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
            {
                distArray[i] = 0;
                closestFielder[i] = -1;
                closestFielderRunAnim[i] = true;
                closestFielderGiveupAnim[i] = false;
                closestFielderDiveAnim[i] = false;
                pointOnRightSide[i] = false;
                if (i == coreEngineInterfaceRef.CEI_GetBowlerId() || i == coreEngineInterfaceRef.getWKId())
                { continue; }
                Ray newRay = new Ray(ballInitialPos, ballDirection);
                newRay.origin = ballInitialPos;
                newRay.direction = ballDirection;
                Vector3 _headPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                float _lineDist = DistanceToLine(newRay, _headPos);
                float _headDist = Vector3.Distance(Vector3.zero, _headPos);
                float _minAllow = _headDist > 40 ? 35 : 20;
                if (ballDirection.x < 0)
                {
                    if (_headPos.x < 0 && _lineDist < _minAllow)
                    {
                        closestFielder[_tempCount] = i;
                        _tempCount++;
                        distArray[i] = _lineDist;
                        Debug.Log("Closest Fielder " + i);
                    }
                }
                else
                {
                    if (_headPos.x > 0 && _lineDist < _minAllow)
                    {
                        closestFielder[_tempCount] = i;
                        _tempCount++;
                        distArray[i] = _lineDist;
                        Debug.Log("Closest Fielder " + i);
                    }
                }
                // _Point is the spot on the ball's line at the fielder's distance from the launch
                // point. Comparing it with his GetSpineBonePositionObject(7) point sets the dive
                // side in pointOnRightSide.
                float _rayTotal = Vector3.Distance(ballInitialPos, _headPos);
                Vector3 _Point = newRay.GetPoint(_rayTotal);
                float _pointDist;
                Vector3 _partitionPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject(7).transform.position;
                _pointDist = Vector3.Distance(_partitionPos, _Point);
                if (_pointDist > _lineDist)
                {
                    continue;
                }
                pointOnRightSide[i] = true;
            }
        }
        else
        if (fielderId != -1)
        {
            // A fielder was found. A stop point more than 81 from centre still flags a four. angle
            // is the angle at the stop point between the directions to the pitch centre (0, 0,
            // -12) and to the fielder.
            float _ballDist = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(ballEndPos.x, 0, ballEndPos.z));
            if (_ballDist > 81)
            {
                isFourOn = true;
                coreEngineInterfaceRef.CEI_setIsFour(isFourOn);
            }
            Vector3 _fielderHead = new Vector3(fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.x, fielderY, fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.z);
            float angle = 0;
            {
                Vector3 _fielderPosTemp = new Vector3(fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.x, fielderY, fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.z);
                Vector3 _centrePitch = new Vector3(0, 0, -12);
                Vector3 _one = _centrePitch - ballEndPos;
                Vector3 _two = _fielderPosTemp - ballEndPos;
                _one.Normalize();
                _two.Normalize();
                float _dotProduct = Vector3.Dot(_one, _two);
                angle = Mathf.Acos(_dotProduct / _one.magnitude * _two.magnitude);
            }

            _tempobj1.transform.position = _fielderHead;
            _tempobj2.transform.position = new Vector3(0, 0, -12f);

            _tempobj3.transform.position = ballEndPos;
            _tempobj3.transform.LookAt(new Vector3(0, 0, -12));//G0ING TOWArds CENTRE PITCH
            currRotationAngle = Mathf.Rad2Deg * angle;
            fieldingAnimId = FIELDINGANIM_UNDERARM_FLICK;
            // _tempobj1 at the stop point, facing the fielder, gives a yaw, and 147 - yaw + 270
            // converts it into the deflection angle for the end-point offset. For example, a yaw
            // of 90 gives 327 degrees.
            _tempobj1.transform.position = ballEndPos;
            _tempobj1.transform.LookAt(_fielderHead);

            float _angleNorm = 147;
            float _angleSum = 270;
            float _dif;
            _dif = _angleNorm - _tempobj1.transform.rotation.eulerAngles.y;
            _dif = _angleSum + _dif;
            _angleToCalculateXZDeflection = _dif;
            // The default pickup is underarm flick, with the end point shifted by
            // underarmMultiplier (0.36) along the deflection angle. At 327 degrees the shift is
            // about (0.30, -0.20).
            float _xMulChange = underarmMultiplier * Mathf.Cos((_angleToCalculateXZDeflection + underarmAngle) * Mathf.Deg2Rad);

            float _zMulChange = underarmMultiplier * Mathf.Sin((_angleToCalculateXZDeflection + underarmAngle) * Mathf.Deg2Rad);

            // Knee and flick matches use no shift, and a cut-off uses overarm. Stops more than 45
            // from centre get a random chase-slide (deflection +120) or chase-and-throw (-90) when
            // the fielder-to-pitch angle is under 40 degrees, else overarm. Closer stops more than
            // 30 from centre get overarm on half the rolls, and fielder index 1 is left out of
            // that roll.
            if (_fieldPosName != "aaa")
            {
                if (FIELDFLICKON)
                {
                    _xMulChange = 0.0f;
                    _zMulChange = 0.0f;
                    if (_fieldPosName == "kneetouch")
                    {
                        fieldingAnimId = FIELDINGANIM_KNEE_TOUCH_GROUND;
                    }
                    if (_fieldPosName == "kneetouchlefty")
                    {
                        fieldingAnimId = FIELDINGANIM_KNEE_TOUCH_GROUND_LEFTY;
                    }
                    if (_fieldPosName == "flick01")
                    {
                        fieldingAnimId = FIELDINGANIM_UNDERARM_01;
                    }
                    if (_fieldPosName == "flick01lefty")
                    {
                        fieldingAnimId = FIELDINGANIM_UNDERARM_01_LEFTY;
                    }
                    fieldKneeOrFlick = true;
                    Debug.Log("ANIM ID KNEEFLICK " + fieldingAnimId);
                }
            }
            else if (fieldCrossAtBoundary)
            {
                _xMulChange = overArmMultiplier * Mathf.Cos((_angleToCalculateXZDeflection+overArmAngle) * Mathf.Deg2Rad);
                _zMulChange = overArmMultiplier * Mathf.Sin((_angleToCalculateXZDeflection + overArmAngle) * Mathf.Deg2Rad);
                fieldingAnimId = FIELDINGANIM_OVERARM_THROW;

            }
            else
            if (_ballDist > 45)
            {
                if (57.29578f * angle < 40f)
                {
                    int _rand = UnityEngine.Random.Range(0, 2);
                    if(_rand == 0)
                    {
                        _angleToCalculateXZDeflection += 120;
                        _xMulChange = slideMultiplier * Mathf.Cos((_angleToCalculateXZDeflection+slideAngle) * Mathf.Deg2Rad);
                        _zMulChange = slideMultiplier * Mathf.Sin((_angleToCalculateXZDeflection+slideAngle) * Mathf.Deg2Rad);
                        fieldingAnimId = FIELDINGANIM_CHASE_SLIDE_COLLECT;
                    }
                    else
                    {
                        _angleToCalculateXZDeflection -= 90;
                        _xMulChange = chaseMultiplier * Mathf.Cos((_angleToCalculateXZDeflection+chaseAngle) * Mathf.Deg2Rad);
                        _zMulChange = chaseMultiplier * Mathf.Sin((_angleToCalculateXZDeflection+chaseAngle) * Mathf.Deg2Rad);
                        fieldingAnimId = FIELDINGANIM_CHASE_N_THROW_BACK;
                    }
                }
                else
                {
                    _xMulChange = overArmMultiplier * Mathf.Cos((_angleToCalculateXZDeflection+overArmAngle) * Mathf.Deg2Rad);
                    _zMulChange = overArmMultiplier * Mathf.Sin((_angleToCalculateXZDeflection+overArmAngle) * Mathf.Deg2Rad);
                    fieldingAnimId = FIELDINGANIM_OVERARM_THROW;
                }
            }
            else
            if (fielderId != 1)
            {
                int _rand = UnityEngine.Random.Range(0, 4);


                if (_rand == 0 || _rand == 1)
                {
                    if (_ballDist > 30)
                    {
                        _xMulChange = overArmMultiplier * Mathf.Cos((_angleToCalculateXZDeflection+overArmAngle) * Mathf.Deg2Rad);
                        _zMulChange = overArmMultiplier * Mathf.Sin((_angleToCalculateXZDeflection+overArmAngle) * Mathf.Deg2Rad);
                        fieldingAnimId = FIELDINGANIM_OVERARM_THROW;
                    }
                }
            }

            // newFielderEndPos is the stop point plus the shift, or fielderEndPos on a cut-off.
            // Both points are flattened to y 0.
            newFielderEndPos = ballEndPos + new Vector3(_xMulChange, 0, _zMulChange);
            if (fieldCrossAtBoundary)
            {
                newFielderEndPos = fielderEndPos;
            }

            newFielderEndPos = new Vector3(newFielderEndPos.x, 0, newFielderEndPos.z);
            ballEndPos = new Vector3(ballEndPos.x, 0, ballEndPos.z);

            // Estimates _timeToReachFielder by stepping from the spine point toward
            // newFielderEndPos at fielderSpeed, one Time.deltaTime per step, until within 1 or
            // after 15 s.
            float _predictDis = 100;
            calculationPosition = _fielderHead;
            _dirPredict = newFielderEndPos - _fielderHead;
            _dirPredict = Vector3.Normalize(_dirPredict);
            _timeToReachFielder = 0;
            while (_predictDis > 1.0f && _timeToReachFielder < 15)
            {
                _timeToReachFielder += Time.deltaTime;
                _fielderHead = _fielderHead + _dirPredict * Time.deltaTime * fielderSpeed;
                _predictDis = Vector3.Distance(_fielderHead, newFielderEndPos);
            }
            print("ballEndPos " + ballEndPos + "newFielderEndPos " + newFielderEndPos);
            _newFielderPosObj.transform.position = newFielderEndPos;
            _ballEndPosObj.transform.position = ballEndPos;
        }
        // Arms Update's first fielding frame and restores ballPos, which the simulation moved.
        doOnceFielding = true;
        fieldingOn = true;
        doOnceThrowAnim = true;
        ballPos = ballInitialPos;
    }


    /// <summary>
    /// Perpendicular distance from a point to the ray's infinite line. The cross-product magnitude
    /// gives it because Unity keeps Ray.direction at unit length. For example, origin (0,0,0),
    /// direction (1,0,0) and point (5,0,3) give 3.
    /// </summary>
    public static float DistanceToLine(Ray ray, Vector3 point)
    {
        return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
    }



    /// <summary>
    /// Decides whether the shot is caught. It clears per-shot flags, restores a saved catch or six
    /// in a replay, steps the ball in fixed 0.01 s steps until it is below 0.35 high, and flags a
    /// six beyond 81. It then picks the fielder who can run to that landing point fastest within
    /// the flight time. Edge, compulsory, boundary and bowler overrides follow, and finally the
    /// catch clip, its timing and the catcher's start and target are set.
    /// </summary>
    public void CalculateCatchParameters()
    {
        isSixOn = false;
        ballCanBeCaught = false;
        fielderId = -1;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            if (firstBounceXZDist == null)
            {
                firstBounceXZDist = new float[FIELD_SETTINGS_FAST4];
                firstBounceXZDist[i] = 1000f;
            }
        }
        attachBall = false;
        fieldingTimeCounter = 0;
        ballFielded = false;
        stopMovingBall = false;
        throwAnimOn = false;
        triggerThrowOnce = true;
        doOnceAttachBall = true;
        triggerThrow = false;
        ballPos = ballInitialPos;
        Vector3 _ballVelocity = ballVelocity;
        Vector3 _fielderPos;
        Vector3 _fieldDir = Vector3.zero;
        minTime = 25f;
        //WHEN BALL BOUNCES CHECK FOR EVERY FIELDER IF THEY CAN FIELD THE BALL
        //WHEN COLLISION OCCURS WITH ANY FIELDER CASE IS CATCH FOUND
        //ELSE USE MINIMUM TIME TO REACH BALL FROM FIRST BOUNCE TO SELECT THE FIELDER
        //CHOOSE AN ANIM BASED ON TIME AND SHOW FIELDER FIELDING THE BALL WITH ANIM
        fielderId = -1;
        timeRequiredByBallToReachBouncePos = 100;
        // A replay of a catch restores the saved catcher, landing point and time as-is. Here
        // fielder index 0 is marked as the bowler.
        if (coreEngineInterfaceRef.CEI_IsReplayOn())
        {

            if (isReplayCatchOn)
            {
                doOnceFielding = true;
                fieldingOn = true;
                ballCanBeCaught = true;
                doOnceCatchAnim = true;
                doOnceAlertWhileCatch = true;
                fielderId = prevFielderID;
                if (fielderId == 0)
                {
                    fielderIsBowler = true;
                }
                if (fielderId == coreEngineInterfaceRef.getWKId())
                {
                    fielderIsWicketKeeper = true;
                }
                firstBounceXZPos = prevFirstBounceXZPos;
                timeRequiredByBallToReachBouncePos = previousTimeRequired;
                isReplayCatchOn = false;
                return;
            }
            else
            {
                if (prevDeliverySixOn)
                {
                    isSixOn = true;
                    prevDeliverySixOn = false;
                }
            }
        }

        {
            _timeExitCtr = 0f;
            _fielderDistWithBall = 100f;
            // Only fielders[0] serves as the reference for the flight; its distance to the landing
            // point goes into slot 0.
            _fielderPos = new Vector3(fielders[0].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.x, fielderY, fielders[0].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.z);

            ballPos = ballInitialPos;
            _ballVelocity = ballVelocity;

            _fieldDir = ballPos - _fielderPos;

            _fieldDir = Vector3.Normalize(_fieldDir);

            float _targetYCheck = ballPos.y;
            firstBounce = false;

            float _deltaTimeFX = 0.01f;



            // Gravity keeps lowering the vertical velocity, so the ball eventually drops below
            // 0.35 and the loop ends.
            while (!firstBounce)
            {


                _timeExitCtr += _deltaTimeFX;

                if (_ballVelocity.x > 0 && ballDirection.x > 0 && !stopXPlus)
                {
                    _ballVelocity -= new Vector3(_deltaTimeFX * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.x, 0, 0);
                    if (_ballVelocity.x < 0)
                    {
                        stopXPlus = true;
                    }
                }
                if (_ballVelocity.z > 0 && ballDirection.z > 0 && !stopZPlus)
                {
                    _ballVelocity -= new Vector3(0, 0, _deltaTimeFX * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.z);
                    if (_ballVelocity.z < 0)
                    {
                        stopZPlus = true;
                    }
                }



                if (_ballVelocity.x < 0 && ballDirection.x < 0 && !stopXMinus)
                {
                    _ballVelocity += new Vector3(-_deltaTimeFX * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.x, 0, 0);
                    if (_ballVelocity.x > 0)
                    {
                        stopXMinus = true;
                    }
                }
                if (_ballVelocity.z < 0 && ballDirection.z < 0 && !stopZMinus)
                {
                    _ballVelocity += new Vector3(0, 0, -_deltaTimeFX * coreEngineInterfaceRef.CEI_getDampFactpr() * ballDirection.z);
                    if (_ballVelocity.z > 0)
                    {
                        stopZMinus = true;
                    }
                }
                _ballVelocity += Physics.gravity * _deltaTimeFX;
                ballPos = ballPos + (_ballVelocity * _deltaTimeFX);


                _fielderDistWithBall = Vector3.Distance(_fielderPos, new Vector3(ballPos.x, 0, ballPos.z));

                // For example, 150 steps of 0.01 s give a flight of 1.5 s, stored for replays.
                if (!firstBounce && ballPos.y < 0.35f)
                {
                    firstBounce = true;
                    float _tempBoundaryCheck = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(ballPos.x, 0, ballPos.z));
                    if (_tempBoundaryCheck > 81)
                    {
                        isSixOn = true;
                        prevDeliverySixOn = true;
                        coreEngineInterfaceRef.CEI_setIsSix(isSixOn);
                    }
                    float temppos;
                    if (_ballVelocity.y < 0)
                    {
                        temppos = -_ballVelocity.y / 2.83f;
                    }
                    else
                    {
                        temppos = _ballVelocity.y / 2.83f;
                    }
                    _ballVelocity = new Vector3(_ballVelocity.x, temppos, _ballVelocity.z);
                    firstBounceXZDist[0] = _fielderDistWithBall;
                    firstBounceXZPos = ballPos;
                    timeRequiredByBallToReachBouncePos = _timeExitCtr;
                    previousTimeRequired = timeRequiredByBallToReachBouncePos;
                }
            }
        }

        //GENERAL SOLUTION
        float _tempDist;
        float[] _timeToReachCatchPos = new float[FIELD_SETTINGS_FAST4];
        Vector3 _bestFielderPos;
        float _tempMinimumTimeCatch = 100f;
        fielderId = -1;
        // Each fielder runs straight toward the landing point in Time.deltaTime steps until within
        // 1 or after 15 s. One who arrives before the ball lands and beats the best so far becomes
        // the catcher; a keeper on a spin ball is excluded. For example, a 20 unit run at speed 8
        // takes about 2.4 s, so a 3 s flight can be caught.
        if (!isSixOn)
        {
            for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
            {
                _tempDist = 100;
                _fielderPos = new Vector3(fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.x, fielderY, fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position.z);
                _bestFielderPos = new Vector3(firstBounceXZPos.x, 0, firstBounceXZPos.z) - _fielderPos;
                _fieldDir = Vector3.Normalize(_bestFielderPos);

                _timeToReachCatchPos[i] = 0;
                while (_tempDist > 1.0f && _timeToReachCatchPos[i] < 15)
                {
                    _fielderPos = _fielderPos + (_fieldDir * fielderSpeed * Time.deltaTime);
                    _timeToReachCatchPos[i] += Time.deltaTime;
                    _tempDist = Vector3.Distance(firstBounceXZPos, _fielderPos);
                }
                bool _wkAllow = false;
                if (wicketKeeperScriptRef.isSpinBall && i == coreEngineInterfaceRef.getWKId())
                {
                    _wkAllow = true;
                }
                if (_timeToReachCatchPos[i] < _timeExitCtr && _wkAllow == false && _tempMinimumTimeCatch > _timeToReachCatchPos[i])
                {
                    _tempMinimumTimeCatch = _timeToReachCatchPos[i];
                    fielderId = i;
                    if (fielderId == coreEngineInterfaceRef.CEI_GetBowlerId())
                    {
                        fielderIsBowler = true;
                    }
                    if (fielderId == coreEngineInterfaceRef.getWKId())
                    {
                        fielderIsWicketKeeper = true;
                    }
                    ballCanBeCaught = true;
                    doOnceCatchAnim = true;
                    doOnceAlertWhileCatch = true;
                    print("filderId" + fielderId);
                    prevFielderID = fielderId;
                    prevFirstBounceXZPos = firstBounceXZPos;
                    isReplayCatchOn = true;
                    Debug.Log("CAUGHT " + i + " " + _tempDist + " " + _timeToReachCatchPos[i] + " " + _timeExitCtr);
                    if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                    {
                        coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.CATCH_TRIGGERED,0);
                    }
                    
                }
                firstBounceXZDist[i] = Vector3.Distance(firstBounceXZPos, fielders[i].transform.position);
            }
        }

        // An edged ball makes the keeper the fielder, and commentary is notified.
        if (onTheEdge)
        {
            fielderIsWicketKeeper = true;
            fielderId = coreEngineInterfaceRef.getWKId();
            if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
            {
                coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.EDGED_OUT_TRIGGER,0);
            }
                
            
        }


        doOnceFielding = true;
        fieldingOn = true;

        // A compulsory catch goes to the fielder nearest the SwipeAngle point, who catches at his
        // own position.
        if (coreEngineInterfaceRef.getCompulsaryCatch())
        {
            ballCanBeCaught = true;
            fielderId = CheckForForceCatch();
            firstBounceXZPos = fielders[fielderId].transform.position;
            print("fielderId in  catch" + fielderId);
        }

        // Catcher setup. CatchTempY saves his rotation, and _backwardCatch marks a catcher in the
        // close box (x within 20, z between -30 and 0).
        if (ballCanBeCaught)
        {
            CatchTempY = fielders[fielderId].transform.rotation.eulerAngles;
            UnityEngine.Vector3 _tempRot = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
            bool _backwardCatch = false;
           
            if(_tempRot.x > -20 && _tempRot.x < 20 && _tempRot.z < 0 && _tempRot.z > -30)
            {
                _backwardCatch = true;
            }
            // Catch clip by landing distance: within 40, one of five close catches at random, with
            // the left dive swapped for a shoulder catch in the close box. Beyond 40, one of four
            // running or diving catches.
            float _distFromBallPos = Vector3.Distance(firstBounceXZPos, new Vector3(0, 0, 0));

            if (_distFromBallPos <= 40)
            {
                int rnd = UnityEngine.Random.Range(0, 5);
                if (rnd == 0)
                {
                    currentCatchAnimId = R_SIDE_CATCH;
                }
                else if (rnd == 1)
                {
                    currentCatchAnimId = HIGH_JUMP_CATCH;
                }
                else if (rnd == 2)
                {
                    currentCatchAnimId = LEFT_DIVE_CATCH;
                }
                else if (rnd == 3)
                {
                    currentCatchAnimId = SHOULDER_CATCH;
                }
                else
                {
                    currentCatchAnimId = LOWER_CATCH;
                }
                if(_backwardCatch && currentCatchAnimId == LEFT_DIVE_CATCH)
                {
                    currentCatchAnimId = SHOULDER_CATCH;
                }
            }
            else
            if (_distFromBallPos > 40)
            {
                int rnd = UnityEngine.Random.Range(0, 4);
                if (rnd == 0)
                {
                    currentCatchAnimId = WHILE_RUNNING_CATCH;
                }
                else if (rnd == 1)
                {
                    currentCatchAnimId = DIVE_BACKWARD_CATCH;
                }
                else if (rnd == 2)
                {
                    currentCatchAnimId = DIVE_FORWARD_CATCH;
                }
                else
                {
                    currentCatchAnimId = HIGH_CATCH;
                }
            }
            print("_distFromBallPos " + _distFromBallPos + "currentCatchAnimId " + currentCatchAnimId);

            // A deep fielder near the SwipeAngle point takes over with the high boundary catch.
            if (CheckForBoundaryCatchAnim())
            {
                fielderId = boundryCatchAnimId;
                currentCatchAnimId = HIGH_ON_BOUNDRY_CATCH;
                prevFielderID = boundryCatchAnimId;
                print("currentCatchAnimId HIGH ON BOUNDARY " + currentCatchAnimId);
                firstBounceXZPos = fielders[fielderId].transform.position;
                _tempRot = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
            }

            // A bowler catcher gets one of three clips: right side, shoulder or lower.
            if (fielderIsBowler)
            {
                int rnd = UnityEngine.Random.Range(0, 3);
                if (rnd == 0)
                {
                    currentCatchAnimId = R_SIDE_CATCH;
                }
                else if (rnd == 1)
                {
                    currentCatchAnimId = SHOULDER_CATCH;
                }
                else
                {
                    currentCatchAnimId = LOWER_CATCH;
                }
                print("fielderIsBowler " + currentCatchAnimId);
            }

            // Inside this block ballCanBeCaught is already true, so an edge catch goes to the
            // keeper with LEFT_DIVE_CATCH.
            if (coreEngineInterfaceRef.getEdgeCatch())
            {
                if (!ballCanBeCaught)
                {
                    fielderIsWicketKeeper = true;
                    fielderId = 1;
                }
                else
                {

                    fielderId = coreEngineInterfaceRef.getWKId();
                    currentCatchAnimId = LEFT_DIVE_CATCH;
                }

                print("getEdgeCatch " + currentCatchAnimId);
            }


            // totalBallTime is the assumed flight time per catch; 5 s applies to any id not
            // listed. Catches with needToRun move the target a random 3 to 6 units from the
            // fielder by quadrant (5 or 6 for the backward dive).
            totalBallTime = 5f;
            if (currentCatchAnimId == R_SIDE_CATCH)
            {
                needToRun = false;
                totalBallTime = 1.2f;
                Vector3 _fielderHead = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                firstBounceXZPos = _fielderHead;
            }
            else if (currentCatchAnimId == HIGH_CATCH)
            {
                needToRun = true;
                totalBallTime = 3f;
                Vector3 _tempPos = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                // For example, a roll of 4 for a fielder at (30, 0, 20) puts the target 4 less in
                // x and 4 more in z.
                int _tempRand = UnityEngine.Random.Range(3, 7);
                if (_tempPos.x > 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x - _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x > 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

            }
            else if (currentCatchAnimId == HIGH_JUMP_CATCH)//HIGH JUMP CATCH
            {
                needToRun = false;
                totalBallTime = 1.5f;
                Vector3 _fielderHead = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                firstBounceXZPos = _fielderHead;
            }
            else if (currentCatchAnimId == DIVE_FORWARD_CATCH)
            {
                needToRun = false;
                totalBallTime = 4f;
                if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                {
                    
                    coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_CATCH_DIVE,0);
                }
            }
            else if (currentCatchAnimId == DIVE_BACKWARD_CATCH)
            {
                Vector3 _tempPos = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                int _tempRand = UnityEngine.Random.Range(5, 7);
                if (_tempPos.x > 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x - _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z - _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z - _tempRand);
                }

                if (_tempPos.x > 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x - _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }
                if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                {
                    coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_CATCH_DIVE,0);
                }
                needToRun = true;
                totalBallTime = 3f;
            }
            else if (currentCatchAnimId == LEFT_DIVE_CATCH)
            {
                needToRun = false;
                totalBallTime = 1.5f;
                if(coreEngineInterfaceRef.myCommentaryDelegate!=null)
                {
                    coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_CATCH_DIVE,0);
                }
                if (fielderId == coreEngineInterfaceRef.getWKId())
                {
                    totalBallTime = 1.25f;
                }
            }
            else if (currentCatchAnimId == WHILE_RUNNING_CATCH)
            {
                Vector3 _tempPos = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                int _tempRand = UnityEngine.Random.Range(3, 7);
                if (_tempPos.x > 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x - _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z > 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x > 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }

                if (_tempPos.x < 0 && _tempPos.z < 0)
                {
                    firstBounceXZPos = new Vector3(fielders[fielderId].transform.position.x + _tempRand, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z + _tempRand);
                }
                needToRun = true;
                totalBallTime = 3f;
            }
            else if (currentCatchAnimId == LOWER_CATCH)
            {
                needToRun = false;
                totalBallTime = 1.2f;
            }
            else if (currentCatchAnimId == SHOULDER_CATCH)
            {
                needToRun = false;
                totalBallTime = 1.2f;
            }
            else if (currentCatchAnimId == HIGH_ON_BOUNDRY_CATCH)
            {
                needToRun = true;
                totalBallTime = 3f;
                // The high boundary catch target is the point 80 from centre on the line through
                // the fielder.
                Ray _tempRay = new Ray(new Vector3(0, 0, 0), fielders[fielderId].transform.position - new Vector3(0, 0, 0));
                _tempRay.direction = Vector3.Normalize(_tempRay.direction);
                firstBounceXZPos = _tempRay.GetPoint(80f);
                firstBounceXZPos.y = 0;
            }

            prevFirstBounceXZPos = firstBounceXZPos;

            // A catcher in the close box uses a 0.7 s flight whatever clip was chosen.
            if (_backwardCatch)
            {
                totalBallTime = 0.7f;
            }

            // A bowler catcher is turned to yaw 180 and idles. His predicted end point is his
            // spine point plus a catch-specific offset.
            if (fielderIsBowler)
            {
                Vector3 _tempPosHead = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                Vector3 _ballTargetPos = Vector3.zero;
                fielders[fielderId].transform.rotation = Quaternion.Euler(0, 180, 0);
                fielders[fielderId].GetComponent<Animator>().Play("Standing_Idle");

                switch (currentCatchAnimId)
                {
                    case R_SIDE_CATCH:
                        _ballTargetPos = new Vector3(0.356f, 1.324f, 8.79f);
                        break;
                    case LOWER_CATCH:
                        _ballTargetPos = new Vector3(0.07f, 0.359f, 0.327f);
                        break;
                    default:
                        _ballTargetPos = new Vector3(0.545f, 1.365f, 0.483f);
                        break;
                }
                predictedBallEndPos = _tempPosHead + _ballTargetPos;
            }
            else
            {
                // Other catchers are moved briefly to the target or to their spine point, at
                // fielder height, so the catch-specific spine point can be read as
                // predictedBallEndPos. Their rotation and spine XZ are then restored, and that
                // position becomes the start of the run.
                if (needToRun)
                {
                    fielders[fielderId].transform.position = firstBounceXZPos;
                    fielders[fielderId].transform.LookAt(firstBounceXZPos);
                }
                else
                {
                    fielders[fielderId].transform.position = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                }
                fielders[fielderId].transform.position = new Vector3(fielders[fielderId].transform.position.x, coreEngineInterfaceRef.getFielderY(), fielders[fielderId].transform.position.z);
                print("CatchTempY " + CatchTempY);
                predictedBallEndPos = fielders[fielderId].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject(currentCatchAnimId).transform.position;
                print("FielderYPos " + fielders[fielderId].transform.rotation.eulerAngles.y + "predictedBallEndPos " + predictedBallEndPos);
                fielders[fielderId].transform.rotation = Quaternion.Euler(CatchTempY);
                fielders[fielderId].transform.position = new Vector3(_tempRot.x, coreEngineInterfaceRef.getFielderY(), _tempRot.z);
                catchFeilderStartPos = fielders[fielderId].transform.position;

            }
            // timeToReachFielder is the run time from the spine point to the target at
            // fielderSpeed. Counting slows to half and quarter frames below 1 and 0.5, and the
            // loop stops below 0.6 or at 30 s.
            Vector3 _distenceDir = firstBounceXZPos - _tempRot;
            _distenceDir = Vector3.Normalize(_distenceDir);
            print("firstBounceXZPos" + firstBounceXZPos); print("fieldersPos" + fielders[fielderId].transform.position); print("predictedBallEndPos" + predictedBallEndPos);
            coreCameraObj.GetComponent<CoreCameraScript>().setFirstBouncePos(_distFromBallPos);

            timeToReachFielder = 0;
            float _distance = 100;
            while (_distance > 0.6f && timeToReachFielder < 30)
            {
                if (_distance > 1.0f)
                {
                    timeToReachFielder += Time.deltaTime;
                }
                else if (_distance > 0.5f)
                {
                    timeToReachFielder += (Time.deltaTime / 2);
                }
                else if (_distance > 0.25f)
                {
                    timeToReachFielder += (Time.deltaTime / 4);
                }
                _tempRot = _tempRot + (_distenceDir * Time.deltaTime * fielderSpeed);
                _distance = Vector3.Distance(_tempRot, firstBounceXZPos);

            }
            print("timeToReachFielder" + timeToReachFielder);
        }
    }

    public Vector3 getPreviousFirstBouncePos()
    {
        return prevFirstBounceXZPos;
    }

    public void SetIsBatsmanLefty(bool _boolVal)
    {
        isBatsmanLefty = _boolVal;
    }
    public void setIsBowlingSideChange(bool _boolVal)
    {
        isBowlingSideChange = _boolVal;
    }


    /// <summary>
    /// Resets first (this acts only in ALLOUT_STATE) and then places the fielders, so in that state
    /// SetFielderPositions runs twice.
    /// </summary>
    public void InitFielderPositions()
    {
        ResetCoreFielding();
        SetFielderPositions();
    }
    /// <summary>
    /// Places the field for the current preset and readies the keeper and every fielder's stance
    /// and facing.
    /// </summary>
    public void SetFielderPositions()
    {
        fielderY = coreEngineInterfaceRef.getFielderY();
        int _tempcount =0;
        // Nine preset positions fill the fielder indices in order, skipping the bowler and keeper
        // ids. For example, with the bowler at 0 and the keeper at 1, preset 0 goes to fielder 2.
        // The preset therefore needs at least nine entries.
        for (int i = 0; i < 9;)
        {
            if (_tempcount == coreEngineInterfaceRef.CEI_GetBowlerId()|| _tempcount == coreEngineInterfaceRef.getWKId())
            {
                _tempcount++;

            }
            else
            {
                fielders[_tempcount].gameObject.transform.localPosition =  GamePlayData.Instance._GamePlayParams._FieldPresets._FielderPositions[i];
                i++;
                _tempcount++;

            }
            
           
        }
        // Keeper: IK off, normal animation speed, facing yaw 0, x of -0.5 or 0.5 by the batsman's
        // hand. Depth is z -22.3 for fast bowlers, -19.5 for spinners and -19.09 otherwise.
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<IKControlWK>().setspineAngle(0);
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<IKControlWK>().ikActive = false;
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<Animator>().speed = 1;
        fielders[coreEngineInterfaceRef.getWKId()].transform.rotation = Quaternion.Euler(0, 0, 0);
        if (coreEngineInterfaceRef.getBatsmanLefty())
        {
            fielders[coreEngineInterfaceRef.getWKId()].transform.localPosition = new Vector3(-0.5f,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.y,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.z);
        }
        else
        {
          fielders[coreEngineInterfaceRef.getWKId()].transform.localPosition = new Vector3(0.5f,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.y,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.z);
        }

        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1 ||
            coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2||
            coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3||
            coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY)
        {
            fielders[coreEngineInterfaceRef.getWKId()].transform.localPosition = new Vector3(fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.x,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.y,
                                                                                                                -22.3f);
        }
        else if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1 ||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2 ||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1||
                    coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2)
        {
            fielders[coreEngineInterfaceRef.getWKId()].transform.localPosition = new Vector3(fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.x,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.y,
                                                                                                                -19.5f);
        }
        else
        {
            fielders[coreEngineInterfaceRef.getWKId()].transform.localPosition = new Vector3(fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.x,
                                                                                                                fielders[coreEngineInterfaceRef.getWKId()].gameObject.transform.localPosition.y,
                                                                                                                -19.09f);
        }

        // Every fielder is activated and, unless mid-cheer, set to bowlerIdle (the bowler) or
        // alert (the rest).
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            if (fielders[i].activeSelf == false)
            {
                fielders[i].SetActive(true);
            }
            if (!fielders[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("cheer01"))
            {
                if (i == coreEngineInterfaceRef.CEI_GetBowlerId())
                {
                    fielders[i].GetComponent<Animator>().Play("bowlerIdle");
                }
                else
                {
                    fielders[i].GetComponent<Animator>().Play("alert");
                }
            }
            // Close fielders in x -12 to 12, z -30 to 3 face (0, 1, -12). Others in the wider
            // close box face the origin, and the rest face (0, 1, -13). Pitch and roll are then
            // zeroed.
            Vector3 _pos = fielders[i].transform.position;
            if (_pos.x > -12 && _pos.x < 12 && _pos.z < 3 && _pos.z > -30 && i != coreEngineInterfaceRef.CEI_GetBowlerId() && i != coreEngineInterfaceRef.getWKId())
            {
                fielders[i].transform.LookAt(new Vector3(0, 1, -12));
            }
            else if (_pos.x > -20 && _pos.x < 20 && _pos.z < 0 && _pos.z > -30)
            {
                fielders[i].transform.LookAt(new Vector3(-0, 1, 0));
            }
            else
            {
                fielders[i].transform.LookAt(new Vector3(0, 1, -13));
            }
            fielders[i].transform.rotation = Quaternion.Euler(0, fielders[i].transform.rotation.eulerAngles.y, 0);

        }
        // Parks ballEndPos far off the field until the next shot sets it.
        ballEndPos = new Vector3(-99, -99, -99);
    }

    public int GetCurrentFieldingState()
    {
        return currentFieldingState;
    }

    public bool isFourRuns()
    {
        return isFourOn;
    }
    public bool isSixRuns()
    {
        return isSixOn;
    }

    /// <summary>
    /// Takes the first FIELD_SETTINGS_FAST4 (11) objects, so _objs needs at least that many, and
    /// spreads them 2 units apart along x until SetFielderPositions places them.
    /// </summary>
    public void SetFielderModels(GameObject[] _objs)
    {
        fielders = new GameObject[FIELD_SETTINGS_FAST4];
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            fielders[i] = _objs[i];
            fielders[i].transform.position = new Vector3(i * 2, 0, 0);
        }
    }
    /// <summary>
    /// True once the chosen fielder's current clip is 95% through. normalizedTime counts loops, so
    /// on a looping clip this stays true after the first pass.
    /// </summary>
    private bool AnimOverStatus()
    {
        bool _isOver = false;
        if (fielders[fielderId].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
        {
            _isOver = true;
        }
        return _isOver;
    }

    /// <summary>
    /// After a catch, every fielder except the catcher is snapped to his spine XZ at fielder
    /// height. The keeper and close-box fielders play appeal_type2; the rest play
    /// celebration_type_01 or celebration_type_02 with equal chance.
    /// </summary>
    public void PlayCelebrateAnimAllFielders(int _skipFielderId)
    {
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<IKControlWK>().ikActive = false;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            int _rndForCheer = UnityEngine.Random.Range(0, 3);
            if (i != _skipFielderId)
            {
                Vector3 _tempPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                fielders[i].transform.position = new Vector3(_tempPos.x, coreEngineInterfaceRef.getFielderY(), _tempPos.z);
                if (i == coreEngineInterfaceRef.getWKId() || (_tempPos.x > -20 && _tempPos.x < 20 && _tempPos.z > -30 && _tempPos.z < 0))
                {
                    fielders[i].GetComponent<Animator>().Play("appeal_type2");
                }
                else
                {
                    int _Temprand = UnityEngine.Random.Range(0, 4);
                    if (_Temprand == 0)
                    {
                        fielders[i].GetComponent<Animator>().Play("celebration_type_01");
                    }
                    else if (_Temprand == 1)
                    {
                        fielders[i].GetComponent<Animator>().Play("celebration_type_02");
                    }
                    else if (_Temprand == 2)
                    {
                        fielders[i].GetComponent<Animator>().Play("celebration_type_02");
                    }
                    else
                    {
                        fielders[i].GetComponent<Animator>().Play("celebration_type_01");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every fielder except the bowler who is within 30 of centre appeals, staggered by 0.05 per
    /// index. Keeper IK is turned off first so the clip controls him.
    /// </summary>
    public void PlayLBWAppealAnim()
    {
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<IKControlWK>().ikActive = false;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            int _rndForCheer = UnityEngine.Random.Range(0, 3);
            if (i != coreEngineInterfaceRef.CEI_GetBowlerId())
            {
                Vector3 _tempPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                float _dist = Vector3.Distance(_tempPos, new Vector3(0, 0, 0));
                Debug.Log("i " + i + " " + _dist);
                if (_dist < 30)
                {
                    fielders[i].GetComponent<Animator>().Play("appeal_type2", 0, i * 0.05f);
                }
            }
        }
    }

    /// <summary>
    /// Fielders within 30 of centre, except the bowler and keeper, appeal with no stagger. Keeper
    /// IK is still turned off.
    /// </summary>
    public void PlayRunOutAppealAnim()
    {
        fielders[coreEngineInterfaceRef.getWKId()].GetComponent<IKControlWK>().ikActive = false;
        for (int i = 0; i < FIELD_SETTINGS_FAST4; i++)
        {
            int _rndForCheer = UnityEngine.Random.Range(0, 3);
            if (i != coreEngineInterfaceRef.CEI_GetBowlerId() && i != coreEngineInterfaceRef.getWKId())
            {
                Vector3 _tempPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform.position;
                float _dist = Vector3.Distance(_tempPos, new Vector3(0, 0, 0));
                Debug.Log("i " + i + " " + _dist);
                if (_dist < 30)
                {
                    fielders[i].GetComponent<Animator>().Play("appeal_type2");
                }
            }
        }
    }

    /// <summary>
    /// Acts only in ALLOUT_STATE: hides every fielder's marker, clears the fielding flags that
    /// resetVals covers plus a few more, and places the field again.
    /// </summary>
    public void ResetCoreFielding()
    {
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.ALLOUT_STATE)
        {
            for(int i=0;i<fielders.Length;i++)
            {
                if (fielders[i].GetComponent<CricketCharacter>().pMarkerGO.activeSelf)
                { 
                    fielders[i].GetComponent<CricketCharacter>().pMarkerGO.SetActive(false);
                }
            }
            fielderIsWicketKeeper = false;
            dontTriggerRun = false;
            ballVelocityWhenBallInHand = Vector3.zero;
            inFieldOnce = true;
            givenUp = false;
            checkForAnimOver = false;
            FielderYLerpCounter = 0;
            playOnceRunAnim = false;
            fieldingOn = false;
            throwAnimOn = false;
            triggerThrowOnce = false;
            doOnceFielding = false;
            fielderId = -1;
            ballCanBeCaught = false;
            runAnimOn = false;
            startCatchAnim = false;
            doOnceStartAnim = true;
            SetFielderPositions();
            closeFielderDis = 0;
            closeFielderId = 0;
            playOnceSlideSaveAnim = false;
            checkFourOnce = true;

            throwBallInAir = false;
            throwBallInAirOnce = true;
            stopXPlus = false; stopXMinus = false; stopZPlus = false; stopZMinus = false;

        }
    }

    /// <summary>
    /// Helper steering, called from Update while INFIELDING. It does nothing for catches or
    /// boundaries. Fielders near the ball, other than the bowler, keeper, chosen fielder and close
    /// box, run at it at 6 per second. Farther fielders who are running are told to stop, and at
    /// most one points the way once per delivery.
    /// </summary>
    private void ballNearFielder()
    {
        if (ballCanBeCaught || isSixOn || isFourOn)
        {
            return;
        }
        for (int i = 0; i < fielders.Length; i++)
        {
            float _dis = Vector3.Distance(fielders[i].transform.position, ballPos);
            float _distFromCentreBall = Vector3.Distance(new Vector3(0, 0, 0), ballPos);
            float _distFromCentre = Vector3.Distance(new Vector3(0, 0, 0), fielders[i].transform.position);
            // Reach is 25 from the ball, or 35 when the ball is more than 40 from centre.
            checkDistanceFromBall = _distFromCentreBall > 40 ? 35 : 25;
            if (_dis < checkDistanceFromBall)
            {
                if (i == coreEngineInterfaceRef.CEI_GetBowlerId() || i == coreEngineInterfaceRef.getWKId() || i == fielderId)
                { continue; }
                Vector3 _tempFieldPositions = fielders[i].transform.position;
                if (_tempFieldPositions.x > -20 && _tempFieldPositions.x < 20 && _tempFieldPositions.z < 0 && _tempFieldPositions.z > -30)
                { continue; }
                if (!fielders[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("aggressive_run"))
                {
                    fielders[i].GetComponent<Animator>().Play("aggressive_run");
                }
                doOnceGivingDirectionAnim = false;
                Vector3 _fieldDir = ballPos - fielders[i].transform.position;
                Vector3 _fieldDirectionNormalized = Vector3.Normalize(_fieldDir);
                fielders[i].transform.position = fielders[i].transform.position + (_fieldDirectionNormalized * 6 * Time.deltaTime);
                fielders[i].transform.localPosition = new Vector3(fielders[i].transform.position.x, coreEngineInterfaceRef.getFielderY(), fielders[i].transform.position.z);
                fielders[i].transform.LookAt(new Vector3(ballPos.x, 0.0f, ballPos.z));
            }
            else if (i != fielderId)
            {
                if (fielders[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("aggressive_run"))
                {
                    fielders[i].GetComponent<Animator>().SetBool("tempFielderChasing", true);
                }
                //Give direction to run
                if (_dis > 25 && _distFromCentre < 40 && doOnceGivingDirectionAnim)
                {
                    // The first fielder within 40 of centre and more than 25 from the ball plays
                    // the left or right pointing clip, chosen by comparing the ball's line at his
                    // range with his GetSpineBonePositionObject(7) point.
                    Ray newRay;
                    newRay = new Ray();
                    newRay.origin = ballInitialPos;
                    newRay.direction = ballDirection;
                    float _rayTotal = Vector3.Distance(ballInitialPos, fielders[i].transform.position);
                    Vector3 _Point = newRay.GetPoint(_rayTotal);
                    Vector3 _partitionPos = fielders[i].GetComponent<GetFielderHandBone>().GetSpineBonePositionObject(7).transform.position;
                    float _pointDist = Vector3.Distance(_partitionPos, _Point);
                    if (_pointDist > _dis)
                    {
                        doOnceGivingDirectionAnim = false;
                        fielders[i].GetComponent<Animator>().Play("giving_direction_to_ball");
                    }
                    else
                    {
                        doOnceGivingDirectionAnim = false;
                        fielders[i].GetComponent<Animator>().Play("giving_direction_to_ball_l");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Seconds from the start of fielding until the chosen fielder meets the ball, or 100 when none
    /// was found.
    /// </summary>
    public float GetTimeRequiredToField()
    {
        return timeRequiredToField;
    }

    /// <summary>
    /// Every fielder except the keeper, bowler and thrower turns toward the end the throw goes to
    /// (the bowler when atBowlerEnd, else the keeper) and cheers, staggered by 0.05 per index.
    /// </summary>
    public void FieldersReactionWhenThrowOn()
    {
        for(int i=0;i<FIELD_SETTINGS_FAST4;i++)
        {
            if(i != coreEngineInterfaceRef.getWKId() && i != coreEngineInterfaceRef.CEI_GetBowlerId() && i != getFielderId())
            {
                if(coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd)
                {
                    fielders[i].transform.LookAt(fielders[coreEngineInterfaceRef.CEI_GetBowlerId()].transform.position);
                    fielders[i].GetComponent<Animator>().Play("cheer01", 0, i * 0.05f);
                }
                else
                {
                    fielders[i].transform.LookAt(fielders[coreEngineInterfaceRef.getWKId()].transform.position);
                    fielders[i].GetComponent<Animator>().Play("cheer01", 0, i * 0.05f);
                }
            }
        }
    }
}
