/*
 * Spins the ball's child visual around the direction the parent moved since the last frame, by an
 * angle scaled by the parent Rigidbody's speed. It spins only in the BALLRELEASE, INFIELDING or
 * FIELDERTHROWBALL states, and only while the core engine does not ask to stop rotation. The core
 * engine reference is found on the first Update through the parent's ballphysicsScript.
 */
using UnityEngine;

public class ballrotateScript : MonoBehaviour
{
    Vector3 prevPos;
    Vector3 origBallPos, ballAxis;
    float ballAngle, ballSpeed = 1f;
    CoreEngineInterfaceScript _coreEngineRef;

    // Start is called before the first frame update
    void Start()
    {
        // Seeds the previous position so the first axis is measured from where the ball really
        // started.
        prevPos = transform.parent.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(_coreEngineRef == null)
        {
            _coreEngineRef = gameObject.GetComponentInParent<ballphysicsScript>().coreEngineInterfaceObj.GetComponent<CoreEngineInterfaceScript>();
        }
        if((_coreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE) || 
            (_coreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING) ||
            (_coreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERTHROWBALL))
        {
            if(!_coreEngineRef.CEI_StopBallRotating())
                rotateBall();

        }
    }

    void rotateBall()
    {
        origBallPos = transform.parent.position;
        ballSpeed = transform.parent.gameObject.GetComponent<Rigidbody>().velocity.magnitude;
        ballAxis = origBallPos - prevPos;
        // If the parent has not moved, the axis is zero after normalizing.
        ballAxis.Normalize();
        // For example, a speed of 20 over a 0.02 s frame gives an angle of 0.4.
        ballAngle = Time.deltaTime * ballSpeed;
        transform.RotateAround(ballAxis, ballAngle);

        // Stores this frame's position so the next axis covers only the next frame's movement.
        prevPos = transform.parent.position;
    }
}
