/*
 * Opening state of a season match. Entry and Exit hook and unhook the cutscene callbacks. Update
 * does its work on its second call. A fresh innings saves the match and plays the stadium intro
 * when the user has control; otherwise it moves straight on. A resumed innings shows the
 * scoreboard first. mTriggerExit decides whether cbCutSceneOver resets the engine and moves to
 * STATE_GET_BOWLER_BATSMAN_READY, or opens batsman selection, whose callback plays the batsman and
 * bowler entry cutscenes.
 */
using UnityEngine;

public class SMStateInitiateGame : IState, ICutsceneHandler
{
	//Private Parameter Deceleration
	private int mStateId;

	private GamePlaySeasonMode mGamePlayScriptRef;

	bool mTriggerExit;

	/// <summary>
	/// Counts Update calls; the innings check runs only when it is 1. It is not reset, so a later
	/// Entry goes straight to the ready state.
	/// </summary>
	int mCnt;

	private SMStateInitiateGame ()
	{
		//this is just to block instantiation.
	}

	public SMStateInitiateGame (int aStateId, IGamePlay aGamePlayScriptRef)
	{
		mStateId = aStateId;
		mGamePlayScriptRef = (GamePlaySeasonMode)aGamePlayScriptRef;
	}

	//Public Methods
	public void Entry ( )
	{
		CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
		CutSceneManager.OnSingleCutSceneCompletedEvent += CbOnSingleIngameCutSceneOver;
		CutSceneManager.OnSingleCutSceneStartedEvent += CbOnSingleIngameCutSceneStarted;
		if(mCnt > 0)
		{
			mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
	}

	public void Exit ( )
	{
		CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
		CutSceneManager.OnSingleCutSceneCompletedEvent -= CbOnSingleIngameCutSceneOver;
		CutSceneManager.OnSingleCutSceneStartedEvent -= CbOnSingleIngameCutSceneStarted;
	}

	public void Update ()
	{
		if(mCnt == 1)
		{
			//Active if its a new innin

			if((int)mGamePlayScriptRef.pScoreCardData.pScore.Ball == 0 && (int)mGamePlayScriptRef.pScoreCardData.pScore.Extra == 0)
			{
				// No balls and no extras yet means a fresh innings.
				mGamePlayScriptRef.SaveMatch();
				mTriggerExit = false;

				if(mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
				{
					PlayCutScene(new CutSceneType[1] { CutSceneType.Stadium_Intro });
				}
				else
				{
					// Setting the flag before calling cbCutSceneOver sends it down the
					// reset-and-advance branch at once, with no intro.
					mTriggerExit = true;

					cbCutSceneOver();
				}

			}
			else
			{
				// A resumed innings shows the scoreboard, and OnScoreBoardViewOver ends the state
				// the same way.
				mGamePlayScriptRef.TriggerScoreBoard(OnScoreBoardViewOver);
			}
		}

		mCnt++;
	}

	public int pStateId
	{
		get
		{
			return mStateId;
		}
	}

	public void PlayCutScene(CutSceneType[] type_)
	{
		mGamePlayScriptRef.pCutSceneManagerInstance.PlayInGameCutScene(type_);
		// Set after the play request, so the completion callback for this cutscene leaves the
		// state.
		mTriggerExit = true;
	}

	public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
	{

	}
	
	public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject,CutSceneType cutSceneType_)
	{
		// Either entry cutscene ending closes the player card it showed.
		switch (cutSceneType_) 
		{
		case CutSceneType.Two_Batsman_Entry:
			{
				mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit();
				break;
			}
		case CutSceneType.BowlerEntry:
			{
				mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit();
				break;
			}
		}
	}

	public void cbCutSceneOver()
	{

		if(mTriggerExit)
		{
			mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
			mGamePlayScriptRef.pScoreCardData.UpdateHud();
			mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
		}
		else
		{
			// When the flag is false, the cutscene end leads to batsman selection instead of
			// leaving the state.
			mGamePlayScriptRef.TriggerBatsmanSelection(BatsmanSelectionOver);
		}
	}

	void BatsmanSelectionOver()
	{
		PlayCutScene(new CutSceneType[2] {CutSceneType.Two_Batsman_Entry, CutSceneType.BowlerEntry});
		mTriggerExit = true;
	}

	void OnScoreBoardViewOver ()
	{
		mTriggerExit = true;
		cbCutSceneOver();
	}
}
