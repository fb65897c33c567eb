/*
 * Registers its transform as the camera handler's head mount on Awake, and each frame sets its
 * rotation to zero Euler angles.
 */
using UnityEngine;
using GplayEvent = GamePlayEventBroadcasting.Event;
public class HeadMountObject : MonoBehaviour
{
    bool ballHitBat;
    void Awake()
    {
        VRManager.pVRManagerInstance.pCameraHandlerInstance.cameraMountObjectTelreliaHead = transform;
    }
    void Update()
    {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles - transform.rotation.eulerAngles);
    }
    private void OnDestroy()
    {
    }
}
