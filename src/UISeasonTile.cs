/*
 * Drives the season mode tile and hands out pending season rewards. Each status reply sets the
 * tile's background and texts and decides whether the countdown refreshes every frame. It then
 * checks pending match rewards and, if there are none, milestone rewards. A pending reward opens a
 * popup with the top bar lifted above it. Confirming online grants the rewards, and
 * animationCompeleted restores the top bar, updates the totals and clears the pending entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISeasonTile : MonoBehaviour
{
    public Text _TimerText;
    public Text _SeasonStatusText;
    public Text _SeasonNameText;
    public Image _SeasonBGImage;

    private SeasonModeData mSeasonModeData;
    /// <summary>
    /// True while the timer text is rewritten every frame. SetSeasonModeTileData sets it for the
    /// listed statuses except eNoSeasonRunning. It is cleared on enable and on each season timer
    /// update.
    /// </summary>
    private bool isUpdating = false;
    private SeasonModeData.UserSeasonStatus mUserCurrentStatus = SeasonModeData.UserSeasonStatus.eNone;

    /// <summary>
    /// Which pending reward kind is being checked or shown; every status reply resets it to match
    /// rewards.
    /// </summary>
    UISeasonModeFixture.RewardFor mCurrentRewardFor = UISeasonModeFixture.RewardFor.eMatchReward;
    SeasonModeRewardPopup mSeasonModeRewardPopup;
    UiTopBar mRefUiTopBar;
    /// <summary>
    /// Rewards parsed for the current popup, read again when they are granted.
    /// </summary>
    List<RewardBlock> blockList = new List<RewardBlock>();
    /// <summary>
    /// Set by SetInitData so that later re-enables request the status again without another call.
    /// </summary>
    bool mIsAlreadyActive = false;
    /// <summary>
    /// Per-type earned amounts set by StartAnimation and added to the season totals in
    /// animationCompeleted.
    /// </summary>
    int mEarnedXp;
    int mEarnedGems;
    int mEarnedCoins;

    /// <summary>
    /// Where the top bar sat before it was moved above the reward popup, captured once so
    /// animationCompeleted can put it back.
    /// </summary>
    int mPrevSiblingIndexOfTopBar;
    Transform mPrevParent;

    string mAtlasName = "atlas_homemiddle";
    string mImageName = "premier_league_bg";
    ss.UiHome mUiHome;
    /// <summary>
    /// Sprite assigned in the scene, kept so that statuses without a season to show can restore it
    /// after the season background was loaded.
    /// </summary>
    Sprite mDefaltSprite;

    private void Awake()
    {
        mDefaltSprite = _SeasonBGImage.sprite;
    }

    /// <summary>
    /// Caches the home UI and season data lazily, then subscribes to status replies and timer
    /// updates. OnDisable removes the same handlers, so they stay registered only while the tile is
    /// active.
    /// </summary>
    private void OnEnable()
    {
        if (mUiHome == null)
        {
            mUiHome = FindObjectOfType<ss.UiHome>();
        }
        if (mSeasonModeData == null)
        {
            mSeasonModeData = StaticGameData.Instance.GetSeasonModeData();
        }
        mSeasonModeData.RegisterSeasonStatusResponse(HandleSeasonStatusResponse);
        mSeasonModeData.RegisterTimerStatusUpdate(HandleTimerStatusUpdate);
        // The countdown stays frozen until a fresh status reply decides whether it should run.
        isUpdating = false;

        if (mIsAlreadyActive)
        {
            InitSeasonTile();
        }
    }

    private void OnDisable()
    {
        mSeasonModeData.UnRegisterSeasonStatusResponse(HandleSeasonStatusResponse);
        mSeasonModeData.UnRegisterTimerStatusUpdate(HandleTimerStatusUpdate);
    }

    /// <summary>
    /// Entry point that starts the first status request and marks the tile for re-requests on later
    /// enables.
    /// </summary>
    public void SetInitData()
    {
        mIsAlreadyActive = true;
        InitSeasonTile();
    }

    /// <summary>
    /// Shows a coming-soon placeholder and the default sprite until the reply arrives in
    /// HandleSeasonStatusResponse.
    /// </summary>
    void InitSeasonTile()
    {
        _SeasonNameText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_COMINGSOON.ToString());
        _SeasonBGImage.sprite = mDefaltSprite;
        mUserCurrentStatus = SeasonModeData.UserSeasonStatus.eNone;

        mSeasonModeData.RequestForUserSeasonStatus(SeasonModeData.StatusFor.eSeasonRelated);
    }

    void HandleSeasonStatusResponse(SeasonModeData.UserSeasonStatus aStatus)
    {
        mUserCurrentStatus = aStatus;
        SetSeasonModeTileData();
        // Every reply restarts the reward check from match rewards, so milestone rewards come only
        // after match rewards are cleared.
        mCurrentRewardFor = UISeasonModeFixture.RewardFor.eMatchReward;
        CheckForPendingReward();
    }

    /// <summary>
    /// Only season-related timer events matter here. The countdown is paused and a new status is
    /// requested, and the reply restarts the countdown for most statuses.
    /// </summary>
    void HandleTimerStatusUpdate(SeasonModeData.StatusFor aStatusFor)
    {
        switch (aStatusFor)
        {
            case SeasonModeData.StatusFor.eSeasonRelated:
                isUpdating = false;
                mSeasonModeData.RequestForUserSeasonStatus(aStatusFor);
                break;

            default:
                break;
        }
    }

    void Update()
    {
        if (isUpdating)
        {
            _TimerText.text = mSeasonModeData.GetSeasonDisplayTimer(SeasonModeData.StatusFor.eSeasonRelated);
        }
    }

    /// <summary>
    /// Statuses with a season to show (not entered yet, playing, waiting to start) load the season
    /// background and the uppercase season name. The others restore the default sprite and clear
    /// the name. Unlisted statuses such as eNone change nothing.
    /// </summary>
    void SetSeasonModeTileData()
    {
        switch (mUserCurrentStatus)
        {
            case SeasonModeData.UserSeasonStatus.eAllMatchesWon:
                _SeasonBGImage.sprite = mDefaltSprite;
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEXT_SEASON_COMING_IN_TEXT.ToString());
                _SeasonNameText.text = string.Empty;
                isUpdating = true;
                break;

            case SeasonModeData.UserSeasonStatus.eEntryTimeFinished:
                _SeasonBGImage.sprite = mDefaltSprite;
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEXT_SEASON_COMING_IN_TEXT.ToString());
                _SeasonNameText.text = string.Empty;
                isUpdating = true;
                break;

            // No countdown is started here, so the timer text keeps its last value.
            case SeasonModeData.UserSeasonStatus.eNoSeasonRunning:
                _SeasonBGImage.sprite = mDefaltSprite;
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEXT_SEASON_COMING_IN_TEXT.ToString());
                _SeasonNameText.text = string.Empty;
                break;

            case SeasonModeData.UserSeasonStatus.eNotEnterYet:
                ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "atlas_cpllogo", "seasonbg", _SeasonBGImage);
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SEASON_ENDS_IN_TEXT.ToString());
                _SeasonNameText.text = StaticGameData.Instance.GetSeasonModeData().SeasonName.ToUpper();
                isUpdating = true;
                break;

            case SeasonModeData.UserSeasonStatus.ePlayingSeasonMode:
                ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "atlas_cpllogo", "seasonbg", _SeasonBGImage);
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_COMPLETE_SEASON_WITHIN_TEXT.ToString());
                _SeasonNameText.text = StaticGameData.Instance.GetSeasonModeData().SeasonName.ToUpper();
                isUpdating = true;
                break;

            case SeasonModeData.UserSeasonStatus.eSeasonFinished:
                _SeasonBGImage.sprite = mDefaltSprite;
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NEXT_SEASON_COMING_IN_TEXT.ToString());
                _SeasonNameText.text = string.Empty;
                isUpdating = true;
                break;

            case SeasonModeData.UserSeasonStatus.eWaitingForSeasonStart:
                ss.ResourceManager.pInstance.SetSprite("atlas_cpllogo", "atlas_cpllogo", "seasonbg", _SeasonBGImage);
                _SeasonStatusText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_SEASON_STARTS_IN_TEXT.ToString());
                _SeasonNameText.text = StaticGameData.Instance.GetSeasonModeData().SeasonName.ToUpper();
                isUpdating = true;
                break;
        }

    }

    /// <summary>
    /// Returns the status from the last reply, or eNone before any reply since the last
    /// InitSeasonTile.
    /// </summary>
    public SeasonModeData.UserSeasonStatus GetUserCurrentStatus()
    {
        return mUserCurrentStatus;
    }

    #region Reward

    /// <summary>
    /// Nothing is checked while offline. A non-empty pending id string opens the popup unless the
    /// user is playing the season. An empty match string moves on to milestone rewards by recursing
    /// once. While the user is playing, a pending match reward also blocks the milestone check.
    /// </summary>
    void CheckForPendingReward()
    {
        if (!ProfileManager.Instance.IsGameOffline)
        {
            switch (mCurrentRewardFor)
            {
                case UISeasonModeFixture.RewardFor.eMatchReward:
                    // The first flag picks match (false) or milestone (true) rewards, and the
                    // second picks the id list (true) or the count list (false), as the reads in
                    // CallRewardsBlockPopup use them.
                    string matchRewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, true);
                    if (!string.IsNullOrEmpty(matchRewards))
                    {
                        if (mUserCurrentStatus != SeasonModeData.UserSeasonStatus.ePlayingSeasonMode)
                        {
                            StartCoroutine(CallRewardsBlockPopup());
                        }
                    }
                    else
                    {
                        mCurrentRewardFor = UISeasonModeFixture.RewardFor.eMileStoneReward;
                        CheckForPendingReward();
                    }
                    break;

                case UISeasonModeFixture.RewardFor.eMileStoneReward:
                    string mileStoneRewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(true, true);
                    if (!string.IsNullOrEmpty(mileStoneRewards))
                    {
                        if (mUserCurrentStatus != SeasonModeData.UserSeasonStatus.ePlayingSeasonMode)
                        {
                            StartCoroutine(CallRewardsBlockPopup());
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Builds reward blocks from the pending ids and counts for mCurrentRewardFor, shows the reward
    /// popup and moves the top bar above it.
    /// </summary>
    IEnumerator CallRewardsBlockPopup()
    {
        // The first call waits for the home UI to expose its top bar, then records the bar's
        // parent and index before they are changed below.
        if (mRefUiTopBar == null)
        {
            yield return new WaitUntil(() => mUiHome._RefUiTopBar != null);
            mRefUiTopBar = mUiHome._RefUiTopBar;
            mPrevParent = mRefUiTopBar.transform.parent;
            mPrevSiblingIndexOfTopBar = mRefUiTopBar.transform.GetSiblingIndex();
        }

        // Clearing drops the blocks of an earlier popup so rewards are not shown or granted twice.
        blockList.Clear();

        int[] storeIds, itemCounts;

        switch (mCurrentRewardFor)
        {
            case UISeasonModeFixture.RewardFor.eMatchReward:
                string storeItemIdForMatchRewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, true);
                storeIds = Utils.GenericFunctionHolder.ConvertStringToIntArray(storeItemIdForMatchRewards);

                string matchRewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(false, false);
                itemCounts = Utils.GenericFunctionHolder.ConvertStringToIntArray(matchRewards);

                break;

            case UISeasonModeFixture.RewardFor.eMileStoneReward:
                string storeItemIdForMileStonerewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(true, true);
                storeIds = Utils.GenericFunctionHolder.ConvertStringToIntArray(storeItemIdForMileStonerewards);

                string mileStonerRewards = OfflineModeProfileData.Instance.GetRewardPendingStatus(true, false);
                itemCounts = Utils.GenericFunctionHolder.ConvertStringToIntArray(mileStonerRewards);
                break;

            default:
                storeIds = new int[1];
                itemCounts = new int[1];
                break;
        }

        // Ids and counts are parallel arrays matched by index. Only ids equal to the configured
        // grind, premium or XP store item ids become blocks; other ids are skipped. For ids
        // {grind, xp} and counts {100, 50}, the list gets an eGrind 100 block and an eXp 50 block.
        for (int i = 0; i < storeIds.Length; i++)
        {
            if (storeIds[i] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
            {
                RewardBlock lReward = new RewardBlock(RewardTypeEnum.eGrind, itemCounts[i], null, null);
                blockList.Add(lReward);
            }
            else if (storeIds[i] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
            {
                RewardBlock lReward = new RewardBlock(RewardTypeEnum.ePremium, itemCounts[i], null, null);
                blockList.Add(lReward);
            }
            else if (storeIds[i] == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForXP)
            {
                RewardBlock lReward = new RewardBlock(RewardTypeEnum.eXp, itemCounts[i], null, null);
                blockList.Add(lReward);
            }
        }

        mSeasonModeRewardPopup = ss.UiScreenManager.pInstance.ShowPopup("PfSeasonModeRewardPopup", resultSeasonModeRewardPopup, false, true) as SeasonModeRewardPopup;

        mSeasonModeRewardPopup.CloneRewardBlock(blockList, mCurrentRewardFor);

        mRefUiTopBar.SetActiveStatusOfNoInternet(true);
        mRefUiTopBar.EnableSettingButton(false);
        // Reparenting under the popup's parent and moving to the last sibling draws the top bar
        // above the popup.
        mRefUiTopBar.transform.SetParent(mSeasonModeRewardPopup.transform.parent);
        mRefUiTopBar.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Result 1 grants the rewards if the connection is verified and otherwise shows a fading
    /// no-internet popup. Result -1 shows a toast, and other codes are ignored.
    /// </summary>
    void resultSeasonModeRewardPopup(int aResult)
    {
        if (aResult == 1)
        {
            if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                OnStartSyncing();
            }
            else
            {
                ShowNoInternetPopup();
            }
        }
        else if (aResult == -1)
        {
            ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
        }
    }

    ss.UiDialog refNoInternetPopup;

    void ShowNoInternetPopup()
    {
        refNoInternetPopup = ss.UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", ResultNoInternetPopup, false, false);
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR, false, 1f);
        refNoInternetPopup.SetTitleText(LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE);
        StartCoroutine(HideNoInternetPopup());
    }

    void ResultNoInternetPopup(int aResult)
    {
    }

    /// <summary>
    /// Fades the popup's canvas to zero alpha over two seconds, then hides the popup once those two
    /// seconds have passed.
    /// </summary>
    IEnumerator HideNoInternetPopup()
    {
        LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0, 2);
        yield return new WaitForSeconds(2);
        refNoInternetPopup.Hide();
    }

    /// <summary>
    /// Grants each block's amount to the profile by type with its sync tag, then finishes the flow
    /// at once through animationCompeleted.
    /// </summary>
    void OnStartSyncing()
    {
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

        animationCompeleted();
    }

    /// <summary>
    /// Starts the reward fly animation only after a successful sync.
    /// </summary>
    void OnSyncCompleted(bool aIsSuccess)
    {
        if (aIsSuccess)
        {
            StartAnimation();
        }
    }

    void StartAnimation()
    {
        mEarnedXp = 0;
        mEarnedGems = 0;
        mEarnedCoins = 0;

        // Amounts are assigned, not summed, so a later block of the same type replaces an earlier
        // one.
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
        // The handler is subscribed before the animation starts so it runs when the animation
        // ends; it unsubscribes itself.
        mRefUiTopBar._RefUiAnimation.UIAnimationCompleted += animationCompeleted;

        // Only XP, coins and gems are animated, each from its popup image; the other amounts are
        // zero and their images null.
        mRefUiTopBar._RefUiAnimation.StartAnimationScoreValue
        (
            mEarnedXp,
            0,
            mEarnedCoins,
            mEarnedGems,
            0,
            0,
            0,
            mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.eXp),
            null,
            mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.eGrind),
            mSeasonModeRewardPopup.GetImageGO(RewardTypeEnum.ePremium),
            null,
            null,
            null
        );
    }

    void animationCompeleted()
    {
        // Removing a handler that was never added leaves the event unchanged, so this also works
        // when called straight from OnStartSyncing.
        mRefUiTopBar._RefUiAnimation.UIAnimationCompleted -= animationCompeleted;

        mRefUiTopBar.SetActiveStatusOfNoInternet(false);
        mRefUiTopBar.EnableSettingButton(true);
        mRefUiTopBar.transform.SetParent(mPrevParent);
        mRefUiTopBar.transform.SetSiblingIndex(mPrevSiblingIndexOfTopBar);

        // Adds the earned amounts to the stored season totals and saves them.
        SeasonModePBData pbData = mSeasonModeData.GetSeasonModePbData();
        pbData._TotalEarnedXP += mEarnedXp;
        pbData._TotalEarnedPremiumCurrency += mEarnedGems;
        pbData._TotalEarnedGrindCurrency += mEarnedCoins;
        mSeasonModeData.SaveSeasonModePbData(pbData);

        switch (mCurrentRewardFor)
        {
            case UISeasonModeFixture.RewardFor.eMatchReward:
                mSeasonModeRewardPopup.HideImmediately();
                OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, false, true);
                // After the match rewards are cleared, the check moves on to milestone rewards,
                // which can open a second popup.
                mCurrentRewardFor = UISeasonModeFixture.RewardFor.eMileStoneReward;
                CheckForPendingReward();
                break;

            case UISeasonModeFixture.RewardFor.eMileStoneReward:
                mSeasonModeRewardPopup.HideImmediately();
                // Milestone rewards end the chain; no further check is made.
                OfflineModeProfileData.Instance.SetRewardPendingStatus(string.Empty, string.Empty, true, false);
                break;
        }
    }

    #endregion Reward
}
