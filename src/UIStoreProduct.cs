using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Abstract base with no members. Store product components derive from it.
/// </summary>
public abstract class UIStoreProduct : MonoBehaviour
{
}
