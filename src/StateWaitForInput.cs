using UnityEngine;

/// <summary>
/// State wait for input.
/// </summary>
public class StateWaitForInput : IState {
	#region Public Methods

	#endregion Public Methods

	#region Public Methods

	#region Private Members

	private int mStateId;
	/// <summary>
	/// In this mode the state does nothing on its own. The transition out of waiting for input
	/// happens elsewhere.
	/// </summary>
	private GamePlayBase mGamePlayScriptRef;

	#endregion Private Members

	#region Private Constructors

	private StateWaitForInput () {

	}

	#endregion Private Constructors

	#region Public Constructors

	public StateWaitForInput (int aStateId, GamePlayBase aGamePlayScriptRef) {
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
	/// </summary>
	public void Update () {

		// The WAITFORSTARTBOWLING check has an empty body, so Update has no effect.
		if (this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE () == CoreEngineInterfaceScript.CEI_GAMESTATE.WAITFORSTARTBOWLING) {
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
