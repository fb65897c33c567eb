/*
 * Describes a store product read from serialized data and decides whether it may be offered.
 * Prices, bundled items and an optional sale window come from the serialized fields. Init fixes
 * the window's start, taken from _StartDateAndTime or else from the first unlock time saved in
 * PlayerPrefsPlus, then derives the current ProductStatus and notifies listeners.
 * ValidateStoreProduct reads that status, so a time-bound product is rejected until Init has run.
 * Status listeners are static and shared by all products.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreProductData : IAPProduct
{
    public enum ProductStatus
    {
        NONE,
        WILL_LAUNCH_IN_FUTURE,
        LAUNCH,
        LAUNCHED_IN_PAST,
    }

    public delegate void OnProductStatusUpdateDelegate(StoreProductData aData);

    public enum TimerStatus
    {
        INITIALIZING,
        TIMER_ERR,
        RUNNING,
        TIMER_FINISHED,
        TIMER_NOT_REGISTERED,
    }

    public enum ConsumeVia
    {
        AD,
        IN_GAME_CURRENCY,
        IN_APP,
        IN_EVENT,
        IN_LEGEND,
        FREE,
        IN_STORE_PACK,
    }

    /// <summary>
    /// Invoked from ItemIsAddedToInventory with the inventory count ProfileManager reports at that
    /// moment.
    /// </summary>
    public Action<int> OnAddedToInventory;

    [SerializeField]
    public int _ProductId;

    [SerializeField]
    public bool _Launch;

    [SerializeField]
    public string _Category;

    [SerializeField]
    public string _CategoryType;

    [SerializeField]
    public string _IconUrl;

    [SerializeField]
    public string _IconUrl2;

    [SerializeField]
    public string _CurrencyIconUrl;

    /// <summary>
    /// _ItemList and _ItemCountList run in parallel: the count at each index belongs to the item at
    /// the same index.
    /// </summary>
    [SerializeField]
    public int[] _ItemList;

    [SerializeField]
    public int[] _ItemIdList;

    [SerializeField]
    public int[] _ItemCountList;

    [SerializeField]
    public string _Title;

    [SerializeField]
    public ConsumeVia _PurchaseVia;

    [SerializeField]
    public int _GrindCurrency;

    [SerializeField]
    public int _PremiumCurrency;

    [SerializeField]
    public int _SellDiscount;

    [SerializeField]
    public int _UnlockLevel;

    [SerializeField]
    public string _StartDateAndTime;

    [SerializeField]
    public double _ValidForSeconds;

    [SerializeField]
    public int _LiquidatePercentage;

    [SerializeField]
    public int _InWhichPack;

    private string mUniqueId = string.Empty;

    private DateTime? mStartDateAndTime;

    private DateTime? mEndDateTime;

    /// <summary>
    /// This is the prefix of the PlayerPrefsPlus key; product 42 stores its unlock time under
    /// PRODUCT_UNLOCKED_DATETIME42.
    /// </summary>
    public const string PRODUCT_UNLOCKED_DATETIME = "PRODUCT_UNLOCKED_DATETIME";

    public Action OnProductStatusLaunch;

    /// <summary>
    /// Because this is static, one subscriber list receives the status updates of every product.
    /// </summary>
    private static OnProductStatusUpdateDelegate mOnProductStatusChangeCallback;

    private ProductStatus mCurrProductStatus;

    private TimerStatus mCurrTimerStatus = TimerStatus.TIMER_NOT_REGISTERED;

    private bool mIsInitialized;

    public StoreProductData()
    {
    }

    public bool IsTimeBound()
    {
        if (this._ValidForSeconds > 0)
            return true;

        return false;
    }

    /// <summary>
    /// Reads the saved unlock time; a missing, empty or unparsable value gives null. The round-trip
    /// string ends in a UTC designator, so DateTime.TryParse returns it converted to local time,
    /// which matches the DateTime.Now comparisons in Init.
    /// </summary>
    public DateTime? pUnlockedAtDate
    {
        get
        {
            var lTimeStr = PlayerPrefsPlus.GetString(PRODUCT_UNLOCKED_DATETIME + this._ProductId, string.Empty);
            DateTime lTimeObj;
            if (!string.IsNullOrEmpty(lTimeStr) && DateTime.TryParse(lTimeStr, out lTimeObj))
                return lTimeObj;



            return null;
        }
    }

    /// <summary>
    /// ToLocalTime treats text with no time zone as UTC. Text that fails to parse, including null
    /// or empty, gives null.
    /// </summary>
    private DateTime? ConvertUtcTimeStringToLocalDateTime(string aStr)
    {
        DateTime lTimeObj;
        if (DateTime.TryParse(aStr, out lTimeObj))
        {
            return lTimeObj.ToLocalTime();
        }

        return null;
    }

    /// <summary>
    /// Only a parsed value is cached; while the result is null, the string is parsed again on every
    /// call.
    /// </summary>
    public DateTime? GetStartDateAndTime()
    {
        if (!mStartDateAndTime.HasValue)
            mStartDateAndTime = ConvertUtcTimeStringToLocalDateTime(this._StartDateAndTime);

        return mStartDateAndTime;
    }

    public bool IsPurchasedPreviously()
    {
        Debug.Log("UNCOMMENT the BELOW LINE and COMMENT LAST LINE AFTER USER INVENTORY IMPL IS DONE");

        return ProfileManager.Instance.IsInventoryHasItem(this._ProductId);
    }

    /// <summary>
    /// The price after the discount in the game's currency, premium first as the store popup shows
    /// it. A real-money price comes from the billing service, which this build has none of: null.
    /// </summary>
    public string GetCost()
    {
        if (this._PurchaseVia != ConsumeVia.IN_GAME_CURRENCY)
            return null;

        // A grind price of 500 with a 10 percent discount gives 500 - 5000/100 = 450.
        if (this._PremiumCurrency != 0)
            return (this._PremiumCurrency - ((this._PremiumCurrency * this._SellDiscount) / 100)).ToString();

        return (this._GrindCurrency - ((this._GrindCurrency * this._SellDiscount) / 100)).ToString();
    }

    /// <summary>
    /// The product is unlocked once the player's current level reaches _UnlockLevel, inclusive.
    /// </summary>
    public bool IsUnlocked()
    {
        return ProfileManager.Instance.GetCurrLevel() >= this._UnlockLevel;
    }

    /// <summary>
    /// Overwrites any earlier time with the present moment in UTC round-trip format. Init calls
    /// this only when no time is saved yet, so the first unlock time is the one kept.
    /// </summary>
    public void SaveUnlockingTime(bool aUpdateToServerFlag = false, string aTag = null)
    {
        PlayerPrefsPlus.SetString(PRODUCT_UNLOCKED_DATETIME + this._ProductId, DateTime.UtcNow.ToString("o"));
    }

    public void ItemIsAddedToInventory()
    {
        if (OnAddedToInventory != null)
        {
            OnAddedToInventory(ProfileManager.Instance.GetInventoryItemCount(this._ProductId));
        }
    }

    /// <summary>
    /// Checks run in order. A KEY_STORE_PACKS product already owned is rejected. Otherwise it must
    /// be launched and unlocked, and a time-bound product must also be in LAUNCH status. That
    /// status is set only by Init, so before Init it is NONE and the product is rejected.
    /// </summary>
    public static bool ValidateStoreProduct(StoreProductData aProduct)
    {
        if (aProduct._Category == "KEY_STORE_PACKS" && aProduct.IsPurchasedPreviously())
            return false;

        if (aProduct._Launch && aProduct.IsUnlocked())
        {
            if (aProduct.IsTimeBound())
            {
                if (aProduct.GetProductStatus() == ProductStatus.LAUNCH)
                    return true;
                else
                    return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Removing before adding keeps each delegate subscribed once, however often it registers.
    /// </summary>
    public static void RegisterOnProductStatusUpdateCallBack(OnProductStatusUpdateDelegate aCallback)
    {
        mOnProductStatusChangeCallback -= aCallback;
        mOnProductStatusChangeCallback += aCallback;
    }

    public static void UnRegisterOnProductStatusUpdateCallBack(OnProductStatusUpdateDelegate aCallback)
    {
        mOnProductStatusChangeCallback -= aCallback;
    }

    /// <summary>
    /// Notifies the shared static listeners, then this product's own launch listener, then
    /// refreshes the sale badge, whatever the new status is.
    /// </summary>
    public void InvokeOnProductStatusUpdateCallBack()
    {
        if (mOnProductStatusChangeCallback != null)
            mOnProductStatusChangeCallback(this);

        if (OnProductStatusLaunch != null)
            OnProductStatusLaunch();

        UiBadgeManager.Instance.BadgeUpdated(UiBadgeManager.BADGE_TYPE.SALE_TAG);
    }

    /// <summary>
    /// A time-bound product runs _ValidForSeconds from its start date, or, without one, from the time
    /// it was first unlocked.
    /// </summary>
    public void Init()
    {
        // Without a parsable start date, an unlocked product falls back to its unlock time, saving
        // the present moment on the first such call. A locked product gets no window yet.
        if (GetStartDateAndTime() == null && IsUnlocked())
        {
            if (!pUnlockedAtDate.HasValue)
                SaveUnlockingTime();
            mStartDateAndTime = pUnlockedAtDate;
        }
        mIsInitialized = true;
        // With no start time there is no status change and no notification, so the status keeps
        // its previous value.
        if (!mStartDateAndTime.HasValue)
            return;

        // A start of 10:00 with 3600 seconds ends at 11:00. At 9:00 the product will launch in
        // future, at 10:30 it is LAUNCH, and from 11:00 on it is LAUNCHED_IN_PAST. A product that
        // is not time-bound ends no later than it starts, so it never reaches LAUNCH.
        mEndDateTime = mStartDateAndTime.Value.AddSeconds(this._ValidForSeconds);
        if (DateTime.Now < mStartDateAndTime.Value)
            mCurrProductStatus = ProductStatus.WILL_LAUNCH_IN_FUTURE;
        else if (DateTime.Now < mEndDateTime.Value)
            mCurrProductStatus = ProductStatus.LAUNCH;
        else
            mCurrProductStatus = ProductStatus.LAUNCHED_IN_PAST;
        InvokeOnProductStatusUpdateCallBack();
    }

    public ProductStatus GetProductStatus()
    {
        return mCurrProductStatus;
    }
}
