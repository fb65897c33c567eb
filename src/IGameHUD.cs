/// <summary>
/// Contract for the in-game HUD. Input actions arrive as On* calls, and receivers take score cards,
/// run-button state and gameplay events; switches control interactivity and visibility.
/// </summary>
public interface IGameHUD
{
	void OnPause(bool isButtonTapped = true);
	
	// INput Event function
	void OnBowl();
	void OnReplySkip();
	void OnRun();
	void OnCancel();
	void OnDive();
	void OnLoft(bool on);
	
	void OnEnable();
	void OnDisable();

	void ScoreUpdateReceiver(ScoreCard aScoreInfo); // Batting score card
	void RunButtonState(RunScript.RunButtonType aRunType, bool aFlag);
	void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent);
	void MakeInteractive(bool inteactive);
	void HideUI(bool hide);
};
