/// <summary>
/// Roles a participant can take on the field, numbered from zero.
/// </summary>
public enum ActorType
{
	STRIKER = 0,
	NONSTRIKER,
	BOWLER,
	FIELDER,
	WICKETKEEPER,
	TELRELIA,
	UMPIRE
}
