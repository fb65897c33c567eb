/*
 * Shows one season fixture tile: the opponent's name, the entry cost and the reward with coin or
 * gem icons, and background colours taken from the fixture. It switches between won, unlocked and
 * locked looks by toggling overlay and status objects. ShowData must run first, because it stores
 * the play callback and the fixture details that the rest of the tile uses. The play button passes
 * the base tile's _fixtureIndex to that callback.
 */
using Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SeasonModeFixture : SeasonFixtureBaseTile
{
    public Text _OpponentTeamNameText;
    public Text _RewardTitleText;
    public GameObject _RewardTextBG;
    public Image _RewardItemImage;
    public Text _RewardItemCountText; 

    public GameObject _WonBG;
    public Image _EntryItemImage;
    public Text _EntryItemCountText;

    public GameObject _WonOrLockStatusBG;
    public GameObject _WonStatusImage;
    public GameObject _LockStatusImage;
    public Text _EntryFeeTitleText;
    public Text _PlayButtonText;

    public Image _MainBGImage;
    public Image _GradiantBGImage;
    public Image _TopCornerImage;
    public Image _BottomCornerImage;
    public GameObject _OverlayObject;

    public Sprite _CoinSprite;
    public Sprite _GemSprite;

    public int _OpponentTeamID;
    private UnityAction<int> playButtonCallback;
    public FixtureDetails _fixtureDetails;
    public override void ShowData(FixtureDetails fDetails, int fIndex, int oppID,UnityAction<int> callback = null)
    {
        // The base tile is given a null callback, so only this class keeps the callback, in
        // playButtonCallback.
        base.ShowData(fDetails, fIndex, oppID, null);

        _fixtureDetails = fDetails;
        int[] itemCountForEntryAmount;
        // Once the profile's match loss count is above zero, the fixture's "next time" entry price
        // is shown instead of the first-time price. Only element [0] of each price and reward
        // array is read, so each array needs at least one entry.
        if (OfflineModeProfileData.Instance.GetMatchLoseCount() > 0)
        {
            itemCountForEntryAmount = _fixtureDetails.GetRequiredItemCountForEntryNextTime();
        }
        else
        {
            itemCountForEntryAmount = _fixtureDetails.GetRequiredItemCountForEntryFirstTime();
        }
        _EntryItemCountText.text = GenericFunctionHolder.NumberFormatter(itemCountForEntryAmount[0]);
        _RewardItemCountText.text = GenericFunctionHolder.NumberFormatter(fDetails.GetRewardItemCount()[0]);

        _OpponentTeamID = oppID;
        // The opponent is looked up as a QuickPlay team, and the name shown is its display-name
        // term after localization.
        _OpponentTeamNameText.text = I2Utility.Instance.GetTermValue(StaticGameData.Instance.GetTeamInfo(_OpponentTeamID, GameMode.QuickPlay)._DisplayName);
        // Only the grind and premium currency ids change the sprite; any other store id leaves the
        // sprite the image already had.
        SetIconImage(fDetails.GetRequiredStoreItemIdsForEntry()[0],this._EntryItemImage);
        SetIconImage(fDetails.GetRewardStoreItemIds()[0], this._RewardItemImage);
        playButtonCallback = callback;


        _MainBGImage.color = _fixtureDetails.GetMainBGColor();
        _GradiantBGImage.color = _fixtureDetails.GetGradiantBGColor();
        _BottomCornerImage.color = _fixtureDetails.GetCornerColor();
        _TopCornerImage.color = _fixtureDetails.GetCornerColor();
    }
    /// <summary>
    /// The won look hides the reward title and its background, and shows the won panel with the won
    /// mark instead of the lock.
    /// </summary>
    public override void ShowWon()
    {
        _RewardTitleText.gameObject.SetActive(false);
        _RewardTextBG.SetActive(false);
        _WonBG.SetActive(true);
        _WonOrLockStatusBG.SetActive(true);
        _WonStatusImage.SetActive(true);
        _LockStatusImage.SetActive(false);
        _OverlayObject.SetActive(true);
    }

    /// <summary>
    /// When the fixture was already played, the entry-cost group (the count text's parent) is
    /// hidden and the button reads "continue". A false flag leaves both as they are. Hiding
    /// _WonOrLockStatusBG covers both status marks, so they are not toggled one by one.
    /// </summary>
    public override void ShowUnlock(bool aIsAlreadyPlayed = false)
    {
        if (aIsAlreadyPlayed)
        {
            _EntryItemCountText.transform.parent.gameObject.SetActive(false);
            _PlayButtonText.text = I2Utility.Instance.GetTermValue(LocalizationKey.KEY_CONTINUE.ToString());
        }
        _RewardTitleText.gameObject.SetActive(true);
        _RewardTextBG.SetActive(true);
        _WonBG.SetActive(false);
        _WonOrLockStatusBG.SetActive(false);
        _OverlayObject.SetActive(false);
    }

    /// <summary>
    /// The locked look keeps the reward visible but shows the lock mark and the overlay.
    /// </summary>
    public override void ShowLock()
    {
        _RewardTitleText.gameObject.SetActive(true);
        _RewardTextBG.SetActive(true);
        _WonBG.SetActive(false);
        _WonOrLockStatusBG.SetActive(true);
        _WonStatusImage.SetActive(false);
        _LockStatusImage.SetActive(true);
        _OverlayObject.SetActive(true);
    }

    public void OnClickPlayButton()
    {
        // Does nothing when ShowData was given no callback.
        if(playButtonCallback!=null)
        playButtonCallback(_fixtureIndex);
    }

    /// <summary>
    /// Returns true only when the balance is strictly greater than itemCount. For example, a cost
    /// of 100 with 100 coins gives false. A store id that is neither currency also gives false.
    /// </summary>
    private bool IsItemAvailable(int itemCount,int aStoreItemId)
    {
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            if (itemCount < ProfileManager.Instance.GetCurrGrindCurrencyCnt())
                return true;
        }
        else if(aStoreItemId==StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency) 
        {
            if (itemCount < ProfileManager.Instance.GetCurrPremiumCurrencyCnt())
                return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same strictly-greater test as IsItemAvailable. When the balance is not enough, or
    /// the id is neither currency, nothing is deducted and nothing reports it.
    /// </summary>
    private void ConsumeItem(int itemCount, int aStoreItemId)
    {
        if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            if (itemCount < ProfileManager.Instance.GetCurrGrindCurrencyCnt())
                  ProfileManager.Instance.ConsumeGrindCurrency(itemCount, true, true, "TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC");
        }
        else if (aStoreItemId == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            if (itemCount < ProfileManager.Instance.GetCurrPremiumCurrencyCnt())
                ProfileManager.Instance.ConsumePremiumCurrency(itemCount, true, true, "TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC");
        }
    }

    private void SetIconImage(int storeID,Image imgBg)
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

    /// <summary>
    /// Returns null for any id that is neither grind nor premium currency.
    /// </summary>
    private Sprite GetIconImage(int storeID)
    {
        if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForGrindCurrency)
        {
            return _CoinSprite;
        }
        else if (storeID == StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForPremiumCurrency)
        {
            return _GemSprite;
        }

        return null;
    }
}
