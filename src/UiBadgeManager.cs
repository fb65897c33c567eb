using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages badge notifications for the UI system.
/// </summary>
public class UiBadgeManager : MonoBehaviour
{
    /// <summary>
    /// Enum defining different badge types in the system.
    /// </summary>
    public enum BADGE_TYPE
    {
        NEW_CRICKETER,           // Badge for newly acquired cricketer cards
        CRICKETER_AVAILABLE_FOR_PURCHASE, // Badge for cricketers available to purchase
        SALE_TAG                 // Badge for items on sale
    }

    /// <summary>
    /// Counter structure for tracking badges.
    /// </summary>
    private struct BadgeCounter
    {
        public BADGE_TYPE _Type;
        public int _Cnt;
    }

    // Callback triggered when badge count is updated
    private static Action<BADGE_TYPE, int> OnBadgeUpdate;

    // Singleton instance of the badge manager
    private static UiBadgeManager sBadgeManager;

    // List of badge counters
    private List<BadgeCounter> mList_BadgeCounters = new List<BadgeCounter>();

    /// <summary>
    /// Gets the singleton instance of UiBadgeManager.
    /// </summary>
    public static UiBadgeManager Instance
    {
        get
        {
            return sBadgeManager;
        }
    }

    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // Set the singleton instance
        sBadgeManager = this;
        
        // Initialize badge counters for all badge types
        BADGE_TYPE[] types = Enum.GetValues(typeof(BADGE_TYPE)) as BADGE_TYPE[];
        // One counter is added per enum value, in declaration order.
        for (int i = 0; i < types.Length; i++)
        {
            BadgeCounter counter = new BadgeCounter();
            counter._Type = types[i];
            mList_BadgeCounters.Add(counter);
        }
    }

    /// <summary>
    /// Registers a callback to be notified of badge updates.
    /// </summary>
    /// <param name="aCallBack">The callback method to register.</param>
    public static void RegisterForBadgeUpdate(Action<BADGE_TYPE, int> aCallBack)
    {
        OnBadgeUpdate += aCallBack;
    }

    /// <summary>
    /// Unregisters a callback from badge update notifications.
    /// </summary>
    /// <param name="aCallBack">The callback method to unregister.</param>
    public static void UnRegisterForBadgeUpdate(Action<BADGE_TYPE, int> aCallBack)
    {
        OnBadgeUpdate -= aCallBack;
    }

    /// <summary>
    /// Checks the current badge count for a specific badge type.
    /// </summary>
    /// <param name="aType">The badge type to check.</param>
    /// <returns>The current count for the specified badge type.</returns>
    public int ChkForBadge(BADGE_TYPE aType)
    {
        // Counts are worked out fresh from the profile or store data on every call and are never
        // cached.
        int cnt = 0;

        switch (aType)
        {
            case BADGE_TYPE.NEW_CRICKETER:
                // Count all owned cricketer cards that are marked as new
                CricketerCard[] list = ProfileManager.Instance.GetOwnedCricketerCards();
                for (int j = 0; j < list.Length; j++)
                {
                    if (list[j].pIsBadgeNewCardShowing)
                    {
                        cnt++;
                    }
                }
                break;

            case BADGE_TYPE.CRICKETER_AVAILABLE_FOR_PURCHASE:
                // Count all not owned cricketer cards that are available for purchase
                CricketerCard[] allNotOwnedCricketerCard = ProfileManager.Instance.GetNotOwnedCricketerCards();
                for (int j = 0; j < allNotOwnedCricketerCard.Length; j++)
                {
                    if (allNotOwnedCricketerCard[j].pIsBadgeAvailableForPurchase)
                    {
                        cnt++;
                    }
                }
                break;

            case BADGE_TYPE.SALE_TAG:
                // Count all store products that are valid and have a discount
                for (int j = 0; j < StaticGameData.Instance.GetAllStoreProductArray().Count; j++)
                {
                    if (ValidateStoreProductForSaleTag(StaticGameData.Instance.GetAllStoreProductArray()[j]))
                    {
                        cnt++;
                    }
                }
                break;
        }
        return cnt;
    }

    /// <summary>
    /// Notifies that a badge count has been updated.
    /// </summary>
    /// <param name="aType">The type of badge that was updated.</param>
    public void BadgeUpdated(BADGE_TYPE aType)
    {
        // Listeners get the freshly computed count for the type that changed.
        if (OnBadgeUpdate != null)
        {
            OnBadgeUpdate(aType, ChkForBadge(aType));
        }
    }

    /// <summary>
    /// Validates whether a store product qualifies for sale badge display.
    /// </summary>
    /// <param name="aProduct">The store product to validate.</param>
    /// <returns>True if the product is valid and has a discount, false otherwise.</returns>
    public bool ValidateStoreProductForSaleTag(StoreProductData aProduct)
    {
        // A zero or negative discount means no sale tag, without running the general product
        // check.
        if (aProduct._SellDiscount <= 0)
        {
            return false;
        }

        return StoreProductData.ValidateStoreProduct(aProduct);
    }
}
