// Stand-in for UnityEngine.Input, Touch and TouchPhase (Unity engine): reads what the device stand-in (the player's typed commands, tests) sets: a pressed key is down and held for one frame and up the next; axes hold their value; a swipe drags the pointer (mouse button 0) over two frames; no touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
        private static HashSet<KeyCode> sUp = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
        private static string sInputString = "";
        private static Vector3 sMousePosition;
        private static Vector3? sSwipeEnd;

        static Input()
        {
            Engine.FrameEndHook += EndFrame;
            Engine.ResetHook += Clear;
        }

        // ---- the device stand-in's side ----

        // The key is down and held during the next frame and up during the one after; a printable key also types its character into inputString.
        public static void PressKey(KeyCode key)
        {
            sDown.Add(key);
            sHeld.Add(key);
            string typed = CharacterOf(key);
            if (typed != null)
            {
                sInputString += typed;
            }
        }

        // Holds the axis at this value until it is set again.
        public static void SetAxis(string axisName, float value)
        {
            sAxes[axisName] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            sMousePosition = position;
        }

        // A touch swipe: the pointer goes down at the start during the next frame, is held there moved by the offset the
        // frame after, and is lifted in the one after that.
        public static void Swipe(Vector3 start, Vector3 offset)
        {
            sMousePosition = start;
            sSwipeEnd = start + offset;
            sDown.Add(KeyCode.Mouse0);
            sHeld.Add(KeyCode.Mouse0);
        }

        // ---- Unity's side ----

        public static bool GetKey(KeyCode key)
        {
            return sHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return sUp.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(KeyOf(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyOf(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyOf(name));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static Vector3 mousePosition
        {
            get { return sMousePosition; }
        }

        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws ArgumentException for an axis
        /// not set up. The set value also comes back at once, without Unity's smoothing.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return sAxes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool anyKey
        {
            get { return sHeld.Count > 0; }
        }

        public static string inputString
        {
            get { return sInputString; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static string[] GetJoystickNames()
        {
            return new string[0];
        }

        // ---- frame and reset ----

        private static void EndFrame()
        {
            sUp = new HashSet<KeyCode>(sHeld);
            sHeld.Clear();
            sDown.Clear();
            sInputString = "";
            if (sSwipeEnd.HasValue)
            {
                sUp.Remove(KeyCode.Mouse0);
                sHeld.Add(KeyCode.Mouse0);
                sMousePosition = sSwipeEnd.Value;
                sSwipeEnd = null;
            }
        }

        private static void Clear()
        {
            sUp.Clear();
            sHeld.Clear();
            sDown.Clear();
            sAxes.Clear();
            sInputString = "";
            sMousePosition = new Vector3(0f, 0f, 0f);
            sSwipeEnd = null;
        }

        private static string CharacterOf(KeyCode key)
        {
            int code = (int)key;
            if (key == KeyCode.Return || key == KeyCode.KeypadEnter)
            {
                return "\n";
            }
            if (key == KeyCode.Backspace)
            {
                return "\b";
            }
            if (code >= (int)KeyCode.Keypad0 && code <= (int)KeyCode.Keypad9)
            {
                return ((char)('0' + code - (int)KeyCode.Keypad0)).ToString();
            }
            // Codes 32 to 126 type their own character, so letters always come out lowercase,
            // whereas Unity's inputString holds what was typed, shift included.
            if (code >= 32 && code <= 126)
            {
                return ((char)code).ToString();
            }
            return null;
        }

        // Unity's key names, as Input.GetKey(string) takes them ("a", "1", "space", "up", "left shift", "mouse 0"...).
        private static KeyCode KeyOf(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            if (n.Length == 1 && ((n[0] >= 'a' && n[0] <= 'z') || (n[0] >= '0' && n[0] <= '9')))
            {
                return (KeyCode)n[0];
            }
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
            }
            if (n.StartsWith("mouse ", StringComparison.Ordinal))
            {
                int button;
                if (int.TryParse(n.Substring(6), out button) && button >= 0 && button <= 6)
                {
                    return KeyCode.Mouse0 + button;
                }
            }
            if (n.StartsWith("joystick button ", StringComparison.Ordinal))
            {
                int button;
                if (int.TryParse(n.Substring(16), out button) && button >= 0 && button <= 19)
                {
                    return KeyCode.JoystickButton0 + button;
                }
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
