// Stand-in for GvrPointerGraphicRaycaster (Google VR SDK): the pointer's raycaster for world-space canvases; a component that casts nothing.
using UnityEngine;

public class GvrPointerGraphicRaycaster : MonoBehaviour
{
}
