/*
 * Applies the match rules after each season-mode delivery. Entry reads the striker's runs on both
 * sides of UpdateScore, then ApplyGameRule sets the result, queues cutscenes, flags a needed
 * bowler or batsman and decides whether to offer a revive. With a revive offered, the state waits
 * for Revive or CancelRevive; otherwise DoStuff runs. Cutscene ends then lead through batsman
 * selection, the scoreboard after a finished over, and the loading of the next bowler or batsman,
 * before STATE_GET_BOWLER_BATSMAN_READY or STATE_GAME_OVER. Exit loads any bowler or batsman still
 * flagged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SMStateApplyGameRule : IState
{
	//Private Parameter Deceleration
	private int mStateId;

	private GamePlaySeasonMode mGamePlayScriptRef;

	private GameResult mGameResult;

	private List <ScoreCard.BallResultData> _LastSavedProgression = new List<ScoreCard.BallResultData>();
	private List <CutSceneType> mCutSceneList = new List<CutSceneType>();

	bool mIsInActionReplay;

	bool mIsInWaitForRevive;

	bool mIsCutScenePlaying;

	bool mIsGameOverWithoutLoosingWicket;

	bool mIsReviveCancled;

	bool mIsNewBowlerRequired;

	bool mIsNewBatsmanRequired;

	bool mIsReviveFeatureOn;

	int mStrikerRunBeforeScoreCalculation;
	int mStrikerRunAfterScoreCalculation;

	bool mIsShowReviveOption;

	int mSkipUpdateCnt;

	private SMStateApplyGameRule ()
	{
		// this is just to block instantiation.
	}

	public SMStateApplyGameRule (int aStateId, IGamePlay aGamePlayScriptRef)
	{
		mStateId = aStateId;
		mGamePlayScriptRef = (GamePlaySeasonMode)aGamePlayScriptRef;
	}
		
	//Public Methods
	public void Entry ( )
	{
		CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;

		mIsInActionReplay = false;

		// The id is read once, and both score reads use it, so ApplyGameRule can compare the same
		// cricketer's runs before and after this delivery.
		int mStrikerId = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId;
		mStrikerRunBeforeScoreCalculation = mGamePlayScriptRef.pBattingLineup.GetBatsManScore(mStrikerId);
		mGamePlayScriptRef.pScoreCardData.UpdateScore();
		mStrikerRunAfterScoreCalculation = mGamePlayScriptRef.pBattingLineup.GetBatsManScore(mStrikerId);

		ApplyGameRule(mGamePlayScriptRef.pScoreCardData.GetGameRuleStruct());

		if(mIsShowReviveOption)
		{
			// The state stops here until Revive or CancelRevive is called; CancelRevive then
			// carries on through DoStuff.
			mIsInWaitForRevive = true;
			mGamePlayScriptRef.BroadcastReviveTriggeredEvent();
		}
		else
		{
			DoStuff();
		}
	}

	void DoStuff()
	{
		if(mGameResult != GameResult.IN_PROGRESS)
		{
			// For a finished match, the result is stored and the season data is updated when a
			// fixture index is stored. The saved match is then deleted.
			mGamePlayScriptRef.pResult = mGameResult;

			_LastSavedProgression.Clear();
			for (int index = 0; index < mGamePlayScriptRef.pScoreCardData.pSavedBallList.Count-1; index++) 
			{
				_LastSavedProgression.Add (mGamePlayScriptRef.pScoreCardData.pSavedBallList [index]);
			}
			// A fixture of the season (its index is still stored) counts its result there first.
			if(OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) > -1)
			{
				StaticGameData.Instance.GetSeasonModeData().UpdateAfterMatchResult(mGameResult == GameResult.WON, mGamePlayScriptRef.pScoreCardData);
			}
			mGamePlayScriptRef.DeleteSavedMatch();
		}
		// Precedence: queued cutscenes first, then an action replay, then the ready state while in
		// progress and no cutscene plays; anything else goes to GameOver.
		if(mCutSceneList.Count!=0)
		{
			PlayCutScene(mCutSceneList.ToArray());
		}
		else
		{
			if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn())
			{
				PlayActionReplay();
			}
			else if(!mGamePlayScriptRef._IsCutScenePlaying && mGameResult == GameResult.IN_PROGRESS)
			{
				ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
			}
			else
			{
				GameOver(mGameResult);
			}
		}
	}

	public void Exit ( )
	{
		// The engine is reset only under user control. Bowler and batsman loads still flagged
		// happen here; the receivers that already loaded them clear their flags first, so nothing
		// is loaded twice.
		if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
			mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);

		if(mIsNewBowlerRequired)
		{
			mGamePlayScriptRef.LoadNextBowler();
		}

		if(mIsNewBatsmanRequired)
		{
			mGamePlayScriptRef.LoadNextBatsMan();
		}
			
		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.GetCoreBatting().OnCutSceneFinished();
		CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
	}

	public void Update ( )
	{

		if(mIsInActionReplay)
		{
			if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING)
			{
				// While the match is in progress, one WAITFORSTARTBOWLING frame is skipped, using the
				// count of 1 set by PlayActionReplay. After a result, the replay ends on the first
				// such frame.
				if(mSkipUpdateCnt == 0 || (mGameResult != GameResult.IN_PROGRESS))
					ActionReplayOver();

                if (mSkipUpdateCnt > 0)
                    mSkipUpdateCnt--;
            }
		}
	}

	public int pStateId
	{
		get
		{
			return mStateId;
		}
	}

	public void PlayCutScene(CutSceneType[] _aArray)
	{
		// User control stays on for the cutscene; Revive reads this status to decide whether to
		// reset the engine.
		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.setUserControlStatus(true);
		mIsCutScenePlaying = true;
		mGamePlayScriptRef.pCutSceneManagerInstance.PlayInGameCutScene(mCutSceneList.ToArray());
	}

	public void cbCutSceneOver()
	{
		// While a batsman is needed, the cutscene end opens selection and returns before any
		// reset. LoadNextBatsman clears the flag and plays an entry cutscene, whose end comes back
		// here and takes the normal path.
		if(mIsNewBatsmanRequired)
		{
			mGamePlayScriptRef.TriggerBatsmanSelection(BatsmanSelectionOverReceiver);
			return;
		}

		mIsCutScenePlaying = false;

		mGamePlayScriptRef.SetAllCharcterPosOnGround();
		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);

		if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn())
		{
			PlayActionReplay();
		}
		else if(mGameResult == GameResult.IN_PROGRESS)
		{
			ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
		else
		{
			GameOver(mGameResult);
		}
	}

	void BatsmanSelectionOverReceiver()
	{
		// If the over also finished, the scoreboard comes first, and its receiver loads the bowler
		// and then the batsman.
		if(!mIsNewBowlerRequired)
		{
			LoadNextBatsman ();
		}
		else
		{
			mGamePlayScriptRef.TriggerScoreBoard(ScoreBoardViewOverReceiver);
		}
	}

	public void LoadNextBatsman ()
	{
		mCutSceneList.Clear ();
		// The striker's IsOut decides which end the new batsman enters at.
		if (mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.IsOut) 
		{
			mCutSceneList.Add (CutSceneType.Striker_Entry_To_Ground);
		}
		else
		{
			mCutSceneList.Add (CutSceneType.Nonstriker_Entry_Into_Ground);
		}
		mIsNewBatsmanRequired = false;
		mGamePlayScriptRef.LoadNextBatsMan ();
		GamePlayBase.InvokeBatsManOutTriggerCallBack (mGamePlayScriptRef.pScoreCardData);
		PlayCutScene (mCutSceneList.ToArray ());
	}

	public void ChangeState(GamePlayState aState)
	{
		// Every move forward passes here, so a finished over always shows the scoreboard and loads
		// the next bowler first. ScoreBoardViewOverReceiver clears the flag before calling back
		// in, so the second call changes state. The flag is set only when the match stays in
		// progress.
		if (mIsNewBowlerRequired)
		{
			mGamePlayScriptRef.TriggerScoreBoard (ScoreBoardViewOverReceiver);
		}
		else 
		{
			mGamePlayScriptRef.ChangeState(aState);
		}
	}

	public void ScoreBoardViewOverReceiver ()
	{
		mIsNewBowlerRequired = false;
		mGamePlayScriptRef.LoadNextBowler ();
		if (mIsNewBatsmanRequired) 
		{
			LoadNextBatsman();
		}
		else
		{
			ChangeState (GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
	}

	public void PlayActionReplay()
	{
		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(true);
		mIsInActionReplay = true;
		mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY);
		// One count is set, so Update lets one WAITFORSTARTBOWLING frame pass before the replay
		// ends.
		mSkipUpdateCnt = 1;
	}

	public void ActionReplayOver()
	{
		mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.GAME_IN_ACTION_REPLY_OVER);
		mIsInActionReplay = false;

		if (mGameResult == GameResult.IN_PROGRESS) 
		{
			ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
		else
		{
			GameOver(mGameResult);
		}
	}

	public void Revive()
	{
		Debug.Log ("<color=red> On Revive </color>");

		// Revive drops the pending loads and queued cutscenes, unhooks the callbacks and replays
		// the delivery. It then counts the revive in the total and for the last out cricketer.
		mIsShowReviveOption = false;
		mIsInWaitForRevive = false;

		mIsNewBatsmanRequired = false;
		mIsNewBowlerRequired = false;

		if(mCutSceneList.Count!=0)
		{
			mCutSceneList.Clear();
		}

		if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_IsReplayOn())
		{
			Debug.LogError("On Reply Skip");
		}

		if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getUserControlStatus())
		{
			Debug.LogError("On Cutscene Skip");
			mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
		}

		mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();

		mGamePlayScriptRef.UnregisgerBatsmanSelectionOver(BatsmanSelectionOverReceiver);
		CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;

		mGamePlayScriptRef.Replay();

		SeasonModeReviveData mSeasonModeReviveData = StaticGameData.Instance.GetSeasonModeData().GetSeasonModeReviveData();
		mSeasonModeReviveData._TotaoReviveCount++;
		// CheckForRevivePopUP has already added a first-time cricketer with count 0, so the first
		// revive usually lands here and raises it to 1.
		if(mSeasonModeReviveData._SingleCricketerId.Contains(mGamePlayScriptRef.mLastOutCricketerId))
		{
			int index = mSeasonModeReviveData._SingleCricketerId.IndexOf(mGamePlayScriptRef.mLastOutCricketerId);
			mSeasonModeReviveData._SingleCricketerReviveCount[index]++;
		}
		else
		{
			mSeasonModeReviveData._SingleCricketerId.Add(mGamePlayScriptRef.mLastOutCricketerId);
			mSeasonModeReviveData._SingleCricketerReviveCount.Add(1);
		}
		StaticGameData.Instance.GetSeasonModeData().SaveSeasonModeReviveData(mSeasonModeReviveData);
	}

	public void CancelRevive()
	{
		mIsShowReviveOption = false;
		mIsReviveCancled = true;
		mIsInWaitForRevive = false;

		DoStuff();
	}

	public void GameOver(GameResult aGameResult)
	{
		if(aGameResult == GameResult.LOST)
		{
			// The ball-limit branch of ApplyGameRule sets this flag; a loss on the last wicket
			// leaves it false.
			if(mIsGameOverWithoutLoosingWicket)
			{
				mGamePlayScriptRef.pLoseReason = "No delivery left";
			}
			else
			{
				mGamePlayScriptRef.pLoseReason = "No wicket left";
			}
		}
			
		mGamePlayScriptRef.pResult = aGameResult;

		ChangeState(GamePlayState.STATE_GAME_OVER);
	}

	void CheckForRevivePopUP()
	{

		mIsShowReviveOption = false;

		SeasonModeData mSeasonModeData = StaticGameData.Instance.GetSeasonModeData();
		SeasonModeReviveData mSeasonModeReviveData = mSeasonModeData.GetSeasonModeReviveData();
		int mMatchIndex = ((QuickPlayModeMatchData)ProfileManager.Instance.GetCurrPlayingMatchData())._MatchIndexInFixture;

		// A revive is offered only while the total revives stay below the number of currency costs
		// for this fixture, and the cricketer's own revives stay below
		// MaxReviveForSingleCricketer. Example: 3 costs, total 2, cricketer count 0, max 1, so a
		// revive is offered.
		if(mSeasonModeReviveData._TotaoReviveCount < mSeasonModeData.FixtureDetails[mMatchIndex].GetReviveRequiredCurrencyCount().Length)
		{
			if(mSeasonModeReviveData._SingleCricketerId.Contains(mGamePlayScriptRef.mLastOutCricketerId))
			{
				int index = mSeasonModeReviveData._SingleCricketerId.IndexOf(mGamePlayScriptRef.mLastOutCricketerId);
				int _SingleCricketerReviveCount = mSeasonModeReviveData._SingleCricketerReviveCount[index];

				if(_SingleCricketerReviveCount < mSeasonModeData.MaxReviveForSingleCricketer)
				{
					mIsShowReviveOption = true;
				}
			}
			else
			{
				// A cricketer out for the first time is added with count 0, so Revive can find and
				// raise the entry.
				mSeasonModeReviveData._SingleCricketerId.Add(mGamePlayScriptRef.mLastOutCricketerId);
				mSeasonModeReviveData._SingleCricketerReviveCount.Add(0);

				if(mSeasonModeData.MaxReviveForSingleCricketer > 0)
				{
					mIsShowReviveOption = true;
				}
			}
		}
	}

	public void ApplyGameRule(GameRuleStruct mCurrGameDecisionParameters)
	{
		// Per-delivery outputs start over here. mIsShowReviveOption is cleared only by
		// CheckForRevivePopUP, Revive, CancelRevive and the win check at the end.
		mGameResult = GameResult.IN_PROGRESS;
		mIsReviveCancled = false;
		mIsGameOverWithoutLoosingWicket = false;
		mIsNewBowlerRequired = false;
		mIsNewBatsmanRequired = false;
		mCutSceneList.Clear ();

		//Important keep this in start of method as at the end this value will get changed.
		if(mCurrGameDecisionParameters._IsWicket)
		{
			if(mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.IsOut)
			{
				mGamePlayScriptRef.mLastOutCricketerId = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId;
			}
			else
			{
				mGamePlayScriptRef.mLastOutCricketerId = mGamePlayScriptRef.pBattingLineup._BatsManNonStrike.AssignedCricketer._CricketerId;
			}
			// A revive is offered only while the feature is on, as in the event mode.
			if(mIsReviveFeatureOn)
			{
				CheckForRevivePopUP();
			}
		}

		int aTargetScore = ProfileManager.Instance.GetCurrPlayingMatchData()._TargetScore;
		int aBallsToPlay = ProfileManager.Instance.GetCurrPlayingMatchData()._BallsToPlay;

		// The target is checked before the ball limit and the last wicket. Target 50 with 12
		// balls: 50 runs on any ball wins; on ball 12, 49 runs ties and 45 loses.
		if((int)mCurrGameDecisionParameters._TotalRun >= aTargetScore)
		{
			mCutSceneList.Add (CutSceneType.Batsman_Win_Reaction);
			mCutSceneList.Add (CutSceneType.Fielder_Lose_Exit);
			mGameResult = GameResult.WON;
		}
		else if(aBallsToPlay == (int)mCurrGameDecisionParameters._ValidBallCnt)
		{
			if((int)mCurrGameDecisionParameters._TotalRun == aTargetScore - 1)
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
			mIsGameOverWithoutLoosingWicket = true;
		}
		else if((bool)mCurrGameDecisionParameters._IsLastWicket)
		{
			mCutSceneList.Add(CutSceneType.Fielder_Match_Win_Reaction);
			mCutSceneList.Add(CutSceneType.Batsman_Lose_Exit);
			mGameResult = GameResult.LOST;
		}
		else
		{
			if((bool)mCurrGameDecisionParameters._IsOverFinished)
			{
				mIsNewBowlerRequired = true;
			}

			if((bool)mCurrGameDecisionParameters._IsWicket)
			{
				if(mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.IsOut)
				{
					mCutSceneList.Add (CutSceneType.Striker_Back_To_Pavilion);
					mCutSceneList.Add (CutSceneType.FilerderCelebration);
				}
				else
				{
					mCutSceneList.Add (CutSceneType.Nonstriker_Back_To_Pavilion);
					mCutSceneList.Add (CutSceneType.FilerderCelebration);
				}

				mIsNewBatsmanRequired = true;
			}
			// Integer division finds a crossed multiple of 50. Going from 48 to 52 gives 0 < 1 and
			// plays the 50/100 celebration; the six celebration plays only when no milestone was
			// reached.
			if(mStrikerRunBeforeScoreCalculation / 50 < mStrikerRunAfterScoreCalculation / 50)
			{
				mCutSceneList.Add(CutSceneType.Batsman_50_100_Celebration);
			}
			else if((bool)mCurrGameDecisionParameters._IsSix)
			{
				mCutSceneList.Add (CutSceneType.Batsman_Celebration_Boundary);
			}
		}

		// A revive is never offered once the match is won.
		if(mIsShowReviveOption && mGameResult == GameResult.WON)
		{
			mIsShowReviveOption = false;
		}
	}
}
