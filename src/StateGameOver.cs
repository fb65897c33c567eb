/*
 * Ends the match flow. On Entry a multiplayer game marks this player's game as over and shows the
 * season HUD's waiting object, while any other game moves the game manager to its OVER state.
 */
using UnityEngine;

public class StateGameOver : IState {
	#region Public Methods

	#endregion Public Methods

	#region Public Methods

	#region Private Members

	private int mStateId;
	private IGamePlay mGamePlayScriptRef;

	#endregion Private Members

	#region Private Constructors

	private StateGameOver () {

	}

	#endregion Private Constructors

	#region Public Constructors

	public StateGameOver (int aStateId, IGamePlay aGamePlayScriptRef) {
		this.mStateId = aStateId;
		this.mGamePlayScriptRef = aGamePlayScriptRef;
	}

	#endregion Public Constructors

	#region Public Methods
	/// <summary>
	/// Entry this instance.
	/// </summary>
	public void Entry () {
		// In multiplayer the game manager's state is left unchanged here; only the VR manager
		// flags and the waiting object change.
		if(VRManager.pVRManagerInstance.isMultiplayer)
		{
			VRManager.pVRManagerInstance.isMyGameOver = true;
			VRManager.pVRManagerInstance.multiplayerGameOver = true;

			VRManager.pVRManagerInstance.pUISeasonModeHud.waitingGameObject.SetActive(true);
		}
		else
		{
			this.mGamePlayScriptRef.pGameManagerRef.ChangeState (GameManagerStates.OVER);
		}
	}

	/// <summary>
	/// Exit this instance.
	/// </summary>
	public void Exit () {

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
	#endregion Public Methods
}
