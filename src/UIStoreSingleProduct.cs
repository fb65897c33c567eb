using UnityEngine;
using UnityEngine.UI;
using ss;

/// <summary>
/// Adds nothing to UIStoreProduct.
/// </summary>
public class UIStoreSingleProduct : UIStoreProduct
{
}
