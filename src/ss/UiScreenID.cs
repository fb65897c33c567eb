	
/*
 * Defines integer constants that identify screens, grouped by mode with gaps between the groups.
 * Top-level screens use 1 to 9, legend and event screens 16 to 25, offline screens 32 to 39, and
 * season mode screens 40, 41 and 48 to 52.
 */
namespace ss
{
	/// <summary>
	/// No value in 10 to 15, 26 to 31 or 42 to 47 is defined, so a plain loop over an id range
	/// would pass through ids with no screen.
	/// </summary>
	public class UiScreenID
	{
		public const int SCREEN_HOME = 1;

		public const int SCREEN_LEGEND = 2;
		
		public const int SCREEN_QUICK = 3;
		
		public const int SCREEN_WORLD_SERIES = 4;

		public const int SCREEN_STORE = 5;

		public const int SCREEN_EVENTS = 6;
		
		public const int SCREEN_EVENTCRICKETER_SELECTION = 7;
		
		public const int SCREEN_EVENT_LEADERBOARD = 8;
		
		public const int SCREEN_PLAYERCARDS = 9;

		public const int SCREEN_LEGEND_PREMATCH = 16;
		
		public const int SCREEN_LEGEND_HUD = 17;
		
		public const int SCREEN_LEGEND_WIN = 18;
		
		public const int SCREEN_LEGEND_LOSE = 19;
		
		public const int SCREEN_LEGEND_GAME = 20;
		
		public const int SCREEN_EVENT_HUD = 21;
		
		public const int SCREEN_EVENT_WIN = 22;

		public const int SCREEN_EVENT_LOSE = 23;
		
		public const int SCREEN_EVENT_DRAW = 24;
		
		public const int SCREEN_EVENT_GAME = 25;
		
		public const int SCREEN_OFFLINE_GAME = 32;
		
		public const int SCREEN_OFFLINE_HUD = 33;
		
		public const int SCREEN_OFFLINE_SCORE_BOARD = 34;
		
		public const int SCREEN_OFFLINE_BATSMAN_SELECTION = 35;
		
		public const int SCREEN_OFFLINE_TEAM_SELECTION_SCREEN = 36;
		
		public const int SCREEN_OFFLINE_FIXTURE = 37;

		public const int SCREEN_OFFLINE_TARGET_SCREEN = 38;

		public const int SCREEN_OFFLINE_CONGRATULATION_SCREEN = 39;

		public const int SCREEN_SEASON_MODE_GAME = 40;

		public const int SCREEN_SEASON_MODE_HUD = 41;

		public const int SCREEN_SEASON_MODE_SCORE_BOARD = 48;

		public const int SCREEN_SEASON_MODE_BATSMAN_SELECTION = 49;
		
		public const int SCREEN_SEASON_MODE_TEAM_SELECTION_SCREEN = 50;

		public const int SCREEN_SEASON_MODE_FIXTURE = 51;

		public const int SCREEN_SEASON_MODE_TARGET_SCREEN = 52;
	}
}
