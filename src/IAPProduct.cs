/*
 * Holds one product's store and backend identifiers; GetProductId returns only the Play Store one.
 */
using UnityEngine;

[System.Serializable]
public class IAPProduct {
    [SerializeField] public string _PlayStoreId;
    [SerializeField] public string _AppleStoreId;
    [SerializeField] public string _BackendInventoryID;

    public string GetProductId() {
        return _PlayStoreId;
    }
}
