/// <summary>
/// A reward bracket is measured either by rank or by percentage.
/// </summary>
public enum RewardBracketTypeEnum
{
	eRank,
	ePercentage
};
