/*
 * Toggles a debug panel with tabs for states, logger, terminal and game data. Four fingers
 * touching all four screen corners at once toggle it, and ShowStats sets it directly.
 * cbChangeState switches tabs by hiding the previous content, showing the new one and locking the
 * chosen tab button. A single instance is kept across scene loads and reached through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugUtilityManager : MonoBehaviour
{
    private static DebugUtilityManager mInstance;
    [SerializeField]
    private GameObject _SelectionTabBarGO;
    [SerializeField]
    private Button _CurrSelectedTabButton;

    [SerializeField]
    private GameObject _StatesContentGO;
    [SerializeField]
    private GameObject _LoggerContentGO;
    [SerializeField]
    private GameObject _TerminalContentGO;
    [SerializeField]
    private GameObject _GameDataContentGO;

    private GameObject mCurrSelectedContentGO;

    public class DebugState
    {
        public const string STATES = "States";
        public const string LOGGER = "Logger";
        public const string TERMINAL = "Terminal";
        public const string GAME_DATA = "GameData";
        public const string NONE = "None";
    }

    public static DebugUtilityManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Falls back to a scene search when read before any Awake has run; the result is
                // null if no instance exists.
                mInstance = FindObjectOfType<DebugUtilityManager>();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // The newest instance takes over the static reference and is kept alive across scene
        // loads.
        if (mInstance != null)
        {
            Destroy(mInstance);
        }
        mInstance = this;

        DontDestroyOnLoad(mInstance);
    }

    float mRectSize = 200;
    // Use this for initialization
    void Start()
    {
        // Each corner hotspot is a square a third of the shorter screen side, using integer
        // division: at 1920x1080 that is 1080 / 3 = 360 pixels.
        mRectSize = Screen.width > Screen.height ? Screen.height / 3 : Screen.width / 3;
        mTopLeftRect = new Rect(0, 0, mRectSize, mRectSize);
        mTopRightRect = new Rect(Screen.width - mRectSize, 0, mRectSize, mRectSize);
        mBottomLeftRect = new Rect(0, Screen.height - mRectSize, mRectSize, mRectSize);
        mBottomRightRect = new Rect(Screen.width - mRectSize, Screen.height - mRectSize, mRectSize, mRectSize);
    }

    void OnEnable()
    {
    }
    bool mShowDebugUitilityWindow;
    /// <summary>
    /// Opening restores the last selected tab through cbChangeState; closing hides the tab bar and
    /// any open content.
    /// </summary>
    public void ShowStats(bool show)
    {
        mShowDebugUitilityWindow = show;
        if (mShowDebugUitilityWindow)
        {
            _SelectionTabBarGO.SetActive(true);
            cbChangeState(_CurrSelectedTabButton.gameObject);
        }
        else
        {
            _SelectionTabBarGO.SetActive(false);
            if (mCurrSelectedContentGO != null)
            {
                mCurrSelectedContentGO.SetActive(false);
            }
        }
    }

    Rect mTopLeftRect;
    Rect mTopRightRect;
    Rect mBottomLeftRect;
    Rect mBottomRightRect;
    /// <summary>
    /// Re-armed only on a frame with no touches, so holding four fingers toggles the window once
    /// instead of every frame.
    /// </summary>
    bool mAllowDebugWindowToggleAction;
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            mAllowDebugWindowToggleAction = true;
        }

        if (mAllowDebugWindowToggleAction)
        {
            // Exactly four touches are needed, and each corner must contain at least one of them.
            if (Input.touchCount == 4)
            {
                bool aIsTopLeftContains = false;
                bool aIsTopRightContains = false;
                bool aIsBottomLeftContains = false;
                bool aIsBottomRightContains = false;
                foreach (Touch theTouch in Input.touches)
                {
                    if (mTopLeftRect.Contains(theTouch.position)) aIsTopLeftContains = true;
                    if (mTopRightRect.Contains(theTouch.position)) aIsTopRightContains = true;
                    if (mBottomLeftRect.Contains(theTouch.position)) aIsBottomLeftContains = true;
                    if (mBottomRightRect.Contains(theTouch.position)) aIsBottomRightContains = true;
                }
                if(aIsTopLeftContains && aIsTopRightContains && aIsBottomLeftContains && aIsBottomRightContains)
                {
                    mShowDebugUitilityWindow = !mShowDebugUitilityWindow;
                    if (mShowDebugUitilityWindow)
                    {
                        _SelectionTabBarGO.SetActive(true);
                        cbChangeState(_CurrSelectedTabButton.gameObject);
                    }
                    else
                    {
                        _SelectionTabBarGO.SetActive(false);
                        if (mCurrSelectedContentGO != null)
                        {
                            mCurrSelectedContentGO.SetActive(false);
                        }
                    }

                    mAllowDebugWindowToggleAction = false;
                }
            }
        }
    }

    /// <summary>
    /// The old tab button is re-enabled before the new one is locked, so only one tab is
    /// non-interactable at a time. Content is chosen by the tab GameObject's name: NONE shows
    /// nothing, and an unmatched name keeps the previous content, which is hidden and then shown
    /// again.
    /// </summary>
    public void cbChangeState(GameObject go_)
    {
        _CurrSelectedTabButton.interactable = true;
        _CurrSelectedTabButton = go_.GetComponent<Button>();
        _CurrSelectedTabButton.interactable = false;
        if (mCurrSelectedContentGO != null)
        {
            mCurrSelectedContentGO.SetActive(false);
        }
        switch (go_.name)
        {
            case DebugState.STATES:
                {
                    mCurrSelectedContentGO = _StatesContentGO;
                }
                break;
            case DebugState.LOGGER:
                {
                    mCurrSelectedContentGO = _LoggerContentGO;
                }
                break;
            case DebugState.TERMINAL:
                {
                    mCurrSelectedContentGO = _TerminalContentGO;
                }
                break;
            case DebugState.GAME_DATA:
                {
                    mCurrSelectedContentGO = _GameDataContentGO;
                }
                break;
            case DebugState.NONE:
                {
                    mCurrSelectedContentGO = null;
                }
                break;
        }

        if (mCurrSelectedContentGO != null)
        {
            mCurrSelectedContentGO.SetActive(true);
        }
    }
}
