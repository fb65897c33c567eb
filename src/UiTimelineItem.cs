/*
 * Drives one entry of the legendary-mode timeline list, showing it as an event card, a set reward
 * chest or a match card, chosen by the entry's type character. Setup is the entry point: it resets
 * visuals left by earlier use, reads the player's last unlocked set and item from the profile, and
 * hands that position to SetEButton, SetRewardButton or SetPlayButton. Those methods compare it
 * with this item's set and item indices to pick a locked, needs-level, play, continue, replay or
 * claim state. Taps give a short scale bounce and then open popups through the screen manager,
 * whose button callbacks either hide them or wait for the UI animation to finish before acting. An
 * unfinished match saved in player prefs as "set_item" puts a resume-or-forfeit choice in front of
 * any other match, and forfeiting rebuilds the saved scorecard to charge reputation points and
 * record the loss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ss;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using I2.Loc;
using TimeWork;

/*
 * This class use for setup and show ui item inside UiLegendaryTimeline...
 * There are three types of item shown:
 * 1. Rewards item
 * 2. Event item
 * 3. Match item
 */

public partial class UiTimelineItem : MonoBehaviour
{
    /// <summary>
    /// Animator for the item's size; PlayIncreaseAnim and PlayResizeAnim drive it through the two
    /// trigger hashes cached below.
    /// </summary>
    public Animator _Anim;

    [Header("Match Match Specific")]
    [Space(10f)]
    public GameObject _MatchGO;
    public Text _Date;
    public Text _TextTeamName;
    public Text _TextOppoTeamName;
    public Text _MatchName;
    public Text _MatchLocation;
    public Text _TargetValue;
    /// <summary>
    /// Shows this match's coin reward from RewardValue, which is cut to a percentage when the match
    /// is a replay.
    /// </summary>
    public Text _RewardsValue;
    public Text _EnergyRequired;
    public Text _ButtonTextPlay;
    public Text _ButtonTextContinue;
    public Text _ButtonTextRequiredNextLevel;
    public Text _LLevel;
    /// <summary>
    /// Set only by PlayNeedsLevelState, to the one-based set number.
    /// </summary>
    public Text _TextLevelNum;
    public GameObject _Energy, _EffectPlay;

    [Header("Events Specific")]
    [Space(10f)]
    public GameObject _EventGO;
    public Text _EDate;
    public Text _EInfo;
    public Button _EventButton;
    public Text _EButtonText;

    [Header("Common")]
    [Space(10f)]
    public GameObject _Line;
    /// <summary>
    /// Only its sizeDelta is read: half its width and height form the centre point in
    /// PlayIncreaseAnim's distance test.
    /// </summary>
    public RectTransform _ScrollRect;

    [Space(10f)]
    [Header("Rewards")]
    public Animator _RewardsAnimator;
    public GameObject _RewardsGO;
    /// <summary>
    /// Shown by SetRewardButton at start and hidden by the claim and claimed status methods.
    /// </summary>
    public GameObject _RewardLock;
    public Button _ButtonReward;
    public Text _TextRewardClaim;
    public Text _TextRewardTimer;
    public GameObject _HeaderPanel;
    public GameObject _BottomPanel;

    public GameObject _RewardPanelGem;
    public GameObject _RewardPanelEnergy;
    public GameObject _RewardPanelRP;
    public GameObject _RewardPanelCoin;
    public GameObject _RewardPanelEventTicket;
    public GameObject _RewardPanelCard;
    /// <summary>
    /// Its parent holds the reward effects; Setup deactivates every child of that parent for a
    /// reward entry, and SetRewardIcon turns this one back on.
    /// </summary>
    public GameObject _RewardEffect;
    public GameObject _GodRways;
    public GameObject _RewardItemPanel;

    public GameObject _GemImage;
    public GameObject _ImageIntractable;
    /// <summary>
    /// Destroyed by RewardGotAnimationComplete once the reward's top-bar animation has finished.
    /// </summary>
    private GameObject mImageIntractableClone;
    public Text _TextReward;
    public Text _TextRewardName;

    public GameObject _RewardStar1;
    public GameObject _RewardStar2;

    [Space(10)]
    public GameObject _EnergyAnimation;
    public GameObject _EventTicketAnimation;
    public GameObject _CoinAnimation;
    public GameObject _GemAnimation;
    public GameObject _RpAnimation;
	public GameObject _CardAnimation;
    /// <summary>
    /// Shown only in the claimable look (RewardPanelClaimStatus); ResetState, SetRewardButton and
    /// the claimed look hide it.
    /// </summary>
    public GameObject _ClaimBadge;

    [Header("Colours")]
    public Color _ColorGreen = new Color(0.3f, 0.85f, 0.3f, 1f);
    public Color _ColorYellow = new Color(1f, 0.8f, 0f, 1f);
    /// <summary>
    /// The locked colour greys the match card in the locked and needs-level states; the unlocked
    /// colour restores its texts in ResetState.
    /// </summary>
    public Color _LockedMatchColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public Color _UnlockedMatchColor = Color.white;
    public Color _LockedEventColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// Set by Setup for match and event entries; OnMatchInfo reads mData while ShowEventInfo and
    /// SetEventText read mEData, so those handlers assume Setup ran with the matching entry type.
    /// </summary>
    private LegendaryModeMatchData mData;
    private LegendaryModeEventData mEData;

    /// <summary>
    /// Owning timeline, passed to Setup or found later: SetRewardButton looks in the parents and
    /// ResumeResumeMatchPopup searches the scene when it is null. SetPlayButton's continue branch
    /// and the reward animation use it without such a fallback.
    /// </summary>
    private UiLegendaryTimeline mUiLegendaryTimeline;
    /// <summary>
    /// Zero-based position of this entry: the set, and the item inside that set; an item index of
    /// -1 also hides the connecting line.
    /// </summary>
    public int _SetIndex;
    public int _SetItemIndex;

    bool isZaprListenerAttached;
    bool isSSListenerAttached;

    bool isZaprListenerAttachedForEnergy;
    bool isSSListenerAttachedForEnergy;

    private RectTransform distChecker;

    [HideInInspector]
    public RectTransform mRectTransform;

    private float mWidth = 1920f; //Screen.width

    /// <summary>
    /// Index into mAllData of the entry shown, exposed through pIndex.
    /// </summary>
    private int mIndex;
    private bool increaseSize = true;

    private List<LegendaryDetails> mAllData;

    //Animation hash...
    int mAnimIncrease = Animator.StringToHash("increaseSize");
    int mAnimResize = Animator.StringToHash("resize");
    /// <summary>
    /// True when the item must not act normally on taps: OnPlay opens the locked popup instead and
    /// StartPlayEffect stops. SetRewardButton also holds it true until a stored reward state is
    /// found.
    /// </summary>
    public bool _IsLock;
    public bool _IsNeedsLevelState;

    /// <summary>
    /// Per-set reward states from the profile, indexed by set index, with the values described on
    /// SetRewardButton.
    /// </summary>
    byte[] bTimer;
    private SetRewardType mSetRewardType;
    /// <summary>
    /// Reward amount for the set's reward type; for a card reward it holds the first rewarded
    /// cricketer id instead of a count.
    /// </summary>
    private int mRewardValue;
    private string mRewardName = string.Empty;
    private string mRewardTitle = string.Empty;
    private string mRewardType = string.Empty;

    ResumeMatchPopup refResumeMatchPopup;
    /// <summary>
    /// Reputation points the forfeit costs, computed in Play when the resume popup opens and reset
    /// to 0 after DebitedRP records the loss.
    /// </summary>
    int mLoseRP;

    /// <summary>
    /// Energy charged to start a match that is not the saved unfinished one.
    /// </summary>
    int mEnergyNeed = 1;
    /// <summary>
    /// Keeps LoadGamebyEnergy from starting twice on quick taps; it is cleared when energy is
    /// short.
    /// </summary>
    bool mLoadGameByEnergyFlag;

    /// <summary>
    /// Premium currency price of a full energy refill, shown on the no-energy popup and charged in
    /// ByGemNoEnergyPopup.
    /// </summary>
    int mPremiumCurrencyNeedToBuyFullEnergy = 3;

    UiDialog refMatchInfoPopup;

    UiDialog refForfeit;

    LoseRpPopup refContinue;

    /// <summary>
    /// Scratch scorecard rebuilt by InitScoreCardForMatch from the saved match; Play and LoseRp
    /// read it right after.
    /// </summary>
    ScoreCard mScoreCard;

    BattingLineup mBattingLineup;
    BowlingLineup mBowlingLineup;

    TeamDataContainer mBattingTeam;
    TeamDataContainer mBowlingTeam;

    LegendaryModeMatchData mMatchData;

    UiDialog refNoInternetPopup;
    UiDialog refNoAdsPopupiOS;
    /// <summary>
    /// True once the set reward's top-bar animation has played, or when the reward was already
    /// claimed at Setup, so closing the popup later does not play it again.
    /// </summary>
    bool mIsAnimatredSetReward;
    /// <summary>
    /// Whether a popup follows the reward animation; when false, RewardGotAnimationComplete goes on
    /// to ShowRateUSPopup.
    /// </summary>
    bool mShowRewardPopup;
    /// <summary>
    /// Locked-match popup, built on the first locked tap.
    /// </summary>
    UiDialog mLockedPopup;
    /// <summary>
    /// Countdown for the set reward, named per set; OnDestroy clears its timer ids.
    /// </summary>
    TimedProperty mRewardTimer;
    SetRewardPopup refSetRewardPopup;
    NoEnergyPopup refNoEnergyPopup;
    public int pSetIndex
    {
        get
        {
            return _SetIndex;
        }
    }

    /// <summary>
    /// Caches the RectTransform each time the object is enabled; PlayIncreaseAnim reads it, so the
    /// item must have been enabled before that call.
    /// </summary>
    void OnEnable()
    {
        mRectTransform = GetComponent<RectTransform>();
    }

    public int pIndex
    {
        get
        {
            return mIndex;
        }
    }

    public void OnRecycle()
    {
        if (_IsLock)
        {
        }
    }

    /// <summary>
    /// Binds this item to entry aindex of allData and draws it. ResetState runs first, so whatever
    /// an earlier Setup left on this object is undone before the entry type is read. The player's
    /// last unlocked set and item come from the profile and go to the per-type state method. Every
    /// path returns false. allData must contain aindex, and the entry's type decides which of its
    /// data fields are read.
    /// </summary>
    public bool Setup(int aindex, List<LegendaryDetails> allData, UiLegendaryTimeline aUiLegendaryTimeline = null)
    {
        mUiLegendaryTimeline = aUiLegendaryTimeline;
        ResetState();
        mAllData = allData;
        mIndex = aindex;
        _IsLock = false;

        StaticGameData staticData = StaticGameData.Instance;

        StringBuilder dateText = new StringBuilder();

        // Set and item index come from the entry itself, not from aindex.
        _SetIndex = allData[mIndex]._SetIndex;
        Debug.Log("mSetIndex " + _SetIndex);
        _SetItemIndex = allData[mIndex]._SetItemIndex;
        // The last unlocked position is the bound every state method compares against to decide
        // what is playable.
        int lLastModeSet = ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSet;
        int lLastModeSetItem = ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem;
        _Line.SetActive(true);

        // The connector line is hidden after the last item of a set, e.g. item 4 when the set has
        // 5 items, and for entries whose item index is -1.
        if (_SetItemIndex == (allData[mIndex]._SetItemCount - 1) || _SetItemIndex == -1)
        {
            _Line.SetActive(false);
        }

        // 'E' is an event and 'R' a set reward; any other type character falls through to the
        // match view below.
        if (allData[mIndex].type == 'E')
        {
            //Event View
            mEData = allData[mIndex]._EData;

            // The date text is the day, a space, the short month name, a comma and the year, with
            // no space after the comma; "MMM" follows the current culture's month names.
            int lEventDate = mEData.pEventdate.Day;
            string lEventMonth = mEData.pEventdate.ToString("MMM");
            int lEventYear = mEData.pEventdate.Year;


            StringBuilder eventdateText = new StringBuilder();
            eventdateText.Append(lEventDate);
            eventdateText.Append(" ");
            eventdateText.Append(lEventMonth);
            eventdateText.Append(",");
            eventdateText.Append(lEventYear);
            if (null != _EventGO)
            {
                _EventGO.SetActive(true);
            }

            if (null != _MatchGO)
            {
                _MatchGO.SetActive(false);
            }
            if (null != _RewardsGO)
            {
                _RewardsGO.SetActive(false);
            }

            _EInfo.text = mEData.pEventText;
            _EInfo.text = SetEventText();
            _EDate.text = eventdateText.ToString();
            // Locks or unlocks the event's info button by comparing the last unlocked position
            // with this entry.
            SetEButton(lLastModeSet, lLastModeSetItem);
            return false;
        }
        else if (allData[mIndex].type == 'R')
        {
            if (null != _EventGO)
            {
                _EventGO.SetActive(false);
            }
            if (null != _MatchGO)
            {
                _MatchGO.SetActive(false);
            }
            if (null != _RewardsGO)
            {
                _RewardsGO.SetActive(true);
            }
            // Reward panels start hidden; SetRewardButton shows them again through the claim or
            // claimed status methods when the stored state allows.
            _GodRways.SetActive(false);
            _HeaderPanel.SetActive(false);
            _BottomPanel.SetActive(false);

            _ButtonReward.gameObject.SetActive(true);
            _ButtonReward.interactable = false;

            // The effects are siblings under one parent; all are switched off so a reused item
            // shows none until SetRewardIcon re-enables _RewardEffect.
            Transform lCardEffectsParent = _RewardEffect.transform.parent;

            for (int i = 0; i < lCardEffectsParent.childCount; i++)
            {
                lCardEffectsParent.GetChild(i).gameObject.SetActive(false);
            }

            // The set's content count is passed as itemCount so SetRewardButton can tell whether
            // the last unlocked item is this set's final one.
            SetRewardButton(lLastModeSet, lLastModeSetItem, staticData.GetLegendarySetOfMatchesInfo(_SetIndex).GetContentIdArray().Count);
            return false;
        }

        if (null != _EventGO)
        {
            _EventGO.SetActive(false);
        }
        if (null != _MatchGO)
        {
            _MatchGO.SetActive(true);
        }
        if (null != _RewardsGO)
        {
            _RewardsGO.SetActive(false);
        }

        //Match View

        mData = allData[mIndex]._Data;

        // Same date format as the event view.
        int matchDate = allData[mIndex]._Data.GetMatchDateTimeObject().Day;
        string matchMonth = allData[mIndex]._Data.GetMatchDateTimeObject().ToString("MMM");
        int matchYear = allData[mIndex]._Data.GetMatchDateTimeObject().Year;

        StringBuilder DateText = new StringBuilder();
        DateText.Append(matchDate);
        DateText.Append(" ");
        DateText.Append(matchMonth);
        DateText.Append(",");
        DateText.Append(matchYear);

        _Date.text = DateText.ToString();

        // Team, match and venue names are localisation terms; GetOrAddComponent adds the Localize
        // component on first use so it resolves them into the current language.
        TeamDataContainer tdmcUser = staticData.GetTeamInfo(mData._PlayerTeamId, GameMode.LEGEND);
        TeamDataContainer tdmcOpp = staticData.GetTeamInfo(mData._OpponentTeamId, GameMode.LEGEND);

		_TextTeamName.gameObject.GetOrAddComponent<Localize>().Term = tdmcUser._DisplayName;
        _TextOppoTeamName.gameObject.GetOrAddComponent<Localize>().Term = tdmcOpp._DisplayName;
        _MatchName.gameObject.GetOrAddComponent<Localize>().Term = mData._MatchNameShort;
        _MatchLocation.gameObject.GetOrAddComponent<Localize>().Term = mData._StadiumLocationDisplay;

        // The target text is the target score followed by the balls to play in brackets, e.g. 45
        // and 30 give "45(30)".
        dateText.Append(mData._TargetScore);
        dateText.Append('(');
        dateText.Append(mData._BallsToPlay);
        dateText.Append(')');
        _TargetValue.text = dateText.ToString();

        SetPlayButton(lLastModeSet, lLastModeSetItem);


        return false;
    }

    /// <summary>
    /// Coin reward for the zero-based aMatchId. A replay pays _PRofGrindCurrency_Replay percent of
    /// the full reward with integer division, e.g. 250 coins at 40 gives 250*40/100 = 100, and 25
    /// at 30 gives 750/100 = 7.
    /// </summary>
    private int RewardValue(int aMatchId)
    {
        var lIsReplay = ProfileManager.Instance.CheckReplayMatch(aMatchId);
        if (lIsReplay)
        {
            return (StaticGameData.Instance.GetLegendaryMatchInfo(aMatchId)._RewardGrindCurrency * StaticGameData.Instance.pGlobalDataInstance._PRofGrindCurrency_Replay) / 100;
        }
        else
        {
            return StaticGameData.Instance.GetLegendaryMatchInfo(aMatchId)._RewardGrindCurrency;
        }
    }

    /// <summary>
    /// Builds a preview of the event description from the term's first language entry, not the
    /// current language: at most its first five space-separated words, each followed by a space,
    /// then "....". "One two three" gives "One two three ....", and a seven-word text keeps five.
    /// The string is split once for the count and again for each kept word.
    /// </summary>
    string SetEventText()
    {

        var lTermData = I2.Loc.LocalizationManager.GetTermData(mEData.pEventDesc);
        string lTranslation;
        var lStringBuilder = new StringBuilder();
        lTranslation = lTermData.Languages[0];
        var lCount = lTranslation.Split(new char[] { ' ' }).Length;

        for (int i = 0; i < 5; i++)
        {
            if (lCount > i)
            {
                lStringBuilder.Append(lTranslation.Split(new char[] { ' ' })[i]);
                lStringBuilder.Append(" ");
            }
        }

        lStringBuilder.Append("....");
        return lStringBuilder.ToString();
    }

    /// <summary>
    /// Switches the match name's parent off and on again with 0.05 s realtime waits, so the toggle
    /// still happens while Time.timeScale is 0.
    /// </summary>
    IEnumerator ShowVenue()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        _MatchName.transform.parent.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.05f);
        _MatchName.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks the match button state from the last unlocked position against this item's set and
    /// item. Checks run in order: a saved unfinished match on this item shows Continue; the first
    /// item of the set right after a fully reached set shows needs-level when that set's last entry
    /// is not a match or was won, else locked; any later item is locked; the current item shows
    /// Play or Replay from its win flag; earlier items show Replay.
    /// </summary>
    public void SetPlayButton(int aLastModeSet, int aLastModeSetItem)
    {
        _IsNeedsLevelState = false;
        // Content ids are one-based, so 1 is subtracted to index the win array and the match
        // table.
        var lMatchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetContentIdArray()[_SetItemIndex]._Id - 1;
        _RewardsValue.text = RewardValue(lMatchId).ToString();

        //check wheter win or not
        byte[] lLegendaryModeProgressionDataWin = ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin;
        // The saved unfinished match is stored as "set_item"; an ordinal compare with this item's
        // key decides the Continue branch before any unlock check.
        string lLastSavedLegendaryMatchID = PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty);
        int lComparisionResult = string.CompareOrdinal(lLastSavedLegendaryMatchID, GetKeyFromPrefsForLegendaryProgression(_SetIndex, _SetItemIndex));
        if (lComparisionResult == 0)
        {
            _ButtonTextContinue.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONTINUE.ToString();
            _ButtonTextPlay.gameObject.SetActive(true);
            _ButtonTextRequiredNextLevel.gameObject.SetActive(false);
            _ButtonTextContinue.gameObject.SetActive(true);
            _ButtonTextPlay.gameObject.SetActive(false);
            _Energy.SetActive(false);
            // The timeline is told which item holds the unfinished match; mUiLegendaryTimeline
            // must already be set here.
            mUiLegendaryTimeline.SetCurrentPlayingItem(this);
        }
        else if (aLastModeSet < _SetIndex && aLastModeSetItem == StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray().Count - 1)
        {
            //check for specific match complete
            if (_SetItemIndex == 0 && _SetIndex - 1 == aLastModeSet)
            {
                if (aLastModeSetItem >= StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray().Count - 1)
                {

                    // Prefix 'M' marks a match entry; a final entry of another kind counts as
                    // done.
                    if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray()[aLastModeSetItem]._Prefix == 'M')
                    {
                        var lLMatchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray()[aLastModeSetItem]._Id - 1;

                        if (lLegendaryModeProgressionDataWin[lLMatchId] == 1)
                        {
                            PlayNeedsLevelState();
                        }
                        else
                        {
                            PlayLockState();
                        }
                    }
                    else
                    {
                        PlayNeedsLevelState();
                    }

                }
                else
                {
                    PlayLockState();
                }
            }
            else
            {
                PlayLockState();
            }
        }
        else if (aLastModeSet < _SetIndex || (aLastModeSet == _SetIndex && aLastModeSetItem < _SetItemIndex))
        {
            PlayLockState();
        }
        else if (aLastModeSet == _SetIndex && aLastModeSetItem == _SetItemIndex)
        {
            //current match
            if (lLegendaryModeProgressionDataWin[lMatchId] == 1)
            {
                _ButtonTextPlay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REPLAY.ToString();
                _ButtonTextRequiredNextLevel.gameObject.SetActive(false);
                _ButtonTextContinue.gameObject.SetActive(false);
                _ButtonTextPlay.gameObject.SetActive(true);
            }
            else
            {
                _ButtonTextPlay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_PLAY.ToString();
                _ButtonTextPlay.gameObject.SetActive(true);
                _ButtonTextRequiredNextLevel.gameObject.SetActive(false);
                _ButtonTextContinue.gameObject.SetActive(false);
            }
        }
        else
        {
            _ButtonTextPlay.gameObject.SetActive(true);
            _ButtonTextPlay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REPLAY.ToString();
            _ButtonTextRequiredNextLevel.gameObject.SetActive(false);
            _ButtonTextContinue.gameObject.SetActive(false);
            _ButtonTextPlay.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Locked look: sets _IsLock so OnPlay shows the locked popup, shows the Locked label, hides
    /// the other labels and the energy icon, and greys the card parts reached by child position.
    /// </summary>
    void PlayLockState()
    {
        _IsLock = true;
        _ButtonTextPlay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOCKED.ToString();
        _ButtonTextRequiredNextLevel.gameObject.SetActive(false);
        _ButtonTextContinue.gameObject.SetActive(false);
        _Energy.SetActive(false);
	  _MatchGO.transform.GetChild(0).GetChild(0).GetComponent<Image>().color =  _LockedMatchColor;
	  _MatchGO.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = _LockedMatchColor;
	  _MatchGO.transform.GetChild(1).GetChild(4).GetComponent<Text>().color =  _LockedMatchColor;

	  
    }

    /// <summary>
    /// Restores the defaults the state methods change, because Setup calls this on an object that
    /// may already show another entry. It touches _MatchGO, _EventGO, _ButtonReward and _ClaimBadge
    /// directly, so those references must be assigned for every item type.
    /// </summary>
    void ResetState()
    {

        _ButtonReward.gameObject.SetActive(false);
        _ButtonTextPlay.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOCKED.ToString();
        _ButtonTextPlay.gameObject.SetActive(true);
        _ButtonTextRequiredNextLevel.gameObject.SetActive(true);
        _ButtonTextContinue.gameObject.SetActive(true);
        
        _MatchGO.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = _ColorYellow;

        _MatchGO.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = _UnlockedMatchColor;
        _MatchGO.transform.GetChild(1).GetChild(4).GetComponent<Text>().color = _UnlockedMatchColor;
        _EventButton.interactable = true;
        _EventGO.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = Color.white;
        _EventGO.transform.GetChild(2).GetChild(0).GetComponent<Text>().color = Color.white;

        _GodRways.SetActive(false);
        _ClaimBadge.SetActive(false);
    }
    /// <summary>
    /// Releases the reward countdown's timer ids when the item is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (mRewardTimer != null)
        {
            mRewardTimer.ClearTimerIds();
        }
    }

    /// <summary>
    /// Locked state that asks for the next level: the label shows the one-based set number, e.g.
    /// _SetIndex 3 shows 4, next to the needs-player text, and the card is greyed as in
    /// PlayLockState. _IsNeedsLevelState marks it apart from a plain lock.
    /// </summary>
    void PlayNeedsLevelState()
    {
        _IsLock = true;
        _IsNeedsLevelState = true;
        _TextLevelNum.text = "" + (_SetIndex + 1);
        _LLevel.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LVL.ToString();
        _ButtonTextRequiredNextLevel.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NEEDS_PLAYER.ToString();
        _ButtonTextRequiredNextLevel.gameObject.SetActive(true);
        _ButtonTextPlay.gameObject.SetActive(false);
        _ButtonTextContinue.gameObject.SetActive(false);
        _Energy.SetActive(false);

	  _MatchGO.transform.GetChild(0).GetChild(0).GetComponent<Image>().color =  _LockedMatchColor;
	  _MatchGO.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = _LockedMatchColor;
	  _MatchGO.transform.GetChild(1).GetChild(4).GetComponent<Text>().color =  _LockedMatchColor;
	  
    }
    /// <summary>
    /// Sweeps the play highlight: tweens it to local x 300 over 1.5 s, then after a 1 s delay jumps
    /// it to -300 in zero time and calls itself again. The loop ends when the effect object is
    /// inactive at that point, or at once for a locked item, which also hides the effect.
    /// </summary>
    public void StartPlayEffect()
    {
        if (_IsLock)
        {
            _EffectPlay.SetActive(false);
            return;
        }


        LeanTween.moveLocalX(_EffectPlay, 300f, 1.5f).setOnComplete(() =>
        {
            LeanTween.moveLocalX(_EffectPlay, -300f, 0f).setDelay(1).setOnComplete(() =>
            {
                if (_EffectPlay.activeSelf)
                {
                    StartPlayEffect();
                }
            });
        });
    }
    /// <summary>
    /// Event info stays locked while the event lies beyond the last unlocked position: any later
    /// set, or a later item in the same set. Otherwise the button reads Know More and can be
    /// pressed.
    /// </summary>
    void SetEButton(int aLastModeSet, int aLastModeSetItem)
    {
        if (aLastModeSet < _SetIndex)
        {
            _EButtonText.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOCKED.ToString();
            _EventButton.interactable = false;
            _EventGO.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = _LockedEventColor;
            _EventGO.transform.GetChild(2).GetChild(0).GetComponent<Text>().color = _LockedEventColor;
        }
        else if (aLastModeSet == _SetIndex && aLastModeSetItem < _SetItemIndex)
        {
            _EButtonText.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOCKED.ToString();
            _EventButton.interactable = false;
            _EventGO.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = _LockedEventColor;
            _EventGO.transform.GetChild(2).GetChild(0).GetComponent<Text>().color = _LockedEventColor;
        }
        else
        {
            _EButtonText.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_KNOW_MORE.ToString();
            _EventButton.interactable = true;
        }
    }

    /// <summary>
    /// Timer callback: any value of 1 or more asks the profile to update this set's reward state
    /// and hides the countdown text; lower values change nothing.
    /// </summary>
    void OnRewardTimerValueChanged(int aVal)
    {

        if (aVal >= 1)
        {
            ProfileManager.Instance.UpdateLegendaryModeSetReward(_SetIndex);
            _TextRewardTimer.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// The set reward state is stored per set: 1 means the set is finished and its reward timer
    /// runs, 2 that the time is up (the timer text is hidden), 3 that it is claimed. A finished set
    /// whose state is still 0 unlocks its reward with the unlock animation.
    /// </summary>
    void SetRewardButton(int aLastModeSet, int aLastModeSetItem, int itemCount)
    {

        // Starts locked with the lock icon shown and the animator stopped; the state checks below
        // unlock it.
        _IsLock = true;
        _RewardsAnimator.enabled = false;
        _RewardLock.SetActive(true);
        // One timer name per set, e.g. set 2 uses "RewardTimer_SetIndex2", so each set keeps its
        // own countdown.
        string rewardTimerName = "RewardTimer_SetIndex" + _SetIndex;
        long rewardTime = StaticGameData.Instance.pGlobalDataInstance._RewardTime;
        _ClaimBadge.SetActive(false);
        // Fills the reward type, amount and terms before the status methods pick an icon.
        RewardType();

        if (mUiLegendaryTimeline == null)
        {
            mUiLegendaryTimeline = GetComponentInParent<UiLegendaryTimeline>();
        }

        bTimer = ProfileManager.Instance.pUserData.pLegendaryModeSetReward;
        // The three checks are separate ifs on one stored value, so at most one of them matches
        // here.
        if (bTimer[_SetIndex] == 3)
        {
            _IsLock = false;
            mIsAnimatredSetReward = true;
            RewardPanelClaimedStatus();
        }
        if (bTimer[_SetIndex] == 2)
        {
            _IsLock = false;
            RewardPanelClaimStatus();
            _TextRewardTimer.gameObject.SetActive(false);
        }
        if (bTimer[_SetIndex] == 1)
        {
            _IsLock = false;
            RewardPanelClaimStatus();
        }
        // The set counts as finished when the player has moved past it, or stands on its last
        // item.
        if (aLastModeSet > _SetIndex || (aLastModeSet == _SetIndex && aLastModeSetItem >= (itemCount - 1)))
        {
            if (aLastModeSet == _SetIndex && aLastModeSetItem >= (itemCount - 1))
            {

                // Standing on the final item is not enough when it is a match: if that match has
                // not been won, the method returns and the reward keeps the look set above.
                if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray()[aLastModeSetItem]._Prefix == 'M')
                {
                    var lLMatchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(aLastModeSet).GetContentIdArray()[aLastModeSetItem]._Id - 1;
                    if (ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin[lLMatchId] != 1)
                    {
                        return;
                    }
                }
            }
            // The first time the set is seen finished, its state becomes 1, the profile is saved
            // and the timeline plays the unlock animation on the reward object. Because the next
            // check reads the same array, the countdown also starts in this call.
            if (bTimer[_SetIndex] == 0)
            {
                bTimer[_SetIndex] = 1;
                UserProfileDataContainer lUserData = ProfileManager.Instance.pUserData;
                lUserData.pLegendaryModeSetReward = bTimer;
                ProfileManager.Instance.SaveLegendaryProgressionData(false);
                _IsLock = false;
                mUiLegendaryTimeline.CallAnimation(this, _RewardsAnimator.gameObject);
            }
            if (bTimer[_SetIndex] == 1)
            {
                // The countdown is built under the per-set name, and OnRewardTimerValueChanged
                // reacts to its value.
                mRewardTimer = new TimedProperty();
                mRewardTimer.ValueChanged += OnRewardTimerValueChanged;
                mRewardTimer.Init(rewardTimerName, rewardTime);
            }
        }

    }

    void OnBecameInvisible()
    {

        Debug.Log("Became invisible... " + _Date);
    }

    void OnBecameVisible()
    {
        Debug.Log("Became visible... " + _Date);
    }


    public void UpdateItem()
    {
        if (mAllData == null)
        {
            return;
        }
    }

    public void PlayIncreaseAnim()
    {
        // Grows the item only near the centre: the distance between the item's position and half
        // the scroll rect's size must be under 300 units. Both triggers are reset first so a
        // pending resize cannot fire after the increase.
        float dist = Vector2.Distance(mRectTransform.position, new Vector2(_ScrollRect.sizeDelta.x / 2f, _ScrollRect.sizeDelta.y / 2f));
        if (dist < 300f)
        {
            _Anim.ResetTrigger(mAnimResize);
            _Anim.ResetTrigger(mAnimIncrease);
            _Anim.SetTrigger(mAnimIncrease);
        }
    }
    /// <summary>
    /// Same reset-then-set order, so only the resize trigger is left pending.
    /// </summary>
    public void PlayResizeAnim()
    {
        _Anim.ResetTrigger(mAnimIncrease);
        _Anim.ResetTrigger(mAnimResize);
        _Anim.SetTrigger(mAnimResize);
    }


    /// <summary>
    /// Tap feedback: scales the reward's parent to 1.4 and then 1.5 over 0.07 s each, and opens the
    /// reward popup only after the second tween ends.
    /// </summary>
    public void OnReward()
    {

        LeanTween.scale(_RewardsGO.transform.parent.gameObject, new Vector3(1.4f, 1.4f, 1f), 0.07f).setOnComplete(() =>
        {
            LeanTween.scale(_RewardsGO.transform.parent.gameObject, new Vector3(1.5f, 1.5f, 1f), 0.07f).setOnComplete(() =>
            {
                ShowReward();
            });
        });
    }

    /// <summary>
    /// Reads the stored state again on tap, since the timer may have changed it after Setup, and
    /// refreshes the reward fields. State 0 does nothing.
    /// </summary>
    void ShowReward()
    {

        bTimer = ProfileManager.Instance.pUserData.pLegendaryModeSetReward;
        RewardType();
        if (bTimer[_SetIndex] == 1)
        {
            // The timer runs: claim now (by an ad) or wait.
            ShowSetRewardPopup(true);
        }
        else if (bTimer[_SetIndex] == 2)
        {
            // Credited once here; the popup's claim plays it into the top bar.
            mUiLegendaryTimeline._RefUiHome._RefUiTopBar._IsScoreAnimationRunning = true;
            ProfileManager.Instance.ClaimLegendaryModeSetReward(_SetIndex);
            RewardPanelClaimedStatus();
            ShowSetRewardPopup(false);
        }
        else if (bTimer[_SetIndex] == 3)
        {
            ShowSetRewardPopup(false);
        }
    }

    /// <summary>
    /// The ad and wait buttons appear only while the timer runs; otherwise only the close button.
    /// Button results go to ResultPremiumSetRewardPopup.
    /// </summary>
    void ShowSetRewardPopup(bool aTimerRunning)
    {
        refSetRewardPopup = UiScreenManager.pInstance.ShowPopup("PfSetRewardPopup", new UiDialog.ButtonPress(ResultPremiumSetRewardPopup)) as SetRewardPopup;
        refSetRewardPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = mRewardTitle;
        refSetRewardPopup._LyouEarned.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YOU_EARNED.ToString();
        refSetRewardPopup._TextName.gameObject.GetOrAddComponent<Localize>().Term = mRewardName;
        refSetRewardPopup._TextClaim.text = mRewardValue.ToString();
        refSetRewardPopup._ButtonAD.gameObject.SetActive(aTimerRunning);
        refSetRewardPopup._ButtonWait.gameObject.SetActive(aTimerRunning);
        refSetRewardPopup._ButtonClose.gameObject.SetActive(!aTimerRunning);
    }
    /// <summary>
    /// Chooses the set's reward by testing store item ids in a fixed order: coins, gems, energy,
    /// event tickets, RP, then the card id range. The first nonzero count wins, so a set with both
    /// coins and gems is treated as coins. If none matches, the fields keep their earlier values.
    /// </summary>
    void RewardType()
    {
        Debug.Log("<color=green><b>" + _SetIndex + "</b></color>");

        if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency) != 0)
        {

            mSetRewardType = SetRewardType.GRINDCURRENCY;

            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency);
            mRewardName = LocalizationKey.KEY_COINS.ToString();
            mRewardTitle = LocalizationKey.KEY_REWARD_COIN_POPUP_TITLE.ToString();
            mRewardType = "Currency";
        }
        else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency) != 0)
        {

            mSetRewardType = SetRewardType.PREMIUMCURRENCY;

            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency);
            mRewardName = LocalizationKey.KEY_GEMS.ToString();
            mRewardTitle = LocalizationKey.KEY_REWARD_GEM_POPUP_TITLE.ToString();
            mRewardType = "Currency";
        }
        else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEnergy) != 0)
        {

            mSetRewardType = SetRewardType.ENERGY;

            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEnergy);
            mRewardName = LocalizationKey.KEY_ENERGY_FULL.ToString();
            mRewardTitle = LocalizationKey.KEY_REWARD_ENERGY_POPUP_TITLE.ToString();
            mRewardType = "Energy";
        }
        else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket) != 0)
        {

            mSetRewardType = SetRewardType.INVENTORY_ITEM;

            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
            mRewardName = LocalizationKey.KEY_EVENT_TICKETS.ToString();
            mRewardTitle = LocalizationKey.KEY_REWARD_EVENTTICKET_POPUP_TITLE.ToString();
            mRewardType = "Currency";
        }
        else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForRP) != 0)
        {

            mSetRewardType = SetRewardType.RP;

            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForRP);
            mRewardName = LocalizationKey.KEY_REPUTATION_POINT.ToString();
            mRewardTitle = LocalizationKey.KEY_REWARD_RP_POPUP_TITLE.ToString();
            mRewardType = "RP";
        }
        else if (StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardItemCnt(StaticGameData.Instance.pGlobalDataInstance._StoreItemCardIdRangeFrom, StaticGameData.Instance.pGlobalDataInstance._StoreItemCardRangeTo) != 0)
        {

            mSetRewardType = SetRewardType.CARD;

            mRewardTitle = LocalizationKey.KEY_REWARD_CARD_POPUP_TITLE.ToString();
            mRewardName = LocalizationKey.KEY_PLAYER_CARDS.ToString();
            // For cards the value is the first rewarded cricketer's id, not a count.
            mRewardValue = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(_SetIndex).GetRewardedCricketerList()[0];
            mRewardType = "CARD";
        }
    }
    void SetRewardPopupLocalize()
    {

    }

    /// <summary>
    /// Claimable look: button pressable, header and icon shown, green Tap to Claim text, lock
    /// hidden and claim badge shown.
    /// </summary>
    public void RewardPanelClaimStatus()
    {
        _ButtonReward.interactable = true;
        _HeaderPanel.SetActive(true);
        SetRewardIcon();
        _TextRewardName.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REWARD.ToString();
        _TextRewardClaim.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_TAP_TO_CLAIM.ToString();
        _TextRewardClaim.color = _ColorGreen;
        _BottomPanel.SetActive(true);
        _RewardLock.SetActive(false);
        _TextRewardClaim.gameObject.SetActive(true);
        _ClaimBadge.SetActive(true);

    }

    /// <summary>
    /// Claimed look: yellow Claimed text, the bottom panel's background image disabled, and the
    /// countdown and badge hidden.
    /// </summary>
    void RewardPanelClaimedStatus()
    {
        _ButtonReward.interactable = true;
        _HeaderPanel.SetActive(true);
        SetRewardIcon();
        _TextRewardName.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_REWARD.ToString();
        _TextRewardClaim.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CLAIMED.ToString();
        _TextRewardClaim.color = _ColorYellow;
        _BottomPanel.SetActive(true);
        _BottomPanel.GetComponent<Image>().enabled = false;
        _TextRewardClaim.color = _ColorYellow;
        _TextRewardTimer.gameObject.SetActive(false);
        _RewardLock.SetActive(false);
        _TextRewardClaim.gameObject.SetActive(true);
        _ClaimBadge.SetActive(false);

    }

    /// <summary>
    /// Hides all six reward panels, then shows the one for mSetRewardType; a type with no case
    /// leaves all hidden while the effect stays on.
    /// </summary>
    void SetRewardIcon()
    {
        _RewardPanelCard.SetActive(false);
        _RewardPanelCoin.SetActive(false);
        _RewardPanelGem.SetActive(false);
        _RewardPanelEventTicket.SetActive(false);
        _RewardPanelEnergy.SetActive(false);
        _RewardPanelRP.SetActive(false);
        _RewardEffect.SetActive(true);
        switch (mSetRewardType)
        {
            case SetRewardType.CARD:
                _RewardPanelCard.SetActive(true);
                break;
            case SetRewardType.GRINDCURRENCY:
                _RewardPanelCoin.SetActive(true);
                break;
            case SetRewardType.PREMIUMCURRENCY:
                _RewardPanelGem.SetActive(true);
                break;
            case SetRewardType.INVENTORY_ITEM:
                _RewardPanelEventTicket.SetActive(true);
                break;
            case SetRewardType.ENERGY:
                _RewardPanelEnergy.SetActive(true);
                break;
            case SetRewardType.RP:
                _RewardPanelRP.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Locked items only get the lock sound and popup; others get a click sound and the same scale
    /// bounce before Play.
    /// </summary>
    public void OnPlay()
    {
        if (_IsLock)
        {
            CallUnlockedMatchPopup();

            return;
        }

        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK);
        LeanTween.scale(_MatchGO.transform.parent.gameObject, new Vector3(1.4f, 1.4f, 1f), 0.07f).setOnComplete(() =>
        {
            LeanTween.scale(_MatchGO.transform.parent.gameObject, new Vector3(1.5f, 1.5f, 1f), 0.07f).setOnComplete(() =>
            {
                Play();
            });
        });
    }

    /// <summary>
    /// An unfinished match saved on another item comes first: the resume popup opens and no match
    /// starts. Otherwise LoadGamebyEnergy starts unless one is already running.
    /// </summary>
    private void Play()
    {
        if (PlayerPrefsPlus.HasKey("KEY_LAST_SAVED_LEGEND_MATCH_ID"))
        {
            int lComparisionResult = string.CompareOrdinal(PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty), GetKeyFromPrefsForLegendaryProgression(_SetIndex, _SetItemIndex));
            if (lComparisionResult != 0)
            {

                refResumeMatchPopup = UiScreenManager.pInstance.ShowPopup("PfResumeMatchPopup", new UiDialog.ButtonPress(ResultResumeMatchPopup)) as ResumeMatchPopup;
                refResumeMatchPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_INCOMPLETE_MATCH_POPUP_TITLE.ToString();

                refResumeMatchPopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FORFEIT.ToString();
                refResumeMatchPopup._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_RESUME.ToString();

                // The saved key splits into set and item, e.g. "2_4" gives set 2 and item 4; both
                // parts go through int.Parse, so a malformed key throws here.
                string[] lData = PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty).Split('_');

                int lMatchId = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(int.Parse(lData[0])).GetContentIdArray()[int.Parse(lData[1])]._Id - 1;

                InitScoreCardForMatch(int.Parse(lData[0]), int.Parse(lData[1]));
                // Runs value for the penalty: start score plus target minus the runs on the
                // rebuilt scorecard, e.g. start 100, target 40 and 120 runs give 20.
                int lRunsScored = mMatchData._MatchStartScore + mMatchData._TargetScore - (int)mScoreCard.pScore.Run;
                mLoseRP = ProfileManager.Instance.CountLoseRp(lMatchId, lRunsScored);
                // The penalty is shown with a leading minus sign.
                refResumeMatchPopup._TextRP.text = "-" + mLoseRP.ToString();
                refResumeMatchPopup.SetTemaName(lMatchId);//get user team logo
                return;
            }
        }

        if (mLoadGameByEnergyFlag)
        {
            return;
        }

        StartCoroutine(LoadGamebyEnergy());

    }

    /// <summary>
    /// Waits until the cut-scene data is loaded. Continuing this item's own saved match skips the
    /// delay and the energy charge; a new match waits 0.3 s and must pay mEnergyNeed. On success
    /// the profile is pointed at this set and item in legend mode, its match data is looked up, and
    /// the ballphysics scene replaces the current one.
    /// </summary>
    IEnumerator LoadGamebyEnergy()
    {
        mLoadGameByEnergyFlag = true;
        // WaitUntil checks once per frame until the cut-scene data exists.
        yield return new WaitUntil(() => StaticGameData.Instance.pCutSceneDBRef != null);
        if (string.CompareOrdinal(PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty), GetKeyFromPrefsForLegendaryProgression(_SetIndex, _SetItemIndex)) == 0)
        {
            yield return new WaitForSeconds(0f);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            // A new match costs its energy; short of it, the no-energy popup offers a refill.
            if (!ProfileManager.Instance.ConsumeEnergy(mEnergyNeed))
            {
                // The flag is cleared so a later tap can try again after a refill.
                mLoadGameByEnergyFlag = false;
                refNoEnergyPopup = UiScreenManager.pInstance.ShowPopup("PfNoEnergyPopup", new UiDialog.ButtonPress(ResultNoEnergyPopup), true, true) as NoEnergyPopup;
                refNoEnergyPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_TITLE.ToString();
                refNoEnergyPopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NOENERGY_POPUP_INFO.ToString();
                refNoEnergyPopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_WATCH_AD.ToString();
                refNoEnergyPopup._TextButton[1].text = mPremiumCurrencyNeedToBuyFullEnergy.ToString();
                yield break;
            }
        }
        ProfileManager.Instance.SetIndex(_SetIndex, _SetItemIndex);
        ProfileManager.Instance.SetCurrGameMode(GameMode.LEGEND);
        // The match data is read back through the profile's current set and item indices, after
        // SetIndex has been given this item's.
        ProfileManager.Instance.SetCurrPlayingMatchData(StaticGameData.Instance.GetLegendaryMatchInfo(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet, ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem));

        MainContoller.pInstance._ShowLoadingTips = true;
        MainContoller.pInstance.SwitchScene("ballphysics", LoadSceneMode.Single);
    }

    /// <summary>
    /// Key format shared with the saved-match pref: set index, underscore, item index, e.g. (2, 4)
    /// gives "2_4". The '_' is appended as a character because the left side is already a string.
    /// </summary>
    public string GetKeyFromPrefsForLegendaryProgression(int aSetIndex, int aItemIndex)
    {
        return string.Empty + aSetIndex + '_' + aItemIndex;
    }

    /// <summary>
    /// The title joins first-language translations of both team names and the short match name with
    /// the date as "Team vs Opponent, Match, day Mon,year"; the body is a localised term.
    /// _LegendaryMatchID is one-based, hence the -1.
    /// </summary>
    public void OnMatchInfo()
    {
        refMatchInfoPopup = UiScreenManager.pInstance.ShowPopup("PfMatchInfoPopup", new UiDialog.ButtonPress(ResultMatchPopup));

        StringBuilder title = new StringBuilder();
        TeamDataContainer tdcU = StaticGameData.Instance.GetTeamInfo(StaticGameData.Instance.GetLegendaryMatchInfo(mData._LegendaryMatchID - 1)._PlayerTeamId, GameMode.LEGEND);
        TeamDataContainer tdcO = StaticGameData.Instance.GetTeamInfo(StaticGameData.Instance.GetLegendaryMatchInfo(mData._LegendaryMatchID - 1)._OpponentTeamId, GameMode.LEGEND);
        var lTermDataTeamName = I2.Loc.LocalizationManager.GetTermData(tdcU._DisplayName);
        string lTeamName = lTermDataTeamName.Languages[0];
        var lTermDataOppoTeamName = I2.Loc.LocalizationManager.GetTermData(tdcO._DisplayName);
        string lOppoTeamName = lTermDataOppoTeamName.Languages[0];

        var lTermDataMatchName = I2.Loc.LocalizationManager.GetTermData(mData._MatchNameShort);
        string lMatchName = lTermDataMatchName.Languages[0];

        int matchDate = mData.GetMatchDateTimeObject().Day;
        string matchMonth = mData.GetMatchDateTimeObject().ToString("MMM");
        int matchYear = mData.GetMatchDateTimeObject().Year;

        title.Append(lTeamName);
        title.Append(" ");
        title.Append("vs");
        title.Append(" ");
        title.Append(lOppoTeamName);
        title.Append(",");
        title.Append(" ");
        title.Append(lMatchName);
        title.Append(",");
        title.Append(" ");
        title.Append(matchDate);
        title.Append(" ");
        title.Append(matchMonth);
        title.Append(",");
        title.Append(matchYear);

        refMatchInfoPopup._TextTitle.text = title.ToString();
        refMatchInfoPopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = mData._Description;
    }

    /// <summary>
    /// Same scale bounce as the other cards, then the event popup.
    /// </summary>
    public void OnEventInfo()
    {
        LeanTween.scale(_EventGO.transform.parent.gameObject, new Vector3(1.4f, 1.4f, 1f), 0.07f).setOnComplete(() =>
        {
            LeanTween.scale(_EventGO.transform.parent.gameObject, new Vector3(1.5f, 1.5f, 1f), 0.07f).setOnComplete(() =>
            {
                ShowEventInfo();
            });
        });

    }
    /// <summary>
    /// Reuses the match info prefab and its result handler; both texts are localisation terms.
    /// </summary>
    void ShowEventInfo()
    {
        refMatchInfoPopup = UiScreenManager.pInstance.ShowPopup("PfMatchInfoPopup", new UiDialog.ButtonPress(ResultMatchPopup));
        refMatchInfoPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = mEData.pEventName;
        refMatchInfoPopup._TextBody.gameObject.GetOrAddComponent<Localize>().Term = mEData.pEventDesc;
    }

    /// <summary>
    /// Result 3 closes at once; 1 (forfeit) and 2 (resume) make the popup non-interactable and wait
    /// for the UI animation to complete, so a second tap cannot queue another action.
    /// </summary>
    void ResultResumeMatchPopup(int aResult)
    {
        if (aResult == 3)
        {
            refResumeMatchPopup.Hide();
        }
        else if (aResult == 1)
        {
            refResumeMatchPopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ForFietResumeMatchPopup);
        }
        else if (aResult == 2)
        {
            refResumeMatchPopup._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ResumeResumeMatchPopup);
        }
    }

    /// <summary>
    /// Each completion handler unregisters first so it runs once, then makes the popup interactable
    /// again; this one opens a Yes/No confirmation.
    /// </summary>
    void ForFietResumeMatchPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refResumeMatchPopup._CanvasGroup.interactable = true;
        refForfeit = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", new UiDialog.ButtonPress(ResultForfietPopup));
        refForfeit._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FORFEIT_POPUP_TITLE.ToString();
        refForfeit._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_FORFEIT_POPUP_INFO.ToString();
        refForfeit._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YES.ToString();
        refForfeit._TextButton[1].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO.ToString();
    }

    /// <summary>
    /// Parses the saved key again from prefs and has the timeline select that set and item.
    /// </summary>
    void ResumeResumeMatchPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refResumeMatchPopup._CanvasGroup.interactable = true;
        refResumeMatchPopup.Hide();
        string[] lData = PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty).Split('_');
        if (null == mUiLegendaryTimeline)
        {
            mUiLegendaryTimeline = GameObject.FindObjectOfType<UiLegendaryTimeline>();
        }

        mUiLegendaryTimeline.SetSelectedItem(int.Parse(lData[0]), int.Parse(lData[1]));
    }

    /// <summary>
    /// Here result 3 is Yes and 4 is No.
    /// </summary>
    void ResultForfietPopup(int aResult)
    {

        if (aResult == 3)
        {
            refForfeit._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(YesForfietPopup);
        }
        else if (aResult == 4)
        {
            refForfeit._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(NoForfietPopup);
        }
    }

    /// <summary>
    /// Hides both popups, then charges the penalty.
    /// </summary>
    void YesForfietPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refForfeit._CanvasGroup.interactable = true;
        refForfeit.Hide(false);
        refResumeMatchPopup.Hide(false);
        DebitRPOnServer();
    }

    /// <summary>
    /// Subtracts mLoseRP from reputation through the profile with a sync tag, then records the loss
    /// at once without waiting for any sync result.
    /// </summary>
    void DebitRPOnServer()
    {

        ProfileManager.Instance.AddReputationPoint(-mLoseRP, null, true, "TAG_SYNC_POINT_PROFILE_SCORE_SYNC");
        DebitedRP();

    }
    /// <summary>
    /// Plays the forfeit sound only on success; the loss is recorded either way.
    /// </summary>
    void OnSyncCompleted(bool aSuccess)
    {
        if (aSuccess)
        {
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.FORFEIT_MATCH);
        }
        DebitedRP();
    }

    /// <summary>
    /// The saved key is parsed before it is deleted, since any later read returns an empty string.
    /// LoseRp rebuilds the scorecard and records a loss, the penalty resets to 0, both saved-match
    /// prefs are removed, the timeline refreshes that item's button, and the result popup follows
    /// after 0.4 s.
    /// </summary>
    void DebitedRP()
    {
        string[] lData = PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty).Split('_');
        LoseRp(int.Parse(lData[0]), int.Parse(lData[1]));
        mLoseRP = 0;
        PlayerPrefsPlus.DeleteKey("KEY_LAST_SAVED_LEGEND_MATCH_ID");
        PlayerPrefsPlus.DeleteKey("KEY_LAST_SAVED_LEGEND_MATCH_DATA");
        mUiLegendaryTimeline.SetPlayButtonOnMatchItem(int.Parse(lData[0]), int.Parse(lData[1]));
        StartCoroutine(CallContinuePopup());
    }

    IEnumerator CallContinuePopup()
    {
        yield return new WaitForSeconds(0.4f);
        refContinue = UiScreenManager.pInstance.ShowPopup("PfLoseRpPopup", new UiDialog.ButtonPress(ResultContinuePopup)) as LoseRpPopup;
        refContinue._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOSERP_POPUP_TITLE.ToString();
        refContinue._TextBody.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_LOSERP_POPUP_INFO.ToString();
        refContinue._LYouLost.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_YOU_LOST_RPPOPUP.ToString();
        refContinue._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CONTINUE.ToString();
        // The RP shown is the profile's current result RP, not mLoseRP.
        refContinue._TextRP.text = ProfileManager.Instance.pUserData.pCurrentReultRP.ToString();
    }

    void NoForfietPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refForfeit._CanvasGroup.interactable = true;
        refForfeit.Hide();
    }

    /// <summary>
    /// Only result 3 closes this popup, after the UI animation completes.
    /// </summary>
    void ResultContinuePopup(int aResult)
    {

        if (aResult == 3)
        {
            refContinue._CanvasGroup.interactable = false;
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(CloseContinuePopup);
        }
    }

    void CloseContinuePopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refContinue._CanvasGroup.interactable = true;
        refContinue.Hide();

    }

    /// <summary>
    /// Shared by the match and event info popups; button 1 closes.
    /// </summary>
    void ResultMatchPopup(int aResult)
    {
        if (aResult == 1)
        {
            refMatchInfoPopup.Hide();
        }
    }

    /// <summary>
    /// These two pause and resume all sounds through SoundManager.
    /// </summary>
    void PauseMusicSuperSonic()
    {
        SoundManager.Instance.PauseAllAudio();
    }

    void ResumeMusicSuperSonic()
    {
        SoundManager.Instance.ResumeAllAudio();
    }

    /// <summary>
    /// Result 3 closes. The top-bar animation plays only if it has not run for this item and the
    /// stored state reads 3 (claimed); it passes false so the rate-us check follows the animation.
    /// Otherwise the rate-us check runs now. Results 1 (ad) and 2 (wait) act after the UI animation
    /// completes.
    /// </summary>
    void ResultPremiumSetRewardPopup(int aResult)
    {
        if (aResult == 3)
        {
            refSetRewardPopup.Hide();
            if (!mIsAnimatredSetReward && ProfileManager.Instance.pUserData.pLegendaryModeSetReward[_SetIndex] == 3)
            {
                StartCoroutine(OnSetRewardAnimation(mSetRewardType, mRewardValue, false));
            }
            else
            {
                ShowRateUSPopup();
            }
        }
        if (aResult == 1)
        {
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(byAdPremiumSetRewardPopup);
        }
        if (aResult == 2)
        {
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WaitPremiumSetRewardPopup);
        }
    }

    /// <summary>
    /// Waiting just closes the popup; the countdown is left as it is.
    /// </summary>
    void WaitPremiumSetRewardPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        refSetRewardPopup.Hide();
    }

    /// <summary>
    /// Shows the no-internet popup unless reachability is verified or still pending.
    /// </summary>
    void byAdPremiumSetRewardPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified &&
         InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.PendingVerification)
        {
            ShowNoInternetPopup();
        }
        else
        {
            // Ads are not served in this build: none is available.
            ShowNoAdsPopupiOS();
        }
    }

    /// <summary>
    /// Result 3 closes, 1 asks for an ad, 2 buys a full refill with premium currency.
    /// </summary>
    void ResultNoEnergyPopup(int aResult)
    {
        if (aResult == 3)
        {
            refNoEnergyPopup.Hide();
        }
        else if (aResult == 1)
        {
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(WatchAdNoEnergyPopup);
        }
        else if (aResult == 2)
        {
            UiAnimationManager.Instance.RegisterAnimationCompleteEvent(ByGemNoEnergyPopup);
        }
    }

    void WatchAdNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified &&
         InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.PendingVerification)
        {
            ShowNoInternetPopup();
        }
        else
        {
            ShowNoAdsPopupiOS();
        }
    }
    /// <summary>
    /// Charges mPremiumCurrencyNeedToBuyFullEnergy; only on success does it add the maximum energy
    /// and close, so on failure the popup stays open.
    /// </summary>
    void ByGemNoEnergyPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
        if (ProfileManager.Instance.ConsumePremiumCurrency(mPremiumCurrencyNeedToBuyFullEnergy, false, true, null))
        {
            ProfileManager.Instance.AddEnergy(ProfileManager.Instance.GetMaxEnergy());
            refNoEnergyPopup.Hide();
        }
    }

    void ResultNoGemPopup(int aResult)
    {
    }

    void CloseNoGemPopup(GameObject g)
    {
        UiAnimationManager.Instance.UnRegisterAnimationCompleteEvent();
    }

    /// <summary>
    /// Rebuilds the saved match's scorecard: static match data for the set and item, user team
    /// batting and opponent bowling, and the score set to the match's starting balls, runs and
    /// wickets. Then the saved ball results are replayed through ResumeSavedMatch.
    /// </summary>
    void InitScoreCardForMatch(int aSetIndex, int aSetItemIndex)
    {
        mMatchData = StaticGameData.Instance.GetLegendaryMatchInfo(aSetIndex, aSetItemIndex);
        mBattingTeam = mMatchData.GetUserTeamInfo();
        mBowlingTeam = mMatchData.GetOppoTeamInfo();
        mBattingLineup = new BattingLineup(null, mBattingTeam);
        mBowlingLineup = new BowlingLineup(GameMode.LEGEND, mBowlingTeam);
        int year = mMatchData.GetMatchDateTimeObject().Year;
        mScoreCard = new ScoreCard(mBattingLineup, mBowlingLineup, GameMode.LEGEND);
        mScoreCard.pScore.Ball = mMatchData._BallsPlayed;
        mScoreCard.pScore.Run = mMatchData._MatchStartScore;
        mScoreCard.pScore.Wicket = mMatchData._WicketGone;
        // Before replay the lineup is advanced once per wicket already down, e.g. 2 wickets mark
        // two strikers out, so the replay starts with the right batsman.
        for (int i = 0; i < mScoreCard.pScore.Wicket; ++i)
        {
            mBattingLineup._BatsManOnStrike.IsOut = true;
            mBattingLineup.GetNextBatsman();
        }

        mScoreCard.ResumeSavedMatch(GameMode.LEGEND, FileManager.Instance.LoadData("KEY_LAST_SAVED_LEGEND_MATCH_DATA") as List<ScoreCard.BallResultData>);
    }

    /// <summary>
    /// Records the forfeited match as not won. The balls value is balls played plus balls to play
    /// minus the scorecard's ball count, e.g. 60 + 30 - 75 = 15, and the runs value uses the same
    /// form as in Play. Boundaries, sixes and runs come from the batsman on strike after the
    /// replay.
    /// </summary>
    void LoseRp(int aSetIndex, int aSetItemIndex)
    {
        InitScoreCardForMatch(aSetIndex, aSetItemIndex);
        int lBallsPlayed = mMatchData._BallsPlayed + mMatchData._BallsToPlay - mScoreCard.pScore.Ball;
        int lRunsScored = mMatchData._MatchStartScore + mMatchData._TargetScore - mScoreCard.pScore.Run;
        int lBoundaries = mScoreCard.pBattingLineup._BatsManOnStrike.Fours;
        int lSixes = mScoreCard.pBattingLineup._BatsManOnStrike.Sixs;

        int lRuns = mScoreCard.pBattingLineup._BatsManOnStrike.Run;

        ProfileManager.Instance.UpdateLegendaryModeProgression(aSetIndex, aSetItemIndex, false, 0, lBoundaries, lSixes, 0, 0, lRuns, lRunsScored, lBallsPlayed);
    }

    void FinishTimer()
    {
    }

    public void GiveAdsRewardToUser(string adNetworkName)
    {
        FinishTimer();
    }

    /// <summary>
    /// Clears the energy listener flag and schedules HideOnRewardRecieved by name after 0.5 s;
    /// Invoke finds the method by its string, so renaming it breaks the call without a compile
    /// error.
    /// </summary>
    public void GiveAdsEnergyRewardToUser(string adNetworkName)
    {
        UnityEngine.Debug.Log("GiveRewardToUserEnergyZapr");
        isZaprListenerAttachedForEnergy = false;

        Invoke("HideOnRewardRecieved", 0.5f);
    }

    void HideOnRewardRecieved()
    {
    }



    /// <summary>
    /// Plays the error sound, then fades the popup out and hides it.
    /// </summary>
    void ShowNoInternetPopup()
    {
        refNoInternetPopup = UiScreenManager.pInstance.ShowPopup("PfNotInternetPopup", new UiDialog.ButtonPress(ResultNoInternetPopup), false, false);

        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.INTERNET_ERROR);
        refNoInternetPopup._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_INTERNETPOPUP_TITLE.ToString();
        StartCoroutine(HideNoInternetPopup());
    }

    void ResultNoInternetPopup(int aResult)
    {
    }
    /// <summary>
    /// The fade and the wait both last 2 s, so Hide comes as the popup reaches full transparency.
    /// </summary>
    IEnumerator HideNoInternetPopup()
    {
        LeanTween.alphaCanvas(refNoInternetPopup._CanvasGroup, 0f, 2);

        yield return new WaitForSeconds(2f);
        refNoInternetPopup.Hide();

    }
    /// <summary>
    /// Same timed fade-and-hide as the no-internet popup, with the no-ads text.
    /// </summary>
    void ShowNoAdsPopupiOS()
    {
        refNoAdsPopupiOS = UiScreenManager.pInstance.ShowPopup("PfNotAdsPopupiOS", new UiDialog.ButtonPress(ResultNoAdsPopupiOS), false, true);

        refNoAdsPopupiOS._TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_NO_ADS_AVAILABLE.ToString();
        StartCoroutine(HideNoAdsPopupiOS());
    }

    void ResultNoAdsPopupiOS(int aResult)
    {
    }
    IEnumerator HideNoAdsPopupiOS()
    {
        LeanTween.alphaCanvas(refNoAdsPopupiOS._CanvasGroup, 0f, 2);

        yield return new WaitForSeconds(2f);
        refNoAdsPopupiOS.Hide();
    }

    /// <summary>
    /// Waits aWait seconds (1 s from AnimationCompeleted), destroys the clone, and runs the rate-us
    /// check only when no popup was asked for.
    /// </summary>
    IEnumerator RewardGotAnimationComplete(float aWait)
    {
        Debug.LogError("RewardGot");
        yield return new WaitForSeconds(aWait);
        Object.Destroy(mImageIntractableClone);
        if (!mShowRewardPopup)
        {
            ShowRateUSPopup();
            yield break;
        }
    }

    /// <summary>
    /// Marks the reward as animated, flags the top bar as busy and subscribes to its completion
    /// before starting. The value goes into the slot for its type: second for RP, third coins,
    /// fourth gems, fifth event tickets, sixth energy, seventh cards, with 0 in the others. The
    /// zero-second wait yields a frame first.
    /// </summary>
    IEnumerator OnSetRewardAnimation(SetRewardType aSetRewardType, int? otherValue = null, bool aShowPopup = true)
    {
        mIsAnimatredSetReward = true;
        mShowRewardPopup = aShowPopup;
        UiTopBar lTopBar = mUiLegendaryTimeline._RefUiHome._RefUiTopBar;
        lTopBar._IsScoreAnimationRunning = true;
        lTopBar._RefUiAnimation.UIAnimationCompleted += AnimationCompeleted;
        yield return new WaitForSeconds(0f);
        switch (aSetRewardType)
        {
            case SetRewardType.CARD:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, 0, 0, 0, 0, 0, mRewardValue, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
            case SetRewardType.GRINDCURRENCY:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, 0, mRewardValue, 0, 0, 0, 0, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
            case SetRewardType.PREMIUMCURRENCY:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, 0, 0, mRewardValue, 0, 0, 0, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
            case SetRewardType.INVENTORY_ITEM:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, 0, 0, 0, mRewardValue, 0, 0, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
            case SetRewardType.ENERGY:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, 0, 0, 0, 0, mRewardValue, 0, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
            case SetRewardType.RP:
                lTopBar._RefUiAnimation.StartAnimationScoreValue(0, mRewardValue, 0, 0, 0, 0, 0, null, _RewardPanelRP, _RewardPanelCoin, _RewardPanelGem, _RewardPanelEventTicket, _RewardPanelEnergy, _RewardPanelCard);
                break;
        }
    }

    /// <summary>
    /// Unsubscribes itself so it fires once per reward animation, starts the 1 s follow-up and
    /// clears the top bar's busy flag.
    /// </summary>
    void AnimationCompeleted()
    {
        UiAnimation lUiAnimBase = mUiLegendaryTimeline._RefUiHome._RefUiTopBar._RefUiAnimation;
        lUiAnimBase.UIAnimationCompleted -= AnimationCompeleted;
        StartCoroutine(RewardGotAnimationComplete(1.0f));
        mUiLegendaryTimeline._RefUiHome._RefUiTopBar._IsScoreAnimationRunning = false;
    }

    /// <summary>
    /// Plays the lock sound on every call; the generic popup with one OK button is built only while
    /// mLockedPopup is null.
    /// </summary>
    void CallUnlockedMatchPopup()
    {
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_LOCK);
        if ( mLockedPopup == null )
        {
            mLockedPopup = UiScreenManager.pInstance.ShowGenericPopup(new UiDialog.ButtonPress(OnButtonPress),
            I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCHLOCKED_POPUP_TITLE.ToString()), I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MATCHLOCKED_POPUP_INFO.ToString()), 1, false, true );
            mLockedPopup.SetButtonText( 1, I2Utility.Instance.GetTermValue(LocalizationKey.KEY_OK.ToString()) );
        }
    }

    /// <summary>
    /// Button 1 is OK and hides the locked popup.
    /// </summary>
    void OnButtonPress(int aButtonID)
    {
        if (aButtonID == 1)
        {
            mLockedPopup.Hide();
        }
    }

    /// <summary>
    /// Compares the one-based set number with two thresholds: rate-us state 1 at or past the first,
    /// or state 2 at or past the second, returns early. Example: _SetIndex 4 is set 5, so with a
    /// first threshold of 5 and state 1 it returns.
    /// </summary>
    void ShowRateUSPopup()
    {
        if (ProfileManager.Instance.pUserData.pRateUS == 1
                   && (_SetIndex + 1) >= StaticGameData.Instance.pGlobalDataInstance._RateUSSetId1)
        {
            return;
        }

        if (ProfileManager.Instance.pUserData.pRateUS == 2
             && (_SetIndex + 1) >= StaticGameData.Instance.pGlobalDataInstance._RateUSSetId2)
        {
            return;
        }
    }
}
