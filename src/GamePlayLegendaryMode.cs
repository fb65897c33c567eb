/*
 * Runs a legendary-mode match, a fixed 50-over innings that starts from a scripted score, wicket
 * count and first bowler. Awake registers either the normal match states or, while the legendary
 * tutorial is unfinished, the tutorial states. LoadGame waits for static data, builds the lineups,
 * applies the scripted start through InitMatchScore and loads the hero and team models. It binds
 * those models to the core engine but does not start the match. StartLegenderyGame moves the
 * manager to RUNNING. Played balls are saved through FileManager, tagged with a PlayerPrefsPlus
 * match ID, on disable and on app pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The legendary-mode variant of GamePlayBase, with tutorial-dependent states, a scripted start and
/// a delivery choice that avoids wides.
/// </summary>
public class GamePlayLegendaryMode : GamePlayBase 
{
	/// <summary>
	/// Set in LoadGame by casting pCurrMatchData, and null before that. The cast throws if the
	/// match data is of another type.
	/// </summary>
	private LegendaryModeMatchData mLegendaryMatchData;
	public LegendaryModeMatchData pLegendaryMatchData{ get { return mLegendaryMatchData; } }
	ss.UiGame mUIGame;

	private int mWideCount;
	string[] mBallArray;
	public bool _IsPlayingFirstTime = true;
	public int _MaxReviveCnt = 3;

	/// <summary>
	/// The FTUE check is read once, here. The tutorial set registers no rule, initiate or game-over
	/// state, so Revive's STATE_APPLY_GAME_RULE check never passes during the tutorial.
	/// </summary>
	public void Awake()
	{
		mGameMode = GameMode.LEGEND;
	
		this.mStateController = new StateController();
		if( true == ProfileManager.Instance.IsLegendaryFtueCompleted() )
		{
			this.mStateController.RegisterState(new StateInitiateGame((int)GamePlayState.STATE_INITATE_GAME,this));
			this.mStateController.RegisterState(new StateEmpty((int)GamePlayState.STATE_IDLE));
			this.mStateController.RegisterState(new StateGetBowlerAndBatsmanReady( (int)GamePlayState.STATE_GET_BOWLER_BATSMAN_READY,this));
			this.mStateController.RegisterState(new StateWaitForInput( (int)GamePlayState.STATE_WAIT_FOR_USER_INPUT,this));
			this.mStateController.RegisterState(new StateInCoreLoop( (int)GamePlayState.STATE_IN_CORE_LOOP,this));
			this.mStateController.RegisterState(new StateApplyGameRule( (int)GamePlayState.STATE_APPLY_GAME_RULE,this));		
			this.mStateController.RegisterState(new StateGameOver( (int)GamePlayState.STATE_GAME_OVER,this));
			//For cutscene
			this.mStateController.RegisterState(new StateThirdUmpireDigitalScreen( (int)GamePlayState.STATE_THIRD_UMPIRE_DISPLAY,this));
		}
		else
		{
			this.mStateController.RegisterState(new StateGetBowlerAndBatsmanReady( (int)GamePlayState.STATE_GET_BOWLER_BATSMAN_READY,this));
			// During the tutorial, user input waits in an empty state.
			this.mStateController.RegisterState(new StateEmpty( (int)GamePlayState.STATE_WAIT_FOR_USER_INPUT));
			this.mStateController.RegisterState(new StateFtueInCoreloopFirstBall( (int)GamePlayState.STATE_FTUE_IN_CORE_LOOP_FIRST_BALL,this));
			this.mStateController.RegisterState(new StateFtueInCoreLoopSecondBall( (int)GamePlayState.STATE_FTUE_IN_CORE_LOOP_SECOND_BALL,this));
			this.mStateController.RegisterState(new StateFtueIngameFinished( (int)GamePlayState.STATE_FTUE_INGAME_FINISHED,this));
			this.mStateController.RegisterState(new StateFtueIngameIntro( (int)GamePlayState.STATE_FTUE_INGAME_INTRO,this));
			this.mStateController.RegisterState(new StateFtueFinalCenematic( (int)GamePlayState.STATE_FTUE_FINAL_CENEMATICS,this));
		}

		QualitySettingHandler.OnQualityUpdated += QualitySettingHandler_OnQualityUpdated;
	}

	public void Start()
	{
		StartCoroutine( LoadGame() );
		
		// Looks up the general ss.UiGame HUD under the parent, not the event HUD.
		mUIGame = transform.parent.GetComponentInChildren<ss.UiGame>();
	}

	/// <summary>
	/// Shows the hideGameHUD.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public override void ShowHUD(bool show)
	{
		// Does nothing when Start found no HUD.
		if( null != mUIGame )
		{
			if(show)
			{
				mUIGame.ShowHUD();
			}
			else
			{
				mUIGame.HideHUD();
			}
		}
	}

	public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
	{
		ShowHUD(false);
	}

	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_)
	{
	}

	public void cbCutSceneOver()
	{
		// Only restores the HUD; the core batting logic is not notified here.
		ShowHUD(true);
	}

	void OnEnable()
	{
		if(null == mGameManagerRef)
		{
			mGameManagerRef = this.GetComponent<GameManager>();
		}

		GameManager.RegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
		mStateController.RegisterCallBack(StateChangeReceiver);

		// The app-pause subscription adds a second save point besides OnDisable.
		InterruptHandler.OnApplicationPauseEvent += OnAppPauseOrResumeByUser;
	}

	void OnDisable()
	{
		GameManager.UnRegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
		mStateController.UnRegisterCallBack(StateChangeReceiver);
		
		InterruptHandler.OnApplicationPauseEvent -= OnAppPauseOrResumeByUser;

		// Saves only after a scorecard exists and while the match is still in progress.
		if( null != mScoreCard && GameResult.IN_PROGRESS == mGameResult )
		{
			SaveMatch();
		}
	}
	
	void OnAppPauseOrResumeByUser(bool aIsPause)
	{
		// Saves on pause only, never on resume, with the same guards as OnDisable.
		if(aIsPause == true && null != mScoreCard && GameResult.IN_PROGRESS == mGameResult )
		{
			SaveMatch();
		}
	}

	public void Update()
	{
		if( true == mStateController.Update() )
		{
			mGameManagerRef.pGamePlayEventBroadCasting.GamePlayEventUpdate();
		}
	}

	public void OnApplicationPause(bool pause)
	{
	}

	void GameStateChangeReceiver(GameManagerStates aGameState)
	{
		switch(aGameState)
		{
		case GameManagerStates.LOADING:
			break;
			
		case GameManagerStates.RUNNING:
			mStateController.Start();
			break;
			
		case GameManagerStates.PAUSE:
			// The state controller is told to stop updating the substate.
			mStateController.Stop();			
			break;
		
		case GameManagerStates.OVER:
			// The state controller is told to stop updating the substate.
			mStateController.Stop();
			
			break;
		}
	}

	/// <summary>
	/// Initializes the match.
	/// InningData List.
	/// </summary>
	public void InitMatchScore()
	{
		// Needs mBattingLineup and mLegendaryMatchData, which LoadGame and Replay both set before
		// calling. The scripted balls, runs and wickets are copied onto a fresh legendary
		// scorecard.
		mScoreCard = new ScorecardLegendaryMode(this);

		mScoreCard.pScore.Ball = mLegendaryMatchData._BallsPlayed;
		mScoreCard.pScore.Run = mLegendaryMatchData._MatchStartScore;
		mScoreCard.pScore.Wicket = mLegendaryMatchData._WicketGone;

		// Since the game begins with a new batsmen, and matchstartscore has its wikcet lost,
		// we just increase the batsmen by the value of matchStart._WicketGone times

		for(int aIndex =0; aIndex < mScoreCard.pScore.Wicket ; aIndex ++ )
		{
			// Each scripted wicket marks the striker out and advances the lineup. Example:
			// _WicketGone 3 leaves the fourth batsman on strike.
			mBattingLineup._BatsManOnStrike.IsOut = true;
			this.mBattingLineup.GetNextBatsman();
		}

		// Resumes only when the tutorial is done and the stored ID equals this match's ID exactly,
		// by ordinal comparison.
		if( true == ProfileManager.Instance.IsLegendaryFtueCompleted() && 
			0 == string.CompareOrdinal( PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID" , string.Empty ),GetUniqueMatchID()) )
		{
			//+ Game was in progress for this match , resume save data.!
			mScoreCard.ResumeSavedMatch( GameMode.LEGEND, FileManager.Instance.LoadData("KEY_LAST_SAVED_LEGEND_MATCH_DATA") as List<ScoreCard.BallResultData> );
		}
	}

	public override void SaveMatch()
	{
		// The data is written first, then the ID that says which match it belongs to. There is one
		// legendary save slot, so a new save replaces the old.
		FileManager.Instance.SaveData("KEY_LAST_SAVED_LEGEND_MATCH_DATA" , mScoreCard.pSavedBallList);
		PlayerPrefsPlus.SetString("KEY_LAST_SAVED_LEGEND_MATCH_ID" , GetUniqueMatchID() );
	}

	public override void DeleteSavedMatch()
	{
		// Only the ID key is removed and the in-memory list cleared. The stored data stays, but
		// without a matching ID InitMatchScore will not resume it.
		PlayerPrefsPlus.DeleteKey("KEY_LAST_SAVED_LEGEND_MATCH_ID");
		mScoreCard.ClearSavedBallList();
	}

	public void SetFirstBowler()
	{
		// A linear search that forces the first bowler whose id matches. With no match the lineup
		// is left as it was.
		for(int iCounter =0 ; iCounter < mBowlingLineup._ListBowler.Length; iCounter++)
		{
			if(mBowlingLineup._ListBowler[iCounter].AssignedCricketer._CricketerId == mLegendaryMatchData._FirstBowlerId)
			{
				mBowlingLineup.SetBowlerForcefully(iCounter);
				break;
			}
		}
	}

	/// <summary>
	/// Loads the game.
	/// </summary>
	protected IEnumerator LoadGame()
	{
        Debug.Log("LoadGame");

        if (!StaticGameData.Instance.FetchBallphysicsDataSuccess())
        {
			StaticGameData.Instance.FetchBallphysicsRelatedData();
		}

		if (!StaticGameData.Instance.FetchCharacterVariationDataSuccess()){
			StaticGameData.Instance.FetchCharacterVariationRelatedData();
		}

		yield return new WaitUntil(() => StaticGameData.Instance.FetchBallphysicsDataSuccess() == true );
		yield return new WaitUntil(() => StaticGameData.Instance.FetchCharacterVariationDataSuccess() == true );

		this.mLegendaryMatchData = (LegendaryModeMatchData)pCurrMatchData;
		//Ball Type from the match data. 0 -> Red, 1 -> White
		CinematicsBall.sBallType = (CinematicsBall.BALL_TYPE)(mLegendaryMatchData._WhiteBall?1:0);
		// Fixed at 50 overs, whatever the match data says.
		mTotalOvers = 50;
		mBattingTeam = this.mLegendaryMatchData.GetUserTeamInfo();
		mBowlingTeam = this.mLegendaryMatchData.GetOppoTeamInfo();
		mGameLoading = true;
		this.mBattingLineup = new BattingLineup( this,mBattingTeam);
		this.mBowlingLineup = new BowlingLineup( this,mBowlingTeam,mLegendaryMatchData._FirstBowlerId);
		// Must follow the lineup setup, because it advances the batting lineup past the scripted
		// wickets.
		InitMatchScore();
		mGameManagerRef.pCoreEngineRef.setWKId(this.mBowlingLineup.GetCurrWicketKeeperAbsoluteIndex());

		mCharacterLoader = FindObjectOfType<CharacterLoader>();

		mMatchYear = mLegendaryMatchData.GetMatchDateTimeObject().Year;

		if(mLegendaryMatchData._WhiteBall)
		{
			mGameManagerRef.SetWhiteball();
		}
		mGameManagerRef.InitCommentator(mTotalOvers,this.mLegendaryMatchData._TargetScore, mScoreCard);
		
		yield return new WaitUntil(() => CostumeLoader.Instance.IsProcessing == false);
		
		// The hero is loaded for the striker's team index as left by InitMatchScore, then the
		// bowling team and the rest of the batting team.
		yield return StartCoroutine( mCharacterLoader.LoadBattingHero(mBattingTeam,(int)mBattingLineup._BatsManOnStrike._IndexTeam, mLegendaryMatchData._WhichTelrelia ,this.mLegendaryMatchData.IsTestMatch()) );
		yield return StartCoroutine( mCharacterLoader.LoadBowlingTeam(mBowlingTeam) );
		yield return StartCoroutine( mCharacterLoader.LoadBattingTeam(mBattingTeam,(int)mBattingLineup._BatsManOnStrike._IndexTeam,mLegendaryMatchData._WhichTelrelia,this.mLegendaryMatchData.IsTestMatch()) );

		// Overwrites the striker's batting hand from the controller's flag, after the models are
		// loaded.
		if( true == ss.MainContoller.pInstance._LoadLefthanded )
		{
			mBattingLineup._BatsManOnStrike.AssignedCricketer._BattingHand = Cricketer.HAND.LEFT;
		} else
		{
			mBattingLineup._BatsManOnStrike.AssignedCricketer._BattingHand = Cricketer.HAND.RIGHT;
		}

		yield return new WaitForSeconds(2);
		
		mGameManagerRef.pCoreEngineRef.SetInitialWait(false);
		mGameManagerRef.pCoreEngineRef.setMultiplayerMode(false);
        mGameManagerRef.pCoreEngineRef.setLegendaryMode(true);

        // A fixed FAST, right-hand field is loaded here.
        GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPosition(FieldPresetData.BowlerType.FAST, FieldPresetData.Hand.RIGHT);
        mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
		mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
		// Animator playback is stopped rather than the animator disabled while each batsman, bat
		// collision and bat grid is initialised.
		for (int lCounter = 0; lCounter < mCharacterLoader.List_BatsmanGO.Length; lCounter++)
		{
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<Animator>().StopPlayback();
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<CricketCharacter>().Init(mGameManagerRef.pCoreEngineRef);
			BatGrid lBatGrid = mCharacterLoader.List_BatsmanGO[lCounter].GetComponentInChildren<BatGrid>();
			lBatGrid.transform.parent.GetComponent<batCollisionScript>().Init(mGameManagerRef.pCoreEngineRef);
			lBatGrid.PreCalculate();
		}

		mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO,mCharacterLoader.LegUmpireGO);
		mGameManagerRef.pCoreEngineRef.setFielderY(0.0f);

		mCutSceneManager = FindObjectOfType<CutSceneManager>();
		mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);

		mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);
		delaystarttimer = 0.0f;
		mGameOverFlag = false;
		mGameResult = GameResult.IN_PROGRESS;
		
		yield return new WaitForSeconds(2.0f);
		
		// Loading ends without a StartMatch call; the match waits for StartLegenderyGame.
		mGameLoading = false;
			
		GetComponent<CheckStatus>().SetDoneStatus();
		
		mGameManagerRef.BroadCastGameLoadSuccssEvent();

		// Playback is stopped again after the load-success broadcast.
		for (int lCounter = 0; lCounter < mCharacterLoader.List_BatsmanGO.Length; lCounter++)
		{
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<Animator>().StopPlayback();
		}

	}

	/// <summary>
	/// Rebuilds the lineups with the scripted first bowler and re-runs InitMatchScore. The scripted
	/// start is reapplied, and saved balls are resumed only if the stored ID still matches. Then
	/// the models are re-bound and the manager is forced back to RUNNING.
	/// </summary>
	public override void Replay()
	{
		mBattingLineup = new BattingLineup( this,mBattingTeam);
		mBowlingLineup = new BowlingLineup( this,mBowlingTeam, mLegendaryMatchData._FirstBowlerId);
		InitMatchScore();
		mGameManagerRef.InitCommentator(mTotalOvers,this.mLegendaryMatchData._TargetScore, mScoreCard);
		
		mGameManagerRef.pCoreEngineRef.setWKId(this.mBowlingLineup.GetCurrWicketKeeperAbsoluteIndex());

		mMatchYear = mLegendaryMatchData.GetMatchDateTimeObject().Year;
		
		delaystarttimer = 0.0f;
		mGameOverFlag = false;
		mGameResult = GameResult.IN_PROGRESS;
		
		mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
		mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
		mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO,mCharacterLoader.LegUmpireGO);
		mGameManagerRef.pCoreEngineRef.setFielderY(0.0f);
		
		mCutSceneManager = FindObjectOfType<CutSceneManager>();
		mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);
		mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);
		
		mGameOverFlag = false;
		
		mGetNext_BatsmanFlag = false;
		mGetNext_BowlerFlag = false;

		mGameManagerRef.ForceRestartState(GameManagerStates.RUNNING);
		mScoreCard.UpdateHud();
	}

	/// <summary>
	/// Calls DeleteSavedMatch before Replay, which removes the ID key. InitMatchScore inside Replay
	/// therefore starts from the scripted score with no resumed balls.
	/// </summary>
	public override void Restart()
	{
		ProfileManager.Instance.resetReviveCount();
		mGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
		mGameManagerRef.pCoreEngineRef.ResetGame(true);
		mGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
		DeleteSavedMatch();
		Replay();
		GamePlayBase.InvokeRestartTriggerCallBack();
	}
	
	public override void Revive()
	{	
		// Casts to the shared StateApplyGameRule, valid only while that state is current.
		if( GamePlayState.STATE_APPLY_GAME_RULE == pCurrGamePlayState )
		{
			((StateApplyGameRule)mStateController.GetCurrStateInfo()).Revive();
			GamePlayBase.InvokeReviveTrigger();
		}
	}

	public override void CancelRevive()
	{
		if( GamePlayState.STATE_APPLY_GAME_RULE == pCurrGamePlayState )
		{
			((StateApplyGameRule)mStateController.GetCurrStateInfo()).CancelRevive();
		}
	}

	public void StateChangeReceiver(int aState)
	{
		mCurrGamePlayState = (GamePlayState) aState;
		GamePlayBase.InvokeStateChangeTrigger(mCurrGamePlayState);
	}

	/// <summary>
	/// Picks a delivery from the current bowler's list. When the over already has a wide it first
	/// redraws wide names, up to four times. Any wide pick left after that is replaced regardless
	/// of the wide count.
	/// </summary>
	public override string GetDelivery()
	{
		mBallArray =  mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].AssignedCricketer.GetLegendaryBowlingDeliveryList();

		int mDeliveryArrayCount =  mBallArray.Length;
		int ballLength = pScoreCardData.pScore.OverDataList[pScoreCardData.pScore.OverDataList.Count  -1]._ListBall.Count;
	
		Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^"+ballLength+"^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
		if(ballLength == 0)
		{
			mWideCount = 0;
		}

		if(mWideCount <=0)
		{
			for(int iCounter =0 ; iCounter < ballLength; iCounter++)
			{
				if(pScoreCardData.pScore.OverDataList[pScoreCardData.pScore.OverDataList.Count  -1]._ListBall[iCounter] == CurrentOver.BallResultType.WIDE)
				{
					mWideCount++;
				}
			}
		}


		int mDeliveryNumber = UnityEngine.Random.Range(0,mDeliveryArrayCount);

		// Bounded to four redraws, so an unlucky run of wide draws cannot stall here.
		for (int count = 0;(mBallArray[mDeliveryNumber].Contains("Wide") || mBallArray[mDeliveryNumber].Contains("wide")) && mWideCount >=1 && count < 4; count++)
		{
			mDeliveryNumber = UnityEngine.Random.Range(0,mDeliveryArrayCount);
		}

		if ( mBallArray[mDeliveryNumber].Contains("Wide") || mBallArray[mDeliveryNumber].Contains("wide") )
		{
			// The scan does not break, so the last non-wide name wins. Example: Out, Wide, In with
			// a pick of 1 becomes index 2. A wide is kept only when every name contains "Wide" or
			// "wide".
			for (int index = 0; index < mBallArray.Length; ++index)
			{
				if ( false == mBallArray[index].Contains("Wide") && false == mBallArray[index].Contains("wide") )
				{
					mDeliveryNumber = index;
				}
			}
		}
			// This redraw tests only the capitalised "Wide".
			while (mBallArray[mDeliveryNumber].Contains("Wide"))
		{
			mDeliveryNumber = UnityEngine.Random.Range(0,mDeliveryArrayCount);
		}

		Debug.LogError("BOWL: " + mBallArray[mDeliveryNumber]+ ":ID: "+mBallIndex);
		
		return mBallArray[mDeliveryNumber];
	}

	/// <summary>
	/// GetUniqueMatchID.
	/// </summary>
	/// <returns>The unique match I.</returns>
	public override string GetUniqueMatchID()
	{
		//+ To identify the match , we have combined the set Index and the selected item Index of the set!
		return "" + ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet + "_" +
					ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem;
	}
	
	/// <summary>
	/// Starts the delayed switch and always returns true at once, before the state changes.
	/// </summary>
	public bool StartLegenderyGame()
	{
		StartCoroutine( StartLegenderyGameCoroutine() );
		
		return true;
	}

	IEnumerator StartLegenderyGameCoroutine()
	{
		// Waits 0.1 seconds, then switches the manager to RUNNING.
		yield return new WaitForSeconds(0.1f);
		mGameManagerRef.ChangeState(GameManagerStates.RUNNING);
	}
}
