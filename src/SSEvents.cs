/// <summary>
/// All the events being sent in the game.
/// </summary>
public enum SSEvents
{
	/// <summary>
	/// Game manager state changed.
	/// </summary>
	GAME_MANAGER_STATE = 0,

	/// <summary>
	/// Game play state changed.
	/// </summary>
	GAME_PLAY_STATE,

	/// <summary>
	/// Game play specific events.
	/// </summary>
	GAME_PLAY_EVENTS,

	/// <summary>
	/// Ball flight complete.
	/// </summary>
	BALL_COMPLETE,

	/// <summary>
	/// Asset manifest has been downloaded.
	/// </summary>
	ASSET_MANIFEST_DOWNLOADED,

	/// <summary>
	/// Multiplayer database has been downloaded.
	/// </summary>
	MULTIPLAYERDB_DOWNLOADED,

	/// <summary>
	/// Score update on live board
	/// </summary>
	INGAME_SCORE_UPDATE
}
