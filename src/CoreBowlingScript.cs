/*
 * Drives the bowler for each delivery in a Unity cricket scene. Start takes the fielding,
 * ball-physics and dummy-ball links from the parent CoreEngineInterfaceScript, and SetBowler then
 * picks one fielder as the bowler, so it must run after Start. triggerStartBowling places the
 * bowler and camera through setBowlingSideInTrigger and starts the run-up clip for the current
 * bowler type id. On each later frame, Update polls that clip's normalized time to move the
 * camera, start the batsman's anticipate-run and finally set BALLRELEASE and throwActionStatus.
 * Update also runs the markup, field-adjust and regret states through one-shot flags that
 * setBowlingSideInTrigger re-arms, and the class keeps the chosen ball type and swipe readings for
 * other scripts.
 */
using UnityEngine;

public class CoreBowlingScript : MonoBehaviour
{

    public enum BALL_PHYSICS_PROPERTY
    {
        RANGE,
        BALL_LENGTH,
        BOUNCE,
        WIND,
        SPIN,
        SWING,
        BALLSPEED,
        BALL_WEIGHT
    }
    /// <summary>
    /// The placement and animation branches below key on
    /// CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID rather than on this enum.
    /// </summary>
    public enum BOWLERTYPE
    {
        FAST_BOWLER,
        MEDIUM_PACER,
        OFF_SPINNER,
        LEG_SPINNER
    }

    /// <summary>
    /// Ball type key set by setBallThrowType and read back through pCurrBallType and
    /// getBallThrowType; it stays null until the first set.
    /// </summary>
    string currBallType;
    /// <summary>
    /// Must carry a GameParamsScript, which getThrowBallParams looks up on every call instead of
    /// caching.
    /// </summary>
    public GameObject gameparamsObj;
    /// <summary>
    /// Gets the engine reference in Start, so anything it does that depends on the engine has to
    /// wait until after that frame.
    /// </summary>
    public DummyBallScript _DummyBall;
    public Transform _BallMarkerObject;
    /// <summary>
    /// Null until SetBowler runs. Update and getHandPos return early while it is null, but
    /// triggerStartBowling and setBowlingSideInTrigger read it directly, so SetBowler must come
    /// first.
    /// </summary>
    GameObject bowlerObj;
    GameObject handThrowObj;
    CoreFieldingScript coreFieldingScriptRef;
    /// <summary>
    /// Copy of CEI_getBowlerSide taken in setBowlingSideInTrigger. True selects the first placement
    /// table there and makes FAST_BOWLER_1 to 3 play mirrored clips in triggerStartBowling.
    /// </summary>
    bool bowlingSideChange;
    /// <summary>
    /// Index into coreFieldingScriptRef.fielders of the current bowler.
    /// </summary>
    int bowlerId;

    CoreEngineInterfaceScript coreEngineInterfaceRef;
    ballphysicsScript ballPhysicsScriptRef;

    /// <summary>
    /// Read-only view of currBallType, the same value that getBallThrowType returns.
    /// </summary>
    public string pCurrBallType
    {
        get { return currBallType; }
    }

    // Use this for initialization
    void Start()
    {
        // GetComponentInParent also checks this object, so the engine script can sit here or on
        // any ancestor. If neither has one, the reference is null and the next line throws.
        coreEngineInterfaceRef = GetComponentInParent<CoreEngineInterfaceScript>();
        coreFieldingScriptRef = coreEngineInterfaceRef.GetCoreFielding();
        ballPhysicsScriptRef = coreEngineInterfaceRef.getBallPhysicsScript();
        // Hands the same engine reference to the dummy ball so both scripts work against one
        // engine instance.
        _DummyBall.Init(coreEngineInterfaceRef);
    }

    /// <summary>
    /// Needs Start to have filled coreFieldingScriptRef. An id outside the fielders list throws,
    /// and bowlerObj keeps its old value.
    /// </summary>
    public void SetBowler(int _id)
    {
        bowlerId = _id;
        bowlerObj = coreFieldingScriptRef.fielders[bowlerId].gameObject;
    }
    public GameObject GetBowlerObj()
    {
        return bowlerObj;
    }
    /// <summary>
    /// Chooses the delivery table by the batsman's handedness, not the bowler's, and looks up
    /// _ballType as a key. The key has to exist in whichever table is chosen.
    /// </summary>
    public BallData getThrowBallParams(string _ballType)
    {
        if (coreEngineInterfaceRef.getBatsmanLefty())
            return gameparamsObj.GetComponent<GameParamsScript>().DeliveryLefty[_ballType];
        else
            return gameparamsObj.GetComponent<GameParamsScript>().DeliveryDist[_ballType];
    }
    /// <summary>
    /// Order matters here. The flags are reset first so Update starts polling from a clean state,
    /// and setBowlingSideInTrigger then zeroes the local position, turns the bowler to face 180
    /// degrees and moves it to its run-up spot. Only after that does the clip start, with root
    /// motion on so the run-up carries the bowler forward. Most clips begin at 0.1 of their length.
    /// MEDIUM_PACER_MIRROR and MEDIUM_PACER_LEFTY_1 begin at 0.
    /// </summary>
    public void triggerStartBowling()
    {
        GameDebugLog.Log("play bowling anim", 100);
        // Arms the release polling in Update. The polling turns it off again on the frame the
        // release point is reached.
        startAnimStatus = true;
        throwActionTimer = 0f;
        throwActionStatus = false;
        setBowlingSideInTrigger();
        // Root motion lets the clip's own movement drive the transform, so the bowler leaves the
        // placed start spot and runs toward the crease.
        bowlerObj.GetComponent<Animator>().applyRootMotion = true;
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_MIRROR)
            bowlerObj.GetComponent<Animator>().Play("medium_fast_bowler_mirror(R)", 0, 0f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_MIRROR)
            bowlerObj.GetComponent<Animator>().Play("l_fast_bowler_mirror(R)", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1)
        {
            // When the side flag is set, FAST_BOWLER_1 and FAST_BOWLER_2 both use the mirrored
            // left-side clip, and FAST_BOWLER_3 uses the medium mirror clip. Update's fast-bowler
            // group checks both mirrored state names, so their release points are still found.
            if (bowlingSideChange)
                bowlerObj.GetComponent<Animator>().Play("l_fast_bowler_mirror(R)", 0, .1f);
            else
                bowlerObj.GetComponent<Animator>().Play("r_fast_bowler_01", 0, .1f);
        }
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2)
        {
            if (bowlingSideChange)
                bowlerObj.GetComponent<Animator>().Play("l_fast_bowler_mirror(R)", 0, .1f);
            else
                bowlerObj.GetComponent<Animator>().Play("r_fast_bowler_02", 0, .1f);
        }
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3)
        {
            if (bowlingSideChange)
                bowlerObj.GetComponent<Animator>().Play("medium_fast_bowler_mirror(R)", 0, .1f);
            else
                bowlerObj.GetComponent<Animator>().Play("r_fast_bowler_03", 0, .1f);
        }
        // FAST_BOWLER_LEFTY and the lefty spin and medium types ignore the side flag and always
        // play their own left-hand clip.
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY)
            bowlerObj.GetComponent<Animator>().Play("l_fast_bowler_01", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1)
            bowlerObj.GetComponent<Animator>().Play("l_legspin_bowler_02", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1)
            bowlerObj.GetComponent<Animator>().Play("r_legspin_bowler_01", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2)
            bowlerObj.GetComponent<Animator>().Play("r_legspin_bowler_02", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1)
            bowlerObj.GetComponent<Animator>().Play("r_offspin_bowler_01", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2)
            bowlerObj.GetComponent<Animator>().Play("r_offspin_bowler_02", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1)
            bowlerObj.GetComponent<Animator>().Play("l_offspin_bowler_01", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2)
            bowlerObj.GetComponent<Animator>().Play("l_offspin_bowler_02", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1)
            bowlerObj.GetComponent<Animator>().Play("r_medium_fast_bowler", 0, .1f);
        if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1)
            bowlerObj.GetComponent<Animator>().Play("l_medium_fast_bowler", 0, 0f);
    }
    /// <summary>
    /// True from the frame the release threshold is passed until the next triggerStartBowling
    /// clears it.
    /// </summary>
    public bool getThrowActionStatus()
    {
        return throwActionStatus;
    }
    bool throwActionStatus = false;
    float throwActionTimer = 0;

    /// <summary>
    /// True while Update is waiting for the release point of the run-up clip.
    /// </summary>
    bool startAnimStatus;
    bool bowlerAnimOn = false;
    int inti = 0;


    #region BowlingUpdate

    /// <summary>
    /// Holds Update idle until the engine's initial wait ends. Once cleared it is never set again,
    /// so this gate only affects the first frames of the component's life.
    /// </summary>
    bool doOnceInitialWait = true;

    // Update is called once per frame
    void Update()
    {
        // The method also returns on the frame the wait clears, so bowling work starts on the
        // following frame.
        if (doOnceInitialWait)
        {
            if (!coreEngineInterfaceRef.GetInitialWait())
            {
                doOnceInitialWait = false;
            }
            return;
        }

        // While the user has control, none of the bowler logic below runs, and that includes the
        // WAITFORSTARTBOWLING re-placement.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
            return;
        if (bowlerObj == null)
            return;

        // Clears the regret and celebration parameters at the start of each run, so an animator
        // transition set after the last ball does not carry into this one.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
        {
            bowlerObj.GetComponent<Animator>().SetBool("regrettrigger", false);
            bowlerObj.GetComponent<Animator>().SetBool("celebration_bowling", false);
        }
        // On the first frame of this state the bowler is moved to a fixed spot facing forward and
        // the markup clip starts. doOnceBowlerMarkUp is re-armed only by setBowlingSideInTrigger.
        // The state returns early, so none of the release polling below runs while marking up.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_MARKUP)
        {
            if (doOnceBowlerMarkUp)
            {
                doOnceBowlerMarkUp = false;
                bowlerObj.transform.position = new Vector3(1.6f, coreEngineInterfaceRef.getFielderY(), 29.2f);
                bowlerObj.transform.rotation = Quaternion.Euler(0, 0f, 0);
                bowlerObj.GetComponent<Animator>().Play("marking_runup_start");
            }
            // Animator.Play takes effect on the next animator update, so on the frame it is called
            // the state info can still describe the previous clip. The name check keeps a late
            // point in the old clip from counting as the end of this one.
            if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("marking_runup_start"))
            {
                // Once the clip is 98% through, the ball is reset to wait. This repeats on every
                // later frame that stays in this state with the clip at or past that point.
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .98f)
                    ballPhysicsScriptRef.resetBallToWait();
            }
            return;
        }
        // Works like the markup branch, using the field-adjust clip and its own one-shot flag, and
        // it also returns early.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_FIELD_ADJUST)
        {
            if (doOnceBowlerFieldAdjust)
            {
                doOnceBowlerFieldAdjust = false;
                bowlerObj.transform.position = new Vector3(1.6f, coreEngineInterfaceRef.getFielderY(), 29.2f);
                bowlerObj.transform.rotation = Quaternion.Euler(0, 0f, 0);
                bowlerObj.GetComponent<Animator>().Play("adusting_field");
            }
            if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("adusting_field"))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.98f)
                    ballPhysicsScriptRef.resetBallToWait();
            }
            return;
        }

        // Lowers the public regret flag once the ball has passed z = -14. Nothing else in this
        // method reads the flag.
        if (playRegretAnim == true)
        {
            if (ballPhysicsScriptRef.gameObject.transform.position.z < -14f)
            {
                GameDebugLog.Log("Set regret", 100);
                playRegretAnim = false;
            }
        }
        // Regret state. When the one-shot flag is set, the bowler moves to the world point (0, 0,
        // 5) and the regret clip plays. When that clip is 98% through, replay is switched on
        // before the ball is reset to wait.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_REGRET)
        {
            if (doOnceBowlerRegret)
            {
                doOnceBowlerRegret = false;
                bowlerObj.transform.position = new Vector3(0f, 0f, 5f);
                bowlerObj.GetComponent<Animator>().Play("regret");
            }
            if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("regret"))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .98f)
                {
                    coreEngineInterfaceRef.CEI_SetIsReplayOn(true);
                    ballPhysicsScriptRef.resetBallToWait();
                }
            }
            return;
        }
        // Release polling. The clip's normalized time is compared against three bands, highest
        // first. At or past the release point the game state becomes BALLRELEASE and polling
        // stops. Inside the middle band, TriggerAnticipateRun is called on every frame. From 0.01
        // up to that band, setCamVals(false) is called on every frame. For example,
        // r_fast_bowler_01 at 0.30 triggers the anticipate-run, and at 0.65 it releases because
        // 0.65 >= 0.642.
        if (startAnimStatus == true)
        {
            if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY))
            {
                // In this group the two mirrored clip checks stand apart from the else-if chain
                // that follows. Only one state name can match at a time, so only one block acts
                // per frame.
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_fast_bowler_mirror(R)"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .683f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .205f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("medium_fast_bowler_mirror(R)"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .691f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .2f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }

                // Each clip has its own release and anticipate points, so a replaced or retimed
                // clip needs its numbers here updated as well.
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_fast_bowler_01"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .642f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .15f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_fast_bowler_02"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .685f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .203f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_fast_bowler_03"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .616f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .23f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_fast_bowler_01"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .684f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .204f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
            }
            else if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_legspin_bowler_01"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .767f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .201f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_legspin_bowler_02"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .652f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .204f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_legspin_bowler_02"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .717f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .207f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
            }
            else if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_offspin_bowler_01"))
                {
                    // The left-hand first off-spin clip releases at 0.69 of its length and starts
                    // the anticipate-run from 0.207.
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .69f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                        GameDebugLog.Log("Core Bowling throwActionStatus", 100);
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .207f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_offspin_bowler_02"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .73f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                        GameDebugLog.Log("Core Bowling throwActionStatus", 100);
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .205f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_offspin_bowler_01"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .779f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                        GameDebugLog.Log("Core Bowling throwActionStatus", 100);
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .2f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_offspin_bowler_02"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .73f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                        GameDebugLog.Log("Core Bowling throwActionStatus", 100);
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .205)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
            }
            else if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("r_medium_fast_bowler"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .686f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .152f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_medium_fast_bowler"))
                {
                    // While the game state is BOWLERRUN, this prints the bowler's left-hand bone
                    // position to the console on every frame.
                    if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
                    {
                        print("Handpos" + bowlerObj.GetComponent<GetFielderHandBone>().GetLeftHandBonePositionObject().transform.position);
                    }
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .694f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .19f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
            }
            else if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_MIRROR) || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_MIRROR))
            {
                if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("medium_fast_bowler_mirror(R)"))
                {
                    if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
                    {
                        print("Handpos" + bowlerObj.GetComponent<GetFielderHandBone>().GetLeftHandBonePositionObject().transform.position);
                    }
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .44f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .2f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
                else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("l_fast_bowler_mirror(R)"))
                {
                    if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .624f)
                    {
                        coreEngineInterfaceRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE);
                        throwActionStatus = true;
                        startAnimStatus = false;
                    }
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .204f)
                        TriggerAnticipateRun();
                    else if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .01f)
                        coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(false);
                }
            }
            // Runs on every frame the polling is active, including the release frame, so the LBW
            // flags start clear for each delivery.
            doOnceLBWState = true;
            lbwOn = false;
        }

        // In WAITFORSTARTBOWLING the bowler is re-placed on every frame, which keeps the position and camera in
        // step with side or type changes before the next ball.
        if (coreEngineInterfaceRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
        {
            bowlerObj.GetComponent<Animator>().SetBool("regrettrigger", false);
            bowlerObj.GetComponent<Animator>().SetBool("celebration_bowling", false);
            setBowlingSideInTrigger();
        }
    }

    #endregion

    /// <summary>
    /// Returns the live hand-bone position, using the left hand when the bowler is lefty and the
    /// other bone otherwise. With no bowler set it returns Vector3.zero.
    /// </summary>
    public Vector3 getHandPos()
    {
        if (bowlerObj == null)
            return Vector3.zero;
        if (coreEngineInterfaceRef.CEI_getIsBowlerLefty())
            return bowlerObj.GetComponent<GetFielderHandBone>().GetLeftHandBonePositionObject().transform.position;
        return bowlerObj.GetComponent<GetFielderHandBone>().GetBonePositionObject().transform.position;
    }

    #region ThrowMethods
    /// <summary>
    /// Re-arms the markup and field-adjust one-shots, then resets the bowler to local origin facing
    /// 180 degrees and sets the fixed hand position. After that, the matching side and type entry
    /// overwrites the world position and camera. The Y coordinate always comes from getFielderY. A
    /// type with no entry for the current side keeps the local-origin placement and the existing
    /// camera.
    /// </summary>
    public void setBowlingSideInTrigger()
    {
        doOnceBowlerFieldAdjust = true;
        doOnceBowlerMarkUp = true;

        bowlingSideChange = coreEngineInterfaceRef.CEI_getBowlerSide();
        bowlerObj.transform.localPosition = new Vector3(0, 0, 0);
        bowlerObj.transform.rotation = Quaternion.Euler(0, 180f, 0);
        // This is the side-true fixed hand point with x = -1. The false branch below replaces it
        // with x = +1, and getFixedPos returns whichever was set last.
        handPos = new Vector3(-1f, 2.5f, 12.4f);
        // The MEDIUM_PACER_MIRROR and FAST_BOWLER_MIRROR types have entries only in this branch.
        if (bowlingSideChange)
        {
            float xOffset = -1f;
            if (coreEngineInterfaceRef.CEI_getIsBowlerLefty())
                xOffset = -1.1f;
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_MIRROR)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 28.36f);
                // Every entry pairs a start position with a camera setup. Pace types start at z
                // between about 28 and 31, and spin types between about 19 and 22.
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_MIRROR)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 30.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 30.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 30.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 28.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1)
            {
                bowlerObj.transform.position = new Vector3(-1.2f, coreEngineInterfaceRef.getFielderY(), 22.2f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2)
            {
                // LEG_SPINNER_2 starts well off to the side at x = 3.76, unlike the other
                // side-true entries, which mostly sit at negative x.
                bowlerObj.transform.position = new Vector3(3.76f, coreEngineInterfaceRef.getFielderY(), 20.06f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(2f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1)
            {
                bowlerObj.transform.position = new Vector3(1.72f, coreEngineInterfaceRef.getFielderY(), 21.345f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2)
            {
                bowlerObj.transform.position = new Vector3(1.46f, coreEngineInterfaceRef.getFielderY(), 21.526f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1)
            {
                bowlerObj.transform.position = new Vector3(-.7f, coreEngineInterfaceRef.getFielderY(), 29.15f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY)
            {
                bowlerObj.transform.position = new Vector3(-1.07f, coreEngineInterfaceRef.getFielderY(), 31f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 57f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1)
            {
                // The lefty spin types use z near 19.5 together with the closer camera settings of
                // 40 or 47.
                bowlerObj.transform.position = new Vector3(-3.15f, coreEngineInterfaceRef.getFielderY(), 19.62f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 47f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1)
            {
                bowlerObj.transform.position = new Vector3(-2.84f, coreEngineInterfaceRef.getFielderY(), 19.32f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(1f, new Vector3(0, 0f, 40f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2)
            {
                bowlerObj.transform.position = new Vector3(-3.09f, coreEngineInterfaceRef.getFielderY(), 19.49f); ;
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(2f, new Vector3(0, 0f, 40f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1)
            {
                bowlerObj.transform.position = new Vector3(-1f, coreEngineInterfaceRef.getFielderY(), 28.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            bowlerAnimOn = true;
        }
        else
        {
            float xOffset = 1f;
            if (coreEngineInterfaceRef.CEI_getIsBowlerLefty())
                xOffset = 0.95f;
            // Side-false hand point, mirrored from the side-true value of x = -1.
            handPos = new Vector3(1f, 2.5f, 12.4f);
            // The same per-type table as above, but with positions for the other side. Most x
            // values here are positive, and the lefty spinners still sit slightly negative.
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1)
            {
                bowlerObj.transform.position = new Vector3(1.23f, coreEngineInterfaceRef.getFielderY(), 28.621f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 57f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2)
            {
                bowlerObj.transform.position = new Vector3(1.204f, coreEngineInterfaceRef.getFielderY(), 31.096f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 57f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3)
            {
                bowlerObj.transform.position = new Vector3(1.3f, coreEngineInterfaceRef.getFielderY(), 28.8f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 52f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1)
            {
                bowlerObj.transform.position = new Vector3(0.733f, coreEngineInterfaceRef.getFielderY(), 22.09f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2)
            {
                bowlerObj.transform.position = new Vector3(4.33f, coreEngineInterfaceRef.getFielderY(), 20.46f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(2f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1)
            {
                bowlerObj.transform.position = new Vector3(3.71f, coreEngineInterfaceRef.getFielderY(), 21.54f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2)
            {
                bowlerObj.transform.position = new Vector3(3.5f, coreEngineInterfaceRef.getFielderY(), 21.526f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 49f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1)
            {
                bowlerObj.transform.position = new Vector3(1f, coreEngineInterfaceRef.getFielderY(), 29.367f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 55f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY)
            {
                bowlerObj.transform.position = new Vector3(1.23f, coreEngineInterfaceRef.getFielderY(), 30.5f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(5f, new Vector3(0, 0f, 57f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1)
            {
                bowlerObj.transform.position = new Vector3(-1.14f, coreEngineInterfaceRef.getFielderY(), 19.62f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3.5f, new Vector3(0, 0f, 47f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1)
            {
                bowlerObj.transform.position = new Vector3(-.79f, coreEngineInterfaceRef.getFielderY(), 19.32f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(1f, new Vector3(0, 0f, 40f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2)
            {
                bowlerObj.transform.position = new Vector3(-1.00f, coreEngineInterfaceRef.getFielderY(), 19.49f); ;
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(2f, new Vector3(0, 0f, 40f), true);
            }
            if (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1)
            {
                bowlerObj.transform.position = new Vector3(1.02f, coreEngineInterfaceRef.getFielderY(), 28.36f);
                coreFieldingScriptRef.coreCameraObj.GetComponent<CoreCameraScript>().setCamVals(3f, new Vector3(0, 0f, 55f), true);
            }
            bowlerAnimOn = true;
        }
        // Sets playback speed back to normal each time the bowler is placed, so a speed change
        // elsewhere does not carry into the next run-up.
        bowlerObj.GetComponent<Animator>().speed = 1f;
    }
    /// <summary>
    /// True only while normalized time is between 0.95 and 1 inclusive. For example, 0.97 gives
    /// true, while 0.90 gives false and a looped 1.2 also gives false.
    /// </summary>
    bool AnimOverStatus()
    {
        bool animOverStatus = false;
        if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= .95f)
        {
            if (bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
                animOverStatus = true;
        }
        return animOverStatus;
    }
    #endregion

    /// <summary>
    /// Stores the key that other scripts pass back into getThrowBallParams.
    /// </summary>
    public void setBallThrowType(string _ballType)
    {
        currBallType = _ballType;
    }

    /// <summary>
    /// Fixed hand point, distinct from the live bone position that getHandPos returns. It is zero
    /// until setBowlingSideInTrigger first runs.
    /// </summary>
    Vector3 handPos = Vector3.zero;
    /// <summary>
    /// Returns the preset point for the current side, either (-1, 2.5, 12.4) or (1, 2.5, 12.4),
    /// whatever the animation is doing.
    /// </summary>
    public Vector3 getFixedPos()
    {
        return handPos;
    }

    public string getBallThrowType()
    {
        return currBallType;
    }

    #region RegretAnim
    /// <summary>
    /// Set true on every frame of the release polling in Update.
    /// </summary>
    bool doOnceLBWState;
    /// <summary>
    /// One-shot for the markup placement. It is re-armed by setBowlingSideInTrigger and cleared on
    /// the first markup frame.
    /// </summary>
    bool doOnceBowlerMarkUp;
    bool doOnceBowlerFieldAdjust;
    /// <summary>
    /// Public so other scripts can raise it. Update lowers it once the ball passes z = -14.
    /// </summary>
    public bool playRegretAnim = false;
    /// <summary>
    /// Cleared on every frame of the release polling, so any LBW marking has to be set after
    /// release.
    /// </summary>
    public bool lbwOn = false;
    float returnCounter = 0f;

    bool doOnceBowlerRegret;
    /// <summary>
    /// Sets only the animator's regret parameter. The transition is left to the animator
    /// controller, and Update clears the flag again in BOWLERRUN and WAITFORSTARTBOWLING.
    /// </summary>
    public void setRegretBool()
    {
        print("normalizedTime" + bowlerObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime);
        bowlerObj.GetComponent<Animator>().SetBool("regrettrigger", true);
    }
    #endregion

    /// <summary>
    /// Called on every frame inside the anticipate band, so the run script receives repeated calls
    /// and not a single event.
    /// </summary>
    void TriggerAnticipateRun()
    {
        coreEngineInterfaceRef.runningScript.GetComponent<RunScript>().anticipateRunAnim();
    }

    /// <summary>
    /// Maps the fielding swipe angle in degrees to one of eight sectors, with bounds checked in
    /// order. For example, 0 gives R1, 45 gives R2, 120 gives R3, 170 or -178 gives R4, -150 gives
    /// R5, -120 gives R6, -90 gives R7 and -50 gives R8. Because R1 is tested first, -31 gives R1
    /// and not R8. Exactly -180, or any angle outside -180 to 180, matches no sector and returns
    /// the empty string.
    /// </summary>
    public string getSwipeAngleRegion()
    {
        float _swipeAngle = coreFieldingScriptRef.SwipeAngle;
        print("<color=blue> <b> _swipeAngle = " + _swipeAngle + "</b> </color>");
        string region = string.Empty;

        // R1 includes its upper bound of 32.5 and excludes -32.5, so 32.5 gives R1 and 32.6 gives
        // R2.
        if (_swipeAngle <= 32.5f && _swipeAngle > -32.5f)
        {
            region = "R1";
        }
        else if (_swipeAngle < 90f && _swipeAngle > 32.5f)
        {
            region = "R2";
        }
        else if (_swipeAngle >= 90f && _swipeAngle < 155f)
        {
            region = "R3";
        }
        else if ((_swipeAngle >= 155 && _swipeAngle <= 180f) || (_swipeAngle > -180 && _swipeAngle <= -175f))
        {
            region = "R4";
        }
        else if (_swipeAngle >= -175 && _swipeAngle < -135)
        {
            region = "R5";
        }
        else if (_swipeAngle >= -135 && _swipeAngle < -100)
        {
            region = "R6";
        }
        else if (_swipeAngle >= -100 && _swipeAngle < -80)
        {
            region = "R7";
        }
        else if (_swipeAngle >= -80f && _swipeAngle < -30f)
        {
            region = "R8";
        }

        return region;
    }

    /// <summary>
    /// Three-valued: -1 means setSwipeDis has not been called yet, and after that it holds 1 or 0.
    /// </summary>
    int swipeDis = -1;

    /// <summary>
    /// 1 swipeDis = true;
    /// 0 swipeDis = false;
    /// </summary>
    public void setSwipeDis(bool _val)
    {
        swipeDis = _val ? 1 : 0;
    }
    /// <summary>
    /// Returns the raw int so callers can tell the unset -1 apart from an explicit false.
    /// </summary>
    public int getSwipeDist()
    {
        return swipeDis;
    }
}
