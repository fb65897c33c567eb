/*
 * Runs a cricket ball through one delivery from release to reset, driven by the game state held by
 * CoreEngineInterfaceScript. LateUpdate keeps the ball in the bowler's hand during the run-up and
 * launches it with an impulse on release. Update turns bat contact, boundaries, LBW appeals and
 * outs into state changes and timed resets. FixedUpdate applies swing and wind before the shot,
 * then moves the ball during fielding, either on its own Rigidbody or along a kinematic parabola
 * set up by SetUpPos1ToPos2. A delivery ends in resetBallToWait, which parks the ball, re-arms the
 * once-per-delivery flags and hands control back to bowling or the UI.
 */
using UnityEngine;
using System.Collections;

public class ballphysicsScript : MonoBehaviour
{
    private bool startBowlingStatus = true;
    private Rigidbody ballRigidBody;
    private TrailRenderer trail;
    private PhysicMaterial physMat;
    /// <summary>
    /// Replaced on every release by the DIR_X/Y/Z values of the current BallData; executeThrowBall
    /// multiplies it by Magnitude to get the release impulse.
    /// </summary>
    public Vector3 mBowlingDirection = new Vector3(0, 0, -1);//Default direction of bowling
    /// <summary>
    /// Impulse added once, on the first collision after release (see OnCollisionEnter); filled per
    /// delivery from the ABP_X/Y/Z values of BallData.
    /// </summary>
    public Vector3 mBowlingAfterBounceParam = new Vector3(0, 1, 0);
    private Vector3 mtmpVector3;
    /// <summary>
    /// Parking spot 1000 units above the origin, used to keep the ball out of view while waiting to
    /// bowl, in umpire states and under user control.
    /// </summary>
    private Vector3 mThousandY = new Vector3(0f, 1000f, 0f);

    private float ballSpeed = 1;
    private float ballLength = 1;
    private float ballWeight = 0.5f;

    public GameObject coreBattingObj;
    public GameObject coreBowlingObj;
    public GameObject coreBallModuleObj;
    public GameObject coreFieldingModuleObj;
    public GameObject wicketsObj;
    public BatGrid _BatGrid;
    private bool doOnceBallRelease = true;
    private float startbowlingTimer;

    public GameObject coreEngineInterfaceObj;
    private CoreEngineInterfaceScript coreEngineInterfaceScriptRef;
    private CoreBattingScript mCoreBatting;
    private CoreFieldingScript mCorFielding;
    private CoreBowlingScript mCoreBowlingScript;

    public GameObject coreCameraObj;
    private Vector3 origballFordelayPos;
    
    /// <summary>
    /// Restored as Physics.gravity at the start of each run-up, because the keeper-hit pop-up in
    /// FixedUpdate raises global gravity to -19.
    /// </summary>
    private Vector3 mGravityVal = new Vector3(0f, -9.8f, 0f);

    /// <summary>
    /// Multiplier on the vertical part of the shot; executeyBatReaction recomputes it for every hit
    /// and then scales it by the bat angle factor.
    /// </summary>
    public float yFactor = 0.2f;

    private bool doOnceFielderGiveUp;
    
    //CAMERA CTRL
    private bool resetAfterMiss;
    /// <summary>
    /// When set, a fielder's throw flies for 0.8 seconds at the stumps, and on arriving within 1
    /// unit the ball turns dynamic and directHitWicket takes over.
    /// </summary>
    public bool directHit;
    /// <summary>
    /// When set and the thrower is not the keeper, the throw is aimed at a miss point beside the
    /// stumps; it is cleared again after any aimed throw.
    /// </summary>
    public bool directHitMissOn;
    public ReplayBatHitTrigger _ReplayHitTrigger;
    /// <summary>
    /// When false, the bat's contribution to the shot is cut to 20 percent.
    /// </summary>
    public bool _InPowerFrame = true;
    /// <summary>
    /// Sampled once per delivery on the first BALLRELEASE frame from the bowling script's dummy
    /// ball; decides an LBW verdict and whether a pad hit may skip the appeal.
    /// </summary>
    private bool willhitStumps;

    // bat collision
    private Vector3 edgeVector = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Lengthens each post-play wait in FixedUpdate from 2 to 3 seconds before the ball is reset.
    /// </summary>
    public bool oneSecDelayOn;

    //Ball Throw
    private BallTrailColor mBallTrailColor;
    /// <summary>
    /// Re-armed on the first run-up frame and cleared once the ball is launched, so the release in
    /// LateUpdate runs once per delivery.
    /// </summary>
    private bool executeBallStatus = true;
    private string currballType = string.Empty;
    /// <summary>
    /// While true, FixedUpdate pushes the ball sideways with swing and wind; Update clears it after
    /// one second has built up in throwballtimer.
    /// </summary>
    private bool throwBallStatus;
    /// <summary>
    /// Incoming ball speed handed over by triggerBatHit.
    /// </summary>
    private float throwballSpeed = 1.0f;
    private float throwballtimer;
    private Vector3 origVel;
    private float windForce;
    private float spinForce;
    private float swingForce;
    private float xrange;
    public Vector3 ballVel = Vector3.zero;
    public Vector3 _forcedVelocity = new Vector3(0f, 1f, 0f);
    private Vector3 mRandomVec = new Vector3(8f, 0f, 0f);
    /// <summary>
    /// Set when a pad hit draws no appeal; Update then resets the ball after the 2-second LBW wait
    /// instead of asking the umpire.
    /// </summary>
    public bool noLbwAppeal;

    //Fielding
    public float throwTime = 1.0f;
    /// <summary>
    /// Makes sure the catchable-ball parabola is set up only once per delivery; resetBall arms it
    /// again.
    /// </summary>
    private bool setUpPosBool = true;
    private Vector3 mZeroVec = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Gravity used by TrajectoryUpdate; every SetUpPos1ToPos2 call stores its own value here, so a
    /// throw that passes this field reuses the last one stored (-9.6 after a catch setup, -9.8
    /// before any).
    /// </summary>
    private float gravity = -9.8f;
    private float wind = 1;
    private Vector3 mTempVector;
    
    private bool touchToStartBowling = false;
    private bool waitToStartBowling = false;

    /// <summary>
    /// Keeps the 3-second out handler in Update from firing twice; cleared only when the next
    /// bowling run starts.
    /// </summary>
    private bool doonceresetballtowait = false;

    private bool isSpinBall = false;
    private bool isBatsmanLefty = false;
    private bool isBowlingSideChange;

    private float blowledOutTimer;
    private float changeStateCounter;
    private bool changeStateOn;
    private int collisionBatState = -1;

    /// <summary>
    /// Seconds since release. In replay the bat reaction fires once this passes
    /// prevBallReleseTimer, the moment saved during live play.
    /// </summary>
    private float ballReleseTimer;
    private bool bowledReplayOn = false;
    
    //BALL Bounce on ground
    private bool doOnceBounceOnRope = false;
    /// <summary>
    /// Latches set once per-axis damping in FixedUpdate has brought that velocity component past
    /// zero, so damping stops rather than pushing the ball back the other way.
    /// </summary>
    private bool stopXPlus = false;
    private bool stopXMinus = false;
    private bool stopZPlus = false;
    private bool stopZMinus = false;

    private float prevBallReleseTimer;
    
    /// <summary>
    /// Lets only the first bat collision of a delivery count in live play; re-armed at the run-up
    /// and when waiting to bowl.
    /// </summary>
    private bool batCollidedStatusDoOnce;
    
	/// <summary>
	/// Set by a pad hit; Update then waits 2 seconds before giving or dropping the LBW verdict.
	/// </summary>
	private bool lbwTriggered;

    //BALL RESET
    private float gameStuckTimer;
    private float umpireLbwTimer;
    public bool lbwTest;
    /// <summary>
    /// Horizontal distance of the ball from the world origin. Update checks it against 80.6 for the
    /// rope bounce and 81 for a boundary; FixedUpdate damps the roll only inside 70.
    /// </summary>
    public float ballDistFromOrigin;

    /// <summary>
    /// Set when a bat contact is accepted and used up by the next Update, so the shot reaction runs
    /// one frame later; FixedUpdate samples bat-ball data while it is set.
    /// </summary>
    private bool batHitDelay;
    private float bathitdelaytimer;
    private float batsmanPower;

    /// <summary>
    /// Limits the after-bounce and spin impulses to the first collision of each delivery; re-armed
    /// on the first run-up frame.
    /// </summary>
    private bool doOncePitchCollided = true;
    private float afterBounceParameter = 0.2f;

    public Vector3 _ReplayBatHitPos;
    /// <summary>
    /// Force given to the ball by the last live shot; it is not recomputed during a replay.
    /// </summary>
    public Vector3 _PrevForce;

    public bool _BallHitTheBatFlag;

    /// <summary>
    /// Tutorial override for the next shot, set by SetBatForceForTutorialOnly and used once by
    /// BallReactionFromBat.
    /// </summary>
    private Vector3 mForceVectorForTutorial;
    private bool mIsTut = false;
    private float mForceMultiplyier;
    private float mForceMaxMagnitude;
    private float mForceMinMagnitude;
    /// <summary>
    /// While true, BallReactionFromBat ignores a bat hit; it starts true and is cleared on the
    /// first frame of each run-up.
    /// </summary>
    public bool bodyCollided = true;

    private AudioClip mShotSFX;

    /// <summary>
    /// Lets only one miss-throw be launched per delivery; resetBall re-arms it.
    /// </summary>
    private bool doOnceHitMissOn = true;

    public TrailRenderer pTrail
    {
        get
        {
            return trail;
        }
    }

    /// <summary>
    /// The components must be cached before resetBall runs, since it needs the Rigidbody and the
    /// batting, fielding and bowling references taken from CoreEngineInterfaceScript.
    /// </summary>
    void Start()
    {
        coreEngineInterfaceScriptRef = coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>();

        ballRigidBody = this.GetComponent<Rigidbody>();
        trail = this.GetComponent<TrailRenderer>();
        mBallTrailColor = this.GetComponent<BallTrailColor>();
        physMat = this.GetComponent<Collider>().material;

        mCoreBatting = coreEngineInterfaceScriptRef.GetCoreBatting();
        mCorFielding = coreEngineInterfaceScriptRef.GetCoreFielding();
        mCoreBowlingScript = coreEngineInterfaceScriptRef.GetCoreBowling();

        resetBall();
    }

    /// <summary>
    /// Launches the ball with a one-off impulse and stores the swing, wind and spin that
    /// FixedUpdate and OnCollisionEnter apply later.
    /// </summary>
    public void throwBall(Vector3 _force, float _bounce, float _windF, float _spinF, float _swingF)
    {
        physMat.bounciness = _bounce;

        // Velocities are zeroed first so the launch depends only on the impulse and the mass; with
        // mass 1, an impulse of (1.5,-3,-30) leaves a velocity of (1.5,-3,-30).
        ballRigidBody.isKinematic = false;
        ballRigidBody.velocity = mZeroVec;
        ballRigidBody.angularVelocity = mZeroVec;
        ballRigidBody.AddForce(_force, ForceMode.Impulse);

        windForce = _windF;
        spinForce = _spinF;
        swingForce = _swingF;

        GetComponent<BallTrailColor>().ResetColor();

        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ THROW BALL ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
    }

    /// <summary>
    /// Makes the ball kinematic and still, clears the per-delivery bat, spin and state flags, and
    /// resets the out status and the wickets. Anything that launches the ball must turn off
    /// kinematic again after calling this.
    /// </summary>
    void resetBall()
    {
        ballRigidBody.isKinematic = true;
        ballRigidBody.velocity = mZeroVec;
        ballRigidBody.angularVelocity = mZeroVec;
        doOnceHitMissOn = true;
        changeStateOn = false;
        doonceSpin = false;
        startCheckForCollision = false;
        setBatCollision(false);
        setUpPosBool = true;
        coreBallModuleObj.GetComponent<CoreBallModuleScript>().resetOutStatus();
        wicketsObj.GetComponent<wicketScript>().resetWickets();
    }

    /// <summary>
    /// Runs after Update and after animation, so the ball placed at the bowler's hand matches the
    /// pose shown in the same frame.
    /// </summary>
    void LateUpdate()
    {
        if (coreEngineInterfaceScriptRef.CEI_getPauseStatus() == true)
        {
            return;
        }

        // While waiting to bowl the trail is hidden and the release flag is re-armed, so the next
        // run-up starts with a fresh reset.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
        {
            trail.Clear();
            trail.enabled = false;
            doOnceBallRelease = true;
        }

        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
        {
            trail.Clear();
            trail.enabled = false;

            // Only the first run-up frame of a delivery gets here; it resets every per-delivery
            // flag and timer, and doOnceBallRelease then stays false until the ball is released.
            if (doOnceBallRelease == true)
            {
                noLbwAppeal = false;
                oneSecDelayOn = false;
                bodyCollided = false;
                GetComponent<SphereCollider>().radius = 0.78f;
                doOnceKeeperCam = true;
                padCollided = false;
                doOncePitchCollided = true;
                ballHitBatBeforeLBW = false;
                mCoreBowlingScript.GetBowlerObj().GetComponent<Animator>().SetBool("regrettrigger", false);
                lbwTest = false;
                gameStuckTimer = 0f;
                ballWithWKTimer = 0f;
                doOnceBallRelease = false;
                executeBallStatus = true;
                ballReleseTimer = 0;
                doOnceFielderGiveUp = true;
                runOut = false;
                ballHitBatBeforeLBW = false;
                Physics.gravity = mGravityVal;
                transform.position = mThousandY;
                doOnceBounceOnRope = true;
                stopXPlus = false;
                stopXMinus = false;
                stopZPlus = false;
                stopZMinus = false;
                batCollidedStatusDoOnce = true;
            }
            // Every run-up frame the ball snaps to the bowler's hand, overriding the parking
            // position set just above.
            transform.position = mCoreBowlingScript.getHandPos();
            
        }

        if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            // doOnceBallRelease is false only on the first BALLRELEASE frame after a run-up, so
            // the stumps prediction is read once per delivery.
            if (doOnceBallRelease == false)
            {
                willhitStumps = mCoreBowlingScript._DummyBall.HitsStumps();
            }

            doOnceBallRelease = true;
            // Until the bowler's throw action reports ready, the ball stays in hand; on that frame
            // it moves to the fixed release point, the bowler camera is let go and the ball is
            // launched once.
            if (executeBallStatus == true)
            {
                if (mCoreBowlingScript.getThrowActionStatus())
                {
                    transform.position = mCoreBowlingScript.getFixedPos();
                    coreCameraObj.GetComponent<CoreCameraScript>().setfollowBowlerCam(false);
                    executeBallStatus = false;
                    executeThrowBall();
                }
                else
                {
                    // Ball w/ Bowler
                    transform.position = mCoreBowlingScript.getHandPos();
                }
            }
        }

        // The camera is fed the final ball position every frame that is not paused, whatever the
        // game state.
        coreCameraObj.GetComponent<CoreCameraScript>().updateCameraSysytem(transform.position);
    }

    /// <summary>
    /// Ends a delivery. A pending no-ball turns the next ball into a free hit and a used free hit
    /// is cleared. The ball is parked 1000 units higher, the next state is chosen, and fielders,
    /// batting and camera are reset.
    /// </summary>
    public void resetBallToWait()
    {
        if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true)
        {
            coreEngineInterfaceScriptRef.CEI_setNoBallStatus(false);
            coreEngineInterfaceScriptRef.CEI_SetFreeHitStatus(true);
        }
        else if (coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
        {
            coreEngineInterfaceScriptRef.CEI_SetFreeHitStatus(false);
        }
        coreEngineInterfaceScriptRef.CEI_setBatHitBall(false);
        ballRigidBody.velocity = mZeroVec;
        transform.position = transform.position + mThousandY;
        startBowlingStatus = false;
        waitToStartBowling = true;
        touchToStartBowling = false;
        print("getGameWon " + coreEngineInterfaceScriptRef.CEI_getGameWon() + " getBowlerFieldSetting " + coreEngineInterfaceScriptRef.CEI_getBowlerFieldSetting() + " getOverEnd " + coreEngineInterfaceScriptRef.CEI_getOverEnd() + " IsReplayOn " + coreEngineInterfaceScriptRef.CEI_IsReplayOn());
        // A won game or open field settings hand control to USER_CONTROL_ON and wait for the UI;
        // otherwise play waits to bowl and the per-delivery physics flags are re-armed.
        if (coreEngineInterfaceScriptRef.CEI_getGameWon() ||
            coreEngineInterfaceScriptRef.CEI_getBowlerFieldSetting()
            )
        {
            coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON);
            coreEngineInterfaceScriptRef.CEI_setOverEnd(false);
            // wait for calls from UI to trigger start bowling
        }
        else
        {
            coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING);
            ResetBallPhysicsWaitStartBowling();
        }

        resetBall();
        ballReleseTimer = 0;
        mCorFielding.InitFielderPositions();
        mCoreBatting.resetBatting();

        gameResetTimer = 0;
        coreCameraObj.GetComponent<CoreCameraScript>().resetCameraWait();
    }

    public bool getIsSpinBall()
    {
        return isSpinBall;
    }

    public bool getIsBatsManLefty()
    {
        return isBatsmanLefty;
    }

    public bool gettIsBowlingSideChange()
    {
        return isBowlingSideChange;
    }

    /// <summary>
    /// Per-frame state machine for what follows contact: out handling, boundaries, the fielding
    /// watchdog, LBW decisions and bat-hit detection. Its early returns set the order in which
    /// these are checked.
    /// </summary>
    void Update()
    {
        if (mCoreBatting == null || mCorFielding == null || mCoreBowlingScript == null)
            return;

        // Checked before the pause test, so under user control the ball stays parked even while
        // paused.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) //Wait for touch to start bowling
        {
            transform.position = mThousandY;
            return;
        }

        if (coreEngineInterfaceScriptRef.CEI_getPauseStatus() == true)
        {
            return;
        }

        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE)
        {
            transform.position = mThousandY;
        }


        // After a bowled or catch-out the ball slows by 5 percent each frame (0.95^60 is about
        // 0.046, so about 5 percent of its speed is left after 60 frames). After 3 seconds a
        // replay resets directly and live play moves to the umpire.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT || coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT)
        {
            blowledOutTimer += Time.deltaTime;
            ballRigidBody.velocity *= 0.95f;

            if (blowledOutTimer > 3)
            {
                if (doonceresetballtowait == false)
                {
                    
                    if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == true)
                    {
                        doonceresetballtowait = true;
                        _fieldingOn = false;
                        resetBallToWait();
                        blowledOutTimer = 0;
                        bowledReplayOn = false;
                        coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(false);
                    }
                    else
                    {
                        doonceresetballtowait = true;
                        blowledOutTimer = 0;
                        _fieldingOn = false;
                        coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                        // A no-ball or free-hit delivery makes the umpire signal no-ball instead
                        // of out.
                        if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                        {
                            coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                        }
                        else
                        {
                            coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);
                        }
                    }
                }
            }
            else
            {
                // During the 3-second window of a live bowled dismissal the bowler celebrates, and
                // bowledReplayOn stops the replay from running the bat reaction again.
                if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == false)
                {
                    if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT)
                    {
                        mCoreBowlingScript.GetBowlerObj().GetComponent<Animator>().SetBool("celebration_bowling", true);
                        bowledReplayOn = true;
                    }
                }

            }
        }

        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
        {
            transform.position = mThousandY;
            doOnceBounceOnRope = true;
            stopXPlus = false;
            stopXMinus = false;
            stopZPlus = false;
            stopZMinus = false;
            batCollidedStatusDoOnce = true;
        }

        // Worked example: a ball at (60, 5, 60) is sqrt(7200), about 84.9 units out, which is past
        // the 81 boundary line.
        ballDistFromOrigin = Vector3.Distance(mZeroVec, new Vector3(transform.position.x, 0f, transform.position.z));

        // The bat reaction queued last frame is dropped if the ball has since been ruled bowled or
        // sent to an LBW check.
        if (batHitDelay == true)
        {            
            batHitDelay = false;
            if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT)
            {
                if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.LBWSTATE)
                {
                    triggerBatHitReaction();
                }
            }
        }

        // Past 80.6 units and below 0.3 height the ball bounces off the rope once: velocity
        // (20,-5,10) becomes (8,-2,4) plus (0,6,0), giving (8,4,4).
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
        {
            if (ballDistFromOrigin > 80.6f)
            {
                if (transform.position.y < 0.3f)
                {
                    if (doOnceBounceOnRope == true)
                    {
                        doOnceBounceOnRope = false;
                        ballRigidBody.velocity *= 0.4f;
                        ballRigidBody.velocity += new Vector3(0f, 6f, 0f);
                    }
                }
            }

            gameStuckTimer += Time.deltaTime;
            if (gameStuckTimer > 10f)
            {
                coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(false);
                resetBallToWait();
            }
        }

        // After a boundary, Update waits 2 seconds, then resets straight away in replay or
        // multiplayer, or sends the umpire to signal four or six; both flags are cleared either
        // way.
        if (changeStateOn == true)
        {
            changeStateCounter += Time.deltaTime;
            if (changeStateCounter >= 2)
            {
                print(mCorFielding.isSixOn + " isFour " + mCorFielding.isFourOn);
                if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == true)
                {
                    coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(false);
                    resetBallToWait();
                }
                else if (coreEngineInterfaceScriptRef.getMultiplayerMode())
                {
                    resetBallToWait();
                }
                else
                {
                    coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                    if (mCorFielding.isFourOn == true)
                    {
                        coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FOUR);
                    }
                    else if (mCorFielding.isSixOn == true)
                    {
                        coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_SIX);
                    }
                }
                mCorFielding.isSixOn = false;
                mCorFielding.isFourOn = false;
                changeStateCounter = 0;
                changeStateOn = false;
            }
        }
        else
        {
            // When fielding has flagged a six or four and the ball passes 81 units, the runs are
            // set, fielders give up once, and the rest of this frame's Update is skipped.
            if (mCorFielding.isSixOn == true)
            {
                if (ballDistFromOrigin > 81)
                {
                    changeStateOn = true;
                    changeStateCounter = 0;

                    coreEngineInterfaceScriptRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.SIXRUNS);
                    if (doOnceFielderGiveUp == true)
                    {
                        coreEngineInterfaceScriptRef.coreFieldingScriptRef.setFielderGiveUpAnim();
                        doOnceFielderGiveUp = false;
                    }
                    return;
                }
            }
            else if (mCorFielding.isFourOn == true)
            {
                if (ballDistFromOrigin > 81)
                {
                    changeStateCounter = 0;
                    changeStateOn = true;

                    coreEngineInterfaceScriptRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNS);
                    if (doOnceFielderGiveUp == true)
                    {
                        coreEngineInterfaceScriptRef.coreFieldingScriptRef.setFielderGiveUpAnim();
                        doOnceFielderGiveUp = false;
                    }
                    return;
                }
            }
        }

        if (throwBallStatus == true)
        {
            throwballtimer += Time.deltaTime;     
            if (throwballtimer >= 1)
            {
                throwballtimer = 0f;
                throwBallStatus = false;
            }
        }
        
		// The LBW verdict waits 2 seconds and is given only if the bat was not touched first. With
		// no appeal the ball just resets; otherwise the umpire gives out when the stumps
		// prediction says the ball would hit, and not out otherwise.
		if(lbwTriggered==true)
		{	
            umpireLbwTimer += Time.deltaTime;
			if(umpireLbwTimer>2.0 && ballHitBatBeforeLBW == false)
			{
                if (noLbwAppeal == true)
                {
                    lbwTriggered = false;
                    noLbwAppeal = false;
                    umpireLbwTimer = 0f;
                    resetBallToWait();
                }
                else
                {
                    coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                    
                    if (willhitStumps == true)
                    {
                        coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);
                        coreEngineInterfaceScriptRef.CEI_setLbwOut(true);
                        coreEngineInterfaceScriptRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.LBWOUT);

                        if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null)
                        {
                            coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_LBW_OUT, 0);
                        }
                    }
                    else
                    {
                        coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT);
                        coreEngineInterfaceScriptRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.NOTOUT);
                        // lbwTest marks a delivery that was ruled not out on LBW.
                        lbwTest = true;

                        if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null)
                        {
                            coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_LBW_NOTOUT, 0);
                        }
                    }
                    lbwTriggered = false;
                    umpireLbwTimer = 0f;
                }

				
			}
		}

        // Bat contact is looked for only after triggerBatHit has armed startCheckForCollision.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            ballReleseTimer += Time.deltaTime;
            if (startCheckForCollision == true)
            {
                // In a replay the reaction fires when the live contact time is passed, when a bat
                // collision is reported, or when the ball gets beyond z = -11, unless the replay
                // is of a bowled dismissal.
                if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == true)
                {
                    if (bowledReplayOn == false)
                    {
                        if ((ballReleseTimer > prevBallReleseTimer) || (getBatCollision() == true) || transform.position.z < -11f)
                        {
                            batballnearestDist = mCoreBatting.getBatBallNearestDist();
                            triggerBatHitDelay();
                            batCollidedStatus = false;
                            startCheckForCollision = false;
                            prevBallReleseTimer = 0;
                            ballRigidBody.isKinematic = false;
                            origballFordelayPos = ballRigidBody.gameObject.transform.position;
                        }
                    }
                }
                else
                {
                    // In live play only the first reported bat collision counts; the bat's box
                    // collider is switched off and the contact time is saved for the replay.
                    if (batCollidedStatus == true && batCollidedStatusDoOnce)
                    {
                        mCoreBatting.DisableBoxCollider();
                        batCollidedStatusDoOnce = false;
                        batballnearestDist = mCoreBatting.getBatBallNearestDist();
                        ballHitBatBeforeLBW = true;
                        triggerBatHitDelay();
                        batCollidedStatus = false;
                        startCheckForCollision = false;
                        prevBallReleseTimer = ballReleseTimer;
                        ballRigidBody.isKinematic = false;
                        origballFordelayPos = ballRigidBody.gameObject.transform.position;
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Queues the shot reaction for the next Update and restarts its timer.
    /// </summary>
    void triggerBatHitDelay()
    {
        Debug.Log("bat collision, now react1! GameState 2" + coreEngineInterfaceScriptRef.CEI_GetGAMESTATE());
        batHitDelay = true;
        bathitdelaytimer = 0f;

    }

    /// <summary>
    /// batReactionVec is made unit length so that the shot's strength comes only from the zone and
    /// power factors applied in executeyBatReaction. The follow camera starts 0.35 seconds later
    /// and time scale goes back to normal.
    /// </summary>
    void triggerBatHitReaction()
    {
        float _powerVal = 1f;
        float _ballSpeedFactor = (_powerVal) * ((2f - throwballSpeed) * (2f - throwballSpeed)) * 2f;
        float _xAdjustFactor = Random.Range(5f, 10f);

        batReactionVec.Normalize();

        executeyBatReaction();
        LeanTween.delayedCall(0.35f, () => { coreCameraObj.GetComponent<CoreCameraScript>().triggerfollowCamStatus(transform.position); });
        physMat.bounciness = 0.35f;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// The stored value is what executeyBatReaction passes to BatGrid.WhichBatZone.
    /// </summary>
    public void SetBatsmanPower(float _val)
    {
        batsmanPower = _val;
    }

    public float GetBatsmanPower()
    {
        return batsmanPower;
    }

    
    public void SetYFactor(float _val)
    {
        yFactor = _val;
    }

    /// <summary>
    /// Arms a one-shot override for the next bat hit: with the default maximum of 0 the given
    /// vector replaces the shot, otherwise the shot magnitude is pulled into the min/max range.
    /// </summary>
    public void SetBatForceForTutorialOnly(Vector3 aForceVector, float aMinMagnitude = 0f, float aMaxMagnitude = 0f)
    {
        mIsTut = true;
        mForceVectorForTutorial = aForceVector;
        mForceMinMagnitude = aMinMagnitude;
        mForceMaxMagnitude = aMaxMagnitude;
    }

    /// <summary>
    /// Builds the shot force: the first BatGrid on the striker gives a zone factor and an edge
    /// vector. The factor is scaled by the global multiplier, doubled, and applied to the unit bat
    /// direction, then shaped by the vertical factor, bat angle, edge and power frame.
    /// </summary>
    private void executeyBatReaction()
    {
        coreEngineInterfaceScriptRef._BallHitTheBatFlag = true;
        trail.enabled = true;

        float _xFactor = 1f;         //Min sweeting Factor
        float _zoneFactor = 0.1f;

        string _point = coreEngineInterfaceScriptRef.CEI_getClosestPointName();
        GameObject _strikerBatsman = mCoreBatting.GetStrikerBatsman();
        BatGrid[] _batGrid = _strikerBatsman.GetComponentsInChildren<BatGrid>();

        if (_batGrid[0])
        {
            _BatGrid = _batGrid[0];
            _zoneFactor = _batGrid[0].WhichBatZone(batsmanPower, _point, out edgeVector);
        }
        // The variance is fixed at 1 here, so the next line doubles the reaction: a zone factor of
        // 0.5 with a multiplier of 20 gives 10, then 20, and the unit direction becomes 20 long.
        batsmanPowerVariance = 1f;
                
        float _reactionF = _zoneFactor * (float)GamePlayData.Instance._GamePlayParams._GlobalBatPowerMultiplier;
        _reactionF = _reactionF + (_reactionF * batsmanPowerVariance);
           
        batReactionVec.Scale(new Vector3(_reactionF, _reactionF, _reactionF));

        // A normal shot takes its lift from the batting script's normal Y value times 0.1. A power
        // shot takes it from the shot table times the VR yValue, and falls back to the aggressive
        // Y value when that product is not positive.
        if (batPowerStatus == false)
        {
            yFactor = mCoreBatting._NormalYValue * 0.1f;

            mShotSFX = GamePlayData.Instance._GamePlayParams.GetAudioForShot(mCoreBatting.currentShot);
        }
        else
        {
            float powerFactor = GamePlayData.Instance._GamePlayParams.GetYfactorAndAudio(mCoreBatting.currentShot, out mShotSFX);
            powerFactor *= VRManager.pVRManagerInstance.yValue;
            if (powerFactor > 0f)
            {
                yFactor = powerFactor;
            }
            else
            {
                yFactor = mCoreBatting._AggresiveYValue;
            }
        }
        Debug.Log("<color=green><b> yFactor " + yFactor + "</b></color>");

        float _xFx = 1.0f;

        // The angle between the bat's axis and world up, times 0.005, scales the lift: a bat at 90
        // degrees gives 0.45, so a yFactor of 2 becomes 0.9.
        float _batAngle = Vector3.Angle(_batGrid[0].transform.TransformVector(-_batGrid[0].transform.right), Vector3.up);
        float _batAngleFactor = (_batAngle) * 0.005f;

        // For an edge the edge vector is scaled, the ball's incoming velocity is blended in, and
        // _xFactor becomes 0, so the bat's reaction drops out and the shot is the edge vector
        // alone.
        if (edgeVector.sqrMagnitude > 0.01f && GamePlayData.Instance._GamePlayParams._EnableEdge)
        {
            Debug.Log("<color=red><b>EDGED</b></color>" + edgeVector);
            
            BallData _currentParams = mCoreBowlingScript.getThrowBallParams(currballType);

            edgeVector.Scale(GamePlayData.Instance._GamePlayParams._OnEdgeScale);
            edgeVector += (ballRigidBody.velocity * (float)GamePlayData.Instance._GamePlayParams._BallSpeedOnEdge);
            Debug.Log(" edgeVector = " + edgeVector);

            _xFactor = 0;
            _xFx *= 0.01f;       //To decrease distance travelled
        }

        if (!_InPowerFrame)
        {
            _xFx = 0.2f;    // EARly and late cut only 20%
        }

        Debug.Log("<color=magenta>" + _batAngleFactor + "</color>");
        yFactor *= _batAngleFactor;
        StartCoroutine(PlayShotAudio());

        // Only live play places the replay hit trigger and computes and applies the force; during
        // a replay _PrevForce keeps its live value and is not applied here.
        if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == false)
        {
		
            _ReplayHitTrigger.gameObject.SetActive(true);
            _ReplayHitTrigger.transform.position = CoreEngineInterfaceScript_Extended.CEI_getBallPosition(coreEngineInterfaceScriptRef);
            // Worked example with no edge: a scaled reaction of (4, 10, 18), _xFactor 1, _xFx 1
            // and yFactor 0.3 gives a force of (4, 3, 18).
            _PrevForce = edgeVector + new Vector3(batReactionVec.x * _xFactor * (_xFx), batReactionVec.y * _xFactor * yFactor * (_xFx), batReactionVec.z * _xFactor * (_xFx));
            // A near-zero shot gets a small sideways x of 0.1, so a force of (0, 0.2, 0) becomes
            // (0.1, 0.2, 0).
            if(_PrevForce.magnitude < 0.4f && _PrevForce.x < 0.3f)
            {
                _PrevForce.x = 0.1f;
            }
            BallReactionFromBat(_PrevForce,physMat.bounciness, 0, 0, 0);
        }
        if (null != mBallTrailColor)
        {
            mBallTrailColor.OnBatHit(_PrevForce.magnitude);
        }
    }

    /// <summary>
    /// The 0.05-second wait plays mShotSFX after the shot; the clip is chosen in
    /// executeyBatReaction before this coroutine starts.
    /// </summary>
    IEnumerator PlayShotAudio()
    {
        yield return new WaitForSeconds(0.05f);
        SoundManager.Instance.PlaySFXClip(mShotSFX);
    }

    /// <summary>
    /// Early-timing reaction: strength is 36 times the early percentage, grown by the variance (0.5
    /// and 1 give 36), then x and z are cut to 85 percent. The integer Random.Range(0, 4) gives 0
    /// to 3, so a one-in-four roll decides the lift band.
    /// </summary>
    void executeEarlyBatReaction(float _powerVal, float _ballSpeedFactor)
    {
        float _xAdjustFactor = 0.85f;

        float _xFactor = 36f * mCoreBatting.getEarlyPercent();

        _xFactor = _xFactor + (_xFactor * batsmanPowerVariance);

        batReactionVec.Scale(new Vector3(_xFactor, _xFactor, _xFactor));

        // The incoming speed factor is ignored and fixed at 1.
        _ballSpeedFactor = 1.0f;

        Debug.Log("bat collision, now react1! GameState 3(1)" + coreEngineInterfaceScriptRef.CEI_GetGAMESTATE());
        Debug.Log("<color=yellow>timing - EARLY</color> " + batReactionVec);
        Debug.Log("<color=yellow>_ballSpeedFactor </color> " + _ballSpeedFactor);

        if (batPowerStatus == true)
        {
            int _extraKickRand = UnityEngine.Random.Range(0, 4);
            if (_extraKickRand == 1)
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * _xAdjustFactor * UnityEngine.Random.Range(1f, 1.5f) * _ballSpeedFactor), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
            else
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * _xAdjustFactor * UnityEngine.Random.Range(0.2f, 0.4f) * _ballSpeedFactor), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
        }
        else
        {
            int _extraKickRand = UnityEngine.Random.Range(0, 4);
            if (_extraKickRand == 1)
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * _xAdjustFactor * _ballSpeedFactor * UnityEngine.Random.Range(0.2f, 0.4f)), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
            else
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * _xAdjustFactor * _ballSpeedFactor * 0.1f), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Perfect-timing reaction: base strength 35 grown by the variance. A power shot gets 1.2 times
    /// the speed and a vertical speed from the integer Random.Range(13, 20), so a whole number from
    /// 13 to 19; a normal shot keeps only 10 percent of the lift.
    /// </summary>
    void executePerfectBatReaction(float _powerVal, float _ballSpeedFactor)
    {

        float _xFactor = 35;

        _xFactor = _xFactor + (_xFactor * batsmanPowerVariance);

        batReactionVec.Scale(new Vector3(_xFactor, _xFactor, _xFactor));

        Debug.Log("bat collision, now react1! GameState 3(2)" + coreEngineInterfaceScriptRef.CEI_GetGAMESTATE());
        _ballSpeedFactor = 1f;
        if (batPowerStatus == true)
        {
            _ballSpeedFactor = 1.2f;                                         // Faster pace for Power shot
            _powerVal = UnityEngine.Random.Range(13, 20);                     // Straighter shot yaxis value
        }

        Debug.Log("<color=yellow>timing - PERFECT</color> " + batReactionVec);
        Debug.Log("<color=yellow>_ballSpeedFactor </color> " + _ballSpeedFactor + " power " + batPowerStatus);
        if (batPowerStatus == true)
        {
            Vector3 _reactVec = new Vector3((batReactionVec.x * _ballSpeedFactor), _powerVal, (batReactionVec.z * _ballSpeedFactor));
            Debug.Log("<color=yellow>_reactVec </color> " + _reactVec);
            BallReactionFromBat(new Vector3((batReactionVec.x * _ballSpeedFactor), _powerVal, (batReactionVec.z * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);

        }
        else
        {
            int _extraKickRand = UnityEngine.Random.Range(0, 4);
            BallReactionFromBat(new Vector3((batReactionVec.x * _ballSpeedFactor), (batReactionVec.y * _ballSpeedFactor * 0.1f), (batReactionVec.z * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
        }
    }

    /// <summary>
    /// Late-timing reaction: strength is 36 times the late percentage. With power the lift is
    /// doubled and a one-in-three roll (Random.Range(0, 3)) gives 1.2 to 2 times the lift instead
    /// of 0.2 to 0.4. Without power a one-in-four roll gives 0.5 to 1 instead of 0.1.
    /// </summary>
    void executeLateBatReaction(float _powerVal, float _ballSpeedFactor)
    {
        float _xAdjustFactor = 0.85f;

        float _xFactor = 36f * mCoreBatting.getLatePercent();

        _xFactor = _xFactor + (_xFactor * batsmanPowerVariance);

        batReactionVec.Scale(new Vector3(_xFactor, _xFactor, _xFactor));
        Debug.Log("bat collision, now react1! GameState 3(3)" + coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() + " " + batPowerStatus);

        _ballSpeedFactor = 1.0f;

        if (batPowerStatus == true)// power kick for strk on
        {
            _powerVal = 2;
        }

        if (batPowerStatus == true)
        {
            int _extraKickRand = UnityEngine.Random.Range(0, 3);
            if (_extraKickRand == 1)
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * UnityEngine.Random.Range(1.2f, 2f) * _ballSpeedFactor * _powerVal), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
            else
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * UnityEngine.Random.Range(0.2f, 0.4f) * _ballSpeedFactor * _powerVal), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
        }
        else
        {
            int _extraKickRand = UnityEngine.Random.Range(0, 4);
            if (_extraKickRand == 1)
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * UnityEngine.Random.Range(0.5f, 1f) * _ballSpeedFactor), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
            else
            {
                BallReactionFromBat(new Vector3((batReactionVec.x * _xAdjustFactor * _ballSpeedFactor), (batReactionVec.y * 0.1f * _ballSpeedFactor), (batReactionVec.z * _xAdjustFactor * _ballSpeedFactor)), physMat.bounciness, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Update reads this in the BALLRELEASE branch to accept a contact; resetBall clears it.
    /// </summary>
    public void setBatCollision(bool _status)
    {
        batCollidedStatus = _status;
    }

    public bool getBatCollision()
    {
        return batCollidedStatus;
    }

    /// <summary>
    /// The stored key selects the BallData at the next release and is also passed to the bowling
    /// script.
    /// </summary>
    public void setBallThrowType(string _ballType)
    {
        currballType = _ballType;
        mCoreBowlingScript.setBallThrowType(_ballType);

        Debug.Log("" + currballType);
    }

    public string getCurrBalltype()
    {
        return currballType;
    }

    /// <summary>
    /// Prepares the next delivery: clears the throw and wicket flags, resets the camera, starts the
    /// bowling run, re-arms the release and sets the batting needle for the current ball type.
    /// </summary>
    void repeatThrowBall()
    {
        attachedToWKHand = false;
        directHitWicket = false;
        resetAfterMiss = false;
        directHit = false;

        coreCameraObj.GetComponent<CoreCameraScript>().resetCameraSystem();
        mCoreBowlingScript.triggerStartBowling();
        executeBallStatus = true;
        
        mCoreBatting.setNeedleParams(currballType);

        batTimingState = 2;
    }

    /// <summary>
    /// Launches a delivery. The material is set for the pitch bounce, resetBall clears state (and
    /// turns kinematic back on), the mass is set to 1 so the impulse equals the velocity, and the
    /// BallData for the current type gives direction times magnitude.
    /// </summary>
    void executeThrowBall()
    {
        _fieldingOn = false;
        ballRigidBody.isKinematic = false;
        ballRigidBody.gameObject.transform.parent = null;
        throwOn = false;
        physMat.bounciness = 0.9f;                              //To make Bounce
        physMat.dynamicFriction = 0.6f;
        physMat.staticFriction = 0.6f;
        physMat.frictionCombine = PhysicMaterialCombine.Average;
        physMat.bounceCombine = PhysicMaterialCombine.Maximum;
        // resetBall leaves the body kinematic; throwBall below turns that off again, so this call
        // has to come first.
        resetBall();

        throwBallStatus = true;
        ballRigidBody.mass = 1.0f;
        string _ballTypeLocal = currballType;
        BallData _currentParams = mCoreBowlingScript.getThrowBallParams(_ballTypeLocal);

        if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == false)
        {
            _ReplayHitTrigger.gameObject.SetActive(false);
        }

        if (coreEngineInterfaceScriptRef.CEI_getBowlerSide() == true)
        {
            adjustForBowlingSideChange(_ballTypeLocal);
        }

        mBowlingDirection.x = _currentParams.DIR_X;
        mBowlingDirection.y = _currentParams.DIR_Y;
        mBowlingDirection.z = _currentParams.DIR_Z;

        mBowlingAfterBounceParam.x = _currentParams.ABP_X;
        mBowlingAfterBounceParam.y = _currentParams.ABP_Y;
        mBowlingAfterBounceParam.z = _currentParams.ABP_Z;

        // Worked example: a direction of (0.05, -0.1, -1) and magnitude 30 give an impulse of
        // (1.5, -3, -30).
        Vector3 _bowlingThrowVector = mBowlingDirection * _currentParams.Magnitude;

        print("<b> z on throw" + transform.position.z + "</b>");
        // Bounciness ends up at .35 for the flight. The wind passed in is twice whatever windForce
        // the last throwBall or BallReactionFromBat stored.
        throwBall(_bowlingThrowVector, .35f, windForce*2, _currentParams.Spin, _currentParams.Swing);

        origVel = ballRigidBody.velocity;
        transform.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
    }

    /// <summary>
    /// Halves and flips a negative xrange, and doubles the stored swing and spin forces.
    /// </summary>
    void adjustForBowlingSideChange(string _ballType)
    {
        if (xrange < 0f)
        {
            xrange *= -0.5f;
        }
        if (xrange >= 0f)
        {
            xrange *= 1f;
        }
        swingForce *= 2;
        spinForce *= 2;
    }

    /// <summary>
    /// Chooses the power branches in executeyBatReaction and the timing reactions.
    /// </summary>
    public void SetPowerStatus(bool _val)
    {
        batPowerStatus = _val;
        Debug.Log("SetPowerStatus " + _val);
    }

    public bool GetPowerStatus()
    {
        return batPowerStatus;
    }

    /// <summary>
    /// Called when a swing is committed: it stores the reaction direction, incoming speed and
    /// variance, and arms startCheckForCollision so Update can accept the next bat contact.
    /// </summary>
    public void triggerBatHit(int _timingState, Vector3 _reactionVec, bool _powerStatus, float _ballSpeed, float _batsmanPowerVariance)
    {
        batReactionVec = _reactionVec;
        startCheckForCollision = true;
        throwballSpeed = _ballSpeed;
        batsmanPowerVariance = _batsmanPowerVariance;
        
    }

    public void SetKinematic(bool _val)
    {
        ballRigidBody.isKinematic = _val;
    }

    /// <summary>
    /// Sets the ball's velocity after a bat hit and hands it to fielding. Unless an LBW or body
    /// contact came first, the force becomes the velocity, the horizontal speed is adjusted,
    /// replays reuse the live velocity, the state moves to INFIELDING and fielding gets the start
    /// position, velocity and direction.
    /// </summary>
    public void BallReactionFromBat(Vector3 _force, float _bounce, float _windF, float _spinF, float _swingF)
    {
        physMat.bounciness = 0.9f;                              //To make Bounce
        physMat.dynamicFriction = 0f;
        physMat.staticFriction = 0f;
        physMat.bounceCombine = PhysicMaterialCombine.Maximum;
        physMat.frictionCombine = PhysicMaterialCombine.Minimum;

        ballRigidBody.isKinematic = false;
        ballRigidBody.angularVelocity = Vector3.zero;
        ballRigidBody.angularDrag = 0.0f;

        // The material and kinematic changes above are already applied when a hit is ignored here.
        if (lbwTriggered == true || bodyCollided == true) {
            if (lbwTriggered == true) {
                Debug.Log("LBW triggered first so ignoring bat hit");
            }
            else {
                Debug.Log("BodyCollided first so ignoring bat hit");
            }
            return;
        }
                 
		ballRigidBody.velocity = Vector3.ClampMagnitude (ballRigidBody.velocity, 27f);
        // Worked example of the tutorial limit: magnitude 50 with max 30 and min 20 shrinks 50,
        // 40, 32, 25.6 and stops; the growth loop runs only when the shot first went over the
        // maximum.
        if (mIsTut)
        {
            mIsTut = false;
            if (mForceMaxMagnitude == 0)
            {
                _force = mForceVectorForTutorial;
            }
            else
            {
                var originalMag = _force.magnitude;
                if (originalMag > mForceMaxMagnitude)
                {
                    while (_force.magnitude > mForceMaxMagnitude)
                        _force *= 0.8f;
                    while (_force.magnitude < mForceMinMagnitude)
                        _force *= 1.15f;
                }
            }
        }
        ballRigidBody.velocity = (_force);
        ballDirectionVector = Vector3.Normalize(ballRigidBody.velocity);

        mTempVector = ballRigidBody.velocity;
        mTempVector.y = 0f;

        Vector3 _tmpVec = mTempVector;

        //magnitude clamping
        int _loopCnt = 0;
		float _tmpMag = _tmpVec.magnitude;
		// A horizontal speed between 22 and 27 is raised in 10 percent steps until it reaches 27:
		// 23 becomes 25.3, then 27.83. The whole velocity, vertical part included, grows by the
		// same steps.
		while (_tmpMag >22  && _tmpMag <27) { 
			_loopCnt++;
            ballRigidBody.velocity *= 1.1f;
            _tmpVec *= 1.1f;
			_tmpMag = _tmpVec.magnitude;
			if (_loopCnt > 1000) 
				break;
        }

        // Every shot then travels at least 11 horizontally: 8 becomes 8.8, 9.68, 10.65, 11.71. A
        // shot with no horizontal speed cannot grow, and the loop ends after 1001 steps.
        _tmpVec = new Vector3(ballRigidBody.velocity.x, 0f, ballRigidBody.velocity.z);
        _loopCnt = 0;
        while (_tmpVec.magnitude < 11)
        {
            _loopCnt++;
            ballRigidBody.velocity *= 1.1f;
            _tmpVec *= 1.1f;

            if (_loopCnt > 1000)
                break;
        }

        // A vertical speed over 10 marks the ball as high in the air for the rest of the engine.
        if (ballRigidBody.velocity.y > 10)
        {
            coreEngineInterfaceScriptRef.CEI_setHighInAir(true);
        }
        else
        {
            coreEngineInterfaceScriptRef.CEI_setHighInAir(false);
        }
        coreEngineInterfaceScriptRef.CEI_setBatHitBall(true);

        Debug.Log("<color=yellow>ballRigidBody.velocity </color> "+ ballRigidBody.velocity + "Magnitude "+ ballRigidBody.velocity.magnitude);
        
        // Lower bounciness after contact applies to the ball's later bounces in the outfield.
        physMat.bounciness = 0.35f;
        // A replay reuses the velocity stored in live play, so random factors in the shot cannot
        // make the replayed path differ.
        if (coreEngineInterfaceScriptRef.CEI_IsReplayOn() == false)
        {
            prevVelocity = ballRigidBody.velocity;
        }
        else
        {
            ballRigidBody.velocity = prevVelocity;
        }

        windForce = _windF;
        spinForce = _spinF;
        swingForce = _swingF;

        // From here FixedUpdate runs its fielding branch; the fielding script gets the start
        // point, velocity and direction before CalculateFielderId picks a fielder.
        _fieldingOn = true;
        coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING);
        mCorFielding.ballInitialPos = ballRigidBody.gameObject.transform.position;

        mCorFielding.ballVelocity = ballRigidBody.velocity;
        mCorFielding.ballDirection = ballDirectionVector;

        mCorFielding.CalculateFielderId();

        print ("New velocity "+ballRigidBody.velocity);
        ballVel = ballRigidBody.velocity; 
        if (VRManager.pVRManagerInstance.isHelmet)
        {
            VRManager.pVRManagerInstance.ballHitBat.Invoke();
        }      
    }


    /// <summary>
    /// Physics-step motion. After the shot it either flies the ball on a kinematic parabola when
    /// catchable, damps its roll, or handles pickup, throws and the timed reset. Before the shot,
    /// during delivery, it applies swing and wind.
    /// </summary>
    void FixedUpdate()
    {
        if(coreEngineInterfaceScriptRef.CEI_getPauseStatus() == true)
        {
            return;
        }
        // While a bat reaction is pending, the bat-ball contact point and nearest distance are
        // sampled at the physics rate.
        if (batHitDelay)
        {
            batballHitPos = mCoreBatting.getBatBallPos();
            batballnearestDist = mCoreBatting.getBatBallNearestDist();
        }

        if (_fieldingOn == true)
        {
            if (mCorFielding.ballCanBeCaught)
            {
                
                // On the first catchable step the ball turns kinematic and follows a parabola to
                // the fielding script's predicted end point over totalBallTime under -9.6 gravity.
                if (setUpPosBool == true)
                {
                    print("setUpBool");
                    Debug.Log("<color=brown><b> KINEMATIC BALLPHY 1443 </b></color>");
                    ballRigidBody.isKinematic = true;
                    SetUpPos1ToPos2(ballRigidBody.gameObject.transform.position, mCorFielding.predictedBallEndPos, -9.6f, mCorFielding.totalBallTime);
                    setUpPosBool = false;
                    ballRigidBody.angularVelocity = mZeroVec;
                }
                else if (mCorFielding.throwBallInAir == true)
                {
                    // Wicket Keeper was hit
                    if(throwBallInAirDoOnce == true)
                    {
                        throwBallInAirDoOnce = false;
                        ballRigidBody.gameObject.transform.parent = null;
                        ballRigidBody.isKinematic = false;
                        ballRigidBody.velocity = new Vector3(Random.Range(-2f,2f), 12, Random.Range(-2f, 2f));
                        ballRigidBody.angularVelocity = mZeroVec;
                        trail.enabled = false;
                    }

                    if (ballRigidBody.velocity.y < 0)
                    {
                        Physics.gravity = new Vector3(0, -19f, 0);
                    }
                }
                else if (mCorFielding.attachBall == true)
                {
                    throwBallInAirDoOnce = true;
                    ballRigidBody.gameObject.transform.parent = mCorFielding.attachObj.transform;
                    ballRigidBody.gameObject.transform.localPosition = mZeroVec;
                }
                else
                {
                    //reset predicted positions
                    if (mCorFielding.resetPredictedBallPos)
                    {
                        mCorFielding.resetPredictedBallPos = false;
                        SetUpPos1ToPos2(ballRigidBody.gameObject.transform.position, mCorFielding.predictedBallEndPos, -9.6f, mCorFielding.totalBallTime);
                    }

                    TrajectoryUpdate(); // GAMESTATE.INFIELDING
                }

            }
            else if(!mCorFielding.stopMovingBall)
            {
                if (ballDistFromOrigin < 70)
                {
                    if (ballDirectionVector.x > 0)
                    {
                        if(stopXPlus == false)
                        {
                            if (ballRigidBody.velocity.x > 0)
                            {
                                ballRigidBody.velocity -= new Vector3(Time.deltaTime * coreEngineInterfaceScriptRef.CEI_getDampFactpr() * ballDirectionVector.x, 0, 0);
                                if (ballRigidBody.velocity.x < 0)
                                {
                                    stopXPlus = true;
                                }
                            }
                        }
                        

                    }
                    if (ballDirectionVector.z > 0)
                    {
                        if (stopZPlus == false)
                        {
                            if (ballRigidBody.velocity.z > 0)
                            {
                                ballRigidBody.velocity -= new Vector3(0, 0, Time.deltaTime * coreEngineInterfaceScriptRef.CEI_getDampFactpr() * ballDirectionVector.z);
                                if (ballRigidBody.velocity.z < 0)
                                {
                                    stopZPlus = true;
                                }
                            }
                        }

                    }
                    if (ballDirectionVector.x < 0)
                    {
                        if (stopXMinus == false)
                        {
                            if (ballRigidBody.velocity.x < 0)
                            {
                                ballRigidBody.velocity += new Vector3(-Time.deltaTime * coreEngineInterfaceScriptRef.CEI_getDampFactpr() * ballDirectionVector.x, 0, 0);
                                if (ballRigidBody.velocity.x > 0)
                                {
                                    stopXMinus = true;
                                }
                            }
                        }
                    }
                    if (ballDirectionVector.z < 0)
                    {
                        if (stopZMinus == false)
                        {
                            if (ballRigidBody.velocity.z < 0)
                            {
                                ballRigidBody.velocity += new Vector3(0, 0, -Time.deltaTime * coreEngineInterfaceScriptRef.CEI_getDampFactpr() * ballDirectionVector.z);
                                if (ballRigidBody.velocity.z > 0)
                                {
                                    stopZMinus = true;
                                }
                            }
                        }
                    }
                }

                // Fielding gets the live position and velocity every step while the ball rolls.
                mCorFielding.ballPos = transform.position;
                mCorFielding.ballVelocity = ballRigidBody.velocity;
            }
            else
            {
                // The first stopped step after pickup attaches the ball to the fielder and makes
                // it kinematic. The state becomes FIELDERPICKUPBALL except on a catch-out;
                // clearing attachBall makes this happen once.
                if (mCorFielding.attachBall == true)
                {
                    if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT)
                    {
                        //No need to pickup ball if its a catchout since ball will be destroyed anyway
                    }
                    else
                    {
                        coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERPICKUPBALL);
                    }
                    mCorFielding.attachBall = false;
                    ballRigidBody.gameObject.transform.parent = mCorFielding.attachObj.transform;
                    ballRigidBody.gameObject.transform.localPosition = mZeroVec;
                    Debug.Log("<color=brown><b> KINEMATIC BALLPHY 1567 </b></color>");
                    ballRigidBody.isKinematic = true;
                    ballRigidBody.angularVelocity = mZeroVec;
                }

                // A thrown ball follows its parabola. Within 35 units the fielders react and the
                // keeper camera comes on, once per delivery. Within 1 unit a direct hit turns the
                // ball dynamic at the stumps; otherwise the keeper holds it and the state becomes
                // BALLWITHWK.
                if (throwOn == true)
                {
                    TrajectoryUpdate(); // GAMESTATE.INFIELDING
                    float _Distance = 0.0f;
                    
                    _Distance = Vector3.Distance(end_pos, transform.position);
					Vector3 _directionVec = end_pos - transform.position;
					ballDirection = _directionVec.normalized;

                    if (_Distance <= 35 && doOnceKeeperCam == true)
                    {
                        mCorFielding.FieldersReactionWhenThrowOn();
                        coreCameraObj.GetComponent<CoreCameraScript>().SetKeeperCameraOn();
                        doOnceKeeperCam = false;
                    }
                    if (directHit == true)
                    {
                        if (_Distance < 1f)
                        {
                            ballRigidBody.isKinematic = false;
                            directHitWicket = true;
                            throwOn = false;
                            gameResetTimer = 0;
                        }
                    }
                    else
                    {
                        if (_Distance < 1f)
                        {
                            attachedToWKHand = true;
                            coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLWITHWK);
                            throwOn = false;
                            gameResetTimer = 0;
                        }
                    }
                }

                // The held ball follows the keeper's hand bone, the left one during the left-hand
                // stump dislodge animation. After 2 seconds (3 with oneSecDelayOn) a third-umpire
                // review just stops the wait, a no-ball goes to the umpire, a free hit resets, and
                // anything else resets and clears runOut.
                if (attachedToWKHand == true)
                {
                    GameObject _curWK = coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().getCurrentFielderObj();
                    GameObject _wkHandBone = _curWK.GetComponent<GetFielderHandBone>().GetBonePositionObject();
                    if (_curWK.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_dislodge_stumps_one_hand"))
                    {
                        _wkHandBone = _curWK.GetComponent<GetFielderHandBone>().GetLeftHandBonePositionObject();
                    }
                    else if (_curWK.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_dislodge_stumps_one_hand"))
                    {
                        _wkHandBone = _curWK.GetComponent<GetFielderHandBone>().GetBonePositionObject();
                    }
                    transform.position = _wkHandBone.transform.position;
                    
                    gameResetTimer += Time.deltaTime;
                    float _timeToAchieve = 2.0f;
                    if(oneSecDelayOn == true)
                    {
                        _timeToAchieve = 3.0f;
                    }
                    if (gameResetTimer > _timeToAchieve)
                    {

                        Debug.Log("Ball process complete, resetiing now.");
                        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE || coreEngineInterfaceScriptRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
                        {
                            gameResetTimer = 0;
                            attachedToWKHand = false;
                        }
                        else if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                        {
                            if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true)
                            {
                                coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                                coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                            }
                            else if(coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                            {
                                resetBallToWait();
                            }
                            gameResetTimer = 0;
                            attachedToWKHand = false;
                        }
                        else
                        {
                            resetBallToWait();
                            gameResetTimer = 0;
                            runOut = false;
                            attachedToWKHand = false;
                        }
                    }
                }
                else if (resetAfterMiss == true)
                {
                    gameResetTimer += Time.deltaTime;
                    float _timeToAchieve = 2.0f;
                    if (oneSecDelayOn == true)
                    {
                        _timeToAchieve = 3.0f;
                    }
                    if (gameResetTimer > _timeToAchieve)
                    {
                        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE || coreEngineInterfaceScriptRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
                        {
                            gameResetTimer = 0;
                            resetAfterMiss = false;
                        }
                        else if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                        {
                            if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true)
                            {
                                coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                                coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                            }
                            else if (coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                            {
                                resetBallToWait();
                            }
                            gameResetTimer = 0;
                            resetAfterMiss = false;
                        }
                        else
                        {
                            resetBallToWait();
                            gameResetTimer = 0;
                            runOut = false;
                            resetAfterMiss = false;
                        }
                    }
                }
                else if (directHitWicket == true)
                {
                    gameResetTimer += Time.deltaTime;
                    if (directHitMissOn == false)
                    {
                        ballRigidBody.velocity = ballDirection * 8f;
                    }
                    float _timeToAchieve = 2.0f;
                    if (oneSecDelayOn == true)
                    {
                        _timeToAchieve = 3.0f;
                    }
                    if (gameResetTimer > _timeToAchieve)
                    {
                        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE || coreEngineInterfaceScriptRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
                        {
                            gameResetTimer = 0;
                            directHitWicket = false;
                        }
                        else if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                        {
                            if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus() == true)
                            {
                                coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);
                                coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                            }
                            else if (coreEngineInterfaceScriptRef.CEI_getFreeHitStatus() == true)
                            {
                                resetBallToWait();
                            }
                            gameResetTimer = 0;
                            directHitWicket = false;
                        }
                        else
                        {
                            resetBallToWait();
                            gameResetTimer = 0;
                            runOut = false;
                            directHitWicket = false;
                        }
                    }
                }

                // The fielding script's throw request is used once; the state becomes
                // FIELDERTHROWBALL and the aim depends on miss mode, direct-hit chances and
                // running.
                if (coreFieldingModuleObj.GetComponent<CoreFieldingScript>().triggerThrow == true)
                {
                    coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL);
                    mCorFielding.triggerThrow = false;
                    float _diff = 0f;
                    float _minDiffForRunOut = 1f;

                    GetComponent<BallTrailColor>().OnFielderThrow(throwTime);

                    GameObject _curWK = coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().getCurrentFielderObj();
                    // A miss-throw aims at miss points 0 or 1 at the keeper's end and 2 or 3 at
                    // the bowler's end (the integer range leaves out its top). With neither end
                    // set it aims at the origin. The horizontal speed equals the distance, so 10
                    // units away gives 10 along the ground with an upward speed of 4.
                    if (directHitMissOn == true && mCorFielding.fielderIsWicketKeeper == false)
                    {
                        if (doOnceHitMissOn == true)
                        {
                            Vector3 _throwTo = Vector3.zero;
                            if (coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd == true)
                            {
                                _throwTo = wicketsObj.GetComponent<wicketScript>().wicketMissPoints.transform.GetChild(Random.Range(0, 2)).transform.position;
                            }
                            else if (coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd == true)
                            {
                                _throwTo = wicketsObj.GetComponent<wicketScript>().wicketMissPoints.transform.GetChild(Random.Range(2, 4)).transform.position;
                            }

                            Vector3 _dirVec = _throwTo - transform.position;
                            ballRigidBody.isKinematic = false;
                            ballRigidBody.velocity = Vector3.zero;
                            print("velocity1 " + ballRigidBody.velocity);
                            float _dist = Vector3.Distance(_throwTo, transform.position);
                            float _forceMulti = _dist < 12 ? 15 : _dist > 12 && _dist < 24 ? 30 : 45;
                            ballRigidBody.velocity = new Vector3(_dirVec.normalized.x * _dist, 4f, _dirVec.normalized.z * _dist);
							ballRigidBody.transform.parent = null;
                            print("velocity2 " + ballRigidBody.velocity);
                            doOnceHitMissOn = false;
                            resetAfterMiss = true;
                        }
                    }
                    else
                    {
                        mCoreBatting.DisableBoxCollider();
                        Vector3 _targetPos = mZeroVec;

                        GetComponent<BallTrailColor>().OnFielderThrow(throwTime);

                        // A bowler throwing with the keeper at the bowler's end, or a keeper
                        // throwing at his own end, is always a direct hit.
                        if (coreEngineInterfaceScriptRef.coreFieldingScriptRef.fielderIsBowler
                            && coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd
                            )
                        {
                            directHit = true;
                        }
                        if (coreEngineInterfaceScriptRef.coreFieldingScriptRef.fielderIsWicketKeeper && coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd)
                        {
                            directHit = true;
                        }
                        Debug.Log(coreEngineInterfaceScriptRef.getBallPhysicsScript().directHit + " " +
                            coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().triggerDirectHitBowlerEnd + " " +
                            coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().triggerDirectHitKeeperEnd + " " +
                            coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd + "  " +
                            coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd
                            );


                        // && binds tighter than ||, so a set triggerDirectHitKeeperEnd aims at the
                        // keeper-end stumps even without directHit; the bowler-end test works the
                        // same way.
                        if (coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd == true && directHit == true || coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().triggerDirectHitKeeperEnd == true)
                        {
                            _targetPos = wicketsObj.GetComponent<wicketScript>().wicketHitPoints.transform.GetChild(Random.Range(0, 2)).transform.position;
                        }
                        else if (coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd == true && directHit == true || coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().triggerDirectHitBowlerEnd == true)
                        {
                            _targetPos = wicketsObj.GetComponent<wicketScript>().wicketHitPoints.transform.GetChild(Random.Range(2, 4)).transform.position;
                        }
                        else if (coreEngineInterfaceScriptRef.runningScript.GetComponent<RunScript>().runStarted == false)
                        {
                            print(" currentWK " + _curWK);
                            _targetPos = _curWK.GetComponent<GetFielderHandBone>().GetWkSpineBonePositionObject(WicketKeeperScript.WK_COLLECT_ANIMS.WK_LOW_CATCH).transform.position;
                        }
                        else if (coreEngineInterfaceScriptRef.runningScript.GetComponent<RunScript>().runStarted == true && coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd == true)
                        {
                            _targetPos = _curWK.GetComponent<GetFielderHandBone>().GetWkSpineBonePositionObject(WicketKeeperScript.WK_COLLECT_ANIMS.WK_R_DISLODGE).transform.position;
                        }
                        else if (coreEngineInterfaceScriptRef.runningScript.GetComponent<RunScript>().runStarted == true && coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd == false)
                        {
                            _targetPos = _curWK.GetComponent<GetFielderHandBone>().GetWkSpineBonePositionObject(WicketKeeperScript.WK_COLLECT_ANIMS.WK_L_DISLODGE).transform.position;
                        }

                        // Flight time comes from distance bands: under 15 gives 1.2 s, under 30
                        // gives 1.4 s, under 45 gives 1.8 s, and beyond that 2.2 s, so a throw
                        // from 28 units takes 1.4 s. A direct hit always takes 0.8 s.
                        _diff = Vector3.Distance(_targetPos, transform.position);
                        if (_diff < 15)
                        {
                            throwTime = 1.2f;
                        }
                        else if (_diff < 30)
                        {
                            throwTime = 1.4f;
                        }
                        else if (_diff < 45)
                        {
                            throwTime = 1.8f;
                        }
                        else
                        {
                            throwTime = 2.2f;
                        }
                        print("throwTime " + throwTime + "_diff " + _diff + " " + directHit);
                        if (directHit == true)
                        {
                            throwTime = 0.8f;
                        }
                        // Passes the gravity field, so the throw uses the last value stored by
                        // SetUpPos1ToPos2.
                        SetUpPos1ToPos2(transform.position, _targetPos, gravity, throwTime);

                        directHitMissOn = false;
                        throwOn = true;
                    }
                }
            }
            // Once fielding is on, the delivery forces below never apply.
            return;
        }

        // During the first second after release, swing and wind each add a constant sideways x
        // force every physics step.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
        {
            if (throwBallStatus == true)
            {
                if (swingForce != 0)
                    ballRigidBody.AddForce(new Vector3(swingForce, 0, 0), ForceMode.Force);
                if (windForce != 0)
                    ballRigidBody.AddForce(new Vector3(windForce, 0, 0), ForceMode.Force);
            }
        }
    }

    //Handle reload
    public void handleReset()
    {
        // Reloads the whole scene named "ballphysics", dropping all state held here.
        UnityEngine.SceneManagement.SceneManager.LoadScene("ballphysics");
    }

    public float getBallLength()
    {
        return ballLength;
    }

    public float getBallSpeed()
    {
        return ballSpeed;
    }


    /// <summary>
    /// Parabola state shared by SetUpPos1ToPos2 and TrajectoryUpdate: start and end points,
    /// horizontal direction, and horizontal and initial vertical speed.
    /// </summary>
    Vector3 begin_pos, end_pos, horizontal_direction, currentPos;
    float Vx, Vy;
    public float timeTrajectoryCounter = 0f;

    /// <summary>
    /// Finds the launch speeds that reach the end point after _total_time under the given gravity.
    /// From (0,1,0) to (0,1,20) in 2 s with -9.6, Vx = 10 and Vy = 0/2 + 4.8*2 = 9.6, so the ball
    /// peaks at 5.8 at t = 1 and is back at height 1 at t = 2. _total_time must be positive.
    /// </summary>
    void SetUpPos1ToPos2(Vector3 _begin_pos, Vector3 _end_pos, float _gravity, float _total_time)
    {
        ballRigidBody.isKinematic = true;
        ballRigidBody.gameObject.transform.parent = null;
        begin_pos = _begin_pos;
        end_pos = _end_pos;
        float S_y = end_pos.y - begin_pos.y;
        Vector3 S_z_v = end_pos - begin_pos;
        S_z_v.y = 0;
        float S_z = S_z_v.magnitude;
        S_z_v = Vector3.Normalize(S_z_v);
        horizontal_direction = S_z_v;
        Vx = S_z / _total_time;
        Vy = S_y / _total_time - 0.5f * _gravity * _total_time;
        gravity = _gravity;
        timeTrajectoryCounter = 0;

    }

    /// <summary>
    /// Position is computed in closed form from the start point and elapsed time, so step errors do
    /// not add up. Nothing stops it at the end time, and past it the ball keeps following the
    /// curve.
    /// </summary>
    void TrajectoryUpdate()
    {
        timeTrajectoryCounter += Time.deltaTime;
        currentPos.x = begin_pos.x + (horizontal_direction.x) * Vx * timeTrajectoryCounter;
        currentPos.y = begin_pos.y + Vy * timeTrajectoryCounter + 0.5f * gravity * timeTrajectoryCounter * timeTrajectoryCounter;
        currentPos.z = begin_pos.z + (horizontal_direction.z) * Vx * timeTrajectoryCounter;
        transform.position = currentPos;
    }

    public bool throwOn = false;
    bool switchOffGravity;

    /// <summary>
    /// Only a true value starts a delivery: it clears the waiting flags and the out-reset guard,
    /// moves to BOWLERRUN, sets up the bowl and hides the child trail. A false value is only
    /// stored.
    /// </summary>
    public void setStartBowlingStatus(bool _status)
    {
        startBowlingStatus = _status;
        if (startBowlingStatus == true)
        {
            startbowlingTimer = 0;
            waitToStartBowling = false;
            doonceresetballtowait = false;
            coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN); 
            repeatThrowBall();
            transform.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
            transform.GetChild(0).GetComponent<TrailRenderer>().Clear();
            Debug.Log("CEI setbowling "+currballType);
        }
    }

    private bool padCollided = false;
    private int batTimingState;
    private bool batCollidedStatus;
    private bool startCheckForCollision;
    /// <summary>
    /// Shot direction from triggerBatHit; made unit length, then scaled in place, so each hit needs
    /// a fresh vector.
    /// </summary>
    private Vector3 batReactionVec;
    private bool batPowerStatus;
    private float batsmanPowerVariance;
    private bool doOnceCheckBatCollision = true;
    public bool ballHitBatBeforeLBW;
    private bool doonceSpin;
    /// <summary>
    /// Selects the fielding branch of FixedUpdate; set by a bat hit and cleared at release and when
    /// an out is handled.
    /// </summary>
    private bool _fieldingOn = false;
    /// <summary>
    /// Unit direction of the shot velocity, used for roll damping and given to fielding.
    /// </summary>
    public Vector3 ballDirectionVector;
    /// <summary>
    /// Velocity of the last live shot, given back to the ball during a replay.
    /// </summary>
    public Vector3 prevVelocity;
    public bool attachedToWKHand = false;
    public bool directHitWicket = false;
    public bool runOut = false;
    public bool notOut = false;
    /// <summary>
    /// Timer shared by the held, miss and direct-hit waits in FixedUpdate; reset whenever a wait
    /// starts or ends.
    /// </summary>
    private float gameResetTimer;
    private Vector3 batballHitPos;
    private Vector3 ballDirection;
    private float batballnearestDist;
    private bool throwBallInAirDoOnce = false;
    private float ballWithWKTimer;
    private bool doOnceKeeperCam;

    public float AfterBounceParameter
    {
        get
        {
            return afterBounceParameter;
        }
        set
        {
            afterBounceParameter = value;
        }
    }

    /// <summary>
    /// Only the first collision after release counts: it adds the after-bounce impulse and, when
    /// the spin is above 0.001 in size, a sideways spin impulse of that size along x.
    /// </summary>
    void OnCollisionEnter(Collision collider)
    {
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && doOncePitchCollided == true)
        {
            ballRigidBody.mass = 1.0f;
            ballRigidBody.AddForce(mBowlingAfterBounceParam, ForceMode.Impulse);


            doOncePitchCollided = false;
            if (spinForce > 0.001f || spinForce < -0.001f)
            {
                mtmpVector3.x = spinForce;
                mtmpVector3.y = 0;
                mtmpVector3.z = 0;
                ballRigidBody.AddForce(mtmpVector3, ForceMode.Impulse);
            }

        }
    }

    public bool getPadCollisionStatus()
    {
        return padCollided;
    }

    /// <summary>
    /// A pad touch during release, outside practice and replays and before any bat contact, starts
    /// an LBW check: the ball is sent off at (4,2,-2) and the state becomes LBWSTATE. A
    /// regretTrigger touch tells the bowler to show regret unless the ball was bowled.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            if (!coreEngineInterfaceScriptRef.GetCoreBatting()._IsPractice
                && collision.gameObject.tag == "batsmanpad"
                && coreEngineInterfaceScriptRef.CEI_IsReplayOn() == false
                && ballHitBatBeforeLBW == false)
            {
                // The integer Random.Range(0, 2) gives 0 or 1, so a ball missing the stumps draws
                // no appeal half the time, and a ball hitting them is always appealed.
                int _appealRand = Random.Range(0, 2);
                padCollided = true;
                Debug.Log("Pad Collision " + collision.gameObject.name + " collided!");
                ballRigidBody.velocity = new Vector3(4f, 2f, -2f);
                lbwTriggered = true;
                if (_appealRand == 0 && willhitStumps == false)
                {
                    Debug.Log("NO LBW APPEAL");
                    noLbwAppeal = true;
                }
                else
                {
                    mCoreBowlingScript.GetBowlerObj().transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    mCoreBowlingScript.GetBowlerObj().GetComponent<Animator>().Play("bowlerAppeal");
                    coreEngineInterfaceScriptRef.coreFieldingScriptRef.PlayLBWAppealAnim();
                    if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null)
                    {
                        coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.APPEAL_LBW_OUT, 0);
                    }
                }
                coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.LBWSTATE);
            }
        }

        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE && collision.gameObject.tag == "regretTrigger")
        {
            if (coreEngineInterfaceScriptRef.getCEIOutState() == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTBOWLED)
            {
                return;
            }
            print("regretTriggered");
            mCoreBowlingScript.setRegretBool();
        }
    }

    /// <summary>
    /// Re-arms the once-per-delivery flags and clears the rope, damping and bat-collision latches
    /// before the next delivery.
    /// </summary>
    void ResetBallPhysicsWaitStartBowling()
    {
        doOnceFielderGiveUp = true;
        runOut = false;
        doOnceBallRelease = true;
        doOnceBounceOnRope = true;
        stopXPlus = false;
        stopXMinus = false;
        stopZPlus = false;
        stopZMinus = false;
        batCollidedStatusDoOnce = true;
        collisionBatState = -1;
        doOnceCheckBatCollision = true;
    }
}
