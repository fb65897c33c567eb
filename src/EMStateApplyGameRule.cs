/*
 * Decides what follows a delivery once it has been scored. Entry updates the scorecard, then
 * ApplyGameRule sets the result, the flags and a queue of cut scenes. Entry then branches to a
 * revive offer, the cut scenes, an action replay, the next delivery or game over. When the cut
 * scenes finish (cbCutSceneOver) or the replay ends (ActionReplayOver, driven from Update),
 * control comes back to the same choice between the next delivery and GameOver. Revive and
 * CancelRevive are the two ways out of the revive wait, and Exit loads any bowler or batsman that
 * ApplyGameRule flagged and that is still pending.
 */
using System.Collections.Generic;
using UnityEngine;







public class EMStateApplyGameRule : IState, ICutsceneHandler
{
    int mStateId;
    GamePlayEventMode mGamePlayScriptRef;

    /// <summary>
    /// Scoring and Result info
    /// </summary>
    GameResult mGameResult;
    bool mIsInActionReplay;
    bool mIsInWaitForRevive;
    bool mIsCutScenePlaying;
    /// <summary>
    /// Set when the deliveries ran out before the target was reached; it keeps the revive offer
    /// away and gives the "No delivery left" lose reason.
    /// </summary>
    bool mIsGameOverWithoutLoosingWicket;
    /// <summary>
    /// Set by CancelRevive so that GameOver reports "Give up"; ApplyGameRule clears it on every
    /// ball.
    /// </summary>
    bool mIsReviveCancled;

    /// <summary>
    /// for new batsman/bowler entry
    /// </summary>
    bool mIsNewBowlerRequired;
    bool mIsNewBatsmanRequired;

    //For Cutscene info
    bool mIsReviveFeatureOn;
    /// <summary>
    /// The striker's runs read just before and just after UpdateScore in Entry; ApplyGameRule
    /// compares them to spot a crossed multiple of 50.
    /// </summary>
    int mStrikerRunBeforeScoreCalculation, mStrikerRunAfterScoreCalculation;
    /// <summary>
    /// Copy of the saved ball list without its last ball, taken when a revive is offered and
    /// written back by Revive.
    /// </summary>
    List<ScoreCard.BallResultData> _LastSavedProgression = new List<ScoreCard.BallResultData>();
    /// <summary>
    /// Frames still to skip after a replay reports WAITFORSTARTBOWLING; set to 1 so the replay ends one frame
    /// later, not on the first WAITFORSTARTBOWLING seen.
    /// </summary>
    int mSkipUpdateCnt;
    /// <summary>
    /// Cut scenes queued by ApplyGameRule for this ball and played in list order by PlayCutScene;
    /// ApplyGameRule clears it on every ball and Revive clears it too.
    /// </summary>
    List<CutSceneType> mCutSceneList = new List<CutSceneType>();


    private EMStateApplyGameRule() { }

    /// <summary>
    /// The game script is cast to GamePlayEventMode, so this state only works with that mode.
    /// </summary>
    public EMStateApplyGameRule(int aStateId, IGamePlay aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = (GamePlayEventMode)aGamePlayScriptRef;
    }

    //interface methods
    public void Entry()
    {
        CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
        mIsInActionReplay = false;
        // One striker id is used for both reads, so the before and after counts belong to the same
        // cricketer.
        int aStrikerID = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId;
        mStrikerRunBeforeScoreCalculation = mGamePlayScriptRef.pBattingLineup.GetBatsManScore(aStrikerID);
        mGamePlayScriptRef.pScoreCardData.UpdateScore();
        mStrikerRunAfterScoreCalculation = mGamePlayScriptRef.pBattingLineup.GetBatsManScore(aStrikerID);
        // ApplyGameRule must run after the scorecard update and both run reads, since it uses the
        // updated rule struct and the two counts.
        ApplyGameRule(mGamePlayScriptRef.pScoreCardData.GetGameRuleStruct());

        // mIsReviveFeatureOn is only set by the last-wicket branch of ApplyGameRule, so a revive
        // is offered only when the match is lost on its last wicket.
        if (mIsReviveFeatureOn && mGameResult != GameResult.WON && mIsGameOverWithoutLoosingWicket == false)
        {
            // A revive is offered while the profile's used revive count is below the mode's
            // maximum; Revive adds one to that count.
            if (mGamePlayScriptRef._MaxReviveCnt > ProfileManager.Instance.pUserData.pReviveCount)
            {
                // A revive plays on from before the ball that lost the match.
                List<ScoreCard.BallResultData> lSavedBalls = mGamePlayScriptRef.pScoreCardData.pSavedBallList;
                _LastSavedProgression.Clear();
                // Example: with 18 saved balls, items 0 to 16 are kept and the last one is
                // dropped.
                _LastSavedProgression.AddRange(lSavedBalls.GetRange(0, lSavedBalls.Count - 1));
                mIsInWaitForRevive = true;
                mGamePlayScriptRef.BroadcastReviveTriggeredEvent();
                // Returning here leaves the cut scenes and the replay unplayed; the state waits
                // until Revive or CancelRevive is called.
                return;
            }
        }

        // Queued cut scenes go first, and their completion callback then handles the replay and
        // the next step.
        if (mCutSceneList.Count > 0)
        {
            PlayCutScene(mCutSceneList.ToArray());
        }
        else if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true)
        {
            PlayActionReplay();
        }
        else if (mGamePlayScriptRef._IsCutScenePlaying == false && mGameResult == GameResult.IN_PROGRESS)
        {
            // The next delivery starts only when the game script has no cut scene playing and the
            // game is still in progress; every other case goes to GameOver with the current
            // result.
            mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
        }
        else
        {
            GameOver(mGameResult);
        }
    }



    public void Exit()
    {
        // Unsubscribed here so that a later state's cut scenes don't call back into this one.
        CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
        }
        // These loads run only for flags still set on exit; the batsman flag is cleared once the
        // pavilion cut scene has loaded a batsman, so that batsman is not loaded a second time
        // here.
        if (mIsNewBowlerRequired)
            mGamePlayScriptRef.LoadNextBowler();
        if (mIsNewBatsmanRequired)
            mGamePlayScriptRef.LoadNextBatsMan();
    }

    public void Update()
    {
        // Update only does work during an action replay started by PlayActionReplay.
        if (mIsInActionReplay)
        {
            if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
            {
                // Checked before the decrement, so with a count of 1 the first WAITFORSTARTBOWLING frame only
                // decrements and the next one ends the replay.
                if (mSkipUpdateCnt == 0)
                {
                    ActionReplayOver();
                }
                if (mSkipUpdateCnt > 0)
                {
                    mSkipUpdateCnt--;
                }
            }
        }

    }


    public int pStateId { get { return mStateId; } }






    /// <summary>
    /// Sets the engine's user control status before handing the array to the cut scene manager;
    /// Revive reads this status to decide whether to reset the engine.
    /// </summary>
    public void PlayCutScene(CutSceneType[] _aArray)
    {
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.setUserControlStatus(true);
        // mIsCutScenePlaying stays true until cbCutSceneOver clears it.
        mIsCutScenePlaying = true;
        mGamePlayScriptRef.pCutSceneManagerInstance.PlayInGameCutScene(_aArray);
    }

    /// <summary>
    /// Shows an entry card for the striker or the non-striker as their cut scene starts. The
    /// batsman is read at start time, so when the queue runs in order, the entry card is read after
    /// CbOnSingleIngameCutSceneOver has run LoadNextBatsMan for the pavilion cut scene.
    /// </summary>
    public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
    {
        switch (aCutscenneType)
        {
            case CutSceneType.Striker_Back_To_Pavilion:
            case CutSceneType.Striker_Entry_To_Ground:
                int aStrikerID = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId;
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerEntryCard(new List<int>() { aStrikerID }, false, null, null, null);
                break;

            case CutSceneType.Nonstriker_Back_To_Pavilion:
            case CutSceneType.Nonstriker_Entry_Into_Ground:
                int aNonStrikerID = mGamePlayScriptRef.pBattingLineup._BatsManNonStrike.AssignedCricketer._CricketerId;
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerEntryCard(new List<int>() { aNonStrikerID }, false, null, null, null);
                break;

            // No card is shown for the bowler in this state.
            case CutSceneType.BowlerEntry:
                break;
        }
    }

    /// <summary>
    /// Each batsman cut scene, going out or coming in, closes the entry card and fires the
    /// batsman-out trigger with the scorecard, so the two batsman cut scenes of one wicket fire it
    /// twice.
    /// </summary>
    public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_)
    {
        switch (cutSceneType_)
        {
            case CutSceneType.Striker_Back_To_Pavilion:
            case CutSceneType.Striker_Entry_To_Ground:
            case CutSceneType.Nonstriker_Back_To_Pavilion:
            case CutSceneType.Nonstriker_Entry_Into_Ground:
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit();
                GamePlayBase.InvokeBatsManOutTriggerCallBack(mGamePlayScriptRef.pScoreCardData);

                break;
        }

        // The next batsman is loaded as soon as the outgoing batsman has left, and the flag is
        // cleared so that Exit does not load another.
        if (cutSceneType_ == CutSceneType.Striker_Back_To_Pavilion || cutSceneType_ == CutSceneType.Nonstriker_Back_To_Pavilion)
        {
            if (mIsNewBatsmanRequired == true)
            {
                mGamePlayScriptRef.LoadNextBatsMan();
                mIsNewBatsmanRequired = false;
            }
        }
    }

    /// <summary>
    /// Runs when the whole cut scene queue has finished. Characters are put back on their ground
    /// positions and the engine is reset before any replay, and then the same replay, next-delivery
    /// or GameOver choice as in Entry follows.
    /// </summary>
    public void cbCutSceneOver()
    {
        mIsCutScenePlaying = false;
        mGamePlayScriptRef.SetAllCharcterPosOnGround();
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true)
        {
            PlayActionReplay();
        }
        else
        {
            if (mGameResult == GameResult.IN_PROGRESS)
                mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
            else
                GameOver(mGameResult);
        }

    }

    #region Replay
    /// <summary>
    /// Restarts the last delivery on the engine as a replay: batting is reset, start-bowling is
    /// switched on, listeners are told a replay has begun, and Update watches for its end.
    /// </summary>
    public void PlayActionReplay()
    {
        int aStrikerIndex = mGamePlayScriptRef.pBattingLineup.GetBatsManIndex(mGamePlayScriptRef.pBattingLineup._BatsManOnStrike);
        int aNonStrikerIndex = mGamePlayScriptRef.pBattingLineup.GetBatsManIndex(mGamePlayScriptRef.pBattingLineup._BatsManNonStrike);
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(true);
        mIsInActionReplay = true;
        mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY);
        mSkipUpdateCnt = 1;
    }

    /// <summary>
    /// Broadcasts the end of the replay and clears the flag before changing state, so Update stops
    /// checking.
    /// </summary>
    public void ActionReplayOver()
    {
        mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER);
        mIsInActionReplay = false;
        if (mGameResult == GameResult.IN_PROGRESS)
            mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
        else
            GameOver(mGameResult);
    }
    #endregion


    /// <summary>
    /// Accepts the revive. The queued cut scenes are dropped, the profile's revive count rises by
    /// one and the saved ball list is rebuilt from _LastSavedProgression. The engine is then reset
    /// and any replay skipped before the game script replays the match.
    /// </summary>
    public void Revive()
    {
        Debug.Log("<color=red> On Revive </color>");
        mIsInWaitForRevive = false;
        if (mCutSceneList.Count > 0)
        {
            mCutSceneList.Clear();
        }
        ProfileManager.Instance.AddReviveCount(1);
        mGamePlayScriptRef.pScoreCardData.pSavedBallList.Clear();

        for (int i = 0; i < _LastSavedProgression.Count; i++)
        {

            mGamePlayScriptRef.pScoreCardData.pSavedBallList.Add(_LastSavedProgression[i]);
        }

        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true)
        {

            Debug.LogError("On Reply Skip");
        }
        // A true status, such as PlayCutScene sets, gets an engine reset before the replay.
        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getUserControlStatus() == true)
        {
            Debug.LogError("On Cutscene Skip");
            mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
        }
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
        // Replay starts the states again without leaving this one.
        CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
        mGamePlayScriptRef.Replay();


    }

    /// <summary>
    /// Declines the revive and resumes the path that Entry left: queued cut scenes, otherwise a
    /// replay, otherwise the next delivery or GameOver. The flag set here makes GameOver report
    /// "Give up".
    /// </summary>
    public void CancelRevive()
    {
        mIsReviveCancled = true;
        mIsInWaitForRevive = false;
        if (mCutSceneList.Count > 0)
        {
            PlayCutScene(mCutSceneList.ToArray());
        }
        else if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn() == true)
        {
            PlayActionReplay();
        }
        else
        {
            if (mGameResult == GameResult.IN_PROGRESS)
                mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
            else
                GameOver(mGameResult);
        }
    }



    /// <summary>
    /// Picks a lose reason only for LOST, using a fixed priority, then stores the result and moves
    /// to the game-over state.
    /// </summary>
    public void GameOver(GameResult aGameResult)
    {
        if (aGameResult == GameResult.LOST)
        {
            // Example: a LOST result after the deliveries ran out reports "No delivery left" even
            // when the revive count is also used up; if none of the three cases holds, pLoseReason
            // keeps its earlier value.
            if (mIsGameOverWithoutLoosingWicket == true)
            {
                mGamePlayScriptRef.pLoseReason = "No delivery left";
            }
            else if(mIsReviveCancled == true)
            {
                mGamePlayScriptRef.pLoseReason = "Give up";
            }
            else if(mGamePlayScriptRef._MaxReviveCnt <= ProfileManager.Instance.pUserData.pReviveCount)
            {
                mGamePlayScriptRef.pLoseReason = "No revive left";
            }
        }

        mGamePlayScriptRef.pResult = aGameResult;
         mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GAME_OVER);
    }


    #region GameRule
    //Conditions to propagate to next Dilivery:
    //1.	Run Scored       :   TotalRun < targetScore
    //2.	Wicket Count     :   TotalWicket <= targetNoOfWicket
    //3.	Delivery remains :   BallCnt < maxBallCntAllowed
    public void ApplyGameRule(GameRuleStruct mCurrGameDecisionParameters)
    {
        // Every flag and the cut scene queue are reset first, so nothing from the previous ball
        // carries over.
        mGameResult = GameResult.IN_PROGRESS;
        mIsReviveCancled = false;
        mIsReviveFeatureOn = false;
        mIsGameOverWithoutLoosingWicket = false;
        mIsNewBowlerRequired = false;
        mIsNewBatsmanRequired = false;
        mCutSceneList.Clear();

        // The target and the ball count come from the match currently being played in the profile.
        int aTargetScore = ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore;
        int aDeliveryCnt = ProfileManager.Instance.GetCurrPlayingMatchData()._BallsToPlay;

        //not change the order of if condition
        if (mCurrGameDecisionParameters._TotalRun >= aTargetScore)
        {
            // Reaching the target wins even on the last ball or the last wicket, because this test
            // comes first; example: with a target of 30, scoring 30 runs off the final ball is
            // WON.
            mCutSceneList.Add(CutSceneType.Batsman_Win_Reaction);
            mCutSceneList.Add(CutSceneType.Fielder_Lose_Exit);
            mGameResult = GameResult.WON;
        }
        else if (aDeliveryCnt == mCurrGameDecisionParameters._ValidBallCnt)
        {
            // Running out of deliveries is checked before the last wicket. Example with a target
            // of 30: 29 runs is a TIE and 25 runs is LOST, and neither gets the revive offer.
            mIsGameOverWithoutLoosingWicket = true;
            if (mCurrGameDecisionParameters._TotalRun == aTargetScore - 1)
            {
                mCutSceneList.Add(CutSceneType.Batsman_Lose_Reaction);
                mGameResult = GameResult.TIE;
            }
            else
            {
                mCutSceneList.Add(CutSceneType.Fielder_Match_Win_Reaction);
                mCutSceneList.Add(CutSceneType.Batsman_Lose_Exit);
                mGameResult = GameResult.LOST;
            }
        }
        else if (mCurrGameDecisionParameters._IsLastWicket == true)
        {
            // Only the last wicket can be revived.
            mIsReviveFeatureOn = true;
            mCutSceneList.Add(CutSceneType.Fielder_Match_Win_Reaction);
            mCutSceneList.Add(CutSceneType.Batsman_Lose_Exit);
            mGameResult = GameResult.LOST;
        }
        else
        {
            // Only when no result has been reached do the over, wicket and milestone checks run,
            // and several of them can queue cut scenes for the same ball.
            if (mCurrGameDecisionParameters._IsOverFinished)
            {
                mIsNewBowlerRequired = true;

            }
            if (mCurrGameDecisionParameters._IsWicket)
            {
                // The striker's IsOut picks which batsman's sequence is queued; any other wicket
                // is taken as the non-striker's.
                if (mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.IsOut)
                {
                    mCutSceneList.Add(CutSceneType.Striker_Back_To_Pavilion);
                    mCutSceneList.Add(CutSceneType.FilerderCelebration);
                    mCutSceneList.Add(CutSceneType.Striker_Entry_To_Ground);
                }
                else
                {
                    mCutSceneList.Add(CutSceneType.Nonstriker_Back_To_Pavilion);
                    mCutSceneList.Add(CutSceneType.FilerderCelebration);
                    mCutSceneList.Add(CutSceneType.Nonstriker_Entry_Into_Ground);
                }
                mIsNewBatsmanRequired = true;
            }

            // Integer division by 50 counts completed fifties. Going from 48 to 52 gives 0 to 1
            // and from 98 to 104 gives 1 to 2, so both queue the celebration, while 52 to 58 does
            // not.
            if ((mStrikerRunBeforeScoreCalculation / 50) < (mStrikerRunAfterScoreCalculation / 50))
            {
                mCutSceneList.Add(CutSceneType.Batsman_50_100_Celebration);
            }
            else
            {
                // A six only gets its boundary celebration when no fifty milestone was crossed on
                // the same ball.
                if (mCurrGameDecisionParameters._IsSix)
                {
                    mCutSceneList.Add(CutSceneType.Batsman_Celebration_Boundary);
                }
            }
        }


    }
    #endregion

}
