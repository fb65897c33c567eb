/*
 * Runs the season-mode timeline screen. It builds a horizontally snapping row of match tiles,
 * inserts a milestone reward tile after the match that closes each milestone, marks every tile as
 * won, current or locked from the saved unlock index, and launches, resumes or pays for matches.
 * Season data is cached when the screen is first enabled; InitFixtureScreen registers three status
 * callbacks, rebuilds the tiles and asks for season and milestone status, and the answers switch
 * the per-frame countdowns in Update on or off or open the reward popup. Rewards pass from
 * CallRewardsBlockPopup through the popup result, profile crediting and a top-bar animation to
 * animationCompeleted, which saves totals and refreshes the timeline. The shared top bar is
 * reparented and reordered around each popup and is put back at its saved sibling index whenever
 * the screen is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

using ss;

/// <summary>
/// An overlay screen whose mParent is always cast to UiHome: the parent supplies the shared top bar
/// and handles navigation to the home screen, the target screen, team selection and the level-up
/// popup.
/// </summary>
public class UISeasonModeFixture : UiOverlayScreen
{
    #region Members
    public GameObject _SeasonFixturePrefab;
    public GameObject _SeasonRewardPrefab;
    public Transform _FixtureTimelineContainer;
    public GameObject _MyTeamPanel;
    public Text _MyTeamName;
    public HorizontalScrollSnap _HorizontalScrollSnap;
    public GameObject _TimerHolder;
    public Text _SeasonCountdownTimer;
    public GameObject _ChangeTeamOverlay;
    public Button _ChangeTeamButton;

    public Image _MainBGImage;
    public Image _TopCornerImage;
    public Image _BottomCornerImage;
    public CanvasGroup _MyPanelCanvasGrp;
    /// <summary>
    /// Tiles in on-screen order: each match tile, followed by a milestone tile when a milestone
    /// ends at that match. Indexes into this list are tile positions, not fixture indexes, so the
    /// two differ once a milestone tile has been passed.
    /// </summary>
    public List<SeasonFixtureBaseTile> _AllSeasonModeFixtures;

    /// <summary>
    /// Show and Start can arrive in either order; these two flags let whichever of them comes
    /// second run the real body of Show.
    /// </summary>
    bool mIsShowCalled = false;
    bool mIsStartCalled = false;
    /// <summary>
    /// While true, Update rewrites the season countdown text every frame; set by an
    /// ePlayingSeasonMode answer and cleared when the season ends or its timer runs out.
    /// </summary>
    bool mIsUpdatingSeasonTimer;
    /// <summary>
    /// While true, Update pushes the milestone countdown onto the focused tile;
    /// IsMilestoneTimerRunning returns this flag, so it also decides how SetFixtureStatus draws the
    /// current match and milestone.
    /// </summary>
    bool mIsUpdatingRewardTimer;
    SeasonModeData mSeasonModeData;
    /// <summary>
    /// Position in _AllSeasonModeFixtures of the focused match or milestone tile, or -1 when
    /// nothing is focused; Update, the My Team panel and the page change all read it.
    /// </summary>
    int mCurrentFocusedIndex = 0;
    /// <summary>
    /// The top bar's sibling index from before Show moved it; OnBack, the season-complete path, the
    /// season-over path and OnConfirmChangeTeam restore it.
    /// </summary>
    int mPrevSiblingIndexOfTopBar;
    SeasonModeCongratulationPopup mSeasonModeCongratulationPopup;
    SeasonModeRewardPopup mSeasonModeRewardPopup;
    /// <summary>
    /// Selects which pending reward CallRewardsBlockPopup reads and which branch
    /// animationCompeleted runs after the reward animation.
    /// </summary>
    RewardFor aCurrentRewardFor;
    UiTopBar mRefUiTopBar;
    /// <summary>
    /// Store pack offered in the open purchase popup; read by the popup result handler and
    /// analytics, and cleared by OnPurchaseResultFrmPlay and OnConfirmChangeTeam.
    /// </summary>
    StoreProductData bestFitProduct;
    /// <summary>
    /// Besides holding the confirmation popup, its UnityEngine.Object truth value (false when null
    /// or destroyed) tells ResultOnPopupClicked whether a purchase came from the change-team flow.
    /// </summary>
    PfChangeTeamConfirmationPopup mChangeTeamConfirmationPopup;
    PurchaseItemPopup refPurchaseItemPopup;
    UiDialog mExpirePopUp;

    /// <summary>
    /// Reward lines for the reward popup; rebuilt by CallRewardsBlockPopup and read again when
    /// crediting and when animating, so the same list drives both steps.
    /// </summary>
    List<RewardBlock> blockList = new List<RewardBlock>();
    /// <summary>
    /// Last season status answer, set back to eNone while a new answer is awaited. Play and
    /// change-team treat eSeasonFinished with the season countdown stopped as season over.
    /// </summary>
    SeasonModeData.UserSeasonStatus mUserCurrentStatus;
    bool mIsMileStoneRewardInProcess;
    /// <summary>
    /// Per-type amounts of the reward being collected, assigned in StartAnimation and added to the
    /// saved season totals in animationCompeleted.
    /// </summary>
    int mEarnedXp;
    int mEarnedGems;
    int mEarnedCoins;
    UiDialog refNoInternetPopup;
    #endregion Members

    #region UnityMethods
    protected override void Awake()
    {
        base.Awake();
        // Tags the screen with the season fixture screen id right after the base setup.
        mID = UiScreenID.SCREEN_SEASON_MODE_FIXTURE;
    }
    private void OnEnable()
    {
        // Fetched only on the first enable; later enables reuse the cached SeasonModeData.
        if (mSeasonModeData == null)
        {
            mSeasonModeData = StaticGameData.Instance.GetSeasonModeData();
        }
    }

    private void OnDisable()
    {
        // Removes the three handlers added in RegisterEventsForSeasonRelatedData, so a disabled
        // screen receives no status callbacks.
        mSeasonModeData.UnRegisterSeasonStatusResponse(HandleSeasonStatusResponse);
        mSeasonModeData.UnRegisterRewardStatusResponse(HandleRewardStatusResponse);
        mSeasonModeData.UnRegisterTimerStatusUpdate(HandleTimerStatusUpdate);
    }

    protected override void Start()
    {
        base.Start();
        mIsStartCalled = true;
        // Show was requested before Start ran; replay it now that the screen is started.
        if (mIsShowCalled)
        {
            Show();
        }
    }

    public override void Show()
    {
        // Recorded before the Start check so that a Show arriving first is replayed from Start.
        mIsShowCalled = true;
        if (mIsStartCalled)
        {

            Hide();
            base.Show();
            mRefUiTopBar = ((UiHome)mParent)._RefUiTopBar;
            // The top bar's own position is saved before it is moved, so every exit path can put
            // it back.
            mPrevSiblingIndexOfTopBar = mRefUiTopBar.transform.GetSiblingIndex();
            // Moves the shared top bar into this screen's sibling slot under the same parent,
            // which changes its draw order relative to this screen.
            mRefUiTopBar.transform.SetSiblingIndex(transform.GetSiblingIndex());

            mRefUiTopBar.EnableHomeButton(true);
            mRefUiTopBar.EnableSettingButton(false);
            mRefUiTopBar.SetActiveStatusOfNoInternet(true);
            // With raycastTarget off the bar's image stops blocking touches over the timeline;
            // OnBack and the other exit paths switch it back on.
            mRefUiTopBar.GetComponent<Image>().raycastTarget = false;
            // Both countdowns stay off and the timer holder hidden until the status answers
            // arrive.
            mIsUpdatingSeasonTimer = false;
            mIsUpdatingRewardTimer = false;
            _TimerHolder.SetActive(false);
            // A non-empty pending match reward (its store item ids) means that reward is collected
            // before the timeline is built; collecting it ends in animationCompeleted, which then
            // calls InitFixtureScreen.
            string rewardPendingStatus = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, true);
            if (string.IsNullOrEmpty(rewardPendingStatus))
            {
                InitFixtureScreen();
            }
            else
            {
                Debug.LogError("GIVE Reward");
                aCurrentRewardFor = RewardFor.eMatchReward;
                CallRewardsBlockPopup();
            }
        }
    }

    protected override void Update()
    {
        // Polls the display timer every frame; an empty string leaves the previous countdown text
        // in place.
        if (mIsUpdatingSeasonTimer)
        {
            string timeLeft = mSeasonModeData.GetSeasonDisplayTimer(SeasonModeData.StatusFor.eSeasonRelated);
            if (!string.IsNullOrEmpty(timeLeft))
            {
                _SeasonCountdownTimer.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_PACK_CARD_TIME_LEFT.ToString()) + " " + timeLeft;
            }
        }

        if (mIsUpdatingRewardTimer)
        {
            string timeLeft = mSeasonModeData.GetSeasonDisplayTimer(SeasonModeData.StatusFor.eMileStoneRewardRelated);
            if (!string.IsNullOrEmpty(timeLeft))
            {
                // -1 means no tile is focused, so the milestone countdown has no tile to show on.
                if (mCurrentFocusedIndex >= 0)
                {
                    _AllSeasonModeFixtures[mCurrentFocusedIndex].ShowTimer(timeLeft);
                }
            }
        }
    }

    public override void OnBack()
    {
        // Reverses each top-bar change made in Show, then destroys the tiles before the base
        // screen closes.
        mRefUiTopBar.transform.SetSiblingIndex(mPrevSiblingIndexOfTopBar);
        mRefUiTopBar.SetActiveStatusOfNoInternet(false);
        mRefUiTopBar.EnableHomeButton(false);
        mRefUiTopBar.EnableSettingButton(true);
        mRefUiTopBar.GetComponent<Image>().raycastTarget = true;
        ResetData();

        base.OnBack();
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);

        ((UiHome)mParent).OnClickHome();
    }
    #endregion UnityMethods
    #region private methods
    /// <summary>
    /// Registering the events for season related user.
    /// </summary>
    void RegisterEventsForSeasonRelatedData()
    {
        // Subscribes the three status handlers; OnDisable removes them.
        mSeasonModeData.RegisterSeasonStatusResponse(HandleSeasonStatusResponse);
        mSeasonModeData.RegisterRewardStatusResponse(HandleRewardStatusResponse);
        mSeasonModeData.RegisterTimerStatusUpdate(HandleTimerStatusUpdate);
        // Both countdowns are off until the answers to the requests made at the end of
        // InitFixtureScreen arrive.
        mIsUpdatingSeasonTimer = false;
        mIsUpdatingRewardTimer = false;
        _TimerHolder.SetActive(false);
        ShowLoading(true);
    }

    /// <summary>
    /// Handle Season status which is notified by common manager
    /// </summary>
    /// <param name="aStatus">current season satus respone</param>
    void HandleSeasonStatusResponse(SeasonModeData.UserSeasonStatus aStatus)
    {
        ShowLoading(false);
        mUserCurrentStatus = aStatus;
        // ePlayingSeasonMode starts the visible countdown, eSeasonFinished stops and hides it, and
        // eAllMatchesWon only records the status for the click handlers.
        switch (aStatus)
        {
            case SeasonModeData.UserSeasonStatus.ePlayingSeasonMode:
                mIsUpdatingSeasonTimer = true;
                _TimerHolder.SetActive(true);
                break;
            case SeasonModeData.UserSeasonStatus.eSeasonFinished:
                mIsUpdatingSeasonTimer = false;
                _TimerHolder.SetActive(false);
                break;
            case SeasonModeData.UserSeasonStatus.eAllMatchesWon:
                break;
        }

    }

    /// <summary>
    /// Handle Reward status which is notified by common manager
    /// </summary>
    /// <param name="aStatus">current milestone reward satus respone</param>
    void HandleRewardStatusResponse(SeasonModeData.UserMileStoneRewardStatus aStatus)
    {

        // eWaitingForReward starts the milestone countdown and redraws the timeline, so a
        // milestone at the current index takes focus. eRewardIsReady stops the countdown and opens
        // the milestone reward popup. Any other value only clears the in-process flag.
        switch (aStatus)
        {

            case SeasonModeData.UserMileStoneRewardStatus.eWaitingForReward:
                mIsMileStoneRewardInProcess = false;
                mIsUpdatingRewardTimer = true;
                SetFixtureStatus();
                break;

            case SeasonModeData.UserMileStoneRewardStatus.eRewardIsReady:
                Debug.LogError("Reward Ready ");
                mIsUpdatingRewardTimer = false;
                Debug.LogError("GIVE Reward");
                aCurrentRewardFor = RewardFor.eMileStoneReward;
                CallRewardsBlockPopup();
                break;
            default:
                mIsMileStoneRewardInProcess = false;
                break;
        }
    }

    /// <summary>
    /// Handle notification from common manager when a timer has run out
    /// </summary>
    /// <param name="aStatusFor"></param>
    void HandleTimerStatusUpdate(SeasonModeData.StatusFor aStatusFor)
    {
        // Called when a countdown reaches zero. Season: hide the timer, forget the status and ask
        // again. Milestone: stop the countdown and ask for reward status, whose eRewardIsReady
        // answer then opens the reward popup.
        switch (aStatusFor)
        {
            case SeasonModeData.StatusFor.eSeasonRelated:
                mIsUpdatingSeasonTimer = false;
                _TimerHolder.SetActive(false);
                mUserCurrentStatus = SeasonModeData.UserSeasonStatus.eNone;
                mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eSeasonRelated);

                break;
            case SeasonModeData.StatusFor.eMileStoneRewardRelated:
                mIsMileStoneRewardInProcess = true;
                mIsUpdatingRewardTimer = false;
                mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eMileStoneRewardRelated);
                break;
        }
    }

    #endregion private methods
    #region Season related methods


    void InitFixtureScreen()
    {
        // Old tiles are destroyed first because this method runs again after a match reward is
        // collected, on top of an existing timeline.
        ResetData();
        RegisterEventsForSeasonRelatedData();
        _MyTeamName.text = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetTeamInfo(mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID, GameMode.QuickPlay)._DisplayName);

        // Changing team is locked once the unlock index reaches ChangeTeamRemoveAtMatchIndex; with
        // that value at 3, indexes 0 to 2 allow it and 3 onward show the overlay and disable the
        // button.
        if (mSeasonModeData.GetSeasonModePbData()._LastUnlockMacthIndex >= mSeasonModeData.ChangeTeamRemoveAtMatchIndex)
        {
            _ChangeTeamOverlay.SetActive(true);
            _ChangeTeamButton.interactable = false;
        }
        else
        {
            _ChangeTeamOverlay.SetActive(false);
            _ChangeTeamButton.interactable = true;
        }

        CreateFixtureTimeline();
        // Disabling and re-enabling the scroll snap restarts it after the tiles under its
        // container have been replaced.
        _HorizontalScrollSnap.enabled = false;
        _HorizontalScrollSnap.enabled = true;
        // This first pass runs with the milestone countdown off; an eWaitingForReward answer calls
        // SetFixtureStatus again with it on.
        SetFixtureStatus();
        mIsMileStoneRewardInProcess = false;

        // The status is cleared before asking, so until an answer arrives the season-over checks
        // in the click handlers do not fire.
        mUserCurrentStatus = SeasonModeData.UserSeasonStatus.eNone;
        mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eSeasonRelated);
        mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eMileStoneRewardRelated);
    }

    void CreateFixtureTimeline()
    {
        // One opponent per fixture: GetFixtureTeamIds returns an array as long as FixtureDetails,
        // so i indexes both.
        int[] fixtureTeamIds = GetFixtureTeamIds(mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID);
        int fixtureContentCount = fixtureTeamIds.Length + mSeasonModeData.MilestoneDetails.Count;
        _AllSeasonModeFixtures = new List<SeasonFixtureBaseTile>();
        for (int i = 0; i < fixtureTeamIds.Length; i++)
        {
            SeasonFixtureBaseTile fixture = Instantiate(_SeasonFixturePrefab, _FixtureTimelineContainer).GetComponent<SeasonFixtureBaseTile>();
            // Match tiles get OnClickPlayButton and their fixture index; milestone tiles below get
            // no play callback.
            fixture.ShowData(mSeasonModeData.FixtureDetails[i], i, fixtureTeamIds[i], OnClickPlayButton);
            _AllSeasonModeFixtures.Add(fixture);
            // A milestone whose LastMatchIndex is i goes right after match i; milestones ending at
            // 2 and 5 over six matches give tiles F0 F1 F2 M0 F3 F4 F5 M1.
            int hasAMilestone = CheckForMilestone(i);
            if (hasAMilestone >= 0)
            {
                fixture = Instantiate(_SeasonRewardPrefab, _FixtureTimelineContainer).GetComponent<SeasonFixtureBaseTile>();
                fixture.ShowData(mSeasonModeData.MilestoneDetails[hasAMilestone], hasAMilestone);
                _AllSeasonModeFixtures.Add(fixture);
            }
        }

    }

    void resultSeasonModeCongratulationPopup(int aResult)
    {

        // Tapping outside does not close the popup; a toast tells the player the back key does not
        // work here.
        if (aResult == (int)UiDialog.ButtonResult.OUT_SIDE_POPUP)
        {

            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }
        // BUTTON_1 is the only way out: close the popup and leave the screen.
        if (aResult == (int)UiDialog.ButtonResult.BUTTON_1)
        {

            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);
            mSeasonModeCongratulationPopup.HideImmediately();
            OnBack();
        }
    }

    /// <summary>
    /// Set the status of the fixtures.
    /// Show user's current position in Fixture and milestone.
    /// Show other elements w.r.t the current position.
    /// </summary>
    void SetFixtureStatus()
    {
        SeasonModePBData aSeasonModePBData = mSeasonModeData.GetSeasonModePbData();
        // An unlock index at or past the fixture count means every match is done: mark the trophy,
        // refresh season status, restore the top bar, destroy the tiles and show the
        // congratulation popup in place of a timeline. With 10 fixtures, index 10 takes this path.
        if (aSeasonModePBData._LastUnlockMacthIndex >= mSeasonModeData.FixtureDetails.Count)
        {
            // The season won is the trophy the player's profile shows.
            OfflineModeProfileData.Instance.SetOfflineTrophyStatus(true);
            StaticGameData.Instance.GetSeasonModeData().UpdateUserSeasonStatus();
            mRefUiTopBar.transform.SetSiblingIndex(mPrevSiblingIndexOfTopBar);
            mRefUiTopBar.SetActiveStatusOfNoInternet(false);
            mRefUiTopBar.EnableHomeButton(false);
            mRefUiTopBar.EnableSettingButton(true);
            mRefUiTopBar.GetComponent<Image>().raycastTarget = true;
            ResetData();
            mSeasonModeCongratulationPopup = UiScreenManager.pInstance.ShowPopup("PfUiSeasonModeCongratulationPopup", resultSeasonModeCongratulationPopup) as SeasonModeCongratulationPopup;
            mSeasonModeCongratulationPopup.InitPopUp();
            return;
        }
        // isMatchPositionSet turns true once a tile takes focus; isPreMileStoneDone ends true only
        // when the last tile walked was shown as won.
        bool isPreMileStoneDone = false;
        bool isMatchPositionSet = false;
        for (int i = 0; i < _AllSeasonModeFixtures.Count; i++)
        {
            if (_AllSeasonModeFixtures[i]._fixtureType == FixtureTileType.FIXTURE)
            {
                if (_AllSeasonModeFixtures[i]._fixtureIndex == aSeasonModePBData._LastUnlockMacthIndex)
                {

                    // With no milestone countdown the current match is playable and takes focus;
                    // ShowUnlock gets true when a season match is already in progress (stored
                    // index not -1).
                    if (!IsMilestoneTimerRunning())
                    {
                        if (OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) == -1)
                        {
                            _AllSeasonModeFixtures[i].ShowUnlock(false);
                        }
                        else
                        {
                            _AllSeasonModeFixtures[i].ShowUnlock(true);
                        }
                        mCurrentFocusedIndex = i;
                        isMatchPositionSet = true;
                        isPreMileStoneDone = false;
                    }
                    else
                    {
                        // With the milestone countdown running, the current match counts as played
                        // and the milestone after it takes focus.
                        _AllSeasonModeFixtures[i].ShowWon();
                        isPreMileStoneDone = true;
                    }
                    /*	the current user fixture*/
                }
                else if (_AllSeasonModeFixtures[i]._fixtureIndex < aSeasonModePBData._LastUnlockMacthIndex)
                {
                    /* the fixture already played*/
                    _AllSeasonModeFixtures[i].ShowWon();
                    isPreMileStoneDone = true;
                }
                else
                {
                    /* the fixture yet to be played*/
                    _AllSeasonModeFixtures[i].ShowLock();
                    isPreMileStoneDone = false;
                }
            }
            else
            {
                // A milestone ending at the current index is locked if its match took focus,
                // unlocked and focused while its countdown runs, otherwise won and focused. Unlock
                // index 2 with a milestone ending at 2: no countdown gives F2 focused and M0
                // locked; a running countdown gives F2 won and M0 focused at tile 3.
                if (((SeasonModeMilestone)_AllSeasonModeFixtures[i])._milestoneDetails.LastMatchIndex == aSeasonModePBData._LastUnlockMacthIndex)
                {
                    if (isMatchPositionSet)
                    {
                        _AllSeasonModeFixtures[i].ShowLock();
                        isPreMileStoneDone = false;
                    }
                    else if (IsMilestoneTimerRunning())
                    {
                        _AllSeasonModeFixtures[i].ShowUnlock(false);
                        mCurrentFocusedIndex = i;
                        isMatchPositionSet = true;
                        isPreMileStoneDone = false;
                    }
                    else
                    {
                        _AllSeasonModeFixtures[i].ShowWon();
                        mCurrentFocusedIndex = i;
                        isMatchPositionSet = true;
                        isPreMileStoneDone = false;
                    }
                    /* Current User matchs defines game is on pre MileStone state*/

                }
                else if (((SeasonModeMilestone)_AllSeasonModeFixtures[i])._milestoneDetails.LastMatchIndex < aSeasonModePBData._LastUnlockMacthIndex)
                {
                    _AllSeasonModeFixtures[i].ShowWon();
                    isPreMileStoneDone = true;
                }
                else
                {
                    /* the milestone yet to be reached*/
                    _AllSeasonModeFixtures[i].ShowLock();
                    isPreMileStoneDone = false;
                }
            }
        }
        // Nothing is focused when the walk ended on a won tile, for example while the countdown
        // runs and the current match is the final tile with no milestone after it.
        if (isPreMileStoneDone)
        {
            mCurrentFocusedIndex = -1;
        }
        SetMyTeamPanelBGColor();
        // Scrolls to the focused tile once the frame has finished.
        StartCoroutine(StartChangePage(mCurrentFocusedIndex));
    }

    void SetMyTeamPanelBGColor()
    {
        // Only a focused match tile recolours the panel; a focused milestone or no focus leaves
        // the previous colours.
        if (mCurrentFocusedIndex >= 0)
        {
            if (_AllSeasonModeFixtures[mCurrentFocusedIndex]._fixtureType == FixtureTileType.FIXTURE)
            {
                _MainBGImage.color = ((SeasonModeFixture)_AllSeasonModeFixtures[mCurrentFocusedIndex])._fixtureDetails.GetMainBGColor();
                _TopCornerImage.color = ((SeasonModeFixture)_AllSeasonModeFixtures[mCurrentFocusedIndex])._fixtureDetails.GetCornerColor();
                _BottomCornerImage.color = ((SeasonModeFixture)_AllSeasonModeFixtures[mCurrentFocusedIndex])._fixtureDetails.GetCornerColor();
            }
        }
    }

    /// <summary>
    /// Return array of the fixture team IDs except the current user team id.
    /// </summary>
    /// <param name="aCurrentTeamId">The user selected team ID.</param>
    /// <returns>Array of fixture team IDs except the user selected team ID.</returns>
    int[] GetFixtureTeamIds(int aCurrentTeamId)
    {
        int[] teamIds = mSeasonModeData.GetTeamIds();
        int fixtureCount = mSeasonModeData.FixtureDetails.Count;
        // Each other team is met teamPlayLength times; at least two team ids are needed because
        // the divisor is the team count minus one.
        int teamPlayLength = fixtureCount / (teamIds.Length - 1); // remove the user team from play list so -1
        int numIteration = teamIds.Length * teamPlayLength;
        int[] fixtureTeamIds = new int[fixtureCount];

        int index = 0;
        int fixtureCounter = 0;
        // Cycles through the team list, skipping the player's team. Teams 10, 20, 30, 40 with the
        // player on 20 and 6 fixtures: 6 / 3 = 2 rounds, 8 steps, giving 10, 30, 40, 10, 30, 40.
        for (int i = 0; i < numIteration; i++)
        {
            if (index >= teamIds.Length)
            {
                index = 0;
            }
            if (teamIds[index] != aCurrentTeamId)
            {
                fixtureTeamIds[fixtureCounter] = teamIds[index];
                fixtureCounter++;
            }
            index = index + 1;
        }
        return fixtureTeamIds;
    }


    /// <summary>
    /// Checking the match index has a MileStone.
    /// </summary>
    /// <param name="matchIndex">match index to checked</param>
    /// <returns>milestone index if the match index has a milestone.</returns>
    int CheckForMilestone(int matchIndex)
    {
        // Returns the first matching milestone index, not a tile position; -1 when no milestone
        // ends at that match.
        for (int i = 0; i < mSeasonModeData.MilestoneDetails.Count; i++)
        {
            if (matchIndex == mSeasonModeData.MilestoneDetails[i].LastMatchIndex)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Check milestone is presnet.
    /// </summary>
    /// <returns>Returns Miletone index otherwise return -1.</returns>
    int IsMilestonePresent()
    {
        // Unlike CheckForMilestone, returns the position in _AllSeasonModeFixtures of the
        // milestone tile ending at the current unlock index, or -1.
        for (int i = 0; i < _AllSeasonModeFixtures.Count; i++)
        {
            if (_AllSeasonModeFixtures[i]._fixtureType == FixtureTileType.MILESTONE && mSeasonModeData.GetSeasonModePbData()._LastUnlockMacthIndex == ((SeasonModeMilestone)_AllSeasonModeFixtures[i])._milestoneDetails.LastMatchIndex)
            {
                Debug.LogError("_LastUnlockMacthIndex : " + mSeasonModeData.GetSeasonModePbData()._LastUnlockMacthIndex);
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Check to Milestone is running.
    /// </summary>
    /// <returns>Return true if milestone has been generated.</returns>
    bool IsMilestoneTimerRunning()
    {
        //Mileston timer will be start after the status of reward state changes from eRewardIsReady to eWaitingForReward through event handler
        return mIsUpdatingRewardTimer;
    }

    void ResetData()
    {
        // Destroys every tile GameObject and empties the list; Unity's Destroy removes the objects
        // at the end of the frame, not immediately.
        for (int i = 0; i < _AllSeasonModeFixtures.Count; i++)
        {
            GameObject tempGo = _AllSeasonModeFixtures[i].gameObject;
            _AllSeasonModeFixtures[i] = null;
            Destroy(tempGo);
        }
        _AllSeasonModeFixtures.Clear();
    }
    IEnumerator StartChangePage(int currentPage = 0)
    {
        // Waits until the end of the frame, after this frame's layout and rendering, before paging
        // to the focused tile.
        yield return new WaitForEndOfFrame();
        _HorizontalScrollSnap.ChangePage(currentPage);
        yield return null;
    }
    void ShowSeasonEndPopUp()
    {
        string lStrText = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SEASON_TIME_EXPIRE_DIS.ToString());
        // A two-button popup with the second button switched off; ResultExpirePopup leaves the
        // screen whatever the result.
        mExpirePopUp = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", ResultExpirePopup, true, true);
        mExpirePopUp.SetTitleText(LocalizationKey.KEY_ALERT);
        mExpirePopUp.SetBodyText(lStrText, false);
        mExpirePopUp.SetButtonText((int)UiDialog.ButtonPositions.BUTTON_1, string.Empty + LocalizationKey.KEY_OK);
        mExpirePopUp.SetButtonOff((int)UiDialog.ButtonPositions.BUTTON_2);
        Color lclrPopupColor = new Color(0.09803922f, 0.15686275f, 0.3529412f, 1);
        Color lclrButtonColor = new Color(0.28627452f, 0.42352942f, 0.74509805f, 1);
        mExpirePopUp.SetBGColor(lclrPopupColor);
        mExpirePopUp.SetTitleColor(Color.white, lclrPopupColor);
        mExpirePopUp.SetTextBodyColor(Color.white);
        mExpirePopUp.SetButtonColor((int)UiDialog.ButtonPositions.BUTTON_1, lclrButtonColor, Color.white);
    }
    #endregion Season Related methods
    #region System Method

    /// <summary>
    /// Resultant method of Fixture
    /// call ingame using animation method
    /// </summary>
    /// <param name="aFixtureIndex"> the button play selected fixture index</param>
    public void OnClickPlayButton(int aFixtureIndex)
    {
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);

        // Season-over is checked before connectivity, so it shows even offline; OnClickChangeTeam
        // checks the two in the opposite order.
        if (!mIsUpdatingSeasonTimer && mUserCurrentStatus == SeasonModeData.UserSeasonStatus.eSeasonFinished)
        {
            ShowSeasonEndPopUp();
            return;
        }

        if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified)
        {
            ShowNoInternetPopup();
            return;
        }

        // No match in progress means an entry fee is due; a match already in progress is resumed
        // further down without paying.
        if (OfflineModeProfileData.Instance.GetCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode) < 0)
        {
            int reqCount = 0;
            // The fee uses the first configured item: the repeat-entry count once any loss is
            // recorded, otherwise the first-time count.
            if (OfflineModeProfileData.Instance.GetMatchLoseCount() > 0)
            {
                reqCount = mSeasonModeData.FixtureDetails[aFixtureIndex].GetRequiredItemCountForEntryNextTime()[0];
            }
            else
            {
                reqCount = mSeasonModeData.FixtureDetails[aFixtureIndex].GetRequiredItemCountForEntryFirstTime()[0];
            }
            int storeItemId = mSeasonModeData.FixtureDetails[aFixtureIndex].GetRequiredStoreItemIdsForEntry()[0];

            // When affordable, deduct now and start after a short delay; otherwise offer the store
            // pack that best covers the shortfall.
            if (IsItemAvailable(reqCount, storeItemId))
            {
                ConsumeItem(reqCount, storeItemId);
                StartCoroutine(WaitConsumeItemOnPlay(aFixtureIndex));
            }
            else
            {
                bestFitProduct = GetBestFitProduct(storeItemId, reqCount);
                refPurchaseItemPopup = UiScreenManager.pInstance.ShowPopup("PfPurchaseItemPopup", ResultOnPopupClicked) as PurchaseItemPopup;

                Color lclrPopupColor = new Color(0.09803922f, 0.15686275f, 0.3529412f, 1);
                Color lclrButtonColor = new Color(0.28627452f, 0.42352942f, 0.74509805f, 1);
                refPurchaseItemPopup.SetBGColor(lclrPopupColor);
                refPurchaseItemPopup.SetTitleColor(Color.white, lclrPopupColor);
                refPurchaseItemPopup.SetTextBodyColor(Color.white);
                refPurchaseItemPopup.SetButtonColor((int)UiDialog.ButtonPositions.BUTTON_1, lclrButtonColor, Color.white);

                mRefUiTopBar.EnableHomeButton(false);
                // The top bar moves into the popup's parent as last sibling so it draws above the
                // purchase popup; OnPurchaseResultFrmPlay moves it back.
                mRefUiTopBar.transform.SetParent(refPurchaseItemPopup.transform.parent);
                mRefUiTopBar.transform.SetAsLastSibling();
                CallAnalytics(mCurrentFocusedIndex, mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID, GetOpponentTeamID(aFixtureIndex), bestFitProduct._Title, "Impressions", string.Empty, GetDeficitAmount(storeItemId, reqCount));
            }
        }
        else
        {
            // Resume path: passing false keeps the stored target score and match index from when
            // the match began.
            SetMatchData(aFixtureIndex, false);
            ((UiHome)mParent).ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_TARGET_SCREEN);
        }
    }

    /// <summary>
    /// This build has no billing service: buying the pack (button 1) is never paid, which answers
    /// as closing the popup (button 2) does. The change-team popup still open tells which purchase
    /// it was.
    /// </summary>
    void ResultOnPopupClicked(int buttonID)
    {
        // An outside tap does nothing and leaves the purchase popup open.
        if (buttonID == (int)UiDialog.ButtonResult.OUT_SIDE_POPUP)
        {

        }
        else
        {
            if (buttonID == (int)UiDialog.ButtonResult.BUTTON_1)
            {
                Debug.Log("Season: no billing service, product " + bestFitProduct._ProductId + " is not paid");
            }
            if (mChangeTeamConfirmationPopup)
            {
                OnPurchaseResultFrmChangeTeam(0);
            }
            else
            {
                OnPurchaseResultFrmPlay(0);
            }
        }
    }

    void ShowNoInternetPopup()
    {
        // The popup closes itself: HideNoInternetPopup fades it out and hides it after two
        // seconds, and the result callback does nothing.
        refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup, false, false);
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR);
        refNoInternetPopup.SetTitleText(LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE);
        StartCoroutine(HideNoInternetPopup());
    }
    void ResultNoInternetPopup(int aResult)
    {
    }
    IEnumerator HideNoInternetPopup()
    {
        // Fade and wait both last 2 seconds, so Hide runs as the alpha reaches zero.
        LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0f, 2f);
        yield return new WaitForSeconds(2f);
        refNoInternetPopup.Hide();
    }

    IEnumerator WaitConsumeItemOnPlay(int aFixtureIndex)
    {
        // Waits 0.7 seconds after the wallet deduction before starting the match.
        yield return new WaitForSeconds(0.7f);
        // Counts this paid entry in the season's total match play count.
        int totalMatchCount = mSeasonModeData.GetSeasonModePbData()._TotalMatchPlayCount;
        mSeasonModeData.GetSeasonModePbData()._TotalMatchPlayCount = totalMatchCount + 1;
        //Start Game and return
        SetMatchData(aFixtureIndex, true);
        ((UiHome)mParent).ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_TARGET_SCREEN);
        yield break;
    }

    void ResultExpirePopup(int aResult)
    {
        // Any result closes the popup, leaves the screen and clears the screen stack.
        mExpirePopUp.HideImmediately();
        OnBack();
        UiScreenManager.pInstance.ClearStack(false);
    }

    /// <summary>
    /// Invoke from Dragging in horizontal scroll.
    /// </summary>
    public void OnDragStart()
    {
    }

    /// <summary>
    /// Invoked from Lean tween on complete event when horizontal scroll ends.
    /// </summary>
    /// <param name="index"> current selecting page index</param>
    public void ItemSelectionChanged(int index)
    {
        // The My Team panel fades in over 0.3 s only when the page lands on the focused tile and
        // that tile is a match; focused 2 and page 2 shows it, while page 3 or a focused milestone
        // hides it.
        if (mCurrentFocusedIndex >= 0 && _AllSeasonModeFixtures[mCurrentFocusedIndex]._fixtureType != FixtureTileType.MILESTONE && mCurrentFocusedIndex == index)
        {
            LeanTween.alphaCanvas(_MyPanelCanvasGrp, 1f, 0.3f);
        }
        else
        {
            LeanTween.alphaCanvas(_MyPanelCanvasGrp, 0f, 0.3f);
        }
        
    }
    #region Change Team Proccess
    public void OnClickChangeTeam()
    {
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);

        if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified)
        {
            ShowNoInternetPopup();
            return;
        }

        if (!mIsUpdatingSeasonTimer && mUserCurrentStatus == SeasonModeData.UserSeasonStatus.eSeasonFinished)
        {
            ShowSeasonEndPopUp();
            return;
        }
        // Storing this popup also routes later purchase results to the change-team branch of
        // ResultOnPopupClicked.
        mChangeTeamConfirmationPopup = UiScreenManager.pInstance.ShowPopup("PfChangeTeamConfirmationPopup", ResultConfirmationChangeTeam, true, true) as PfChangeTeamConfirmationPopup;

        mRefUiTopBar.EnableHomeButton(false);
        mRefUiTopBar.transform.SetParent(mChangeTeamConfirmationPopup.transform.parent);
        mRefUiTopBar.transform.SetAsLastSibling();

        // Shows the cost from the first configured item id and count, or 0 and 0 when no cost is
        // configured.
        int[] itemIds = mSeasonModeData.GetRequiredStoreItemIdsForChangeTeam();
        if (itemIds != null && itemIds.Length > 0)
        {
            mChangeTeamConfirmationPopup.SetData(itemIds[0], mSeasonModeData.GetRequiredItemCountForChangeTeam()[0]);
        }
        else
        {
            mChangeTeamConfirmationPopup.SetData(0, 0);
        }


    }
    void ResultConfirmationChangeTeam(int aResult)
    {
        // BUTTON_1 closes the confirmation and returns the top bar to this screen's parent, one
        // slot above the screen.
        if (aResult == (int)UiDialog.ButtonResult.BUTTON_1)
        {
            mChangeTeamConfirmationPopup.Hide();
            mRefUiTopBar.EnableHomeButton(true);
            mRefUiTopBar.transform.SetParent(mParent.transform);
            mRefUiTopBar.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
        }
        else if (aResult == (int)UiDialog.ButtonResult.BUTTON_2)
        {
            // BUTTON_2 goes ahead. If the season is over, the top bar gets its pre-Show state back
            // before the end popup opens.
            if (!mIsUpdatingSeasonTimer && mUserCurrentStatus == SeasonModeData.UserSeasonStatus.eSeasonFinished)
            {
                mRefUiTopBar.transform.SetParent(mParent.transform);
                mRefUiTopBar.transform.SetSiblingIndex(mPrevSiblingIndexOfTopBar);
                mRefUiTopBar.SetActiveStatusOfNoInternet(false);
                mRefUiTopBar.EnableHomeButton(false);
                mRefUiTopBar.EnableSettingButton(true);
                mRefUiTopBar.GetComponent<Image>().raycastTarget = true;
                ShowSeasonEndPopUp();
                return;
            }
            // At present in season mode there is no possibility where both status were changed, but future we are going to handle cases

            if (mIsUpdatingRewardTimer)
            {

            }
            // Connectivity is checked again at confirmation, not only when the popup was opened.
            if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified)
            {
                ShowNoInternetPopup();
                return;
            }


            int[] itemIds = mSeasonModeData.GetRequiredStoreItemIdsForChangeTeam();
            if (itemIds != null && itemIds.Length > 0)
            {
                // Pays with the first configured item and count, or offers a pack; with no cost
                // configured the change goes ahead for free.
                if (IsItemAvailable(mSeasonModeData.GetRequiredItemCountForChangeTeam()[0], itemIds[0]))
                {
                    ConsumeItem(mSeasonModeData.GetRequiredItemCountForChangeTeam()[0], itemIds[0]);
                    StartCoroutine(WaitConsumeItemOnChangeTeam());
                }
                else
                {
                    bestFitProduct = GetBestFitProduct(itemIds[0], mSeasonModeData.GetRequiredItemCountForChangeTeam()[0]);
                    refPurchaseItemPopup = UiScreenManager.pInstance.ShowPopup("PfPurchaseItemPopup", ResultOnPopupClicked, true, true) as PurchaseItemPopup;
                    Color lclrPopupColor = new Color(0.09803922f, 0.15686275f, 0.3529412f, 1);
                    Color lclrButtonColor = new Color(0.28627452f, 0.42352942f, 0.74509805f, 1);
                    refPurchaseItemPopup.SetBGColor(lclrPopupColor);
                    refPurchaseItemPopup.SetTitleColor(Color.white, lclrPopupColor);
                    refPurchaseItemPopup.SetTextBodyColor(Color.white);
                    refPurchaseItemPopup.SetButtonColor((int)UiDialog.ButtonPositions.BUTTON_1, lclrButtonColor, Color.white);
                    // The top bar was reparented under the confirmation popup's parent in
                    // OnClickChangeTeam; here it is only moved to the last sibling.
                    mRefUiTopBar.transform.SetAsLastSibling();
                    CallAnalytics(mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID, bestFitProduct._ProductId.ToString(), "Impressions", GetItemName(itemIds[0]), GetDeficitAmount(itemIds[0], mSeasonModeData.GetRequiredItemCountForChangeTeam()[0]));
                }
            }
            else
            {
                OnConfirmChangeTeam();
            }

        }
    }

    IEnumerator WaitConsumeItemOnChangeTeam()
    {
        // Same 0.7 s pause after the deduction as the play path.
        yield return new WaitForSeconds(0.7f);
        OnConfirmChangeTeam();
        yield break;
    }

    /// <summary>
    /// Check the item is available
    /// </summary>
    /// <param name="itemCount">store item count</param>
    /// <param name="aStoreItemId">store item id</param>
    /// <returns>Returns true if the item is available.</returns>
    bool IsItemAvailable(int itemCount, int aStoreItemId)
    {
        // Only the grind and premium currency ids are checked; any other id counts as unavailable.
        // 100 held and 100 required is available, since the test is <=.
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            if (itemCount <= ProfileManager.Instance.GetCurrGrindCurrencyCnt())
            {
                return true;
            }
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            if (itemCount <= ProfileManager.Instance.GetCurrPremiumCurrencyCnt())
            {
                return true;
            }
        }
        return false;
    }

    void ConsumeItem(int itemCount, int aStoreItemId)
    {
        // Rechecks the balance before deducting, so an unaffordable amount or unknown id changes
        // nothing; the top-bar animation gets the amount in the slot of the matching currency.
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            if (itemCount <= ProfileManager.Instance.GetCurrGrindCurrencyCnt())
            {
                ProfileManager.Instance.ConsumeGrindCurrency(itemCount, true, true, "TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC");
                mRefUiTopBar.AnimateCurrencyDeduction(true, false, itemCount, 0);
            }
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            if (itemCount <= ProfileManager.Instance.GetCurrPremiumCurrencyCnt())
            {
                ProfileManager.Instance.ConsumePremiumCurrency(itemCount, true, true, "TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC");
                mRefUiTopBar.AnimateCurrencyDeduction(false, true, 0, itemCount);
            }
        }
    }

    /// <summary>
    /// Event occured when the purchase was done in store
    /// </summary>
    /// <param name="result"></param>
    public void OnPurchaseResultFrmChangeTeam(int result)
    {
        // Logs the pack as a purchase and closes only the purchase popup; the confirmation popup
        // is left open.
        CallAnalytics(mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID, bestFitProduct._ProductId.ToString(), "Purchase", string.Empty, 0);
        refPurchaseItemPopup.HideImmediately();
    }

    void OnPurchaseResultFrmPlay(int aResult)
    {
        // Only result 1 logs a purchase. Every result then returns the top bar under this screen's
        // parent, clears the offered pack and closes the popup; ResultOnPopupClicked always passes
        // 0.
        switch (aResult)
        {
            case 0:
                break;

            case 1:
                CallAnalytics(mCurrentFocusedIndex, mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID, -1, bestFitProduct._Title, "Purchase", string.Empty, 0);
                break;

            case 2:

                break;
        }
        mRefUiTopBar.EnableHomeButton(true);
        mRefUiTopBar.transform.SetParent(mParent.transform);
        mRefUiTopBar.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
        bestFitProduct = null;
        refPurchaseItemPopup.HideImmediately();
    }

    /// <summary>
    /// After successful consume item from wallet, reset the season data
    /// </summary>
    void OnConfirmChangeTeam()
    {
        // This resets the whole season progress: the team is cleared to -1 (and Home's team id, so
        // Home opens the team selection until a team is chosen), the unlock index to 0, and any
        // pending rewards, revive data, losses and the in-progress match are wiped. It is saved
        // before the status updates, which read the saved data.
        mChangeTeamConfirmationPopup.HideImmediately();
        SeasonModePBData aSeasonModePBData = StaticGameData.Instance.GetSeasonModeData().GetSeasonModePbData();
        aSeasonModePBData._MilestoneRewardEndDateTime = null;
        aSeasonModePBData._CurrentUserTeamID = -1;
        aSeasonModePBData._LastUnlockMacthIndex = 0;
        StaticGameData.Instance.GetSeasonModeData().SaveSeasonModePbData(aSeasonModePBData);
        OfflineModeProfileData.Instance.SetIPLTeamId_Fixtures(0, 0);
        OfflineModeProfileData.Instance.SetSeasonModeReviveData(string.Empty);
        OfflineModeProfileData.Instance.SetMatchLoseCount(0);
        OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, true, true);
        OfflineModeProfileData.Instance.SetLastScore(0, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        OfflineModeProfileData.Instance.SetCurrentPlayingMatchIndex(-1, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        OfflineModeProfileData.Instance.ClearCurrentPlayingMatchIndex(OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        StaticGameData.Instance.GetSeasonModeData().UpdateUserSeasonStatus();
        StaticGameData.Instance.GetSeasonModeData().UpdateUserMileStoneRewardStatus();
        // The top bar goes back to the parent and its pre-Show sibling index, as in OnBack, before
        // the switch to team selection.
        mRefUiTopBar.transform.SetParent(mParent.transform);
        mRefUiTopBar.transform.SetSiblingIndex(mPrevSiblingIndexOfTopBar);
        mRefUiTopBar.SetActiveStatusOfNoInternet(false);
        mRefUiTopBar.EnableHomeButton(false);
        mRefUiTopBar.EnableSettingButton(true);
        mRefUiTopBar.GetComponent<Image>().raycastTarget = true;
        bestFitProduct = null;
        ResetData();
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);
        ((UiHome)mParent).ShowChildScreen(UiScreenID.SCREEN_SEASON_MODE_TEAM_SELECTION_SCREEN);
    }
    #endregion Change Team
    /// <summary>
    /// Set All required parameter to launch the match
    /// </summary>
    /// <param name="aOppIndex"></param>
    /// <param name="aIsNewGame"></param>
    void SetMatchData(int aOppIndex, bool aIsNewGame)
    {
        // aOppIndex is a fixture index into FixtureDetails, not a tile position.
        FixtureDetails aFixtureDetails = StaticGameData.Instance.GetSeasonModeData().FixtureDetails[aOppIndex];
        QuickPlayModeMatchData aQuickPlayModeMatchData = new QuickPlayModeMatchData();
        aQuickPlayModeMatchData._PlayerTeamId = mSeasonModeData.GetSeasonModePbData()._CurrentUserTeamID;
        aQuickPlayModeMatchData._OpponentTeamId = GetOpponentTeamID(aOppIndex);
        // Overs to balls: 20 overs give 120.
        aQuickPlayModeMatchData._BallsToPlay = aFixtureDetails.OverCount * 6;
        // The int overload Random.Range(0, 2) returns 0 or 1, a coin flip between the player's
        // home stadium and the opponent's.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            aQuickPlayModeMatchData._IsHomeGround = true;
            string lClrStadiumScene = aQuickPlayModeMatchData.GetUserTeamInfo()._StadiumScene;
            aQuickPlayModeMatchData._StadiumSceneName = lClrStadiumScene;
            // Night lighting follows the stadium scene name containing "Night", compared
            // case-sensitively.
            if (lClrStadiumScene.Contains("Night"))
            {
                aQuickPlayModeMatchData._IsNightMode = true;
            }
            else
            {
                aQuickPlayModeMatchData._IsNightMode = false;
            }
        }
        else
        {
            aQuickPlayModeMatchData._IsHomeGround = false;
            string lClrStadiumScene = aQuickPlayModeMatchData.GetOppoTeamInfo()._StadiumScene;
            aQuickPlayModeMatchData._StadiumSceneName = lClrStadiumScene;
            if (lClrStadiumScene.Contains("Night"))
            {
                aQuickPlayModeMatchData._IsNightMode = true;
            }
            else
            {
                aQuickPlayModeMatchData._IsNightMode = false;
            }
        }
        aQuickPlayModeMatchData._MatchIndexInFixture = aOppIndex;
        aQuickPlayModeMatchData._IsNewMatch = aIsNewGame;
        // Only a new match records its index and rolls a target. The int Range excludes its upper
        // bound, hence MaxScore + 1: 150 and 180 give any value from 150 to 180.
        if (aIsNewGame)
        {
            OfflineModeProfileData.Instance.SetCurrentPlayingMatchIndex(aOppIndex, OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
            OfflineModeProfileData.Instance.SetLastScore(UnityEngine.Random.Range(aFixtureDetails.MinScore, aFixtureDetails.MaxScore + 1), OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        }
        // Read back from storage, so a resumed match keeps the target rolled when it began.
        aQuickPlayModeMatchData._TargetScore = OfflineModeProfileData.Instance.GetLastScore(OfflineModeProfileData.ProfileDataFor.eForSeasonMode);
        ProfileManager.Instance.SetCurrPlayingMatchData(aQuickPlayModeMatchData);
        ProfileManager.Instance.SetCurrGameMode(GameMode.QuickPlay);
        CallAnalytics(aQuickPlayModeMatchData._MatchIndexInFixture, aQuickPlayModeMatchData._PlayerTeamId, aQuickPlayModeMatchData._OpponentTeamId, aQuickPlayModeMatchData._TargetScore, aIsNewGame);
    }

    void CallAnalytics()
    {
    }

    void CallAnalytics(int myTeamID, string aIAPPackName, string aIAPStatus, string aCurrencyType, int aDeficitAmount)
    {
        string teamName = string.Empty;
        TeamDataContainer myTeamData = StaticGameData.Instance.GetTeamInfo(myTeamID, GameMode.QuickPlay);
        if (myTeamData != null)
        {
            teamName = I2Utility.Instance.GetTermValue(myTeamData._DisplayName);
        }

        if (mEarnedCoins != 0)
        {
            aCurrencyType = "Coins";
        }
        else if (mEarnedGems != 0)
        {
            aCurrencyType = "Gems";
        }
    }
    void CallAnalytics(int matchNo, int myTeamID, int oppTeamID, string aIAPPackName, string aIAPStatus, string aCurrencyType, int aDeficitAmount)
    {
        string teamName = string.Empty;
        string oppTeamName = string.Empty;
        TeamDataContainer myTeamData = StaticGameData.Instance.GetTeamInfo(myTeamID, GameMode.QuickPlay);
        if (myTeamData != null)
        {
            teamName = I2Utility.Instance.GetTermValue(myTeamData._DisplayName);
        }
        if (oppTeamID >= 0)
        {
            TeamDataContainer oppTeamData = StaticGameData.Instance.GetTeamInfo(oppTeamID, GameMode.QuickPlay);
            if (oppTeamData != null)
            {
                oppTeamName = I2Utility.Instance.GetTermValue(oppTeamData._DisplayName);
            }
        }

        if (mEarnedCoins != 0)
        {
            aCurrencyType = "Coins";
        }
        else if (mEarnedGems != 0)
        {
            aCurrencyType = "Gems";
        }
    }
    void CallAnalytics(int matchNo, int myTeamID, int oppTeamID, int targetScore, bool newGame)
    {
        string teamName = string.Empty;
        string oppTeamName = string.Empty;
        TeamDataContainer myTeamData = StaticGameData.Instance.GetTeamInfo(myTeamID, GameMode.QuickPlay);
        if (myTeamData != null)
        {
            teamName = I2Utility.Instance.GetTermValue(myTeamData._DisplayName);
        }
        TeamDataContainer oppTeamData = StaticGameData.Instance.GetTeamInfo(oppTeamID, GameMode.QuickPlay);
        if (oppTeamData != null)
        {
            oppTeamName = I2Utility.Instance.GetTermValue(oppTeamData._DisplayName);
        }
        int reqCount = 0;
        if (OfflineModeProfileData.Instance.GetMatchLoseCount() > 0)
        {
            reqCount = mSeasonModeData.FixtureDetails[matchNo].GetRequiredItemCountForEntryNextTime()[0];
        }
        else
        {
            reqCount = mSeasonModeData.FixtureDetails[matchNo].GetRequiredItemCountForEntryFirstTime()[0];
        }
        int storeItemId = mSeasonModeData.FixtureDetails[matchNo].GetRequiredStoreItemIdsForEntry()[0];
    }

    int GetOpponentTeamID(int oppIndex)
    {
        // Searches the match tiles for the fixture index; returns -1 when the timeline holds no
        // such tile, as after ResetData.
        for (int i = 0; i < _AllSeasonModeFixtures.Count; i++)
        {
            if (_AllSeasonModeFixtures[i]._fixtureType == FixtureTileType.FIXTURE)
            {
                if (_AllSeasonModeFixtures[i]._fixtureIndex == oppIndex)
                {
                    return ((SeasonModeFixture)_AllSeasonModeFixtures[i])._OpponentTeamID;
                }
            }
        }
        return -1;
    }
    #endregion System Method
    #region Networking Methods

    void CallRewardsBlockPopup()
    {
        // Cleared first so lines from an earlier reward are not credited again.
        blockList.Clear();
        int[] aRewardStoreItemIds;
        int[] aRewardItemCount;

        switch (aCurrentRewardFor)
        {
            case RewardFor.eMatchReward:

                // As used here, the first flag picks milestone (true) or match (false) and the
                // second picks store item ids (true) or counts (false).
                string lMatchStoreItemIds = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, true);
                aRewardStoreItemIds = Utils.GenericFunctionHolder.ConvertStringToIntArray(lMatchStoreItemIds);
                string lMatchItemCount = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, false);
                aRewardItemCount = Utils.GenericFunctionHolder.ConvertStringToIntArray(lMatchItemCount);
                break;
            case RewardFor.eMileStoneReward:

                string lMileStoneStoreItemIds = OfflineModeProfileData.Instance.GetRewardPendingStatus(true, true);
                // With no stored milestone reward, take it from the milestone ending at the
                // current unlock index and store it as pending first, so an uncollected reward is
                // read back from storage next time; milestone 0 is used when none matches.
                if (!string.IsNullOrEmpty(lMileStoneStoreItemIds))
                {
                    aRewardStoreItemIds = Utils.GenericFunctionHolder.ConvertStringToIntArray(lMileStoneStoreItemIds);
                    string lMileStoneItemCount = OfflineModeProfileData.Instance.GetRewardPendingStatus(true, false);
                    aRewardItemCount = Utils.GenericFunctionHolder.ConvertStringToIntArray(lMileStoneItemCount);
                }
                else
                {
                    int lMilesoneIndex = 0;
                    int MilestoneCount = mSeasonModeData.MilestoneDetails.Count;
                    int lastUnlockIndex = mSeasonModeData.GetSeasonModePbData()._LastUnlockMacthIndex;
                    for (int j = 0; j < MilestoneCount; j++)
                    {
                        if (lastUnlockIndex == mSeasonModeData.MilestoneDetails[j].LastMatchIndex)
                        {
                            lMilesoneIndex = j;
                            break;
                        }
                    }
                    OfflineModeProfileData.Instance.SetRewardPendingStatus(mSeasonModeData.MilestoneDetails[lMilesoneIndex].RewardStoreItemIds, mSeasonModeData.MilestoneDetails[lMilesoneIndex].RewardItemCount, true, false);
                    aRewardStoreItemIds = mSeasonModeData.MilestoneDetails[lMilesoneIndex].GetRewardStoreItemIds();
                    aRewardItemCount = mSeasonModeData.MilestoneDetails[lMilesoneIndex].GetRewardItemCount();
                }
                break;
            default:
                aRewardStoreItemIds = new int[1];
                aRewardItemCount = new int[1];
                break;

        }
        // Ids and counts pair by position; only grind, premium and XP ids make blocks, and other
        // ids are dropped.
        for (int j = 0; j < aRewardStoreItemIds.Length; j++)
        {
            if (aRewardStoreItemIds[j] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
            {
                RewardBlock aRewardBlock = new RewardBlock(RewardTypeEnum.eGrind, aRewardItemCount[j]);
                blockList.Add(aRewardBlock);
            }
            else if (aRewardStoreItemIds[j] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
            {
                RewardBlock aRewardBlock = new RewardBlock(RewardTypeEnum.ePremium, aRewardItemCount[j]);
                blockList.Add(aRewardBlock);
            }
            else if (aRewardStoreItemIds[j] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForXP)
            {
                RewardBlock aRewardBlock = new RewardBlock(RewardTypeEnum.eXp, aRewardItemCount[j]);
                blockList.Add(aRewardBlock);
            }
        }
        mSeasonModeRewardPopup = UiScreenManager.pInstance.ShowPopup("PfSeasonModeRewardPopup", resultSeasonModeRewardPopup) as SeasonModeRewardPopup;
        mSeasonModeRewardPopup.CloneRewardBlock(blockList, aCurrentRewardFor);
        // The top bar is lifted above the reward popup with its no-internet indicator on;
        // animationCompeleted puts it back.
        mRefUiTopBar.EnableHomeButton(false);
        mRefUiTopBar.transform.SetParent(mSeasonModeRewardPopup.transform.parent);
        mRefUiTopBar.transform.SetAsLastSibling();
        mRefUiTopBar.SetActiveStatusOfNoInternet(true);
    }

    void resultSeasonModeRewardPopup(int aResult)
    {
        if (aResult == (int)UiDialog.ButtonResult.BUTTON_1)
        {
            // Collecting needs a verified connection; otherwise the reward popup is left open
            // behind the no-internet notice.
            if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                OnStartSyncing();
            }
            else
            {
                ShowNoInternetPopup();
            }
        }
        else if (aResult == (int)UiDialog.ButtonResult.OUT_SIDE_POPUP)
        {
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }
    }

    void OnStartSyncing()
    {
        // Credits each block to the profile with its sync tag, then starts the top-bar animation.
        for (int i = 0; i < blockList.Count; i++)
        {
            switch (blockList[i]._Type)
            {
                case RewardTypeEnum.eXp:
                    ProfileManager.Instance.AddXp(blockList[i]._Value, null, true, "TAG_SYNC_POINT_PROFILE_SCORE_SYNC");
                    break;
                case RewardTypeEnum.eGrind:
                    ProfileManager.Instance.AddGrindCurrency(blockList[i]._Value, true, false, "TAG_SYNC_POINT_WALLET_UPDATE_SYNC");
                    break;
                case RewardTypeEnum.ePremium:
                    ProfileManager.Instance.AddPremiumCurrency(blockList[i]._Value, true, false, "TAG_SYNC_POINT_WALLET_UPDATE_SYNC");
                    break;
            }
        }

        StartAnimation();
    }
    void OnSyncCompleted(bool aIsSuccess)
    {

        if (aIsSuccess == true)
        {
            StartAnimation();
        }
    }
    void StartAnimation()
    {
        // Amounts are reset and then assigned per type, so two blocks of one type keep only the
        // later value; XP 50 and coins 200 give 50 XP, 200 coins and 0 gems.
        mEarnedXp = 0;
        mEarnedGems = 0;
        mEarnedCoins = 0;
        for (int i = 0; i < blockList.Count; i++)
        {
            switch (blockList[i]._Type)
            {
                case RewardTypeEnum.eXp:
                    mEarnedXp = blockList[i]._Value;
                    break;
                case RewardTypeEnum.eGrind:
                    mEarnedCoins = blockList[i]._Value;
                    break;
                case RewardTypeEnum.ePremium:
                    mEarnedGems = blockList[i]._Value;
                    break;
            }
        }

        // Subscribed here and removed in the handler, so each reward run gets one completion call.
        mRefUiTopBar._RefUiAnimation.UIAnimationCompleted += animationCompeleted;
        mRefUiTopBar._RefUiAnimation.StartAnimationScoreValue(mEarnedXp, 0, mEarnedCoins, mEarnedGems, 0, 0, 0, mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.eXp), null, mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.eGrind), mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.ePremium), null, null, null);
    }

    void animationCompeleted()
    {
        CallAnalytics();
        mRefUiTopBar._RefUiAnimation.UIAnimationCompleted -= animationCompeleted;
        mRefUiTopBar.EnableHomeButton(true);
        mRefUiTopBar.transform.SetParent(mParent.transform);
        mRefUiTopBar.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
        // The earned amounts are added to the season totals, which either branch below saves.
        SeasonModePBData aSeasonModePBData = mSeasonModeData.GetSeasonModePbData();
        aSeasonModePBData._TotalEarnedXP = aSeasonModePBData._TotalEarnedXP + mEarnedXp;
        aSeasonModePBData._TotalEarnedPremiumCurrency = aSeasonModePBData._TotalEarnedPremiumCurrency + mEarnedGems;
        aSeasonModePBData._TotalEarnedGrindCurrency = aSeasonModePBData._TotalEarnedGrindCurrency + mEarnedCoins;
        switch (aCurrentRewardFor)
        {
            case RewardFor.eMatchReward:

                mSeasonModeRewardPopup.HideImmediately();
                // Clearing the pending match reward keeps the next Show from reopening this popup;
                // InitFixtureScreen then rebuilds the timeline.
                OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, false, true);//store item id and pending or not.
                mSeasonModeData.SaveSeasonModePbData(aSeasonModePBData);
                InitFixtureScreen();
                break;

            case RewardFor.eMileStoneReward:

                mSeasonModeRewardPopup.HideImmediately();
                aSeasonModePBData._MilestoneRewardEndDateTime = null;
                // Collecting a milestone advances the unlock index; with 10 fixtures, 9 becomes
                // 10, the tour win count rises and SetFixtureStatus below shows the congratulation
                // popup.
                aSeasonModePBData._LastUnlockMacthIndex = aSeasonModePBData._LastUnlockMacthIndex + 1;
                if (aSeasonModePBData._LastUnlockMacthIndex >= mSeasonModeData.FixtureDetails.Count)
                {
                    aSeasonModePBData._TotalTourWinCount = aSeasonModePBData._TotalTourWinCount + 1;
                }
                mSeasonModeData.SaveSeasonModePbData(aSeasonModePBData);
                OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, true, false);
                // Reward status is refreshed and requested again before SetFixtureStatus redraws
                // the timeline at the new index.
                mSeasonModeData.UpdateUserMileStoneRewardStatus();
                mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eMileStoneRewardRelated);
                SetFixtureStatus();
                mIsMileStoneRewardInProcess = false;
                break;
        }
        ((UiHome)mParent).ShowLevelUpPopup();
    }

    #endregion Networking Methods
    #region utils
    StoreProductData GetBestFitProduct(int aStoreItemId, int requiredCnt)
    {
        int minDis = 0;
        int matchDis = 0;
        List<StoreProductData> storeProducts = GetStoreProductList(aStoreItemId);
        int shortageCnt = GetDeficitAmount(aStoreItemId, requiredCnt);

        StoreProductData lstoreProduct = null;
        StoreProductData lstoreProduct_MatchingDis = null;
        StoreProductData lstoreProduct_MinDis = null;
        if (storeProducts != null)
        {
            int coinsProductCnt = storeProducts.Count;
            for (int iter = 0; iter < coinsProductCnt; iter++)
            {
                // Only in-app packs are considered, and product 5023 is skipped.
                if (storeProducts[iter]._PurchaseVia == StoreProductData.ConsumeVia.IN_APP && storeProducts[iter]._ProductId != 5023)
                {

                    // Keeps the smallest pack whose first item count covers the shortfall and,
                    // apart from it, the largest pack overall. Shortfall 150 with packs 100, 250
                    // and 500 gives 250; shortfall 600 gives 500.
                    if (storeProducts[iter]._ItemCountList[0] >= shortageCnt)
                    {
                        if (lstoreProduct_MatchingDis == null || (lstoreProduct_MatchingDis != null && storeProducts[iter]._ItemCountList[0] < matchDis))
                        {
                            lstoreProduct_MatchingDis = storeProducts[iter];
                            matchDis = storeProducts[iter]._ItemCountList[0];
                        }
                    }
                    if (lstoreProduct_MinDis == null || (lstoreProduct_MinDis != null && storeProducts[iter]._ItemCountList[0] > minDis))
                    {
                        lstoreProduct_MinDis = storeProducts[iter];
                        minDis = storeProducts[iter]._ItemCountList[0];
                    }
                }
            }
        }
        if (lstoreProduct_MatchingDis != null)
        {
            lstoreProduct = lstoreProduct_MatchingDis;
        }
        else if (lstoreProduct_MinDis != null)
        {
            lstoreProduct = lstoreProduct_MinDis;
        }
        // null when there is no product list or no eligible pack.
        return lstoreProduct;
    }

    string GetItemName(int aStoreItemId)
    {
        // Grind currency gives "Coins"; premium and any other id give "Gem".
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            return "Coins";
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            return "Gem";
        }
        return "Gem";
    }

    int GetDeficitAmount(int aStoreItemId, int aItemCount)
    {
        // Balance minus requirement, made positive: 40 held and 100 needed give 60. With enough
        // held the surplus comes back, so 150 and 100 give 50; unknown ids give 0.
        int deficitCnt = 0;
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            deficitCnt = ProfileManager.Instance.GetCurrGrindCurrencyCnt() - aItemCount;
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            deficitCnt = ProfileManager.Instance.GetCurrPremiumCurrencyCnt() - aItemCount;
        }
        if (deficitCnt < 0)
        {
            deficitCnt = Mathf.Abs(deficitCnt);
        }
        return deficitCnt;
    }
    List<StoreProductData> GetStoreProductList(int aStoreItemId)
    {
        List<StoreProductData> storeProducts = null;
        // Coins and gems each have their own store list; any other id gives null.
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            storeProducts = StaticGameData.Instance.GetStoreProductList("KEY_STORE_COINS");
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            storeProducts = StaticGameData.Instance.GetStoreProductList("KEY_STORE_GEMS");
        }
        return storeProducts;
    }
    void ShowLoading(bool aIsLoading)
    {
        if (aIsLoading)
        {

        }
        else
        {


        }
    }
    string ConvertArrayToString(int[] aArrayVal)
    {
        // Joins with commas and no trailing comma: {3, 5, 7} gives "3,5,7"; an empty array gives
        // an empty string.
        int length = aArrayVal.Length;
        string stringConv = string.Empty;
        for (int i = 0; i < length; i++)
        {
            if (i != (length - 1))
            {
                stringConv += (aArrayVal[i].ToString() + ",");
            }
            else
            {
                stringConv += aArrayVal[i].ToString();
            }
        }
        return stringConv;
    }
    #endregion utils
    /// <summary>
    /// Which pending reward the reward popup is showing: the reward for the last match or a
    /// milestone's reward.
    /// </summary>
    public enum RewardFor
    {
        eMatchReward,
        eMileStoneReward
    }
}
