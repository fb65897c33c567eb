/*
 * Runs the first tutorial delivery with the same pause-and-swipe flow as the second ball, but
 * using index 0 of pList_FTUE_Delivery. After the ball is released and the configured time passes,
 * the engine pauses and the tutorial UI records a swipe over the configured region, and listeners
 * are told true. A matching swipe unpauses the engine and listeners are told false. When the
 * engine reaches WAITFORSTARTBOWLING or USER_CONTROL_ON, it resets or skips the replay and goes on
 * to ready the next delivery; unlike the second ball, leaving keeps the saved match.
 */
using UnityEngine;

public class StateFtueInCoreloopFirstBall : IState
{
    public delegate void SwipeDetectionTutDelegate(bool aStatus);

    /// <summary>
    /// static because it is a static delegate
    /// </summary>
    static SwipeDetectionTutDelegate mSwipeDetctionTutCallBack;

    int mStateId;
    IGamePlay mGamePlayScriptRef;
    ballphysicsScript mBallPhysicsRef;
    bool mDoOnce;
    float mTimer;


    private StateFtueInCoreloopFirstBall() { }

    public StateFtueInCoreloopFirstBall(int aStateId, IGamePlay aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = aGamePlayScriptRef;
    }

    public static void RegisterSwipeDetectiontutCallBack(SwipeDetectionTutDelegate aCallBack)
    {
        // This static delegate is separate from the second ball's, so listeners must register with
        // each class they want to hear from.
        mSwipeDetctionTutCallBack += aCallBack;
    }

    public static void UnRegisterSwipeDetectiontutCallBack(SwipeDetectionTutDelegate aCallBack)
    {
        mSwipeDetctionTutCallBack -= aCallBack;
    }

    /// <summary>
    /// For LineUp/in gameplay
    /// </summary>
    /// <param name="aStatus"></param>
    public void InvokeSwipeDetectionCallBack(bool aStatus)
    {
        if (mSwipeDetctionTutCallBack != null)
        {
            mSwipeDetctionTutCallBack(aStatus);
        }
    }

    public void Entry()
    {
        mDoOnce = true;
        mTimer = 0;
    }

    public void Exit()
    {
        mDoOnce = false;
    }

    public void Update()
    {
        if (mDoOnce && mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
        {
            mTimer += Time.deltaTime;

            // The timer must go strictly past the first delivery's configured timing before the
            // prompt fires.
            if (mTimer > StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[0]._ForceShotParam._Timing)
            {
                mDoOnce = false;

                // Implement Time Dilation
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(true);

                // Ask UI to Play his part!
                UiIngameFTUE aUiFtue = GameObject.FindObjectOfType<UiIngameFTUE>();
                string aHitReg = StaticGameData.Instance.pFTUEParam.pList_FTUE_Delivery[0]._ForceShotParam._Region;
                aUiFtue.ActivateSwipeRecorder(aHitReg, SwipeDetectedOnExpectedRegion);
                InvokeSwipeDetectionCallBack(true);
            }
        }

        // This end check runs every frame whatever mDoOnce is, so it can end the state even if the
        // swipe prompt never fired.
        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING || mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
            {
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
            }
            if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true)
            {
                mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
            }

            mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
        }
    }

    public void SwipeDetectedOnExpectedRegion(bool aSuccess)
    {
        if (aSuccess)
        {
            // Implement Time Dilation
            mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
            InvokeSwipeDetectionCallBack(false);
        }
    }

    public int pStateId { get { return mStateId; } }
}
