using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;

/// <summary>
/// The legendary timeline's pager: a HorizontalScrollSnap over many pages (one tile each). With
/// pooling on, only a window of _VisibleItemCount pages around the current page is kept active;
/// a page that comes into the window is handed to OnItemLoaded to be bound to its index again.
/// With _DisablePooling every page stays active.
/// A push of the scroll rect (its velocity, as UiLegendaryTimeline.GoToScreenX gives it) turns one
/// page a frame in its direction; once the rect is left still, the change of selection ends.
/// </summary>
public class PooledHorizontalScrollSnap : HorizontalScrollSnap
{
    [Serializable]
    public class SelectionChangeStartEvent : UnityEvent { }

    [Serializable]
    public class SelectionPageChangedEvent : UnityEvent<int> { }

    [Serializable]
    public class SelectionChangeEndEvent : UnityEvent<int> { }

    /// <summary>
    /// How many pages are active at once around the current page.
    /// </summary>
    public int _VisibleItemCount = 5;

    public bool _DisablePooling;

    // The selection events of the scroll snap: a change starts, the current page changes (with
    // the new page), the change ends (with the page reached).
    public SelectionChangeStartEvent OnSelectionChangeStartEvent = new SelectionChangeStartEvent();
    public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
    public SelectionChangeEndEvent OnSelectionChangeEndEvent = new SelectionChangeEndEvent();

    /// <summary>
    /// Raised with a pooled page and its index when the page comes into the visible window.
    /// </summary>
    public event Action<GameObject, int> OnItemLoaded;

    // Below this speed a push of the scroll rect only settles it on the page shown.
    private const float SWIPE_VELOCITY_THRESHOLD = 200f;

    private bool mIsMoving;

    public int TotalPageCount
    {
        get { return _screens; }
    }

    /// <summary>
    /// Adds the object as the last page. With pooling on, the page is kept active only when it
    /// falls in the window of _VisibleItemCount pages that starts at aFirstVisibleIndex.
    /// </summary>
    public void AddChildEx(int aFirstVisibleIndex, GameObject aChild, bool aWorldPositionStays)
    {
        if (aChild == null)
        {
            return;
        }
        FindContainer();
        aChild.transform.SetParent(_screensContainer, aWorldPositionStays);
        InitialiseChildObjectsFromScene();
        if (_DisablePooling)
        {
            return;
        }
        int lFirstVisible = Mathf.Max(0, aFirstVisibleIndex);
        int lIndex = _screens - 1;
        aChild.SetActive(lIndex >= lFirstVisible && lIndex < lFirstVisible + _VisibleItemCount);
    }

    /// <summary>
    /// Shows the page at once, as the first page, with no selection events; the pooled window
    /// moves around it.
    /// </summary>
    public void SetStartPage(int aPage)
    {
        StartingScreen = aPage;
        if (_screens == 0)
        {
            return;
        }
        _currentPage = Mathf.Clamp(aPage, 0, _screens - 1);
        _previousPage = _currentPage;
        StartingScreen = _currentPage;
        RefreshVisibleItems();
    }

    /// <summary>
    /// Moves to the page, as GoToScreen; a page out of range is ignored.
    /// </summary>
    public void ScrollToPage(int aPage)
    {
        GoToScreen(aPage);
    }

    /// <summary>
    /// Moves to the page, raising the selection events; a page out of range is ignored.
    /// </summary>
    public override void GoToScreen(int screenIndex)
    {
        if (screenIndex < 0 || screenIndex >= _screens)
        {
            return;
        }
        OnSelectionChangeStartEvent.Invoke();
        ChangeCurrentPage(screenIndex);
        OnSelectionChangeEndEvent.Invoke(_currentPage);
    }

    public override void UpdateLayout()
    {
        base.UpdateLayout();
        RefreshVisibleItems();
    }

    void Update()
    {
        if (_scroll_rect == null)
        {
            return;
        }
        Vector2 lVelocity = _scroll_rect.velocity;
        if (lVelocity == Vector2.zero)
        {
            if (mIsMoving)
            {
                mIsMoving = false;
                OnSelectionChangeEndEvent.Invoke(_currentPage);
            }
            return;
        }
        // The push is taken up here: content moving left (negative x) brings the next page.
        _scroll_rect.velocity = Vector2.zero;
        if (!mIsMoving)
        {
            mIsMoving = true;
            OnSelectionChangeStartEvent.Invoke();
        }
        if (Mathf.Abs(lVelocity.x) >= SWIPE_VELOCITY_THRESHOLD)
        {
            int lPage = lVelocity.x < 0f ? _currentPage + 1 : _currentPage - 1;
            if (lPage >= 0 && lPage < _screens)
            {
                ChangeCurrentPage(lPage);
            }
        }
    }

    private void ChangeCurrentPage(int aPage)
    {
        int lPage = _currentPage;
        base.GoToScreen(aPage);
        RefreshVisibleItems();
        if (_currentPage != lPage)
        {
            OnSelectionPageChangedEvent.Invoke(_currentPage);
        }
    }

    /// <summary>
    /// Keeps active the window of _VisibleItemCount pages centred on the current page (held
    /// inside the page range) and deactivates the others; each page that comes into the window is
    /// passed to OnItemLoaded.
    /// </summary>
    private void RefreshVisibleItems()
    {
        if (_DisablePooling || _screens == 0 || ChildObjects == null)
        {
            return;
        }
        int lFirstVisible = Mathf.Clamp(_currentPage - (_VisibleItemCount / 2), 0, Mathf.Max(0, _screens - _VisibleItemCount));
        for (int i = 0; i < ChildObjects.Length; i++)
        {
            GameObject lItem = ChildObjects[i];
            bool lIsVisible = i >= lFirstVisible && i < lFirstVisible + _VisibleItemCount;
            if (lIsVisible && !lItem.activeSelf)
            {
                lItem.SetActive(true);
                if (OnItemLoaded != null)
                {
                    OnItemLoaded(lItem, i);
                }
            }
            else if (!lIsVisible && lItem.activeSelf)
            {
                lItem.SetActive(false);
            }
        }
    }
}
