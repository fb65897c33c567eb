using UnityEngine;
using UnityEngine.UI;
using ss;

/// <summary>
/// One product's tile: its title and price on one line (a real-money product shows how it is
/// bought instead of a price).
/// </summary>
public class UIStoreSingleProduct : UIStoreProduct
{
    public Text _TextInfo;

    public override void SetProduct(StoreProductData aProductData)
    {
        base.SetProduct(aProductData);
        string lCost = aProductData.GetCost();
        LocalizationKey lCurrency = aProductData._PremiumCurrency != 0 ? LocalizationKey.KEY_GEMS : LocalizationKey.KEY_COINS;
        _TextInfo.text = I2Utility.Instance.GetTermValue(aProductData._Title) + "  "
            + (lCost == null ? aProductData._PurchaseVia.ToString() : lCost + " " + I2Utility.Instance.GetTermValue(lCurrency.ToString()));
    }
}
