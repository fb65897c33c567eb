using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using ss;

/// <summary>
/// The store tab (screen 5): under each category of the store data, a tile for each product that
/// validates now; tapping a tile opens the product. Cricketer cards are on the player cards tab.
/// </summary>
public class UiStore : UiOverlayScreen
{
    public UIStoreSingleProduct _PfProduct;
    public Text _PfCategory;
    public Transform _Content;

    protected override void Awake()
    {
        base.Awake();
        mID = UiScreenID.SCREEN_STORE;
    }

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    /// <summary>
    /// Built again on each show and after a purchase, so a bought pack or a level reached shows.
    /// </summary>
    private void Refresh()
    {
        foreach (Transform child in _Content)
        {
            Destroy(child.gameObject);
        }
        foreach (string category in StaticGameData.Instance.GetStoreProductCategoryList())
        {
            List<StoreProductData> products = StaticGameData.Instance.GetStoreProductList(category).FindAll(p =>
                !StaticGameData.Instance.pGlobalDataInstance.IsCricketerCard(p._ProductId) && StoreProductData.ValidateStoreProduct(p));
            if (products.Count == 0)
            {
                continue;
            }
            Text header = Instantiate(_PfCategory, _Content);
            header.name = category;
            header.gameObject.GetOrAddComponent<Localize>().Term = category;
            foreach (StoreProductData product in products)
            {
                UIStoreSingleProduct tile = Instantiate(_PfProduct, _Content);
                tile.name = product._ProductId.ToString();
                tile.SetProduct(product);
                tile.OnPurchased = Refresh;
                tile.gameObject.AddComponent<Button>().onClick.AddListener(tile.OnClickProduct);
            }
        }
    }
}
