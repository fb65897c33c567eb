// Stand-in for UnityEngine.Gizmos, GUI and Event (Unity engine): immediate-mode drawing does nothing; no GUI event is ever a key event.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }

    public class Event
    {
        private static readonly Event sBlank = new Event();

        // The stand-in sends no GUI events, so the current event is a blank one.
        public static Event current
        {
            get { return sBlank; }
        }

        public bool isKey
        {
            get { return false; }
        }

        public KeyCode keyCode
        {
            get { return KeyCode.None; }
        }
    }
}
