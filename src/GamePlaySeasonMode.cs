/*
 * Runs a season-mode cricket match: Awake registers the gameplay states, Start launches the
 * LoadGame coroutine, and GameManager state changes start or stop the state controller that Update
 * ticks each frame. LoadGame builds the lineups and scorecard, replays any saved ball list, loads
 * the characters, hands their models to the core engine and then starts the match. The ball list
 * is written under one binary key on save, on pause, on disable while the match is in progress,
 * and is written empty on delete or a new match. The batsman-selection and scoreboard screens
 * report back through listeners that fire once and are then cleared.
 */
using System;
using System.Collections;
using UnityEngine;
using ss;
using SsCommon.EnumStore;

public class GamePlaySeasonMode : GamePlayBase
{
    public bool _IsCutScenePlaying = false;
    public int _MaxReviveCnt = 3;
    public int mLastOutCricketerId;

    /// <summary>
    /// Cricketer id of the hero batsman; when a batsman in the lineup has this id, LoadGame loads
    /// the hero model into batsman slot 0.
    /// </summary>
    private const int mTelreliaCricketerIdForSeasonMode = 1;
    /// <summary>
    /// Refilled from the current bowler on every GetDelivery call.
    /// </summary>
    private string[] mBallArray;
    /// <summary>
    /// Listeners are added by TriggerBatsmanSelection, then invoked and all removed by
    /// BatsmanSelectionOver, so each added callback fires at most once.
    /// </summary>
    private UnityEngine.Events.UnityEvent mSelectionOverReceiver = new UnityEngine.Events.UnityEvent(); 
    private UnityEngine.Events.UnityEvent mScoreBoardViewOverReceiver = new UnityEngine.Events.UnityEvent();
    private ss.UIGameQPM mUIGame=null;

    /// <summary>
    /// Forces the powerplay on/off broadcast on the first SetFieldingPresets call even when the
    /// ball count is not a multiple of six, e.g. a match resumed at ball 14.
    /// </summary>
    private bool mIsFirstBall = true; 
    /// <summary>
    /// Wides counted in the latest over; reset by GetDelivery when that over has no balls yet.
    /// </summary>
    private int mWideCount = 0;

    
    #region Unity_Callback

    void Awake()
    {
        mGameMode = GameMode.QuickPlay;
        // StateChangeReceiver casts each reported int to GamePlayState, so the ids given here are
        // read as GamePlayState values.
        mStateController = new StateController();
        mStateController.RegisterState(new SMStateInitiateGame(1, this));
        mStateController.RegisterState(new StateGetBowlerAndBatsmanReady(2, this));
        mStateController.RegisterState(new StateWaitForInput(3, this));
        mStateController.RegisterState(new StateInCoreLoop(4, this));
        mStateController.RegisterState(new SMStateApplyGameRule(6, this));
        mStateController.RegisterState(new StateGameOver(8, this));
        mStateController.RegisterState(new StateThirdUmpireDigitalScreen(5, this));

		// Clearing the flag makes a quick-play restart request apply to this one load only.
		if (VRManager.pVRManagerInstance.isQuickPlayRestart)
			VRManager.pVRManagerInstance.isQuickPlayRestart = false;
        QualitySettingHandler.OnQualityUpdated += QualitySettingHandler_OnQualityUpdated;
    }
    
    
    void Start()
    {
        StartCoroutine(LoadGame());
        mUIGame = transform.parent.GetComponentInChildren<ss.UIGameQPM>();
    }


    void OnEnable()
    {
        // These subscriptions are undone in OnDisable.
        CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
        CutSceneManager.OnSingleCutSceneStartedEvent += CbOnSingleIngameCutSceneStarted;
        {

            if (!mGameManagerRef)
            {
                mGameManagerRef = GetComponent<GameManager>();
            }

            GameManager.RegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
            mStateController.RegisterCallBack(new StateController.StateChangeEventDelegate(StateChangeReceiver));

            InterruptHandler.OnApplicationPauseEvent += OnAppPauseOrResumeByUser;
        }
    }

    void OnDisable()
    {
        CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
        CutSceneManager.OnSingleCutSceneStartedEvent -= CbOnSingleIngameCutSceneStarted;
        {

            GameManager.UnRegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
            mStateController.UnRegisterCallBack(StateChangeReceiver);
            InterruptHandler.OnApplicationPauseEvent -= OnAppPauseOrResumeByUser;

            // Saving only while the result is IN_PROGRESS keeps a finished match from being stored
            // for resume.
            if ((null != mScoreCard) && (mGameResult == GameResult.IN_PROGRESS))
            {
                SaveMatch();
            }
        }
    }

    void OnAppPauseOrResumeByUser(bool aIsPause)
    {
        // Only the pause side saves; resuming does nothing here.
        if(aIsPause)
        {
            if ((null != mScoreCard) && (GameResult.IN_PROGRESS == mGameResult))
            {
                SaveMatch();
            }

        }
    }


    public void Update()
    {
        // Broadcasting runs only on frames where the state controller's Update returns true.
        if (mStateController.Update())
        {
            mGameManagerRef.pGamePlayEventBroadCasting.GamePlayEventUpdate();
        }
    }

    /// <summary>
    /// Pause saving is done through InterruptHandler in OnAppPauseOrResumeByUser, not here.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
    }
    
    #endregion
    
    void GameStateChangeReceiver(GameManagerStates aGameState)
    {
        // LOADING is ignored, RUNNING starts the state controller, and both PAUSE and OVER stop
        // it.
        switch (aGameState)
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

    public void TriggerBatsmanSelection(UnityEngine.Events.UnityAction aSelectionOverReceiver)
    {
        // Shows the selection page, hides the character and hero parents and turns on the reticle
        // pointer for choosing.
        mUIGame.ShowChildScreen((int)UIGameQPM.Page.eForBatsmanSelection);
        VRManager.pVRManagerInstance.charectorParent.gameObject.SetActive(false);
        if(VRManager.pVRManagerInstance.telreliaParentTransform)
            VRManager.pVRManagerInstance.telreliaParentTransform.gameObject.SetActive(false);
        VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);

        // AddListener accumulates, so calling this twice before the selection ends makes both
        // callbacks fire.
        mSelectionOverReceiver.AddListener(aSelectionOverReceiver);
        VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectInside.GetComponent<HeadRootValue>().TelreliaCameraReset();
    }

    public void BatsmanSelectionOver()
    {
        mSelectionOverReceiver.Invoke();
        mSelectionOverReceiver.RemoveAllListeners();

    }

    /// <summary>
    /// Lets a caller withdraw its callback before BatsmanSelectionOver fires.
    /// </summary>
    public void UnregisgerBatsmanSelectionOver(UnityEngine.Events.UnityAction aSelectionOverReceiver)
    {
        mSelectionOverReceiver.RemoveListener(aSelectionOverReceiver);
    }

    public void TriggerScoreBoard(UnityEngine.Events.UnityAction aScoreBoardViewOverReceiver)
    {
        mUIGame.ShowChildScreen((int)UIGameQPM.Page.eForScoreBoard);

        // Same fire-once pattern as batsman selection.
        mScoreBoardViewOverReceiver.AddListener(aScoreBoardViewOverReceiver);
    }

    public void ScoreBoardViewOver()
    {
        mScoreBoardViewOverReceiver.Invoke();
        mScoreBoardViewOverReceiver.RemoveAllListeners();
    }

    protected override FieldPresetData.BowlerType SetFieldingPresets(Cricketer nextBowler, Cricketer strikerBatsman)
    {
        // Ball is the balls bowled so far; Ball 35 gives 35/6 = 5, over 6, while Ball 36 gives
        // over 7.
        int aCurrentOverNumber = (int)(pScoreCardData.pScore.Ball / 6) + 1;
        // FAST is kept for any bowling type not matched below.
        FieldPresetData.BowlerType aBowlerType = FieldPresetData.BowlerType.FAST;
        if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST)
        {
            aBowlerType = FieldPresetData.BowlerType.FAST;
        }
        else if ((nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST_MEDIUM) || (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM) || (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM_FAST))
        {
            aBowlerType = FieldPresetData.BowlerType.MEDIUM;
        }
        else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.LEG_SPIN)
        {
            aBowlerType = FieldPresetData.BowlerType.LEFGSPIN;
        }
        else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.OFF_SPIN)
        {
            aBowlerType = FieldPresetData.BowlerType.OFFSPIN;
        }

        // The first six overs (Ball 0 to 35) use the POWERPLAY preset whatever the bowler's style.
        if (aCurrentOverNumber <= 6)
        {
            aBowlerType = FieldPresetData.BowlerType.POWERPLAY;
        }

        // Broadcasts only at the start of an over or on the first call; at Ball 36 the type is no
        // longer POWERPLAY, so POWER_PLAY_OFF is sent.
        if ((((int)pScoreCardData.pScore.Ball % 6) == 0) || (mIsFirstBall))
        {
            if (aBowlerType == FieldPresetData.BowlerType.POWERPLAY)
            {
                pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.POWER_PLAY_ON);
            }
            else
            {
                pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent(GamePlayEventBroadcasting.Event.POWER_PLAY_OFF);
            }
        }

        // Any hand other than LEFT is fielded as right-handed.
        FieldPresetData.Hand aBatsmanHandType = FieldPresetData.Hand.RIGHT;
        if (strikerBatsman._BattingHand == Cricketer.HAND.LEFT)
        {
            aBatsmanHandType = FieldPresetData.Hand.LEFT;
        }
        // Positions are loaded into the preset data first, then applied to the engine.
        GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPosition(aBowlerType, aBatsmanHandType);
        pGameManagerRef.pCoreEngineRef.CEI_SetField();
        mIsFirstBall = false;
        // Returns the type after the powerplay override, not the bowler's own style.
        return aBowlerType;
    }

    protected IEnumerator LoadGame()
    {
        // Each data set is fetched only if not yet fetched; only the character variation data is
        // waited for below.
        if (!(StaticGameData.Instance.FetchBallphysicsDataSuccess()))
        {
            StaticGameData.Instance.FetchBallphysicsRelatedData();
        }

        if (!StaticGameData.Instance.FetchCharacterVariationDataSuccess())
        {
            StaticGameData.Instance.FetchCharacterVariationRelatedData();
        }

        yield return new WaitUntil(() => (StaticGameData.Instance.FetchCharacterVariationDataSuccess() == true));
        
        CinematicsBall.sBallType = CinematicsBall.BALL_TYPE.WHITE;

        //initialise objects
        mTotalOvers = pCurrMatchData._BallsToPlay / 6;
        // Integer division drops a part over: 120 balls give 20 overs, 100 balls give 16.
        mBattingTeam = pCurrMatchData.GetUserTeamInfo();
        mBowlingTeam = pCurrMatchData.GetOppoTeamInfo();
        mGameLoading = true;
        mBattingLineup = new BattingLineup(this, mBattingTeam);
        mBowlingLineup = new BowlingLineup(this, mBowlingTeam, -1);
        // The wicketkeeper index is handed to the engine before any characters are loaded.
        int wkId=mBowlingLineup.GetCurrWicketKeeperAbsoluteIndex();
        mGameManagerRef.pCoreEngineRef.setWKId(wkId);

        //assign references for initilization
        mCharacterLoader = FindObjectOfType<CharacterLoader>();
        mCharacterLoader._NightMode = ProfileManager.Instance.GetCurrPlayingMatchData()._IsNightMode;

        mScoreCard = new ScoreCard(this);

        // A new match writes an empty list under the save key so balls from an earlier match are
        // not resumed below.
        if (pCurrMatchData._IsNewMatch)
        {
            mScoreCard.ClearSavedBallList();
            SaveDataInBinary("KEY_LAST_SAVED_SEASON_MATCH_DATA", ScoreCard.BallResultData.GetDataForBinaryWritter(mScoreCard.pSavedBallList));
        }
        // Resume happens only while a season match index is stored; read or resume exceptions are
        // logged and loading continues.
        if(OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) > -1)
        {
            try
            {
                int[] aBallResultDataForbinaryWritter = ReadDataFromBinary("KEY_LAST_SAVED_SEASON_MATCH_DATA");
                if(aBallResultDataForbinaryWritter != null)
                {
                    mScoreCard.ResumeSavedMatch(GameMode.QuickPlay, ScoreCard.BallResultData.CreateList(aBallResultDataForbinaryWritter));
                }
             }
            catch (Exception ex)
            {
                Debug.LogError("ReadDataFromBinary :" + ex.StackTrace);
            }
        }

        mGameManagerRef.SetWhiteball();

        mGameManagerRef.InitCommentator(mTotalOvers, pCurrMatchData._TargetScore,mScoreCard);

        //load costumes
        yield return new WaitUntil(() => (CostumeLoader.Instance.IsProcessing == false));

        //instantiate all characters
        yield return StartCoroutine(mCharacterLoader.LoadBowlingTeam(mBowlingTeam));
        yield return StartCoroutine(mCharacterLoader.LoadBattingTeam(mBattingTeam, -1, TelreliaModelType.Thirty_Five_Years,pCurrMatchData.IsTestMatch()));
        // The first batsman with the hero id triggers hero loading and ends the scan; if none
        // matches, no hero is loaded.
        for (int i = 0; i < mBattingLineup._ListBatsMan.Length; i++)
        {
            if (mBattingLineup._ListBatsMan[i].AssignedCricketer._CricketerId == mTelreliaCricketerIdForSeasonMode)
            {
                yield return StartCoroutine(mCharacterLoader.LoadBattingHero(mBattingTeam,
                    0,
                    TelreliaModelType.Thirty_Five_Years,
                    pCurrMatchData.IsTestMatch()));
                // Hero setup uses batsman slot 0, whatever the hero's position i in the lineup.
                mCharacterLoader.List_BatsmanGO[0].GetComponent<HeroCricketerCharacter>().ActivateHelmet();
                mCharacterLoader.ShadowApplyForTelreliaModel(mCharacterLoader.List_BatsmanGO[0]);
                mCharacterLoader.List_BatsmanGO[0].GetComponent<CricketCharacter>().SetHeroMaterialAccordingToGameMode(ProfileManager.Instance.GetCurrPlayingMatchData()._IsNightMode);
                break;
        }

        }
        //give references to coreengine
        mGameManagerRef.pCoreEngineRef.SetInitialWait(false);
        mGameManagerRef.pCoreEngineRef.setMultiplayerMode(false);
        mGameManagerRef.pCoreEngineRef.setLegendaryMode(false);
        mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
        mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
        mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO, mCharacterLoader.LegUmpireGO);
        mGameManagerRef.pCoreEngineRef.setFielderY(0.0f);

        //start initalization of all other models
        mCutSceneManager = UnityEngine.Object.FindObjectOfType<CutSceneManager>();
        // The current bowler's cap is turned off here and again after the batsmen are initialised.
        mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);
        mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);
        mCutSceneManager.InitCutSceneManager(this, pCurrMatchData._StadiumSceneName);
        delaystarttimer = 0;

        //flags and data inits
        mGameOverFlag = false;
        mGameResult = GameResult.IN_PROGRESS;

        //start Initialization for all the models
        for (int lLoop = 0; lLoop < mCharacterLoader.List_BatsmanGO.Length; lLoop++)
        {
            mCharacterLoader.List_BatsmanGO[lLoop].GetComponent<Animator>().enabled = false;
            BatGrid aBatGrid = mCharacterLoader.List_BatsmanGO[lLoop].GetComponentInChildren<BatGrid>();
            mCharacterLoader.List_BatsmanGO[lLoop].GetComponent<CricketCharacter>().Init(mGameManagerRef.pCoreEngineRef);
            aBatGrid.transform.parent.GetComponent<batCollisionScript>().Init(mGameManagerRef.pCoreEngineRef);
            aBatGrid.PreCalculate();
        }
        for (int lLoop = 0; lLoop < mCharacterLoader.List_BatsmanGO.Length; lLoop++)
        {
            mCharacterLoader.List_BatsmanGO[lLoop].GetComponent<Animator>().enabled = true;
        }

        mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);

        mGameLoading = false;

        //start status consolidation
        GetComponent<CheckStatus>().SetDoneStatus();
        mGameManagerRef.BroadCastGameLoadSuccssEvent();        
        mGameManagerRef.StartMatch(true);
    }

    override public void SaveMatch()
    {
        // Storing the fixture index is what makes the next LoadGame resume this match;
        // pCurrMatchData must be a QuickPlayModeMatchData for the cast.
        OfflineModeProfileData.Instance.SetCurrentPlayingMatchIndex(((QuickPlayModeMatchData)pCurrMatchData)._MatchIndexInFixture, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);

        SaveDataInBinary("KEY_LAST_SAVED_SEASON_MATCH_DATA", ScoreCard.BallResultData.GetDataForBinaryWritter(mScoreCard.pSavedBallList));
    }

    override public void DeleteSavedMatch()
    {
        // Clearing the index stops LoadGame from resuming, and the emptied list is written so no
        // stale balls remain under the key.
        OfflineModeProfileData.Instance.ClearCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        mScoreCard.ClearSavedBallList();
        SaveDataInBinary("KEY_LAST_SAVED_SEASON_MATCH_DATA", ScoreCard.BallResultData.GetDataForBinaryWritter(mScoreCard.pSavedBallList));
    }

    public void StateChangeReceiver(int aState)
    {
        mCurrGamePlayState = (GamePlayState)aState;
        InvokeStateChangeTrigger(mCurrGamePlayState);
    }


    /// <summary>
    /// Rebuilds the match by replaying the saved ball list without its last ball on fresh lineups
    /// and a fresh scorecard.
    /// </summary>
    public override void Replay()
    {
        mGameLoading = true;

        //update teams in seasonmode
        mBattingLineup = new BattingLineup(this, mBattingTeam);
        mBowlingLineup = new BowlingLineup(this, mBowlingTeam, -1);

        //Updating score list and delete last entry
        ScoreCard aPreviousScoreCard = mScoreCard;
        // With more than one ball only the last is dropped; with exactly one, the opening pair is
        // first set from that ball's striker and non-striker, then the list is emptied; with none
        // nothing is removed.
        if (aPreviousScoreCard.pSavedBallList.Count > 1)
        {
            aPreviousScoreCard.pSavedBallList.RemoveAt(aPreviousScoreCard.pSavedBallList.Count - 1);
        }
        else if (aPreviousScoreCard.pSavedBallList.Count > 0)
        {
            mBattingLineup.ChangeBattingOrder(0, mBattingLineup.GetBattingOrderIndex(aPreviousScoreCard.pSavedBallList[0]._BatsmanId));
            mBattingLineup.ChangeBattingOrder(1, mBattingLineup.GetBattingOrderIndex(aPreviousScoreCard.pSavedBallList[0]._NonStrikerId));
            mBattingLineup.RefreshInitialPair();

            aPreviousScoreCard.pSavedBallList.RemoveAt(aPreviousScoreCard.pSavedBallList.Count - 1);
        }

        // The new scorecard is rebuilt from the trimmed list, e.g. 10 saved balls resume at 9.
        ScoreCard aNewScoreCard = new ScoreCard(this);
        mScoreCard = aNewScoreCard;
        mScoreCard.ResumeSavedMatch(GameMode.QuickPlay, aPreviousScoreCard.pSavedBallList);
        
        //controls
        mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(false);
        mGameResult = GameResult.IN_PROGRESS;

        mGameOverFlag = false;
        mGetNext_BatsmanFlag = false;
        mGetNext_BowlerFlag = false;
        // Restarts the GameManager in RUNNING after the flags above are reset.
        mGameManagerRef.ForceRestartState(GameManagerStates.RUNNING);
        mScoreCard.UpdateHud();
    }

    public override string GetDelivery()
    {
        // The current bowler's delivery names.
        mBallArray = mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].AssignedCricketer.GetLegendaryBowlingDeliveryList();
        int aArrayLenth = mBallArray.Length;

        // Despite the name, this is the number of balls recorded in the latest over entry.
        int aCurrentOverNumber = pScoreCardData.pScore.OverDataList[pScoreCardData.pScore.OverDataList.Count - 1]._ListBall.Count;
        Debug.LogError("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^" + aCurrentOverNumber + "^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");

        // An empty latest over means a new over, so the wide count starts again.
        if (aCurrentOverNumber == 0)
            mWideCount = 0;

        // Wides are recounted from the over's balls only while the count is zero.
        if (mWideCount <= 0)
        {
            for (int i = 0; i < aCurrentOverNumber; i++)
            {
                if (pScoreCardData.pScore.OverDataList[pScoreCardData.pScore.OverDataList.Count - 1]._ListBall[i] == CurrentOver.BallResultType.WIDE)
                {
                    mWideCount++;
                }
            }
        }

        // Draws random indices until the name has no "Wide"; the list must hold at least one such
        // name, and an empty list makes Range(0, 0) return 0 and the index then throws.
        int aIndex = UnityEngine.Random.Range(0, aArrayLenth);
        while (mBallArray[aIndex].Contains("Wide"))
        {
            aIndex = UnityEngine.Random.Range(0, aArrayLenth);
        }

        return mBallArray[aIndex];
    }

    public override void Restart()
    {
        // DeleteSavedMatch empties the ball list before Replay, so Replay rebuilds the match from
        // no balls at all.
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
        // Revive acts only in the apply-game-rule state, where the current state can be cast to
        // SMStateApplyGameRule.
        if (pCurrGamePlayState == GamePlayState.STATE_APPLY_GAME_RULE)
        {
            ((SMStateApplyGameRule)mStateController.GetCurrStateInfo()).Revive();
            InvokeReviveTrigger();
        }
    }
    public override void CancelRevive()
    {
        if (pCurrGamePlayState == GamePlayState.STATE_APPLY_GAME_RULE)
        {
            ((SMStateApplyGameRule)mStateController.GetCurrStateInfo()).CancelRevive();
        }
    }

    override public string GetUniqueMatchID()
    {
        // Concatenation turns the stored match index into text, e.g. index 3 gives "3".
        return string.Empty + OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
    }
    
    override public void ShowHUD(bool show)
    {
        // mUIGame is null until Start finds it, so earlier calls do nothing.
        if (null == mUIGame) return;
        if (show)
        {
            mUIGame.ShowHUD();
        }
        else
        {
            mUIGame.HideHUD();
        }
    }
    

    public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
    {
        ShowHUD(false);
        // The bat mirror is turned off only for the 50/100 celebration cutscene.
        if (CutSceneType.Batsman_50_100_Celebration == aCutscenneType)
        {
            mGameManagerRef.pCoreEngineRef.GetCoreBatting().SetMirror(false);
        }
    }

    public void cbCutSceneOver()
    {
        // The HUD comes back only when all cutscenes have completed, not after each one.
        ShowHUD(true);
    }
    
}
