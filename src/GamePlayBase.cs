/*
 * Abstract base for a cricket match controller: subclasses supply deliveries, replay, revive,
 * restart and saving, while this class holds the shared match state and drives the core engine.
 * The current state lives in mStateController, and ChangeState also shows or hides the HUD.
 * StartBowling only acts in STATE_WAIT_FOR_USER_INPUT. It pushes striker, non-striker and bowler
 * data to the engine, throws the delivery string from GetDelivery, then moves to
 * STATE_IN_CORE_LOOP. Static multicast delegates carry revive, restart, state-change,
 * first-ball-of-over and batsman-out events to any listener. Two static helpers save and load int
 * arrays as little-endian binary files.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/****************************************
 * GamePlay Abstract Class 
 * */
public abstract class GamePlayBase : MonoBehaviour,IGamePlay {

	/// <summary>
	/// Signatures for the static events below; the over, score card or state is passed straight
	/// through from the matching Invoke method.
	/// </summary>
	public delegate void ReviveTriggeredDelegate();
	public delegate void RestartTriggeredDelegate();
	public delegate void ShowRevivePopupDelegate();
	public delegate void FirstBallOfOverDelegate(int overCount);
	public delegate void BatsManOutDeleget(ScoreCard aScoreCard);
	public delegate void OnStateChangeCallBack(GamePlayState aState);

	//Events
	static ReviveTriggeredDelegate mReviveTriggeredCallBack;
	/// <summary>
	/// These static multicast fields, with the revive one above, are shared by every instance and
	/// live as long as the type is loaded, so listeners stay attached until they unregister
	/// themselves.
	/// </summary>
	static RestartTriggeredDelegate mRestartTriggeredCallBack;
	static ShowRevivePopupDelegate mActiveRevivePopupCallBack;
	static FirstBallOfOverDelegate mFirstBallOfOverTriggerCallBack;
	static BatsManOutDeleget mBatsManOutDeleget;
	static OnStateChangeCallBack mStateChangeCallBack;

	/// <summary>
	/// Fixed reasons that can be stored through pLoseReason; until one is set, loseReason reads
	/// "Not Defined".
	/// </summary>
	public const string LOSE_REASON_NO_DELIVERY_LEFT = "No delivery left";
	public const string LOSE_REASON_NO_WICKET_LEFT = "No wicket left";
	public const string LOSE_REASON_GIVE_UP = "Give up";
	public const string LOSE_REASON_NO_REVIVE_LEFT = "No revive left";
	public const string LOSE_REASON_FORFEITED = "Forfeited";
	public const string LOSE_REASON_RESTART = "Restart";

	/*******************************
	 * Critical *
	 * protected Varible Members 
	 * */
	protected GameMode mGameMode;
	protected CharacterLoader mCharacterLoader;
	protected ScoreCard mScoreCard;
	protected GameRuleStruct mCurrGameDecisionParameters;
	protected GameResult mGameResult;
	protected CutSceneManager mCutSceneManager;
	protected float delaystarttimer;
    bool mSetField = true;

	/// <summary>
	/// Pending-change flags; LoadNextBowler clears the bowler flag and LoadNextBatsMan clears the
	/// batsman flag.
	/// </summary>
	protected bool mGetNext_BowlerFlag=false;
	protected bool mGetNext_BatsmanFlag=false;
	protected bool mGameOverFlag=false;
	protected bool mCutSceneFlag=false;
	protected bool mMPWaitFlag=false;
	protected bool mSuperOverFlag=false;
	protected bool mIsLastBall = false;
	protected bool mIsUserControlSetManually = false;

	protected int mMatchYear;

	protected GameManager mGameManagerRef;
	protected StateController mStateController;
	protected BattingLineup mBattingLineup;
	protected BowlingLineup mBowlingLineup;
	protected GamePlayState mCurrGamePlayState;
	protected TeamDataContainer mBowlingTeam;
	protected TeamDataContainer mBattingTeam;

    Commentator mCommentator;
    /// <summary>
    /// Chooses between animation sets in GetBowlerType, limited to 1 or 2 in the inspector; only
    /// leg and off spinners produce a different id for 2.
    /// </summary>
    [SerializeField]
    [Range(1,2)]
    protected int _AnimationVariation=1;

	/// <summary>
	/// Position in the current bowler's delivery sequence; ResetDeliveryList sets it back to 0
	/// whenever LoadNextBowler changes bowler.
	/// </summary>
	protected int mBallIndex;
	/// <summary>
	/// SetFieldingPresets applies its powerplay override only when this is 3 or 5; the default of
	/// 50 never triggers it.
	/// </summary>
	protected int mTotalOvers = 50;
	protected string loseReason = "Not Defined";

    /// <summary>
    /// Returns the combined delegate itself, so a caller can invoke every registered listener
    /// without going through InvokeFirstBallOfOverTriggerCallBack, and must null-check it first.
    /// </summary>
    public static GamePlayBase.FirstBallOfOverDelegate pFirstBallOfOverTriggerCallBack {
		get{ return mFirstBallOfOverTriggerCallBack;}
	}


	public string pLoseReason{
		set{ loseReason = value; }
		get{ return loseReason;}
	}

	/*******************************
	 * Common *
	 * Properties to get the 
	 * protected Varible Members 
	 * */
	public GameMode pGameMode{
		get{return mGameMode;}
	}
	public BattingLineup pBattingLineup{
		get{return mBattingLineup;}
	}
	public BowlingLineup pBowlingLineup{
		get{return mBowlingLineup;}
	}
	public CharacterLoader pCharacterLoader{
		get{return mCharacterLoader;}
		set{ mCharacterLoader = value; }
	}
	public ScoreCard pScoreCardData{
		get{return mScoreCard;}
	}
	public GameResult pResult{
		get{ return mGameResult; }
		set{ mGameResult = value; }
	}
	public GamePlayState pCurrGamePlayState{
		// Casts the integer id of the controller's current state back to the enum, so ids used by
		// the controller must match GamePlayState values.
		get{return (GamePlayState)mStateController.GetCurrStateInfo().pStateId;}
	}
	public IState pCurrGamePlayStateInstance{
		get{return mStateController.GetCurrStateInfo();}
	}
	public CutSceneManager pCutSceneManagerInstance{
		get{return mCutSceneManager;}
		set{mCutSceneManager = value;}
	}

	public bool pSuperOverFlag{
		get{ return mSuperOverFlag; }
		set{ mSuperOverFlag = value; }
	}

	public GameManager pGameManagerRef{
		get { return mGameManagerRef; }
	}

	public bool pGameOverFlag{
		get{return mGameOverFlag;}
	}

	public bool pIsLastBall {
		get { return mIsLastBall; }
		set { mIsLastBall = value; }
	}

	public bool pIsUserControlSetManually {
		get { return mIsUserControlSetManually; }
		set { mIsUserControlSetManually = value; }
	}

	public GameRuleStruct pCurrGameDecisionParameters{
		get{return mCurrGameDecisionParameters;}
		set{mCurrGameDecisionParameters = value;}
	}

	public bool pCutSceneFlag{
		get{ return mCutSceneFlag; }
	}

	public TeamDataContainer pBattingTeam {
		get { return mBattingTeam; }
	}

	public TeamDataContainer pBowlingTeam {
		get { return mBowlingTeam; }
	}

	/// <summary>
	/// Looked up from ProfileManager on every read rather than cached here.
	/// </summary>
	public MatchDataBase pCurrMatchData {
		get { return ProfileManager.Instance.GetCurrPlayingMatchData(); }
	}


    /// <summary>
    /// At quality level 2 or lower the physics step is fixed at 0.02 s, that is 50 fixed updates
    /// per second; higher levels leave Time.fixedDeltaTime as it was.
    /// </summary>
    protected void QualitySettingHandler_OnQualityUpdated(int level)
    {
        if(level<=2)
        {
            Time.fixedDeltaTime = 0.02f;
            Debug.LogWarning("Settings updated to level " + level);
        }
    }

	protected bool mGameLoading=true;
    /*********************************
    * Critical functions and some ***
    * virtual ones as well depending 
    * on the current game type
    */

    public void ChangeState(GamePlayState aNextState){
		// Only two target states touch the HUD: getting bowler and batsman ready shows it, the
		// third umpire display hides it, and every other state leaves it as it is.
		mStateController.SetState ((int)aNextState, false);

		if (aNextState == GamePlayState.STATE_GET_BOWLER_BATSMAN_READY) {
			ShowHUD (true);
		}
		if (aNextState == GamePlayState.STATE_THIRD_UMPIRE_DISPLAY) {
			ShowHUD (false);
		}

	}

	/// <summary>
	/// No-op by default, so ChangeState has no HUD effect unless a subclass overrides it.
	/// </summary>
	public virtual void ShowHUD(bool show){}

	/// <summary>
	/// GetDelivery supplies the delivery string StartBowling hands to CEI_throwBall.
	/// </summary>
	public abstract void Replay();
	public abstract string GetDelivery();


	public abstract void Restart();
	public abstract void Revive();
	public abstract void CancelRevive ();
	public abstract string GetUniqueMatchID();
	public abstract void SaveMatch ();
	public abstract void DeleteSavedMatch ();


	#region Events

	protected List<BowlerdeliveryBucketContainer> mBowlerdeliveryBucketContainerList = new List<BowlerdeliveryBucketContainer>();

	/// <summary>
	/// Registration uses +=, so adding the same handler twice makes it run twice per event, and
	/// each unregister call removes only one copy.
	/// </summary>
	public static void RegisterRevivePopupTriggerCallback(ShowRevivePopupDelegate aReviveTriggeredCallBack){
		mActiveRevivePopupCallBack += aReviveTriggeredCallBack;
	}
	public static void UnRegisterRevivePopupTriggerCallback(ShowRevivePopupDelegate aReviveTriggeredCallBack){
		mActiveRevivePopupCallBack -= aReviveTriggeredCallBack;
	}

	public static void RegisterFirstBallOfOverTriggerCallBack(FirstBallOfOverDelegate aFirstBallOfOverTriggerCallBack) {
		mFirstBallOfOverTriggerCallBack += aFirstBallOfOverTriggerCallBack;
	}
	public static void UnRegisterFirstBallOfOverTriggerCallBack(FirstBallOfOverDelegate aFirstBallOfOverTriggerCallBack){
		mFirstBallOfOverTriggerCallBack -= aFirstBallOfOverTriggerCallBack;
	}

	public static void RegisterStateChangeCallBack(OnStateChangeCallBack aCallBack) {
		mStateChangeCallBack += aCallBack;
	}
	public static void UnRegisterStateChangeCallBack(OnStateChangeCallBack aCallBack){
		mStateChangeCallBack -= aCallBack;
	}

	public static void RegisterReviveTriggeredCallBack(ReviveTriggeredDelegate aCallBack){
		mReviveTriggeredCallBack += aCallBack;
	}
	public static void UnRegisterReviveTriggeredCallBack(ReviveTriggeredDelegate aCallBack){
		mReviveTriggeredCallBack -= aCallBack;
	}
	/// <summary>
	/// A multicast delegate with no listeners is null, hence the check; an exception thrown by one
	/// listener stops the listeners after it.
	/// </summary>
	public static void InvokeReviveTrigger(){
		if (mReviveTriggeredCallBack != null) {
			mReviveTriggeredCallBack ();
		}
	}

	public static void RegisterRestartTriggeredCallBack(RestartTriggeredDelegate aCallBack){
		mRestartTriggeredCallBack += aCallBack;
	}
	public static void UnRegisterRestartTriggeredCallBack(RestartTriggeredDelegate aCallBack){
		mRestartTriggeredCallBack -= aCallBack;
	}

	public static void RegisterBatsManOutTriggeredCallBack(BatsManOutDeleget aCallBack){
		mBatsManOutDeleget += aCallBack;
	}
	public static void UnRegisterBtsManOutTriggeredCallBack(BatsManOutDeleget aCallBack){
		mBatsManOutDeleget -= aCallBack;
	}
	public static void InvokeRestartTriggerCallBack(){
		if (mRestartTriggeredCallBack != null) {
			mRestartTriggeredCallBack ();
		}
	}
		
	public static void InvokeStateChangeTrigger(GamePlayState aState){
		if (mStateChangeCallBack != null) {
			mStateChangeCallBack (aState);
		}
	}

	public static void InvokeFirstBallOfOverTriggerCallBack(int aCurrentOver) {
		if (mFirstBallOfOverTriggerCallBack != null) {
			mFirstBallOfOverTriggerCallBack (aCurrentOver);
		}
	}

	public static void InvokeBatsManOutTriggerCallBack(ScoreCard aScoreCard) {
		if (mBatsManOutDeleget != null) {
			mBatsManOutDeleget (aScoreCard);
		}
	}

	/// <summary>
	/// Fires the revive popup delegate, not mReviveTriggeredCallBack; InvokeReviveTrigger is what
	/// raises the latter.
	/// </summary>
	public void BroadcastReviveTriggeredEvent(){
		if (mActiveRevivePopupCallBack != null) {
			mActiveRevivePopupCallBack ();
		}
	}

	#endregion

	/*********************
	 * Common functions **
	 */

	public void SetBowlingBattingParamForEachDelivery(bool setField=false){
		// Reads handedness from the current bowler and the striker, then sends the striker and
		// non-striker model indices, the bowler with the animation id from GetBowlerType, and the
		// bowling side to the core engine. The side depends on the batsman's hand, not the
		// bowler's.
		int lBowwlerTeamIndex = (int)mBowlingLineup.GetCurrBowler()._IndexTeam;
		bool isBowlerLefty = ((mBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingHand == Cricketer.HAND.LEFT)?true:false);
		bool isBatsmanLefty = ((mBattingLineup._BatsManOnStrike.AssignedCricketer._BattingHand == Cricketer.HAND.LEFT)?true:false);

		mGameManagerRef.pCoreEngineRef.setStrikerAndNonStrikerID((int)mBattingLineup._BatsManOnStrike._IndexInModelList,(int)mBattingLineup._BatsManNonStrike._IndexInModelList,true);
		mGameManagerRef.pCoreEngineRef.CEI_SetBowler(lBowwlerTeamIndex,GetBowlerType(isBowlerLefty),isBowlerLefty);
		mGameManagerRef.pCoreEngineRef.CEI_setBowlerSide(isBatsmanLefty);

		mGameManagerRef.pCoreEngineRef.setBatsmanLefty(isBatsmanLefty);

		// In EVENT mode a batsman's zone and power data reach CoreBattingScript only the first
		// time their cricketer id faces. For example, id 7 gets its params and is added to the
		// list, so later deliveries to id 7 skip this block.
		if (pGameMode == GameMode.EVENT && !mBatParamsetList.Contains (mBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId)) {
			BatZonePowerData lBatZonePowerData = StaticGameData.Instance.GetBatZonePowerData (mBattingLineup._BatsManOnStrike.AssignedCricketer._ZonePower);
			mGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript> ().SetBatParams (lBatZonePowerData._MiddleZone, lBatZonePowerData._MiddleWidth, lBatZonePowerData._TopZone, lBatZonePowerData._BottomZone, lBatZonePowerData._LeftZone, lBatZonePowerData._RightZone, mBattingLineup._BatsManOnStrike.AssignedCricketer._BaseBattingStrength, lBatZonePowerData._MiddlePower, lBatZonePowerData._TopPower, lBatZonePowerData._BottomPower, lBatZonePowerData._LeftPower, lBatZonePowerData._RightPower);
			mBatParamsetList.Add (mBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId);
		}

		// StartBowling calls with the default false, so the field is only reset when a caller asks
		// for it.
		if(setField)
			SetFieldingPresets (mBowlingLineup.GetAssignedCricketerForCurrBowler (), mBattingLineup._BatsManOnStrike.AssignedCricketer);
	}

	/// <summary>
	/// Cricketer ids whose bat parameters are already applied; ids are only ever added, so each
	/// cricketer is configured once per component.
	/// </summary>
	List<int> mBatParamsetList = new List<int>();

	/// <summary>
	/// Clears the pending-batsman flag and advances the batting lineup through GetNextBatsman.
	/// </summary>
	public void LoadNextBatsMan()
	{
		// Logic to load the next batsmen
		mGetNext_BatsmanFlag = false;
		Debug.Log ("NextBats Man Loading");
		Cricketer lNextBatsman = mBattingLineup.GetNextBatsman ();

	}

	/// <summary>
	/// Maps the bowler's type to a preset group: FAST to FAST, FAST_MEDIUM, MEDIUM or MEDIUM_FAST
	/// to MEDIUM, LEG_SPIN to LEFGSPIN, and OFF_SPIN to OFFSPIN. Any other type keeps the FAST
	/// default. The chosen group is returned.
	/// </summary>
	protected virtual FieldPresetData.BowlerType SetFieldingPresets (Cricketer nextBowler, Cricketer strikerBatsman) {
		//Load fieldingPreset
		Debug.Log("SetFieldingPresets");
		int lOverIdx = pScoreCardData.pScore.OverDataList.Count;
		FieldPresetData.BowlerType lBT = FieldPresetData.BowlerType.FAST;
		if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST)
			lBT = FieldPresetData.BowlerType.FAST;
		else if ((nextBowler._BowlingType == Cricketer.BOWLING_TYPE.FAST_MEDIUM) || (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM)
			|| (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.MEDIUM_FAST))
			lBT = FieldPresetData.BowlerType.MEDIUM;
		else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.LEG_SPIN)
			lBT = FieldPresetData.BowlerType.LEFGSPIN;
		else if (nextBowler._BowlingType == Cricketer.BOWLING_TYPE.OFF_SPIN)
			lBT = FieldPresetData.BowlerType.OFFSPIN;

		// lOverIdx is the number of entries in OverDataList. For example, in a 5-over match with 3
		// entries the field becomes POWERPLAY whatever the bowler. In a 3-over match only 3
		// entries triggers it.
		if (mTotalOvers == 3) {
			if (lOverIdx == 3) {
				lBT = FieldPresetData.BowlerType.POWERPLAY;
			}
		} else if (mTotalOvers == 5) {
			if (lOverIdx == 3) {
				lBT = FieldPresetData.BowlerType.POWERPLAY;
			} else if (lOverIdx == 5) {
				lBT = FieldPresetData.BowlerType.POWERPLAY;
			}
		}

		// Right-handed unless the striker bats left, so presets follow the batsman's stance.
		FieldPresetData.Hand lH = FieldPresetData.Hand.RIGHT;
		if (strikerBatsman._BattingHand == Cricketer.HAND.LEFT)	
			lH = FieldPresetData.Hand.LEFT;
		
	
		// Positions are loaded into the shared preset data for this group and hand before the
		// engine is told to set the field.
		GamePlayData.Instance._GamePlayParams._FieldPresets.LoadPosition (lBT, lH);

		(pGameManagerRef.pCoreEngineRef).CEI_SetField();
		return lBT;
    }

    /// <summary>
    /// Pairs a bowler with a list of delivery strings.
    /// </summary>
    [Serializable]
    public class BowlerdeliveryBucketContainer{
    	Bowler mAssignedBowler;
    	string[] _DeliveryList;

    	public Bowler AssignedBowler{
    		get{ return mAssignedBowler; }
    		set{ mAssignedBowler = value; }
    	}

    	public string[] DeliveryList{
    		set{ _DeliveryList = value; }
    		get{ return _DeliveryList; }
    	}
    }
    
	protected void ResetDeliveryList(){
		mBallIndex = 0;
	}

    /// <summary>
    /// The current-bowler index is read before and after GetNextBowler, so the first SetCap call
    /// hits the outgoing bowler and the second the incoming one; swapping the order would touch the
    /// wrong fielder. It then marks the field for setting, restarts the ball index and sets
    /// QualitySettingHandler.DO_CHECK.
    /// </summary>
    public void LoadNextBowler()
    {
        mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(true);

        mGetNext_BowlerFlag = false;
        mBowlingLineup.GetNextBowler();

        mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()].GetComponent<CricketCharacter>().SetCap(false);

        mSetField = true;
		ResetDeliveryList ();

		QualitySettingHandler.DO_CHECK = true;
    }

    public GameObject GetCurrBatsmanGO()
    {

        // The batsman object is picked by the striker's team index, while the bowler below uses
        // the lineup's absolute index into the fielder list.
        GameObject lBatsmanGO = mCharacterLoader.List_BatsmanGO[(int)mBattingLineup._BatsManOnStrike._IndexTeam];
        return lBatsmanGO;

    }
    public GameObject GetCurrBowlerGO()
    {
        GameObject lFielderGO = mCharacterLoader.List_FielderGO[mBowlingLineup.GetCurrBowlerAbsoluteIndex()];
        return lFielderGO;


    }

#region Core Engine Functions

	/// <summary>
	/// Finds the current bowler's type through _ListBowler[_CurrBowlerIndex] and builds both a
	/// right-hand and a left-hand engine id. The flag picks which one is returned. Types not
	/// matched below keep FAST_BOWLER_1 and FAST_BOWLER_LEFTY.
	/// </summary>
	CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID GetBowlerType(bool isBowlerLeftyP)
	{

		Cricketer.BOWLING_TYPE lBowlerType = mBowlingLineup._ListBowler[mBowlingLineup._CurrBowlerIndex].AssignedCricketer._BowlingType;

		CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1;
		CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;
		if (lBowlerType == Cricketer.BOWLING_TYPE.FAST) {

            lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1;
            lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;

        } else if (lBowlerType == Cricketer.BOWLING_TYPE.MEDIUM_FAST) {
            // Both branches pick the same ids, so the animation variation makes no difference for
            // pace bowlers.
            switch (_AnimationVariation)
            {
                case 1:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;
                    break;
                default:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;
                    break;
            }
		} else if (lBowlerType == Cricketer.BOWLING_TYPE.FAST_MEDIUM) {
            switch (_AnimationVariation)
            {
                case 1:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;
                    break;
                default:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY;
                    break;
            }
		} else if (lBowlerType == Cricketer.BOWLING_TYPE.MEDIUM) {
            switch (_AnimationVariation)
            {
                case 1:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1;
                    break;
                default:
                    lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1;
                    lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_LEFTY_1;
                    break;
            }
        }
        else if (lBowlerType == Cricketer.BOWLING_TYPE.LEG_SPIN) {
			switch(_AnimationVariation)
			{
			case 1:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1;
				break;
			// For example, a leg spinner with variation 2 returns LEG_SPINNER_2 when right-handed,
			// but still LEG_SPINNER_LEFTY_1 when left-handed.
			case 2:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1;
				break;
			default:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1;
				break;
			}
		} else if (lBowlerType == Cricketer.BOWLING_TYPE.OFF_SPIN) {

			switch(_AnimationVariation)
			{
			case 1:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1;
				break;
			// Unlike leg spin, variation 2 also changes the left-handed id, to
			// OFF_SPINNER_LEFTY_2.
			case 2:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2;
				break;
			default:
				lCoreEngineBowlerType = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1;
				lCoreEngineBowlerTypeLeftyID = CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1;
				break;
			}
		}
		return (isBowlerLeftyP ? lCoreEngineBowlerTypeLeftyID : lCoreEngineBowlerType);

	}

    public void StartBowling()
    {
        // Bowling starts only while waiting for user input. In any other state the call is logged
        // and nothing changes.
        if (pCurrGamePlayState == GamePlayState.STATE_WAIT_FOR_USER_INPUT)
        {
            // Order matters: params and batting reset happen before the throw, and the state moves
            // to the core loop only after the engine is told bowling has started.
            SetBowlingBattingParamForEachDelivery();
            mGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
            // The VR log is emptied here, so after the append below it holds only the current
            // delivery.
            VRManager.pVRManagerInstance.logString = string.Empty;
            string lDelivery = GetDelivery();
            mGameManagerRef.pCoreEngineRef.CEI_throwBall(lDelivery);
            Debug.LogError("BOWL: " + lDelivery);
            VRManager.pVRManagerInstance.logString += "\nBOWL: "+lDelivery;
            mGameManagerRef.pCoreEngineRef.CEI_setStartBowlingStatus(true);

            ChangeState(GamePlayState.STATE_IN_CORE_LOOP);
        }
        else
        {
            Debug.Log("Trying to Start Bowling from not valid state :" + pCurrGamePlayState);
        }
    }

	#endregion

    #region Third Umpire Functions

    public ThirdUmpireDisplay ShowThirdUmpireDigitalScreen()
    {
        // Enables the animator of the first ThirdUmpireDisplay found in the scene and returns that
        // display.
        ThirdUmpireDisplay lThirdUminarraDigitalScreen = GameObject.FindObjectOfType<ThirdUmpireDisplay>();
        lThirdUminarraDigitalScreen._Animator.enabled = true;
        return lThirdUminarraDigitalScreen;
    }
    #endregion

    public void SetAllCharcterPosOutofFrustum()
    {

        // Parks every batsman, fielder and both umpires at y = -1000 so they are out of view
        // without being disabled.
        Vector3 lPos = new Vector3(0f, -1000, 0f);
        for (int i = 0; i < mCharacterLoader.List_BatsmanGO.Length; i++)
        {
            mCharacterLoader.List_BatsmanGO[i].transform.position = lPos;
        }
        for (int i = 0; i < mCharacterLoader.List_FielderGO.Length; i++)
        {
            mCharacterLoader.List_FielderGO[i].transform.position = lPos;
        }
        mCharacterLoader.UmpireGO.transform.position = lPos;
		mCharacterLoader.LegUmpireGO.transform.position = lPos;
    }

    public void SetAllCharcterPosOnGround()
    {

        // Gives the engine the loaded models in single-player mode and puts fielders at height 0.
        mGameManagerRef.pCoreEngineRef.setMultiplayerMode(false);
        mGameManagerRef.pCoreEngineRef.setFielderModels(mCharacterLoader.List_FielderGO);
        mGameManagerRef.pCoreEngineRef.setBatsmanModels(mCharacterLoader.List_BatsmanGO);
        mGameManagerRef.pCoreEngineRef.setUmpireModels(mCharacterLoader.UmpireGO, mCharacterLoader.LegUmpireGO);
        mGameManagerRef.pCoreEngineRef.setFielderY(0);
    }

    public void OnDestroy()
    {
    }

    #region Binary Data Functions

    /// <summary>
    /// Writes to persistentDataPath/&lt;key&gt;.bin, and File.Create replaces any file of that
    /// name. BinaryWriter stores each int as 4 little-endian bytes, so 3 values give a 12-byte
    /// file. Only IOException is caught, and failures are logged rather than thrown.
    /// </summary>
    public static void SaveDataInBinary(string aKey, int[] aData)
    {
        BinaryWriter lWriter = null;

        try
        {
            FileStream lFile = File.Create(Application.persistentDataPath + "/" + aKey + ".bin");
            lWriter = new BinaryWriter(lFile);
        }
        catch (IOException lException)
        {
            Debug.Log(lException.Message + "\n Cannot create file.");
            return;
        }

        try
        {
            for (int i = 0; i < aData.Length; i++)
            {
                lWriter.Write(aData[i]);
            }
        }
        catch (IOException lException)
        {
            Debug.Log(lException.Message + "\n Cannot write to file.");
            return;
        }
        lWriter.Close();

    }

    /// <summary>
    /// Returns null if opening or reading raises IOException, which includes a missing file, since
    /// FileNotFoundException derives from it. An empty file gives an empty array.
    /// </summary>
    public static int[] ReadDataFromBinary(string aKey)
    {

        BinaryReader lReader;
        List<int> lList = new List<int>();

        try
        {
			FileStream lFile = File.Open(Application.persistentDataPath + "/" + aKey + ".bin", FileMode.Open);
            lReader = new BinaryReader(lFile);

        }
        catch (IOException lException)
        {
            Debug.Log(lException.Message + "\n Cannot open file.");
            return null;
        }

        try
        {
            // Integer division sets the count, so trailing bytes that do not fill an int are
            // ignored; a 14-byte file yields 3 values.
            for (int i = 0; i < (lReader.BaseStream.Length/4); i++)
            {
                lList.Add(lReader.ReadInt32());
            }
        }
        catch (IOException lException)
        {
            Debug.Log(lException.Message + "\n Cannot read from file.");
            return null;
        }
        lReader.Close();
        
        return lList.ToArray();
    }

    #endregion
}
