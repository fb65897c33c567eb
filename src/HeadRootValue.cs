/*
 * Places a camera mount relative to the striker batsman's head root, offset by diffY on y and
 * diffZ on z. Update chooses among three cases. For about a second after a bat hit, it follows the
 * head and turns toward the ball. During a four, six, out or not-out umpire state, it parks at a
 * fixed point; otherwise it follows the head once the game has started. CallBack raises the hit
 * flag and ResetHit lowers it, and a BOWLER_READYTO_BOWL gameplay event snaps position and angles
 * to the head root.
 */
using UnityEngine;
using GplayEvent = GamePlayEventBroadcasting.Event;
public class HeadRootValue : MonoBehaviour
{
    /// <summary>
    /// Offsets added to the head root's y and z. NextRun sets diffZ to -1, and the input handler
    /// sets it to 0.1 when a run is called.
    /// </summary>
    public float diffY;
    public float diffZ;
    /// <summary>
    /// Last gameplay event passed to GameEventReciever.
    /// </summary>
    public GplayEvent currentEvent;
    public bool ballHitBat;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // OnDisable undoes this registration and also removes CallBack from VRManager.ballHitBat.
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GameEventReciever);
    }

    

    // Update is called once per frame
    void Update()
    {
        if (ballHitBat)
        {
            transform.LookAt(VRManager.pVRManagerInstance.ball_transform);
            transform.position = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.y + diffY, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.z + diffZ);
            // Invoke is queued again on every frame the flag stays set. ResetHit first runs about
            // one second after the hit, and the calls queued in later frames keep running after
            // that, each re-applying the head angles.
            Invoke("ResetHit", 1f);
        }

        else if (VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() != CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FOUR &&
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() != CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_SIX &&
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() != CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT &&
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() != CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT)
        {
            // Outside the hit window the mount follows the head only after the game has started
            // and while no four, six, out or not-out call is shown; during those calls it stands
            // at the fixed place below.
            if (VRManager.pVRManagerInstance._isGameStarted)
            {
                transform.position = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.y + diffY, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.z + diffZ);
            }
           
        }
        else if (VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_FOUR ||
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_SIX ||
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_OUT ||
            VRManager.pVRManagerInstance.pCoreEngineInterfaceScript.CEI_GetUmpireInternalState() == CoreEngineInterfaceScript.CEI_UMPIRE_GAMESTATES.UMPIRE_NOT_OUT)
        {
            // Fixed world position used while the umpire shows a four, six, out or not-out call.
            transform.position = new Vector3(-12, 3, 0.5f);
            // The x and z fields of the head root's rotation quaternion, each between -1 and 1,
            // are written here as Euler angles in degrees, with y set to 0. ResetHit, NextRun and
            // the bowler-ready case use the quaternion fields the same way.
            transform.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, 0,VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
        }
    }

    /// <summary>
    /// Sets the hit flag that makes Update follow the head while facing the ball.
    /// </summary>
    public void CallBack()
    {
        ballHitBat = true;
    }

    private void ResetHit()
    {
        ballHitBat = false;
         transform.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.y, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
    }

    
    public void NextRun()
    {
        // Turns the mount round by adding 180 to the yaw value. The diffZ of -1 below then holds
        // for every later follow position until something sets it again.
        transform.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.y + 180, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
        
               
        diffZ = -1f;
    }
    

    private void GameEventReciever(GplayEvent aEventType)
    {
        currentEvent = aEventType;

            switch (aEventType)
        {
            case GplayEvent.BOWLER_READYTO_BOWL:
                // The mount snaps to the head root when the bowler is ready, even while the
                // game-started check in Update has not yet passed.
                transform.position = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.y + diffY, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.position.z + diffZ);
                transform.eulerAngles = new Vector3(VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.x, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.y, VRManager.pVRManagerInstance.pCoreBattingScript.GetStrikerBatsman().GetComponent<CricketCharacter>().pHeadRoot.transform.rotation.z);
                break;
                default:
                break;
        }
    }

    void OnDisable()
    {
        VRManager.pVRManagerInstance.ballHitBat -= CallBack;
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GameEventReciever);
    }

    public void TelreliaCameraReset()
    {
                // Moves the mount to a fixed world position. Update overwrites this on the next
                // frame unless none of its cases applies, as before the game starts when no call
                // is shown.
                gameObject.transform.position = new Vector3(-0.26f, 2.11f, -12.1f);

    }
}
