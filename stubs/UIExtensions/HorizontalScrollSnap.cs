// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap (Unity UI Extensions): a horizontal pager over its content's child objects.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : ScrollSnapBase
    {
        /// <summary>Adds the object as the last page.</summary>
        public virtual void AddChild(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            FindContainer();
            go.transform.SetParent(_screensContainer, false);
            InitialiseChildObjectsFromScene();
        }

        /// <summary>Takes up the pages again (added or removed children) and keeps the current page in range.</summary>
        public virtual void UpdateLayout()
        {
            InitialiseChildObjectsFromScene();
        }
    }
}
