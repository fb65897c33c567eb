/// <summary>
/// Which screen opened a purchase: team change (0) or fixture play (1).
/// </summary>
public enum PurchaseCallScreenFrom
{
	eCHANGE_TEAM = 0,
	eMATCH_FIXTURE_PLAY
};
