/*
 * Final tutorial cinematic state: playing the cut scene only takes the current batsman's helmet
 * off. When the cut scene is over, the helmet goes back on and the Home scene is loaded in Single
 * mode, replacing the open scenes. Exit returns all characters to their ground positions.
 */
using UnityEngine;

public class StateFtueFinalCenematic : IState
{
    int mStateId;
    GamePlayLegendaryMode mGamePlayScriptRef;

    private StateFtueFinalCenematic() { }

    public StateFtueFinalCenematic(int aStateId, IGamePlay aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = (GamePlayLegendaryMode)aGamePlayScriptRef;
    }

    //interface methods
    public void Entry()
    {
        PlayCutScene();
    }



    public void Exit()
    {
        mGamePlayScriptRef.SetAllCharcterPosOnGround();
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




    public void PlayCutScene()
    {
        DeActivateHelmet();
    }

    public void cbCutSceneOver()
    {
        ActivateHelmet();
        ss.MainContoller.pInstance.SwitchScene("Home", UnityEngine.SceneManagement.LoadSceneMode.Single);     
    }

}
