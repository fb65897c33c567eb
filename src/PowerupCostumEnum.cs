/// <summary>
/// Enums for unlock eligibility, event timing, fixture lock status and fixture tile kind.
/// </summary>
public enum EligibilityTypeEnum
{
	eLevel,
	eRP,
	eRarrity_Rare,
	eRarrity_Common,
	eRarrity_Legendary,
	eRarrity_Uncommon,
	eEventTickets,
	ePremium,
	eGrind,
	eNone
};

public enum EventTypeEnum
{
	eCurrent = 0,
	ePast,
	eFuture,
	eNone
};

public enum FixtureStatus
{
	LOCKED = 0,
	WON,
	UNLOCKED
};

public enum FixtureTileType
{
	MILESTONE = 0,
	FIXTURE
};
