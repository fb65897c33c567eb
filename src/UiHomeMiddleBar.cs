using System.Collections;
using System.Collections.Generic;
using System.Text;
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the home screen middle bar UI for cricket legend game.
/// Displays legendary mode progression, event data, IPL tournament access, and connection status.
/// Manages loading states, scroll functionality, and user interactions.
/// </summary>
public class UiHomeMiddleBar : MonoBehaviour
{
    #region Public Fields - UI References

    // Core UI references
    public ss.UiHome _RefUiHome;
    public Image _ProductBGImage;

    /// <summary>
    /// Legend card texts and its offline panel
    /// </summary>
    public Text _TextContinue;
    public Text _TextLegend;
    public Text _TextTeamNames;
    public Text _TextMatchNum;
    public GameObject _PanelLegendNotInternet;

    /// <summary>
    /// Button and background references for the cards
    /// </summary>
    public Image _LegendBGImage;
    public Button _ButtonLegend;
    public Button _ButtonIPL;
    public Button _ButtonEvent;
    public Image _IPLBGImage;
    // Scroll-related UI elements
    public GameObject _ScrollEventTile;
    public GameObject _PfEventTile;
    public GameObject _ParentEventTile;

    // Dot pagination system
    public GameObject _PfDot;
    public GameObject _ParentDot;

    // Pagination component reference
    public UiStorePagingScroll _RefPagingScroll;

    /// <summary>
    /// Lock state and error handling UI elements
    /// </summary>
    public GameObject _PanelEventLock;
    public Text _TextUnlock;
    public GameObject _PanelNotEventData;
    public Text _TextNotEventData;
    public Text _TextNotEventDataInfo;
    public GameObject _PanelNotInternet;
    public Text _TextNotNotInternet;
    public Text _TextNotNotInternetInfo;

    // Loading state UI elements
    public GameObject _PanelLoading;
    public Text _TextLoading;
    public GameObject _LoadingAnimation;

    #endregion

    #region Private Fields

    // Sprite atlas configuration
    private string _atlasName = "atlas_homemiddle";

    /// <summary>
    /// Event tile management
    /// </summary>
    private int eventCount = 5;
    private List<Image> mDotList = new List<Image>();

    // Loading animation parameters
    private float speed = 0.5f;
    private float angle = 180f;

    #endregion

    #region Public Methods - Initialization

    /// <summary>
    /// Initializes the middle UI system with a reference to the parent home screen.
    /// Sets up all button event listeners and loads required sprite resources.
    /// </summary>
    /// <param name="refHome">Reference to the parent UiHome screen</param>
    public void MakeMiddleUIReady(ss.UiHome refHome)
    {
        // Listeners are added on every call and never removed, so calling this more than once
        // makes each button fire its handler once per call.
        _RefUiHome = refHome;

        // Setup button event listeners
        _ButtonEvent.onClick.AddListener(_RefUiHome.OnClickEvents);
        _ButtonLegend.onClick.AddListener(_RefUiHome.OnClickLegendary);
        _ButtonIPL.onClick.AddListener(_RefUiHome.LaunchOfflineModeGame);
        ss.ResourceManager.pInstance.SetSprite(_atlasName, _atlasName, "free_gems", _ProductBGImage);
        ss.ResourceManager.pInstance.SetSprite(_atlasName, _atlasName, "legend_bg", _LegendBGImage);
        ss.ResourceManager.pInstance.SetSprite(_atlasName, _atlasName, "premier_league_bg", _IPLBGImage);
    }

    #endregion

    #region Unity Lifecycle Methods

    /// <summary>
    /// Initializes UI components and sets up initial state based on connection status.
    /// Handles offline mode UI configuration and loads legendary mode data.
    /// </summary>
    private void Start()
    {
        // Offline shows both no-internet panels and hides the loader; online does the reverse, so
        // exactly one of the two states is visible at start.
        _PanelLegendNotInternet.SetActive(ProfileManager.Instance.IsGameOffline);
        _PanelNotInternet.SetActive(ProfileManager.Instance.IsGameOffline);
        _PanelLoading.SetActive(!ProfileManager.Instance.IsGameOffline);

        if (!ProfileManager.Instance.IsGameOffline)
        {
            _PanelNotEventData.SetActive(false);
            // The lock panel is turned on only so its text can be filled, then turned off again
            // below; OnEnable also forces it off.
            _PanelEventLock.SetActive(true);

            StringBuilder unlockText = new StringBuilder();
            unlockText.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_UNLOCK_AT.ToString()));
            unlockText.Append("\n");
            unlockText.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LVL.ToString()));
            unlockText.Append(" ");
            // The unlock text reads as the "unlock at" term, a line break, then the level term and
            // number, e.g. "Unlock at\nLvl 5".
            unlockText.Append(StaticGameData.Instance.pEventModeGlobalData._EventModeUnlockLevenNo);
            _TextUnlock.text = unlockText.ToString();
            _PanelEventLock.SetActive(false);
            // The legend tile is filled only when online; offline it is left to the no-internet
            // panel.
            DisplayLegendTile();
        }
    }

    /// <summary>
    /// Fills the legendary card from saved progress: the match number, both team names and the
    /// heading text.
    /// </summary>
    private void DisplayLegendTile()
    {
        // --- LEGENDARY (always shows current/resume state) ---
        int currentLegendMatchNo = 1;
        // A completed journey shows the match id from the current set and item; the id is used as
        // a one-based match number below.
        if (ProfileManager.Instance.IsLegenaryJourneyCompleted())
        {
            currentLegendMatchNo = StaticGameData.Instance
                .GetLegendarySetOfMatchesInfo(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet)
                .GetContentIdArray()[ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem]._Id;
            _TextLegend.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LEGEND_JOURNEY_COMPLETED.ToString());
        }
        else if (ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin != null
                 && ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin.Length > 0)
        {
            // The first zero entry marks the first unwon match, so progress [1,1,0,0] gives match
            // 3. If no entry is zero, or the array is null or empty, the number stays 1 and the
            // heading text is not set here.
            for (int i = 0; i < ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin.Length; i++)
            {
                if (ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin[i] == 0)
                {
                    currentLegendMatchNo = i + 1;
                    _TextLegend.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LEGEND_JOURNEY.ToString());
                    break;
                }
            }
        }

        // Match info is looked up by zero-based index, so match number 3 reads entry 2.
        string homeTeamDisplayName = I2Utility.Instance.GetTermValue(
            StaticGameData.Instance.GetLegendaryMatchInfo(currentLegendMatchNo - 1).GetUserTeamInfo()._DisplayName);
        string oppTeamDisplayName = I2Utility.Instance.GetTermValue(
            StaticGameData.Instance.GetLegendaryMatchInfo(currentLegendMatchNo - 1).GetOppoTeamInfo()._DisplayName);

        // The heading reads home team, the localized "vs" term, then the opponent, each separated
        // by a single space.
        StringBuilder sb_battleOf = new StringBuilder();
        sb_battleOf.Append(homeTeamDisplayName);
        sb_battleOf.Append(" ");
        sb_battleOf.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_VS.ToString()));
        sb_battleOf.Append(" ");
        sb_battleOf.Append(oppTeamDisplayName);

        StringBuilder sb_legendMatchSequencetxt = new StringBuilder();
        sb_legendMatchSequencetxt.Append(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCH.ToString()));
        sb_legendMatchSequencetxt.Append(" #");
        sb_legendMatchSequencetxt.Append(currentLegendMatchNo);

        _TextTeamNames.text = sb_battleOf.ToString();
        _TextMatchNum.text = sb_legendMatchSequencetxt.ToString();

        // Button text
        _TextContinue.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONTINUE.ToString();
    }

    /// <summary>
    /// Called when the component becomes active. Initializes data loading if online.
    /// </summary>
    private void OnEnable()
    {
        _PanelEventLock.SetActive(false);
        // Offline, nothing is loaded and the panels set in Start stay as they are.
        if (!ProfileManager.Instance.IsGameOffline)
            StartCoroutine(LoadData());
    }

    /// <summary>
    /// Shows the loading state and hides the event panels, then waits briefly.
    /// </summary>
    /// <returns>Coroutine enumerator</returns>
    public IEnumerator LoadData()
    {
        // The loader is shown before LoadingAnimation runs, because the spin only repeats while
        // this panel is active.
        _PanelLoading.SetActive(true);
        LoadingAnimation();
        _ScrollEventTile.SetActive(false);
        _ParentDot.SetActive(false);
        _PanelNotEventData.SetActive(false);
        _PanelNotInternet.SetActive(false);
        // The wait is one short frame-sized pause; nothing after it shows the tiles again, so the
        // scroll and dots stay hidden.
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Restarts the screen by toggling disable/enable cycle.
    /// Useful for refreshing UI state and reloading data.
    /// </summary>
    public void RestartScreen()
    {
        // Runs the same steps Unity would on a disable and enable, without deactivating the
        // object.
        OnDisable();
        OnEnable();
    }

    /// <summary>
    /// Called when the component becomes inactive. Resets loading states.
    /// </summary>
    private void OnDisable()
    {
        _ScrollEventTile.SetActive(false);
        _PanelLoading.SetActive(false);
    }

    #endregion

    #region UI State Management Methods

    /// <summary>
    /// Destroys all pagination dot image objects.
    /// Clears the dot image list in the paging scroll component.
    /// </summary>
    private void DestroyButtonPaging()
    {
        // Destroys each dot object and then swaps in a new empty list, so the paging component
        // holds no destroyed references.
        if (_RefPagingScroll._ButtonImage.Count != 0)
        {
            for (int i = 0; i < _RefPagingScroll._ButtonImage.Count; i++)
            {
                Destroy(_RefPagingScroll._ButtonImage[i].gameObject);
            }

            _RefPagingScroll._ButtonImage = new List<Image>();
        }
    }

    /// <summary>
    /// Called when no internet connection is available.
    /// Shows the no internet panel and hides loading state.
    /// </summary>
    private void HandleNoInternet()
    {
        _PanelLoading.SetActive(false);
        _PanelNotInternet.SetActive(true);
    }

    /// <summary>
    /// Called when no event level data is available from server.
    /// Shows the no event data panel and hides loading state.
    /// </summary>
    private void HandleNoEvents()
    {
        _PanelLoading.SetActive(false);
        _PanelNotEventData.SetActive(true);
    }

    /// <summary>
    /// Handles authentication failure scenario.
    /// Currently treats it same as no event data scenario.
    /// </summary>
    private void HandleAuthenticationFailed()
    {
        _PanelLoading.SetActive(false);
        _PanelNotEventData.SetActive(true);
    }

    /// <summary>
    /// Handles data synchronization failure scenario.
    /// Currently treats it same as no event data scenario.
    /// </summary>
    private void HandleDataSynkFailed()
    {
        _PanelLoading.SetActive(false);
        _PanelNotEventData.SetActive(true);
    }

    /// <summary>
    /// Hides a specific event tile and its corresponding dot by index.
    /// </summary>
    /// <param name="i">Index of the tile to hide</param>
    private void HideEventTile(int i)
    {
        // Tile and dot children must share the same index order under their parents, or the wrong
        // dot is hidden.
        _ParentEventTile.transform.GetChild(i).gameObject.SetActive(false);
        _ParentDot.transform.GetChild(i).gameObject.SetActive(false);
    }

    #endregion

    #region User Interaction Methods


    /// <summary>
    /// Handles lock click for unreached event levels.
    /// Reads the event mode unlock level.
    /// </summary>
    public void OnLockClick()
    {
        int nLevelNumber = StaticGameData.Instance.pEventModeGlobalData._EventModeUnlockLevenNo;
    }

    /// <summary>
    /// Callback method for no level popup result.
    /// </summary>
    /// <param name="aResult">Result from popup interaction</param>
    private void ResultrefNoLevelPopup(int aResult)
    {
    }

    /// <summary>
    /// Handles closing of no gem popup with animation completion callback.
    /// </summary>
    /// <param name="g">Popup GameObject to close</param>
    private void CloseNoGemPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();

        // Once the popup animation ends, CallLegendaryScreen runs and unregisters itself before
        // opening the legendary screen.
        ss.UiScreenManager.pInstance.RegisterAnimationCompleteEvent(CallLegendaryScreen);
    }

    /// <summary>
    /// Navigates to legendary mode screen after popup closure.
    /// </summary>
    private void CallLegendaryScreen()
    {
        ss.UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();

        _RefUiHome.OnClickLegendary();
    }

    #endregion

    #region Animation Methods

    /// <summary>
    /// Creates a continuous loading animation by rotating the loading indicator.
    /// Uses LeanTween for smooth rotation animation that loops while loading panel is active.
    /// </summary>
    private void LoadingAnimation()
    {
        // Each step turns by 180 degrees over 0.5 seconds, so one full turn takes about 1 second.
        // The chain only restarts itself while the loading panel is active.
        LeanTween.rotateZ(_LoadingAnimation, angle, speed).setOnComplete(() =>
        {
            LeanTween.rotateZ(_LoadingAnimation, angle * 2, speed).setOnComplete(() =>
            {
                if (_PanelLoading.activeSelf == true)
                {
                    LoadingAnimation();
                }
            });
        });
    }

    #endregion

    #region Event Handling Methods


    /// <summary>
    /// Handles user click event for internet retry functionality.
    /// Reloads the startup scene when internet is available.
    /// </summary>
    public void OnClickRetryInternet()
    {
        // Does nothing while still offline; otherwise reloads the Startup scene in single mode,
        // replacing every loaded scene.
        if (!InternetReachabilityVerifier.Instance.CheckForInternet()) return;
        MainContoller.pInstance.SwitchScene("Startup", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    #endregion
}
