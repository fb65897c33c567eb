/*
 * Loading state that asks the game manager to load as soon as it is entered; it does no work on
 * exit or per frame and only reports its state id.
 */
using UnityEngine;

public class StateLoading : IState
{
    GameManager mGameManagerInstance;
    int mStateId;

    private StateLoading() { }

    public StateLoading(GameManager aRef, int aStateId)
    {
        mGameManagerInstance = aRef;
        mStateId = aStateId;
    }

    public int pStateId { get { return mStateId; } }

    #region IState implementation
    public void Entry()
    {
        mGameManagerInstance.Load();
    }
    public void Exit()
    {

    }

    public void Update()
    {

    }
    #endregion

}
