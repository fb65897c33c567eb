/*
 * Declares a store dialog type that adds nothing to its UiDialog base.
 */
using UnityEngine;
using UnityEngine.UI;
using ss;

public class PurchaseItemPopup : UiDialog
{
	public PurchaseItemPopup()
	{
	}
}
