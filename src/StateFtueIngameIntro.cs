/*
 * Tutorial intro state. Entry marks the mode as no longer played for the first time, and playing a
 * cut scene only takes the batsman's helmet off. When the cut scenes end, the helmet goes back on,
 * the engine is reset and the state moves to readying the delivery. Exit stops sound effects.
 */
using UnityEngine;

public class StateFtueIngameIntro : IState, ICutsceneHandler
{
    int mStateId;
    GamePlayLegendaryMode mGamePlayScriptRef;


    private StateFtueIngameIntro() { }

    public StateFtueIngameIntro(int aStateId, IGamePlay aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = (GamePlayLegendaryMode)aGamePlayScriptRef;
    }

    int mCutSceneCnt;
    //interface methods
    public void Entry()
    {
        mGamePlayScriptRef._IsPlayingFirstTime = false;
    }

    public void Exit()
    {
        SoundManager.Instance.StopSFXSound();
    }
    public void ActivateHelmet()
    {
        mGamePlayScriptRef.GetCurrBatsmanGO().GetComponent<HeroCricketerCharacter>().ActivateHelmet();
    }
    public void DeActivateHelmet()
    {
        mGamePlayScriptRef.GetCurrBatsmanGO().GetComponent<HeroCricketerCharacter>().DeactivateHelmet();
    }

    public void Update()
    {

    }

    public int pStateId { get { return mStateId; } }



    /// <summary>
    /// The cut scene array is not used here; only the helmet changes.
    /// </summary>
    public void PlayCutScene(CutSceneType[] type_)
    {
        DeActivateHelmet();
    }

    public void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_)
    {

    }

    public void cbCutSceneOver()
    {
        ActivateHelmet();
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.ResetGame(true);
        mGamePlayScriptRef.ChangeState(GamePlayState.STATE_GET_BOWLER_BATSMAN_READY);
    }


}
