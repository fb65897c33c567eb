// Stand-in for UnityEngine.UI.Extensions.VRInputModule (Unity UI Extensions): the VR cursor's input module; sends pointer enter/exit and submit to the touched object.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class VRInputModule : BaseInputModule
    {
        /// <summary>Where the VR cursor is (set by VRCursor each frame).</summary>
        public static Vector3 cursorPosition;

        public override void Process()
        {
        }

        /// <summary>Submits the object (a Button clicks).</summary>
        public static void PointerSubmit(GameObject obj)
        {
            ExecuteEvents.Execute(obj, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
        }

        public static void PointerEnter(GameObject obj)
        {
            ExecuteEvents.Execute(obj, NewPointerData(obj), ExecuteEvents.pointerEnterHandler);
        }

        public static void PointerExit(GameObject obj)
        {
            ExecuteEvents.Execute(obj, NewPointerData(obj), ExecuteEvents.pointerExitHandler);
        }

        static PointerEventData NewPointerData(GameObject obj)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.pointerEnter = obj;
            data.position = new Vector2(cursorPosition.x, cursorPosition.y);
            return data;
        }
    }
}
