// Stand-in for UnityEditor.Events.UnityEventTools (Unity editor): how a scene or prefab gets the persistent calls of its
// buttons, toggles and sliders (the "On Click ()" lists of the inspector); player/Scenes.cs plays the editor's part.
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        /// <summary>A call with no argument.</summary>
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.AddPersistentCall(call, false, null);
        }

        /// <summary>A call handed the event's own value (a toggle's isOn, a field's text).</summary>
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call)
        {
            unityEvent.AddPersistentCall(call, true, null);
        }

        /// <summary>A call with no argument on an event that has one (a slider handler that reads the slider).</summary>
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call)
        {
            unityEvent.AddPersistentCall(call, false, null);
        }

        /// <summary>A call with a fixed int argument.</summary>
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            unityEvent.AddPersistentCall(call, false, argument);
        }

        /// <summary>A call with a fixed bool argument (GameObject.SetActive).</summary>
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument)
        {
            unityEvent.AddPersistentCall(call, false, argument);
        }
    }
}
