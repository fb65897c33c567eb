/// <summary>
/// GameMode selects how a match is played. GamePlayState drives the match state machine through
/// IGamePlay.ChangeState, and GameResult records the outcome. GameRuleStruct carries the
/// per-delivery decision values exposed as IGamePlay.pCurrGameDecisionParameters.
/// </summary>
public enum GameMode
{
	NONE = 0,
	LEGEND,
	EVENT,
	OFFLINE,
	QuickPlay
}

public enum GamePlayState
{
	STATE_IDLE = 0,
	STATE_INITATE_GAME,
	STATE_GET_BOWLER_BATSMAN_READY,
	STATE_WAIT_FOR_USER_INPUT,
	STATE_IN_CORE_LOOP,
	STATE_THIRD_UMPIRE_DISPLAY,
	STATE_APPLY_GAME_RULE,
	STATE_REVIVE,
	STATE_GAME_OVER,

	/// <summary>
	/// The FTUE states form a separate tutorial path beside the normal delivery loop.
	/// </summary>
	STATE_FTUE_INGAME_INTRO,
	STATE_FTUE_IN_CORE_LOOP_FIRST_BALL,
	STATE_FTUE_IN_CORE_LOOP_SECOND_BALL,
	STATE_FTUE_INGAME_FINISHED,
	STATE_FTUE_FINAL_CENEMATICS
}

public enum GameResult
{
	IN_PROGRESS = 0,
	WON,
	LOST,
	/// <summary>
	/// SUPER_OVER is a result value of its own, kept apart from TIE.
	/// </summary>
	SUPER_OVER,
	TIE
}

[System.Serializable]
public struct GameRuleStruct
{
	/// <summary>
	/// The fields use the anti-cheat obscured types, so the values are held masked in memory rather
	/// than as plain ints and bools.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsOverFinished;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	_ValidBallCnt;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsWicket;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsLastWicket;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	_TotalRun;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsSix;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsFour;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	_TelreliaRun;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	_TelreliaBowlFaced;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool 	_IsTelreliaOut;
};
