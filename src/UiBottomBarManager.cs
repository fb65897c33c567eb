using UnityEngine;
/// <summary>
/// All the methods related to legendary set scroll list
/// </summary>
public class UiBottomBarManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// The instance.
    /// </summary>
    private static UiBottomBarManager sInstance;

    /// <summary>
    /// The viewport.
    /// </summary>
    public RectTransform _Viewport;

    /// <summary>
    /// The content.
    /// </summary>
    public RectTransform _Content;

    /// <summary>
    /// The set buttons.
    /// </summary>
    public System.Collections.Generic.List<UISetButton> _SetButtons = new System.Collections.Generic.List<UISetButton>();

    [HideInInspector]
    /// <summary>
    /// The current active set.
    /// </summary>
    public int _CurrentActiveSet;
    /// <summary>
    /// The m visible count.
    /// </summary>
    private int mVisibleCount = 5;

    /// <summary>
    /// The M unit width.
    /// </summary>
    private float mUnitWidth;

    /// <summary>
    /// The M target position.
    /// </summary>
    private Vector2 mTargetPos;

    /// <summary>
    /// The size of the M button.
    /// </summary>
    public Vector2 _BtnSizeDelta;

    /// <summary>
    /// The m mouse down.
    /// </summary>
    private bool mMouseDown;

    /// <summary>
    /// The m hold begin.
    /// </summary>
    private bool mHoldBegin;

    /// <summary>
    /// The m hold timer.
    /// </summary>
    private float mHoldTimer;

    /// <summary>
    /// The m hold dir.
    /// </summary>
    private int mHoldDir;

    /// <summary>
    /// The m lastUpdate.
    /// </summary>
    private float mlastUpdate;
    #endregion
    #region Properties
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static UiBottomBarManager Instance
    {
        get
        {
            return sInstance;
        }
    }
    #endregion
    #region Unity_Callbacks
    /// <summary>
    /// Raises the awake event.
    /// </summary>
    void Awake()
    {
        // The last instance to wake becomes the one Instance returns.
        sInstance = this;
        // The button width comes from the viewport size at Awake, so a later resize needs another
        // call.
        CalculateBtnDimension();
    }

    /// <summary>
    /// Raises the start event.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Raises the update event.
    /// </summary>
    void Update()
    {
        // The 0.5 threshold stops easing once the content is close. Each frame moves it a 10 *
        // deltaTime share of the remaining distance.
        if (Vector2.Distance(_Content.anchoredPosition, mTargetPos) > 0.5f)
        {
            _Content.anchoredPosition = Vector2.Lerp(_Content.anchoredPosition, mTargetPos, 10.0f * Time.deltaTime);
        }

        if (mMouseDown)
            mHoldTimer += Time.deltaTime;
        // Holding for one second starts auto-repeat. mMouseDown is cleared so the timer does not
        // restart.
        if (mHoldTimer >= 1f)
        {
            mHoldBegin = true;
            mMouseDown = false;
            mHoldTimer = 0;
            mlastUpdate = Time.time;
        }
        // While a hold lasts, the set moves one step every 0.25 seconds and is clamped at either
        // end of the list.
        if (mHoldBegin && (Time.time - mlastUpdate) >= 0.25f)
        {
            _CurrentActiveSet = Mathf.Clamp(_CurrentActiveSet + mHoldDir, 0, _SetButtons.Count - 1);
            GetNextBtnPos();
            mlastUpdate = Time.time;
        }
        // Any left mouse release anywhere ends a hold, even outside the buttons.
        if (Input.GetMouseButtonUp(0))
        {
            mHoldTimer = 0;
            mMouseDown = false;
            mHoldBegin = false;
        }
    }
    #endregion
    #region Public_Methods
    /// <summary>
    /// Calculates the button dimension.
    /// </summary>
    public void CalculateBtnDimension()
    {
        // The viewport is divided into five equal slots. For example, 1000 wide gives 200 per
        // button.
        mUnitWidth = _Viewport.sizeDelta.x / mVisibleCount;
        _BtnSizeDelta = new Vector2(mUnitWidth, _Viewport.sizeDelta.y);
    }

    /// <summary>
    /// Gets the next button position.
    /// </summary>
    public void GetNextBtnPos()
    {
        // Content shifts left by one slot per set index. For example, set 3 at width 200 targets x
        // = -600.
        mTargetPos = new Vector2(_CurrentActiveSet * -mUnitWidth, _Content.anchoredPosition.y);

        for (int i = 0; i < _SetButtons.Count; i++)
        {
            _SetButtons[i].ActiveEffect(false);
        }
        // _CurrentActiveSet must be a valid index, so an empty list throws here.
        _SetButtons[_CurrentActiveSet].ActiveEffect(true);
    }

    /// <summary>
    /// Ons the nav button click.
    /// </summary>
    /// <param name="direction">Direction.</param>
    public void OnNavButtonClick(int direction)
    {
        _SetButtons[_CurrentActiveSet].ActiveEffect(false);
        // Clamping keeps the index inside the list, so pressing past either end stays on the first
        // or last set.
        _CurrentActiveSet = Mathf.Clamp(_CurrentActiveSet + direction, 0, _SetButtons.Count - 1);
        _SetButtons[_CurrentActiveSet].ActiveEffect(true);
        GetNextBtnPos();
    }

    /// <summary>
    /// Gets the sets item count.
    /// </summary>
    /// <returns>The sets item count.</returns>
    public int GetSetsItemCount()
    {
        // Each earlier set adds its item count plus one, starting from -1. For example, sets of 4
        // and 3 before set 2 give -1 + 5 + 4 = 8. Set 0 returns 0.
        int mCount = -1;
        for (int i = 0; i < _CurrentActiveSet; i++)
        {

            mCount += StaticGameData.Instance.GetLegendarySetOfMatchesInfo(i).GetContentIdArray().Count + 1;
        }
        return mCount >= 0 ? mCount : 0;

    }
    #endregion
    public void OnPointerDown(int direction)
    {
        Debug.Log(direction);
        // Direction and time are recorded, and Update turns a one-second hold into repeated steps.
        mHoldDir = direction;
        mlastUpdate = Time.time;
        mMouseDown = true;
    }
    public void OnPointerUp()
    {
        mHoldTimer = 0;
        mMouseDown = false;
    }
}
