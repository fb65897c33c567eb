// Stand-in for UnityEngine.UI.Extensions.ScrollSnapBase (Unity UI Extensions): pages over the child objects of the scroll content; keeps the current and previous page.
namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The pages are the child objects of the ScrollRect's content (of this object's transform when
    /// there is no ScrollRect). A page change takes effect at once (nothing is drawn, so there is no
    /// sliding): CurrentPage is the new page as soon as NextScreen/PreviousScreen/GoToScreen returns.
    /// Unity UI Extensions keeps _currentPage, _previousPage and _scroll_rect internal to its
    /// assembly; the game's code reads them from its own, so here they are public.
    /// </summary>
    public class ScrollSnapBase : MonoBehaviour
    {
        /// <summary>The page shown first.</summary>
        public int StartingScreen;

        /// <summary>The pages: the content's child objects, in order.</summary>
        public GameObject[] ChildObjects;

        public int _currentPage;
        public int _previousPage;
        public ScrollRect _scroll_rect;

        protected Transform _screensContainer;
        protected int _screens;
        bool mStartPageSet;

        public int CurrentPage
        {
            get { return _currentPage; }
        }

        protected virtual void Awake()
        {
            if (_scroll_rect == null)
            {
                _scroll_rect = GetComponent<ScrollRect>();
            }
            FindContainer();
        }

        protected virtual void OnEnable()
        {
            InitialiseChildObjectsFromScene();
        }

        protected virtual void Start()
        {
            if (!mStartPageSet)
            {
                mStartPageSet = true;
                if (_screens > 0)
                {
                    _currentPage = Mathf.Clamp(StartingScreen, 0, _screens - 1);
                    _previousPage = _currentPage;
                }
            }
        }

        /// <summary>Takes the content's current child objects as the pages.</summary>
        public virtual void InitialiseChildObjectsFromScene()
        {
            FindContainer();
            if (_screensContainer == null)
            {
                ChildObjects = new GameObject[0];
                _screens = 0;
                return;
            }
            int count = _screensContainer.childCount;
            ChildObjects = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                ChildObjects[i] = _screensContainer.GetChild(i).gameObject;
            }
            _screens = count;
            if (_screens == 0)
            {
                _currentPage = 0;
                _previousPage = 0;
            }
            else if (_currentPage >= _screens)
            {
                _currentPage = _screens - 1;
            }
        }

        public virtual void NextScreen()
        {
            if (_currentPage < _screens - 1)
            {
                GoToScreen(_currentPage + 1);
            }
        }

        public virtual void PreviousScreen()
        {
            if (_currentPage > 0)
            {
                GoToScreen(_currentPage - 1);
            }
        }

        /// <summary>Moves to the page; a page out of range is ignored.</summary>
        public virtual void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex >= _screens)
            {
                return;
            }
            mStartPageSet = true;
            if (screenIndex == _currentPage)
            {
                return;
            }
            _previousPage = _currentPage;
            _currentPage = screenIndex;
        }

        /// <summary>Moves to the page; a page out of range is ignored.</summary>
        public virtual void ChangePage(int page)
        {
            GoToScreen(page);
        }

        protected void FindContainer()
        {
            if (_scroll_rect != null && _scroll_rect.content != null)
            {
                _screensContainer = _scroll_rect.content;
            }
            else if (_screensContainer == null)
            {
                _screensContainer = transform;
            }
        }
    }
}
