// Stand-in for UnityEngine.UI.Text (Unity UI): keeps its string (never null, as in Unity); the player prints it as the screen.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string mText = string.Empty;

        public virtual string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }
    }
}
