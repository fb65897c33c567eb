// Stand-in for GvrPointerInputModule (Google VR SDK): the gaze/controller pointer input module; a component the game only enables and disables, it sends no pointer events.
using UnityEngine.EventSystems;

public class GvrPointerInputModule : BaseInputModule
{
    public override void Process()
    {
    }
}
