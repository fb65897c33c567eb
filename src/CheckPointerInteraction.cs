using UnityEngine;
using UnityEngine.EventSystems;

public class CheckPointerInteraction : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Blocks game interaction while the pointer is over this UI element and allows it again when
    /// the pointer leaves.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        VRManager.pVRManagerInstance.CanInteract = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        VRManager.pVRManagerInstance.CanInteract = true;
    }
}
