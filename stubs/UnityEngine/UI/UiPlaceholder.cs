// Stand-in for what Unity's "GameObject > UI" menu puts into a new Button or Toggle (Unity UI): its graphics and label, for blank placeholders.
namespace UnityEngine.UI
{
    internal static class UiPlaceholder
    {
        // For the engine's serialization, after it adds a UI control as a blank placeholder: a Button gets an Image on its
        // own GameObject (its target graphic) and a child Text; a Toggle gets child Images "Background" (target graphic) and
        // "Checkmark" (graphic) and a child Text "Label". Anything already set is kept.
        internal static void Complete(Component control)
        {
            Button button = control as Button;
            if (button != null)
            {
                if (button.targetGraphic == null)
                {
                    Image image = button.GetComponent<Image>();
                    button.targetGraphic = image != null ? image : button.gameObject.AddComponent<Image>();
                }
                if (button.GetComponentInChildren<Text>(true) == null)
                {
                    AddChild<Text>(button.transform, "Text");
                }
                return;
            }
            Toggle toggle = control as Toggle;
            if (toggle != null)
            {
                if (toggle.targetGraphic == null)
                {
                    toggle.targetGraphic = AddChild<Image>(toggle.transform, "Background");
                }
                if (toggle.graphic == null)
                {
                    toggle.graphic = AddChild<Image>(toggle.transform, "Checkmark");
                }
                if (toggle.GetComponentInChildren<Text>(true) == null)
                {
                    AddChild<Text>(toggle.transform, "Label");
                }
            }
        }

        private static T AddChild<T>(Transform parent, string name) where T : Component
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent, false);
            return child.AddComponent<T>();
        }
    }
}
