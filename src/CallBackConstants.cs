/// <summary>
/// Tags passed with profile changes so the sync callbacks can tell their cause apart.
/// </summary>
public static class CallBackConstants
{
	public const string TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC = "TAG_ON_PRODUCT_PURCHASE_WALLET_CREDIT_DEBIT_SYNC";
}
