/*
 * Decides what happens after each delivery in legendary mode. Entry reads the striker's run total
 * (plus _TelreliaStartScore) just before and just after the score-card update. ApplyGameRule then
 * turns the score card's rule data into win, loss or continue flags, and Entry routes to a revive
 * prompt, an action replay, the next delivery or the game-over state. While a revive is pending
 * the state stays put until Revive or CancelRevive is called; Revive restores the saved ball list
 * without the losing ball and restarts through Replay. Update detects the end of a replay by
 * polling the core engine, and Exit loads a new bowler when an over has just finished.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State apply game rule.
/// </summary>
public class StateApplyGameRule : IState ,ICutsceneHandler
{
	private int mStateId;
	private GamePlayLegendaryMode mGamePlayScriptRef;
	/// <summary>
	/// Outcome flags written by ApplyGameRule on each Entry; Entry, the replay and cutscene
	/// callbacks, CancelRevive and GameOver read them to choose the next state.
	/// </summary>
	private bool mIsGameOver;
	private bool mIsGameWon;
	private bool mIsInActionReplay;
	private bool mIsInWaitForRevive;
	private bool mIsCutScenePlaying;
	/// <summary>
	/// True when the balls ran out with the target unreached and no wicket lost; it skips the
	/// revive offer and gives the "No delivery left" reason.
	/// </summary>
	private bool mIsGameOverWithoutLoosingWicket;
	private bool mIsReviveCancled;
	/// <summary>
	/// Set when the score card reports a finished over; Exit acts on it by loading the next bowler
	/// as this state is left.
	/// </summary>
	private bool mIsNewBowlerRequired;

	/// <summary>
	/// Milestone flags that ApplyGameRule sets but does not clear; the fifty and hundred flags are
	/// cleared only when CheckForFiftyPlusEvents broadcasts their event, so a pending one carries
	/// over to later deliveries.
	/// </summary>
	private bool mIsFiftyRunEventTriggered;
	private bool mIsHundredRunEventTriggered;
	private bool mIsBatsmanPraiseEventTriggered;

	/// <summary>
	/// The striker's runs plus _TelreliaStartScore, read on either side of UpdateScore in Entry;
	/// the difference is what this delivery added to that total.
	/// </summary>
	private int mStrikerRunBeforeScoreCalculation;
	private int mStrikerRunAfterScoreCalculation;

	/// <summary>
	/// Copy of the saved ball list minus its last entry, taken when the match ends; Revive writes
	/// it back so the losing delivery is dropped, and CancelRevive discards it.
	/// </summary>
	private List<ScoreCard.BallResultData> _LastSavedProgression = new List<ScoreCard.BallResultData>();

	private List<CutSceneType> mCutSceneList = new List<CutSceneType>();

	#region Private Methods

	private StateApplyGameRule ()
	{

	}

	#endregion Private Methods

	#region Public Constructors

	/// <summary>
	/// The cast throws InvalidCastException unless the game-play object is a GamePlayLegendaryMode.
	/// </summary>
	public StateApplyGameRule(int aStateId, IGamePlay aGamePlayScriptRef)
	{
		this.mStateId = aStateId;
		this.mGamePlayScriptRef = (GamePlayLegendaryMode)aGamePlayScriptRef;
	}

	#endregion Public Constructors

	#region Public Methods

	public void Entry()
	{
		this.mIsInActionReplay = false;

		// Reading the total before and after UpdateScore lets ApplyGameRule detect a fifty or
		// hundred crossed on this delivery.
		mStrikerRunBeforeScoreCalculation = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.Run +
			mGamePlayScriptRef.pLegendaryMatchData._TelreliaStartScore;

		this.mGamePlayScriptRef.pScoreCardData.UpdateScore();

		mStrikerRunAfterScoreCalculation = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.Run +
			mGamePlayScriptRef.pLegendaryMatchData._TelreliaStartScore;

		this.ApplyGameRule(mGamePlayScriptRef.pScoreCardData.GetGameRuleStruct());

		if (mIsGameOver)
		{
			mGamePlayScriptRef.pResult = mIsGameWon ? GameResult.WON : GameResult.LOST;

			_LastSavedProgression.Clear ();
			// Copies every saved ball but the last: with 10 saved balls, entries 0 to 8 are kept;
			// with none, the loop does not run.
			for (int i = 0; i < mGamePlayScriptRef.pScoreCardData.pSavedBallList.Count - 1; i++) {
				_LastSavedProgression.Add(mGamePlayScriptRef.pScoreCardData.pSavedBallList[i]);
			}

			mGamePlayScriptRef.DeleteSavedMatch ();
		}

		this.mCutSceneList.Clear ();

		// A revive is offered only for a loss by dismissal while the revive count is below
		// _MaxReviveCnt, e.g. max 2 with 1 used; returning here leaves the state waiting for
		// Revive or CancelRevive.
		if (mIsGameOver && !mIsGameWon && !mIsGameOverWithoutLoosingWicket) {
			if (mGamePlayScriptRef._MaxReviveCnt > ProfileManager.Instance.pUserData.pReviveCount) {
				mIsInWaitForRevive = true;
				this.mGamePlayScriptRef.BroadcastReviveTriggeredEvent ();
				return;
			}
		}

		// Routing order is cutscene, then action replay if the core has one on, then the next
		// delivery, else game over; cbCutSceneOver, ActionReplayOver and CancelRevive repeat the
		// later steps of this chain.
		if (this.mCutSceneList.Count != 0) {
			this.PlayCutScene (mCutSceneList.ToArray ());
		} else if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn()) {
			this.PlayActionReplay();
		} else if (!mIsGameOver) {
			this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		} else {
			GameOver(mIsGameWon ? GameResult.WON : GameResult.LOST);
		}

	}

	public void Exit()
	{
		// Resets the core only if it is still in user control, and loads the next bowler only
		// after a delivery that finished an over.
		if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) {
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame (true);
		}

		if (this.mIsNewBowlerRequired) {
			this.mGamePlayScriptRef.LoadNextBowler ();
		}
	}

	public void Update()
	{
		// After the replay starts, one update that sees WAITFORSTARTBOWLING is skipped before the
		// replay is treated as over. mSkipUpdateCnt is set to 1 in PlayActionReplay.
		if (mIsInActionReplay) {
			if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE()
				== CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) {
				if (this.mSkipUpdateCnt == 0) {
					this.ActionReplayOver();
				}
				if (mSkipUpdateCnt > 0) {
					mSkipUpdateCnt--;
				}
			}
		}
	}

	#endregion Public Methods

	#region Public Properties

	public int pStateId
	{
		get { return mStateId; }
	}

	#endregion Public Properties

	/// <summary>
	/// Starts no playback itself. When the match is over it hands user control to the core, and it
	/// marks a cutscene as running until cbCutSceneOver clears the flag.
	/// </summary>
	public void PlayCutScene(CutSceneType[] type_)
	{
		if (mIsGameOver) {
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.setUserControlStatus(true);
		}
		this.mIsCutScenePlaying = true;
	}

	/* callback to cutscene complete delegate. */
	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_ ) {
	}

	/// <summary>
	/// Puts the characters back on the ground and resets the core. It then routes to a replay, the
	/// next delivery or game over, in the same order Entry uses.
	/// </summary>
	public void cbCutSceneOver()
	{
		this.mIsCutScenePlaying = false;
		this.mGamePlayScriptRef.SetAllCharcterPosOnGround();
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);

		if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn())
		{
			this.PlayActionReplay();
		}
		else if (!mIsGameOver)
		{
			this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
		else
		{
			GameOver(mIsGameWon ? GameResult.WON : GameResult.LOST);
		}

	}
	/* callback to cutscene complete delegate... - END */

	public void PlayActionReplay()
	{
		// Batting is reset and start-bowling is set so the core runs the replay; Update then calls
		// ActionReplayOver once the core is back at WAITFORSTARTBOWLING.
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(true);
		this.mIsInActionReplay = true;
		this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY);
		mSkipUpdateCnt = 1;
	}

	/// <summary>
	/// Number of WAITFORSTARTBOWLING updates that Update still skips; it stops at zero.
	/// </summary>
	private int mSkipUpdateCnt = 0;

	public void ActionReplayOver()
	{
		this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER);
		this.mIsInActionReplay = false;
		if (!mIsGameOver)
		{
			this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
		else
		{
			GameOver(mIsGameWon ? GameResult.WON : GameResult.LOST);
		}
	}

	/// <summary>
	/// Counts the revive in the profile, restores and saves the ball list kept at game over, and
	/// resets the core if it still has user control. It then handles any replay skip and restarts
	/// play through Replay.
	/// </summary>
	public void Revive()
	{
		Debug.Log ("<color=red>On Revive </color>");
		mIsInWaitForRevive = false;

		if (this.mCutSceneList.Count != 0) {
			this.mCutSceneList.Clear ();
		}

		ProfileManager.Instance.AddReviveCount (1);

		mGamePlayScriptRef.pScoreCardData.pSavedBallList.Clear ();
		for(int i = 0; i < _LastSavedProgression.Count; i++)
		{
			mGamePlayScriptRef.pScoreCardData.pSavedBallList.Add (_LastSavedProgression [i]);
		}
		mGamePlayScriptRef.SaveMatch ();

		if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn()) 
		{
			Debug.Log ("On Reply Skip");
		}

		if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getUserControlStatus()) 
		{
			Debug.Log ("On Cutscene Skip");
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
		}

		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();

		this.mGamePlayScriptRef.Replay ();
	}

	public void CancelRevive()
	{
		// Marking the revive as cancelled makes GameOver report "Give up"; ApplyGameRule clears
		// the mark on the next delivery.
		mIsReviveCancled = true;
		mIsInWaitForRevive = false;
		_LastSavedProgression.Clear ();
		if (this.mCutSceneList.Count != 0) {
			this.PlayCutScene (mCutSceneList.ToArray ());
		} else if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn()) {
			this.PlayActionReplay();
		} else if (!mIsGameOver) {
			this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		} else {
			GameOver(mIsGameWon ? GameResult.WON : GameResult.LOST);
		}
	}

	public void GameOver(GameResult aGameResult)
	{
		// Lose reasons are tried in order: balls ran out without a wicket, revive cancelled, no
		// revives left. A won match gets no reason here.
		if (!mIsGameWon) {
			if (mIsGameOverWithoutLoosingWicket) {
				mGamePlayScriptRef.pLoseReason = "No delivery left";
			} else if (mIsReviveCancled) {
				mGamePlayScriptRef.pLoseReason = "Give up";
			} else if (mGamePlayScriptRef._MaxReviveCnt <= ProfileManager.Instance.pUserData.pReviveCount) {
				mGamePlayScriptRef.pLoseReason = "No revive left";
			}
		}

		mGamePlayScriptRef.pResult = aGameResult;
		this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GAME_OVER);
	}


	/// <summary>
	/// Rules are checked in order and the first match returns: target reached within the ball limit
	/// wins; all balls faced, not out and short loses without a wicket; out and short loses; out
	/// with the target reached wins; last wicket and short loses. E.g. target 30 with 30 runs on
	/// ball 12 of 12 wins by the first rule.
	/// </summary>
	public void ApplyGameRule( GameRuleStruct  mCurrGameDecisionParameters)
	{
		// All outcome flags and the cutscene list are reset first, so each delivery is judged
		// afresh.
		mIsReviveCancled = false;
		mIsGameOverWithoutLoosingWicket = false;
		mIsGameOver = false;
		mIsGameWon = false;
		mIsNewBowlerRequired = false;
		this.mCutSceneList.Clear();

		int targetScore = this.mGamePlayScriptRef.pLegendaryMatchData._TargetScore;
		int maxBallCount = this.mGamePlayScriptRef.pLegendaryMatchData._BallsToPlay;

		if (mCurrGameDecisionParameters._TelreliaRun >= targetScore && mCurrGameDecisionParameters._TelreliaBowlFaced <= maxBallCount )
		{
			mIsGameOver = true;
			mIsGameWon = true;
			return;
		}

		if (!mCurrGameDecisionParameters._IsTelreliaOut && (mCurrGameDecisionParameters._TelreliaRun < targetScore)
			&& mCurrGameDecisionParameters._TelreliaBowlFaced == maxBallCount)
		{
			mIsGameOver = true;
			mIsGameWon = false;
			mIsGameOverWithoutLoosingWicket = true;
			return;
		}

		if(mCurrGameDecisionParameters._IsTelreliaOut && (mCurrGameDecisionParameters._TelreliaRun < targetScore) )
		{
			mIsGameOver = true;
			mIsGameWon = false;
			mIsGameOverWithoutLoosingWicket = false;
			return;
		}
		if(mCurrGameDecisionParameters._IsTelreliaOut && (mCurrGameDecisionParameters._TelreliaRun >= targetScore) )
		{
			mIsGameOver = true;
			mIsGameWon = true;
			return;
		}
		if(mCurrGameDecisionParameters._IsLastWicket && (mCurrGameDecisionParameters._TelreliaRun < targetScore))
		{
			mIsGameOver = true;
			mIsGameWon = false;
			mIsGameOverWithoutLoosingWicket = false;
			return;
		}
		// A wicket with _IsTelreliaOut false only resets the pitch when the core is in user
		// control, and returns before the over-finished and milestone checks.
		if (mCurrGameDecisionParameters._IsWicket && (!mCurrGameDecisionParameters._IsTelreliaOut))
		{
			//Need to reset the Pitch.
			if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) {
				this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame (true);
			}
			return;
		}

		if (mCurrGameDecisionParameters._IsOverFinished) {
			mIsNewBowlerRequired = true;
		}

		//broad cast 50; 100 for crowd chanting ;

		if(mStrikerRunBeforeScoreCalculation/50 < mStrikerRunAfterScoreCalculation/50)
		{
			// Integer division by 50 finds a crossed boundary: before 48 and after 52 give 0 and
			// 1. An after-total of 100 or more marks a hundred, otherwise a fifty, and either way
			// a praise.
			if(mStrikerRunAfterScoreCalculation >= 100)
			{
				mIsHundredRunEventTriggered = true;
			}
			else if(mStrikerRunAfterScoreCalculation >= 50)
			{
				mIsFiftyRunEventTriggered = true;	
			}
			mIsBatsmanPraiseEventTriggered = true;
		}

		CheckForFiftyPlusEvents();

		if (mCurrGameDecisionParameters._IsWicket) {
			this.mGamePlayScriptRef.LoadNextBatsMan();
		}
	}

	/// <summary>
	/// Handles one pending event per call: fifty first, then hundred, then praise. Fifty and
	/// hundred broadcast only once the before-total is already at the mark and the after-total
	/// above it, so going from 48 to 52 sets the flag and the broadcast comes on a later delivery,
	/// e.g. 52 to 53.
	/// </summary>
	private void CheckForFiftyPlusEvents()
	{
		if(mIsFiftyRunEventTriggered)
		{
			if (mStrikerRunBeforeScoreCalculation >= 50 && mStrikerRunAfterScoreCalculation > 50) {
				this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent (GamePlayEventBroadcasting.Event.RUN_FIFTY);
				mIsFiftyRunEventTriggered = false;
			}
		}
		else if(mIsHundredRunEventTriggered)
		{
			if (mStrikerRunBeforeScoreCalculation >= 100 && mStrikerRunAfterScoreCalculation > 100) {
				this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent (GamePlayEventBroadcasting.Event.RUN_CENTURY);
				mIsHundredRunEventTriggered = false;
			}
		}
		else if(mIsBatsmanPraiseEventTriggered)
		{
			//4 runs or above 
			if( (mStrikerRunAfterScoreCalculation - mStrikerRunBeforeScoreCalculation) >= 4)
			{
				// Range(0, 100) returns 0 to 99, so 61 to 99 pass: 39 chances in 100 for a
				// delivery that added 4 or more runs.
				int rand = UnityEngine.Random.Range(0, 100);
				//adding random factor.
				if(rand > 60)
				{
					this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent (GamePlayEventBroadcasting.Event.BATSMAN_PRAISE);
				}
			}
		}
	}
}
