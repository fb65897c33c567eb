/*
 * Shows one season milestone tile: its first reward count and the coin or gem icon, plus claimed,
 * available or locked states. The timer text is whatever the caller passes to ShowTimer; the
 * claimed and locked states blank it.
 */
using Utils;
using UnityEngine;
using UnityEngine.UI;

public class SeasonModeMilestone : SeasonFixtureBaseTile
{
    public Text _TimerText;
    public Text _RewardCountText;
    public Image _RewardItemImage;
    public Text _RewardAvailableTitleText;
    public Text _MilestoneTitleText;
    public Text _RewardTitleText;
    public GameObject _ClaimStatusImage;
    public GameObject _LockStatusImage;

    public Sprite _CoinSprite;
    public Sprite _GemSprite;

    public MilestoneDetail _milestoneDetails;

    public override void ShowData(MilestoneDetail mDetails,int mIndex)
    {
        base.ShowData(mDetails, mIndex);
        _milestoneDetails = mDetails;
        // Only the first reward entry is shown, so the arrays must not be empty.
        int[] itemCountForRewardAmount = _milestoneDetails.GetRewardItemCount();
        _RewardCountText.text = GenericFunctionHolder.NumberFormatter(itemCountForRewardAmount[0]);
        SetIconImage(mDetails.GetRewardStoreItemIds()[0], this._RewardItemImage);
    }
    public override void ShowWon()
    {
        _TimerText.text = string.Empty;
        _RewardAvailableTitleText.text = string.Empty;
        _ClaimStatusImage.SetActive(true);
        _LockStatusImage.SetActive(false);
    }
    /// <summary>
    /// The flag is ignored here, and the timer text is left as it is. The localized text gets a
    /// line break before each "&amp;", e.g. "A &amp; B" becomes "A \n &amp; B".
    /// </summary>
    public override void ShowUnlock(bool aIsAlreadyPlayed = false)
    {
        string data = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_MILESTONE_AVAILABLE_TEXT.ToString());
        data = data.Replace("&", "\n &");
        _RewardAvailableTitleText.text = data;
        _ClaimStatusImage.SetActive(false);
        _LockStatusImage.SetActive(false);
    }
    public override void ShowLock()
    {
        _TimerText.text = string.Empty;
        _RewardAvailableTitleText.text = string.Empty;
        _ClaimStatusImage.SetActive(false);
        _LockStatusImage.SetActive(true);
    }

    public override void ShowTimer(string timer)
    {
        _TimerText.text = timer;
    }
    /// <summary>
    /// Store ids other than the two currencies keep the image's current sprite.
    /// </summary>
    private void SetIconImage(int storeID, Image imgBg)
    {
        if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            imgBg.sprite = _CoinSprite;
        }
        else if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            imgBg.sprite = _GemSprite;
        }

    }
}
