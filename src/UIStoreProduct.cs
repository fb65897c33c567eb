using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// Base of the store's product components: one product and what tapping it does. The store popup
/// shows the product; Buy asks for confirmation, pays in the game's currency and gives the product,
/// then the purchased-item popup shows what it gave. A real-money product is refused: this build
/// has no billing service, so it is never paid.
/// </summary>
public abstract class UIStoreProduct : MonoBehaviour
{
    /// <summary>
    /// Called once a purchase is paid and its popup closed.
    /// </summary>
    public System.Action OnPurchased;

    protected StoreProductData mProductData;

    private StorePopup mStorePopup;
    private PurchaseConfirmationPopup mConfirmationPopup;
    private PromocodeRedeemRewardPopup mPurchasedPopup;
    private UiDialog mMessagePopup;

    public StoreProductData pProductData
    {
        get { return mProductData; }
    }

    public virtual void SetProduct(StoreProductData aProductData)
    {
        mProductData = aProductData;
    }

    public void OnClickProduct()
    {
        // Only real-money and in-game-currency products have a Buy button; a card owned or not yet
        // unlocked at the player's level shows Continue.
        bool lIsPurchased = (mProductData._PurchaseVia != StoreProductData.ConsumeVia.IN_APP && mProductData._PurchaseVia != StoreProductData.ConsumeVia.IN_GAME_CURRENCY)
            || (StaticGameData.Instance.pGlobalDataInstance.IsCricketerCard(mProductData._ProductId) && (mProductData.IsPurchasedPreviously() || !mProductData.IsUnlocked()));
        mStorePopup = UiScreenManager.pInstance.ShowPopup("PfStorePopup", OnStorePopupResult, true, true) as StorePopup;
        mStorePopup.SetProductItem(mProductData, lIsPurchased);
    }

    /// <summary>
    /// Buy (1) goes on once the popup has slid out; Close (2) and Continue (3) only close it, and the
    /// back key (-1) is handled by the screen manager.
    /// </summary>
    private void OnStorePopupResult(int aResult)
    {
        if (aResult == UiDialog.BTN_OK)
        {
            UiScreenManager.pInstance.RegisterAnimationCompleteEvent(Purchase);
        }
        if (aResult > 0)
        {
            mStorePopup.Hide();
        }
    }

    private void Purchase()
    {
        UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
        if (mProductData._PurchaseVia == StoreProductData.ConsumeVia.IN_APP)
        {
            Debug.Log("Store: no billing service, product " + mProductData._ProductId + " is not paid");
            ShowMessage(LocalizationKey.KEY_PURCHASE_POPUP_TITLE, "The purchase was not paid.");
            return;
        }
        int lCost = int.Parse(mProductData.GetCost());
        bool lIsGems = mProductData._PremiumCurrency != 0;
        mConfirmationPopup = UiScreenManager.pInstance.ShowPopup("PfPurchaseConfirmationPopup", OnConfirmationResult, true, true) as PurchaseConfirmationPopup;
        mConfirmationPopup.SetIcon(LocalizationKey.KEY_PURCHASE_POPUP_TITLE, LocalizationKey.KEY_PURCHASE_POPUP_INFO, LocalizationKey.KEY_YES, LocalizationKey.KEY_NO,
            lIsGems ? lCost : 0, 0, lIsGems ? 0 : lCost);
    }

    private void OnConfirmationResult(int aResult)
    {
        if (aResult == UiDialog.BTN_OK)
        {
            UiScreenManager.pInstance.RegisterAnimationCompleteEvent(Pay);
        }
        if (aResult > 0)
        {
            mConfirmationPopup.Hide();
        }
    }

    /// <summary>
    /// A balance short of the price refuses the purchase and takes nothing.
    /// </summary>
    private void Pay()
    {
        UiScreenManager.pInstance.UnRegisterAnimationCompleteEvent();
        int lCost = int.Parse(mProductData.GetCost());
        if (mProductData._PremiumCurrency != 0)
        {
            if (!ProfileManager.Instance.ConsumePremiumCurrency(lCost, true, true, CallBackConstants.TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC))
            {
                ShowMessage(LocalizationKey.KEY_NOGEM_PURCHASE_POPUP_TITLE, I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NOGEM_PURCHASE_POPUP_INFO.ToString()));
                return;
            }
        }
        else if (!ProfileManager.Instance.ConsumeGrindCurrency(lCost, true, true, CallBackConstants.TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC))
        {
            ShowMessage(LocalizationKey.KEY_NOCOIN_PURCHASE_POPUP_TITLE, I2Utility.Instance.GetTermValue(LocalizationKey.KEY_NOCOIN_PURCHASE_POPUP_INFO.ToString()));
            return;
        }
        GiveProduct();
        VRManager.pVRManagerInstance.pUiTopBar.OnUserProfileDataUpdate();
        mPurchasedPopup = UiScreenManager.pInstance.ShowPopup("PfPromocodeRedeemRewardPopup", OnPurchasedPopupResult, false, true) as PromocodeRedeemRewardPopup;
        mPurchasedPopup.SetInfo(mProductData);
    }

    /// <summary>
    /// A card is the product itself; other products hold currencies, energy, XP, RP and store items.
    /// The product always goes to the inventory, which also runs its achievement check.
    /// </summary>
    private void GiveProduct()
    {
        GlobalData lGlobal = StaticGameData.Instance.pGlobalDataInstance;
        for (int i = 0; !lGlobal.IsCricketerCard(mProductData._ProductId) && i < mProductData._ItemList.Length; i++)
        {
            int lItem = mProductData._ItemList[i];
            int lCount = mProductData._ItemCountList[i];
            StoreProductData lItemProduct;
            if (lItem == lGlobal._StoreItemIdForGrindCurrency)
                ProfileManager.Instance.AddGrindCurrency(lCount);
            else if (lItem == lGlobal._StoreItemIdForPremiumCurrency)
                ProfileManager.Instance.AddPremiumCurrency(lCount);
            else if (lItem == lGlobal._StoreItemIdForEnergy)
                ProfileManager.Instance.AddEnergy(lCount);
            else if (lItem == lGlobal._StoreItemIdForXP)
                ProfileManager.Instance.AddXp(lCount);
            else if (lItem == lGlobal._StoreItemIdForRP)
                ProfileManager.Instance.AddReputationPoint(lCount);
            else if (StaticGameData.Instance.TryGetStoreProductInfo(lItem, out lItemProduct))
                ProfileManager.Instance.AddItemToInventory(lItemProduct, (uint)lCount);
            else
                ProfileManager.Instance.AddItemToInventory(lItem, (uint)lCount, true);
        }
        ProfileManager.Instance.AddItemToInventory(mProductData, 1);
    }

    private void OnPurchasedPopupResult(int aResult)
    {
        if (aResult > 0)
        {
            mPurchasedPopup.Hide();
            if (OnPurchased != null)
            {
                OnPurchased();
            }
        }
    }

    private void ShowMessage(LocalizationKey aTitle, string aBody)
    {
        mMessagePopup = UiScreenManager.pInstance.ShowPopup("PfGenericPopup2Btn", OnMessageResult, true, true);
        mMessagePopup.SetTitleText(aTitle);
        mMessagePopup.SetBodyText(aBody);
        mMessagePopup._TextButton[0].gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_OK.ToString();
        mMessagePopup._TextButton[1].transform.parent.gameObject.SetActive(false);
    }

    private void OnMessageResult(int aResult)
    {
        if (aResult > 0)
        {
            mMessagePopup.Hide();
        }
    }
}
