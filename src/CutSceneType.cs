/// <summary>
/// Identifies each cut scene the game can play, numbered from zero in declaration order.
/// ICutsceneHandler.PlayCutScene takes an array of these values.
/// </summary>
public enum CutSceneType
{
	Telrelia_Celebration_Raise_Bat = 0,
	Telrelia_Out,
	FilerderCelebration,
	BowlerEntry,
	Telrelia_Glove_Kiss,
	Telrelia_Entry,
	Stadium_Intro,
	OtherBatsMan_Out,
	Two_Batsman_Entry,

	Batsman_Win_Reaction,
	Batsman_Lose_Reaction,

	Fielder_Match_Lose_Reaction,
	Fielder_Match_Win_Reaction,

	Fielder_Lose_Exit,

	Striker_Back_To_Pavilion,
	Striker_Entry_To_Ground,

	Batsman_50_100_Celebration,
	Batsman_Celebration_Boundary,

	Batsman_Lose_Exit,

	Nonstriker_Back_To_Pavilion,
	Nonstriker_Entry_Into_Ground,

}
