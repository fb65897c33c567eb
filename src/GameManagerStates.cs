/// <summary>
/// Top-level game manager lifecycle: loading, running, paused and over.
/// </summary>
public enum GameManagerStates
{
	LOADING = 0,
	LOADING_GAME_PLAY,
	RUNNING,
	PAUSE,
	OVER
}
