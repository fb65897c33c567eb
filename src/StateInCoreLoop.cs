/*
 * Watches the core engine while a delivery is in play, and leaves this loop for rule application
 * or the third-umpire screen once the core reports an outcome.
 */
using UnityEngine;

public class StateInCoreLoop : IState {
	#region Public Methods

	#endregion Public Methods

	#region Public Methods

	#region Private Members

	private int mStateId;
	private IGamePlay mGamePlayScriptRef;

	#endregion Private Members

	#region Private Constructors

	private StateInCoreLoop () {

	}

	#endregion Private Constructors

	#region Public Constructors

	public StateInCoreLoop (int aStateId, IGamePlay aGamePlayScriptRef) {
		this.mStateId = aStateId;
		this.mGamePlayScriptRef = aGamePlayScriptRef;
	}

	#endregion Public Constructors

	#region Public Methods
	/// <summary>
	/// Entry this instance.
	/// </summary>
	public void Entry () {

	}

	/// <summary>
	/// Exit this instance.
	/// </summary>
	public void Exit () {


	}

	/// <summary>
	/// Update this instance.
	/// This is where wicket/possible score/ stop button game logic would come.
	/// </summary>
	public void Update () {

		// Polled each frame. WAITFORSTARTBOWLING or USER_CONTROL_ON means the delivery is
		// finished, so the game rules are applied. The third-umpire screen opens only when the
		// game state and the umpire's internal state both report the third umpire; any other state
		// keeps this state running.
		if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING
			|| this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON) 
		{
			Debug.Log ("Chnage state to STATE_APPLY_GAME_RULE");
			this.mGamePlayScriptRef.ChangeState (GamePlayState.STATE_APPLY_GAME_RULE);	
		} else if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.THIRD_UMPIRE_STATE 
			&& this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetUmpireInternalState () == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_THIRD_UMPIRE) 
		{
			Debug.Log ("Chnage state to STATE_THIRD_UMPIRE_DISPLAY");
			this.mGamePlayScriptRef.ChangeState (GamePlayState.STATE_THIRD_UMPIRE_DISPLAY);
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
