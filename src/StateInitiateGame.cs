/*
 * Starts the match. Entry turns the batsman's helmet on, resets the core if it is still in user
 * control, refreshes the HUD and moves straight to getting bowler and batsman ready. The
 * cutscene-over callback does the same steps, and PlayCutScene only turns the helmet on.
 */
using UnityEngine;

/// <summary>
/// State Start.
/// </summary>
public class StateInitiateGame : IState, ICutsceneHandler {
	#region Public Methods

	#endregion Public Methods

	#region Public Methods

	#region Private Members

	private int mStateId;
	private GamePlayLegendaryMode mGamePlayScriptRef;

	#endregion Private Members

	#region Private Constructors

	private StateInitiateGame () {

	}

	#endregion Private Constructors

	#region Public Constructors

	public StateInitiateGame (int aStateId, IGamePlay aGamePlayScriptRef) {
		this.mStateId = aStateId;
		// The cast throws unless the game-play object is a GamePlayLegendaryMode.
		this.mGamePlayScriptRef = (GamePlayLegendaryMode)(aGamePlayScriptRef);
	}

	#endregion Public Constructors

	#region Public Methods
	/// <summary>
	/// Entry this instance.
	/// </summary>
	public void Entry () {
	    ActivateHelmet();

		if(this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
		{
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
		}

		this.mGamePlayScriptRef.pScoreCardData.UpdateHud();

		this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
	}

	/// <summary>
	/// Exit this instance.
	/// </summary>
	public void Exit () {
	}

	public void ActivateHelmet()
	{
		// The helmet is switched only when the main controller is not loading left-handed;
		// otherwise nothing happens, and DeActivateHelmet follows the same rule.
		if (!ss.MainContoller.pInstance._LoadLefthanded) {
			mGamePlayScriptRef.GetCurrBatsmanGO ().GetComponent<HeroCricketerCharacter> ().ActivateHelmet ();
		}
	}

	public void DeActivateHelmet()
	{
		if (!ss.MainContoller.pInstance._LoadLefthanded) {
			mGamePlayScriptRef.GetCurrBatsmanGO ().GetComponent<HeroCricketerCharacter> ().DeactivateHelmet ();
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update () {
	}

	#endregion Public Methods


	#region Public Properties
	public int pStateId{


		get {
			return mStateId;
		}
	}

	#endregion Public Properties

	public void PlayCutScene(CutSceneType[] type_)
	{
		ActivateHelmet ();
	}


	/* callback to cutscene complete delegate. */
	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_ ) {
	}

	public void cbCutSceneOver()
	{
	    ActivateHelmet();
		//Here we need to call a core method to reset game
		this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
		// Unlike Entry, this resets the core whatever its state, and refreshes the HUD after the
		// state change has been requested.
		this.mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		this.mGamePlayScriptRef.pScoreCardData.UpdateHud();
	}
	/* callback to cutscene complete delegate... - END */

	#endregion Public Methods
}
