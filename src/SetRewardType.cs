/// <summary>
/// The kinds of reward a legendary set or a result screen hands out. UiAnimation flies them to the
/// top bar in this order.
/// </summary>
public enum SetRewardType
{
	XP,
	RP,
	GRINDCURRENCY,
	PREMIUMCURRENCY,
	INVENTORY_ITEM,
	ENERGY,
	CARD
}
