/*
 * Wraps one store product that grants a cricketer as a card. It looks up the cricketer, tracks
 * stamina for each card in saved prefs against the server clock, and keeps two badge flags in the
 * same prefs: new card and available for purchase. The constructor hooks the product's inventory
 * event and, for unowned cards, level-up and container-pack events; these drive OnAddedToInventory
 * and ChkIfUnlockedForPurchase to update the badges. Stamina is stored as a value plus a start
 * time, and AddStamina folds the recharged points into the value before it moves the start
 * forward. Static helpers filter or sort card arrays, sharing static lists and a static sort key.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class CricketerCard
{
    /// <summary>
    /// Chooses which value _SortPerameter returns, and so which key both comparers order by. It is
    /// set through SetSortBy.
    /// </summary>
    public enum SORT_BY
    {
        ID = 0,
        GRINDCURRENCY,
        PREMIUMCURRENCY,
        UNLOCKING_LEVEL
    }

    /// <summary>
    /// Selects a case in GetCardsFilteredBy. Some values keep a subset of the array; the ORDER
    /// values sort the array in place and return it.
    /// </summary>
    public enum FILTER_BY
    {
        OWNED_ONLY = 0,
        NOT_OWNED_ONLY,
        LEGEND,
        RARE,
        UNCOMMON,
        COMMON,
        ONLY_INDIAN_CARDS,
        ONLY_AUS_CARDS,
        AVAILABLE_FOR_PURCHASE_WITH_GRIND,
        AVAILABLE_FOR_PURCHASE_WITH_PREMIUM,
        IN_LEVEL,
        IN_SET_REWARDS,
        IN_EVENT_REWARD,
        IN_STORE_PACK,
        IN_LEVEL_ASCENDING_ORDER,
        IN_SET_ASCENDING_ORDER,
        GRIND_CURRENCY_ASCENDING_ORDER,
        PREMIUM_CURRENCY_ASCENDING_ORDER,
        BATTING_POWER_ASCENDING_ORDER
    }
    /// <summary>
    /// Listeners get the stamina value after each AddStamina. Registration removes before adding,
    /// so each delegate is held at most once.
    /// </summary>
    public delegate void OnStaminaUpdateDelegate(int aUpdatedStamina);
    private OnStaminaUpdateDelegate mOnStaminaUpdateCallBack;
    /// <summary>
    /// Prefs key prefix; the product id is appended, so product 12 stores its stamina under
    /// CARD_ATTRIBUTE_STAMINA12.
    /// </summary>
    public const string CARD_ATTRIBUTE_STAMINA = "CARD_ATTRIBUTE_STAMINA";
    /// <summary>
    /// Prefix for the start time that the recharge math counts from; the product id is appended the
    /// same way.
    /// </summary>
    public const string CARD_ATTRIBUTE_START_TIME_STAMP = "CARD_ATTRIBUTE_START_TIME";

    /// <summary>
    /// Orders cards by _SortPerameter, smallest first. Both arguments must be CricketerCard, or the
    /// casts throw.
    /// </summary>
    private class SortAscendingHelper : IComparer
    {
        public SortAscendingHelper()
        {

        }
        int IComparer.Compare(Object a, Object b)
        {
            CricketerCard _r1 = (CricketerCard)a;
            CricketerCard _r2 = (CricketerCard)b;
            if (_r1._SortPerameter > _r2._SortPerameter)
            {
                return 1;
            }
            if (_r1._SortPerameter < _r2._SortPerameter)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Same as the ascending helper with the results swapped, so the largest _SortPerameter comes
    /// first.
    /// </summary>
    private class SortDescendingHelper : IComparer
    {
        public SortDescendingHelper()
        {

        }
        int IComparer.Compare(Object a, Object b)
        {
            CricketerCard _r1 = (CricketerCard)a;
            CricketerCard _r2 = (CricketerCard)b;
            if (_r1._SortPerameter < _r2._SortPerameter)
            {
                return 1;
            }
            if (_r1._SortPerameter > _r2._SortPerameter)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Shared by every GetCardsFilteredBy call and cleared at its start. One list holds the matched
    /// cards; the other holds the rest, when asked for, and is read later by GetRemainingCards.
    /// </summary>
    private static List<CricketerCard> mFilteredCard = new List<CricketerCard>();
    private static List<CricketerCard> mRemainingCard = new List<CricketerCard>();
    public bool _IsAvailableForPurchase = false;
    private Cricketer mCricketer;
    private StoreProductData mProduct;
    private StoreProductData mContainerStorePack;
    
    /// <summary>
    /// True for products listed in _FTUE_CricketerCardReward. Such cards show neither badge.
    /// </summary>
    private bool mIsDefaultCard = false;
    /// <summary>
    /// Each is created on first request and then reused. They read mSortBy at compare time, so
    /// SetSortBy affects them even after they are handed out.
    /// </summary>
    private static IComparer mAscendingComparer;
    private static IComparer mDescendingComparer;
    private static SORT_BY mSortBy = SORT_BY.ID;

    public CricketerCard(StoreProductData aProduct)
    {
        // The first item value minus one is passed as the index for the cricketer lookup. If no
        // cricketer is found, the card keeps no product or pack and registers no handlers.
        mCricketer = StaticGameData.Instance.GetCricketerInfo(aProduct._ItemList[0] - 1, GameMode.EVENT, true);
        if (mCricketer != null)
        {
            mProduct = aProduct;
            mProduct.OnAddedToInventory += OnAddedToInventory;
            // Sets the default flag if the product id appears anywhere in the list.
            for(int i = 0; i < StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward.Length; i++)
            {
                if(StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward[i] == mProduct._ProductId)
                {
                    mIsDefaultCard = true;
                }
            }
            // An unowned product that is still locked re-checks purchase availability on each
            // level-up, until ChkIfUnlockedForPurchase unregisters it.
            if(!IsOwnedByUser())
            {
                if(!mProduct.IsUnlocked())
                {
                    ProfileManager.RegisterOnLevelupCallback(ChkIfUnlockedForPurchase);
                }
            }
            // An unowned card sold inside a pack also watches that pack's status launch event. If
            // the pack id is not found, mContainerStorePack stays null and the pack checks
            // elsewhere are skipped.
            if (!IsOwnedByUser())
            {
                if(mProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_STORE_PACK)
                {
                    if (StaticGameData.Instance.TryGetStoreProductInfo(mProduct._InWhichPack, out mContainerStorePack))
                    {
                        mContainerStorePack.OnProductStatusLaunch += ChkIfUnlockedForPurchase;
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("No Cricketer Found:" + aProduct._ItemList[0]);
        }
    }

    /// <summary>
    /// Removing before adding means that registering the same delegate twice still calls it only
    /// once per update.
    /// </summary>
    public void RegisteOnStaminaUpdateCallBack(OnStaminaUpdateDelegate aCallBack)
    {
        mOnStaminaUpdateCallBack -= aCallBack;
        mOnStaminaUpdateCallBack += aCallBack;
    }

    public void UnRegisteOnStaminaUpdateCallBack(OnStaminaUpdateDelegate aCallBack)
    {
        mOnStaminaUpdateCallBack -= aCallBack;
    }

    private void InvokeStaminaUpdateCallBack()
    {
        if (mOnStaminaUpdateCallBack != null)
        {
            mOnStaminaUpdateCallBack(pCurrentStamina);
        }
    }

    public Cricketer pCricketer
    {
        get { return mCricketer; }
    }

    public StoreProductData pProduct
    {
        get { return mProduct; }
    }

    public StoreProductData pContainerStorePack
    {
        get { return mContainerStorePack; }
    }

    /// <summary>
    /// Kept per card in the saved prefs; a card starts with full stamina. Below its max it gains a
    /// point each TimeToIncrementStamina seconds of the game server's clock from the time kept
    /// under CARD_ATTRIBUTE_START_TIME_STAMP.
    /// </summary>
    public int pCurrentStamina
    {
        get
        {
            // Missing prefs stand for an untouched card: full stamina and no start time.
            int lStamina = PlayerPrefsPlus.GetInt(CARD_ATTRIBUTE_STAMINA + mProduct._ProductId, mCricketer._MaxStamina);
            int lStart = PlayerPrefsPlus.GetInt(CARD_ATTRIBUTE_START_TIME_STAMP + mProduct._ProductId, 0);
            // Recharge counts only below max, with a stored start, a positive interval and the
            // server time past the start. Example: max 10, stored 4, start 1000, interval 300, now
            // 1700 gives 700 / 300 = 2 whole points, so stamina reads 6, and the partial 100
            // seconds carry on.
            if (lStamina < mCricketer._MaxStamina && lStart > 0 && TimeToIncrementStamina() > 0 && Now() > lStart)
            {
                lStamina += (Now() - lStart) / TimeToIncrementStamina();
            }
            // Clamps the recharge at max; a stored 9 with 3 points earned reads as 10.
            return UnityEngine.Mathf.Min(lStamina, mCricketer._MaxStamina);
        }
    }

    /// <summary>
    /// The game server's time in seconds; 0 until it has come, when no time counts as passed.
    /// </summary>
    private static int Now()
    {
        return TimeSynchronizer.Instance.RealTimeStamp;
    }

    /// <summary>
    /// Passes the given value straight to the listeners.
    /// </summary>
    private void MStamina_ValueChanged(int aValue)
    {
        if (mOnStaminaUpdateCallBack != null)
        {
            mOnStaminaUpdateCallBack(aValue);
        }
    }
    /// <summary>
    /// Spends stamina only when the card has enough.
    /// </summary>
    public bool ConsumeStamina(int aStamina)
    {
        // Compares with the recharged value, so points earned since the last write can be spent.
        if (pCurrentStamina < aStamina)
        {
            return false;
        }
        AddStamina(-aStamina);
        return true;
    }

    /// <summary>
    /// Stamina never goes above the cricketer's _MaxStamina.
    /// </summary>
    public void AddStamina(int aStamina)
    {
        // The point being recharged keeps the time it has had; a full card starts recharging now.
        int lStart = PlayerPrefsPlus.GetInt(CARD_ATTRIBUTE_START_TIME_STAMP + mProduct._ProductId, 0);
        // Advances the start by whole elapsed intervals only. Example: start 1000, now 1700,
        // interval 300 gives 700 / 300 * 300 = 600, so the start becomes 1600 and the 100 seconds
        // spent toward the next point are kept.
        if (pCurrentStamina < mCricketer._MaxStamina && lStart > 0 && TimeToIncrementStamina() > 0)
        {
            lStart += UnityEngine.Mathf.Max(0, Now() - lStart) / TimeToIncrementStamina() * TimeToIncrementStamina();
        }
        else
        {
            // If the server time is still 0, this stores 0, and pCurrentStamina then counts no
            // recharge until a later call stores a real time.
            lStart = Now();
        }
        // pCurrentStamina is read here while the old start is still saved, so the points already
        // recharged are folded into the stored value. Writing the start first would drop them.
        // Continuing the example, 6 minus 3 stores 3 with start 1600. Only the upper bound is
        // clamped.
        PlayerPrefsPlus.SetInt(CARD_ATTRIBUTE_STAMINA + mProduct._ProductId, UnityEngine.Mathf.Min(pCurrentStamina + aStamina, mCricketer._MaxStamina));
        // Written after the stamina so the two form a matching pair; recharge now counts from this
        // start.
        PlayerPrefsPlus.SetInt(CARD_ATTRIBUTE_START_TIME_STAMP + mProduct._ProductId, lStart);
        MStamina_ValueChanged(pCurrentStamina);
    }

    /// <summary>
    /// Passing the full max tops the card up, since AddStamina clamps at max.
    /// </summary>
    public void AddStaminaMax()
    {
        AddStamina(mCricketer._MaxStamina);
    }

    public StoreProductData.ConsumeVia ConsumeVia()
    {
        return mProduct._PurchaseVia;
    }

    public int UnlockAtLevel()
    {
        return mProduct._UnlockLevel;
    }

    public Cricketer.Rarity GetRarity()
    {
        return mCricketer._Rarity;
    }

    public int CostToIncrementStamina()
    {
        return StaticGameData.Instance.GetCostToIncrementStamina(GetRarity());
    }

    public int CalculateCostToIncrementFullStamina()
    {
        // Cost per point times the missing points. With cost 5, max 10 and current 6, the cost is
        // 5 * 4 = 20; it is 0 at full stamina.
        return CostToIncrementStamina() * (mCricketer._MaxStamina - pCurrentStamina);
    }

    public double CalculateRemainingTimeToIncrementFullStamina()
    {
        double timeRemaining = 0;
        if (pCurrentStamina < mCricketer._MaxStamina)
        {
            int lStart = PlayerPrefsPlus.GetInt(CARD_ATTRIBUTE_START_TIME_STAMP + mProduct._ProductId, 0);
            // Missing points times the interval, less the seconds already spent on the point in
            // progress. Example: max 10, current 6, interval 300, start 1000, now 1700 gives 4 *
            // 300 - 700 % 300 = 1200 - 100 = 1100. The Max(1, ...) keeps the remainder defined
            // when the interval is 0.
            timeRemaining = (mCricketer._MaxStamina - pCurrentStamina) * TimeToIncrementStamina() - UnityEngine.Mathf.Max(0, Now() - lStart) % UnityEngine.Mathf.Max(1, TimeToIncrementStamina());
        }
        return timeRemaining;
    }

    public int TimeToIncrementStamina()
    {
        return StaticGameData.Instance.GetTimeInSecondsToIncrementStamina(GetRarity());
    }

    public string GetIconUrl()
    {
        return mProduct._IconUrl;
    }

    public int GetCostOfPurchaseInGrindCurrency()
    {
        return mProduct._GrindCurrency;
    }

    public int GetCostOfPurchaseInPremiumCurrency()
    {
        return mProduct._PremiumCurrency;
    }

    public bool IsOwnedByUser()
    {
        return ProfileManager.Instance.IsInventoryHasItem(mProduct._ProductId);
    }

    /// <summary>
    /// Returns the longest time to full stamina among the ids that the profile knows. Unknown ids
    /// are skipped, and an empty array gives 0.
    /// </summary>
    public static double TotalTimeRemainingForMaxStaminaUpdate(int[] aIDs)
    {
        double maxTime = 0; ;

        for (int i = 0; i < aIDs.Length; i++)
        {
            CricketerCard _Card = null;
            if (ProfileManager.Instance.TryGetCrickterCardInfo(aIDs[i], out _Card))
            {
                if (maxTime < _Card.CalculateRemainingTimeToIncrementFullStamina())
                {
                    maxTime = _Card.CalculateRemainingTimeToIncrementFullStamina();
                }
            }
        }
        return maxTime;
    }

    /// <summary>
    /// The time to full stamina as hours, minutes and seconds; empty at full stamina.
    /// </summary>
    public string GetFormatedTime()
    {
        double lSeconds = CalculateRemainingTimeToIncrementFullStamina();
        // TimeSpan's hh part holds the hours within a day, so whole days are not shown: 90000
        // seconds reads as 01:00:00.
        return lSeconds > 0 ? TimeSpan.FromSeconds(lSeconds).ToString(@"hh\:mm\:ss") : string.Empty;
    }

    public bool pIsBadgeNewCardShowing
    {
        get
        {
            // Default cards never show this badge and ignore writes to it.
            if (mIsDefaultCard) return false;
            return PlayerPrefsPlus.GetBool("BADGE_FOR_NEW_CARD" + mProduct._ProductId, false);
        }
        set
        {
            if (mIsDefaultCard) return;
            // Only a real change is written and reported to UiBadgeManager.
            if (value != pIsBadgeNewCardShowing)
            {
                PlayerPrefsPlus.SetBool("BADGE_FOR_NEW_CARD" + mProduct._ProductId, value);
                UiBadgeManager.Instance.BadgeUpdated(UiBadgeManager.BADGE_TYPE.NEW_CRICKETER);
            }
        }
    }

    public bool pIsBadgeAvailableForPurchase
    {
        get
        {
            if (mIsDefaultCard) return false;
            // The getter works the badge out only while no value is stored; once a value exists it
            // is returned as is, even if ownership or unlock state changes later. The check
            // matches ChkIfUnlockedForPurchase: an unlocked in-game-currency product with a
            // nonzero price, or else a container pack that ValidateStoreProduct accepts.
            if (!PlayerPrefsPlus.HasKey("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId))
            {
                if (!IsOwnedByUser())
                {
                    bool isMarked = false;
                    if (mProduct.IsUnlocked())
                    {
                        if (mProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY)
                        {
                            if (mProduct._GrindCurrency != 0 || mProduct._PremiumCurrency != 0)
                            {
                                PlayerPrefsPlus.SetBool("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId, true);
                                isMarked = true;
                            }
                        }
                    }
                    if (!isMarked && mContainerStorePack != null)
                    {
                        if (StoreProductData.ValidateStoreProduct(mContainerStorePack))
                        {
                            PlayerPrefsPlus.SetBool("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId, true);
                        }
                    }
                }
            }
            // Reads as false when neither check stored a value.
            return PlayerPrefsPlus.GetBool("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId, false);
        }
        set
        {
            if (mIsDefaultCard) return;
            // Setting true never overwrites a stored value, so a badge once stored as false stays
            // false.
            if (value)
            {
                if (PlayerPrefsPlus.HasKey("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId))
                {
                    return;
                }
            }
            // When no key exists, this read may itself store true, and the comparison then finds
            // no change.
            if (value != pIsBadgeAvailableForPurchase)
            {
                PlayerPrefsPlus.SetBool("BADGE_AVAILABLE_FOR_PURCHASE" + mProduct._ProductId, value);
                // Only clearing the badge notifies UiBadgeManager.
                if (!value)
                {
                    UiBadgeManager.Instance.BadgeUpdated(UiBadgeManager.BADGE_TYPE.CRICKETER_AVAILABLE_FOR_PURCHASE);
                }
            }
        }
    }

    /// <summary>
    /// Cards in _FTUE_CricketerCardReward only clear the new badge if it is set. Any other card
    /// gains the new badge and has its purchase badge stored as false.
    /// </summary>
    public void OnAddedToInventory(int aCnt)
    {
        for (int i = 0; i < StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward.Length; i++)
        {
            if (mProduct._ProductId == StaticGameData.Instance.pEventModeGlobalData._FTUE_CricketerCardReward[i])
            {
                if(pIsBadgeNewCardShowing) pIsBadgeNewCardShowing = false;
                return;
            }
        }

        pIsBadgeNewCardShowing = true;
        pIsBadgeAvailableForPurchase = false;
    }


    /// <summary>
    /// Runs on level-up and on the container pack's status launch; owned cards do nothing. It sets
    /// the purchase badge and unhooks the event matching the check that passed: the level-up
    /// callback for a priced in-game-currency product, or the pack event for a pack that
    /// ValidateStoreProduct accepts.
    /// </summary>
    public void ChkIfUnlockedForPurchase()
    {
        if (!IsOwnedByUser())
        {
            if (mProduct.IsUnlocked())
            {
                if (mProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY)
                {
                    if (mProduct._GrindCurrency != 0 || mProduct._PremiumCurrency != 0)
                    {
                        pIsBadgeAvailableForPurchase = true;
                        ProfileManager.UnRegisterOnLevelupCallback(ChkIfUnlockedForPurchase);
                        return;
                    }
                }
            }
            if (mContainerStorePack != null)
            {
                if(StoreProductData.ValidateStoreProduct(mContainerStorePack))
                {
                    pIsBadgeAvailableForPurchase = true;
                    mContainerStorePack.OnProductStatusLaunch -= ChkIfUnlockedForPurchase;
                }
            }
        }
    }

    /// <summary>
    /// The splitting cases put matches into mFilteredCard and, when aIsRemainingDataRequired is
    /// true, the rest into mRemainingCard for GetRemainingCards. With false they use Array.FindAll
    /// and leave mRemainingCard empty. The ORDER cases sort aCardArray itself and return that same
    /// array.
    /// </summary>
    public static CricketerCard[] GetCardsFilteredBy(CricketerCard[] aCardArray, FILTER_BY aFilter, bool aIsRemainingDataRequired)
    {
        // Clearing first means a call that doesn't fill the lists leaves GetRemainingCards empty,
        // not holding an older split.
        mFilteredCard.Clear();
        mRemainingCard.Clear();
        switch (aFilter)
        {
            case FILTER_BY.OWNED_ONLY:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].IsOwnedByUser())
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.IsOwnedByUser(); });

                }
            case FILTER_BY.NOT_OWNED_ONLY:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (!aCardArray[i].IsOwnedByUser())
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return !card.IsOwnedByUser(); });

                }
            case FILTER_BY.LEGEND:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pCricketer._Rarity == Cricketer.Rarity.LEGENDARY)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pCricketer._Rarity == Cricketer.Rarity.LEGENDARY; });

                }
            case FILTER_BY.RARE:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pCricketer._Rarity == Cricketer.Rarity.RARE)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pCricketer._Rarity == Cricketer.Rarity.RARE; });

                }
            case FILTER_BY.UNCOMMON:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pCricketer._Rarity == Cricketer.Rarity.UNCOMMON)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pCricketer._Rarity == Cricketer.Rarity.UNCOMMON; });

                }
            case FILTER_BY.COMMON:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pCricketer._Rarity == Cricketer.Rarity.COMMON)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pCricketer._Rarity == Cricketer.Rarity.COMMON; });

                }
            case FILTER_BY.ONLY_INDIAN_CARDS:
                // Nationality matches use exact ordinal comparison and never fill mRemainingCard.
                return Array.FindAll(aCardArray, delegate (CricketerCard card) { return string.CompareOrdinal(card.pCricketer._Nationality, "India") == 0; });

            case FILTER_BY.ONLY_AUS_CARDS:
                return Array.FindAll(aCardArray, delegate (CricketerCard card) { return string.CompareOrdinal(card.pCricketer._Nationality, "Australia") == 0; });

            // A grind purchase needs the in-game-currency route and a nonzero grind price. The
            // premium case does the same with the premium price, so a card with both prices
            // matches both.
            case FILTER_BY.AVAILABLE_FOR_PURCHASE_WITH_GRIND:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY && aCardArray[i].GetCostOfPurchaseInGrindCurrency() != 0)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY && card.GetCostOfPurchaseInGrindCurrency() != 0; });

                }
            case FILTER_BY.AVAILABLE_FOR_PURCHASE_WITH_PREMIUM:
                if (aIsRemainingDataRequired)
                {
                    for (int i = 0; i < aCardArray.Length; i++)
                    {
                        if (aCardArray[i].pProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY && aCardArray[i].GetCostOfPurchaseInPremiumCurrency() != 0)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        else
                        {
                            mRemainingCard.Add(aCardArray[i]);
                        }
                    }
                    return mFilteredCard.ToArray();
                }
                else
                {
                    return Array.FindAll(aCardArray, delegate (CricketerCard card) { return card.pProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_GAME_CURRENCY && card.GetCostOfPurchaseInPremiumCurrency() != 0; });

                }
            case FILTER_BY.IN_LEVEL:
                {
                    if (aIsRemainingDataRequired)
                    {
                        for (int i = 0; i < aCardArray.Length; i++)
                        {
                            mFilteredCard.Add(aCardArray[i]);
                        }
                        return mFilteredCard.ToArray();
                    }
                    else
                    {
                        return mFilteredCard.ToArray();
                    }
                }
            case FILTER_BY.IN_STORE_PACK:
                {
                    StoreProductData packInfo = null;
                    // A pack card matches only if its pack id resolves and ValidateStoreProduct
                    // accepts the pack. An unknown or rejected pack sends the card to the rest.
                    if (aIsRemainingDataRequired)
                    {
                        for (int i = 0; i < aCardArray.Length; i++)
                        {
                            if (aCardArray[i].pProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_STORE_PACK)
                            {
                                if (StaticGameData.Instance.TryGetStoreProductInfo(aCardArray[i].pProduct._InWhichPack, out packInfo))
                                {
                                    if (StoreProductData.ValidateStoreProduct(packInfo))
                                    {
                                        mFilteredCard.Add(aCardArray[i]);
                                    }
                                    else
                                    {
                                        mRemainingCard.Add(aCardArray[i]);
                                    }
                                }
                                else
                                {
                                    mRemainingCard.Add(aCardArray[i]);
                                }
                            }
                            else
                            {
                                mRemainingCard.Add(aCardArray[i]);
                            }
                        }
                        return mFilteredCard.ToArray();
                    }
                    else
                    {
                        return Array.FindAll(aCardArray, delegate (CricketerCard card)
                        {
                            if (card.mProduct._PurchaseVia == StoreProductData.ConsumeVia.IN_STORE_PACK)
                            {
                                return StaticGameData.Instance.TryGetStoreProductInfo(card.pProduct._InWhichPack, out packInfo) &&
                                   StoreProductData.ValidateStoreProduct(packInfo);
                            }
                            return false;
                        });

                    }
                }
            case FILTER_BY.IN_SET_REWARDS:
                {
                    return mFilteredCard.ToArray();
                }
            case FILTER_BY.IN_EVENT_REWARD:
                {
                    return mFilteredCard.ToArray();
                }
            case FILTER_BY.IN_LEVEL_ASCENDING_ORDER:
                {
                    // Array.Sort is not stable, so cards with equal unlock levels may come out in
                    // any order.
                    Array.Sort(aCardArray, (x, y) => x.UnlockAtLevel().CompareTo(y.UnlockAtLevel()));
                    return aCardArray;
                }
            case FILTER_BY.IN_SET_ASCENDING_ORDER:
                {
                    // Maps the first rewarded cricketer id of each legendary set to that set's
                    // index. Add throws if two sets share a first reward, and the sort's lookup
                    // throws if a card's cricketer is missing from the map. Every card passed here
                    // must be some set's first reward.
                    Dictionary<int, int> indexHolderDic = new Dictionary<int, int>();
                    for (int i = 0; i < StaticGameData.Instance.GetLegendarySetOfMatchesCount(); i++)
                    {
                        LegendaryModeSetOfMatchData _Data = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(i);
                        List<int> _list = _Data.GetRewardedCricketerList();
                        if (_list != null && _list.Count > 0)
                        {
                            indexHolderDic.Add(_list[0], i);
                        }
                    }
                    Array.Sort(aCardArray, (x, y) => indexHolderDic[x.pCricketer._CricketerId].CompareTo(indexHolderDic[y.pCricketer._CricketerId]));
                    indexHolderDic.Clear();
                    return aCardArray;
                }
            case FILTER_BY.GRIND_CURRENCY_ASCENDING_ORDER:
                {
                    Array.Sort(aCardArray, (x, y) => x.GetCostOfPurchaseInGrindCurrency().CompareTo(y.GetCostOfPurchaseInGrindCurrency()));                    
                    return aCardArray;
                }
            case FILTER_BY.PREMIUM_CURRENCY_ASCENDING_ORDER:
                {                    
                    Array.Sort(aCardArray, (x, y) => x.GetCostOfPurchaseInPremiumCurrency().CompareTo(y.GetCostOfPurchaseInPremiumCurrency()));                    
                    return aCardArray;
                }
            case FILTER_BY.BATTING_POWER_ASCENDING_ORDER:
                {                    
                    Array.Sort(aCardArray, (x, y) => y.pCricketer._BaseBattingPower.CompareTo(x.pCricketer._BaseBattingPower));
                    return aCardArray;
                }
            // Reached only with a value outside the enum, since every FILTER_BY member has a case.
            default:
                return null;
        }


    }

    /// <summary>
    /// Returns a copy of the cards that the latest split set aside; any later filter call replaces
    /// them.
    /// </summary>
    public static CricketerCard[] GetRemainingCards()
    {
        if (mRemainingCard != null)
        {
            return mRemainingCard.ToArray();
        }
        return null;
    }

    /// <summary>
    /// The key the comparers use, chosen by the static mSortBy; the final return covers values
    /// outside SORT_BY.
    /// </summary>
    public int _SortPerameter
    {
        get
        {
            switch (mSortBy)
            {
                case SORT_BY.ID:
                    return pCricketer._CricketerId;
                case SORT_BY.PREMIUMCURRENCY:
                    return pProduct._PremiumCurrency;
                case SORT_BY.GRINDCURRENCY:
                    return pProduct._GrindCurrency;
                case SORT_BY.UNLOCKING_LEVEL:
                    return pProduct._UnlockLevel;
            }
            return pCricketer._CricketerId;
        }
    }

    /// <summary>
    /// Static, so it changes the order for every later sort with either comparer; set it before
    /// sorting.
    /// </summary>
    public static void SetSortBy(SORT_BY aType)
    {
        mSortBy = aType;
    }

    public static IComparer GetAscendingComparer()
    {
        if (mAscendingComparer == null)
        {
            mAscendingComparer = new SortAscendingHelper();
        }
        return mAscendingComparer;
    }

    public static IComparer GetDescendingComparer()
    {
        if (mDescendingComparer == null)
        {
            mDescendingComparer = new SortDescendingHelper();
        }
        return mDescendingComparer;
    }
}
