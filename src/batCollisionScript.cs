/*
 * Detects the ball entering the bat's trigger collider and reports the hit to the batting and
 * ball-physics scripts. Init must be called first; until then, and until the engine's initial wait
 * ends, contacts are ignored.
 */
using UnityEngine;

public class batCollisionScript : MonoBehaviour {

    GameObject ballObj;
    CoreEngineInterfaceScript mCoreEngineInterface;
    CoreBattingScript mCoreBatting;

    bool mPassedBat = true;
    bool doOnceInitialWait = true;

    bool mTriggered;
    float returnCounter;

    bool playerCollisionCheck;

    public void Init(CoreEngineInterfaceScript aCEI){

        mCoreEngineInterface = aCEI;
        ballObj = aCEI.getBallPhysicsScript ().gameObject;

    }
	
	// Update is called once per frame
	void Update () {

        if (doOnceInitialWait && mCoreEngineInterface != null) {

            if (!mCoreEngineInterface.GetInitialWait ()) {

                ballObj = mCoreEngineInterface.getBallPhysicsScript ().gameObject;

                doOnceInitialWait = false;
            }
            return;
        }
	}

    public void setPlayerCollisionCheck(bool _status) {
        playerCollisionCheck = _status;
    }

    void _Trigger(Collider collision){
        // The first contact after the wait ends only clears the flag and is itself ignored.
        if (doOnceInitialWait) {

            if (!mCoreEngineInterface.GetInitialWait ()) {
                doOnceInitialWait = false;
            }
            return;
           }
        // The batting script is fetched on the first counted contact and cached after that.
        if (mCoreBatting == null) {
            mCoreBatting = mCoreEngineInterface.GetCoreBatting ();
        }

        int batEnabled = mCoreBatting.getbatsmanCurrentanim ();

        if (batEnabled != -1 && collision.GetComponent<Collider> ().gameObject.CompareTag ("ball")) {

            mTriggered = true;
            mCoreEngineInterface.getBallPhysicsScript().setBatCollision(true);

			mCoreBatting.CalculateNearestDist ();
            mCoreBatting.batCollidedState = true;

		}

    }
	void OnTriggerEnter(Collider collision){
		
		if (mCoreEngineInterface != null) {
			_Trigger (collision);
		}

	}
}
