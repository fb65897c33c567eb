/*
 * Drives the game's home screen. Awake clears the screen stack, registers this screen with
 * VRManager and writes missing preference defaults. Start builds the top bar, localizes the bottom
 * tab labels, and either jumps straight into the current game mode or first brings up the middle
 * panel, which then calls SetStartScreen. Each tab handler recolours the tab labels through
 * OnBottomClick and opens a child screen by numeric ID through ShowChildScreen. On return home, a
 * popup chain may run: level-up, then congratulation, then event-unlocked, then the events tab.
 * mIsLevelUpInProgress tracks that chain and the Unity callbacks that link its steps.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine.UI;
using CMSUtility;

namespace ss
{

    public class UiHome : UiScreen
    {
        /// <summary>
        /// Child screen last opened by ShowChildScreen. While it is set, a request for the same ID
        /// is ignored. HideChildScreen clears it.
        /// </summary>
        private UiScreen mOverlayScreen;
        private UiScreen mLegendaryMenu;
        /// <summary>
        /// Shown in Start together with healthNsafety for as long as the KEY_GUIDE preference is 0;
        /// GuideSeen sets it to 1.
        /// </summary>
        public GameObject guide;
        public GameObject healthNsafety;
        public GameObject exitCounterGO;
        /// <summary>
        /// Values 0 to 5 double as indexes into _ButtonText, in the same order as the terms Start
        /// assigns. OnBottomClick ignores eOfflineMode (2).
        /// </summary>
        private enum BottomTextSequence
        {
            eHome,
            eLegendaryMode,
            eOfflineMode,
            eEventMode,
            eCricketerCards,
            eStore,

        };
        /// <summary>
        /// Scene object that LoadOfflineMiddlePanel activates and adopts as _MiddlePanel.
        /// </summary>
        public GameObject mPanel;

        /// <summary>
        /// Prefab instantiated by CreateTopBar; the live instance is kept in _RefUiTopBar.
        /// </summary>
        public UiTopBar _PfUiTopBar;
        public GameObject _MiddlePanel;
        public GameObject _OfflinePanel;
        public Text _TextOffline;
        public Text _TextRetryButton;
        public Toggle controller;
        /// <summary>
        /// Bottom tab labels indexed by BottomTextSequence. Start assigns them from a six-term
        /// array, so the list must not hold more than six entries.
        /// </summary>
        public List<Text> _ButtonText;
        /// <summary>
        /// Selected tab colour. _ColorNotSelected is used for the other tabs, and _ColorDisabled
        /// for tabs locked offline and for every tab while loading.
        /// </summary>
        public Color _ColorSelected = Color.white;
        public Color _ColorNotSelected = new Color(0.6f, 0.6f, 0.6f, 1f);
        public Color _ColorDisabled = new Color(0.35f, 0.35f, 0.35f, 1f);
        public UiTopBar _RefUiTopBar;

        public Text exitText;
        public float exitSeconds;


        public GameObject _PanelLoading;
        public GameObject _LoadingAnimation;
        public GameObject connectionLostPopUp;
        /// <summary>
        /// Tells the end of a middle-panel load to call SetStartScreen for modes other than LEGEND,
        /// EVENT and OFFLINE.
        /// </summary>
        bool mShouldCallSetStartScreen = false;
        /// <summary>
        /// True while a middle-panel load is under way. It prevents a second load and makes the
        /// store, events, player cards and offline-launch handlers return early.
        /// </summary>
        bool mIsMiddlePanelCreating = false;
        /// <summary>
        /// Index of the selected tab, or -1 before any tab has been chosen. OnBottomClick uses it
        /// with mPreviousId to animate the new and previous labels.
        /// </summary>
        private int mSelectedId = -1;
        private int mPreviousId = -1;



        /// <summary>
        /// Exit confirmation popup; non-null while it is shown.
        /// </summary>
        private UiDialog mMessageBox;
        private LevelUpPopup refLevelUpPopup;
        private CongratulationPopup refCongratulationPopup;
        /// <summary>
        /// True from the start of a level-up popup chain until one of its steps ends the chain;
        /// read through pIsLevelUpInProgress.
        /// </summary>
        private bool mIsLevelUpInProgress = false;

        private UiDialog refEventUnlockedPopup;
        private UiDialog refNoLevelPopup;
        private bool doneOnce = false;
        private PromocodeRedeemRewardPopup refPurchedItemPopup;
        StoreProductData mStoreProductData;

        public UiHome() : base()
        {
        }

        /// <summary>
        /// Makes Home the base of the screen stack (ClearStack(true)) and registers it with
        /// VRManager. It also resets the game-started and game-over flags before any menu is shown.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            UiScreenManager.pInstance.ClearStack(true);
            mID = 1;
            VRManager.pVRManagerInstance.pUIHome = this;
            VRManager.pVRManagerInstance._isGameStarted = false;
            VRManager.pVRManagerInstance.isMyGameOver = false;
            VRManager.pVRManagerInstance.vrHelpMessage.SetActive(true);

            // Defaults are written only when a key is missing, so stored choices survive. Camera
            // view defaults to on and the tips toggle to off.
            if (!PlayerPrefsPlus.HasKey("KEY_CAMERA_VIEW"))
            {
                PlayerPrefsPlus.SetBool("KEY_CAMERA_VIEW", true);
            }

            if(!PlayerPrefsPlus.HasKey("KEY_TIPS_TOGGLE"))
            {
                PlayerPrefsPlus.SetBool("KEY_TIPS_TOGGLE", false);
            }

            // When the tips toggle is on, the reticle's help parent is hidden; the reticle itself
            // is still activated below.
            if(PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE", false))
            {
                VRManager.pVRManagerInstance.gvrRecticlePointer.GetComponent<CustomReticlePointer>().vrHelpParent.gameObject.SetActive(false);
            }

            VRManager.pVRManagerInstance.gvrRecticlePointer.SetActive(true);
        }

        /// <summary>
        /// When VRManager flags a quick-play restart, the match restarts at once and the home menu
        /// is skipped.
        /// </summary>
        private void OnEnable()
        {
            if (ProfileManager.Instance.IsGameOffline)
            {
                _TextOffline.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OFFLINE_TEXT.ToString();
                _TextRetryButton.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RETRY.ToString();
            }
            if (VRManager.pVRManagerInstance.isQuickPlayRestart)
            {
                QuickPlayRestart();
            }
        }

        private void OnDisable()
        {
            UIQuickPlayModeScoreBoard.onQuickPlayRestart -= QuickPlayRestart;
        }

        float speed = 0.5f;
        float angle = 180;
        /// <summary>
        /// Rebuilds the last quick-play match from stored preferences and loads the "ballphysics"
        /// scene in Single mode, which replaces this scene.
        /// </summary>
        private void QuickPlayRestart()
        {
            _MiddlePanel.SetActive(false);
            VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera.GetComponent<VRMainCamera>().restartQuickPlayCanvas.SetActive(true);

            // Missing keys fall back to 0, an empty stadium string or false, so a match can be
            // built even with no stored setup.
            StaticGameData.Instance.SetQuickPlayMatchData(PlayerPrefsPlus.GetInt("KEY_MY_TEAM", 0), PlayerPrefsPlus.GetInt("KEY_OPP_TEAM", 0),
                PlayerPrefsPlus.GetInt("KEY_OVERS", 0), PlayerPrefsPlus.GetString("KEY_STADIUM", string.Empty),
                PlayerPrefsPlus.GetInt("KEY_TARGET_SCORE", 0), PlayerPrefsPlus.GetBool("KEY_MODE", false));

            // Season-mode progress is reset so that the quick-play run does not inherit a revive,
            // lose count, pending reward, score or match index.
            OfflineModeProfileData.Instance.SetSeasonModeReviveData(string.Empty);
            OfflineModeProfileData.Instance.SetMatchLoseCount(0);
            OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, true, true);

            OfflineModeProfileData.Instance.SetLastScore(0, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
            // The match index is first set to -1 and then cleared; both calls target season-mode
            // data.
            OfflineModeProfileData.Instance.SetCurrentPlayingMatchIndex(-1, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
            OfflineModeProfileData.Instance.ClearCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode);


            ProfileManager.Instance.SetCurrGameMode(GameMode.QuickPlay);
            ProfileManager.Instance.SetCurrPlayingMatchData(StaticGameData.Instance.GetQuickPlayModeMatchData());
            MainContoller.pInstance._ShowLoadingTips = true;
            MainContoller.pInstance.SwitchScene("ballphysics", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

        /// <summary>
        /// Copies the toggle state into VRManager.isController each time the toggle changes.
        /// </summary>
        public void OnValueChanged()
        {
            if (controller.isOn)
            {
                VRManager.pVRManagerInstance.isController = true;
            }
            else
            {
                VRManager.pVRManagerInstance.isController = false;
            }
        }

        /// <summary>
        /// Clears the multiplayer game-over, timeout and disconnect flags left by a previous match
        /// before the menu is built.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            VRManager.pVRManagerInstance.multiplayerGameOver = false;
            VRManager.pVRManagerInstance.isTimeOut = false;
            VRManager.pVRManagerInstance.isCientDisconnected = false;

            // Uses plain PlayerPrefs, unlike the keys in Awake. The guide and health panels
            // reappear on every Start until GuideSeen stores 1.
            if (!PlayerPrefs.HasKey("KEY_GUIDE"))
            {
                PlayerPrefs.SetInt("KEY_GUIDE", 0);
            }
            if (PlayerPrefs.GetInt("KEY_GUIDE") == 0)
            {
                healthNsafety.SetActive(true);
                guide.SetActive(true);
            }

            mIsMiddlePanelCreating = false;

            CreateTopBar();

            // The cut-scene database is loaded by a coroutine, and only when no reference is held
            // yet.
            if (StaticGameData.Instance.pCutSceneDBRef == null)
            {
                StartCoroutine(StaticGameData.Instance.LoadCutSceneDB());
            }

            // Term order must match BottomTextSequence: for example _ButtonText[5] gets KEY_STORE,
            // and eStore is 5.
            string[] value = new string[] { LocalizationKey.KEY_HOME.ToString(), LocalizationKey.KEY_LEGEND.ToString(), LocalizationKey.KEY_PREMIER_LEAGUE.ToString(), LocalizationKey.KEY_EVENTS.ToString(), LocalizationKey.KEY_PLAYER_CARDS.ToString(), LocalizationKey.KEY_STORE.ToString() };
            for (int i = 0; i < _ButtonText.Count; i++)
            {
                _ButtonText[i].gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = value[i];
            }

            ////////Middle Panel Item/////////////
            switch (ProfileManager.Instance.GetCurrGameMode())
            {
                // These modes choose their screen immediately without loading the middle panel.
                // Every other mode loads the panel first, and the load then calls SetStartScreen.
                case GameMode.LEGEND:
                case GameMode.EVENT:
                case GameMode.OFFLINE:
                    SetStartScreen();
                    break;
                default:

                    // mIsMiddlePanelCreating was set to false earlier in Start, so this branch
                    // always runs here.
                    if (!mIsMiddlePanelCreating)
                    {
                        mShouldCallSetStartScreen = true;
                        mIsMiddlePanelCreating = true;
                        // Loading greys every tab and starts the spinner. LoadOfflineMiddlePanel
                        // runs synchronously and switches loading off again before Start
                        // continues.
                        SetLoadingStatus(true);

                        LoadOfflineMiddlePanel();
                    }
                    break;
            }
            // Shows the lost-connection popup for a drop recorded in VRManager; SetMeOff clears
            // the flag and hides the popup.
            if (VRManager.pVRManagerInstance.connectionLost)
            {
                connectionLostPopUp.SetActive(true);
            }
        }

        public void SetMeOff()
        {
            VRManager.pVRManagerInstance.connectionLost = false;
            connectionLostPopUp.SetActive(false);
        }
        public void GuideSeen()
        {
            PlayerPrefs.SetInt("KEY_GUIDE", 1);
        }

        /// <summary>
        /// The empty override keeps the base class Update from running for this screen.
        /// </summary>
        protected override void Update()
        {
        }

        /// <summary>
        /// Adopts the scene panel as the middle panel and connects its Legendary button to
        /// OnClickLegendary. It then finishes the load the same way cbInstantiateMiddlePanel does.
        /// </summary>
        private void LoadOfflineMiddlePanel()
        {
            mPanel.SetActive(true);
            _MiddlePanel = mPanel;
            _MiddlePanel.GetComponent<UIHomeMiddleBarForVR>()._LegendaryButton.onClick.AddListener(OnClickLegendary);

            // LEGEND, EVENT and OFFLINE were already handled in Start, so only the other modes
            // reach SetStartScreen here.
            if (mShouldCallSetStartScreen)
            {
                switch (ProfileManager.Instance.GetCurrGameMode())
                {
                    case GameMode.LEGEND:
                    case GameMode.EVENT:
                    case GameMode.OFFLINE:
                        break;
                    default:
                        SetStartScreen();
                        break;
                }
            }

            // The creating flag is cleared only after SetStartScreen, so the store, events and
            // player-card handlers stay blocked during that call.
            mIsMiddlePanelCreating = false;
            SetLoadingStatus(false);
        }

        /// <summary>
        /// Places a supplied panel under this screen's child "Panel" at sibling index 1 with zero
        /// position and unit scale. MakeMiddleUIReady receives this screen before the shared
        /// start-screen and loading steps run.
        /// </summary>
        public void cbInstantiateMiddlePanel(GameObject mPanel)
        {
            mPanel.transform.parent = transform.Find("Panel");
            mPanel.transform.SetSiblingIndex(1);
            mPanel.transform.localPosition = Vector3.zero;
            mPanel.transform.localScale = Vector3.one;
            _MiddlePanel = mPanel;

            _MiddlePanel.GetComponent<UiHomeMiddleBar>().MakeMiddleUIReady(this);

            if (mShouldCallSetStartScreen)
            {
                switch (ProfileManager.Instance.GetCurrGameMode())
                {
                    case GameMode.LEGEND:
                    case GameMode.EVENT:
                    case GameMode.OFFLINE:
                        break;
                    default:

                        SetStartScreen();
                        break;
                }
            }

            mIsMiddlePanelCreating = false;
            SetLoadingStatus(false);
        }


        private void ShowOfflineIssuePopUp()
        {
        }

        /// <summary>
        /// Only result 3 acts: saved objects are destroyed, FileManager is reinitialised and the
        /// Startup scene is loaded. Any other result leaves everything as it is.
        /// </summary>
        private void OnRetryResult(int result)
        {
            if (result == 3)
            {
                ObjectExtension.DestroyAllSavedObjects();
                FileManager.Instance.InitFileManager();
                MainContoller.pInstance.SwitchScene("Startup", UnityEngine.SceneManagement.LoadSceneMode.Single);
                mMessageBox = null;
            }
        }


        /// <summary>
        /// The top bar is created as a child of this screen, given a back-reference to it, placed
        /// at sibling index 1 and registered with VRManager as pUiTopBar.
        /// </summary>
        private void CreateTopBar()
        {
            _RefUiTopBar = Instantiate(_PfUiTopBar, transform) as UiTopBar;
            _RefUiTopBar._RefUiHome = this;
            _RefUiTopBar.transform.SetSiblingIndex(1);
            VRManager.pVRManagerInstance.pUiTopBar = _RefUiTopBar.GetComponent<UiTopBar>();
        }


        /// <summary>
        /// Set the start screen  based on game mode;
        /// default = offline...
        /// </summary>
        private void SetStartScreen()
        {
            switch (ProfileManager.Instance.GetCurrGameMode())
            {
                case GameMode.LEGEND:
                    OnClickLegendary();
                    break;
                case GameMode.EVENT:
                    // Until the event tutorial is completed, EVENT opens the events tab; after
                    // that it opens the leaderboard (screen 8) directly.
                    if (!ProfileManager.Instance.IsEventModeFtueCompleted())
                    {
                        OnClickEvents();
                    }
                    else
                    {
                        OnClickEventLeaderBoard();
                    }
                    break;
                case GameMode.OFFLINE:
                    LaunchOfflineModeGame();
                    break;
                default:
                    // Only the default branch selects the Home tab and sets the escape stack count
                    // to 1; the other branches rely on their own handlers.
                    OnBottomClick((int)BottomTextSequence.eHome);
                    UiScreenManager.pInstance.StackCountOnEscap(1);
                    break;
            }

            // Runs after every branch, so the trophy-status sync is sent each time a start screen
            // is chosen.
            ProfileManager.Instance.SetCPLTrophyStatusToServer("TAG_SYNC_POINT_USER_ATTRIB_SYNC");
        }

        /// <summary>
        /// Clears the stack with false, whereas Awake clears it with true when Home becomes the
        /// base.
        /// </summary>
        public void OnDestroy()
        {
            UiScreenManager.pInstance.ClearStack(false);
        }

        /// <summary>
        /// Returning false keeps Home active on back; OnBack shows the exit confirmation instead.
        /// </summary>
        public override bool DeActivateOnBack()
        {
            return false;
        }

        public override void OnBack()
        {
            ShowExitConfirmation();
        }

        /// <summary>
        /// Searches mChildScreens linearly by pID. The escape stack count is set to 1 first and
        /// raised to 2 only when a match is shown. For example, ShowChildScreen(5) with a store
        /// child present ends at 2, while an unknown ID leaves 1 and shows nothing.
        /// </summary>
        public override void ShowChildScreen(int SCREEN_ID)
        {
            int menuScreenCount = mChildScreens.Count;

            if (mOverlayScreen != null && SCREEN_ID == mOverlayScreen.pID)
                return;

            UiScreenManager.pInstance.StackCountOnEscap(1);
            for (int i = 0; i < menuScreenCount; i++)
            {
                Debug.LogError(SCREEN_ID + "::::: " + mChildScreens[i].pID);
                if (SCREEN_ID == mChildScreens[i].pID)
                {

                    mOverlayScreen = mChildScreens[i];
                    mChildScreens[i].Show();
                    UiScreenManager.pInstance.StackCountOnEscap(2);
                }
            }
        }

        /// <summary>
        /// Hides every child and forgets the overlay, so the next ShowChildScreen call goes through
        /// for any ID, including the one just closed.
        /// </summary>
        public void HideChildScreen()
        {
            int menuScreenCount = mChildScreens.Count;
            mOverlayScreen = null;
            for (int i = 0; i < menuScreenCount; i++)
            {
                mChildScreens[i].Hide();
            }
        }
        /// <summary>
        /// Only tells VRManager to hide the middle panel; no tab or screen state changes here.
        /// </summary>
        public void OnCLickQuickPlay()
        {
            VRManager.pVRManagerInstance.DeActivateMiddlePanel();

        }
        /// <summary>
        /// Selects Home, hides child screens, then reshows the middle panel or loads it if none
        /// exists. Online, with an initialised profile, coming home also starts the level-up check,
        /// which is where the popup chain begins.
        /// </summary>
        public void OnClickHome()
        {
            UiScreenManager.pInstance.StackCountOnEscap(1);
            OnBottomClick((int)BottomTextSequence.eHome);
            HideChildScreen();
            if (_MiddlePanel != null)
            {
                _MiddlePanel.SetActive(true);
            }
            else
            {
                if (!mIsMiddlePanelCreating)
                {
                    mShouldCallSetStartScreen = true;
                    mIsMiddlePanelCreating = true;
                    SetLoadingStatus(true);

                    LoadOfflineMiddlePanel();
                }
            }
            VRManager.pVRManagerInstance.ActivateMiddlePanel();
            if (ProfileManager.Instance.IsInitizlized())
            {
                if (!ProfileManager.Instance.IsGameOffline)
                {
                    ShowLevelUpPopup();
                }
            }
        }

        public void HideHomeMiddlePanel()
        {
            if (_MiddlePanel != null)
            {
                _MiddlePanel.SetActive(false);
            }
        }

        /// <summary>
        /// Both branches end in HandleFileDownloadSuccess: it runs after the download event when
        /// the legendary files are missing, or right away when they are already present. The middle
        /// panel is deactivated at once, before any download completes.
        /// </summary>
        public void OnClickLegendary()
        {


            OnBottomClick((int)BottomTextSequence.eLegendaryMode);
            HideHomeMiddlePanel();

            if (!FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eLegendaryModeCheckPoint))
            {

                FileManager.Instance.RegisterFileEvents(new FileManager.EventTypeFileStatus(HandleFileDownloadSuccess));
                DownloadManager.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eLegendaryModeCheckPoint);
            }
            else
            {
                HandleFileDownloadSuccess(FileDownloadCheckPoint.eLegendaryModeCheckPoint);
            }
            VRManager.pVRManagerInstance.DeActivateMiddlePanel();
        }

        /// <summary>
        /// Other checkpoints are ignored and leave the handler registered; only the legendary
        /// checkpoint unregisters it and opens the screen.
        /// </summary>
        private void HandleFileDownloadSuccess(FileDownloadCheckPoint aCheckPoint)
        {
            if (aCheckPoint == FileDownloadCheckPoint.eLegendaryModeCheckPoint)
            {
                FileManager.Instance.UnRegisterFileEvents(new FileManager.EventTypeFileStatus(HandleFileDownloadSuccess));
                StartCoroutine(ShowLegendary());
            }
        }


        /// <summary>
        /// Fetches legendary data when it is missing and polls for success every frame. If the
        /// fetch never succeeds, screen 2 is never shown.
        /// </summary>
        private IEnumerator ShowLegendary()
        {
            if (!StaticGameData.Instance.FetchLegendaryRelatedDataSuccess())
            {
                StaticGameData.Instance.FetchLegendaryRelatedData();

                yield return new WaitUntil(() => { return StaticGameData.Instance.FetchLegendaryRelatedDataSuccess(); });
            }
            ShowChildScreen(2);
            yield return null;
        }
        /// <summary>
        /// Blocked offline and during a middle-panel load; otherwise selects the Store tab and
        /// shows screen 5.
        /// </summary>
        public void OnClickStore()
        {
            if (ProfileManager.Instance.IsGameOffline || mIsMiddlePanelCreating)
            {
                return;
            }
            OnBottomClick((int)BottomTextSequence.eStore);
            HideHomeMiddlePanel();
            ShowChildScreen(5);
        }

        /// <summary>
        /// Same offline and loading guard as the store. OnEventLockClick may instead show a level
        /// or unlocked popup and return false, leaving the tab unchanged.
        /// </summary>
        public void OnClickEvents()
        {
            if (ProfileManager.Instance.IsGameOffline || mIsMiddlePanelCreating)
            {
                return;
            }

            if (OnEventLockClick())
            {
                // Checked here as well as in ShowChildScreen so that a repeat click does not
                // replay the tab animation or hide the middle panel.
                if (mOverlayScreen != null && mOverlayScreen.pID == 6)
                    return;

                OnBottomClick((int)BottomTextSequence.eEventMode);
                HideHomeMiddlePanel();
                ShowChildScreen(6);

            }
        }

        /// <summary>
        /// Same guard as the store; opens screen 9 under the player cards tab.
        /// </summary>
        public void OnClickPlayerCards()
        {
            if (ProfileManager.Instance.IsGameOffline || mIsMiddlePanelCreating)
            {
                return;
            }
            OnBottomClick((int)BottomTextSequence.eCricketerCards);
            HideHomeMiddlePanel();
            ShowChildScreen(9);

        }

        /// <summary>
        /// Opens screen 8 without changing the selected tab or hiding the middle panel.
        /// </summary>
        public void OnClickEventLeaderBoard()
        {
            ShowChildScreen(8);
        }
        public void OnClickEventCricketerSelection()
        {
            HideHomeMiddlePanel();
            ShowChildScreen(7);
        }

        /// <summary>
        /// Colours every label: the chosen one white and the rest through SetButtonColorStatus.
        /// Animations play only when the selection changes. For example, going from Home (0) to
        /// Store (5) sets mPreviousId to 0 and mSelectedId to 5 and animates both. Clicking Store
        /// again only reapplies the colours.
        /// </summary>
        public void OnBottomClick(int aValue)
        {
            if (aValue == (int)BottomTextSequence.eOfflineMode)
            {
                return;
            }

            for (int i = 0; i < _ButtonText.Count; i++)
            {
                if (i == aValue)
                {
                    if (i != mSelectedId)
                    {
                        UiAnimationManager.Instance.PlayAnimation(_ButtonText[i].transform.parent.transform, UiAnimationManager.ImageName.None, UiAnimationManager.AnimationType.ScaleYUp, 0.1f, 1.4f, 0f);
                        UiAnimationManager.Instance.PlayAnimation(_ButtonText[i].transform, UiAnimationManager.ImageName.None, UiAnimationManager.AnimationType.ScaleYUp, 0, 0.7f, 0.2f);
                        mPreviousId = mSelectedId;
                        mSelectedId = i;
                        if (mPreviousId != -1)
                        {
                            UiAnimationManager.Instance.PlayAnimation(_ButtonText[mPreviousId].transform.parent.transform, UiAnimationManager.ImageName.None, UiAnimationManager.AnimationType.ScaleYDownUp, 0.1f, 0.6f, 0f);
                            UiAnimationManager.Instance.PlayAnimation(_ButtonText[mPreviousId].transform, UiAnimationManager.ImageName.None, UiAnimationManager.AnimationType.ScaleYUp, 0, 1f, 0.2f);
                        }
                    }

                    _ButtonText[i].color = _ColorSelected;
                }
                else
                {
                    SetButtonColorStatus(i);
                }
            }
        }
        /// <summary>
        /// Offline, the legend, events, cards and store labels get the disabled colour, and Home
        /// and premier league get the unselected colour. Online, every unselected label gets the
        /// unselected colour.
        /// </summary>
        void SetButtonColorStatus(int i)
        {
            if (ProfileManager.Instance.IsGameOffline)
            {
                if (i == (int)BottomTextSequence.eCricketerCards || i == (int)BottomTextSequence.eEventMode ||
                    i == (int)BottomTextSequence.eLegendaryMode || i == (int)BottomTextSequence.eStore)
                {
                    _ButtonText[i].color = _ColorDisabled;
                }
                else
                {
                    _ButtonText[i].color = _ColorNotSelected;
                }
            }
            else
            {
                _ButtonText[i].color = _ColorNotSelected;
            }
        }
        public void ShowExitConfirmation()
        {
            // One confirmation at a time: ResultQuitGame clears mMessageBox when it is dismissed.
            if (mMessageBox == null)
            {
                // Two-button generic popup; its title, body and yes/no labels are set through
                // localization terms.
                mMessageBox = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultQuitGame, true, true);
                mMessageBox._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_QUIT_GAME_POPUP_TITLE.ToString();
                mMessageBox._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_QUIT_GAME_POPUP_INFO.ToString();
                mMessageBox._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YES.ToString();
                mMessageBox._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO.ToString();
            }
        }



        /// <summary>
        /// Result 3 asks the Daydream API to open VR home, and OnVRHome quits only if that call
        /// reports success. Result 4 clears the popup reference so the confirmation can be shown
        /// again, and pops the screen.
        /// </summary>
        private void ResultQuitGame(int aResult)
        {
            if (aResult == 3)
            {
                GvrDaydreamApi.LaunchVrHomeAsync(OnVRHome);
            }
            else if (aResult == 4)
            {
                mMessageBox = null;
                UiScreenManager.pInstance.PopScreen(false, false);
            }
        }

        void OnVRHome(bool obj)
        {
            if (obj)
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// Below the unlock level the tab stays shut and says so; the first time it opens unlocked,
        /// the event-unlocked popup comes first (its Events button opens the tab).
        /// </summary>
        bool OnEventLockClick()
        {
            // Example: with an unlock level of 5 and a current level of 3, the popup reads the
            // not-enough-level text plus "unlock at lvl 5", its second button is hidden, and false
            // is returned. At level 5 or above, true is returned only when no event-unlocked popup
            // was shown by this call.
            int lUnlockLevel = StaticGameData.Instance.pEventModeGlobalData._EventModeUnlockLevenNo;
            if (ProfileManager.Instance.GetCurrLevel() < lUnlockLevel)
            {
                refNoLevelPopup = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultrefNoLevelPopup, true, true);
                refNoLevelPopup.SetTitleText(LocalizationKey.KEY_NOT_ENOUGH_LEVEL_POPUP_TITLE);
                refNoLevelPopup.SetBodyText(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NOT_ENOUGH_LEVEL_POPUP_INFO.ToString()) + " "
                    + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_UNLOCK_AT.ToString()) + " " + I2Utility.Instance.GetTermValue(LocalizationKey.KEY_LVL.ToString()) + " " + lUnlockLevel);
                refNoLevelPopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOT_ENOUGH_LEVEL_POPUP_BUTTONTXT.ToString();
                refNoLevelPopup._TextButton[1].transform.parent.gameObject.SetActive(false);
                return false;
            }
            return !CallEventUnlockedPopup();
        }

        /// <summary>
        /// OK closes the popup and goes on to the legend, where levels are earned.
        /// </summary>
        private void ResultrefNoLevelPopup(int aResult)
        {
            if (aResult == UiDialog.BTN_YES)
            {
                // Interaction is disabled so the button cannot fire twice while the animation
                // finishes. PlayNoLevelPopup then hides the popup, and after the hide animation
                // CallLegendScrren opens the legend. Each step unregisters its own callback first.
                refNoLevelPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(PlayNoLevelPopup);
            }
        }

        private void PlayNoLevelPopup(GameObject g)
        {
            UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
            UiScreenManager.pInstance.RegisterAnimationCompleteEvent(new UiScreenManager.PopupAnimationComlete(CallLegendScrren));
            refNoLevelPopup.Hide();
        }

        private void CallLegendScrren()
        {
            UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
            OnClickLegendary();
        }

        /// <summary>
        /// Lets other code see whether the level-up popup chain is running.
        /// </summary>
        public bool pIsLevelUpInProgress { get { return mIsLevelUpInProgress; } }
        public bool ShowLevelUpPopup()
        {
            if (PromocodeIAPPurchasedPopup())
            {
                mIsLevelUpInProgress = true;
                return true;
            }

            mIsLevelUpInProgress = false;
            // The set count follows the levels whose popup was shown (a new profile starts at 1, as
            // at level 1), so each level reached shows its popup once, one level per call.
            if (ProfileManager.Instance.pUserData.pSet < ProfileManager.Instance.GetCurrLevel())
            {
                ProfileManager.Instance.SetUnlock();
                mIsLevelUpInProgress = true;
                refLevelUpPopup = UiScreenManager.pInstance.ShowPopup("PfLevelUpPopup", new UiDialog.ButtonPress(ResultLevelUpPopup), false, true) as LevelUpPopup;
                refLevelUpPopup.SetInfo(ProfileManager.Instance.pUserData.pSet);
                // Calls the sync callback directly with true, which starts the top-bar item
                // animation for the popup just shown.
                CallBackLevelUpSyncComplete(true);
                return true;
            }
            return false;
        }


        private void CallBackLevelUpSyncComplete(bool aResult)
        {
            refLevelUpPopup.PlayItemAnimationForUITopBar(this);
        }

        private void ResultLevelUpPopup(int aResult)
        {
            // -1 is the back key, which is blocked while this pop-up is up; 1 moves on to the
            // congratulation or event-unlocked pop-up once this one has slid out of the stack.
            if (aResult == -1)
            {
                ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
            }
            else if (aResult == 1)
            {
                UiScreenManager.pInstance.RegisterAnimationCompleteEvent(LevelUpPopupHidden);
                refLevelUpPopup.Hide();
            }
            else
            {
                // Any result other than -1 or 1 ends the chain without a follow-up popup.
                mIsLevelUpInProgress = false;
            }
        }

        /// <summary>
        /// CallCongratsPopup returns false only after CallEventUnlockedPopup has itself returned
        /// false, so the delayed Invoke repeats that check 0.3 s later. Invoke looks the method up
        /// by its name string, which must match.
        /// </summary>
        private void LevelUpPopupHidden()
        {
            UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
            if (!CallCongratsPopup(0.3f))
            {
                Invoke("CallEventUnlockedPopup", 0.3f);
            }
            else
            {
                mIsLevelUpInProgress = false;
            }
        }

        /// <summary>
        /// Congratulations are shown at once only when both the set index and the item index point
        /// at the last set and its last item. For example, with 4 sets, set index 3 and a set
        /// holding 6 content IDs, item index 5 qualifies.
        /// </summary>
        public void OnLastMatchPlayed()
        {
            if (ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet >= StaticGameData.Instance.GetLegendarySetOfMatchesCount() - 1)
            {
                if (ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem >= StaticGameData.Instance.GetLegendarySetOfMatchesInfo(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet).GetContentIdArray().Count - 1)
                {
                    StartCoroutine(ShowCongratsPopup(0));
                }
            }
        }

        /// <summary>
        /// The congratulation flag is stored before the popup appears, so CallCongratsPopup will
        /// not show it a second time.
        /// </summary>
        IEnumerator ShowCongratsPopup(float aWait)
        {
            yield return new WaitForSeconds(aWait);
            ProfileManager.Instance.SetTelreliaCongrats();
            refCongratulationPopup = UiScreenManager.pInstance.ShowPopup("PfCongratulationPopup",
                    new UiDialog.ButtonPress(ResultCongratulationPopup), true, true) as CongratulationPopup;
        }

        /// <summary>
        /// Shows congratulations when they have not been recorded yet and the win byte of the last
        /// legendary match is 1. With 20 matches, that is byte 19. Otherwise it falls through to
        /// the event-unlocked popup. A false result means nothing was shown and the chain has
        /// ended.
        /// </summary>
        bool CallCongratsPopup(float aWait)
        {
            if (!ProfileManager.Instance.pUserData.pTelreliaCongrats)
            {
                byte[] value = ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin;
                if (value[StaticGameData.Instance.GetLegendaryMatchCount() - 1] == 1)
                {
                    StartCoroutine(ShowCongratsPopup(aWait));
                    return true;
                }
                else
                {
                    if (CallEventUnlockedPopup())
                    {
                        return true;
                    }
                    else
                    {
                        mIsLevelUpInProgress = false;
                        return false;
                    }
                }
            }
            else
            {
                if (CallEventUnlockedPopup())
                {
                    return true;
                }
                else
                {
                    mIsLevelUpInProgress = false;
                    return false;
                }

            }
        }

        /// <summary>
        /// The back key (-1) goes straight to the event-unlocked check. Result 1 hides the popup
        /// first and waits 0.3 s. Any other result ends the chain.
        /// </summary>
        private void ResultCongratulationPopup(int aResult)
        {
            if (aResult == -1)
            {
                Invoke("CallEventUnlockedPopup", 0);
            }
            else if (aResult == 1)
            {
                refCongratulationPopup.Hide();
                Invoke("CallEventUnlockedPopup", 0.3f);
            }
            else
            {
                mIsLevelUpInProgress = false;
            }
        }


        private bool CallEventUnlockedPopup()
        {
            // Shown only once, from the unlock level: EventUnlocked is recorded before the pop-up
            // appears, and the pop-up is skipped if the event tutorial is already completed.
            if (!ProfileManager.Instance.pUserData.pIsEventUnlocked && !ProfileManager.Instance.IsEventModeFtueCompleted()
                && ProfileManager.Instance.GetCurrLevel() >= StaticGameData.Instance.pEventModeGlobalData._EventModeUnlockLevenNo)
            {
                ProfileManager.Instance.EventUnlocked();
                refEventUnlockedPopup = UiScreenManager.pInstance.ShowPopup("PfEventUnlockedPopup",
                new UiDialog.ButtonPress(resultEventUnlockedPopup), true, true);
                refEventUnlockedPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_EVENTUNLOCKED_POPUP_TITLE.ToString();
                refEventUnlockedPopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_EVENTUNLOCKED_POPUP_INFO.ToString();
                refEventUnlockedPopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_EVENTS.ToString();
                return true;
            }
            // When nothing is shown, clearing the flag here ends the popup chain for every caller.
            mIsLevelUpInProgress = false;
            return false;
        }

        /// <summary>
        /// Result 0 only hides the popup. Result 1 blocks input and waits for the animation, then
        /// ContinueWelcome opens the events tab. The flag is cleared for every result, including 1,
        /// before that tab opens.
        /// </summary>
        private void resultEventUnlockedPopup(int aResult)
        {
            if (aResult == 0)
            {
                refEventUnlockedPopup.Hide();
            }
            if (aResult == 1)
            {
                refEventUnlockedPopup._CanvasGroup.interactable = false;
                UiAnimationManager.Instance.RegisterAnimationCompleteEvent(new UiAnimationManager.AnimationComlete(ContinueWelcome));
            }
            mIsLevelUpInProgress = false;
        }

        /// <summary>
        /// Re-enables input before hiding so the popup is usable if shown again, then opens the
        /// events tab one second later.
        /// </summary>
        private void ContinueWelcome(GameObject g)
        {
            refEventUnlockedPopup._CanvasGroup.interactable = true;
            UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
            refEventUnlockedPopup.Hide();
            StartCoroutine(CallEventScreen());
        }

        IEnumerator CallEventScreen()
        {
            yield return new WaitForSeconds(1.0f);
            OnBottomClick((int)BottomTextSequence.eEventMode);
            OnClickEvents();
        }

        /// <summary>
        /// Only removes the screen manager's animation-complete callback.
        /// </summary>
        public void CheckAndShowEventClamedReward()
        {
            UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
        }

        private void resultEventRewardsBlockPopup(int aResult)
        {
        }

        public void LaunchOfflineModeGame()
        {
            Debug.Log("<color = green>OFFLINE MODE</color>");
            // Does nothing while the middle panel is still loading.
            if (mIsMiddlePanelCreating)
            {
                return;
            }
            int IPLTeamId = OfflineModeProfileData.Instance.GetIPLTeamId();
            // A team ID above 0 means a team is already chosen, so the player goes to the season's
            // fixtures; otherwise its team selection opens.
            if (IPLTeamId > 0)  //If IPL team is already selected
            {
                ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_FIXTURE);
            }
            else
            {
                ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_TEAM_SELECTION_SCREEN);
            }
        }

        public void OnClickRetry()
        {
        }
        private void OnLoadComplete(int result)
        {
        }




        /// <summary>
        /// Always returns false, so ShowLevelUpPopup, HidePurchasedPopup and HideStorePopup always
        /// go on to the level-up check.
        /// </summary>
        private bool PromocodeIAPPurchasedPopup()
        {
            return false;
        }

        /// <summary>
        /// The back key (-1) only shows a toast. Results 1 and 2 hide the popup and continue in
        /// HidePurchasedPopup once the hide animation completes.
        /// </summary>
        private void ResultPurchasedPopup(int aResult)
        {
            if (aResult == -1)
            {
                ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
            }
            else if (aResult == 1 || aResult == 2)
            {
                UiScreenManager.pInstance.RegisterAnimationCompleteEvent(new UiScreenManager.PopupAnimationComlete(HidePurchasedPopup));
                refPurchedItemPopup.Hide();
            }
        }

        /// <summary>
        /// Moves on to the level-up check only when the store product holds exactly one item.
        /// </summary>
        void HidePurchasedPopup()
        {
            UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
            if (mStoreProductData._ItemList.Length == 1)
            {
                if (!PromocodeIAPPurchasedPopup())
                {
                    ShowLevelUpPopup();
                }
            }
        }

        /// <summary>
        /// Results 1 and 3 wait for the next screen animation to complete before HideStorePopup
        /// runs; other results do nothing.
        /// </summary>
        private void OnStorePopupResult(int aResult)
        {
            if (aResult == 1 || aResult == 3)
            {
                UiScreenManager.pInstance.RegisterAnimationCompleteEvent(HideStorePopup);
            }
        }

        void HideStorePopup()
        {
            UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
            if (!PromocodeIAPPurchasedPopup())
            {
                ShowLevelUpPopup();
            }
        }

        /// <summary>
        /// Chains two 0.5 s Z rotations, to 180 and then 360 degrees, which makes one full turn per
        /// second. The loop repeats while the loading panel is active and stops after the current
        /// pair once the panel is hidden.
        /// </summary>
        private void LoadingAnimation()
        {
            LeanTween.rotateZ(_LoadingAnimation, angle, speed).setOnComplete(
                () => LeanTween.rotateZ(_LoadingAnimation, angle * 2, speed).setOnComplete(() =>
                {
                    if (_PanelLoading.activeSelf) LoadingAnimation();
                }));
        }

        /// <summary>
        /// The top bar is toggled only online. Switching on greys every tab and starts the spinner.
        /// Switching off shows Home as selected and recolours the rest, but leaves mSelectedId
        /// unchanged.
        /// </summary>
        private void SetLoadingStatus(bool aStatus)
        {
            if (!ProfileManager.Instance.IsGameOffline)
            {
                _RefUiTopBar.SetActiveStatusTopBar(aStatus);
            }
            _PanelLoading.SetActive(aStatus);
            if (aStatus)
            {
                for (int i = 0; i < _ButtonText.Count; i++)
                {
                    _ButtonText[i].color = _ColorDisabled;
                }
                LoadingAnimation();
            }
            else
            {
                for (int i = 0; i < _ButtonText.Count; i++)
                {
                    if (i != (int)BottomTextSequence.eHome)
                    {
                        SetButtonColorStatus(i);
                    }
                    else
                    {
                        _ButtonText[i].color = _ColorSelected;
                    }

                }
            }
        }

    }
}
