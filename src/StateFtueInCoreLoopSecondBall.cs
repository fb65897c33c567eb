/*
 * Runs the second tutorial delivery. After the ball is released it waits for the configured
 * timing, pauses the engine and asks the tutorial UI to record a swipe over the configured region,
 * telling static listeners that the swipe prompt is on. A successful swipe unpauses the engine and
 * tells listeners the prompt is off. Once the engine reaches WAITFORSTARTBOWLING or
 * USER_CONTROL_ON, the state moves to the tutorial-finished state, and leaving it deletes the
 * saved match.
 */
using UnityEngine;

public class StateFtueInCoreLoopSecondBall : IState {
    public delegate void SwipeDetectionTutDelegate(bool aStatus);

    /// <summary>
    /// static because it is a static delegate
    /// </summary>
    static SwipeDetectionTutDelegate mSwipeDetctionTutCallBack;

    int mStateId;
    IGamePlay mGamePlayScriptRef;
    ballphysicsScript mBallPhysicsRef;
    /// <summary>
    /// mDoOnce lets the pause and the swipe prompt fire only once per Entry.
    /// </summary>
    bool mDoOnce;
    /// <summary>
    /// Seconds since ball release, counted only while the engine reports BALLRELEASE; reset on
    /// Entry.
    /// </summary>
    float mTimer;


    private StateFtueInCoreLoopSecondBall() { }

    public StateFtueInCoreLoopSecondBall(int aStateId, IGamePlay aGamePlayScriptRef) {
        mStateId = aStateId;
        mGamePlayScriptRef = aGamePlayScriptRef;
    }

    public static void RegisterSwipeDetectiontutCallBack(SwipeDetectionTutDelegate aCallBack) {
        // The delegate is static, so all instances share it and callers must unregister to stop
        // being called.
        mSwipeDetctionTutCallBack += aCallBack;
    }

    public static void UnRegisterSwipeDetectiontutCallBack(SwipeDetectionTutDelegate aCallBack) {
        mSwipeDetctionTutCallBack -= aCallBack;
    }

    /// <summary>
    /// For LineUp/in gameplay
    /// </summary>
    /// <param name="aStatus"></param>
    public void InvokeSwipeDetectionCallBack(bool aStatus) {
        if (mSwipeDetctionTutCallBack != null) {
            mSwipeDetctionTutCallBack(aStatus);
        }
    }

    public void Entry() {
        mDoOnce = true;
        mTimer = 0;
    }

    public void Exit() {
        mDoOnce = false;
        mGamePlayScriptRef.DeleteSavedMatch();
    }

    public void Update() {
        if (mDoOnce && mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE) {
            mTimer += Time.deltaTime;

            // Index 1 of pList_FTUE_Delivery holds this second delivery's timing and region; the
            // timer must go strictly past the timing.
            if (mTimer > StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[1]._ForceShotParam._Timing) {
                mDoOnce = false;

                // Implement Time Dilation
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);

                // Ask UI to Play his part!
                UiIngameFTUE aUiFtue = GameObject.FindObjectOfType<UiIngameFTUE>();
                string aHitReg = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[1]._ForceShotParam._Region;
                aUiFtue.ActivateSwipeRecorder(aHitReg, SwipeDetectedOnExpectedRegion);
                InvokeSwipeDetectionCallBack(true);
            }
        }

        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING || mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) {
            if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) {
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
            }
            if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true) {
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
            }

            mGamePlayScriptRef.ChangeState(GamePlayState.STATE_FTUE_INGAME_FINISHED);
        }
    }

    /// <summary>
    /// A false result changes nothing, so the engine stays paused until a matching swipe arrives.
    /// </summary>
    public void SwipeDetectedOnExpectedRegion(bool aSuccess) {
        if (aSuccess) {
            // Implement Time Dilation
            mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
            InvokeSwipeDetectionCallBack(false);
        }
    }

    public int pStateId { get { return mStateId; } }
  
}
