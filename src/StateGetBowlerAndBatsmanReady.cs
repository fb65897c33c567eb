/*
 * Prepares each delivery. One frame after Entry, Update checks whether the current over already
 * holds six valid balls; if so it fires the first-ball-of-over callback and, in event mode, plays
 * a bowler-entry cutscene with a player card before handing over. SetUserControl resets broadcasts
 * and batting, sets the per-delivery parameters and the last-ball flag, and moves to the
 * wait-for-input state. The cutscene path ends through cbCutSceneOver, which calls the
 * single-scene callback with BowlerEntry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State select bowler.
/// </summary>
public class StateGetBowlerAndBatsmanReady : IState, ICutsceneHandler {
	#region Public Methods

	#endregion Public Methods

	#region Public Methods

	#region Private Members

	private int mStateId;
	private IGamePlay mGamePlayScriptRef;
	private List<CutSceneType> mCutSceneList = new List<CutSceneType>();
	private GamePlayEventMode mGamePlayEventMode;

	/// <summary>
	/// Frame counter. Entry sets 1, the first Update only lowers it to 0, and the second acts and
	/// lowers it to -1. Later Updates do nothing until Entry runs again.
	/// </summary>
	private int mWaitCnt = 1;

	#endregion Private Members

	#region Private Constructors

	private StateGetBowlerAndBatsmanReady () {

	}

	#endregion Private Constructors

	#region Public Constructors

	public StateGetBowlerAndBatsmanReady (int aStateId, IGamePlay aGamePlayScriptRef) {
		this.mStateId = aStateId;
		this.mGamePlayScriptRef = aGamePlayScriptRef;
	}

	#endregion Public Constructors

	#region Public Methods
	/// <summary>
	/// Entry this instance.
	/// </summary>
	public void Entry () {
		this.mWaitCnt = 1;
		//1 frame wait.
	}

	private void SetUserControl()
	{
		this.mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.Reset ();
		this.mGamePlayScriptRef.SetBowlingBattingParamForEachDelivery (true);

		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CoreBattingObj.GetComponent<CoreBattingScript>().resetBatting();
		//Resetting Batting just for User Input.

		this.mGamePlayScriptRef.pIsLastBall = (this.mGamePlayScriptRef.pScoreCardData.GetCurrentOverBall() == 5) ? true : false;

		this.mGamePlayScriptRef.pIsUserControlSetManually = false;
		this.mGamePlayScriptRef.ChangeState (GamePlayState.STATE_WAIT_FOR_USER_INPUT);
	}

	public void PlayCutScene(CutSceneType[] _aArray)
	{
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.setUserControlStatus(true);
		// The static event is subscribed here and removed in cbCutSceneOver, so each playback adds
		// one handler.
		CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
		this.mGamePlayScriptRef.pCutSceneManagerInstance.PlayInGameCutScene(_aArray);
	}
	//BowlerEntry
	public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType) {
		if (aCutscenneType == CutSceneType.BowlerEntry) {
			// mGamePlayEventMode is assigned only in Update's event-mode branch, so this callback
			// relies on that branch having run first.
			this.mGamePlayEventMode.ShowHUD(false);

			Cricketer _Cricketer =  this.mGamePlayScriptRef.pBowlingLineup.GetCurrBowler ().AssignedCricketer;
			int _IDCricketer  = _Cricketer._IDCrickerterDB;

			this.mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerEntryCard (
				new List<int>(){_IDCricketer},true,"NEXT OVER",
				_Cricketer._Name,
				I2Utility.Instance.GetTermValue (_Cricketer._BowlingType.ToString ()));
		}
	}
	/* callback to cutscene complete delegate. */
	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_ ) {
		if (cutSceneType_ == CutSceneType.BowlerEntry) {

			this.mCutSceneList.Clear();
			this.mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit ();
			this.mGamePlayEventMode._IsCutScenePlaying = false;
			this.mGamePlayEventMode.ShowHUD(true);		
			this.SetUserControl ();
		}
	}
	public void cbCutSceneOver()
	{
		CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
		this.mGamePlayEventMode.SetAllCharcterPosOnGround ();
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(false);
		// The manager reports the end of the whole list: the bowler's entry, its one scene, is over.
		CbOnSingleIngameCutSceneOver(null, CutSceneType.BowlerEntry);
	}
	/* callback to cutscene complete delegate... - END */

	/// <summary>
	/// Exit this instance.
	/// </summary>
	public void Exit () {

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update () {

		if (this.mWaitCnt == 0) {

			// Six valid balls means the over on the card is complete, so this delivery opens a new
			// one. In any other mode, or with fewer than six balls, control goes straight to
			// SetUserControl.
			if(this.mGamePlayScriptRef.pScoreCardData.pScore.GetCurrentOver ()._ValidBallCount == 6)
			{
				GamePlayBase.InvokeFirstBallOfOverTriggerCallBack( this.mGamePlayScriptRef.pScoreCardData.GetCurrentOverCount ());

				if (ProfileManager.Instance.GetCurrGameMode () == GameMode.EVENT) {

					// The cast throws unless the game-play object is a GamePlayEventMode; the
					// cutscene callbacks use this reference.
					this.mGamePlayEventMode = (GamePlayEventMode)(mGamePlayScriptRef);
					mGamePlayEventMode._IsCutScenePlaying = true;
					mCutSceneList.Add (CutSceneType.BowlerEntry);
					this.mGamePlayEventMode.ShowHUD (false);
					this.PlayCutScene (mCutSceneList.ToArray ());

				} else {

					this.SetUserControl ();
				}

			}else  if(this.mGamePlayScriptRef.pScoreCardData.pScore.GetCurrentOver ()._ValidBallCount < 6 || ProfileManager.Instance.GetCurrGameMode () != GameMode.EVENT)	
			{
				this.SetUserControl ();
			}
		}

		if (this.mWaitCnt >= 0) {
			this.mWaitCnt--;
		}
	}


	#endregion Public Methods


	#region Public Properties

	public int pStateId{
		get {
			return mStateId;
		}
	}

	#endregion Public Properties
	#endregion Public Methods
}
