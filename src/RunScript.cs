/*
 * Drives the two batsmen running between the wickets in a cricket game. Update is a per-frame
 * state machine that reads the game state pushed in through SetCurrentGameState, moves the batsmen
 * along z by script or lets animation root motion move them, and switches among run, reached,
 * next-run, cancel and dive animations. Presses arrive through RunBtnCallBack, CancelRunCallBack
 * and diveButtonCallBack, and the static OnRunButtonEvent tells listeners which run, cancel and
 * dive buttons to show. totalRuns rises with each run started and falls on a cancel or run out,
 * and after half a second in a keeper, umpire or field-adjust state it becomes the engine's run
 * state. Outside replays each press stores the fielding timer, and during a replay Update re-fires
 * the press once that timer passes the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunScript : MonoBehaviour
{
    /// <summary>
    /// Listeners receive which button is meant and whether it should now be shown (true) or hidden
    /// (false).
    /// </summary>
    public delegate void OnRunButton(RunButtonType runButtonType_, bool enable_);
    /// <summary>
    /// Static, so one subscriber list serves every instance. Every raise in this class is guarded
    /// by a null check, because the event is null while nobody is subscribed.
    /// </summary>
    public static event OnRunButton OnRunButtonEvent;

    public enum RunButtonType
    {
        RUN_BUTTON,
        CANCEL_RUN_BUTTON,
        DIVE_BUTTON
    }

    GameObject[] players;
    /// <summary>
    /// Filled lazily in Update from the batting script and refreshed on every call to
    /// ResetWaitForStartBowling.
    /// </summary>
    GameObject striker, nonStriker;

    public Button CancelBtn, RunBtn, diveBtn;

    /// <summary>
    /// divedOnce stays true from the first dive until the next per-delivery reset, and while it is
    /// set Update hides the run and cancel buttons every frame.
    /// </summary>
    bool diveButtonActive, divedOnce;
    /// <summary>
    /// Set whenever the state is FIELDERTHROWBALL and cleared at BOWLERRUN. While set, live run
    /// presses are refused.
    /// </summary>
    bool throwOn;

    /// <summary>
    /// Spine bones of each batsman. Their world z is the position tested against the pitch
    /// thresholds, and the transforms are snapped to it after root-motion animations.
    /// </summary>
    public GameObject strikerRootBone, nonStrikerRootBone;
    /// <summary>
    /// Incremented by AddRun when a run or next run starts, decremented on cancel or once on a run
    /// out, and zeroed at BALLRELEASE.
    /// </summary>
    int totalRuns;

    /// <summary>
    /// waitingToRunState holds between entering INFIELDING and the first run press, and runState
    /// holds from that press until setIdleAnim or a reset.
    /// </summary>
    bool waitingToRunState, runState, cancelState;
    /// <summary>
    /// While runState holds, these choose which half of the running code in Update executes. Either
    /// half may flip them, and a flip to towardsStriker made in the first half lets the second half
    /// run later in the same frame.
    /// </summary>
    bool towardsStriker, towardsNonStriker;
    /// <summary>
    /// Mirror what has last been broadcast, so most enable and disable events are sent only when
    /// the flag changes rather than every frame.
    /// </summary>
    bool runButtonActive, cancelButtonActive;
    /// <summary>
    /// doOnce makes the INFIELDING setup happen once per delivery. doOnceReduceRun allows a single
    /// run-out deduction, and a cancel also clears it so the same run is not subtracted twice.
    /// </summary>
    bool doOnce, callOnce1, doOnceReduceRun;
    /// <summary>
    /// Set to the direction opposite the current one when a next run or a cancel starts, and read
    /// by CheckAndSetThrowEnd to override the end chosen from the main direction flags.
    /// </summary>
    bool tempTowardsNonStriker, tempTowardsStriker;

    /// <summary>
    /// Written only through SetCurrentGameState and read throughout Update.
    /// </summary>
    CoreEngineInterfaceScript.CEI_GAMESTATE currentGameState;
    ballphysicsScript ballScriptRef;
    CoreBattingScript coreBattingScriptRef;
    public CoreEngineInterfaceScript coreEngineInterfaceRef;
    public bool doOnceCheckBowled;
    /// <summary>
    /// Distance from the ball to the keeper, measured each frame while the state is
    /// FIELDERTHROWBALL. Below 5 units it sets ballThrow.
    /// </summary>
    float wkBallDis;
    /// <summary>
    /// Armed at BOWLERRUN so that the disappear-button handling in Update fires once per delivery.
    /// </summary>
    bool doOnceDisappear;

    string CurrentAnim = string.Empty;
    /// <summary>
    /// World units per second along z while the script moves the batsmen. At 60 frames per second
    /// that is 0.15 units a frame.
    /// </summary>
    float runSpeed = 9;

    CoreFieldingScript coreFieldingRef;
    float returnCounter;
    /// <summary>
    /// Accumulates while the ball is in a keeper, umpire or field-adjust state. Past 0.5 seconds
    /// the run state is published. Zeroed by the per-delivery reset.
    /// </summary>
    float ballWithWKTimer;

    /// <summary>
    /// Set when a throw comes within 5 units of the keeper. It hides the run button and blocks live
    /// run presses until BOWLERRUN.
    /// </summary>
    bool ballThrow;

    //Trigger to do events for RunOut during replays 
    bool replayFirstRunTrigger, replayCancelRunTrigger, replaySecondRunTrigger, replayDiveRunTrigger;
    /// <summary>
    /// Each counter holds the fielding timer value at the moment of the matching live press. During
    /// a replay the matching flag fires the callback once the timer exceeds it.
    /// </summary>
    float replayFirstRunTriggerCounter, replayCancelRunTriggerCounter, replaySecondRunTriggerCounter, replayDiveRunTriggerCounter;

    int animNo;
    /// <summary>
    /// Sub-phases of a run: next-run turn, cancel turn, arrival at the crease, and dive. The first
    /// three form an if/else-if chain in each direction, so at most one of them is acted on in a
    /// frame.
    /// </summary>
    bool nextRunAnimOn, cancelRunAnim, reachedAnim, diveActive;
    public bool runStarted;
    bool animFinished;
    bool doOnceWaitForStartBowling = true;

    /// <summary>
    /// Run toward the non-striker end: a striker transform z between -2 and 1.5 sets addRun, and
    /// passing z 4 starts the reached animation.
    /// </summary>
    float leavingPosTowardsNonStriker = -2f;
    float reachingPosTowardsNonStriker = 4f;

    /// <summary>
    /// Run back toward the striker end, tested on the striker's spine bone: z between -0.5 and 3
    /// sets addRun, and dropping below z -4 starts the reached animation.
    /// </summary>
    float leavingPosTowardsStriker = 3f;
    float reachingPosTowardsStriker = -4f;

    /// <summary>
    /// Sideways lanes in x that the striker and non-striker drift toward at 3 units per second
    /// while running. RunBtnCallBack picks them from where the ball ended up.
    /// </summary>
    float targetStrikerX = 2.8f, targetNonStrikerX = -2.26f;
    /// <summary>
    /// doOnceInitialWait keeps Update idle until the engine's initial wait ends.
    /// </summary>
    bool doOnceInitialWait = true , addRun;

    /// <summary>
    /// Re-armed by each per-delivery reset so anticipateRunAnim triggers at most once per delivery.
    /// </summary>
    bool doOnceAnticipateRun ;

    /// <summary>
    /// Index into the batting team array chosen by setOutPlayerID. It is -1 if the chosen batsman
    /// is not in that array.
    /// </summary>
    int runOutPlayerId;
    // Start is called before the first frame update
    void Start()
    {
        diveButtonActive = false;
        waitingToRunState = false;
        runState = false;
        cancelState = false;
        runButtonActive = false;
        cancelButtonActive = false;
        towardsStriker = false;
        towardsNonStriker = false;
        // Armed so that the first ResetWaitForStartBowling call performs the full reset.
        doOnceWaitForStartBowling = true;
        doOnce = true;
        doOnceReduceRun = true;

        // Both lookups expect an object named ballPhysicsObj and one tagged CoreBattingObj to
        // exist when Start runs. GameObject.Find returns null otherwise, and GetComponent would
        // then throw.
        ballScriptRef = GameObject.Find("ballPhysicsObj").GetComponent<ballphysicsScript>();
        coreBattingScriptRef = GameObject.FindGameObjectWithTag("CoreBattingObj").GetComponent<CoreBattingScript>();
        // Read through the inspector-assigned coreEngineInterfaceRef, which therefore has to be
        // set before Start.
        coreFieldingRef = coreEngineInterfaceRef.coreFieldingScriptRef;
    }

    /// <summary>
    /// Update acts on the new state the next time it runs. Nothing is reset here.
    /// </summary>
    public void SetCurrentGameState(CoreEngineInterfaceScript.CEI_GAMESTATE currState)
    {
        currentGameState = currState;
    }

    void checkForButtons()
    {
    }

    /// <summary>
    /// Acts only while the striker's layer-0 animator state is "nextrun" or "run". It then drops
    /// back to idle with running and direction flags cleared.
    /// </summary>
    public void StopNextRun() {
        Debug.Log("STOP NEXT RUN");
        if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("nextrun") || striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            waitingToRunState = false;
            runState = false;
            // The unbraced if covers only the nested event raise. The cancel flags below are
            // cleared whether or not the button was showing.
            if(cancelButtonActive)
            if (OnRunButtonEvent != null)
            {
                OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
            }
            cancelState = false;
            cancelButtonActive = false;
            towardsNonStriker = false;
            towardsStriker = false;
            setIdleAnim();
        }
    }

    /// <summary>
    /// Points the keeper script at one end: toward the striker means the keeper's end, toward the
    /// non-striker means the bowler's end. The temp flags are checked afterwards and override that.
    /// For example, towardsStriker together with tempTowardsNonStriker ends with atBowlerEnd true.
    /// </summary>
    public void CheckAndSetThrowEnd() {
        if (towardsStriker)
        {
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd = true;
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd = false; ;
        }
        else if (towardsNonStriker)
        {
            Debug.Log("AT BOWLER");
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd = false;
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd = true;
        }

        if (tempTowardsNonStriker) {
            Debug.Log("AT BOWLER TEMP");
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd = false;
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd = true;
        }
        if (tempTowardsStriker)
        {
            Debug.Log("AT KEEPER TEMP");
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atKeepersEnd = true;
            coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd = false;
        }
    }

    void Update()
    {
        // While paused nothing advances, including ballWithWKTimer and the replay trigger checks.
        if (coreEngineInterfaceRef.CEI_getPauseStatus())
        {
            return;
        }

        // On the frame the initial wait clears, Update still returns, so normal processing starts
        // on the following frame.
        if (doOnceInitialWait)
        {
            if (!coreEngineInterfaceRef.GetInitialWait())
            {
                doOnceInitialWait = false;
            }
            return;
        }

        // While the user has control, both direction flags are cleared every frame and the rest of
        // Update is skipped.
        if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            towardsStriker = false;
            towardsNonStriker = false;
            return;
        }

        // Replay path: each stored press fires once when the fielding timer passes its recorded
        // time. All four are checked in order each frame, so a first run and a cancel can fire in
        // the same frame. RunBtnCallBack skips its button gate during replays.
        if (coreEngineInterfaceRef.CEI_IsReplayOn() && currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING)
        {
            if (coreFieldingRef.fieldingTimeCounter > replayFirstRunTriggerCounter && replayFirstRunTrigger)
            {
                replayFirstRunTrigger = false;
                RunBtnCallBack();
            }
            if (coreFieldingRef.fieldingTimeCounter > replaySecondRunTriggerCounter && replaySecondRunTrigger)
            {
                replaySecondRunTrigger = false;
                RunBtnCallBack();
            }
            if (coreFieldingRef.fieldingTimeCounter > replayCancelRunTriggerCounter && replayCancelRunTrigger)
            {
                replayCancelRunTrigger = false;
                CancelRunCallBack();
            }
            if (coreFieldingRef.fieldingTimeCounter > replayDiveRunTriggerCounter && replayDiveRunTrigger)
            {
                replayDiveRunTrigger = false;
                diveButtonCallBack();
            }
        }

        // After any dive, run and cancel stay hidden every frame until the per-delivery reset
        // clears divedOnce.
        if (divedOnce && OnRunButtonEvent != null)
        {
            OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
        }

        if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE && OnRunButtonEvent != null) {
            OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
        }
        // throwOn is set on every frame of this state. ballThrow only latches once the ball is
        // within 5 units of the keeper.
        if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL)
        {
            throwOn = true;
           wkBallDis = Vector3.Distance(ballScriptRef.gameObject.transform.position, coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().getWicketKeeper().transform.position);
            if (wkBallDis < 5f)
            {
                ballThrow = true;
            }
        }

        // The batsmen are fetched lazily. This frame returns even after a successful fetch, so
        // running logic starts a frame later. If the batting script is missing, Update keeps
        // returning here.
        if (striker == null)
        {
            if (coreBattingScriptRef != null)
            {
                striker =coreBattingScriptRef.GetStrikerBatsman();
                nonStriker = coreBattingScriptRef.GetNonStrikerBatsman();
                strikerRootBone = striker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().gameObject;
                nonStrikerRootBone = nonStriker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().gameObject;
            }
            return;
        }

        // A third-umpire review freezes everything below, including running movement and run
        // counting.
        if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE) {
            return;
        }

        // Runs once per delivery, after the fielding script asks for the buttons to vanish. In
        // legendary mode it also fixes which end the keeper script targets.
        if (coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton && doOnceDisappear) {
            doOnceDisappear = false;
            if (OnRunButtonEvent != null)
            {
                OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
                OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
            }

            if (coreEngineInterfaceRef.getLegendaryMode()) {
                CheckAndSetThrowEnd();
            }
        }

        checkForButtons();
        // First frame of INFIELDING in a delivery: spine angle reset, waiting for a run press, and
        // the run button shown unless in a replay or the fielding script has hidden the buttons.
        if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING && doOnce)
        {
            striker.GetComponent<IKControl>().setspineAngle(Vector3.zero);
            doOnce = false;
            waitingToRunState = true;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null && (currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE) && !coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton)
            {
                OnRunButtonEvent(RunButtonType.RUN_BUTTON, true);
                runButtonActive = true;
            }
        }

        // The full reset inside is guarded by its own flag, but the batsman references are re-read
        // on every frame spent in this state.
        if(currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
        {
            ResetWaitForStartBowling();
        }



        // Ball is with the keeper, with the umpire, or in field adjustment, or has hit the stumps
        // directly. Here the run button is hidden and, after a delay, the run total is published.
        if ((currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLWITHWK ||
            currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE ||
            currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLER_FIELD_ADJUST ) ||  ballScriptRef.directHitWicket)
        {

            if (ballScriptRef.attachedToWKHand || ballThrow || (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT) || (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT) || coreEngineInterfaceRef.getCEIOutState() == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT || coreEngineInterfaceRef.CEI_IsReplayOn() )
            {
                if (OnRunButtonEvent != null)
                {
                    OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
                }
                
            }

            // Half-second delay before publishing. After that the block runs every frame, so later
            // changes to totalRuns are published again.
            ballWithWKTimer += Time.deltaTime;
            if (ballWithWKTimer > 0.5f)
            {
                
                // On a run out, one run comes off, once per delivery. For example, 2 becomes 1. It
                // is skipped when the total is already 0, or when a cancel has already taken a run
                // off.
                if (ballScriptRef.runOut)
                {
                    if (doOnceReduceRun && totalRuns > 0)
                    {

                        totalRuns -= 1;
                        doOnceReduceRun = false;
                    }
                }
                // Boundaries override the count with 4 or 6, and a catch forces 0. Otherwise 1 to
                // 5 map to their run states. A count of 0 or above 5 leaves the state as set at
                // BOWLERRUN. Replays publish nothing.
                if (!coreEngineInterfaceRef.CEI_IsReplayOn())
                {
                    if (ballScriptRef.coreFieldingModuleObj.GetComponent<CoreFieldingScript>().isFourRuns())
                    {
                        totalRuns = 4;
                        coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNS);
                    }
                    else if (ballScriptRef.coreFieldingModuleObj.GetComponent<CoreFieldingScript>().isSixRuns())
                    {
                        totalRuns = 6;
                        coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.SIXRUNS);
                    }
                    else
                        if(coreEngineInterfaceRef.CEI_getCatchOut())
                    {
                        totalRuns = 0;
                        coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.NORUN);
                        coreEngineInterfaceRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.OUTCATCH);
                    }
                    else if (!(coreEngineInterfaceRef.CEI_GetRUNSTATE() == CoreEngineInterfaceScript.CEI_RUNSTATE.SIXRUNS || coreEngineInterfaceRef.CEI_GetRUNSTATE() == CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNS))
                    {
                        if (totalRuns == 1)
                        {
                            coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.ONERUN);
                        }
                        if (totalRuns == 2)
                        {
                            coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.TWORUNS);
                        }
                        if (totalRuns == 3)
                        {
                            coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.THREERUNS);
                        }
                        if (totalRuns == 4)
                        {
                            coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.FOURRUNSRUNNING);
                        }
                        if (totalRuns == 5)
                        {
                            coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.FIVERUNS);
                        }
                    }
                }
            }
        }

        


        // Each release zeroes the count and re-arms the one-shot reset for the next
        // WAITFORSTARTBOWLING or BOWLERRUN.
        if (currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            doOnceWaitForStartBowling = true;
            totalRuns = 0;
        }

        


        // Per-delivery cleanup at the run-up. Outcome states and replay triggers are cleared only
        // outside replays, so the recorded press times survive for the replay of the delivery.
        if ( currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN )
        {

            ResetWaitForStartBowling();
            tempTowardsNonStriker = false;
            tempTowardsStriker = false;
            doOnceDisappear = true;
            ballThrow = false;
            throwOn = false;

            if (!coreEngineInterfaceRef.CEI_IsReplayOn())
            {
                coreEngineInterfaceRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.NORUN);
                coreEngineInterfaceRef.setCEIOutState(CoreEngineInterfaceScript.CEI_OUTSTATE.NOTOUT);

                //FOR REPLAYS
                replayFirstRunTrigger = false;
                replayCancelRunTrigger = false;
                replaySecondRunTrigger = false;
                replayDiveRunTrigger = false;

                replayFirstRunTriggerCounter = 0;
                replayCancelRunTriggerCounter = 0;
                replaySecondRunTriggerCounter = 0;
                replayDiveRunTriggerCounter = 0;
            }
        }

        if (runState)
        {
            // Running toward the non-striker end: the striker moves toward +z and the non-striker
            // toward -z.
            if (towardsNonStriker)
            {
                // Once the striker transform passes z -0.3, cancelling is no longer offered
                // (outside replays).
                if (striker.transform.position.z > -0.3)
                {
                    if (!coreEngineInterfaceRef.CEI_IsReplayOn())
                    {
                        cancelState = false;
                        cancelButtonActive = false;
                        if (OnRunButtonEvent != null)
                        {
                            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
                        }
                    }

                    if (striker.transform.position.z > leavingPosTowardsNonStriker)
                    {
                        if(striker.transform.position.z < (leavingPosTowardsNonStriker+3.5f))
                        {
                            addRun = true;
                        }
                    }
                }

                // Between spine z 7.3 and 22, near the far crease, the run button is offered for a
                // further run unless the ball has gone for four or six. Outside that band it is
                // withdrawn.
                if (strikerRootBone.transform.position.z > 7.3f && strikerRootBone.transform.position.z < 22f)
                {
                    if (!runButtonActive && (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null && (!ballScriptRef.coreFieldingModuleObj.GetComponent<CoreFieldingScript>().isFourRuns()) && (!ballScriptRef.coreFieldingModuleObj.GetComponent<CoreFieldingScript>().isSixRuns()))&& !coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton)
                    {
                        runButtonActive = true;
                        OnRunButtonEvent(RunButtonType.RUN_BUTTON, true);
                    }
                }

                else if(runButtonActive)
                {
                    if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
                    {
                        OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
                    }
                    runButtonActive = false;
                }

                // The dive button is offered while the spine z is between 3 and 8, and withdrawn
                // outside that band.
                if (strikerRootBone.transform.position.z > 3f && strikerRootBone.transform.position.z < 8f)
                {
                    if (!diveButtonActive)
                    {
                        if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null && (currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE))
                        {
                            OnRunButtonEvent(RunButtonType.DIVE_BUTTON, true);
                        }
                        diveButtonActive = true;
                    }
                }
                else if(diveButtonActive)
                {
                    if (!coreEngineInterfaceRef.CEI_IsReplayOn()&& OnRunButtonEvent != null)
                    {
                        OnRunButtonEvent(RunButtonType.DIVE_BUTTON, false);
                    }
                    diveButtonActive = false;
                }

                // After arrival the striker stays put until AnimOverStatus reports the clip 95%
                // done. Clearing the direction then stops this block, while runState stays true
                // for a next-run press.
                if (reachedAnim)
                {
                    if (AnimOverStatus())
                    {
                        print("reachedAnim");
                        reachedAnim = false;
                        towardsNonStriker = false;
                    }
                }
                else if (nextRunAnimOn)
                {
                    if (runButtonActive && !coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
                    {
                        OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
                    }
                    runButtonActive = false;
                    
                    if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("nextrun") && AnimOverStatus())
                    {
                        cancelState = true;
                        towardsNonStriker = false;
                        towardsStriker = true;
                        nextRunAnimOn = false;
                        diveActive = false;
                        if (OnRunButtonEvent != null && (currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE) && !coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton)
                        {
                            cancelButtonActive = true;
                            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, true);
                        }
                        striker.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        nonStriker.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, strikerRootBone.transform.position.z);
                        nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStrikerRootBone.transform.position.z);
                        setRunAnim();
                        runStarted = true;
                        // Returning skips the reached check and the other direction's block for
                        // this frame.
                        return;
                    }
                }

                else if (cancelRunAnim)
                {
                    if (striker.transform.position.x < 2.8f)
                    {
                        striker.transform.position += new Vector3(Time.deltaTime * 3.0f, 0, 0);
                    }
                    if (nonStriker.transform.position.x > -2.26f)
                    {
                        nonStriker.transform.position -= new Vector3(Time.deltaTime * 3.0f, 0, 0);
                    }

                    if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("cancelrun") && AnimOverStatus())
                    {
                        cancelRunAnim = false;
                        striker.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        nonStriker.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        towardsNonStriker = false;
                        towardsStriker = true;
                        striker.transform.position = new Vector3(
                            striker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().transform.position.x, 
                            striker.transform.position.y, striker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().transform.position.z);
                        nonStriker.transform.position = new Vector3(
                            nonStriker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().transform.position.x, 
                            nonStriker.transform.position.y, nonStriker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().transform.position.z);
                        setRunAnim(true);
                        runStarted = true;
                    }
                }
                else
                {
                    // While diving, scripted movement stops and the reached check below is
                    // skipped, leaving position to root motion.
                    if (diveActive)
                        return;
                    // Opposite z directions move the two batsmen past each other. Lane drift in x
                    // stops once each reaches its target lane.
                    striker.transform.position += new Vector3(0, 0, Time.deltaTime * runSpeed);
                    nonStriker.transform.position += new Vector3(0, 0, Time.deltaTime * -runSpeed);

                    if (striker.transform.position.x < targetStrikerX)
                    {
                        striker.transform.position += new Vector3(Time.deltaTime * 3.0f, 0, 0);
                    }
                    if (nonStriker.transform.position.x > targetNonStrikerX)
                    {
                        nonStriker.transform.position -= new Vector3(Time.deltaTime * 3.0f, 0, 0); ;
                    }
                }
                // Arrival fires when the striker transform passes z 4. The flag checks keep it
                // from restarting the reached clip each frame.
                if (striker.transform.position.z > reachingPosTowardsNonStriker && !reachedAnim && !nextRunAnimOn)
                {
                    Debug.Log("<color=red><b> RUN COMPLETED </b><color>");
                    setReachedAnim();
                }
            }

            // Running back toward the striker end mirrors the block above but tests the striker's
            // spine-bone z rather than its transform.
            if (towardsStriker)
            {
                if (strikerRootBone.transform.position.z < leavingPosTowardsStriker)
                {
                    if (strikerRootBone.transform.position.z > (leavingPosTowardsStriker - 3.5f))
                    {
                        addRun = true;
                    }

                }
                // Below spine z 0.3, cancel is withdrawn. The unbraced if means only the event
                // depends on the button having been shown.
                if (strikerRootBone.transform.position.z < 0.3f)
                {
                    if (cancelButtonActive)
                    if (OnRunButtonEvent != null)
                    {
                        OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
                    }
                    cancelState = false;
                    cancelButtonActive = false;
                }

                // Between spine z -7.3 and -22 the run button is offered for a further run, unless
                // in a replay, in the umpire state, or with buttons hidden.
                if (strikerRootBone.transform.position.z < -7.3f)
                {
                    if (strikerRootBone.transform.position.z > -22f)
                    {
                        if (!runButtonActive && (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null && currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE) && (!coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton))
                        {
                            runButtonActive = true;
                            OnRunButtonEvent(RunButtonType.RUN_BUTTON, true);
                        }
                    }
                }

                // The dive band mirrors the other direction: spine z between -8 and -3.
                if (strikerRootBone.transform.position.z < -3f && strikerRootBone.transform.position.z > -8f)
                {
                    if (!diveButtonActive)
                    {
                        if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null && currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE)
                        {
                            OnRunButtonEvent(RunButtonType.DIVE_BUTTON, true);
                        }
                        diveButtonActive = true;
                    }
                }
                else if (diveButtonActive)
                {
                    if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
                    {
                        OnRunButtonEvent(RunButtonType.DIVE_BUTTON, false);
                    }
                    diveButtonActive = false;
                }
                // Arrival in this direction waits for the "reached_part2" state to be 95% done,
                // not just any clip.
                if (reachedAnim)
                {
                    if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("reached_part2") && AnimOverStatus())
                    {
                        reachedAnim = false;
                        towardsStriker = false;
                    }
                }
                else if (nextRunAnimOn)
                {
                    if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("nextrun") && AnimOverStatus())
                    {
                        cancelState = true;
                        towardsStriker = false;
                        towardsNonStriker = true;
                        nextRunAnimOn = false;
                        if (OnRunButtonEvent != null && (currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE) && !coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton)
                        {
                            cancelButtonActive = true;
                            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, true);
                        }

                        striker.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        nonStriker.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, strikerRootBone.transform.position.z);
                        nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStrikerRootBone.transform.position.z);
                        setRunAnim();
                        runStarted = true;
                        return;
                    }
                }
                else if (cancelRunAnim)
                {
                    if (striker.transform.position.x < 3.26f)
                    {
                        striker.transform.position += new Vector3(Time.deltaTime * 3.0f, 0, 0);
                    }
                    if (nonStriker.transform.position.x > -2.26f)
                    {
                        nonStriker.transform.position -= new Vector3(Time.deltaTime * 3.0f, 0, 0);
                    }

                    if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("cancelrun") && AnimOverStatus())
                    {
                        cancelRunAnim = false;
                        striker.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        nonStriker.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        towardsNonStriker = true;
                        towardsStriker = false;
                        setRunAnim(true);
                        runStarted = true;

                    }
                }
                else
                {
                    // While diving, only legendary mode keeps the non-striker running toward +z,
                    // and the striker is left to its dive root motion.
                    if (diveActive || nextRunAnimOn)
                    {
                        if (coreEngineInterfaceRef.getLegendaryMode())
                        {
                            nonStriker.transform.position += new Vector3(0, 0, Time.deltaTime * runSpeed);
                        }
                        return;
                    }

                    striker.transform.position += new Vector3(0, 0, Time.deltaTime * -runSpeed);
                    nonStriker.transform.position += new Vector3(0, 0, Time.deltaTime * runSpeed);                  
                }

                // Arrival triggers when the striker's spine goes below z -4.
                if (strikerRootBone.transform.position.z < reachingPosTowardsStriker && !reachedAnim && !nextRunAnimOn)
                {
                    setReachedAnim();
                }
            }
        }
    }

    /// <summary>
    /// Handles a run press. The live path starts the first run, turns for a next run, or chains a
    /// run from the reached pose. Replays bypass the gate so recorded presses reproduce the same
    /// sequence.
    /// </summary>
    public void RunBtnCallBack()
    {
 
        Debug.Log("return"+ballScriptRef.attachedToWKHand + 
            " "+ballScriptRef.directHitWicket + 
            " " + ballThrow + 
            " " + throwOn + 
            " " + runButtonActive + 
            " " + runState + 
            " " + waitingToRunState
            );
       

        if (!coreEngineInterfaceRef.CEI_IsReplayOn() )
        {
            // && binds tighter than ||, so the keeper's-hand test applies only in legendary mode.
            // Any other listed condition refuses the press on its own, as does the button not
            // currently being offered.
            if (!runButtonActive || ballScriptRef.attachedToWKHand && coreEngineInterfaceRef.getLegendaryMode() ||
                ballScriptRef.directHitWicket ||
                ballThrow ||
                currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT ||
                throwOn ||
                currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLEDOUT ||
                coreEngineInterfaceRef.getCEIOutState() == CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT ||
                currentGameState == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE
                )
            {
                return;
            }
        }
        

        print("<color=green>INRUNANIM</color>");

        coreEngineInterfaceRef.getBallPhysicsScript().coreCameraObj.GetComponent<CoreCameraScript>().runningCam();
        
        // Pressed while the arrival clip is still playing: transforms are snapped to the spine
        // bones and a next run starts at once. towardsNonStriker is set before setNextRunAnim
        // reads it, so tempTowardsStriker becomes true.
        if (reachedAnim)
        {
            striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, strikerRootBone.transform.position.z);
            nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStrikerRootBone.transform.position.z);

            
            towardsNonStriker = true;
            setNextRunAnim();
            reachedAnim = false;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn())
            {
                // The second-run slot is shared by both next-run paths, so only the most recent
                // next-run press time is kept for replay.
                replaySecondRunTriggerCounter = coreFieldingRef.fieldingTimeCounter;
                replaySecondRunTrigger = true;
            }
            
            return;
        }

        // Pressed mid-run: both batsmen are turned 180 degrees about y and the next-run turn
        // starts. setNextRunAnim adds the run immediately.
        if (runState)
        {
            
            nonStriker.transform.position = nonStriker.GetComponent<GetBatsmanBoneObj>().transform.position;
            striker.transform.rotation = striker.transform.rotation * Quaternion.Euler(new Vector3(0f, 180f, 0f));
            nonStriker.transform.rotation = nonStriker.transform.rotation * Quaternion.Euler(new Vector3(0f, 180f, 0f));
            setNextRunAnim();
            if (!coreEngineInterfaceRef.CEI_IsReplayOn())
            {
                replaySecondRunTriggerCounter = coreFieldingRef.fieldingTimeCounter;
                replaySecondRunTrigger = true;
            }

        }
        
        // First press of the delivery: the run is counted at once, cancel becomes available, and
        // running starts toward the non-striker end.
        if (waitingToRunState)
        {
            waitingToRunState = false;
            runState = true;
            cancelState = true;
            towardsNonStriker = true;
            towardsStriker = false;
            if (OnRunButtonEvent != null && (currentGameState != CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE) && !coreEngineInterfaceRef.coreFieldingScriptRef.disappearRunCancelButton)
            {
                cancelButtonActive = true;
                // cancelButtonActive is set even during replays, where only the event is
                // suppressed. That is what lets a replayed CancelRunCallBack pass its own check.
                if (!coreEngineInterfaceRef.CEI_IsReplayOn())
                {
                    OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, true);
                }
            }
            AddRun();
            if (!coreEngineInterfaceRef.CEI_IsReplayOn())
            {
                replayFirstRunTriggerCounter = coreFieldingRef.fieldingTimeCounter;
                replayFirstRunTrigger = true;
            }
            

            // Lanes shift away from the ball. For example, ballEndPos.x = 2.0 lies in (1.5, 4), so
            // the striker uses x 5.0. ballEndPos.x = -2 lies in (-3, -1), so the non-striker uses
            // -4.0. Other values keep 2.8 and -2.26.
            if (coreFieldingRef.ballEndPos.x > 1.5f && coreFieldingRef.ballEndPos.x < 4)
            {
                targetStrikerX = 5.0f;
            }
            else
            {
                targetStrikerX = 2.8f;
            }

            if (coreFieldingRef.ballEndPos.x > -3 && coreFieldingRef.ballEndPos.x < -1f)
            {
                targetNonStrikerX = - 4.0f;
            }
            else
            {
                targetNonStrikerX = -2.26f;
            }

            setRunAnim();

            print("waitingToRunState ");
            coreBattingScriptRef.SetMirror(false);

        }
    }

    /// <summary>
    /// Accepted only while cancel is offered. The run counted when it started is taken back. For
    /// example, 1 goes to 0.
    /// </summary>
    public void CancelRunCallBack()
    {
        if (!cancelButtonActive)
            return;
        cancelState = false;
        cancelButtonActive = false;
        if (OnRunButtonEvent != null)
        {
            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
        }
        totalRuns -= 1;
        // Clearing this stops a later run out from subtracting a second run for the same attempt.
        doOnceReduceRun = false;

        setCancelRunAnim();
        if (!coreEngineInterfaceRef.CEI_IsReplayOn())
        {
            replayCancelRunTriggerCounter = coreFieldingRef.fieldingTimeCounter;
            replayCancelRunTrigger = true;
        }
    }

    /// <summary>
    /// A press during a dive still playing the "dive" state is ignored. Otherwise the dive
    /// restarts, including after an earlier dive has finished. divedOnce then hides run and cancel
    /// until reset.
    /// </summary>
    public void diveButtonCallBack()
    {
        if (throwOn) {
            Debug.Log("DIVE RETURN");
        }
        if (diveActive)
        {
            if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dive"))
            {
                return;
            }
        }
        divedOnce = true;
        diveActive = true;
        
        setDiveAnim();
        if (!coreEngineInterfaceRef.CEI_IsReplayOn())
        {
            replayDiveRunTriggerCounter = coreFieldingRef.fieldingTimeCounter;
            replayDiveRunTrigger = true;
        }
    }

    public bool IsDiveActive() { return diveActive; }

    /// <summary>
    /// Root motion is turned off so Update's scripted z and x movement controls position. The
    /// non-striker's scale is set to 1.35 on every call.
    /// </summary>
    void setRunAnim(bool isRunCanceled = false)
    {
        runStarted = true;
        striker.transform.GetComponent<Animator>().applyRootMotion = false;
        striker.transform.position = striker.transform.position;

        striker.transform.GetComponent<Animator>().Play("run");
        nonStriker.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
        nonStriker.transform.position = nonStriker.transform.position;
        nonStriker.transform.GetComponent<Animator>().applyRootMotion = false;
        nonStriker.transform.GetComponent<Animator>().Play("run");

    }

    /// <summary>
    /// Ignored while diving or turning. reachedAnim is set before the direction check, so it
    /// becomes true even if neither direction flag is set. Both branches play the same "reached"
    /// state on both batsmen.
    /// </summary>
    void setReachedAnim()
    {
        print("reachedAnimation");
        if (diveActive || nextRunAnimOn)
        {
            return;
        }
        reachedAnim = true;
        if (towardsNonStriker)
        {
            striker.transform.GetComponent<Animator>().applyRootMotion = false;
            striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, striker.transform.position.z);
            striker.transform.GetComponent<Animator>().Play("reached");
            print("reached");

            nonStriker.transform.GetComponent<Animator>().applyRootMotion = false;
            nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStriker.transform.position.z);
            nonStriker.transform.GetComponent<Animator>().Play("reached");
            print("reached");

        }
        else if (towardsStriker)
        {
            striker.transform.GetComponent<Animator>().applyRootMotion = false;
            striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, striker.transform.position.z);
            striker.transform.GetComponent<Animator>().Play("reached");
            print("reached");

            nonStriker.transform.GetComponent<Animator>().applyRootMotion = false;
            nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStriker.transform.position.z);
            nonStriker.transform.GetComponent<Animator>().Play("reached");
            print("reached");
        }

    }

    /// <summary>
    /// Records the opposite end in the temp flags for CheckAndSetThrowEnd and counts the next run
    /// immediately. Root motion is on, so the clip moves the batsmen until Update snaps them to
    /// their spine bones when it ends.
    /// </summary>
    void setNextRunAnim()
    {
        if (towardsNonStriker)
        {
            tempTowardsNonStriker = false;
            tempTowardsStriker = true;

        }
        else
        {
            tempTowardsNonStriker = true;
            tempTowardsStriker = false;

        }

        print("NextRunAnimation");
        nextRunAnimOn = true;
        AddRun();
        striker.transform.GetComponent<Animator>().applyRootMotion = true;
        striker.transform.GetComponent<Animator>().Play("nextrun");

        nonStriker.transform.GetComponent<Animator>().applyRootMotion = true;
        nonStriker.transform.GetComponent<Animator>().Play("nextrun");
    }

    /// <summary>
    /// Same temp-flag flip as the next run, but no run is added here because CancelRunCallBack has
    /// just removed one. Root motion lets the turn clip move the batsmen.
    /// </summary>
    void setCancelRunAnim()
    {
        print("cancelAnimation");
        if (towardsNonStriker)
        {
            tempTowardsNonStriker = false;
            tempTowardsStriker = true;

        }
        else
        {

            tempTowardsNonStriker = true;
            tempTowardsStriker = false;

        }
        cancelRunAnim = true;
        striker.transform.GetComponent<Animator>().applyRootMotion = true;
        striker.transform.position = striker.transform.position;
        striker.transform.GetComponent<Animator>().Play("cancelrun");

        nonStriker.transform.GetComponent<Animator>().applyRootMotion = true;
        nonStriker.transform.position = nonStriker.transform.position;
        nonStriker.transform.GetComponent<Animator>().Play("cancelrun");
    }

    /// <summary>
    /// Hides cancel and puts the striker at y 0 before the root-motion dive. Outside legendary mode
    /// the non-striker dives too. In legendary mode it plays "reached" unless already there, and
    /// Update keeps moving it along z.
    /// </summary>
    void setDiveAnim()
    {
        print("diveAnimation");
        if (OnRunButtonEvent != null)
        {
            OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
        }

        striker.transform.position = new Vector3(striker.transform.position.x, 0.0f, striker.transform.position.z);
        striker.transform.GetComponent<Animator>().applyRootMotion = true;
        striker.transform.GetComponent<Animator>().Play("dive");
        if (!coreEngineInterfaceRef.getLegendaryMode())
        {
            nonStriker.transform.GetComponent<Animator>().applyRootMotion = true;
            nonStriker.transform.GetComponent<Animator>().Play("dive");
        }
        else
        {
            
            if (!nonStriker.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("reached"))
            {
                nonStriker.transform.GetComponent<Animator>().applyRootMotion = false;
                nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStriker.transform.position.z);
                nonStriker.transform.GetComponent<Animator>().Play("reached");
                Debug.LogError("nonstriker reached");
            }
        }

    }

    /// <summary>
    /// Clears the anticipation flags set by anticipateRunAnim, ends runState, and snaps both
    /// transforms to their spine-bone z. During replays the striker's idle clip is not forced.
    /// </summary>
    void setIdleAnim()
    {
        nonStriker.GetComponent<Animator>().SetBool("triggeranticipateleft", false);
        nonStriker.GetComponent<Animator>().SetBool("triggeranticipate", false);


        runState = false;

        striker.transform.GetComponent<Animator>().applyRootMotion = false;
        striker.transform.position = new Vector3(striker.transform.position.x, striker.transform.position.y, strikerRootBone.transform.position.z);
        if (!coreEngineInterfaceRef.CEI_IsReplayOn())
        {
            striker.transform.GetComponent<Animator>().Play("idle");
        }


        nonStriker.transform.GetComponent<Animator>().applyRootMotion = false;
        nonStriker.transform.position = new Vector3(nonStriker.transform.position.x, nonStriker.transform.position.y, nonStrikerRootBone.transform.position.z);
        if (coreEngineInterfaceRef.CEI_getBowlerSide())
        {
            nonStriker.transform.GetComponent<Animator>().Play("nonstrikeridle");
        }
        else
        {
            nonStriker.transform.GetComponent<Animator>().Play("nonstrikeridle");
        }
    }

    /// <summary>
    /// Looks only at the striker's layer-0 state and ignores which state it is, so callers that
    /// care also test the state name. normalizedTime keeps growing for a looping clip, so after one
    /// loop the result stays true.
    /// </summary>
    bool AnimOverStatus()
    {
        bool animOverStatus = false;
        if (striker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
        {
            animOverStatus = true;
            
        }
        return animOverStatus;
    }

    void AddRun()
    {
        totalRuns++;
    }
    public int getRuns()
    {
        return totalRuns;
    }

    /// <summary>
    /// Once per delivery, sets the non-striker's anticipation flag, the "left" variant when
    /// CEI_getBowlerSide is true. setIdleAnim clears both.
    /// </summary>
    public void anticipateRunAnim()
    {
        if (doOnceAnticipateRun)
        {
            if (coreEngineInterfaceRef.CEI_getBowlerSide())
            {
                nonStriker.GetComponent<Animator>().SetBool("triggeranticipateleft", true);
            }
            else
            {
                nonStriker.GetComponent<Animator>().SetBool("triggeranticipate", true);
            }
            doOnceAnticipateRun = false;
        }
        

    }


    /// <summary>
    /// Picks which batsman is run out from the striker's spine and the keeper script's end flag.
    /// During a cancel, spine z below 0 with the keeper at the bowler end gives the non-striker,
    /// and otherwise the striker. Above 0 the choice is reversed.
    /// </summary>
    public void setOutPlayerID()
    {
        int player = 0;

        Debug.Log("Striker Pos " + strikerRootBone.transform.position.z + "Angle "+strikerRootBone.transform.rotation.eulerAngles);

        if (cancelRunAnim)
        {
            
            if (strikerRootBone.transform.position.z < 0.0f)
            {
                if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd)
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, nonStriker);
                }
                else
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, striker);
                }
            }
            else
            {
                if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd)
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, striker);
                }
                else
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, nonStriker);
                }
            }
            
            
        }
        else
        {
            // Otherwise the spine's facing decides. A yaw within 30 degrees of 0 (for example 350
            // or 10) means heading toward +z. Then the bowler end gives the striker, and any other
            // yaw gives the non-striker.
            if (strikerRootBone.transform.rotation.eulerAngles.y > 330.0f || strikerRootBone.transform.rotation.eulerAngles.y < 30.0f)
            {
                if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd)
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, striker);
                }
                else
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, nonStriker);
                }

            }
            else
            {

                if (coreEngineInterfaceRef.WicketKeeper.GetComponent<WicketKeeperScript>().atBowlerEnd)
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, nonStriker);
                }
                else
                {
                    player = System.Array.IndexOf(coreBattingScriptRef.battingTeam, striker);
                }
            }
        }
        runOutPlayerId = player;

    }

    /// <summary>
    /// Returns the last value chosen by setOutPlayerID, or 0 if it has never been called.
    /// </summary>
    public int getOutPlayerID()
    {
        return runOutPlayerId;
    }

    /// <summary>
    /// The guarded block runs once per arming. Start and BALLRELEASE arm it, and
    /// WAITFORSTARTBOWLING or BOWLERRUN trigger it. It clears every running flag and hides all
    /// three buttons outside replays.
    /// </summary>
    public void ResetWaitForStartBowling() {
        if (doOnceWaitForStartBowling)
        {
            Debug.Log("ResetWaitForStartBowling");
            doOnceCheckBowled = true;
            doOnceWaitForStartBowling = false;
            doOnce = true;
            runState = false;
            cancelState = false;
          
            cancelButtonActive = false;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
            {
                OnRunButtonEvent(RunButtonType.CANCEL_RUN_BUTTON, false);
            }
            
            nextRunAnimOn = false;
            reachedAnim = false;
            cancelRunAnim = false;
            waitingToRunState = false;
         
            runButtonActive = false;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
            {
                OnRunButtonEvent(RunButtonType.RUN_BUTTON, false);
            }
            
            divedOnce = false;
            diveButtonActive = false;
            if (!coreEngineInterfaceRef.CEI_IsReplayOn() && OnRunButtonEvent != null)
            {
                OnRunButtonEvent(RunButtonType.DIVE_BUTTON, false);
            }
            doOnceAnticipateRun = true;
            runStarted = false;
            ballWithWKTimer = 0;
            doOnceReduceRun = true;
            diveActive = false;
            towardsNonStriker = false;
            towardsStriker = false;
        }
        // Runs on every call, so the references track whichever batsmen the batting script
        // currently reports as striker and non-striker.
        striker = coreBattingScriptRef.GetStrikerBatsman();
        nonStriker = coreBattingScriptRef.GetNonStrikerBatsman();
        strikerRootBone = striker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().gameObject;
        nonStrikerRootBone = nonStriker.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().gameObject;
    }
}
