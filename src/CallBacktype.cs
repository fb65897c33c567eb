/// <summary>
/// What a server sync callback reports on: the profile scores, the player attributes, the
/// inventory or the wallet.
/// </summary>
public enum CallBacktype
{
	eScore,
	eAttribute,
	eInventory,
	eWallet
}
