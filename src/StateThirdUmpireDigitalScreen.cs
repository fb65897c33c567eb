/*
 * Runs the third-umpire review. Entry shows the digital screen, places the core's user-control
 * camera at the screen's own camera, and subscribes to the display's decision and done events.
 * Update polls until the core's third umpire is initialized, then reads the run-out decision once
 * and plays the Out or Not-out animation. The decision event triggers commentary and resets the
 * core's third umpire; the done event writes the decision back into the core and moves to rule
 * application. Exit restores the camera's settings and hides it.
 */
using UnityEngine;

public class StateThirdUmpireDigitalScreen : IState
{
	private int mStateId;
	private IGamePlay mGamePlayScriptRef;

	private ThirdUmpireDisplay mDisplay;

	private int mCamLayermask;
	private bool mRunOut;
	private CameraClearFlags mCamClearFlags;

	/// <summary>
	/// Guards Wait so the decision is read and the animation started once per Entry.
	/// </summary>
	private bool mDone;
	public StateThirdUmpireDigitalScreen (int aStateId, IGamePlay aGamePlayScriptRef) 
	{
		this.mStateId = aStateId;
		this.mGamePlayScriptRef = aGamePlayScriptRef;
	}

	public int pStateId{
		get {
			return mStateId;
		}
	}

		public void Entry () {			
			mDisplay = this.mGamePlayScriptRef.ShowThirdUmpireDigitalScreen ();

			// Passing true includes inactive cameras. cams[0] requires at least one camera under
			// the display, and its pose and field of view are copied before it is turned off.
			Camera[] cams = mDisplay.GetComponentsInChildren<Camera> (true);

			Camera replayCam = this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getCoreCamera ().userControlCamera;
			replayCam.gameObject.SetActive (true);
			replayCam.enabled = true;

			replayCam.transform.position = cams [0].transform.position;
			replayCam.transform.rotation = cams [0].transform.rotation;
			replayCam.fieldOfView = cams [0].fieldOfView;

			cams [0].enabled = false;
			replayCam.enabled = true;

			// Save Cam Clear state
			mCamClearFlags = replayCam.clearFlags;

			//Save Cam Layer mask
			mCamLayermask = replayCam.cullingMask;

			// The clear flags and culling mask were saved just above so Exit can restore them;
			// until then the camera draws the skybox and the main camera's layers.
			replayCam.clearFlags = CameraClearFlags.Skybox;
			replayCam.cullingMask = Camera.main.cullingMask;

			// Static events; each handler removes itself when it fires.
			ThirdUmpireDisplay.OnDecisionDone += ThirdUmpireDisplay_OnDecisionDone;
			ThirdUmpireDisplay.OnDone += ThirdUmpireDisplay_OnDone;

			mDone = false;
		}

		private void Wait()
		{
			if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_ThirdUmpireInitialized () && !mDone) 
			{
				mGamePlayScriptRef.pGameManagerRef.pGamePlayEventBroadCasting.BroadCastEvent 
				(GamePlayEventBroadcasting.Event.THIRD_UMPIRE_STATE);

				// True selects the Out animation, the out commentary and the run-out out state;
				// false selects the not-out path.
				mRunOut = mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_getThirdUmpireDecision();

				Debug.Log("<color=red> THIRD UMPIRE Entry "+mRunOut+"</color>");

				if (mRunOut) 
				{
					mDisplay.PlayAnim (ThirdUmpireDisplay.DisplayType.Out,10.0f);
				} 
				else 
				{
					mDisplay.PlayAnim (ThirdUmpireDisplay.DisplayType.Notout,10.0f);
				}

				mDone = true;
			}
		}

		void ThirdUmpireDisplay_OnDecisionDone ()
		{			
			if (mRunOut) 
			{
				if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.myCommentaryDelegate != null) 
				{
					mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.myCommentaryDelegate
					(CoreEngineInterfaceScript.TriggerCommentaryType.THIRD_UMPIRE_OUT, 0);
				}
			}       
			else 
			{
				if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.myCommentaryDelegate != null) 
				{
					mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.myCommentaryDelegate
					(CoreEngineInterfaceScript.TriggerCommentaryType.THIRD_UMPIRE_NOT_OUT, 0);
				}
			}

			mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_ThirdUmpireReset (); 

			ThirdUmpireDisplay.OnDecisionDone -= ThirdUmpireDisplay_OnDecisionDone;
		}

		void ThirdUmpireDisplay_OnDone ()
		{
			// The core is moved to UMPIRE_STATE first. An out then sets OUTRUNOUT on both the core
			// and the ball module and makes the fielders celebrate, while a not-out only sets the
			// umpire's internal state.
			mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.setCEIGameState (CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE);

			CoreEngineInterfaceScript myScript = mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.GetComponent<CoreEngineInterfaceScript> ();

			if (mRunOut) 
			{
				Debug.Log("<color=red><b> THIRD UMPIRE DEICSION OUT </b></color>");
				myScript.coreFieldingScriptRef.PlayCelebrateAnimAllFielders (myScript.CEI_GetBowlerId());
				myScript.setCEIOutState (CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
				mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT);
				mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CoreBallModuleObj.GetComponent <CoreBallModuleScript> ().setOutStatus(true, CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
				myScript.getCoreCamera ().resetThirdUmpireReplay ();
			} 
			else 
			{
				Debug.Log("<color=red><b> THIRD UMPIRE DEICSION NOT OUT </b></color>");		
				mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_SetUmpireInternalState(CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT);
				myScript.getCoreCamera ().resetThirdUmpireReplay ();
			}

			ThirdUmpireDisplay.OnDone -= ThirdUmpireDisplay_OnDone;
			mGamePlayScriptRef.ChangeState (GamePlayState.STATE_APPLY_GAME_RULE);

			Debug.Log("<color=red> THIRD UMPIRE "+mRunOut+"</color>");
		}

		public void Exit () {
			Camera replayCam = this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getCoreCamera ().userControlCamera;

			// Restore Cam Clear state
			replayCam.clearFlags = mCamClearFlags;

			//Restore Cam Layer mask
			replayCam.cullingMask = mCamLayermask;

			//Deactivate Cam
			replayCam.gameObject.SetActive (false);
			replayCam.enabled = false;

			//Reset Anim and Activate own camera of sim
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_handleReplaySkip ();
			// After replay-skip handling, the core's main camera is reactivated and the display's
			// animator disabled; mDone is cleared along with it.
			this.mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getCoreCamera ().mainCamera.gameObject.SetActive (true);
			mDisplay.GetComponent <Animator> ().enabled = false;
			mDone = false;
		}
		
		public void Update () {
			Wait ();
			//This is where the decision will be fed in
	}
}
