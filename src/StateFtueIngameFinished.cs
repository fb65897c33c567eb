/*
 * Closing tutorial state: on entry it raises the commentary volume to maximum and hides the
 * engine's user control camera, and it moves to no other state itself.
 */
using UnityEngine;

public class StateFtueIngameFinished : IState
{
    int mStateId;
    GamePlayBase mGamePlayScriptRef;

    private StateFtueIngameFinished() { }

    /// <summary>
    /// Unlike the other tutorial states, it takes a GamePlayBase directly, with no cast.
    /// </summary>
    public StateFtueIngameFinished(int aStateId, GamePlayBase aGamePlayScriptRef)
    {
        mStateId = aStateId;
        mGamePlayScriptRef = aGamePlayScriptRef;
    }

    //interface methods
    public void Entry()
    {
        // Switch on commentary volume
        SoundManager.Instance.SetCommentaryVolumeMax();

        // Switch off FTUE camera
        mGamePlayScriptRef.pGameManagerRef.pCoreEngineRef.getCoreCamera().userControlCamera.gameObject.SetActive(false);  
    }

    public void Exit()
    {

    }

    public void Update()
    {

    }

    public int pStateId { get { return mStateId; } }
}
