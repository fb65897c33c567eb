/*
 * Shows an estimated bowling speed for each delivery. While the game state is BALLRELEASE and no
 * reading has been taken, Update adds frame time to a timer. When an object tagged "ball" enters
 * this object's trigger collider, that time is turned into an MPH figure, shown, and the collider
 * is switched off. The BOWLER_READYTO_BOWL event, received only while the component is enabled,
 * clears the timer, flag and texts and re-enables the collider for the next delivery.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlerSpeedCalculator : MonoBehaviour
{
    public GameObject ballSpeedContainer;
    public bool startCalculateSpeed = false;
    public float ballTime = 0;
    public float timer = 0;
    public GameObject infoContainer;
    public Text bowlerName, bowlerSpeed;
    public CoreEngineInterfaceScript _coreEngineRef;

    private void OnEnable()
    {
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
    }

    private void OnDisable()
    {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
    }

    private void Update()
    {
        if (!startCalculateSpeed)
        {
            if (_coreEngineRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE)
            {
                timer += Time.deltaTime;
            }
        }
    }

    private void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEventType)
    {
        switch (aEventType)
        {
            case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                timer = 0;
                ballTime = 0;
                startCalculateSpeed = false;
                bowlerSpeed.text = string.Empty;
                bowlerName.text = string.Empty;
                GetComponent<BoxCollider>().enabled = true;
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ball")
        {
            // Once set, Update stops adding to the timer, so the reading stays fixed.
            startCalculateSpeed = true;
            // Converts the elapsed seconds into hours.
            ballTime = timer / 3600;
            // Dividing 1/80 by the hours gives a per-hour rate, then an integer from 18 to 24 is
            // added: a timer of 0.5 s gives 0.0125 / 0.000139 = 90, shown as 108 to 114 MPH.
            bowlerSpeed.text = string.Empty + ((Mathf.Round((1f / 80f) / ballTime) + Random.Range(18, 25))) + " MPH";
            bowlerName.text = "Ball Speed";
            // Turning off the collider stops the ball from triggering a second reading before the
            // next reset.
            GetComponent<BoxCollider>().enabled = false;
        }
    }
}
