// Stand-in for Lean Touch (plug-in, namespace Lean.Touch): a device stand-in; the player or a test raises finger down, tap and gesture events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>One finger touching the screen.</summary>
    public class LeanFinger
    {
        /// <summary>Where the finger is, in pixels.</summary>
        public Vector2 ScreenPosition;

        /// <summary>Whether the finger is over a UI element (set by whoever raises the touch).</summary>
        public bool IsOverGui;
    }

    /// <summary>The touch events the game subscribes to, and the device side that raises them.</summary>
    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerTap;
        public static event Action<List<LeanFinger>> OnGesture;

        static LeanTouch()
        {
            Engine.ResetHook += () =>
            {
                OnFingerDown = null;
                OnFingerTap = null;
                OnGesture = null;
            };
        }

        /// <summary>A finger touches the screen at the position.</summary>
        public static LeanFinger SimulateFingerDown(Vector2 screenPosition, bool isOverGui = false)
        {
            LeanFinger finger = new LeanFinger { ScreenPosition = screenPosition, IsOverGui = isOverGui };
            Action<LeanFinger> handler = OnFingerDown;
            if (handler != null)
            {
                handler(finger);
            }
            return finger;
        }

        /// <summary>A finger taps the screen at the position: down, then tap.</summary>
        public static LeanFinger SimulateTap(Vector2 screenPosition, bool isOverGui = false)
        {
            LeanFinger finger = SimulateFingerDown(screenPosition, isOverGui);
            Action<LeanFinger> handler = OnFingerTap;
            if (handler != null)
            {
                handler(finger);
            }
            return finger;
        }

        /// <summary>The fingers currently touching, at their current positions (raised once per frame while they move).</summary>
        public static void SimulateGesture(List<LeanFinger> fingers)
        {
            Action<List<LeanFinger>> handler = OnGesture;
            if (handler != null)
            {
                handler(fingers);
            }
        }

        /// <summary>One finger held at the position (a one-finger gesture).</summary>
        public static void SimulateGesture(Vector2 screenPosition, bool isOverGui = false)
        {
            SimulateGesture(new List<LeanFinger> { new LeanFinger { ScreenPosition = screenPosition, IsOverGui = isOverGui } });
        }
    }
}
