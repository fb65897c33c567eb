/*
 * Runs the batting side of a cricket delivery. It places the striker and non-striker for each
 * ball, reads a touch swipe while the ball comes in, turns that swipe into a shot animation and a
 * bat hit on the ball, and shows a timing result. Update is a per-frame state machine driven by
 * the game state from coreEngineInterfaceRef: an initial wait, per-ball resets in
 * WAITFORSTARTBOWLING, the tap stance in BOWLERRUN, then swipe handling in BALLRELEASE. A swipe
 * becomes an angle in processSwipe. PlayShot passes that angle to processBattingShot, which plays
 * a leave or asks ShotSelectionData for a shot through shotsAnimationSystem, and then calls
 * triggerBatHit. The live shot's animation, input, power, timing and moment are kept in prev*
 * fields so a replay can play the same shot at the same time after release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;

/// <summary>
/// Nearly every method indexes battingTeam with strikerId and nonStrikerId, so SetBatsmanModels has
/// to fill it after Start has run and before Update reaches its per-ball work.
/// </summary>
public class CoreBattingScript : MonoBehaviour {
    /// <summary>
    /// strikerId and nonStrikerId are indices into battingTeam, 0 to 10. SetStrikersId sets both
    /// and then rebuilds the scene through resetBatting.
    /// </summary>
    public int strikerId;
    public int nonStrikerId = 1;
    private BattingTimingDisplay battingTimeDisplay;
    /// <summary>
    /// This is passed to ShotSelectionData.GetShot and GetInputTiming, and it picks which branch
    /// playTimingAnimation takes. resetBatting clears it for each ball.
    /// </summary>
    public bool batCollidedState;
    public GameObject batballObj;
    public GameObject batsmanSpineObj;
    public GameObject CoreInputControlObj;
    public GameObject timingneedle;
    public GameObject perfectTimingObj;
    public GameObject ballObj;
    public GameObject gameparamsObj;
    public GameObject[] battingTeam;

    /// <summary>
    /// This is the hub for the game state, pause, bowler side, handedness, shot selection data and
    /// the fielding and bowling scripts. Almost every decision in this class reads from it.
    /// </summary>
    public CoreEngineInterfaceScript coreEngineInterfaceRef;
    public GameObject coreCameraObj;

    private bool isBatsManLefty;
    private float xmovefactor = 0.25f;
    private BATTINGSHOTS currBattingShot;
    private float battingTimeCounter;
    private float prevBattingTimeCounter;

    /// <summary>
    /// closestPointName and closestPointDist hold the nearest bat point found by the last
    /// CalculateNearestDist call. If a call records nothing new, they keep their previous values.
    /// </summary>
    public string closestPointName = " ";
    public float closestPointDist;
    public string currentShot;

    /// <summary>
    /// A value of -1000 means no stored shot. PlayShot stores the live swipe angle here, and the
    /// replay branch of processSwipe uses it once and then puts -1000 back.
    /// </summary>
    private float prevSwipeAngle = -1000f;
    /// <summary>
    /// This is the timing state in force when the shot was taken. The replay sends it to
    /// triggerBatHit in place of the current timingState.
    /// </summary>
    private int prevTimingState = -1;
    private Vector3 prevInputTakenPos = Vector3.zero;
    /// <summary>
    /// These are 15 parallel slots that CalculateNearestDist fills with each new running-minimum
    /// bat point. The last filled slot holds the overall nearest point.
    /// </summary>
    public string[] closestCollidedPointsName = new string[15];
    public float[] closestCollidedPointsDist = new float[15];
    /// <summary>
    /// -1 means not looked up yet. getbatsmanCurrentanim caches its result here, and the
    /// WAITFORSTARTBOWLING state puts it back to -1.
    /// </summary>
    private int animationIndexNumber = -1;

    /// <summary>
    /// This is the animator state name of the last shot or leave. The replay branch plays it
    /// directly with Animator.Play.
    /// </summary>
    private string PrevBatsmanAnim = string.Empty;

    /// <summary>
    /// currBattingShot holds one of these values. Only BATTINGDEFENCE changes the direction vector
    /// that PlayShot and the replay send to triggerBatHit.
    /// </summary>
    private enum BATTINGSHOTS {
        BATTINGIDLE,
        BATTINGSTRAIGHT,
        BATTINGSQUARE,
        BATTINGPULL,
        BATTINGCOVER,
        BATTINGGLANCE,
        BATTINGDEFENCE,
        BATTINGSWEEP,
        BATTINGHELICOPTER
    }

    public bool _IsFTUE;
    public bool _IsPractice;

    /// <summary>
    /// This is the sideways drag offset from OnGesture. SetMirror adds it to the striker's base x,
    /// so a drag made before a reset carries over into the new placement.
    /// </summary>
    float mStrikerXDiff;
    Vector2 mDragStart;
    /// <summary>
    /// These are the clamp bounds for the striker's x, recomputed from the off- and leg-side limits
    /// on every gesture.
    /// </summary>
    float xMin, xMax;
    public float _AggresiveYValue = 4f;
    public float _NormalYValue = 0.2f;

    /// <summary>
    /// Sideways dragging of the striker happens only while this is true, exactly one finger is
    /// down, and the game is in BOWLERRUN.
    /// </summary>
    public bool _AllowBatsmanMovement;

    /// <summary>
    /// needlePos is the needle's local x/y in the timing bar's UI units. needleSpeed multiplies a
    /// base rate of 1000 units per second.
    /// </summary>
    private Vector3 needlePos;
    private bool needleStatus;
    private float needleSpeed = 1f;
    private int swipeArea = -1;
    /// <summary>
    /// Swipes, the needle and swipe processing are active only once the ball's z is at or below
    /// takeInputZVal. If the ball passes leaveZVal with no shot chosen, the batsman leaves it.
    /// </summary>
    private float takeInputZVal = 15f;
    private float leaveZVal = -8f;
    /// <summary>
    /// This is the perfect-zone bar's x scale from setNeedleParams, kept for the tap handling in
    /// Update.
    /// </summary>
    private float perfectBarLength = 2f;
    private float curranimspeed = 1f;
    private float changeanimspeed = 1f;
    /// <summary>
    /// This stays true until coreEngineInterfaceRef.GetInitialWait turns false. Until then, Update
    /// does nothing but wait, and then it runs the one-time scene setup.
    /// </summary>
    private bool doOnceInitialWait = true;

    /// <summary>
    /// The value is 0, 1 or 2. In the tap code, a needle reading below earlyEndPercent gives 0, one
    /// above lateStartPercent gives 2, and anything between gives 1. A needle that reaches the end
    /// of the bar also sets 2. The value is -1 until setNeedleParams runs.
    /// </summary>
    private int timingState = -1;
    private bool takeInputStatus;
    private string currballType;
    /// <summary>
    /// setNeedleParams scales the perfect window width by (1 + this). With 1.0, a 30 percent width
    /// becomes 60.
    /// </summary>
    private float batsmanTimingVariance;
    float earlyStartPercent;
    float earlyEndPercent;
    float lateStartPercent;
    float lateEndPercent;
    float latePercent;
    float earlyPercent;
    float returnCounter;

    private float ballOnPitchTime;

    private bool dooncetap;

    private Vector3 origStrikerPos;

    private bool dooncecasualstand;

    private bool doOnceCelebration;
    private bool doOnceSledging;
    private bool doOnceStrikerNonStrikerAnim;
    private bool doOnceBowledReaction;

    /// <summary>
    /// This is the ball's x minus the bat bone's x, recorded once per ball when the ball first
    /// reaches z -9.5. tmpbatballdiff eases toward it frame by frame.
    /// </summary>
    private float batballdiff;

    private float tmpbatballdiff;
    private GameObject batObj;
    private bool doonceBatballdiff;

    /// <summary>
    /// When true, processBattingShot sends shots through shotsAnimationSystem and ShotSelectionData
    /// instead of the fixed angle table below it.
    /// </summary>
    private bool newBattingCodeOn = true;

    private Vector3 firstPos;
    private bool touchStatus;

    /// <summary>
    /// This is the screen-space swipe vector (start minus current). PlayShot scales it by 0.1
    /// before it is sent as the bat-hit direction.
    /// </summary>
    private Vector3 inputTakenPos;
    private bool doonceleaveanim;
    private bool inputTaken;
    private bool PrevPowerStatus;
    private int prevRandomNo;
    private bool doOnceReplay;

    /// <summary>
    /// These hold the nearest bat child point, its child index and its distance to the ball, as
    /// found by CalculateNearestDist.
    /// </summary>
    private Vector3 nearestBatCollisionPoint;
    private int shortestIndex;
    private float distNearestBatPoint;

    private int counterCollidedPoints;

    public bool calculateNearestPoint;

    private float batsmanPowerVariance;

    private bool powerStatus;

    /// <summary>
    /// This is the non-striker's z at the bowler's end. Each placement uses x of +1 or -1, chosen
    /// by bowler side.
    /// </summary>
    private float nonStrikerZ = 13.2f;

    /// <summary>
    /// When PlayShot runs in practice mode and the swipe is outside the expected region, it sets
    /// this. processBattingShot then clears it and plays a leave in place of a shot.
    /// </summary>
    private bool mIsForceFullLeaveBall;
    /// <summary>
    /// These are world-x limits for dragging the striker. For a left-hander, OnGesture negates and
    /// swaps them.
    /// </summary>
    public float _BatsmanMaxOffSide = 0.5f;
    public float _BatsmanMaxLegSide = -0.7f;

    Vector3 mBatsManX = new Vector3(0, 0, 0);

    /// <summary>
    /// This list holds animator state names. PlayShotAnim turns a shot name into its index here and
    /// sends that index to the animator as AnimId, and getbatsmanCurrentanim matches the striker's
    /// current state against it. Reordering the entries changes the index each name sends.
    /// </summary>
    public string[] currAnimationName = new string[] {"chargecoverdrive",
            "coverdriveBF",
            "squaredrive",
            "offdriveBF",
            "offdrive",
            "coverdrive",
            "normal_square_cut",
            "squarecut",
            "straightdriveBF",
            "straightdrive",
            "helicopter",
            "charge_straight_drive",
            "pullmisc1",
            "pullmisc2",
            "normalBFflick",
            "pullshot",
            "normalFFflick",
            "legglance",
            "hook",
            "scoop",
            "sweep",
            "legglanceBF",
            "paddlesweep",
            "charge_sloghook2",
            "charge_slog_hook",
            "ondriveBF",
            "ondrive",
            "charge_ondrive",
            "charge_ondrive2",
            "defenceBF",
            "defence",
            "defenceY",
            "slogreversesweep",
            "reversesweep",
            "latecut",
            "uppercut",
            "slog_sweep",
            "slog_pull",
            "charge_off_drive"};

    /// <summary>
    /// There are two values per row and one row for each entry in currAnimationName.
    /// </summary>
    public float[,] currAnimationhitTime = new float[,] {{0.2f, 0.24f},
                                    {0.1f, 0.18f},
                                    {0.1f, 0.18f},
                                    {0.21f, 0.3f},
                                    {0.2f, 0.25f},
                                    {0.14f, 0.24f},
                                    {0.19f, 0.24f},
                                    {0.21f, 0.3f},
                                    {0.23f, 0.29f},
                                    {0.24f, 0.29f},
                                    {0.24f, 0.28f},
                                    {0.31f, 0.38f},
                                    {0.2f, 0.23f},
                                    {0.24f, 0.3f},
                                    {0.24f, 0.29f},
                                    {0.185f, 0.232f},
                                    {0.25f, 0.28f},
                                    {0.2f, 0.28f},
                                    {0.19f, 0.24f},
                                    {0.11f, 0.24f},
                                    {0.22f, 0.25f},
                                    {0.22f, 0.3f},
                                    {0.2f, 0.255f},
                                    {0.24f, 0.27f},
                                    {0.14f, 0.18f},
                                    {0.19f, 0.29f},
                                    {0.26f, 0.29f},
                                    {0.29f, 0.34f},
                                    {0.29f, 0.325f},
                                    {0.10f, 0.25f},
                                    {0.7f, 0.13f},
                                    {0.8f, 0.2f},
                                    {0.26f, 0.32f},
                                    {0.22f, 0.3f},
                                    {0.16f, 0.33f},
                                    {0.23f, 0.37f},
                                    {0.159f, 0.21f},
                                    {0.19f, 0.25f},
                                    {0.10f, 0.7f}};

    /// <summary>
    /// spindactionstatus switches on the spine IK curve in updatePullIKAnim. The hook and legglance
    /// flags choose that curve's angle and window, and spineactiontimer counts seconds since the
    /// trigger.
    /// </summary>
    private bool spindactionstatus;
    private bool hookactionstatus;
    private bool pullmisc2actionstatus;

    private float spineactiontimer;
    private float spineangle;
    private bool legglanceactionstatus;
    private string currentAnim;

    #region --Unity API--

    private void Start() {
        // Any models handed in before Start are dropped here, so SetBatsmanModels has to be called
        // after Start.
        battingTeam = null;
        // If no object has this name, GameObject.Find returns null and this line throws.
        battingTimeDisplay = GameObject.Find( "umpirescript" ).GetComponent< BattingTimingDisplay >();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static LeanTouch events from
    /// calling this component while it is inactive.
    /// </summary>
    void OnEnable()
    {
        // Hook into the OnFingerDown event
        LeanTouch.OnFingerDown += OnFingerDown;

        // Hook into the OnGesture event
        LeanTouch.OnGesture += OnGesture;
    }

    void OnDisable()
    {
        // Unhook the OnFingerDown event
        LeanTouch.OnFingerDown -= OnFingerDown;

        // Unhook the OnGesture event
        LeanTouch.OnGesture -= OnGesture;
    }

    void OnFingerDown(LeanFinger finger)
    {
        // This saves the press point, which OnGesture measures every later drag from.
        mDragStart = finger.ScreenPosition;
    }

    void OnGesture(List<LeanFinger> finger)
    {
        // Dragging applies only to a single finger during the bowler's run, so two-finger gestures
        // and drags at other times leave the striker where he is.
        if(_AllowBatsmanMovement && finger.Count > 0 && finger.Count < 2 && coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
        {
            // The offset is measured from the press point, not from the last frame, so holding a
            // finger still keeps moving the striker on every gesture frame. For example, holding
            // 100 pixels right of the press adds -0.1 world x per frame until the clamp stops it.
            mStrikerXDiff = (finger[0].ScreenPosition.x - mDragStart.x)* -0.001f;
            Debug.Log("mStrikerXDiff = " + mStrikerXDiff);
            battingTeam[strikerId].transform.position += new Vector3(mStrikerXDiff,0,0);
            // A right-hander is clamped to -0.7..0.5 and a left-hander to -0.5..0.7, which mirrors
            // the limits.
            if(coreEngineInterfaceRef.getBatsmanLefty())
            {
                xMin = - _BatsmanMaxOffSide;
                xMax = - _BatsmanMaxLegSide;
            }
            else
            {
                xMin = _BatsmanMaxLegSide;
                xMax = _BatsmanMaxOffSide;
            }
            // This copy already includes the shift from the earlier line. It is clamped and
            // written back as the striker's final position for this frame.
            mBatsManX = battingTeam[strikerId].transform.position;
            battingTeam[strikerId].transform.position += new Vector3(mStrikerXDiff,0,0);
            mBatsManX.x = Mathf.Clamp(mBatsManX.x, xMin, xMax);
            battingTeam[strikerId].transform.position = mBatsManX;  
        }
    }

    /// <summary>
    /// This returns the result of the last CalculateNearestDist call and does no new search.
    /// </summary>
    public Vector3 getBatBallPos() {
        return nearestBatCollisionPoint;
    }

    public float getBatBallNearestDist() {
        return distNearestBatPoint;
    }

    public void SetStrikersId( int _striker, int _nonStriker, bool _changePlayer )
    {
        strikerId = _striker;
        nonStrikerId = _nonStriker;
        // resetBatting positions and animates the new pair, so this has to run with battingTeam
        // already set.
        resetBatting();
    }

    public void OnCutSceneFinished()
    {
        // The non-striker's side and the mirroring of both batsmen follow the bowler side here, as
        // they do in resetBatting.
        if( coreEngineInterfaceRef.CEI_getBowlerSide() )
        {
            battingTeam[nonStrikerId].transform.position = new Vector3( 1.0f, coreEngineInterfaceRef.getFielderY(), nonStrikerZ );
            SetMirror( true );
        }
        else
        {
            battingTeam[nonStrikerId].transform.position = new Vector3( -1.0f, coreEngineInterfaceRef.getFielderY(), nonStrikerZ );
            SetMirror( false );
        }
    }

    public void resetBatting() {
        // processAnimationSpeeds can slow the striker to 0.75 or 0.5 during a shot, so the speed
        // is set back to normal here.
        battingTeam[strikerId].transform.GetComponent< Animator >().speed = 1.0f;
        doonceleaveanim = false;
        doonceBatballdiff = false;
        batballdiff = 0.0f;
        dooncetap = false;
        dooncecasualstand = false;
        touchStatus = false;
        takeInputStatus = false;
        batCollidedState = false;

        // Every model is lifted to y 10000 to hide it. The code below and SetMirror then place the
        // non-striker and striker again, so this loop has to come first. It assumes battingTeam
        // holds 11 entries.
        for( int i = 0; i < 11; i++ )
        {
            if( i != strikerId || i != nonStrikerId )
            {
                battingTeam[i].gameObject.transform.position = new Vector3( battingTeam[i].gameObject.transform.position.x, 10000.0f, battingTeam[i].gameObject.transform.position.z );
            }
        }

        // These re-arm the one-time reactions for the coming ball.
        doOnceBowledReaction = true;
        doOnceCelebration = true;
        doOnceSledging = true;
        doOnceStrikerNonStrikerAnim = true;

        battingTeam[strikerId].GetComponent< Animator >().SetBool("IdleToTap", false);
        battingTeam[strikerId].GetComponent< Animator >().SetBool( "Bowled1Trigger", false );
        battingTeam[strikerId].GetComponent< Animator >().SetBool( "Bowled2Trigger", false );
        // AnimId -1 means no shot index is chosen. PlayShotAnim later sets the index of the chosen
        // shot.
        battingTeam[strikerId].GetComponent< Animator >().SetInteger( "AnimId", -1 );

        ballOnPitchTime = 0.0f;
        // This undoes any time scaling left from the last ball.
        Time.timeScale = 1.0f;

        if( coreEngineInterfaceRef.CEI_getBowlerSide() )
        {
            battingTeam[nonStrikerId].transform.position = new Vector3( 1.0f, coreEngineInterfaceRef.getFielderY(), nonStrikerZ );
            // Besides mirroring the rig, SetMirror also places the striker at z -12.1, offset by
            // the current drag.
            SetMirror( true );
        }
        else
        {
            battingTeam[nonStrikerId].transform.position = new Vector3( -1.0f, coreEngineInterfaceRef.getFielderY(), nonStrikerZ );
            SetMirror( false );
        }
        battingTeam[nonStrikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero );
        battingTeam[nonStrikerId].GetComponent< Animator >().Play( "nonstrikeridle" );
        // A yaw of 180 turns the non-striker to face the opposite way from the striker.
        battingTeam[nonStrikerId].transform.rotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
        battingTeam[strikerId].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
        battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero );
        // During a replay the striker starts from waitidle, so the stored shot can be played from
        // the same pose.
        if( coreEngineInterfaceRef.CEI_IsReplayOn() )
        {
            battingTeam[strikerId].GetComponent< Animator >().Play( "waitidle" );
        }
        battingTimeCounter = 0.0f;
        // The bat bone is fetched again because the striker may have changed. CalculateNearestDist
        // and processMoveStrikerBatsman measure against this object.
        batObj = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatBonePositionObject();

        battingTeam[nonStrikerId].GetComponent< UnityEngine.Animator >().applyRootMotion = true;
        battingTeam[strikerId].GetComponent< UnityEngine.Animator >().applyRootMotion = true;
    }

    /// <summary>
    /// true gives the mirrored, left-handed set-up. The striker's bat is re-parented to the mirror
    /// parent and the non-striker's bat to its own parent, and both bats get their default local
    /// pose back. Bats on models whose name contains "telrelia" use their own default local position.
    /// </summary>
    public void SetMirror( bool _value )
    {
        bool isStrikerTelrelia = false;
        bool isNonStrikerTelrelia = false;
        if( battingTeam[strikerId].name.Contains( "telrelia" ) )
        {
            isStrikerTelrelia = true;
        }
        else if( battingTeam[nonStrikerId].name.Contains( "telrelia" ) )
        {
            isNonStrikerTelrelia = true;
        }
        if( _value )
        {
            battingTeam[strikerId].GetComponent< Animator >().SetBool("MirrorBatsman", true);
            battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.parent = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetLeftyMirrorParentObj().transform;
            // In the mirrored set-up the striker stands at x 0.3, or -0.3 in the other branch,
            // plus the drag offset, at z -12.1 and ground height from getFielderY.
            battingTeam[strikerId].transform.position = new Vector3( 0.3f + mStrikerXDiff, coreEngineInterfaceRef.getFielderY(), -12.1f );
            if( isStrikerTelrelia )
            {
                battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultTelreliaBatjPos();
            }
            else
            {
                battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultOtherBatjPos();
            }
            battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localEulerAngles = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultBatjRotation();

            battingTeam[nonStrikerId].GetComponent< Animator >().SetBool("MirrorBatsman", true);
            battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.parent = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetNonStrikerBatParentObj().transform;
            if( isNonStrikerTelrelia )
            {
                battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultTelreliaBatjPos();
            }
            else
            {
                battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultOtherBatjPos();
            }
            battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localEulerAngles = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultBatjRotation();
        }
        else
        {
            battingTeam[strikerId].GetComponent< Animator >().SetBool("MirrorBatsman", false);
            battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.parent = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBonePositionObject().transform;
            battingTeam[strikerId].transform.position = new Vector3( -0.3f + mStrikerXDiff, coreEngineInterfaceRef.getFielderY(), -12.1f );
            if( isStrikerTelrelia )
            {
                battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultTelreliaBatjPos();
            }
            else
            {
                battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultOtherBatjPos();
            }
            battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localEulerAngles = battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultBatjRotation();

            battingTeam[nonStrikerId].GetComponent< Animator >().SetBool("MirrorBatsman", false);
            battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.parent = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBonePositionObject().transform;
            if( isNonStrikerTelrelia )
            {
                battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultTelreliaBatjPos();
            }
            else
            {
                battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localPosition = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultOtherBatjPos();
            }
            battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).transform.localEulerAngles = battingTeam[nonStrikerId].GetComponent< GetBatsmanBoneObj >().GetDefaultBatjRotation();
        }
    }

    public void SetBatsmanLefty( bool _value ) {
        // This only stores the flag for GetIsBatsmanLefty. The placement and angle code in this
        // class asks coreEngineInterfaceRef.getBatsmanLefty instead.
        isBatsManLefty = _value;
    }

    public bool GetIsBatsmanLefty() {
        return isBatsManLefty;
    }

    public GameObject GetStrikerBatsman() {
        return battingTeam[strikerId];
    }

    public GameObject GetNonStrikerBatsman() {
        return battingTeam[nonStrikerId];
    }

    /// <summary>
    /// This copies the first 11 references into a new array. _models needs at least 11 entries, or
    /// the loop throws.
    /// </summary>
    public void SetBatsmanModels( GameObject[] _models ) {
        battingTeam = new GameObject[11];
        for( int i = 0; i < 11; i++ ) {
            battingTeam[i] = _models[i];
        }
    }

    /// <summary>
    /// This returns 30 whatever the arguments are. setNeedleParams uses it as the perfect-zone
    /// start, the width, and the needle speed percentage.
    /// </summary>
    public float getNeedleVal( string _ballType, int _index, bool isFromEditor = false ) {
        float returnVal = 30.0f;

        return returnVal;
    }

    public void setBatsmanPerfectTiming( float _perc ) {
        batsmanTimingVariance = _perc;
    }

    public void setBatsmanForceVariance( float _perc ) {
        batsmanPowerVariance = _perc;
    }

    /// <summary>
    /// This sets up the timing bar for a delivery and has to run before triggerNeedle. It fixes the
    /// perfect window, the early and late bounds, the bar position and scale, and the needle speed,
    /// and it resets timingState to 0.
    /// </summary>
    public void setNeedleParams( string _ballType ) {
        currballType = _ballType;
        setBatsmanPerfectTiming( 1.0f );
        setBatsmanForceVariance( 0.0f );
        float perfectTimingStart = getNeedleVal( _ballType, 0, true );
        float perfectTimingEnd = getNeedleVal( _ballType, 1, true );
        // With the variance set to 1.0 just above, the width doubles: 30 becomes 60.
        perfectTimingEnd += perfectTimingEnd * batsmanTimingVariance;
        float totalTime = 1.2f;
        float timeNeedle = getNeedleVal( _ballType, 2, true ) / 100.0f;

        earlyStartPercent = 0.0f;
        // The window is centred on the start with the full width. With start 30 and width 60,
        // early ends at 0 and late begins at 60 (in percent of the bar).
        earlyEndPercent = perfectTimingStart - perfectTimingEnd / 2.0f;
        lateStartPercent = perfectTimingStart + perfectTimingEnd / 2.0f;
        lateEndPercent = 100.0f;

        bool powerStatus = CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus();
        // This runs after the early and late bounds are set, so power only narrows the drawn bar
        // and perfectBarLength: 60 becomes 54.
        if( powerStatus ) {
            perfectTimingEnd *= 0.9f;
        }
        needlePos = new Vector3( -933.5f, 499.0f, 0.0f );
        timingneedle.transform.localPosition = needlePos;
        // 30 / 100 gives a speed of 0.3, so the needle moves 300 units per second in Update.
        needleSpeed = timeNeedle;

        // The bar spans 593.5 units, so with a start of 30 percent the perfect zone is drawn from
        // -933.5 + 178.05 = -755.45.
        float distEndToStart = Mathf.Abs( 25.0f - 618.5f );
        float TimingStart = -933.5f + ( distEndToStart ) * ( perfectTimingStart / 100.0f );
        float TimingEnd = TimingStart + ( distEndToStart ) * ( perfectTimingEnd / 100.0f );
        perfectTimingObj.transform.localPosition = new Vector3( TimingStart, 499.0f, 0.0f );

        float maxbarlength = 13.0f;
        // The bar's x scale is 13 for the full width. 60 percent gives 7.8, or 7.02 with power.
        float barlengthwithvisualizer = maxbarlength * perfectTimingEnd / 100.0f;
        perfectTimingObj.transform.localScale = new Vector3( barlengthwithvisualizer, 1.0f, 1.0f );

        timingState = 0;
        perfectBarLength = barlengthwithvisualizer;

        CoreInputControlObj.GetComponent< CoreInputControlsScript >().setPowerRenderStatus( true );
    }

    /// <summary>
    /// This only starts the needle moving in Update. Clearing takeInputStatus makes the next swipe
    /// count as a fresh input.
    /// </summary>
    public void triggerNeedle( string _ballType ) {
        takeInputStatus = false;
        needleStatus = true;
    }

    /// <summary>
    /// This sets the ball z at or below which swipes, the needle and swipe processing become
    /// active.
    /// </summary>
    public void setTakeValZVal( float _val ) {
        takeInputZVal = _val;
    }

    #endregion //--Unity API--
    #region --CustomFunctions--

    /// <summary>
    /// tmpbatballdiff moves toward batballdiff at 2 units per second and snaps to it once it passes
    /// it. It stops moving once it is beyond ±0.5, so a target of 0.3 is reached in about 0.15 s
    /// and then held.
    /// </summary>
    void processBattingAnimations() {
        if( batballdiff > 0.0f ) {
            if( tmpbatballdiff >= batballdiff ) {
                tmpbatballdiff = batballdiff;
            } else if( tmpbatballdiff <= 0.5f ) {
                tmpbatballdiff += Time.deltaTime * 2.0f;
            }
        } else {
            if( tmpbatballdiff <= batballdiff ) {
                tmpbatballdiff = batballdiff;
            } else if( tmpbatballdiff >= -0.5f ) {
                tmpbatballdiff -= Time.deltaTime * 2.0f;
            }
        }

        // The spine IK is updated before the speeds, every frame during BALLRELEASE.
        updatePullIKAnim();

        processAnimationSpeeds();
    }

    /// <summary>
    /// Speeds change only when coreEngineInterfaceRef allows it. Otherwise the animator keeps
    /// whatever speed it had, and resetBatting sets it back to 1 for the next ball.
    /// </summary>
    void processAnimationSpeeds() {
        // Power button is clicked and the timing bar is comming
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() && coreEngineInterfaceRef.CEI_ChangeBatsmanAnimSpeed() ) {
            battingTeam[strikerId].transform.GetComponent< Animator >().speed = 1.0f;
        } else if( takeInputStatus && coreEngineInterfaceRef.CEI_ChangeBatsmanAnimSpeed() ) {
            // The striker slows as the ball comes closer. For example, ball z -2 gives 0.75, z 3
            // gives 0.5, and z -5 or less gives full speed.
            if( ballObj.transform.position.z <= -4.0f ) {
                changeanimspeed = 1.0f;
            }
            if( ballObj.transform.position.z > -4.0f ) {
                if( ballObj.transform.position.z <= 0.0f ) {
                    changeanimspeed = 0.75f;
                }
            }
            if( ballObj.transform.position.z > 0.0f ) {
                changeanimspeed = 0.50f;
            }


            curranimspeed = changeanimspeed;
            battingTeam[strikerId].transform.GetComponent< Animator >().speed = curranimspeed;
        }
    }

    void MoveStrikerBatsman( LeanFinger f )
    {
    }

    /// <summary>
    /// The per-frame flow is: the initial wait, early returns for user control and pause, a bowled
    /// reaction, per-ball resets, the BOWLERRUN stance, BALLRELEASE swipe handling, the timing
    /// needle, and then the camera update.
    /// </summary>
    void Update() {
        if( doOnceInitialWait ) {
            if( !coreEngineInterfaceRef.GetInitialWait() ) {
                doOnceInitialWait = false;
                // This runs only once the initial wait ends. It hides every model and then shows
                // the pair, mirrored by the batsman's handedness rather than by bowler side.
                for( int i = 0; i < 11; i++ )
                {
                    battingTeam[i].gameObject.transform.position = new Vector3( battingTeam[i].gameObject.transform.position.x, 10000.0f, battingTeam[i].gameObject.transform.position.z );
                }

                if( coreEngineInterfaceRef.CEI_getBowlerSide() )
                {
                    battingTeam[nonStrikerId].transform.position = new Vector3( 1.0f, 0.0f, nonStrikerZ );
                }
                else
                {
                    battingTeam[nonStrikerId].transform.position = new Vector3( -1.0f, 0.0f, nonStrikerZ );
                }
                battingTeam[nonStrikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero );
                battingTeam[nonStrikerId].GetComponent< Animator >().Play( "nonstrikeridle" );
                battingTeam[nonStrikerId].transform.rotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
                battingTeam[strikerId].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
                if( coreEngineInterfaceRef.getBatsmanLefty() ) {
                    SetMirror( true );
                } else {
                    SetMirror( false );
                }
                battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero );
                battingTeam[strikerId].GetComponent< Animator >().Play( "waitidle" );
            }
            return;
        }
        // In this state nothing runs, including the camera follow at the end of Update.
        if(coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            return;
        }
        // A pause stops batting updates except in FTUE, where the BALLRELEASE branch reads input
        // only while paused.
        if( coreEngineInterfaceRef.CEI_getPauseStatus() && !_IsFTUE) {
            return;
        }
        if( coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT ) {
            // The reaction fires once per dismissal, and WAITFORSTARTBOWLING re-arms it.
            if( doOnceBowledReaction ) {
                doOnceBowledReaction = false;

                battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero );

                battingTeam[strikerId].GetComponent< Animator >().SetBool("IdleTrigger", false);
                battingTeam[strikerId].GetComponent< Animator >().SetBool( "Bowled1Trigger", true );
                // An int Range with an exclusive maximum gives 0 or 1. Both branches only print.
                int randomVal = UnityEngine.Random.Range( 0, 2 );
                if( randomVal == 0 ) {
                    print( "inHere reaction 1" );
                } else {
                    print( "inHere reaction 2" );
                }
            }
            return;
        } else if( coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING ) {
            inputTaken = false;
            doOnceBowledReaction = true;
            doOnceCelebration = true;
            doOnceSledging = true;
            doOnceStrikerNonStrikerAnim = true;

            battingTeam[strikerId].GetComponent< Animator >().SetBool( "Bowled1Trigger", false );
            battingTeam[strikerId].GetComponent< Animator >().SetBool( "Bowled2Trigger", false );
            ballOnPitchTime = 0.0f;

            animationIndexNumber = -1;

            // A blank currentAnim means no shot has been chosen for this ball. processSwipe waits
            // for that to play a leave once the ball passes leaveZVal.
            currentAnim = " ";
            if( coreEngineInterfaceRef.CEI_getBowlerSide() )
            {
                battingTeam[nonStrikerId].transform.position = new Vector3( 1.0f, 0.0f, nonStrikerZ );
            }
            else
            {
                battingTeam[nonStrikerId].transform.position = new Vector3( -1.0f, 0.0f, nonStrikerZ );
            }

            Time.timeScale = 1.0f;
            battingTeam[nonStrikerId].transform.GetComponent< Animator >().Play( "nonstrikeridle" );
            if( !dooncecasualstand ) {
                dooncecasualstand = true;

                battingTeam[strikerId].GetComponent< Animator >().Play( "waitidle" );
            }
        }

        if( coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN ) {
            // This runs once per ball, because resetBatting clears dooncetap. It clears every
            // batsman's AnimId, starts the tap stance, saves the stance position, and switches the
            // bat collider back on after a leave turned it off.
            if( !dooncetap )
            {
                for( int i = 0; i < battingTeam.Length; i++ )
                {
                    battingTeam[i].GetComponent< Animator >().SetInteger("AnimId", -1);
                }
                dooncetap = true;
                battingTeam[strikerId].GetComponent< Animator >().SetBool("IdleToTap", true);
                origStrikerPos = battingTeam[strikerId].transform.position;

                battingTeam[strikerId].GetComponent< Animator >().SetBool("IdleTrigger", true);

                EnableBoxCollider();
            }
            // The counter is held at zero through the run-up, so during BALLRELEASE it measures
            // seconds since release. The replay depends on that to time the shot.
            battingTimeCounter = 0.0f;
            doOnceReplay = true;
            tmpbatballdiff = 0.0f;
            battingTeam[strikerId].GetComponent< IKControl >().ikActive = false;
        } else if( coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE ) {
            battingTimeCounter += Time.deltaTime;
            ballOnPitchTime += Time.deltaTime;

            // In FTUE the swipe and animation code below runs only while the game is paused.
            if (!coreEngineInterfaceRef.CEI_getPauseStatus() && _IsFTUE) {
                return;
            }
            if( ballObj.transform.position.z <= takeInputZVal ) {
                processSwipe();
            }

            processBattingAnimations();
        }
        // The needle advances only while the ball is within take-input range. At speed 0.3 it
        // covers -933.5 to -340 in about 1.98 s. Reaching the end without a tap counts as late
        // (state 2) and stops the needle.
        if( needleStatus ) {
            float Difference = timingneedle.transform.position.x - perfectTimingObj.transform.position.x;

            if( ballObj.transform.position.z <= takeInputZVal ) {
                if( needlePos.x >= -340.0f )
                {
                    needleStatus = false;
                    needlePos.x = -340.0f;
                    timingState = 2;
                } else
                {
                    needlePos.x += Time.deltaTime * 1000.0f * needleSpeed;
                }
            }

            timingneedle.transform.localPosition = needlePos;

            float calculatePerc = 0.0f;
            if( Input.GetMouseButtonDown( 0 ) )
            {
                // The needle x becomes a percent of the bar as (x + 933) × 0.1686. For example,
                // -636.75 gives about 49.9, and -340 gives about 99.98.
                calculatePerc = ( -933.0f - needlePos.x ) * 0.1686f;
                calculatePerc = -calculatePerc;

                bool isAttemptSuccessful = false;
                if(calculatePerc < earlyEndPercent)
                {
                    timingState = 0;
                }
                else if(calculatePerc > lateStartPercent)
                {
                    timingState = 2;
                }
                else
                {
                    timingState = 1;
                }

                // The timing state is finally picked at random
                timingState = UnityEngine.Random.Range(0,3);

                prevTimingState = timingState;

                if( timingState == 1 ) 
				{
                    isAttemptSuccessful = true;
				}   

                float barlength = 15.0f * perfectBarLength;
                if( timingState == 0 ) {
                    earlyPercent = calculatePerc * ( 100.0f / earlyEndPercent );
                }
                if( timingState == 2 ) {
                    latePercent = 100.0f - ( ( calculatePerc - lateStartPercent ) * ( 100.0f / ( lateEndPercent - lateStartPercent ) ) );
                }

                // An int Range with an exclusive maximum gives 0..99, so getEarlyPercent and
                // getLatePercent return 0 to 0.99.
                latePercent = UnityEngine.Random.Range( 0, 100 );
                earlyPercent = UnityEngine.Random.Range( 0, 100 );

                // A tap stops the needle at once, so only one tap per delivery is read.
                needleStatus = false;
            }
        }

        updateBatsmanAnimation();

        // The camera gets the striker's position every frame that Update gets this far.
        coreCameraObj.GetComponent< CoreCameraScript >().setBatsmanPos( battingTeam[strikerId].transform.position );

        powerStatus = true;
    }

    /// <summary>
    /// This turns the stored 0..99 value into a fraction.
    /// </summary>
    public float getEarlyPercent() {
        return earlyPercent / 100.0f;
    }

    public float getLatePercent() {
        return latePercent / 100.0f;
    }

    /// <summary>
    /// CalculateNearestDist calls this. The first call made while the ball is at z -9.5 or less
    /// saves ball x minus bat x. A positive value means the ball is on the +x side of the bat.
    /// doonceBatballdiff keeps it to one capture per ball until resetBatting.
    /// </summary>
    void processMoveStrikerBatsman() {
        float diff = ballObj.transform.position.x - batObj.transform.position.x;

        if( ballObj.transform.position.z <= -9.5f && !doonceBatballdiff ) {
            doonceBatballdiff = true;
            batballdiff = diff;
        }
    }

    void updateBatsmanAnimation() {
        if( takeInputStatus ) {
            if( ballObj.transform.position.z <= 15.0f ) {
                if( ballObj.transform.position.z >= 0.0f ) {
                }
            }
        }
    }

    /// <summary>
    /// There are two modes. A live ball reads the mouse or touch and fires PlayShot once per ball.
    /// A replay ignores input and plays the stored shot again once as much time has passed since
    /// release as when it was first played.
    /// </summary>
    void processSwipe() {
        if( !coreEngineInterfaceRef.CEI_IsReplayOn() ) {
            
            // With the shot-selection path, a blank currentAnim means no shot was chosen. When the
            // ball gets past leaveZVal unplayed, a leave plays once, and every later frame returns
            // here, so no late swipe is taken.
            if ( (currentAnim == " " && newBattingCodeOn) || (!takeInputStatus && !newBattingCodeOn) ) {
                if( ballObj.transform.position.z <= leaveZVal ) {
                    if( !doonceleaveanim )
                    {
                        doonceleaveanim = true;
                        print( "IN HERE LEAVE1" );
                        executeAnimLeave();
                    }

                    return;
                }
            }
        }

        if( coreEngineInterfaceRef.CEI_IsReplayOn() ) {
            // The stored shot plays once: doOnceReplay is re-armed in BOWLERRUN, the -1000
            // sentinel means nothing is stored, and the counter check waits for the original
            // moment of the shot.
            if( doOnceReplay && prevSwipeAngle != -1000.0f && battingTimeCounter >= prevBattingTimeCounter ) {
                doOnceReplay = false;
                powerStatus = CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus();
                print( "PrevSwipe " + prevSwipeAngle );
                print( "last anim " + PrevBatsmanAnim );
                // The replay plays the stored state name directly instead of going through AnimId,
                // and it sends the stored timing, direction and power, so the ball gets the same
                // hit as the live ball.
                battingTeam[strikerId].GetComponent< Animator >().Play( PrevBatsmanAnim );
                prevBattingTimeCounter = 0.0f;

                if( currBattingShot == BATTINGSHOTS.BATTINGDEFENCE ) {
                    ballObj.GetComponent< ballphysicsScript >().triggerBatHit( prevTimingState, new Vector3( 0.0f, 1.0f, 10.0f ), PrevPowerStatus, ballObj.GetComponent< ballphysicsScript >().getBallSpeed(), batsmanPowerVariance );
                } else {
                    ballObj.GetComponent< ballphysicsScript >().triggerBatHit( prevTimingState, new Vector3( prevInputTakenPos.x, ( float )prevRandomNo, prevInputTakenPos.z ), PrevPowerStatus, ballObj.GetComponent< ballphysicsScript >().getBallSpeed(), batsmanPowerVariance );
                }

                coreCameraObj.GetComponent< CoreCameraScript >().setSwipeAngle( prevSwipeAngle, swipeArea );
                // Putting the sentinel back keeps the replay hit from firing a second time on the
                // same ball.
                prevSwipeAngle = -1000.0f;
            }
        } else {
            // Only one shot is taken per ball. PlayShot sets inputTaken and only
            // WAITFORSTARTBOWLING clears it.
            if( inputTaken ) {
                return;
            }

            // A new press resets the per-touch state. Because takeInputStatus is cleared here, a
            // swipe that FTUE rejected can be tried again with a fresh touch.
            if( Input.GetMouseButtonDown( 0 ) ) {
                takeInputStatus = false;
                firstPos = Input.mousePosition;
                touchStatus = true;
                inputTakenPos = Vector3.zero;

                currBattingShot = BATTINGSHOTS.BATTINGIDLE;
            }

            if( Input.GetMouseButtonUp( 0 ) ) {
                touchStatus = false;
            }

            if( touchStatus ) {
                // This is the distance in screen pixels from the press point to the pointer's
                // current position.
                float distance = Vector3.Distance( firstPos, Input.mousePosition );

                // Drags of 20–60 pixels report a short swipe to the bowling script, and longer
                // drags report a long one. shotsAnimationSystem later reads the swipe distance
                // from that same script.
                if( distance >= 20.0f && distance <= 60.0f ) {
                    coreEngineInterfaceRef.CoreBowlingObj.GetComponent< CoreBowlingScript >().setSwipeDis( false );
                } else if( distance > 60.0f ) {
                    coreEngineInterfaceRef.CoreBowlingObj.GetComponent< CoreBowlingScript >().setSwipeDis( true );
                }
                // The shot fires on the first frame the drag reaches 20 pixels. takeInputStatus
                // then blocks any more shots from this press.
                if( distance >= 20.0f && !takeInputStatus ) {
                    takeInputStatus = true;
                    inputTakenPos = firstPos - Input.mousePosition;
                    prevInputTakenPos = inputTakenPos;

                    float angle = 0.0f;
                    // The angle is measured against a vertical reference through the press point.
                    // For a press at y 400, a straight drag down gives inputTakenPos (0, 50) and
                    // 0°, and a straight drag up gives 180°, which the sign rule turns into -180.
                    angle = Vector3.Angle( firstPos - new Vector3( firstPos.x, 200.0f, 0.0f ), inputTakenPos );

                    // A drag to the right, or straight up or down, makes inputTakenPos.x zero or
                    // negative and so gives a negative angle. Vector3.Angle only returns 0–180, so
                    // the result lies in -180..180.
                    if( inputTakenPos.x <= 0.0f ) {
                        angle = -angle;
                    }
                    PlayShot(angle);
                }
            }
        }
        
        
    }

    /// <summary>
    /// Shots are accepted only during BALLRELEASE once the ball is within take-input range. A call
    /// that fails this check changes nothing and leaves inputTaken false.
    /// </summary>
    public void PlayShot(float aSwipeAangle)
    {
        if( ballObj.transform.position.z <= takeInputZVal && coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE) 
        {
            if(_IsFTUE)
            {
                // In FTUE, a swipe outside the expected region is ignored completely, so the
                // player can swipe again on the same ball.
                if(!coreEngineInterfaceRef._ShotSelectionData.DidSwipeInExpectedRegion(aSwipeAangle, coreEngineInterfaceRef.getBatsmanLefty()))
                {
                    return;
                }
            }
            if(_IsPractice)
            {
                if(!coreEngineInterfaceRef._ShotSelectionData.DidSwipeInExpectedRegion(aSwipeAangle, coreEngineInterfaceRef.getBatsmanLefty()))
                {
                    // In practice mode, a wrong-region swipe still goes through, but
                    // processBattingShot turns it into a leave.
                    mIsForceFullLeaveBall = true;
                }
            }


            // Angles from processSwipe never fall below -180, so this applies only to values from
            // other callers. It turns them into a straight 0° input with a 20-pixel vertical
            // component.
            if( aSwipeAangle < -180.0f ) {
                coreEngineInterfaceRef.CoreBowlingObj.GetComponent< CoreBowlingScript >().setSwipeDis( false );
                inputTakenPos.x = 0.0f;
                inputTakenPos.y = 20.0f;
                inputTakenPos.z = 0.0f;
                aSwipeAangle = 0.0f;
            }
            Debug.Log("Input Taken! x " + inputTakenPos.x + ", z  " + inputTakenPos.y + ", angle " + aSwipeAangle);
            if(VRManager.pVRManagerInstance.isController)
            {
                inputTakenPos = VRManager.pVRManagerInstance.pInputHandlerInstance.mousePos;
            }

            // This scales the swipe down for the bat-hit direction. For example, (-30, 40, 0)
            // becomes (-3, 4, 0).
            Vector3 factor = new Vector3( 0.1f, 0.1f, 0.1f );
            inputTakenPos.x *= factor.x;
            inputTakenPos.y *= factor.y;
            inputTakenPos.z *= factor.z;
            prevInputTakenPos = inputTakenPos;

            float ang = -45.0f * Mathf.Deg2Rad;

            // The power state is read once and saved for the replay, so both hits use the same
            // value.
            powerStatus = CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus();
            PrevPowerStatus = powerStatus;

            // shotsAnimationSystem reads the angle back from the fielding script, so it has to be
            // stored here before processBattingShot runs.
            coreEngineInterfaceRef.coreFieldingScriptRef.SwipeAngle = aSwipeAangle;
            processSwipeArea( aSwipeAangle );
            // Both calls run before triggerBatHit because the defence check below reads the
            // currBattingShot that they may set.
            processBattingShot( aSwipeAangle );

            // An int Range with an exclusive maximum returns 1 here. It is stored so the replay
            // sends the same y component.
            int randomNo = UnityEngine.Random.Range( 1, 2 );
            prevRandomNo = randomNo;
            if( currBattingShot == BATTINGSHOTS.BATTINGDEFENCE ) {
                ballObj.GetComponent< ballphysicsScript >().triggerBatHit( timingState, new Vector3( 0.0f, 1.0f, 10.0f ), powerStatus, ballObj.GetComponent< ballphysicsScript >().getBallSpeed(), batsmanPowerVariance );
            } else {
                ballObj.GetComponent< ballphysicsScript >().triggerBatHit( timingState, new Vector3( inputTakenPos.x, ( float )randomNo, inputTakenPos.z ), powerStatus, ballObj.GetComponent< ballphysicsScript >().getBallSpeed(), batsmanPowerVariance );
            }
            // This saves the number of seconds after release at which the shot was taken. The
            // replay waits for battingTimeCounter to reach it.
            prevBattingTimeCounter = battingTimeCounter;
            coreCameraObj.GetComponent< CoreCameraScript >().setSwipeAngle( aSwipeAangle, swipeArea );
            prevSwipeAngle = aSwipeAangle;

            print( "<color=green>swipeAng</color> " + aSwipeAangle + "timingState " + timingState );

            // This blocks any more swipes until WAITFORSTARTBOWLING clears it.
            inputTaken = true;
        }
    } 

    /// <summary>
    /// This finds the bat child point nearest the ball. It also moves batballObj to the bat, and it
    /// may capture the ball-to-bat x offset through processMoveStrikerBatsman. If batballObj or the
    /// bat bone is missing, the call does nothing.
    /// </summary>
    public void CalculateNearestDist()
    {
        batObj = battingTeam[strikerId].GetComponent<GetBatsmanBoneObj>().GetBatBonePositionObject();
        if (batballObj != null && batObj != null)
        {

            calculateNearestPoint = false;
            float distance = 0;
            float smallestDist = 0;
            shortestIndex = 0;
            counterCollidedPoints = 0;
            for (int j = 0; j < 15; j++)
            {
                closestCollidedPointsName[j] = " ";
                closestCollidedPointsDist[j] = 0;
            }

            // The running minimum starts from child 0's distance. Child 0 passes the <= test too,
            // so it is recorded unless it is named GridParent.
            smallestDist = Vector3.Distance(ballObj.transform.position, batObj.transform.GetChild(0).position);
            for (int i = 0; i < batObj.transform.childCount; i++)
            {
                // The GridParent child is not a contact point, so it is skipped.
                if (string.CompareOrdinal(batObj.transform.GetChild(i).name, "GridParent") == 0)
                {
                    continue;
                }
                distance = Vector3.Distance(ballObj.transform.position, batObj.transform.GetChild(i).position);
                // Each point that ties or beats the running minimum is appended. For distances
                // 0.5, 0.3, 0.4 and 0.2, slots 0–2 get children 0, 1 and 3.
                if (distance <= smallestDist)
                {
                    smallestDist = distance;
                    nearestBatCollisionPoint = batObj.transform.GetChild(i).position;
                    shortestIndex = i;
                    distNearestBatPoint = distance;
                    closestCollidedPointsName[counterCollidedPoints] = batObj.transform.GetChild(i).name;
                    closestCollidedPointsDist[counterCollidedPoints] = distance;

                    // The counter stops at 14, so once the list is full, each new best point
                    // overwrites slot 14 and the last slot always holds the overall nearest.
                    if (counterCollidedPoints < 14)
                    {
                        counterCollidedPoints++;
                    }
                }
            }
            bool isFirstTime = true;
            // The scan runs from the back and keeps the first filled slot it finds, which is the
            // last one written and so the nearest point. In the example above, that is child 3 at
            // 0.2.
            for (int i = 14; i >= 0; i--)
            {
                if (closestCollidedPointsName[i] != " " && isFirstTime)
                {
                    closestPointName = closestCollidedPointsName[i];
                    closestPointDist = closestCollidedPointsDist[i];
                    isFirstTime = false;
                }
            }

            // A name shorter than 4 characters, such as the blank default, means no point was ever
            // recorded, and this is logged.
            if (closestPointName.Length < 4)
            {
                Debug.Log("errorrrrrrrr.......");
            }
            batballObj.transform.position = batObj.transform.position;
            processMoveStrikerBatsman();
        }
    }

    /// <summary>
    /// This picks what the striker plays for a swipe angle. The first cases to apply are: the ball
    /// is already past leaveZVal, a forced practice leave, and the shot-selection system. The fixed
    /// angle table below is used only when newBattingCodeOn is false.
    /// </summary>
    void processBattingShot( float _angle ) {
        // This hides the power control once a shot is committed.
        CoreInputControlObj.GetComponent< CoreInputControlsScript >().setPowerRenderStatus( false );

        // If the swipe comes after the ball has passed the leave point, it becomes a leave.
        if( ballObj.transform.position.z <= leaveZVal ) {
            executeAnimLeave();
            return;
        }

        if( mIsForceFullLeaveBall ) {
            mIsForceFullLeaveBall = false;
            executeAnimLeave();
            return;
        }

        if( newBattingCodeOn ) {
            shotsAnimationSystem();
            return;
        }

        // Left-handers use mirrored bands. For example, -30° gives a cover drive and -100° a
        // square cut.
        if( coreEngineInterfaceRef.getBatsmanLefty() ) {
            if( _angle < 20.0f && _angle >= -20.0f ) {
                
                executeAnimStraightDrive();
            } else if( _angle <= -20.0f && _angle >= -45.0f ) {
                executeAnimCoverDrive();
            } else if( _angle < -45.0f && _angle >= -70.0f ) {
                executeAnimOffDrive();
            } else if( _angle < -70.0f && _angle >= -120.0f ) {
                executeAnimSquareCut();
            } else if( _angle < 20.0f && _angle >= 70.0f ) {
                executeAnimOnDrive();
            } else if( _angle > 70.0f && _angle <= 120.0f ) {
                executeAnimPull();
            } else if( _angle < -120.0f && _angle >= -165.0f ) {
                executeAnimLegglance();
            } else if( _angle < -165.0f && _angle >= -180.0f || _angle <= 180.0f && _angle >= 165.0f ) {
                executeAnimDefense();
            }
        } else {
            // For a right-hander, 50° gives an off drive, -50° an on drive and 100° a shot toward
            // third man.
            if( _angle >= -20.0f && _angle <= 20.0f ) {
                executeAnimStraightDrive();
            } if( _angle >= 20.0f && _angle <= 45.0f ) {
                executeAnimCoverDrive();
            } if( _angle >= 45.0f && _angle <= 70.0f ) {
                executeAnimOffDrive();
            } if( _angle > 70.0f && _angle <= 92.0f ) {
                executeAnimSquareCut();
            } if( _angle > 92.0f && _angle <= 165.0f ) {
                executeAnimThirdman();
            } if( _angle < -20.0f && _angle >= -70.0f ) {
                executeAnimOnDrive();
            } if( _angle < -70.0f && _angle >= -95.0f ) {
                executeAnimPull();
            } if( _angle < -95.0f && _angle >= -165.0f ) {
                executeAnimLegglance();
            } if( _angle < -165.0f && _angle >= -180.0f || _angle <= 180.0f && _angle >= 165.0f ) {
                executeAnimDefense();
            }
        }
    }

    /// <summary>
    /// This scans currAnimationName in order and caches the index of the first name that the
    /// striker's layer-0 state matches. If none matches, the index stays -1 and the scan repeats on
    /// the next call. WAITFORSTARTBOWLING clears the cache for each ball.
    /// </summary>
    public int getbatsmanCurrentanim() {
        if( animationIndexNumber == -1 ) {
            for( int i = 0; i < 36; i++ ) {
                if( battingTeam[strikerId].GetComponent< Animator >().GetCurrentAnimatorStateInfo( 0 ).IsName( currAnimationName[i] ) ) {
                    print( "<color=yellow>currAnimationName </color> " + currAnimationName[i] + " its in here " );
                    animationIndexNumber = i;
                    break;
                }
            }
        }
        return animationIndexNumber;
    }
    #region Animation
    void executeAnimLeave() {
       // The commentary callback is optional, so a leave still plays when no listener is set.
       if(coreEngineInterfaceRef.myCommentaryDelegate != null)
        {
            coreEngineInterfaceRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.LEFT_ALONE,0);
        }

        // This saves the leave moment for the replay, the same way PlayShot does for a shot.
        prevBattingTimeCounter = battingTimeCounter;
        battingTeam[strikerId].GetComponent< Animator >().Play( "leave" );
        battingTimeDisplay.shotsAnimationSystem( "MISSED" );
        // With its collider off, the bat cannot touch the ball for the rest of this delivery.
        // BOWLERRUN turns it back on for the next ball.
        DisableBoxCollider();
        PrevBatsmanAnim = "leave";
        // This tells the bowling script to play its reaction to a ball that was left alone.
        coreEngineInterfaceRef.CoreBowlingObj.GetComponent< CoreBowlingScript >().playRegretAnim = true;
        print( "leave" );
    }

    void executeAnimStraightDrive() {
        // With power on, the charging variant plays, and the plain drive plays otherwise. Both
        // record the state name for the replay.
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() ) {
            print( "<color=green>charge_straight_drive</color>");
            currBattingShot = BATTINGSHOTS.BATTINGSTRAIGHT;
            battingTeam[strikerId].GetComponent< Animator >().Play( "charge_straight_drive" );
            xmovefactor = -0.35f;
            PrevBatsmanAnim = "charge_straight_drive";
        } else {
            print( "<color=green>straightDrive</color>" );
            currBattingShot = BATTINGSHOTS.BATTINGSTRAIGHT;
            battingTeam[strikerId].GetComponent< Animator >().Play( "straightdrive" );
            xmovefactor = -0.35f;
            PrevBatsmanAnim = "straightdrive";
        }
    }

    void executeAnimOnDrive() {
        // Both variants mark the shot as BATTINGSTRAIGHT, which sends the swipe-based direction to
        // triggerBatHit.
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() ) {
            print( "<color=green>charge_ondrive</color>" );
            currBattingShot = BATTINGSHOTS.BATTINGSTRAIGHT;
            battingTeam[strikerId].GetComponent< Animator >().Play( "charge_ondrive" );
            xmovefactor = 0;
            PrevBatsmanAnim = "charge_ondrive";
        } else {
            print( "<color=green>ondrive</color>" );
            currBattingShot = BATTINGSHOTS.BATTINGSTRAIGHT;
            battingTeam[strikerId].GetComponent< Animator >().Play( "ondrive" );
            xmovefactor = 0;
            PrevBatsmanAnim = "ondrive";
        }
    }

    void executeAnimSquareCut() {
        print("<color=green>normal_square_cut</color>");
        currBattingShot = BATTINGSHOTS.BATTINGSQUARE;
        battingTeam[strikerId].GetComponent< Animator >().Play( "normal_square_cut" );
        PrevBatsmanAnim = "normal_square_cut";
    }

    void executeAnimCoverDrive() {
        // An int Range gives 0–9. Without power, 0–5 (6 in 10) plays squaredrive and 6–9 (4 in 10)
        // plays coverdrive.
        int rand = UnityEngine.Random.Range( 0, 10 );
        xmovefactor = 0.0f;
        battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero);
        currBattingShot = BATTINGSHOTS.BATTINGCOVER;
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() ) {
            print( "<color=green>chargecoverdrive</color>" );
            battingTeam[strikerId].GetComponent< Animator >().Play( "chargecoverdrive" );
            PrevBatsmanAnim = "chargecoverdrive";
        } else {
            if( rand <= 5 ) {
                print( "<color=green>squaredrive</color>" );
                battingTeam[strikerId].GetComponent< Animator >().Play( "squaredrive" );
                PrevBatsmanAnim = "squaredrive";
            } else if( rand > 5 && rand <= 10 ) {
                print( "<color=green>coverdrive</color>" );
                battingTeam[strikerId].GetComponent< Animator >().Play( "coverdrive" );
                PrevBatsmanAnim = "coverdrive";
            }
        }
    }

    void executeAnimOffDrive() {
        
        // The same 6-in-10 and 4-in-10 split applies as in the cover drive, but with offdrive as
        // the second choice.
        int rand = UnityEngine.Random.Range( 0, 10 );

        currBattingShot = BATTINGSHOTS.BATTINGCOVER;
        xmovefactor = -0.2f;
        battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( Vector3.zero);
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() ) {
            print( "<color=green>chargecoverdrive</color>" );
            battingTeam[strikerId].GetComponent< Animator >().Play( "chargecoverdrive" );
            PrevBatsmanAnim = "chargecoverdrive";
        } else {
            if( rand <= 5 ) 
            {
                print( "<color=green>squaredrive</color>" );
                battingTeam[strikerId].GetComponent< Animator >().Play( "squaredrive" );
                PrevBatsmanAnim = "squaredrive";
            } else if( rand > 5 && rand <= 10 ) 
            {
                print( "<color=green>offdrive</color>" );
                battingTeam[strikerId].GetComponent< Animator >().Play( "offdrive" );
                PrevBatsmanAnim = "offdrive";
            }
        }
    }

    void executeAnimThirdman() {
        currBattingShot = BATTINGSHOTS.BATTINGSQUARE;
        int rand = UnityEngine.Random.Range( 0, 10 );
        // Balls of length 0.95 or more get a reverse sweep: 0–5 plays reversesweep and 6–9 plays
        // slogreversesweep. Shorter balls always get latecut.
        if( ballObj.GetComponent< ballphysicsScript >().getBallLength() >= 0.95f ) {
            if( rand <= 5 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "reversesweep" );
                print( "<color=green>reversesweep</color>" );
                PrevBatsmanAnim = "reversesweep";
            } else if( rand > 5 && rand <= 10 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "slogreversesweep" );
                print( "<color=green>slogreversesweep</color>" );
                PrevBatsmanAnim = "slogreversesweep";
            }
        } else {
            if( rand <= 5 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "latecut" );
                print( "<color=green>latecut</color>" );
                PrevBatsmanAnim = "latecut";
            } else if( rand > 5 && rand <= 10 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "latecut" );
                print( "<color=green>latecut</color>" );
                PrevBatsmanAnim = "latecut";
            }
        }
    }

    /// <summary>
    /// Each trigger restarts the spine curve from zero and sets the flags that updatePullIKAnim
    /// reads to pick its angle and time window.
    /// </summary>
    void triggerLegglanceIKAnim() {
        legglanceactionstatus = true;
        hookactionstatus = false;
        spindactionstatus = true;
        spineactiontimer = 0.0f;
        spineangle = 0.0f;
    }

    void triggerPullIKAnim() {
        pullmisc2actionstatus = false;
        hookactionstatus = false;
        spindactionstatus = true;
        spineactiontimer = 0.0f;
        spineangle = 0.0f;
    }

    void triggerHookIKAnim() {
        pullmisc2actionstatus = false;
        hookactionstatus = true;
        spindactionstatus = true;
        spineactiontimer = 0.0f;
        spineangle = 0.0f;
    }

    void triggerPullMisc2IKAnim() {
        pullmisc2actionstatus = true;
        hookactionstatus = false;
        spindactionstatus = true;
        spineactiontimer = 0.0f;
        spineangle = 0.0f;
    }

    /// <summary>
    /// While a spine action is active, the spine's y angle eases toward a target inside a time
    /// window and back to 0 outside it. The defaults are 30° from 0.25 to 0.65 s. The hook uses 40°
    /// up to 1 s, and the leg glance uses 30° up to 0.8 s with a fixed 20° on x.
    /// </summary>
    void updatePullIKAnim() {
        if( spindactionstatus ) {
            float neckangle = 30.0f;
            float starttime = 0.25f;
            float endtime = 0.65f;
            float zaxis = 0.0f;
            if( hookactionstatus ) {
                neckangle = 40.0f;
                starttime = 0.25f;
                endtime = 1f;
            }

            // This check comes after the hook check, so when both flags are set the leg-glance
            // values win.
            if( legglanceactionstatus ) {
                neckangle = 30.0f;
                starttime = 0.25f;
                endtime = 0.8f;
                zaxis = 20.0f;
            }

            if( spineactiontimer >= starttime && spineactiontimer <= endtime ) {
                // Each frame closes 9.9 × deltaTime of the remaining gap. At 60 fps that is about
                // 16.5 percent, so the angle settles within a few tenths of a second.
                spineangle += ( ( neckangle - spineangle ) * 0.99f ) * Time.deltaTime * 10.0f;
            } else {
                spineangle += ( ( 0.0f - spineangle ) * 0.99f ) * Time.deltaTime * 10.0f;
            }

            // The action ends after 1.5 s. The angle set on that last frame stays on the IK until
            // something else sets it.
            if( spineactiontimer >= 1.5f ) {
                spindactionstatus = false;
            }

            battingTeam[strikerId].GetComponent< IKControl >().setspineAngle( new Vector3( zaxis, spineangle, 0.0f ) );

            spineactiontimer += Time.deltaTime;
        }
    }

    void executeAnimPull() {
        currBattingShot = BATTINGSHOTS.BATTINGPULL;
        if( CoreInputControlObj.GetComponent< CoreInputControlsScript >().getPowerStatus() ) {
            print( "<color=green>charge_sloghook2</color>" );
            battingTeam[strikerId].GetComponent< Animator >().Play( "charge_sloghook2" );
            PrevBatsmanAnim = "charge_sloghook2";
        } else {
            // An int Range gives 0–17. The split is pullshot 7, normalBFflick 4, pullmisc1 2,
            // pullmisc2 3 and hook 2, out of 18. Only pullshot, pullmisc2 and hook start a spine
            // curve.
            int rand = UnityEngine.Random.Range( 0, 18 );
            if( rand <= 6 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "pullshot" );
                print( "<color=green>pullshot</color>" );
                PrevBatsmanAnim = "pullshot";
                triggerPullIKAnim();
            } else if( rand > 6 && rand <= 10 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "normalBFflick" );
                print( "<color=green>normalBFflick</color>" );
                PrevBatsmanAnim = "normalBFflick";
            } else if( rand > 10 && rand <= 12 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "pullmisc1" );
                print( "<color=green>pullmisc1</color>" );
                PrevBatsmanAnim = "pullmisc1";
            } else if( rand > 12 && rand <= 15 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "pullmisc2" );
                print( "<color=green>pullmisc2</color>" );
                PrevBatsmanAnim = "pullmisc2";
                triggerPullMisc2IKAnim();
            } else if( rand > 15 && rand <= 18 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "hook" );
                print( "<color=green>hook</color>" );
                PrevBatsmanAnim = "hook";
                triggerHookIKAnim();
            }
        }
    }

    void executeAnimLegglance() {
        currBattingShot = BATTINGSHOTS.BATTINGGLANCE;
        // An int Range gives 0–15. For balls of length 0.9 or more, 1–6 plays sweep, 7–11
        // paddlesweep and 12–15 scoop. For shorter balls, 0–10 plays legglance and 11–15
        // legglanceBF, and both start the leg-glance spine curve.
        int rand = UnityEngine.Random.Range( 0, 16 );

        if( ballObj.GetComponent< ballphysicsScript >().getBallLength() >= 0.9f ) {
            if( rand > 0 && rand <= 6 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "sweep" );
                PrevBatsmanAnim = "sweep";
                print( "<color=green>sweep</color>" );
            } else if( rand > 6 && rand <= 11 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "paddlesweep" );
                PrevBatsmanAnim = "paddlesweep";
                print( "<color=green>paddlesweep</color>" );
            } else if( rand > 11 && rand <= 16 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "scoop" );
                PrevBatsmanAnim = "scoop";
                print( "<color=green>scoop</color>" );
            }
        } else {
            if( rand <= 10 ) {
                battingTeam[strikerId].GetComponent< Animator >().Play( "legglance" );
                PrevBatsmanAnim = "legglance";
                print( "<color=green>legglance</color>" );
                triggerLegglanceIKAnim();
            } else {
                battingTeam[strikerId].GetComponent< Animator >().Play( "legglanceBF" );
                PrevBatsmanAnim = "legglanceBF";
                print( "<color=green>hook</color>" );
                triggerLegglanceIKAnim();
            }
        }
    }

    void executeAnimDefense() {
        // Balls of length 0.9 or more get defence and shorter ones get defenceBF. Either way,
        // BATTINGDEFENCE makes triggerBatHit use the fixed (0, 1, 10) direction.
        if( ballObj.GetComponent< ballphysicsScript >().getBallLength() >= 0.9f ) {
            print( "<color=green>defence</color>" );
            currBattingShot = BATTINGSHOTS.BATTINGDEFENCE;
            battingTeam[strikerId].GetComponent< Animator >().Play( "defence" );
            PrevBatsmanAnim = "defence";
        } else {
            print( "<color=green>defenceBF</color>" );
            currBattingShot = BATTINGSHOTS.BATTINGDEFENCE;
            battingTeam[strikerId].GetComponent< Animator >().Play( "defenceBF" );
            PrevBatsmanAnim = "defenceBF";
        }
    }
    #endregion //-- Animation--

    /// <summary>
    /// These checks run in order without else, so overlapping ranges go to the later one. For
    /// example, 75° first sets 1 and then 2. The result goes to the camera along with the angle.
    /// </summary>
    void processSwipeArea( float _angle ) {
        if( _angle >= -70.0f && _angle <= 20.0f ) {
            swipeArea = 0;
        }
        if( _angle >= 20.0f && _angle <= 80.0f ) {
            swipeArea = 1;
        }
        if( _angle > 70.0f && _angle <= 170.0f ) {
            swipeArea = 2;
        }
        if( _angle < -70.0f && _angle >= -120.0f ) {
            swipeArea = -2;
        }
        if( _angle < -120.0f && _angle >= -170.0f ) {
            swipeArea = -3;
        }
        if( _angle < -170.0f && _angle >= -180.0f || _angle <= 180.0f && _angle >= 170.0f ) {
            swipeArea = -1;
        }
    }

    /// <summary>
    /// This lets other code set the timing outcome directly. prevTimingState is updated too, so a
    /// replay uses the same value.
    /// </summary>
    public void setTimingState( int _state ) {
        timingState = _state;
        prevTimingState = timingState;
    }

    public bool getNeedleMoveStatus() {
        return needleStatus;
    }

    /// <summary>
    /// DisableBoxCollider and EnableBoxCollider act on the collider of the striker's bat object 0.
    /// </summary>
    public void DisableBoxCollider() {
        battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).GetComponent< BoxCollider >().enabled = false;        
    }

    public void EnableBoxCollider() {
        battingTeam[strikerId].GetComponent< GetBatsmanBoneObj >().GetBatObject( 0 ).GetComponent< BoxCollider >().enabled = true;        
    }

    /// <summary>
    /// This turns a shot name into its currAnimationName index and sends it as AnimId. For example,
    /// "pullshot" sends 15, and an unknown, null or empty name sends -1, the same as the reset
    /// value.
    /// </summary>
    void PlayShotAnim(string animName, BATTINGSHOTS shot)
    {
        int animIndex = -1;
        for (int i = 0 ;i < currAnimationName.Length ; i++)
        {
            if(currAnimationName[i]== animName)
            {
                animIndex = i;
                break;
            }
        }

        battingTeam[strikerId].GetComponent< Animator >().SetInteger("AnimId",animIndex);
        if(string.IsNullOrEmpty(animName))
        {
            Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        }
        print( "inhere" + animIndex + " animName " + animName );
        PrevBatsmanAnim = animName;
        // Recording the name here is what marks a shot as chosen. processSwipe and
        // shotsAnimationSystem both test currentAnim against the blank value.
        currentAnim = animName;
    }

    public string GetCurrentAnim()
    {
        return currentAnim;
    }

    // Picks the shot from swipe angle, swipe distance, ball length and ball speed, plays it and schedules the timing display.
    void shotsAnimationSystem() {
        // This starts as not chosen, so if no shot data exists, processSwipe still plays a leave
        // once the ball passes leaveZVal.
        currentAnim = " ";
        
        CoreBowlingScript coreBowlingScriptRef = coreEngineInterfaceRef.CoreBowlingObj.GetComponent< CoreBowlingScript >();
        GameParamsScript gameParamsScriptRef = coreBowlingScriptRef.gameparamsObj.GetComponent< GameParamsScript >();
        string swipeAngleRegion = coreBowlingScriptRef.getSwipeAngleRegion();
        float currballpos = coreBowlingScriptRef._BallMarkerObject.position.z;
        // The ball speed is taken as the magnitude of the current ball type's throw parameters in
        // the bowling script.
        float magnitude = coreBowlingScriptRef.getThrowBallParams(coreEngineInterfaceRef.CoreBowlingObj.GetComponent<CoreBowlingScript>().pCurrBallType).Magnitude;
        int batsmanType = coreEngineInterfaceRef.getBatsmanLegendary();
        int swipedist = coreEngineInterfaceRef.CoreBowlingObj.GetComponent<CoreBowlingScript>().getSwipeDist();
        print("<color=blue><b> START=========================================================</b></color>");
        print("<color=blue><b> _ballSpeed" + magnitude + "</b></color>");
        print("<color=blue><b> _batsmanType" + batsmanType + "</b></color>");
        print("<color=blue><b> ballLength" + currballpos + "</b></color>");
        print("<color=blue><b> ========================================================= END</b></color>");
        // Without shot-selection data, nothing plays here and no timing display is scheduled.
        if (null != coreEngineInterfaceRef._ShotSelectionData)
        {
            float timingVariance = 0;
            float swipeAngle = coreEngineInterfaceRef.coreFieldingScriptRef.SwipeAngle;

			// Negative angles are mapped onto 180..360. For example, -30 becomes 180 - (-150) =
			// 330.
			if(swipeAngle < 0)
			{
				swipeAngle = 180 - (-180 - swipeAngle);
			}

            // For left-handers the angle is mirrored. For example, 30 becomes 330, and a raw -30,
            // mapped to 330 above, becomes 30.
            if (coreEngineInterfaceRef.getBatsmanLefty())
            {
                swipeAngle = 360 - swipeAngle;
            }
            // GetShot returns the animation name and also gives a timing variance through the out
            // parameter, which is then passed on as the batsman's power.
            currentShot = coreEngineInterfaceRef._ShotSelectionData.GetShot(swipeAngle, swipedist, currballpos, magnitude, coreEngineInterfaceRef.GetBallPos().position.z, ShotSelectionData.BatsManType.NORMAL, batCollidedState, out timingVariance);

            coreEngineInterfaceRef.CEI_setBatsmanPower(timingVariance);
            PlayShotAnim( currentShot, BATTINGSHOTS.BATTINGDEFENCE );
            // Invoke finds the method by name and waits two seconds of scaled time, so the timing
            // result appears after the shot has played out.
            Invoke("playTimingAnimation", 2);

            // A chosen shot marks the leave as already handled, so processSwipe's leave cannot
            // override it.
            if(currentAnim != " ")
            {
                doonceleaveanim = true;
            }
                        return;
        }
    }

    // Shows the timing result once the shot has been played.
    public void playTimingAnimation()
    {
        // Bowled and LBW show MISSED no matter what the bat did.
        if(coreEngineInterfaceRef.CEI_getBowledStatus() || coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.LBWSTATE)
        {
            battingTimeDisplay.shotsAnimationSystem("MISSED");
            return;
        }

        if( batCollidedState )
        {
            // A four or six always shows as PERFECT, whatever the measured timing was.
            if(coreEngineInterfaceRef.CEI_getIsFour() || coreEngineInterfaceRef.CEI_getIsSix())
            {
                battingTimeDisplay.shotsAnimationSystem("PERFECT");
                return;
            }
            string timingresult = coreEngineInterfaceRef._ShotSelectionData.GetInputTiming(coreEngineInterfaceRef.GetBallPos().position.z, batCollidedState).ToString();
            // When the ball can be caught, no timing label is shown, even though the timing has
            // already been worked out above.
            if(coreEngineInterfaceRef.coreFieldingScriptRef.ballCanBeCaught)
            {
                return;
            }
            battingTimeDisplay.shotsAnimationSystem(timingresult);
        }
        else
        {
            if(coreEngineInterfaceRef._ShotSelectionData.pLastPlayedShotTimingInString == "GOOD")
            {
                // A good timing without bat contact means the ball was out of reach, so it shows as a miss.
                battingTimeDisplay.shotsAnimationSystem("MISSED");
                return;
            }
            battingTimeDisplay.shotsAnimationSystem(coreEngineInterfaceRef._ShotSelectionData.pLastPlayedShotTimingInString);
        }
    }
    #endregion //--CustomFunctions--
}
