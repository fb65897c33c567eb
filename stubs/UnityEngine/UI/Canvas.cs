// Stand-in for UnityEngine.Canvas, CanvasGroup and RenderMode (Unity UI, namespace UnityEngine): keep their values, draw nothing.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }
    }

    // interactable is honoured by UnityEngine.UI.Selectable.IsInteractable for the Selectables beneath the group.
    public sealed class CanvasGroup : Behaviour
    {
        private float mAlpha = 1f;
        private bool mInteractable = true;

        public float alpha
        {
            get { return mAlpha; }
            set { mAlpha = value; }
        }

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }
    }
}
