/*
 * Keeps the running scorecard of a cricket innings: each ball's result is turned into a
 * BallResultParameterStruct, applied to the Matchscore, the striker's stats and the current
 * bowler, and then dismissals and strike rotation are resolved on the BattingLineup. Live play
 * goes through UpdateScore, which reads the core engine, saves the ball as a BallResultData record
 * and raises the static score-event and HUD callbacks. A saved match is rebuilt by
 * ResumeSavedMatch, which replays those records through UpdateScoreFake without touching the
 * engine or firing callbacks. BallResultData packs each record into 11 ints for storage and back.
 * ScorecardLegendaryMode overrides dismissal handling so the batsman on strike is always the one
 * marked out.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using JetFuel.GooglePlayGameServices;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
///     Base class used to maintain score results after each has been played.
///     @DependentOn BallResultParameterStruct
///     @DependentOn Matchscore
/// </summary>
[Serializable]
public class ScoreCard
{
    /// <summary>
    /// Events sent to score-event listeners; the boundary and run values come from
    /// FnBallResultEvent, and the others are what Matchscore.UpdateScore returns or what
    /// UpdateScore raises directly.
    /// </summary>
    public enum ScoreEvent
    {
        NONE = 0,
        BATSMAN_SCORE, // score by a batsman other than BATSMAN_WENT_FOR_RUN
        BATSMAN_MISS, // Batsman missed the ball at impact
        BOWLER_WICKET, // Bowler dismissed a batsman
        BOWLER_HATTRICK, // bowler took hatt trick
        BOWLER_WIDE, // wide call
        BOWLER_NO, // no ball call
        TEAM_SCORE, // team scored 
        PARTNERSHIP_SCORE, // a partner ship was built
        NOSTRIKER_SCORE, // non striker scored

        BOUNDARY_FOUR,
        BOUNDARY_SIX,
        DOT_BALL,
        RUN_ONE,
        RUN_TWO,
        RUN_THREE
    }

    // scoreupdate delegate
    public delegate void ScoreUpdateDelegate(ScoreCard aScoreInfo);

    /// <summary>
    /// In UpdateScore, aVal1 is the team or batsman event score worked out for the ball and aVal2
    /// is the ball event value from Matchscore.UpdateScore.
    /// </summary>
    public delegate void ScoreEventDelegate(ScoreEvent aScoreVent, int aVal1, int aVal2);

    /// <summary>
    /// Static, so every ScoreCard instance shares the same listeners; a delegate added twice is
    /// invoked twice until it is removed twice.
    /// </summary>
    private static ScoreUpdateDelegate mScoreUpdateCallBack;
    private static ScoreEventDelegate mScoreEventCallBack;

    /// <summary>
    /// Reused for every ball: UpdateResult overwrites it, and the later steps of the same update
    /// (and GetGameRuleStruct) read the last ball from it.
    /// </summary>
    protected BallResultParameterStruct mCurrBallResultParameter = new BallResultParameterStruct();

    /// <summary>
    /// Set only by the IGamePlay constructor; the live UpdateScore path and the non-simulated
    /// run-out check depend on it.
    /// </summary>
    protected CoreEngineInterfaceScript mCoreEngineInterfaceRef;

    // references to others
    protected IGamePlay mGamePlayRefScript;

    /// <summary>
    /// One record per ball in bowling order; ResumeSavedMatch replays it to rebuild the score.
    /// </summary>
    private List<BallResultData> mSavedBallList = new List<BallResultData>();

    /// <summary>
    /// Only its zero value matters: it makes the first replayed ball reorder the opening pair once.
    /// </summary>
    private int cntFakeScoreUpdate;

    /// <summary>
    /// Out targets filled by Matchscore.UpdateScore and the striker's UpdateBatsmanStats and passed
    /// on to the event callbacks.
    /// </summary>
    private int mBallEventValue;
    protected BattingLineup mBattingLineup;
    protected BowlingLineup mBowlingLineup;

    private int mBatsmanScoreEventScore;

    private GameMode mGameMode;

    protected Matchscore mScore;

    private ScoreEvent mScoreEvent;

    private int mTeamScoreEventScore;

    /// <summary>
    /// A single instance refilled and returned by every GetGameRuleStruct call.
    /// </summary>
    private GameRuleStruct mTempGameRuleStruct = new GameRuleStruct();
    public IGamePlay pGamePlayRef => mGamePlayRefScript;

    public List<BallResultData> pSavedBallList => mSavedBallList;

    public CoreEngineInterfaceScript pCoreEngineInterfaceRef => mCoreEngineInterfaceRef;

    public Matchscore pScore => mScore;

    public BattingLineup pBattingLineup => mBattingLineup;

    public BowlingLineup pBowlingLineup => mBowlingLineup;

    /// <summary>
    ///     Registers the score update call back.
    /// </summary>
    /// <param name="aCallBack">A call back.</param>
    public static void RegisterScoreUpdateCallBack(ScoreUpdateDelegate aCallBack)
    {
        // Multicast add; listeners are called in the order they were registered.
        mScoreUpdateCallBack += aCallBack;
    }

    /// <summary>
    ///     Uns the register score update call back.
    /// </summary>
    /// <param name="aCallBack">A call back.</param>
    public static void UnRegisterScoreUpdateCallBack(ScoreUpdateDelegate aCallBack)
    {
        mScoreUpdateCallBack -= aCallBack;
    }

    /// <summary>
    ///     Registers the score event call back.
    /// </summary>
    /// <param name="aCallBack">A call back.</param>
    public static void RegisterScoreEventCallBack(ScoreEventDelegate aCallBack)
    {
        mScoreEventCallBack += aCallBack;
    }

    /// <summary>
    ///     UnRegisters the score evcent call back.
    /// </summary>
    /// <param name="aCallBack">A call back.</param>
    public static void UnRegisterScoreEventCallBack(ScoreEventDelegate aCallBack)
    {
        mScoreEventCallBack -= aCallBack;
    }

    // Use this for initialization
    public ScoreCard(BattingLineup aBattingLineup, BowlingLineup aBowlingLineup, GameMode aGameMode)
    {
        // This constructor leaves the game-play and core-engine references null, so only the
        // engine-free paths (UpdateScoreFake, ResumeSavedMatch) can be used with it.
        mGameMode = aGameMode;
        mBattingLineup = aBattingLineup;
        mBowlingLineup = aBowlingLineup;
        mScore = new Matchscore();
    }

    /// <summary>
    /// Takes the mode, engine and both lineups from the game-play object and pushes an initial HUD
    /// refresh to listeners already registered.
    /// </summary>
    public ScoreCard(IGamePlay aGamePlayScriptRef)
    {
        // attach reference to other components
        mGamePlayRefScript = aGamePlayScriptRef;
        mGameMode = mGamePlayRefScript.pGameMode;
        mCoreEngineInterfaceRef = aGamePlayScriptRef.pGameManagerRef.pCoreEngineRef;
        mBattingLineup = aGamePlayScriptRef.pBattingLineup;
        mBowlingLineup = aGamePlayScriptRef.pBowlingLineup;
        mScore = new Matchscore();
        UpdateHud();
    }

    /// <summary>
    /// Replays one saved ball using only the recorded values, applying the same steps as
    /// UpdateScore but raising no score events or HUD update. It also restores lineup state that
    /// the live game set elsewhere: the opening pair, the current bowler, the bowler change after
    /// six valid balls and the incoming batsman after a wicket.
    /// </summary>
    public void UpdateScoreFake(GameMode aMode,
        CoreEngineInterfaceScript.CEI_RUNSTATE runstate_, int thisBallRun_, CoreEngineInterfaceScript.CEI_OUTSTATE outState_,
        bool aPowerShot, bool aIsMissed,
        int aBatsmanId,
        int aBowlerId,
        int aNonStrikerId,
        int aAssociateFielderId,
        bool aCEI_IsPlayerRunOutBowlerEnd,
        int aNextLoadedBatsmanCricketerID
    )
    {  
        // On the first replayed ball, outside LEGEND mode, the recorded striker and non-striker
        // are moved into batting slots 0 and 1 so the replay starts with the same pair.
        if (cntFakeScoreUpdate == 0 && aMode != GameMode.LEGEND)
        {
            cntFakeScoreUpdate++;
            mBattingLineup.ChangeBattingOrder(0, mBattingLineup.GetBattingOrderIndex(aBatsmanId));
            mBattingLineup.ChangeBattingOrder(1, mBattingLineup.GetBattingOrderIndex(aNonStrikerId));
            mBattingLineup.RefreshInitialPair();
        }


        // Forces the recorded bowler whenever the lineup's current bowler differs, so bowler stats
        // go to the right player.
        if (mBowlingLineup._CurrBowlerIndex != mBowlingLineup.GetBowlingOrderIndex(aBowlerId))
            mBowlingLineup.SetBowlerForcefully(mBowlingLineup.GetBowlingOrderIndex(aBowlerId));

        // Convert Result To Out.
        mCurrBallResultParameter.UpdateResult(thisBallRun_, runstate_, outState_, aPowerShot, aIsMissed);
        // Return value is ignored here because no event is raised during replay.
        mScore.UpdateScore(mCurrBallResultParameter, out mTeamScoreEventScore, out mBallEventValue);

        // convert result to batsman score
        mBattingLineup._BatsManOnStrike.UpdateBatsmanStats(mCurrBallResultParameter, out mBatsmanScoreEventScore);

        // Convert out to System.
        HandleBatsManOut(aAssociateFielderId, true, aCEI_IsPlayerRunOutBowlerEnd);

        // strike change
        if (mGameMode != GameMode.LEGEND)
            HandleStrikeChange();

        // update the bowler
        mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].SetBowlerParameter(mCurrBallResultParameter);

        // call change the bowler
        if (mScore.OverDataList[mScore.OverDataList.Count - 1]._ValidBallCount == 6) mBowlingLineup.GetNextBowler();


        // After a wicket, the cricketer recorded as next in is moved into the next batting slot
        // and placed at the end of the batsman who is now out.
        if (mCurrBallResultParameter._Isout)
        {
            if (mBattingLineup._BatsManOnStrike.IsOut)
            {
                var aLoadedBatsmanIndex = mBattingLineup.GetNextBatsmanIndex();
                mBattingLineup.ChangeBattingOrder(aLoadedBatsmanIndex,
                    mBattingLineup.GetBattingOrderIndex(aNextLoadedBatsmanCricketerID));
                mBattingLineup._BatsManOnStrike = mBattingLineup._ListBatsMan[aLoadedBatsmanIndex];
                mBattingLineup._BatsManOnStrike.IsOnField = true;                
            }

            if (mBattingLineup._BatsManNonStrike.IsOut)
            {
                var aLoadedBatsmanIndex = mBattingLineup.GetNextBatsmanIndex();
                mBattingLineup.ChangeBattingOrder(aLoadedBatsmanIndex,
                    mBattingLineup.GetBattingOrderIndex(aNextLoadedBatsmanCricketerID));
                mBattingLineup._BatsManNonStrike = mBattingLineup._ListBatsMan[aLoadedBatsmanIndex];
                mBattingLineup._BatsManNonStrike.IsOnField = true;                
            }
        }
    }

    /// <summary>
    ///     Updates the score.
    /// </summary>
    public void UpdateScore()
    {
        // save data.
        mSavedBallList.Add(new BallResultData(
            mCoreEngineInterfaceRef.CEI_GetRUNSTATE(),
            mCoreEngineInterfaceRef.getThisBallRuns(),
            mCoreEngineInterfaceRef.getCEIOutState(),
            mCoreEngineInterfaceRef.getBallPhysicsScript().GetPowerStatus(),
            !mCoreEngineInterfaceRef._BallHitTheBatFlag,
            mBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId,
            mBowlingLineup.GetAssignedCricketerForCurrBowler()._CricketerId,
            mBattingLineup._BatsManNonStrike.AssignedCricketer._CricketerId,
            (int) mCoreEngineInterfaceRef.getFielderId(),
            mCoreEngineInterfaceRef.CEI_IsPlayerRunOutBowlerEnd()
        ));

        // convert result to run
        mCurrBallResultParameter.UpdateResult(mCoreEngineInterfaceRef.getThisBallRuns(),
            mCoreEngineInterfaceRef.CEI_GetRUNSTATE(),
            mCoreEngineInterfaceRef.getCEIOutState(),
            mCoreEngineInterfaceRef.getBallPhysicsScript().GetPowerStatus(),
            !mCoreEngineInterfaceRef._BallHitTheBatFlag);
        // Matchscore must be updated before the striker stats and the dismissal and strike logic
        // below, which read the over data it maintains.
        mScoreEvent = mScore.UpdateScore(mCurrBallResultParameter, out mTeamScoreEventScore, out mBallEventValue);
        // Listeners receive three events per ball, in this order: TEAM_SCORE, BATSMAN_SCORE, then
        // the event chosen by Matchscore.
        if (mScoreEventCallBack != null) mScoreEventCallBack(ScoreEvent.TEAM_SCORE, mTeamScoreEventScore, mBallEventValue);

        // convert result to batsman score
        mBattingLineup._BatsManOnStrike.UpdateBatsmanStats(mCurrBallResultParameter, out mBatsmanScoreEventScore);

        if (mScoreEventCallBack != null) mScoreEventCallBack(ScoreEvent.BATSMAN_SCORE, mBatsmanScoreEventScore, mBallEventValue);

        if (mScoreEventCallBack != null) mScoreEventCallBack(mScoreEvent, mBatsmanScoreEventScore, mBallEventValue);

        // convert out to system
        HandleBatsManOut((int) mCoreEngineInterfaceRef.getFielderId());

        // Reads the out flags that HandleBatsManOut has just set, so it has to follow it.
        CallBatsmanOutAnalyticsEvent();

        // strike change
        if (pGamePlayRef.pGameMode != GameMode.LEGEND)
            HandleStrikeChange();

        // update the bowler
        mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].SetBowlerParameter(mCurrBallResultParameter);

        // HUD listeners get the card only after strike and bowler have been updated for the ball.
        UpdateHud();
    }

    /// <summary>
    /// Runs only when ProfileManager reports LEGEND mode and the last ball was a wicket; it picks
    /// the dismissed batsman and reads the ball type, dismissal and shot details from the core
    /// engine.
    /// </summary>
    private void CallBatsmanOutAnalyticsEvent()
    {
        if (!(ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND &&
            mCurrBallResultParameter._Isout))
                return;

        BatsMan aCurrentBatsManRef = null;
        if (mBattingLineup._BatsManOnStrike.IsOut)
        {
            aCurrentBatsManRef = mBattingLineup._BatsManOnStrike;
        }
        // Checked after the striker, so when both batsmen are flagged out the non-striker is the
        // one picked.
        if (mBattingLineup._BatsManNonStrike.IsOut)
        {
            aCurrentBatsManRef = mBattingLineup._BatsManNonStrike;
        }

        string aTypeOfBall = mGamePlayRefScript.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript().getCurrBalltype();
        string aMethodOfDismissal = mCurrBallResultParameter._Outresult.ToString();
        string aDismissedBy = mCurrBallResultParameter._Outresult.ToString();

        string aBatZoneName= mGamePlayRefScript.pGameManagerRef.pCoreEngineRef._ShotSelectionData.pLastSwipeRegionName;
        string aBatActionType= mGamePlayRefScript.pGameManagerRef.pCoreEngineRef._ShotSelectionData.pLastPlayedShotName;
        string aBatTiming= mGamePlayRefScript.pGameManagerRef.pCoreEngineRef._ShotSelectionData.pLastPlayedShotTimingInString;
        string aBallHitZone = string.Empty;
        // The hit-zone name is read only when the ball physics has a bat grid; otherwise it stays
        // empty.
        if (null != mGamePlayRefScript.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript()._BatGrid)
        {
            aBallHitZone =mGamePlayRefScript.pGameManagerRef.pCoreEngineRef.getBallPhysicsScript()._BatGrid.pLastBallBatHitZoneName;            
        }    
    }

    /// <summary>
    ///     Unlocks the duck out achievement when the dismissed batsman has not scored.
    /// </summary>
    /// <param name="aRun">Runs of the dismissed batsman.</param>
    private void CheckAchievementForDuckOut(int aRun)
    {
        // Any run above zero means no duck; a zero or negative total passes.
        if (aRun > 0)
            return;

        // Without a signed-in game services session nothing is unlocked.
        if (GameSocialAdapter.Instance.Authenicated == false)
            return;

        GameSocialAdapter.Instance.UnlockAchievement("YOUR_DUCK_OUT_ACHIEVEMENT_ID");
    }   

    /// <summary>
    /// Fills in the incoming batsman for the most recently saved ball so a replay can load the same
    /// cricketer; it does nothing while the list is empty.
    /// </summary>
    public void NewBatsmanLoaded(Cricketer aRef)
    {
        if (pSavedBallList.Count > 0)
        {
            mSavedBallList[mSavedBallList.Count - 1]._NextLoadedBatsmanCricketerID = aRef._CricketerId;
        }
    }

    /// <summary>
    ///     Handles the bats man run out.
    /// </summary>
    protected virtual void HandleBatsManOut(int aOutAssociateFielderId = -1, bool aIsSimulate = false, bool aCEI_IsPlayerRunOutBowlerEnd = false)
    {
        // run out is special case consider the boundary in mind only other alt and f4 and f2 is valid
        if (mCurrBallResultParameter._Isout)
        {
            // For a run out, the end named by the engine (or the recorded flag when simulating)
            // and the parity of the runs together choose who is out. Example: keeper end with 1
            // run marks the striker out, with 2 runs the non-striker. A run out on a four or six
            // changes nothing.
            if (mCurrBallResultParameter._Outresult == BatsMan.OutResult.RUNOUT)
            {
                if (!mCurrBallResultParameter._IsSix && !mCurrBallResultParameter._IsFour) //Not for Boundary Run-Out
                {
                    // When simulating, the recorded bowler-end flag replaces the live engine call.
                    bool aIsBatsManOnStrikeRunOut = aIsSimulate
                        ? !aCEI_IsPlayerRunOutBowlerEnd
                        : !mCoreEngineInterfaceRef.CEI_IsPlayerRunOutBowlerEnd();
                    bool aIsBatsManNonStrikeRunOut = aIsSimulate
                        ? aCEI_IsPlayerRunOutBowlerEnd
                        : mCoreEngineInterfaceRef.CEI_IsPlayerRunOutBowlerEnd();

                    if (aIsBatsManOnStrikeRunOut)
                    {
                        // The duck check uses the runs of the batsman at that end before parity
                        // picks who is marked out.
                        CheckAchievementForDuckOut((int) mBattingLineup._BatsManOnStrike.Run);
                        if ((int) mCurrBallResultParameter._ThisBallRun % 2 == 0)
                        {
                            Debug.Log("Run Out On WicketKeeper Side BatsMan Non Strike out");
                            // Other way.Since it is non-strike batsman
                            mBattingLineup._BatsManNonStrike.UpdateOutParameter(mCurrBallResultParameter,
                                mBowlingLineup.GetCurrBowler()._IndexTeam,
                                aOutAssociateFielderId);
                        }
                        else
                        {
                            mBattingLineup._BatsManOnStrike.UpdateOutParameter(mCurrBallResultParameter,
                                mBowlingLineup.GetCurrBowler()._IndexTeam, aOutAssociateFielderId);
                            Debug.Log("Run Out On WicketKeeper Side BatsMan On Strike out");
                        }
                    }
                    else if (aIsBatsManNonStrikeRunOut)
                    {
                        CheckAchievementForDuckOut((int) mBattingLineup._BatsManNonStrike.Run);
                        if ((int) mCurrBallResultParameter._ThisBallRun % 2 == 0)
                        {
                            // Other way.Since it is non-strike batsman
                            mBattingLineup._BatsManOnStrike.UpdateOutParameter(mCurrBallResultParameter,
                                mBowlingLineup.GetCurrBowler()._IndexTeam,
                                aOutAssociateFielderId);
                            Debug.Log("Run Out On Bowler Side BatsMan On Strike out");
                        }
                        else
                        {
                            mBattingLineup._BatsManNonStrike.UpdateOutParameter(mCurrBallResultParameter,
                                mBowlingLineup.GetCurrBowler()._IndexTeam, aOutAssociateFielderId);
                            Debug.Log("Run Out On Bowler Side BatsMan Non Strike out");
                        }
                    }
                } //Not for Boundary Run-Out
            }
            else
            {
                // update out batsman stats
                CheckAchievementForDuckOut((int) mBattingLineup._BatsManOnStrike.Run);
                // Any other dismissal is charged to the batsman on strike.
                mBattingLineup._BatsManOnStrike.UpdateOutParameter(mCurrBallResultParameter,
                    mBowlingLineup.GetCurrBowler()._IndexTeam, aOutAssociateFielderId);
            }
        }
    }

    /// <summary>
    ///     Handles the strike change.
    /// </summary>
    private void HandleStrikeChange()
    {
        // Clears the lineup's strike-change flag before this ball's swaps are applied.
        mBattingLineup.SetStrikerChangeStatus(false);
        if (mCurrBallResultParameter._Isout)
        {
            // A run out swaps strike on even runs, a catch or any other dismissal on odd runs, and
            // a ball without a wicket swaps on odd runs unless it was a four or six.
            if (mCurrBallResultParameter._Outresult == BatsMan.OutResult.RUNOUT)
            {
                if ((int) mCurrBallResultParameter._ThisBallRun % 2 == 0)
                {
                    //now change strike after the wicket
                    mBattingLineup.ChangeStrike();
                }
            }
            else if (mCurrBallResultParameter._Outresult == BatsMan.OutResult.CATCH)
            {
                if ((int) mCurrBallResultParameter._ThisBallRun % 2 != 0)
                    //now change strike after the wicket
                    mBattingLineup.ChangeStrike();
                if (mGamePlayRefScript.pGameManagerRef.pCoreEngineRef.getSideChange())
                {
                }
            }
            else if ((int) mCurrBallResultParameter._ThisBallRun % 2 != 0)
            {
                //now change strike after the wicket
                mBattingLineup.ChangeStrike();
            }
        }
        else if (!mCurrBallResultParameter._IsFour && !mCurrBallResultParameter._IsSix &&
                 (int) mCurrBallResultParameter._ThisBallRun % 2 != 0)
        {
            mBattingLineup.ChangeStrike();
        }

        // strike changes at end of ball
        if (mScore.OverDataList[mScore.OverDataList.Count - 1]._ValidBallCount == 6) mBattingLineup.ChangeStrike();
    }

    /// <summary>
    /// Builds the rule summary for the last ball; it needs the IGamePlay constructor because the
    /// mode is read from pGamePlayRef.
    /// </summary>
    public GameRuleStruct GetGameRuleStruct()
    {
        mTempGameRuleStruct._IsOverFinished =
            mScore.OverDataList[mScore.OverDataList.Count - 1]._ValidBallCount == 6 ? true : false;
        mTempGameRuleStruct._IsWicket = mCurrBallResultParameter._Isout;
        // Ten wickets means the innings has no batsmen left.
        mTempGameRuleStruct._IsLastWicket = (int) mScore.Wicket == 10 ? true : false;
        mTempGameRuleStruct._TotalRun = mScore.Run;
        mTempGameRuleStruct._IsFour = mCurrBallResultParameter._IsFour;
        mTempGameRuleStruct._ValidBallCnt = mScore.Ball;

        // In LEGEND mode the striker's runs, balls faced and out flag are added.
        if (pGamePlayRef.pGameMode == GameMode.LEGEND)
        {
            mTempGameRuleStruct._TelreliaRun = mBattingLineup._BatsManOnStrike.Run;
            mTempGameRuleStruct._TelreliaBowlFaced = mBattingLineup._BatsManOnStrike.Ball;
            mTempGameRuleStruct._IsTelreliaOut = mBattingLineup._BatsManOnStrike.IsOut;
        }

        return mTempGameRuleStruct;
    }

    /// <summary>
    ///     Fns the score event.
    /// </summary>
    /// <param name="aCurrRun">A current run.</param>
    /// <param name="currBallResultparameter_">Curr ball resultparameter.</param>
    /// <param name="ScoreEvent">Score event.</param>
    public static void FnScoreEvent(int aCurrRun, BallResultParameterStruct currBallResultparameter_,
        out int ScoreEvent)
    {
        if (aCurrRun + currBallResultparameter_._Run >= 400)
            ScoreEvent = 400;
        else if (aCurrRun + currBallResultparameter_._Run >= 300)
            ScoreEvent = 300;
        else if (aCurrRun + currBallResultparameter_._Run >= 100) //its century
            ScoreEvent = 100;
        else if (aCurrRun + currBallResultparameter_._Run >= 50) //its half century
            ScoreEvent = 50;

        // Thresholds are checked from highest to lowest against the total after this ball.
        // Example: 95 plus 10 gives 105, so 100; 0 plus 1 gives 1, and because the previous total
        // was 0 this is the first-run event; 10 plus 2 gives 0.
        if (aCurrRun + currBallResultparameter_._Run >= 200)
            ScoreEvent = 200;
        else if (aCurrRun + currBallResultparameter_._Run >= 100) //its century
            ScoreEvent = 100;
        else if (aCurrRun + currBallResultparameter_._Run >= 50) //its half century
            ScoreEvent = 50;
        else if (aCurrRun + currBallResultparameter_._Run >= 1 && aCurrRun <= 0) //its first runs.
            ScoreEvent = 1;
        else
            ScoreEvent = 0;
    }

    /// <summary>
    ///     Fns the ball result event.
    /// </summary>
    /// <returns>The ball result event.</returns>
    /// <param name="aCurrentBallResult">A current ball result.</param>
    public static ScoreEvent FnBallResultEvent(BallResultParameterStruct aCurrentBallResult, out int aVal)
    {
        // Checks run in a fixed order and the first match wins, so boundaries come before run
        // counts; no-ball, wide and miss are reached only when _Run is not 0 to 3.
        if (aCurrentBallResult._IsFour)
        {
            aVal = 1;
            return ScoreEvent.BOUNDARY_FOUR;
        }

        if (aCurrentBallResult._IsSix)
        {
            aVal = 1;
            return ScoreEvent.BOUNDARY_SIX;
        }

        if (aCurrentBallResult._Run == 1)
        {
            aVal = 1;
            return ScoreEvent.RUN_ONE;
        }

        if (aCurrentBallResult._Run == 2)
        {
            aVal = 2;
            return ScoreEvent.RUN_TWO;
        }

        if (aCurrentBallResult._Run == 3)
        {
            aVal = 3;
            return ScoreEvent.RUN_THREE;
        }

        if (aCurrentBallResult._Run == 0)
        {
            aVal = 0;
            return ScoreEvent.DOT_BALL;
        }

        if (aCurrentBallResult._IsNoBall)
        {
            aVal = 1;
            return ScoreEvent.BOWLER_NO;
        }

        if (aCurrentBallResult._IsWide)
        {
            aVal = 1;
            return ScoreEvent.BOWLER_WIDE;
        }

        if (aCurrentBallResult._IsMissed)
        {
            aVal = 1;
            return ScoreEvent.BATSMAN_MISS;
        }

        aVal = 0;
        return ScoreEvent.NONE;
    }

    /// <summary>
    ///     Updates the HUD.
    /// </summary>
    public void UpdateHud()
    {
        if (mScoreUpdateCallBack != null) mScoreUpdateCallBack(this);
    }

    /// <summary>
    ///     Gets the current over ball.
    /// </summary>
    /// <returns>The current over ball.</returns>
    public int GetCurrentOverBall()
    {
        // Returns the valid balls in the latest over, or -1 before any over exists.
        if (mScore.OverDataList.Count != 0)
            return mScore.OverDataList[mScore.OverDataList.Count - 1]._ValidBallCount;

        return -1;
    }

    public int GetCurrentOverCount()
    {
        return mScore.OverDataList.Count;
    }

    /// <summary>
    /// Rebuilds the score by replaying every saved ball in order; with a null argument it replays
    /// the list already held. A non-null list replaces the held one, so balls added later go into
    /// the caller's list.
    /// </summary>
    public void ResumeSavedMatch(GameMode aMode, List<BallResultData> aSavedData)
    {
        if (aSavedData != null)
        {
            mSavedBallList = aSavedData;
        }
        
        for (int i = 0; i < mSavedBallList.Count; i++)
        {

            UpdateScoreFake(aMode,
                mSavedBallList[i]._RunState, 
                mSavedBallList[i]._run, 
                mSavedBallList[i]._OutState, 
                mSavedBallList[i]._IsPowerShot, 
                mSavedBallList[i]._IsMissed, 
                mSavedBallList[i]._BatsmanId, 
                mSavedBallList[i]._BowlerId,
                mSavedBallList[i]._NonStrikerId, 
                mSavedBallList[i]._AssociateFielderId, 
                mSavedBallList[i]._CEI_IsPlayerRunOutBowlerEnd,
                mSavedBallList[i]._NextLoadedBatsmanCricketerID                
            );
        }

        // The HUD is refreshed only when the card was built from a game-play object.
        if (mGamePlayRefScript != null)
            UpdateHud();
    }

    /// <summary>
    ///     Clears the saved ball list.
    /// </summary>
    public void ClearSavedBallList()
    {
        mSavedBallList.Clear();
    }

    /// <summary>
    /// One ball as saved for resuming; _NextLoadedBatsmanCricketerID stays -1 unless
    /// NewBatsmanLoaded fills it.
    /// </summary>
    [Serializable]
    public class BallResultData
    {
        public CoreEngineInterfaceScript.CEI_RUNSTATE _RunState;
        public CoreEngineInterfaceScript.CEI_OUTSTATE _OutState;
        public int _run;
        public bool _IsPowerShot;
        public bool _IsMissed;
        public int _BowlerId;
        public int _BatsmanId;
        public int _NonStrikerId;
        public int _AssociateFielderId;
        public bool _CEI_IsPlayerRunOutBowlerEnd;
        public int _NextLoadedBatsmanCricketerID = -1;

        public BallResultData(CoreEngineInterfaceScript.CEI_RUNSTATE aRunState,
            int aRun,
            CoreEngineInterfaceScript.CEI_OUTSTATE aOutState,
            bool aPowerShot,
            bool aIsMissed,
            int aBatsmanId,
            int aBowlerId,
            int aNonStrikerId,
            int aAssociateFielderId,
            bool aCEI_IsPlayerRunOutBowlerEnd

        )
        {
            _IsPowerShot = aPowerShot;
            _RunState = aRunState;
            _run = aRun;
            _OutState = aOutState;
            _IsMissed = aIsMissed;
            _BatsmanId = aBatsmanId;
            _BowlerId = aBowlerId;
            _NonStrikerId = aNonStrikerId;
            _AssociateFielderId = aAssociateFielderId;
            _CEI_IsPlayerRunOutBowlerEnd = aCEI_IsPlayerRunOutBowlerEnd;
        }

        /// <summary>
        /// Flattens each record into 11 ints in constructor order with the next batsman last, and
        /// booleans as 1 or 0. Example: two balls give 22 ints, the second ball at indices 11 to
        /// 21.
        /// </summary>
        public static int[] GetDataForBinaryWritter(List<BallResultData> aList)
        {
            var aData = new int[(aList.Count) * 11];
            for (var i = 0; i < aList.Count; i++)
            {
                aData[i * 11] = (int)aList[i]._RunState;
                aData[i * 11 + 1] = aList[i]._run;
                aData[i * 11 + 2] = (int) aList[i]._OutState;
                aData[i * 11 + 3] = aList[i]._IsPowerShot ? 1 : 0;
                aData[i * 11 + 4] = aList[i]._IsMissed ? 1 : 0;
                aData[i * 11 + 5] = aList[i]._BatsmanId;
                aData[i * 11 + 6] = aList[i]._BowlerId;
                aData[i * 11 + 7] = aList[i]._NonStrikerId;
                aData[i * 11 + 8] = aList[i]._AssociateFielderId;
                aData[i * 11 + 9] = aList[i]._CEI_IsPlayerRunOutBowlerEnd ? 1 : 0;
                aData[i * 11 + 10] = aList[i]._NextLoadedBatsmanCricketerID;
            }
            return aData;
        }

        /// <summary>
        /// Reverses GetDataForBinaryWritter; integer division drops any trailing partial record,
        /// and a boolean slot is true only when it holds exactly 1.
        /// </summary>
        public static List<BallResultData> CreateList(int[] aSavedData)
        {
            var aList = new List<BallResultData>();
            for (var i=0; i < aSavedData.Length/11;i++)
            {
                var aData = new BallResultData(
                    (CoreEngineInterfaceScript.CEI_RUNSTATE)aSavedData[i*11],
                    aSavedData[1+i*11],
                    (CoreEngineInterfaceScript.CEI_OUTSTATE)aSavedData[2+i*11],
                    aSavedData[3 + i * 11]==1,
                    aSavedData[4 + i * 11]==1,
                    aSavedData[5 + i * 11],
                    aSavedData[6 + i * 11],
                    aSavedData[7 + i * 11],
                    aSavedData[8 + i * 11],
                    aSavedData[9 + i *11]==1
                );
                // Set separately because the constructor does not take the next batsman.
                aData._NextLoadedBatsmanCricketerID = aSavedData[10 + i * 11];
                aList.Add(aData);
            }
            return aList;
        }
    }
}

public class ScorecardLegendaryMode : ScoreCard
{
    public ScorecardLegendaryMode(BattingLineup aBattingLineup, BowlingLineup aBowlingLineup, GameMode aGameMode) :
        base(aBattingLineup, aBowlingLineup, aGameMode)
    {
    }

    public ScorecardLegendaryMode(IGamePlay aGamePlayScriptRef)
        : base(aGamePlayScriptRef)
    {
    }

    /// <summary>
    /// In this mode every dismissal, including a run out at either end, is charged to the batsman
    /// on strike, and no duck achievement is checked; a run out on a four or six still changes
    /// nothing.
    /// </summary>
    protected override void HandleBatsManOut(int aOutAssociateFielderId = -1, bool aIsSimulate = false, bool aCEI_IsPlayerRunOutBowlerEnd = false)
    {
        // run out is special case consider the boundary in mind only other alt and f4 and f2 is valid
        if (mCurrBallResultParameter._Isout)
        {
            if (mCurrBallResultParameter._Outresult == BatsMan.OutResult.RUNOUT)
            {
                if (!mCurrBallResultParameter._IsSix && !mCurrBallResultParameter._IsFour)
                {
                   mBattingLineup._BatsManOnStrike.UpdateOutParameter(mCurrBallResultParameter, mBowlingLineup.GetCurrBowler()._IndexTeam, aOutAssociateFielderId);
                }
            }
            else
            {
                mBattingLineup._BatsManOnStrike.UpdateOutParameter(mCurrBallResultParameter, mBowlingLineup.GetCurrBowler()._IndexTeam, aOutAssociateFielderId);
            }
        }
    }
}
