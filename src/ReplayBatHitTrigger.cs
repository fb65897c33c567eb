using UnityEngine;

/// <summary>
/// A trigger that ballphysicsScript places where the bat met the ball on a live delivery. In an
/// action replay the ball is bowled again; when it reaches this point it is given the bat force
/// recorded for the live shot (ballphysicsScript._PrevForce), so the replay repeats the shot.
/// </summary>
public class ReplayBatHitTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider aOther)
    {
        ballphysicsScript lBall = aOther.GetComponent<ballphysicsScript>();
        if (lBall == null)
        {
            return;
        }

        // On a live delivery the ball is inside the trigger when it is placed; only a replay acts.
        CoreEngineInterfaceScript lCoreEngine = lBall.coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>();
        if (!lCoreEngine.CEI_IsReplayOn())
        {
            return;
        }

        lBall._ReplayBatHitPos = transform.position;
        lBall.BallReactionFromBat(lBall._PrevForce, aOther.material.bounciness, 0, 0, 0);
        // One hit per replay: the next live delivery places the trigger again.
        gameObject.SetActive(false);
    }
}
