/// <summary>
/// Contract for the match controller. It covers state changes through ChangeState, delivery and
/// player setup, saving and deleting a match, revive handling, and read access to teams, lineups,
/// score card, result and per-delivery rule values.
/// </summary>
public interface IGamePlay
{
	void ChangeState(GamePlayState aNextState);
	void StartBowling();
	void LoadNextBatsMan();
	void LoadNextBowler();
	void SetBowlingBattingParamForEachDelivery(bool setField = false);
	string GetDelivery();
	void Restart();
	void Revive();
	void CancelRevive();
	void SaveMatch();
	void DeleteSavedMatch();
	ThirdUmpireDisplay ShowThirdUmpireDigitalScreen();
	string GetUniqueMatchID();

	GameMode pGameMode
	{
		get;
	}

	MatchDataBase pCurrMatchData
	{
		get;
	}

	CharacterLoader pCharacterLoader
	{
		get;
		set;
	}

	ScoreCard pScoreCardData
	{
		get;
	}

	GameResult pResult
	{
		get;
		set;
	}

	GamePlayState pCurrGamePlayState
	{
		get;
	}

	CutSceneManager pCutSceneManagerInstance
	{
		get;
		set;
	}

	bool pSuperOverFlag
	{
		get;
		set;
	}

	GameManager pGameManagerRef
	{
		get;
	}

	bool pGameOverFlag
	{
		get;
	}

	bool pIsLastBall
	{
		get;
		set;
	}

	bool pIsUserControlSetManually
	{
		get;
		set;
	}

	/// <summary>
	/// GameRuleStruct is a struct, so the getter returns a copy. To change a field, modify that
	/// copy and assign the whole struct back through the setter.
	/// </summary>
	GameRuleStruct pCurrGameDecisionParameters
	{
		get;
		set;
	}

	BattingLineup pBattingLineup
	{
		get;
	}

	BowlingLineup pBowlingLineup
	{
		get;
	}

	bool pCutSceneFlag
	{
		get;
	}

	TeamDataContainer pBattingTeam
	{
		get;
	}

	TeamDataContainer pBowlingTeam
	{
		get;
	}
}
