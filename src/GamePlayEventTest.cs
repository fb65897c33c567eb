/*
 * Subscribes a receiver to game-play event broadcasts while the component is enabled and removes
 * it on disable, so a disabled component gets no callbacks. The receiver picks out RUN_FOUR but
 * does nothing for it or for any other event.
 */
using UnityEngine;

public class GamePlayEventTest : MonoBehaviour {

	void Start () {
	}

    void OnEnable()
    {
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(cbGamePlayeEventReceiver);
    }

    void OnDisable()
    {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback (cbGamePlayeEventReceiver);
    }

	// Update is called once per frame
	void Update () {
	
	}

    private void cbGamePlayeEventReceiver(GamePlayEventBroadcasting.Event event_)
    {
        switch(event_)
        {
            case GamePlayEventBroadcasting.Event.RUN_FOUR :

                break;

            default :
                break;
        }
    }
}
