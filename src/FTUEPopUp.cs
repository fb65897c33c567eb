/*
 * Drives a tutorial hint panel that slides between a hidden bottom position and an on-screen
 * position. SetData maps each tutorial step to a localized message, a mirrored or normal scale,
 * RectTransform offsets and a large/small flag. MoveUp then tweens the panel in to a Y that
 * depends on that flag, and MoveDown tweens it back and hides it. The result-screen step also
 * reveals reward panels filled from global data, which Awake and the end of MoveDown hide again.
 * Awake must run before SetData, because SetPopUpData uses the RectTransform cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public class FTUEPopUp : MonoBehaviour {

    public Text _FTUEText;

    public GameObject _IconRewardXP;
    public GameObject _IconRewardRP;
    public GameObject _IconRewardCurrency;

    public Text _RewardXPText;
    public Text _RewardRPText;
    public Text _RewardCurrencyText;
    public Text _RewardText;

    public UiTopBar _PfUiTopBar;

    FTUEType mCurrentFTUEType;

    RectTransform mMyRectTransform;

    /// <summary>
    /// Set by SetData and read by MoveUp: small popups stop at Y -50, large ones at 0.
    /// </summary>
    bool mIsSmallPopup = false;

    /// <summary>
    /// Serves both as offsetMin.y in every layout and as the target Y of MoveDown.
    /// </summary>
    float mBottomYPos = -420;

    /// <summary>
    /// Used as offsetMax.y for small popups; with offsetMin.y at -420, the rect comes out 100 units
    /// shorter than a large popup on the same anchors (-520 - -420 = -100).
    /// </summary>
    float mBottomYPosSmall = -520;

    /// <summary>
    /// Pulls the right edge (offsetMax.x) in by 330 units from its anchor in the mirrored
    /// team-selection step.
    /// </summary>
    float mAnchorXPosTeamSelection = -330;

    /// <summary>
    /// Same idea for the opponent-screen step, pulling the right edge in by 560 units.
    /// </summary>
    float mAnchorXPosOpponentScreen = -560;

    // Use this for initialization
    void Awake()
    {
        // Cached once here; SetPopUpData, MoveUp and MoveDown all read it, so they need Awake to
        // have run first.
        mMyRectTransform = transform.GetComponent<RectTransform>();
        // Reward panels start hidden; only the result-screen step shows them.
        _RewardXPText.transform.parent.gameObject.SetActive(false);
        _RewardRPText.transform.parent.gameObject.SetActive(false);
        _RewardCurrencyText.transform.parent.gameObject.SetActive(false);

        _RewardText.gameObject.SetActive(false);
    }

    public void SetData(FTUEType aCurrentTutorialType)
    {
        mCurrentFTUEType = aCurrentTutorialType;
        // Every listed step sets mIsSmallPopup, a scale, offsetMin, offsetMax and a localization
        // key; scale (-1,1,1) flips the panel horizontally.
        switch (aCurrentTutorialType)
        {
            case FTUEType.eSelectTeamWelcome:
                mIsSmallPopup = false;
                // Example: offsetMin (0,-420) and offsetMax (0,-420) keep both horizontal edges on
                // their anchors, and Vector3.one leaves the panel unmirrored.
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPos), LocalizationKey.KEY_FTUE_SELECTION_WELCOME.ToString());
                break;
            case FTUEType.eSelectTeamContinue:
                mIsSmallPopup = false;
                // Mirrored with scale (-1,1,1), with the right edge pulled 330 units in from its
                // anchor.
                SetPopUpData(new Vector3(-1, 1, 1), new Vector2(0, mBottomYPos), new Vector2(mAnchorXPosTeamSelection, mBottomYPos), LocalizationKey.KEY_FTUE_SELECTION_CONTINUE.ToString());
                break;
            case FTUEType.eOpponentScreen:
                mIsSmallPopup = false;
                SetPopUpData(new Vector3(-1, 1, 1), new Vector2(0, mBottomYPos), new Vector2(mAnchorXPosOpponentScreen, mBottomYPos), LocalizationKey.KEY_FTUE_OPPONENT_SCREEN.ToString());
                break;
            case FTUEType.eWinScreen:
                mIsSmallPopup = false;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPos), LocalizationKey.KEY_FTUE_WIN_SCREEN.ToString());
                break;
            case FTUEType.eLoseScreen:
                mIsSmallPopup = false;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPos), LocalizationKey.KEY_FTUE_LOSE_SCREEN.ToString());
                break;
            case FTUEType.eDrawScreen:
                mIsSmallPopup = false;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPos), LocalizationKey.KEY_FTUE_DRAW_SCREEN.ToString());
                break;
            case FTUEType.eLeaderboardScreen:
                mIsSmallPopup = false;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPos), LocalizationKey.KEY_FTUE_LEADERBOARD_SCREEN.ToString());
                break;
            case FTUEType.eWelcomeInfoLegendaryFTUE:
                // From here on, every step is a small popup: each uses offsetMax.y -520 and stops
                // at Y -50 when MoveUp runs.
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_WELCOME.ToString());
                break;
            case FTUEType.eCommonInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SPIN_BALL.ToString());
                break;
            case FTUEType.eMinimapFieldInfo:
                mIsSmallPopup = true;
                // The only step whose offsetMin.x is 450, which pushes the left edge 450 units
                // right of its anchor.
                SetPopUpData(Vector3.one, new Vector2(450, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_MINIMAP_FIELD.ToString());
                break;
            case FTUEType.eSpineBallSwipeShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_SPINBALL_SHOT.ToString());
                break;
            case FTUEType.eSpineBallSwipeShotSuccess:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_SPINBALL_SHOT_SUCCESS.ToString());
                break;
            case FTUEType.eSpineBallTryYourSelfInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SPINBALL_PLAY_YOURSELF.ToString());
                break;
            case FTUEType.eSpineBallMissInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SPINBALL_MISS.ToString());
                break;
            case FTUEType.eSpineBallHitInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SPINBALL_HIT.ToString());
                break;
            case FTUEType.eRunTryInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SCORE_RUN.ToString());
                break;
            case FTUEType.eRunBallMissInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SCORE_RUN_BALL_MISS.ToString());
                break;
            case FTUEType.eRunBallHitInfo:
                mIsSmallPopup = true;
                // Mirrored, with the right edge pulled in by a fixed 420 rather than a named
                // field; ePowerShotInfo uses the same layout.
                SetPopUpData(new Vector3(-1, 1, 1), new Vector2(0, mBottomYPos), new Vector2(-420, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SCORE_RUN_BALL_HIT.ToString());
                break;
            case FTUEType.eRunBallSuccessInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SCORE_RUN_SUCCESS.ToString());
                break;
            case FTUEType.eChangeBowlerInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_MEDIUM_FAST_BALL.ToString());
                break;
            case FTUEType.eMediumFastBallSwipeShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_MEDIUMFASTBALL_SHOT.ToString());
                break;
            case FTUEType.eMediumFastBallSwipeShotSuccess:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_MEDIUMFASTBALL_SHOT_SUCCESS.ToString());
                break;
            case FTUEType.eMediumFastBallTryYourSelfInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_MEDIUMFASTBALL_PLAY_YOURSELF.ToString());
                break;
            case FTUEType.eMediumFastBallMissInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_MEDIUMFASTBALL_MISS.ToString());
                break;
            case FTUEType.eMediumFastBallHitInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_MEDIUMFASTBALL_HIT.ToString());
                break;
            case FTUEType.eChargeShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_CHARGE_SHOT.ToString());
                break;
            case FTUEType.eChargeSwipeShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_CHARGE_SHOT.ToString());
                break;
            case FTUEType.eChargeSwipeShotSuccess:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_CHARGE_SHOT_SUCCESS.ToString());
                break;
            case FTUEType.ePowerShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(new Vector3(-1, 1, 1), new Vector2(0, mBottomYPos), new Vector2(-420, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_POWER_SHOT.ToString());
                break;
            case FTUEType.ePowerSwipeShotInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_POWER_SHOT.ToString());
                break;
            case FTUEType.ePowerSwipeShotSuccess:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_SWIPE_POWER_SHOT_SUCCESS.ToString());
                break;
            case FTUEType.eTutorialEndLegendaryMode:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_FTUE_END.ToString());
                break;
            case FTUEType.eResultScreenInfo:
                mIsSmallPopup = true;
                SetPopUpData(Vector3.one, new Vector2(0, mBottomYPos), new Vector2(0, mBottomYPosSmall), LocalizationKey.KEY_FTUE_LM_RESULT_SCREEN.ToString());
                // Only this step shows rewards, and they stay visible until MoveDown completes.
                SetResultData();
                break;
            // Any other type leaves the layout, text and mIsSmallPopup from the previous call in
            // place.
            default:
                break;
        }
    }

    /// <summary>
    /// Switches on the XP, RP and premium-currency panels plus the reward label, and fills each
    /// amount from global data via ToString.
    /// </summary>
    private void SetResultData()
    {
        _RewardXPText.transform.parent.gameObject.SetActive(true);
        _RewardRPText.transform.parent.gameObject.SetActive(true);
        _RewardCurrencyText.transform.parent.gameObject.SetActive(true);
        _RewardText.gameObject.SetActive(true);

        _RewardXPText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP.ToString();
        _RewardRPText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP.ToString();
        _RewardCurrencyText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency.ToString();
    }

    /// <summary>
    /// Applies one layout: deactivates the popup, sets the scale on the panel and on its text, sets
    /// both corner offsets, then looks up the message by key.
    /// </summary>
    private void SetPopUpData(Vector3 aScaleValue, Vector2 aOffsetMinPos, Vector2 aOffsetMaxPos, string aLocalizeText)
    {
        // The popup is left inactive here; making it visible is up to the caller, since MoveUp
        // does not activate it.
        gameObject.SetActive(false);
        transform.localScale = aScaleValue;
        // The text gets the same scale as the panel, so a mirrored step sets (-1,1,1) on both
        // transforms.
        _FTUEText.transform.localScale = aScaleValue;
        // offsetMin is the lower-left corner and offsetMax the upper-right corner, each relative
        // to the anchors.
        mMyRectTransform.offsetMin = aOffsetMinPos;
        mMyRectTransform.offsetMax = aOffsetMaxPos;
        // aLocalizeText is the enum key's name, used as the term to look up.
        _FTUEText.text = I2Utility.Instance.GetTermValue(aLocalizeText);
    }

    /// <summary>
    /// Tweens the panel's Y to its on-screen position with an exponential ease-out after aDelayTime
    /// seconds; the target comes from the mIsSmallPopup of the last SetData.
    /// </summary>
    public void MoveUp(float aMoveTime, float aDelayTime)
    {
        if (mIsSmallPopup)
        {
            // Small popups stop 50 units below large ones.
            LeanTween.moveY(mMyRectTransform, -50f, aMoveTime).setEase(LeanTweenType.easeOutExpo).setDelay(aDelayTime);
        }
        else
        {
            LeanTween.moveY(mMyRectTransform, 0, aMoveTime).setEase(LeanTweenType.easeOutExpo).setDelay(aDelayTime);
        }
    }

    public void MoveDown(float aMoveTime, float aDelayTime)
    {
        // Returns to Y -420 with an ease-in, and only once the tween finishes does
        // OnMoveDownCompleate hide the popup.
        LeanTween.moveY(mMyRectTransform, mBottomYPos, aMoveTime).setEase(LeanTweenType.easeInExpo).setDelay(aDelayTime).setOnComplete(OnMoveDownCompleate);
    }

    /// <summary>
    /// Hides the popup and resets the reward panels, so a later step that is not the result screen
    /// starts without them.
    /// </summary>
    private void OnMoveDownCompleate()
    {
        gameObject.SetActive(false);
        _RewardXPText.transform.parent.gameObject.SetActive(false);
        _RewardRPText.transform.parent.gameObject.SetActive(false);
        _RewardCurrencyText.transform.parent.gameObject.SetActive(false);
        _RewardText.gameObject.SetActive(false);
    }
}
