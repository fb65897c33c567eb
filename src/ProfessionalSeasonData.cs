/*
 * Plain value types for season events: eligibility checks, reward brackets and their reward
 * blocks, per-match base rewards with multipliers, event details and leaderboard rows. Each
 * constructor only copies its arguments into fields. Copying one of these structs copies the
 * fields, but any List field still points to the same list.
 */
using System.Collections.Generic;

public struct EligibilityData
{
	public EligibilityTypeEnum _Type;
	public int _Value;
	public bool _IsEligible;

	public EligibilityData( EligibilityTypeEnum aType, int aValue, bool aIsEligible ) {
		_Type = aType;
		_Value = aValue;
		_IsEligible = aIsEligible;
	}
}

public struct EventRewardData
{
	public RewardBracketTypeEnum _BracketType;
	public string _BracketName;
	public int _BracketRangeMin;
	public int _BracketRangeMax;
	/// <summary>
	/// The list is stored as given, not copied, so later edits to it show through every copy of the
	/// struct.
	/// </summary>
	public List<RewardBlock> _RewardBlockList;

	public EventRewardData( RewardBracketTypeEnum aType, string aName, int aMin, int aMax, List<RewardBlock> aBlockList ) {
		_BracketType = aType;
		_BracketName = aName;
		_BracketRangeMin = aMin;
		_BracketRangeMax = aMax;
		_RewardBlockList = aBlockList;
	}
}

/// <summary>
/// Marked serializable so Unity can store reward blocks in inspector fields.
/// </summary>
[System.Serializable]
public struct RewardBlock
{
	public RewardTypeEnum _Type;
	public int _Value;
	public string _PhysicalRewUrl;
	public string _PhysicalRewName;

	/// <summary>
	/// The URL and name default to null, so a block built from only a type and value carries
	/// neither.
	/// </summary>
	public RewardBlock( RewardTypeEnum aType, int aValue, string aPhysicalRewUrl = null, string aPhysicalRewName = null ) {
		_Type = aType;
		_Value = aValue;
		_PhysicalRewUrl = aPhysicalRewUrl;
		_PhysicalRewName = aPhysicalRewName;
	}
}

public struct MatchRewardData
{
	public int _BaseTrophy;
	public int _BasePremium;
	public int _BaseGrind;
	public int _BaseXP;
	public List<float> _TrophyMultiplier;
	public List<float> _CurrencyMultiplier;

	public MatchRewardData( int aBaseTrophy, int aBasePremium, int aBaseGrind, int aBaseXP, List<float> aTrophyMultiplier, List<float> aCurrencyMultiplier ) {
		_BaseTrophy = aBaseTrophy;
		_BasePremium = aBasePremium;
		_BaseGrind = aBaseGrind;
		_BaseXP = aBaseXP;
		_TrophyMultiplier = aTrophyMultiplier;
		_CurrencyMultiplier = aCurrencyMultiplier;
	}
}

public struct EventDetailData
{
	public List<string> _StadiumNames;
	public List<int> _TeamIds;
	public List<int> _OverLimits;
	public string _EventDisplayURL;
	public string _EventBadgeURL;
	public int _LbMinTrophyReq;
	public string _LbScoreId;

	public EventDetailData( List<string> aStadiumNames, List<int>aTeamIds, List<int> aOverLimits, string aEventDisplayURL, string aEventBadgeURL, int aLbMinTrophyReq, string aLbScoreId ) {
		_StadiumNames = aStadiumNames;
		_TeamIds = aTeamIds;
		_OverLimits = aOverLimits;
		_EventDisplayURL = aEventDisplayURL;
		_EventBadgeURL = aEventBadgeURL;
		_LbMinTrophyReq = aLbMinTrophyReq;
		_LbScoreId = aLbScoreId;
	}
}

public struct LeaderboardData
{
	public ulong _Rank;
	public string _Name;
	public double _Trophies;
	public int _RewardBracket;

	public LeaderboardData( ulong aRank, string aName, double aTrophies, int aRewardBracket ) {
		_Rank = aRank;
		_Name = aName;
		_Trophies = aTrophies;
		_RewardBracket = aRewardBracket;
	}
}
