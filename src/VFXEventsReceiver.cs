/*
 * Turns gameplay events into screen effects. While the component is enabled, it is registered for
 * gameplay event callbacks. A RUN_SIX or RUN_FOUR event asks VFXManager to play the matching
 * effect, and every other event plays nothing.
 */
using UnityEngine;

public class VFXEventsReceiver : MonoBehaviour {
    private void OnEnable() {
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(cbGameplayEventsReceiver);
    }

    private void OnDisable() {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(cbGameplayEventsReceiver);
    }

    private void cbGameplayEventsReceiver(GamePlayEventBroadcasting.Event event_) {
        switch (event_) {
            case GamePlayEventBroadcasting.Event.RUN_SIX:
                VFXManager.Instance.PlayVFX(VFXManager.VFX_E.Six);
                break;

            case GamePlayEventBroadcasting.Event.RUN_FOUR:
                VFXManager.Instance.PlayVFX(VFXManager.VFX_E.Four);
                break;

            case GamePlayEventBroadcasting.Event.CATCH_OUT:
                break;

            default:
                break;
        }
    }
}
