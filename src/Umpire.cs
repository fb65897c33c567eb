/*
 * Drives the umpire model's Animator and position every frame from the core engine's game state.
 * Start caches the engine scripts, and Update does nothing until the engine's initial wait ends
 * and SetUmpireModel has supplied the models. The pause status is mirrored onto the Animator, and
 * both umpires are repositioned at WAITFORSTARTBOWLING and BOWLERRUN. In UMPIRE_STATE the internal
 * state picks a signal clip, and the doOnce flags make each clip start once per ball. When that
 * clip is nearly over or the user clicks, play moves on through a replay, an engine state change
 * or setUserControl; shouldReplayOn carries a boundary off a no-ball or free hit into the NOBALL
 * signal.
 */
using UnityEngine;

public class Umpire : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned engine reference used for game state, replay, commentary and state
    /// changes. Start also resolves the batting, keeper, fielding, bowling and run scripts through
    /// it, so it must be set before Start runs.
    /// </summary>
    public CoreEngineInterfaceScript coreEngineInterfaceScriptRef;
    private ballphysicsScript ballphysicsScriptRef;
    private CoreBattingScript coreBattingScriptRef;
    private RunScript runScriptRef;
    private CoreFieldingScript coreFieldingScriptRef;

    private CoreBowlingScript coreBowlingScriptRef;
    private WicketKeeperScript wicketKeeperScriptRef;
    /// <summary>
    /// One flag per umpire internal state, indexed by the state's integer value. True means that
    /// state's opening clip has not yet played for the current ball.
    /// </summary>
    private bool[] doOnce = new bool[15];
    /// <summary>
    /// Engine script found by object name in Start and used for the initial wait, pause, bowler
    /// queries and the setUmpireZ calls. It is a lookup separate from the inspector-assigned field.
    /// </summary>
    private CoreEngineInterfaceScript coreEngineInterfaceRef;
    private bool doOnceWaitForStart = true;
    GameObject umpireObj = null;
    GameObject legUmpireObj = null;
    private float returnCounter;

    /// <summary>
    /// Depth along z where the umpire stands at the bowler's end. It starts at 17 and is set to 17
    /// or 19 by the bowler-type check.
    /// </summary>
    private float umpireZ = 17.0f;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no object has that name, so an object named
        // ballPhysicsObj must exist when Start runs or this line throws.
        ballphysicsScriptRef = GameObject.Find("ballPhysicsObj").gameObject.GetComponent<ballphysicsScript>();
        coreBattingScriptRef = coreEngineInterfaceScriptRef.CoreBattingObj.GetComponent<CoreBattingScript>();
        wicketKeeperScriptRef = coreEngineInterfaceScriptRef.WicketKeeper.GetComponent<WicketKeeperScript>();
        coreFieldingScriptRef = coreEngineInterfaceScriptRef.coreFieldingScriptRef;
        coreBowlingScriptRef = coreEngineInterfaceScriptRef.CoreBowlingObj.GetComponent<CoreBowlingScript>();
        runScriptRef = coreEngineInterfaceScriptRef.CoreBattingObj.GetComponent<RunScript>();

        coreEngineInterfaceRef = GameObject.Find("CoreEngineInterfaceObj").GetComponent<CoreEngineInterfaceScript>();
    }

    private bool doOnceInitialWait = true;
    // Update is called once per frame
    void Update()
    {
        // Update returns every frame until the engine reports that the initial wait is over. The
        // frame that clears the flag also returns, so umpire handling begins on the frame after.
        if (doOnceInitialWait) {
            if (!coreEngineInterfaceRef.GetInitialWait()) {
                doOnceInitialWait = false;
            }
            return;
        }
        // Nothing below runs until SetUmpireModel has given a model. legUmpireObj is not checked
        // here, so both models are expected to arrive together.
        if (umpireObj == null) {
            return;
        }

        /*_pauseState_Code_Enabled */
        if (!mIsPause && coreEngineInterfaceRef.CEI_getPauseStatus()) {
            umpireObj.GetComponent<Animator>().enabled = false;
            mIsPause = true;
        }
        // Together with the block above, mIsPause makes the Animator switch off once when pause
        // begins and back on once when it ends, instead of on every frame.
        if (mIsPause && (!coreEngineInterfaceRef.CEI_getPauseStatus())) {
            mIsPause = false;
            umpireObj.GetComponent<Animator>().enabled = true;
        }

        // While paused, the rest of Update is skipped, so no umpire decision advances.
        if (coreEngineInterfaceRef.CEI_getPauseStatus()) {
            return;
        }

        // This block runs on every frame the engine stays in WAITFORSTARTBOWLING. The flag reset,
        // the alert clip and the placement are therefore reapplied until bowling starts.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
        {
            umpireObj.GetComponent<Animator>().SetBool("notouttowide", false);
            // Every per-decision flag is re-armed at WAITFORSTARTBOWLING, so each umpire state plays its
            // opening animation once per ball. The array size of 15 must cover every
            // CEI_UMPIRE_GAMESTATES value used as an index below.
            for (int i = 0; i < 15; i++)
                doOnce[i] = true;
            doOnceWaitForStart = false;
            umpireObj.GetComponent<Animator>().Play("alert");
            // The umpire is placed at z 17 first and moved to umpireZ further down, once the
            // bowler type has been checked.
            umpireObj.transform.position=new Vector3(0,0,17);
            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
            //_LegUmpire_Model_Prefab_Code
            legUmpireObj.transform.position = new Vector3(-20.0f, 0.0f, -13.64f);
            legUmpireObj.transform.LookAt(new Vector3(0, 0, 0));
            legUmpireObj.transform.Rotate(new Vector3(0, 40, 0));
            // && binds tighter than ||, so z 19 is chosen for LEG_SPINNER_2 or OFF_SPINNER_2 only
            // when CEI_getBowlerSide() is true, and for the three lefty types on either side.
            // Example: OFF_SPINNER_2 with side false gives 17, while OFF_SPINNER_LEFTY_1 with side
            // false gives 19.
            if((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2
                || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2
                ) && coreEngineInterfaceRef.CEI_getBowlerSide() 
                || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2))
            {
                coreEngineInterfaceRef.umpireScriptRef.setUmpireZ(19);
            }
            else
            {
                coreEngineInterfaceRef.umpireScriptRef.setUmpireZ(17);
            }
            // This keeps the height set above and applies the chosen depth. Because x stays 0, the
            // earlier LookAt still points at the origin.
            umpireObj.transform.position = new Vector3(0,umpireObj.transform.position.y,umpireZ);
        }
        // Repeats the z choice at BOWLERRUN so the umpire also stands correctly when WAITFORSTARTBOWLING was
        // passed through quickly.
        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
        {
            doOnceWaitForStart = true;
            if ((coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2
                || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2
                ) && coreEngineInterfaceRef.CEI_getBowlerSide()
                || (coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 || coreEngineInterfaceRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2))
            {
                coreEngineInterfaceRef.umpireScriptRef.setUmpireZ(19);
            }
            else
            {
                coreEngineInterfaceRef.umpireScriptRef.setUmpireZ(17);
            }
            // Unlike the waiting block, this one forces y to 0 and turns the umpire toward the
            // origin again after the move.
            umpireObj.transform.position = new Vector3(0, 0, umpireZ);
            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
        }

        // replayKeyDownOn is set when a click cuts a signal short. It stays true until the left
        // mouse button is released on a later frame.
        if (coreEngineInterfaceScriptRef.replayKeyDownOn) {
            if (Input.GetMouseButtonUp(0)) {
                coreEngineInterfaceScriptRef.replayKeyDownOn = false;
            }
        }
            

        if (coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE)
        {
            // The integer value indexes doOnce, so every internal state handled here must map to a
            // value below 15.
            int internalState = (int)coreEngineInterfaceScriptRef.CEI_GetUmpireInternalState();
            switch (coreEngineInterfaceScriptRef.CEI_GetUmpireInternalState())
            {
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_DEFAULT:
                    Debug.Log("UMPIRE_DEFAULT");
                    // This state only turns off root motion, and only once. It starts no clip and
                    // has no end branch, so it waits for the engine to change state.
                    if (doOnce[internalState])
                    {
                        Debug.Log("UMPIRE_DEFAULT DoOnce");
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().applyRootMotion = false;
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_BYES:
                    if (doOnce[internalState])
                    {
                        doOnce[internalState] = false;
                        // Byes reuse the six clip. Like LBW and LEGBYE, this case only starts a
                        // clip and never moves the game on itself.
                        umpireObj.GetComponent<Animator>().Play("six");
                        Debug.Log("Replace Umpire Six Animation with Byes Anim");
                    }

                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FOUR:
                    // The first frame in this state plays the four signal and the decision
                    // display. Later frames fall to the else branch.
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().Play("four");
                        GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.UMPIRE_FOUR);
                    }
 
                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0)) {
                        // The else branch fires once the clip reaches 95 percent, or on a click. A
                        // click before that point sets replayKeyDownOn.
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        //_NOBALL_CODE-0
                        if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus()
                            || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus()
                            )
                        {
                            // On a no-ball or free hit the boundary is not replayed yet. The state
                            // switches to UMPIRE_NOBALL so that signal plays first, and
                            // shouldReplayOn makes that state start the replay when its own clip
                            // ends.
                            shouldReplayOn = true;
                            coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                        }
                        else
                        {
                            //_COMMON_REPLAY_UNITY_CALL
                            coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                            // The commentary delegate is optional, so it is called only when
                            // assigned. The argument here is 4; the six case passes 6.
                            if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null) {
                                coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.REPLAY_BOUNDARY, 4);
                            }
                            setUserControl();
                            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                        }
                    } 
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FREEHIT:
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        // A free hit plays the no-ball clip and shares the UMPIRE_NOBALL end
                        // logic.
                        umpireObj.GetComponent<Animator>().Play("noball");
                        umpireObj.GetComponent<Animator>().applyRootMotion = false;
                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0)) {
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        // With shouldReplayOn set, the replay and user control begin only if no
                        // replay is already on. If one is already on, nothing else happens on that
                        // pass and the flag stays set.
                        if (shouldReplayOn) {
                            if (!coreEngineInterfaceScriptRef.CEI_IsReplayOn()) {
                                shouldReplayOn = false;
                                coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                                setUserControl();
                                umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                            }
                        }
                        else
                        {
                            // With no pending replay, play goes straight back to the user.
                            setUserControl();
                            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                        }
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_LBW:
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        // LBW plays the out clip and leaves the next step to the engine.
                        umpireObj.GetComponent<Animator>().Play("out");
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_LEGBYE:
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().Play("six");
                    }
 
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL:
                    // This state is reached directly or from UMPIRE_FOUR or UMPIRE_SIX, which set
                    // shouldReplayOn before switching here.
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().Play("noball");
                        umpireObj.GetComponent<Animator>().applyRootMotion = false;
                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0)) {
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        // Example: a four off a no-ball sets shouldReplayOn. This end branch then
                        // turns the replay on once and clears the flag, so the flag cannot trigger
                        // a second replay on a later ball.
                        if (shouldReplayOn) {
                            if (!coreEngineInterfaceScriptRef.CEI_IsReplayOn()) {
                                shouldReplayOn = false;
                                coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                                setUserControl();
                                umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                            }
                        }
                        else {
                            setUserControl();
                            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                        }
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT:
                    if (doOnce[internalState])
                    {
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().Play("notout");
                        GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.UMPIRE_NOT_OUT);

                        // The notouttowide parameter lets the animator chain a wide signal after
                        // not out; it is cleared again at WAITFORSTARTBOWLING.
                        if (wicketKeeperScriptRef.ballIsWide)
                        {
                            umpireObj.GetComponent<Animator>().SetBool("notouttowide", true);
                        }
                        if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null) {
                            coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_LBW_NOTOUT, 0);
                        }
                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0))
                    {
                        Debug.Log("NOT OUT END");
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        // A replay follows a not-out only when the keeper has not suppressed it
                        // and lbwTest is off. Either way the ball is reset to wait, and this
                        // branch does not call setUserControl.
                        if (!wicketKeeperScriptRef.dontShowReplay && !ballphysicsScriptRef.lbwTest)
                            coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                        ballphysicsScriptRef.resetBallToWait();

                        umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT:
                    if (doOnce[internalState])
                    {
                        // The batting mirror is turned off as the out signal starts.
                        coreBattingScriptRef.SetMirror(false);
                        doOnce[internalState] = false;
                        GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.UMPIRE_OUT);
                        umpireObj.GetComponent<Animator>().Play("out");

                        // A wicket on a wide ball sets dontShowReplay, so the end branch skips the
                        // replay. notouttowide lets the animator follow with the wide signal.
                        if (wicketKeeperScriptRef.ballIsWide)
                        {
                            wicketKeeperScriptRef.dontShowReplay = true;
                            umpireObj.GetComponent<Animator>().SetBool("notouttowide", true);
                        }
                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0))
                    {
                        // notouttowide is cleared before the alert clip starts.
                        umpireObj.GetComponent<Animator>().SetBool("notouttowide", false);
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        // A replay needs no suppression from the keeper, no LBW flag from the
                        // bowling script and single-player mode.
                        if (!wicketKeeperScriptRef.dontShowReplay  && !coreBowlingScriptRef.lbwOn)
                        {
                            if (!coreEngineInterfaceScriptRef.getMultiplayerMode() && !coreBowlingScriptRef.lbwOn)
                            {
                                print("setting replay on here" + coreBowlingScriptRef.lbwOn);
                                coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                            }
                        }
                        // dontShowReplay is reset after use so it does not carry over to the next
                        // ball.
                        wicketKeeperScriptRef.dontShowReplay = false;

                        setUserControl();
                        umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_SIX:
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        // This follows the same flow as UMPIRE_FOUR, with 6 passed to the
                        // boundary-replay commentary.
                        umpireObj.GetComponent<Animator>().Play("six");
                        GetComponent<DecisionScript>().SetAnimation(DecisionScript.Decisions.UMPIRE_SIX);
                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0)) {
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");
                        //_NOBALL_CODE-0
                        if (coreEngineInterfaceScriptRef.CEI_getNoBallStatus()
                            || coreEngineInterfaceScriptRef.CEI_getFreeHitStatus()
                            )
                        {
                            shouldReplayOn = true;
                            coreEngineInterfaceScriptRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOBALL);
                        }
                        else {
                            coreEngineInterfaceScriptRef.CEI_SetIsReplayOn(true);
                            if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null)
                            {
                                coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.REPLAY_BOUNDARY, 6);
                            }
                            setUserControl();
                            umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                        }
                    } 
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE:
                    if (doOnce[internalState]) {
                        doOnce[internalState] = false;
                        umpireObj.GetComponent<Animator>().Play("thirdumpire");
                    }
                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0)) {
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        // Ending the third-umpire clip moves the engine to THIRD_UMPIRE_STATE,
                        // which stops this switch from running. No hand-off to the user happens
                        // here.
                        coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE);
                        umpireObj.transform.LookAt(new Vector3(0, 0, 0));
                    }
                     
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_WIDEBALL:
                    if (doOnce[internalState])
                    {
                        doOnce[internalState] = false;
                        // During a stumping the flag is still cleared, but no wide clip or
                        // commentary plays. The end branch then fires when whatever clip is
                        // current passes 95 percent, or on a click.
                        if (wicketKeeperScriptRef.isStumpingOn)
                        {

                        }
                        else
                        {
                            umpireObj.GetComponent<Animator>().Play("wideball");
                            if (coreEngineInterfaceScriptRef.myCommentaryDelegate != null)
                            {
                                coreEngineInterfaceScriptRef.myCommentaryDelegate(CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_SIGNAL_WIDE, 0);
                            }
                        }

                    }

                    else if (AnimOverStatus() || Input.GetMouseButtonDown(0))
                    {

                        Debug.Log("WIDE END");
                        umpireObj.GetComponent<Animator>().SetBool("notouttowide", false);
                        if (!AnimOverStatus())
                            coreEngineInterfaceScriptRef.replayKeyDownOn = true;
                        umpireObj.GetComponent<Animator>().Play("alert");

                        umpireObj.transform.LookAt(new Vector3(0, 0, 0));

                        // Ending the wide sets the run state to RUNSTATE_WIDE and resets the ball.
                        // The game state itself is not changed here.
                        coreEngineInterfaceScriptRef.setCEIRunState(CoreEngineInterfaceScript.CEI_RUNSTATE.RUNSTATE_WIDE);
                        ballphysicsScriptRef.resetBallToWait();
                    }
                    break;
                case CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_DECISION_DISPLAY:
                    break;
                default:
                    Debug.Log("default");
                    break;
            }
        }  
    }

    bool shouldReplayOn = false;
    bool mIsPause = false;

    /// <summary>
    /// Hands play back after a decision. In multiplayer the game is reset through ResetGame(true);
    /// otherwise the batting mirror is turned off and the engine moves to USER_CONTROL_ON.
    /// </summary>
    void setUserControl() {
        if (coreEngineInterfaceScriptRef.getMultiplayerMode()) {
            coreEngineInterfaceScriptRef.ResetGame(true);
        }
        else {
            coreBattingScriptRef.SetMirror(false);
            coreEngineInterfaceScriptRef.setCEIGameState(CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON);

        }
    }

    /// <summary>
    /// Both models must be given before Update acts. The first is the main umpire, whose Animator
    /// is used throughout. The second is the leg umpire, which is only positioned and never
    /// animated here.
    /// </summary>
    public void SetUmpireModel(GameObject _obj1,GameObject _obj2) {
        umpireObj = _obj1;
        legUmpireObj = _obj2;
    }

    /// <summary>
    /// Reports whether the current state on Animator layer 0 has reached 95 percent of its length.
    /// normalizedTime counts loops in its integer part, so a looping clip on its second pass at 1.3
    /// also reports true, while 0.5 reports false.
    /// </summary>
    bool AnimOverStatus() {
        bool bRetVal = false;
        AnimatorStateInfo animStateInfo = umpireObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (animStateInfo.normalizedTime >= 0.95f)
        {
            bRetVal = true;
        }
        return bRetVal;
    }

    /// <summary>
    /// Used at the next position update in WAITFORSTARTBOWLING or BOWLERRUN.
    /// </summary>
    public void setUmpireZ(float _val) {
        umpireZ = _val;
    }
}
