/*
 * Starts an innings in event mode. On entry it either plays the stadium, batsmen and bowler intro
 * cut scenes, or skips straight to readying the next delivery. The three cut scene events are
 * subscribed in Entry and removed in Exit, and the per-cut-scene callbacks show and hide player
 * entry cards while the intro runs. When the whole intro finishes, cbCutSceneOver resets the
 * engine, moves to the bowler and batsman ready state and refreshes the HUD.
 */
using System.Collections.Generic;
using UnityEngine;





public class EMStateInitiateGame : IState, ICutsceneHandler
{
    int mStateId;
    GamePlayEventMode mGamePlayScriptRef;

    private EMStateInitiateGame() { }

    public EMStateInitiateGame(int aStateId, IGamePlay aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = (GamePlayEventMode)aGamePlayScriptRef;
    }

    //interface methods
    public void Entry()
    {
        CutSceneManager.OnCutScenesPlayCompletedEvent += cbCutSceneOver;
        CutSceneManager.OnSingleCutSceneCompletedEvent += CbOnSingleIngameCutSceneOver;
        CutSceneManager.OnSingleCutSceneStartedEvent += CbOnSingleIngameCutSceneStarted;
        // The intro only plays when the engine is in USER_CONTROL_ON; any other engine state skips
        // it.
        if (mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON)
        {
            PlayCutScene(new CutSceneType[] { CutSceneType.Stadium_Intro, CutSceneType.Two_Batsman_Entry, CutSceneType.BowlerEntry });
        }
        else
        {
            // On the skip path, the striker's helmet model is turned off when _LoadLefthanded is
            // false; the model is picked from List_BatsmanGO by the striker's team index.
            if (ss.MainContoller.pInstance._LoadLefthanded == false)
            {
                mGamePlayScriptRef.pCharacterLoader.List_BatsmanGO[(int)mGamePlayScriptRef.pBattingLineup._BatsManOnStrike._IndexTeam].GetComponent<HeroCricketerCharacter>().DeactivateHelmet();
            }
            mGamePlayScriptRef.pScoreCardData.UpdateHud();
            mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
        }
    }



    public void Exit()
    {
        CutSceneManager.OnCutScenesPlayCompletedEvent -= cbCutSceneOver;
        CutSceneManager.OnSingleCutSceneCompletedEvent -= CbOnSingleIngameCutSceneOver;
        CutSceneManager.OnSingleCutSceneStartedEvent -= CbOnSingleIngameCutSceneStarted;
    }

    public void Update()
    {

    }


    public int pStateId { get { return mStateId; } }






    public void PlayCutScene(CutSceneType[] type_)
    {
        mGamePlayScriptRef.pCutSceneManagerInstance.PlayInGameCutScene(type_);
    }

    public void CbOnSingleIngameCutSceneStarted(CutSceneType aCutscenneType)
    {
        switch(aCutscenneType)
        {
            case CutSceneType.Two_Batsman_Entry:
                int aStrikerID = mGamePlayScriptRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._CricketerId;
                int aNonStrikerID = mGamePlayScriptRef.pBattingLineup._BatsManNonStrike.AssignedCricketer._CricketerId;
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerEntryCard(new List<int>() { aStrikerID, aNonStrikerID }, false, null, null, null);
                break;

            case CutSceneType.BowlerEntry:
                {
                    // The bowler card uses _IDCrickerterDB, unlike the batsman cards, which use
                    // _CricketerId. It also adds a heading, the bowler's name and the localized
                    // bowling type term.
                    Cricketer aCricketer = mGamePlayScriptRef.pBowlingLineup.GetCurrBowler().AssignedCricketer;
                    mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerEntryCard(new List<int>() { aCricketer._IDCrickerterDB }, true, "NEXT OVER", aCricketer._Name,
                        I2Utility.Instance.GetTermValue(aCricketer._BowlingType.ToString()));
                }
                break;
        }
    }

    /// <summary>
    /// Both card-showing cut scenes close their card when they end; other cut scenes are ignored.
    /// </summary>
    public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_)
    {
        switch (cutSceneType_)
        {
            case CutSceneType.Two_Batsman_Entry:
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit();
                break;

            case CutSceneType.BowlerEntry:
                mGamePlayScriptRef.pGameManagerRef._UICutScene.PlayerCardExit();
                break;
        }
    }

    public void cbCutSceneOver()
    {
        // The engine is reset before the state change, and the HUD is refreshed after it.
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
        mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
        mGamePlayScriptRef.pScoreCardData.UpdateHud();
    }


}
