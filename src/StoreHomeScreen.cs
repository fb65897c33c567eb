/*
 * Shows one store product shortcut and a no-internet marker on the home screen. Start looks up the
 * product by _ProductId. Once the profile is initialized, Validate configures the product button
 * and shows it only while the product validates. The same Validate runs on every product status
 * callback while the screen is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreHomeScreen : MonoBehaviour
{
    public int _ProductId = 5000;
    private StoreProductData mProductData;

    [SerializeField]
    private GameObject _WatchAdNoInternet;

    [SerializeField]
    private Button _pfStoreSingleProduct;

    public void Start()
    {
        
        if (ProfileManager.Instance.IsGameOffline)
        {
            _WatchAdNoInternet.SetActive(true);
        }
        else
        {
            _WatchAdNoInternet.SetActive(false);
        }

        if (StaticGameData.Instance.TryGetStoreProductInfo(_ProductId, out mProductData))
        {
            StartCoroutine(Init());
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so on first enable mProductData is still null and Start's
        // coroutine does the first validation.
        StoreProductData.RegisterOnProductStatusUpdateCallBack(Validate);

        if (mProductData != null)
        {
            Validate(mProductData);
        }
    }

    private void OnDisable()
    {
        StoreProductData.UnRegisterOnProductStatusUpdateCallBack(Validate);
    }

    IEnumerator Init()
    {
        if (!ProfileManager.Instance.IsGameOffline)
        {
            yield return new WaitUntil(() => ProfileManager.Instance.IsInitizlized());
            Validate(mProductData);
        }
    }

    void Validate(StoreProductData aProductData)
    {
        // The status callback fires for every product, so updates for other ids are ignored.
        if (aProductData._ProductId != _ProductId)
        {
            return;
        }
        // The shortcut shows only while its product can be bought.
        _pfStoreSingleProduct.GetComponent<UIStoreSingleProduct>().SetProduct(aProductData);
        _pfStoreSingleProduct.gameObject.SetActive(StoreProductData.ValidateStoreProduct(aProductData));
    }

    public void OnClickProduct()
    {
        // Forwards the click to the product button's own listeners.
        _pfStoreSingleProduct.onClick.Invoke();
    }
}
