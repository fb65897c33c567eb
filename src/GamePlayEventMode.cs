/*
 * Runs an event-mode match. Awake builds a state controller with event-specific initiate and rule
 * states. OnEnable hooks the game manager, state controller and cutscene events, and Update ticks
 * the controller each frame. The LoadGame coroutine waits for static physics and character data,
 * then builds the lineups and scorecard and resumes or clears the saved balls. It then loads and
 * binds the character models and starts the match. Manager state changes start or stop the
 * controller. Played balls go to a binary save keyed by GetUniqueMatchID, and Replay and Restart
 * rebuild the match from that list without reloading the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ss;
using SsCommon.EnumStore;

/// <summary>
/// Supplies the event-mode states, fielding presets, delivery choice and save handling on top of
/// the shared GamePlayBase match flow.
/// </summary>
public class GamePlayEventMode : GamePlayBase 
{	
	public bool _IsCutScenePlaying;
	/// <summary>
	/// Public, so Unity serializes it and a value set in the inspector replaces the default of 3.
	/// </summary>
	public int _MaxReviveCnt = 3;

	/// <summary>
	/// Delivery names of the current bowler, refetched at the start of every GetDelivery call.
	/// </summary>
	string[] mBallArray;
	/// <summary>
	/// Wides counted in the current over. It is reset when the over has no balls yet, and recounted
	/// only while it is zero.
	/// </summary>
	private int mWideCount;
	/// <summary>
	/// Found in Start among the parent's children. ShowHUD does nothing while it is null.
	/// </summary>
	ss.UiEventGame mUIGame;

	public GamePlayEventMode()
	{
	}

	/// <summary>
	/// Unity runs Awake before OnEnable, so the controller built here already exists when OnEnable
	/// registers the state-change callback on it.
	/// </summary>
	void Awake()
	{
		mGameMode = GameMode.EVENT;

		mStateController = new StateController();
		mStateController.RegisterState(new EMStateInitiateGame((int)GamePlayState.STATE_INITATE_GAME,this));
		mStateController.RegisterState(new StateGetBowlerAndBatsmanReady((int)GamePlayState.STATE_GET_BOWLER_BATSMAN_READY,this));
		mStateController.RegisterState(new StateWaitForInput((int)GamePlayState.STATE_WAIT_FOR_USER_INPUT,this));
		mStateController.RegisterState(new StateInCoreLoop((int)GamePlayState.STATE_IN_CORE_LOOP,this));
		mStateController.RegisterState(new EMStateApplyGameRule((int)GamePlayState.STATE_APPLY_GAME_RULE,this));
		mStateController.RegisterState(new StateGameOver((int)GamePlayState.STATE_GAME_OVER,this));

		// For cutscene
		mStateController.RegisterState(new StateThirdUmpireDigitalScreen((int)GamePlayState.STATE_THIRD_UMPIRE_DISPLAY,this));

		QualitySettingHandler.OnQualityUpdated += QualitySettingHandler_OnQualityUpdated;
	}

	void Start()
	{
		// StartCoroutine runs LoadGame up to its first yield before the HUD lookup below executes.
		StartCoroutine( LoadGame() );
		// The HUD must sit under this object's parent, or the lookup finds nothing.
		mUIGame = transform.parent.GetComponentInChildren<ss.UiEventGame>();
	}
	
	void OnEnable()
	{
		// The manager reference is looked up on this same GameObject, and only when nothing has
		// set it already.
		if(null == mGameManagerRef)
		{
			mGameManagerRef = this.GetComponent<GameManager>();
		}

		// These four subscriptions are undone in OnDisable, so a disabled mode receives no
		// manager, state or cutscene events.
		GameManager.RegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
		mStateController.RegisterCallBack(StateChangeReceiver);
		CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
		CutSceneManager.OnSingleCutSceneStartedEvent += CbOnSingleIngameCutSceneStarted;
	}

	void OnDisable()
	{
		GameManager.UnRegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
		mStateController.UnRegisterCallBack(StateChangeReceiver);
		CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
		CutSceneManager.OnSingleCutSceneStartedEvent -= CbOnSingleIngameCutSceneStarted;

		// Leaving the scene mid-match keeps the balls played for resuming, as the other modes do.
		if (null != mScoreCard && GameResult.IN_PROGRESS == mGameResult)
		{
			// The guard skips saving when LoadGame never got far enough to create a scorecard, or
			// when the result is no longer IN_PROGRESS.
			SaveMatch();
		}
	}

	public void Update()
	{
		// The broadcaster's per-frame update runs only on frames where the controller's Update
		// returns true.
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
		// RUNNING starts the controller, PAUSE and OVER both stop it, and LOADING changes nothing.
		switch(aGameState)
		{
		case GameManagerStates.LOADING:
			break;

		case GameManagerStates.RUNNING:
				mStateController.Start();
			break;

		case GameManagerStates.PAUSE:
				mStateController.Stop();
			break;

		case GameManagerStates.OVER:
				mStateController.Stop();
			break;
		}
	}

	/// <summary>
	/// Maps the next bowler's type to a preset family, with any unlisted type falling back to FAST.
	/// Some overs are then overridden to POWERPLAY. The on/off state is announced at the start of
	/// each over, and the positions for that family and the striker's hand are loaded. Example:
	/// Ball 24 gives currOver 24/6+1 = 5, so a five-over match uses POWERPLAY.
	/// </summary>
	protected override FieldPresetData.BowlerType SetFieldingPresets(Cricketer nextBowler, Cricketer strikerBatsman)
	{
		int currOver = (int)pScoreCardData.pScore.Ball / 6 + 1;
		FieldPresetData.BowlerType bowlerType = FieldPresetData.BowlerType.FAST;

		if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST)
			bowlerType = FieldPresetData.BowlerType.FAST;
		else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST_MEDIUM
					|| nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM
					|| nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM_FAST)
			bowlerType = FieldPresetData.BowlerType.MEDIUM;
		else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.LEG_SPIN)
			bowlerType = FieldPresetData.BowlerType.LEFGSPIN;
		else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.OFF_SPIN)
			bowlerType = FieldPresetData.BowlerType.OFFSPIN;

		//Field Presets
		if(mTotalOvers <= 3)
		{
			// For matches of three overs or fewer, only the first over is a powerplay.
			if (currOver == 1)
				bowlerType = FieldPresetData.BowlerType.POWERPLAY;
		
		} else if(mTotalOvers <= 5)
		{
			// For four or five overs, the first and fifth overs are powerplays.
			if (currOver == 1)
				bowlerType = FieldPresetData.BowlerType.POWERPLAY;
			else if (currOver == 5)
				bowlerType = FieldPresetData.BowlerType.POWERPLAY;
		} else
		{
			// For longer matches, the first and tenth overs are powerplays.
			if (currOver == 1)
				bowlerType = FieldPresetData.BowlerType.POWERPLAY;
			else if (currOver == 10)
				bowlerType = FieldPresetData.BowlerType.POWERPLAY;
		}

		// The broadcast fires only when Ball is a multiple of 6, including 0, so the powerplay
		// state is announced once per over.
		if((int)this.pScoreCardData.pScore.Ball % 6 == 0)
		{
			if(bowlerType == FieldPresetData.BowlerType.POWERPLAY)
				pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.POWER_PLAY_ON);
			else
				pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.POWER_PLAY_OFF);
		}

		// The hand defaults to RIGHT and switches only for a left-handed striker.
		FieldPresetData.Hand hand = FieldPresetData.Hand.RIGHT;
		
		if (strikerBatsman._BattingHand == Cricketer.HAND.LEFT)
			hand = FieldPresetData.Hand.LEFT;
			
		// The positions are written into the shared preset data first, and then the core engine is
		// told to set the field.
		GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPosition(bowlerType, hand);
		pGameManagerRef.pCoreEngineRef.CEI_SetField();

		return bowlerType;
	}
	  
	/// <summary>
	/// The steps run in order: static data, lineups and score, saved balls, models, engine binding,
	/// then the match start. Each later step uses what the earlier ones set.
	/// </summary>
	protected IEnumerator LoadGame()
	{	
		// Each fetch starts only if that data has not already loaded. The two WaitUntil lines
		// below then block until both succeed.
		if (!StaticGameData.Instance.FetchBallphysicsDataSuccess()) {
			StaticGameData.Instance.FetchBallphysicsRelatedData();
		}
		if (!StaticGameData.Instance.FetchCharacterVariationDataSuccess()) {
			StaticGameData.Instance.FetchCharacterVariationRelatedData();
		}
		yield return new WaitUntil(() => StaticGameData.Instance.FetchBallphysicsDataSuccess() == true );
		yield return new WaitUntil(() => StaticGameData.Instance.FetchCharacterVariationDataSuccess() == true );
		
		// Integer division, so 30 balls give 5 overs and 32 balls also give 5.
		mTotalOvers = pCurrMatchData._BallsToPlay/6;
		mBattingTeam = pCurrMatchData.GetUserTeamInfo();
		mBowlingTeam = pCurrMatchData.GetOppoTeamInfo();
		// This stays true until the models are bound and the animators are re-enabled further
		// down.
		mGameLoading = true;
		this.mBattingLineup = new BattingLineup( this,mBattingTeam);
		this.mBowlingLineup = new BowlingLineup( this,mBowlingTeam,-1);
		// The wicketkeeper index can be read only once the bowling lineup exists.
		mGameManagerRef.pCoreEngineRef.setWKId(this.mBowlingLineup.GetCurrWicketKeeperAbsoluteIndex());
		mCharacterLoader = FindObjectOfType<CharacterLoader>();
		this.mScoreCard = new ScoreCard(this);
		// A new match clears the saved balls; a match left in the middle goes on from them.
		if (pCurrMatchData._IsNewMatch)
		{
			DeleteSavedMatch();
		}
		else
		{
			// A null result means there is nothing to resume, so the match starts with an empty
			// card.
			int[] lSavedBalls = ReadDataFromBinary(GetUniqueMatchID());
			if (lSavedBalls != null)
			{
				mScoreCard.ResumeSavedMatch(GameMode.EVENT, ScoreCard.BallResultData.CreateList(lSavedBalls));
			}
		}
		mGameManagerRef.SetWhiteball();
		// Runs after any resume, so the commentator receives the scorecard that already holds the
		// saved balls.
		mGameManagerRef.InitCommentator(mTotalOvers ,pCurrMatchData._TargetScore, mScoreCard);		
		
		yield return new WaitUntil(() => CostumeLoader.Instance.IsProcessing == false);

		// Each load is awaited in turn, bowling team first, then batting team.
		yield return StartCoroutine( mCharacterLoader.LoadBowlingTeam(mBowlingTeam) );
		yield return StartCoroutine( mCharacterLoader.LoadBattingTeam(mBattingTeam,-1, TelreliaModelType.Thirty_Five_Years ,pCurrMatchData.IsTestMatch()) );

		/// Handle Hero Telrelia
		for(int lCounter =0;lCounter < mBattingLineup._ListBatsMan.Length; lCounter++)
		{
			int lTelreliaCardId = StaticGameData.Instance.pEventModeGlobalData._TelreliaCardId;
			if(mBattingLineup._ListBatsMan[lCounter].AssignedCricketer._CricketerId == lTelreliaCardId)
			{
				yield return StartCoroutine( mCharacterLoader.LoadBattingHero(mBattingTeam, lCounter, TelreliaModelType.Thirty_Five_Years ,pCurrMatchData.IsTestMatch()) );
				mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<HeroCricketerCharacter>().ActivateHelmet();
				break;
			}
		}

		yield return new WaitForSeconds(2);

		mGameManagerRef.pCoreEngineRef.SetInitialWait(false);
		mGameManagerRef.pCoreEngineRef.setMultiplayerMode(false);
		mGameManagerRef.pCoreEngineRef.setLegendaryMode(false);

		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
		mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
		mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO,mCharacterLoader.LegUmpireGO);
		mGameManagerRef.pCoreEngineRef.setFielderY(0.0f);
		
		mCutSceneManager = FindObjectOfType<CutSceneManager>();
		mCutSceneManager.InitCutSceneManager(this, pCurrMatchData._StadiumSceneName);
		// The current bowler's fielder model is shown without a cap.
		mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);
		
		mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);
		delaystarttimer = 0.0f;
		mGameOverFlag = false;
		// IN_PROGRESS is the value OnDisable checks before saving the match.
		mGameResult = GameResult.IN_PROGRESS;

		// Animators stay disabled while each batsman and its bat collision are initialised and its
		// bat grid is precalculated. They are switched back on after the two-second wait below.
		for (int lCounter = 0; lCounter < mCharacterLoader.List_BatsmanGO.Length; lCounter++)
		{
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<Animator>().enabled = false;
			BatGrid lBatGrid =mCharacterLoader.List_BatsmanGO[lCounter].GetComponentInChildren<BatGrid>();
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<CricketCharacter>().Init(mGameManagerRef.pCoreEngineRef);
			lBatGrid.transform.parent.GetComponent<batCollisionScript>().Init(mGameManagerRef.pCoreEngineRef);
			lBatGrid.PreCalculate();
		}
		
		yield return new WaitForSeconds(2.0f);

		for (int lCounter = 0; lCounter < mCharacterLoader.List_BatsmanGO.Length; lCounter++)
		{
			mCharacterLoader.List_BatsmanGO[lCounter].GetComponent<Animator>().enabled = true;
		}
		
		// Loading ends before the done status, the load-success broadcast and StartMatch are
		// issued.
		mGameLoading = false;
			
		GetComponent<CheckStatus>().SetDoneStatus();
		
		mGameManagerRef.BroadCastGameLoadSuccssEvent();
		mGameManagerRef.StartMatch(false);
	}
	
	/// <summary>
	/// Stores the new state, which Revive and CancelRevive check through pCurrGamePlayState. It
	/// then re-raises the change to GamePlayBase listeners.
	/// </summary>
	public void StateChangeReceiver(int aState)
	{
		mCurrGamePlayState = (GamePlayState) aState;
		GamePlayBase.InvokeStateChangeTrigger(mCurrGamePlayState);
	}
	
	/// <summary>
	/// Picks a random delivery name from the current bowler's list. Once the current over already
	/// holds a wide, it redraws until the name contains neither "Wide" nor "wide". The wide count
	/// comes from the last over in the score data.
	/// </summary>
	public override string GetDelivery()
	{
		mBallArray =  mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].AssignedCricketer.GetLegendaryBowlingDeliveryList();

		int mDeliveryArrayCount =  mBallArray.Length;
		int ballLength = pScoreCardData.pScore.OverDataList[pScoreCardData.pScore.OverDataList.Count  -1]._ListBall.Count;
	
		Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^"+ballLength+"^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
		// An empty last over means a new over has begun, so the count from the previous over is
		// discarded.
		if(ballLength == 0)
		{
				mWideCount = 0;
		}

		// Wides are recounted only while the count is zero. Example: balls DOT, WIDE, FOUR give a
		// count of 1, and later calls in that over skip the loop.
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


		// The int overload of Range excludes its upper bound, so the pick lies between 0 and
		// Length-1.
		int mDeliveryNumber = UnityEngine.Random.Range(0,mDeliveryArrayCount);
		
		// The match is case-sensitive and checks only these two spellings.
		while((mBallArray[mDeliveryNumber].Contains("Wide") || mBallArray[mDeliveryNumber].Contains("wide")) && mWideCount >=1)
		{
			mDeliveryNumber = UnityEngine.Random.Range(0,mDeliveryArrayCount);
		}
		
		Debug.LogError("BOWL ID : " + mBallArray[mDeliveryNumber] +":"+mDeliveryNumber);
			
			return mBallArray[mDeliveryNumber];
	}

	/// <summary>
	/// Writes the balls played so far to the mode's save file, named by GetUniqueMatchID, the way
	/// the season mode saves its match.
	/// </summary>
	public override void SaveMatch()
	{
		SaveDataInBinary(GetUniqueMatchID(), ScoreCard.BallResultData.GetDataForBinaryWritter(mScoreCard.pSavedBallList));
	}

	/// <summary>
	/// Dereferences mScoreCard, so it is valid only after LoadGame has created the scorecard.
	/// </summary>
	public override void DeleteSavedMatch()
	{
		// The emptied list is written too, so the file no longer holds the old balls.
		mScoreCard.ClearSavedBallList();
		SaveDataInBinary(GetUniqueMatchID(), ScoreCard.BallResultData.GetDataForBinaryWritter(mScoreCard.pSavedBallList));
	}

	/// <summary>
	/// Rebuilds lineups and score from the saved ball list as it stands (a revive has already put
	/// back the balls before the dismissal), re-binds the loaded character models and forces the
	/// manager back to RUNNING without reloading the scene.
	/// </summary>
	public override void Replay()
	{
		// The lineups are rebuilt from the team info kept since LoadGame.
		mBattingLineup = new BattingLineup(this, mBattingTeam);
		mBowlingLineup = new BowlingLineup(this, mBowlingTeam, -1);

		// A fresh scorecard is fed the saved balls, so totals, overs and batsmen are recomputed
		// rather than edited in place.
		ScoreCard aPreviousScoreCard = mScoreCard;
		mScoreCard = new ScoreCard(this);
		mScoreCard.ResumeSavedMatch(GameMode.EVENT, aPreviousScoreCard.pSavedBallList);
		// The commentator is re-initialised so it follows the new scorecard rather than the old
		// one.
		mGameManagerRef.InitCommentator(mTotalOvers, pCurrMatchData._TargetScore, mScoreCard);

		mGameManagerRef.pCoreEngineRef.setWKId(this.mBowlingLineup.GetCurrWicketKeeperAbsoluteIndex());

		delaystarttimer = 0.0f;
		mGameOverFlag = false;
		mGameResult = GameResult.IN_PROGRESS;

		// Reuses the models loaded by LoadGame, so Replay needs mCharacterLoader to be set
		// already.
		mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
		mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
		mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO, mCharacterLoader.LegUmpireGO);
		mGameManagerRef.pCoreEngineRef.setFielderY(0.0f);

		mCutSceneManager = FindObjectOfType<CutSceneManager>();
		mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);
		mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);

		// Clears the pending next-batsman and next-bowler requests left over from the abandoned
		// play.
		mGetNext_BatsmanFlag = false;
		mGetNext_BowlerFlag = false;

		mGameManagerRef.ForceRestartState(GameManagerStates.RUNNING);
		mScoreCard.UpdateHud();
	}

	/// <summary>
	/// Order matters: reset revives, unpause and reset the engine, skip any replay, and delete the
	/// save. Replay then runs on the emptied list, and listeners are told last.
	/// </summary>
	public override void Restart()
	{
		ProfileManager.Instance.resetReviveCount();
		mGameManagerRef.pCoreEngineRef.CEI_setPauseStatus(false);
		mGameManagerRef.pCoreEngineRef.ResetGame(true);
		mGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip();
		// The save is deleted before Replay, so the match is rebuilt from no balls at all.
		DeleteSavedMatch();
		Replay();
		GamePlayBase.InvokeRestartTriggerCallBack();
	}

	public override void Revive()
	{
		// Revive and cancel only act while the rule state is current, the one state the cast is
		// valid for.
		if (GamePlayState.STATE_APPLY_GAME_RULE == pCurrGamePlayState)
		{
			((EMStateApplyGameRule)mStateController.GetCurrStateInfo()).Revive();
			// The trigger is raised only after the rule state has applied the revive.
			GamePlayBase.InvokeReviveTrigger();
		}
	}

	public override void CancelRevive()
	{
		// Unlike Revive, cancelling raises no trigger.
		if (GamePlayState.STATE_APPLY_GAME_RULE == pCurrGamePlayState)
		{
			((EMStateApplyGameRule)mStateController.GetCurrStateInfo()).CancelRevive();
		}
	}

	public override string GetUniqueMatchID()
	{
		// A fixed key, so only one event match is saved at a time and each save overwrites the
		// last.
		return "EVENT_MODE_SAVED_MATCH_DATA";
	}

	public override void ShowHUD(bool show)
	{
		// Does nothing when Start found no event HUD.
		if (null != mUIGame)
		{
			if (show)
			{
				mUIGame.ShowHUD();
			}
			else
			{
				mUIGame.HideHUD();
			}
		}
	}

	
	// For Cutscene
	public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
	{
		// Subscribed in OnEnable. Every single in-game cutscene hides the HUD as it starts.
		ShowHUD(false);
	}

	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_)
	{
	}

	public void cbCutSceneOver()
	{
		// Called when all cutscenes finish. It notifies the core batting logic before showing the
		// HUD again.
		mGameManagerRef.pCoreEngineRef.GetCoreBatting().OnCutSceneFinished();
		ShowHUD(true);
	}
}
