/// <summary>
/// Application and match lifecycle events: game over, focus loss, pause and quit.
/// </summary>
public enum EEventConstants
{
	GAME_OVER,
	APP_FOCUS_LOST,
	APP_PAUSE,
	APP_QUIT
}
