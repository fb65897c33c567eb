/*
 * Turns cricket game signals into one stream of Event values and passes each to a single static
 * delegate that other code subscribes to through the static Register and UnRegister methods. There
 * are four sources. The core engine's commentary delegate, the wicket keeper's stump-hit callback
 * and the scorecard's score events all push signals in. GamePlayEventUpdate pulls the fourth kind
 * by polling engine state. Awake must resolve the engine references before OnEnable subscribes to
 * them, and OnDisable removes the same handlers. Polled events latch a flag so each fires once,
 * until Reset clears the flags for the next delivery.
 */
using UnityEngine;

/// <summary>
/// Expects a GamePlayBase on the same GameObject, because Awake fetches it and reads the core
/// engine through it.
/// </summary>
public class GamePlayEventBroadcasting : MonoBehaviour
{
    /// <summary>
    /// PlayEvent
    /// </summary>
    public enum Event
    {
        /// <summary>
        /// Values count up from 0 in declaration order, so inserting a member shifts the integer
        /// value of every later one. NONE is the zero default.
        /// </summary>
        NONE = 0,
        RUN_SIX,
        RUN_FOUR,
        RUN_FOUR_OVERINFIELD,
        CATCH_OUT,
        BOWLED_OUT,
        RUN_OUT,
        EDGED_OUT,
        BATSMAN_MISS,
        BALL_HIGH_IN_AIR,
        BAT_HIT_BALL,
        BALL_WENT_IN_FIELDING,
        BALL_BACK_FROM_FIELDING,
        BALL_HIT_STUMPS,
        RUN_FIFTY_PARTNER,
        RUN_CENTURY_PARTNER,
        RUN_FIFTY,
        RUN_CENTURY,
        RUN_CENTURYPLUS,
        BATSMAN_PRAISE,
        WICKETKEEPER_PRAISE,
        BOWLER_CHOOSING_OVER,
        BOWLER_CHOOSING_ROUND,
        BOWLER_READYTO_BOWL,
        BOWLER_RUNNING,
        FIELDING_DIVE_CATCH,
        FIELDING_DIVE_MISS,
        HITBYTHE_BALL,
        LEFT_ALONE,
        PARTENERSHIP_FIFTY,
        PARTENERSHIP_HUNDRED,
        TEAM_SCORE_HUNDRED,
        TEAM_SCORE_TWOHUNDRED,
        TEAM_SCORE_ZERO,
        POST_TEAM_SCORE_ONE,
        POST_DOT_BALL,
        POST_RUN_SINGLE,
        POST_RUN_TWO,
        POST_FOUR,
        POST_SIX,
        POST_RUN_THREE,
        POST_OUT,
        POST_WIDE,
        POST_NOBALL,
        RUN_SINGLE,
        RUN_TWO,
        UMPIRE_LBW_OUT,
        UMPIRE_LBW_NOTOUT,
        GAME_IN_ACTION_REPLY,
        GAME_IN_ACTION_REPLY_OVER,
        APPEAL_LBW_OUT,
        RUN_FIRST_SINGLE,
        RUN_FIRST_TWO,
        RUN_FIRST_FOUR,
        RUN_FIRST_SIX,
        THIRD_UMPIRE_STATE,
        POWER_PLAY_ON,
        POWER_PLAY_OFF,
        FIELDING_PICK_UP,
        FIELDING_FLICK,
        SHOT_DEFENSE,
        THIRD_UMPIRE_OUT,
        THIRD_UMPIRE_NOT_OUT,
        REPLAY_BOUNDARY,
        REPLAY_OUT,
        CATCH_TRIGGERED,
        GOOD_FIELDING,
        REPLAY_SIX,
        UMPIRE_SIGNAL_WIDE,
        RUN_CANCEL,
        THIRD_UMPIRE_SIGNAL
    }

    /// <summary>
    /// Each receiver gets one Event per broadcast, with no extra payload; details such as run
    /// counts are folded into the choice of enum value.
    /// </summary>
    public delegate void GamePlayEventDelegate(Event aEventType);


    /// <summary>
    /// Being static, this one invocation list is shared by every instance of the class, so a
    /// receiver registered once hears events from all enabled broadcasters. Sources invoke it
    /// without a null check, so at least one receiver must be registered before any event arrives.
    /// </summary>
    private static GamePlayEventBroadcasting.GamePlayEventDelegate mGamePlayEventCallback;
    
    /// <summary>
    /// Resolved in Awake; OnEnable and GamePlayEventUpdate both dereference it.
    /// </summary>
    CoreEngineInterfaceScript mCoreEngineRef = null;
    IGamePlay mGamePlayRef = null;

    /// <summary>
    /// One-shot latches: once set, the matching polled condition is ignored until Reset clears it.
    /// </summary>
    bool isRUN_SIX_Triggered = false;
    bool isRUN_FOUR_Triggered = false;
    bool isCATCH_OUT_Triggered = false;
    bool isBOWLED_OUT_Triggered = false;
    bool isRUN_OUT_Triggered = false;
    bool isBALL_HIGHT_IN_AIR_Triggered = false;
    bool isBAT_HIT_BALL_Triggered = false;
    bool isBALL_WENT_IN_FIELDING_Triggered = false;
    bool isBALL_BACK_FROM_FIELDING_Triggered = false;
    bool isEDGED_OUT_Triggered = false;
    bool isRUN_FIFTY_PARTNER_Triggered = false;
    bool isRUN_CENTURY_PARTNER_Triggered = false;
    bool isRUN_FIFTY_Triggered = false;
    bool isRUN_CENTURY_Triggered = false;
    bool isRUN_CENTURYPLUS_Triggered = false;
    bool isBATSMAN_PRAISE_Triggered = false;
    bool isWICKETKEEPER_PRAISE_Triggered = false;
    bool isBOWLER_CHOOSING_OVER_Triggered = false;
    bool isBOWLER_CHOOSING_ROUND_Triggered = false;
    bool isBOWLER_READYTO_BOWL_Triggered = false;
    bool isBOWLER_RUNNING_Tirggered = false;
    bool isFIELDING_DIVE_Triggered = false;
    bool isHITBYTHE_BALL_Triggered = false;
    bool isLEFT_ALONE_Triggered = false;
    bool isRUN_SINGLE_Triggered = false;
    bool isRUN_TWO_Triggered = false;
    bool isTHIRD_UMPIRE_SIGNAL_riggered = false;
    bool isUMPIRE_LBW_OUT_Triggered = false;
    bool isUMPIRE_LBW_NOTOUT_Triggered = false;

    public void Awake()
    {
        // GetComponent returns null if no GamePlayBase is attached, and the next line would then
        // throw.
        mGamePlayRef = GetComponent<GamePlayBase>();
        // Unity runs Awake before OnEnable on the same object, so this reference exists when
        // OnEnable subscribes.
        mCoreEngineRef = mGamePlayRef.pGameManagerRef.pCoreEngineRef;
    }

    public void OnEnable()
    {
        // A fresh delegate instance works for later removal because C# delegates with the same
        // target and method compare equal, so the -= in OnDisable finds this entry.
        mCoreEngineRef.myCommentaryDelegate += new CoreEngineInterfaceScript.OnTriggerCommentary(CoreEngineComentryEventReceiver);
        WicketKeeperScript.RegisterBallHitSoundCallBack(new WicketKeeperScript.BallHitStumpsDegegate(BallHitStumpsEventReceiver));
        ScoreCard.RegisterScoreEventCallBack(new ScoreCard.ScoreEventDelegate(cbScoreEvent));
    }

    public void OnDisable()
    {
        // Mirrors the subscription in OnEnable so a disabled broadcaster stops receiving engine
        // commentary.
        mCoreEngineRef.myCommentaryDelegate -= new CoreEngineInterfaceScript.OnTriggerCommentary(CoreEngineComentryEventReceiver);
        WicketKeeperScript.UnRegisterBallHitSoundCallBack(new WicketKeeperScript.BallHitStumpsDegegate(BallHitStumpsEventReceiver));
        ScoreCard.UnRegisterScoreEventCallBack(new ScoreCard.ScoreEventDelegate(cbScoreEvent));
    }

    /// <summary>
    /// Adding the same handler twice makes it run twice per event, and each UnRegister call removes
    /// only one occurrence.
    /// </summary>
    public static void RegisterGamePlayEventCallback(GamePlayEventBroadcasting.GamePlayEventDelegate aCallbackReceiver)
    {
        mGamePlayEventCallback += aCallbackReceiver;
    }

    public static void UnRegisterGamePlayEventCallback(GamePlayEventBroadcasting.GamePlayEventDelegate aCallbackReceiver)
    {
        // Removing a handler that was never added leaves the list unchanged. Removing the last one
        // sets the delegate to null.
        mGamePlayEventCallback -= aCallbackReceiver;
    }
    

    /// <summary>
    /// Clears every latch so the polled events in GamePlayEventUpdate can fire again. Without this
    /// call, each of them fires at most once for the object's lifetime.
    /// </summary>
    public void Reset()
    {
        isRUN_SIX_Triggered = false;
        isRUN_FOUR_Triggered = false;
        isCATCH_OUT_Triggered = false;
        isBOWLED_OUT_Triggered = false;
        isRUN_OUT_Triggered = false;
        isBALL_HIGHT_IN_AIR_Triggered = false;
        isBAT_HIT_BALL_Triggered = false;
        isBALL_WENT_IN_FIELDING_Triggered = false;
        isBALL_BACK_FROM_FIELDING_Triggered = false;
        isEDGED_OUT_Triggered = false;
        isRUN_FIFTY_PARTNER_Triggered = false;
        isRUN_CENTURY_PARTNER_Triggered = false;
        isRUN_FIFTY_Triggered = false;
        isRUN_CENTURY_Triggered = false;
        isRUN_CENTURYPLUS_Triggered = false;
        isBATSMAN_PRAISE_Triggered = false;
        isWICKETKEEPER_PRAISE_Triggered = false;
        isBOWLER_CHOOSING_OVER_Triggered = false;
        isBOWLER_CHOOSING_ROUND_Triggered = false;
        isBOWLER_READYTO_BOWL_Triggered = false;
        isBOWLER_RUNNING_Tirggered = false;
        isFIELDING_DIVE_Triggered = false;
        isHITBYTHE_BALL_Triggered = false;
        isLEFT_ALONE_Triggered = false;
        isRUN_SINGLE_Triggered = false;
        isRUN_TWO_Triggered = false;
        isTHIRD_UMPIRE_SIGNAL_riggered = false;
        isUMPIRE_LBW_OUT_Triggered = false;
        isUMPIRE_LBW_NOTOUT_Triggered = false;
    }
   
    public void BroadCastEvent(GamePlayEventBroadcasting.Event aEvent)
    {
        // Lets other code push any Event, including ones no internal source produces, through the
        // same channel.
        mGamePlayEventCallback(aEvent);
    }

    void BallHitStumpsEventReceiver()
    {
        // Stump hits arrive through the wicket keeper's callback rather than from the engine, and
        // always map to BALL_HIT_STUMPS.
        mGamePlayEventCallback(Event.BALL_HIT_STUMPS);
    }
        
    /// <summary>
    /// Maps scorecard events to post-ball events, reading aVal1 only in the BATSMAN_SCORE and
    /// TEAM_SCORE branches. Score event types with no branch here produce nothing.
    /// </summary>
    void cbScoreEvent(ScoreCard.ScoreEvent aScorEvent,int aVal1, int aVal2)
    {
        if (aScorEvent == ScoreCard.ScoreEvent.BATSMAN_SCORE)
        {
            // Only 1 and 0 are mapped. A batsman score of 4 or 6 gives no event in this branch,
            // because boundaries arrive as their own BOUNDARY_FOUR and BOUNDARY_SIX score events
            // below.
            if (aVal1 == 1)
            {
                mGamePlayEventCallback(Event.RUN_FIRST_SINGLE);
            }
            else if (aVal1 == 0)
            {
                mGamePlayEventCallback(Event.POST_DOT_BALL);
            }
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.TEAM_SCORE)
        {
            // Team milestones are logged but not broadcast. A team score of 150 matches neither
            // branch and does nothing.
            if (aVal1 == 50)
            {
                Debug.Log("team score 50..");
            }
            else if (aVal1 == 100)
            {
                Debug.Log("team score 100..");
            }
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.BATSMAN_MISS)
        {
            mGamePlayEventCallback(Event.BATSMAN_MISS);
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.BOUNDARY_FOUR)
        {
            mGamePlayEventCallback(Event.POST_FOUR);
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.BOUNDARY_SIX)
        {
            mGamePlayEventCallback(Event.POST_SIX);
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.BOWLER_WIDE)
        {
            mGamePlayEventCallback(Event.POST_WIDE);
        }
        else if (aScorEvent == ScoreCard.ScoreEvent.BOWLER_NO)
        {
            mGamePlayEventCallback(Event.POST_NOBALL);
        }
    }

    /// <summary>
    /// Translates engine commentary triggers mostly one to one. aval is read only for
    /// REPLAY_BOUNDARY and FIELDING_ANIM, and trigger types without a case are dropped.
    /// </summary>
    void CoreEngineComentryEventReceiver(CoreEngineInterfaceScript.TriggerCommentaryType aEventType, int aval)
    {
        switch (aEventType)
        {
            case CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_LBW_NOTOUT:
                mGamePlayEventCallback(Event.UMPIRE_LBW_NOTOUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_LBW_OUT:
                mGamePlayEventCallback(Event.UMPIRE_LBW_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.APPEAL_LBW_OUT:
                mGamePlayEventCallback(Event.APPEAL_LBW_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.RUN_TWO_TRIGGERED:
                mGamePlayEventCallback(Event.RUN_TWO);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.RUN_SINGLE_TRIGGERED:
                mGamePlayEventCallback(Event.RUN_SINGLE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.LEFT_ALONE:
                mGamePlayEventCallback(Event.LEFT_ALONE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.HIT_BY_THE_BALL:
                mGamePlayEventCallback(Event.HITBYTHE_BALL);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_CATCH_DIVE:
                mGamePlayEventCallback(Event.FIELDING_DIVE_CATCH);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.DIVE_AND_MISS:
                mGamePlayEventCallback(Event.FIELDING_DIVE_MISS);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.WICKETKEEPER_PRAISE:
                mGamePlayEventCallback(Event.WICKETKEEPER_PRAISE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.BATSMAN_PRAISE:
                mGamePlayEventCallback(Event.BATSMAN_PRAISE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.EDGED_OUT_TRIGGER:
                mGamePlayEventCallback(Event.EDGED_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.DEFENCE_SHOT:
                mGamePlayEventCallback(Event.SHOT_DEFENSE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.OUT_BOWLED:
                mGamePlayEventCallback(Event.BOWLED_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.OUT_CAUGHT:
                mGamePlayEventCallback(Event.CATCH_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.OUT_RUNOUT:
                mGamePlayEventCallback(Event.RUN_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.CATCH_TRIGGERED:
                mGamePlayEventCallback(Event.CATCH_TRIGGERED);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.BOUNDARY_FOUR:
                mGamePlayEventCallback(Event.RUN_FOUR);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.BOUNDARY_SIX:
                mGamePlayEventCallback(Event.RUN_SIX);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.UMPIRE_SIGNAL_WIDE:
                mGamePlayEventCallback(Event.UMPIRE_SIGNAL_WIDE);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.THIRD_UMPIRE_NOT_OUT:
                mGamePlayEventCallback(Event.THIRD_UMPIRE_NOT_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.THIRD_UMPIRE_OUT:
                mGamePlayEventCallback(Event.THIRD_UMPIRE_OUT);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.CANCEL_RUN:
                mGamePlayEventCallback(Event.RUN_CANCEL);
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.REPLAY_BOUNDARY:
                // aval carries the boundary size. Exactly 4 gives REPLAY_BOUNDARY, and any other
                // value, 6 included, falls through to REPLAY_SIX.
                if (aval == 4)
                {
                    mGamePlayEventCallback(Event.REPLAY_BOUNDARY);
                }
                else
                {
                    mGamePlayEventCallback(Event.REPLAY_SIX);
                }
  
                break;
            case CoreEngineInterfaceScript.TriggerCommentaryType.FIELDING_ANIM:
                // aval is compared against the integer values of FieldingPlayer.FieldingAction.
                // Only the three pick-up actions count as good fielding, and every other action
                // sends nothing.
                if ((aval == (int)FieldingPlayer.FieldingAction.FIELDING_PICK_UP_1) ||
                   (aval == (int)FieldingPlayer.FieldingAction.FIELDING_PICK_UP_2) ||
                   (aval == (int)FieldingPlayer.FieldingAction.FIELDING_PICK_UP_3))
                {
                    mGamePlayEventCallback(Event.GOOD_FIELDING);
                }
                break;
        }
    }
    

    /// <summary>
    /// GamePlayEventUpdate
    /// </summary>

    public void GamePlayEventUpdate()
    {
        // Meant to be called repeatedly while a ball is live. Each check fires its event on the
        // first call where the condition holds, then latches so later calls skip it until Reset.
        if (isBALL_HIGHT_IN_AIR_Triggered == false)
        {
            if (mCoreEngineRef.CEI_getHighInAir() == true)
            {
                isBALL_HIGHT_IN_AIR_Triggered = true;
                mGamePlayEventCallback(Event.BALL_HIGH_IN_AIR);
                Debug.Log("isBALL_IN_AIR_Triggered");
            }
        }
        // Reports the first moment the engine says bat met ball during this delivery.
        if (isBAT_HIT_BALL_Triggered == false)
        {
            if (mCoreEngineRef.CEI_getBatHitBall() == true)
            {
                isBAT_HIT_BALL_Triggered = true;
                mGamePlayEventCallback(Event.BAT_HIT_BALL);
                Debug.Log("isBAT_HIT_BALL_Triggered");
            }
        }
        // Shares the bat-hit latch with the check above, so BAT_HIT_BALL and BATSMAN_MISS exclude
        // each other within one delivery. If the ball reaches z = -13.5 before any hit is
        // registered, BATSMAN_MISS fires and a later bat hit is not reported until Reset. When
        // both would hold in the same call, the bat-hit check runs first and wins.
        if (isBAT_HIT_BALL_Triggered == false)
        {
            if (mCoreEngineRef.GetBallPos().position.z < -13.0f)
            {
                isBAT_HIT_BALL_Triggered = true;
                mGamePlayEventCallback(Event.BATSMAN_MISS);
                Debug.Log("<color=red>BATSMAN MISS</color>");
            }
        }

        // Latches the first frame the umpire's internal state enters the third-umpire state.
        if (isTHIRD_UMPIRE_SIGNAL_riggered == false)
        {
            if(mCoreEngineRef.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE)
            {
                isTHIRD_UMPIRE_SIGNAL_riggered = true;
                mGamePlayEventCallback(Event.THIRD_UMPIRE_SIGNAL);
                Debug.Log("<color=red>THIRD_UMPIRE_SIGNAL</color>");
            }
        }

        if (isBOWLER_READYTO_BOWL_Triggered == false)
        {
            // Both conditions must hold at once: the game play side waits for user input, and the
            // engine waits to start bowling. Either one alone sends nothing.
            if ( (mGamePlayRef.pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT) &&
                 (mCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING))
            {               
                isBOWLER_READYTO_BOWL_Triggered = true;
                mGamePlayEventCallback(Event.BOWLER_READYTO_BOWL);
                Debug.Log("isBOWLER_READYTO_BOWL_Triggered");
            }
        }

        if(isBOWLER_RUNNING_Tirggered == false)
        {
            // Fires once when the engine first enters its bowler-run state for this delivery.
            if (mCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN)
            {
                isBOWLER_RUNNING_Tirggered = true;
                mGamePlayEventCallback(Event.BOWLER_RUNNING);
                Debug.Log("isBOWLER_READYTO_BOWL_Triggered");
            }
        }
    }
    
}
