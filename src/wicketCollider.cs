/*
 * Reacts to objects entering the stump trigger and records the matching dismissal on the ball
 * module. References to the engine and wicket-keeper scripts are resolved on the first trigger
 * rather than in Start. In practice mode only a ball during BALLRELEASE counts, and it forces the
 * bowled-wicket animation. Otherwise, a ball during BALLRELEASE gives a stumping or bowled out. A
 * ball in any other state gives a run out if the keeper's animation is inside a set window or the
 * ball physics reports a direct hit.
 */
using UnityEngine;

public class wicketCollider : MonoBehaviour {
    public GameObject CoreBallModuleObj;
    private CoreEngineInterfaceScript _coreEngineSCriptRef;
    private WicketKeeperScript _wkSCriptRef;
    int mFrameNumber = 0;
	// Use this for initialization
	void Start () {
        // Both references start null so that the first OnTriggerEnter resolves them.
        _coreEngineSCriptRef = null;
        _wkSCriptRef = null;
    }

    private void OnTriggerEnter(Collider collision)
    {
        // The lookup is keyed on the keeper reference alone. It needs CoreBallModuleObj assigned
        // and the engine's WicketKeeper object to carry WicketKeeperScript.
        if (_wkSCriptRef == null){
            _coreEngineSCriptRef = CoreBallModuleObj.GetComponent<CoreBallModuleScript>().coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>();
            _wkSCriptRef = _coreEngineSCriptRef.WicketKeeper.GetComponent<WicketKeeperScript>();
        }

        if (_coreEngineSCriptRef.GetCoreBatting()._IsPractice){
            // Practice mode always returns after this check, whether or not a ball triggered it.
            if (collision.GetComponent<Collider>().gameObject.tag == "ball"
                && _coreEngineSCriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE){
                    _wkSCriptRef.PlayBowledOutWicketAnimForceFully();
                }
            return;
        }

        Debug.Log("OnTriggerEnter wicketCOllider " + collision.name +" "+ collision.GetComponent<Collider>().gameObject.name);
        if (collision.GetComponent<Collider>().gameObject.tag == "ball")
        {
            if (_coreEngineSCriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE){
                if (_wkSCriptRef.isStumpingOn){
                    Debug.Log("playWicketAnim Wicket Collider");
                    _wkSCriptRef.playWicketAnim(0);
                    CoreBallModuleObj.GetComponent<CoreBallModuleScript>().setOutStatus(true, CoreEngineInterfaceScript.CEI_OUTSTATE.STUMPINGOUT);
                }
                else {
                    Debug.Log("Ball Collided Stump! BOWLED");
                    // When ballHitBatBeforeLBW is true, no bowled out is recorded.
                    if (!_coreEngineSCriptRef.getBallPhysicsScript().ballHitBatBeforeLBW){
                        CoreEngineInterfaceScript.CEI_GAMESTATE y = _coreEngineSCriptRef.CEI_GetGAMESTATE();
                        CoreBallModuleObj.GetComponent<CoreBallModuleScript>().setOutStatus(true, CoreEngineInterfaceScript.CEI_OUTSTATE.OUTBOWLED);
                    }
                }
            }
            else {
                // A run out needs the keeper's current layer-0 clip to be strictly between 0.21
                // and 0.43 normalized time. Example: 0.3 gives a run out, while 0.5 falls through
                // to the direct-hit check.
                if (_wkSCriptRef.getCurrentFielderObj().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.21f
                    && _wkSCriptRef.getCurrentFielderObj().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 0.43f)
                {
                    _wkSCriptRef.playWicketAnim(0);
                    CoreBallModuleObj.GetComponent<CoreBallModuleScript>().setOutStatus(true, CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
                    Debug.Log("playWicketAnim Collided Stump! RUN_OUT");
                }
                else if (_coreEngineSCriptRef.getBallPhysicsScript().directHit)
                {
                    _wkSCriptRef.playWicketAnim(0);
                    CoreBallModuleObj.GetComponent<CoreBallModuleScript>().setOutStatus(true, CoreEngineInterfaceScript.CEI_OUTSTATE.OUTRUNOUT);
                    Debug.Log("Direct Hit Detected");
                }
                else {
                    // When neither condition holds, the contact is only logged and no out is set.
                    Debug.Log("playWicketAnim Collided Stump! " + _wkSCriptRef.getCurrentFielderObj().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime);
                }

            }
        }
    }

    /// <summary>
    /// This relies on _wkSCriptRef having been set by an earlier trigger. Before the first trigger
    /// it is still null.
    /// </summary>
    void ResetWicketForPracticeMode(){
        _wkSCriptRef.ResetWicketAtBatsmanEnd();
    }
}
