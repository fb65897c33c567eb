/// <summary>
/// Six reward kinds: tickets, premium, grind, cricketer card, XP, physical reward.
/// </summary>
public enum RewardTypeEnum
{
	eTickets,
	ePremium,
	eGrind,
	eCricketerCard,
	eXp,
	ePhysicalReward
};
