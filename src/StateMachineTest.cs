/*
 * Exercises a state controller from the inspector. Each enable builds a controller with four empty
 * states and a change callback, and Start starts it. Every frame it is asked for the state picked
 * in the selectSate field, and each change it reports is logged.
 */
using UnityEngine;

public class StateMachineTest : MonoBehaviour
{
    public enum DummyStates
    {
        S_1,
        S_2,
        S_3,
        S_4,
    }

    private StateController mStateController;

    public DummyStates selectSate;


    /// <summary>
    /// Unity calls OnEnable before the first Start, so the controller already exists when it is
    /// started here.
    /// </summary>
    void Start()
    {
        mStateController.Start();
    }

    void OnEnable()
    {
        // Each enable builds a fresh controller, so disabling and re-enabling the component drops
        // the old controller and its registrations.
        mStateController = new StateController();

        mStateController.RegisterState(new StateEmpty((int)DummyStates.S_1));
        mStateController.RegisterState(new StateEmpty((int)DummyStates.S_2));
        mStateController.RegisterState(new StateEmpty((int)DummyStates.S_3));
        mStateController.RegisterState(new StateEmpty((int)DummyStates.S_4));

        mStateController.RegisterCallBack(StateChangeReceiver);
    }

    void OnDisable()
    {
        mStateController.UnRegisterCallBack(StateChangeReceiver);
    }

    void Update()
    {
        mStateController.SetState((int)selectSate, false);
    }

    public void StateChangeReceiver(int id)
    {
        Debug.Log("STATE CHANGE CALL BACK RECEVIED :" + ((DummyStates) id));
    }
}
