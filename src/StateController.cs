/// <summary>
/// A small state machine that keys IState objects by integer id. The first state registered becomes
/// the entry state. Start enters that state, Update forwards each call to the current state while
/// running, and SetState calls Exit on the old state, then Entry on the new one, then notifies the
/// listeners. Register states before calling Start. SetState, Update and GetCurrStateInfo need a
/// current id that is a registered key, which only exists after Start.
/// </summary>
public interface IState
{
    void Entry();
    void Exit();
    void Update();
    int pStateId
    {
        get;
    }
}

public class StateController
{
    public delegate void StateChangeEventDelegate(int aCurrStateId);
    private StateChangeEventDelegate mStateChangeEventCallBack;

    private int mEntryStateId;
    /// <summary>
    /// -1 means no state has been entered yet. Start replaces it with the entry id.
    /// </summary>
    private int mCurrStateId = -1;
    private System.Collections.Generic.Dictionary<int, IState> mStateDict = new System.Collections.Generic.Dictionary<int, IState>();
    private bool mIsFirstStateRegistered = false;
    private bool mIsUpdateRunning = false;

    public void Start()
    {
        if (!mIsFirstStateRegistered)
        {
            UnityEngine.Debug.Log("There isnt any state Registered to init StateMachine");
            return;
        }
        mIsUpdateRunning = true;
        mCurrStateId = mEntryStateId;
        mStateDict[mCurrStateId].Entry();
    }

    public void RegisterState(IState aState)
    {
        if (!mIsFirstStateRegistered)
        {
            mEntryStateId = aState.pStateId;
            mIsFirstStateRegistered = true;
        }
        // Dictionary.Add throws on a duplicate id, so each state id can be registered only once.
        mStateDict.Add(aState.pStateId, aState);
    }

    public void SetState(int aNextStateId, bool aForceRestart = false)
    {
        // Setting the current id again is ignored unless aForceRestart is set. In that case the
        // same state's Exit and Entry both run again.
        if (aNextStateId == mCurrStateId && !aForceRestart)
            return;

        mStateDict[mCurrStateId].Exit();
        mCurrStateId = aNextStateId;
        mStateDict[mCurrStateId].Entry();

        if (mStateChangeEventCallBack != null)
            mStateChangeEventCallBack(mCurrStateId);
    }

    public IState GetCurrStateInfo()
    {
        return mStateDict[mCurrStateId];
    }

    //if its a countinious call
    public bool Update()
    {
        if (mIsUpdateRunning)
            mStateDict[mCurrStateId].Update();

        // Stop pauses the updates without calling Exit, and Resume continues without calling
        // Entry.
        return mIsUpdateRunning;
    }

    public void Resume()
    {
        mIsUpdateRunning = true;
    }

    public void Stop()
    {
        mIsUpdateRunning = false;
    }

    public void RegisterCallBack(StateChangeEventDelegate aCallBack)
    {
        mStateChangeEventCallBack += aCallBack;
    }

    public void UnRegisterCallBack(StateChangeEventDelegate aCallBack)
    {
        mStateChangeEventCallBack -= aCallBack;
    }

    public bool IsRunning()
    {
        return mIsUpdateRunning;
    }
}

/// <summary>
/// A state that does nothing, useful as a placeholder id. The private constructor forces every
/// instance to carry an id.
/// </summary>
public class StateEmpty : IState
{
    private int mStateId;
    private StateEmpty() { }

    public StateEmpty(int aStateId)
    {
        mStateId = aStateId;
    }

    public void Entry()
    {
    }

    public void Exit()
    {
    }

    public void Update()
    {
    }


    public int pStateId { get { return mStateId; } }
}
