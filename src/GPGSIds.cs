/// <summary>
/// Achievement id strings, one public const per achievement, read statically wherever an
/// achievement is referenced.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Being const, each value is compiled into the code that reads it, so editing one requires
	/// rebuilding every assembly that uses it.
	/// </summary>
	public const string achievement_little_master = "YOUR_ACHIEVEMENT_ID_LITTLE_MASTER";
	public const string achievement_veteran_captain = "YOUR_ACHIEVEMENT_ID_VETERAN_CAPTAIN";
	public const string achievement_rising_star = "YOUR_ACHIEVEMENT_ID_RISING_STAR";
	public const string achievement_challenger = "YOUR_ACHIEVEMENT_ID_CHALLENGER";
	public const string achievement_master = "YOUR_ACHIEVEMENT_ID_MASTER";
	public const string achievement_professional_iii = "YOUR_ACHIEVEMENT_ID_PROFESSIONAL_III";
	public const string achievement_legend_ii = "YOUR_ACHIEVEMENT_ID_LEGEND_II";
	public const string achievement_legend = "YOUR_ACHIEVEMENT_ID_LEGEND";
	/// <summary>
	/// The hit-fours and hit-sixes families have only I, II and III ids, with no base id.
	/// </summary>
	public const string achievement_hit_fours_i = "YOUR_ACHIEVEMENT_ID_HIT_FOURS_I";
	public const string achievement_class_act = "YOUR_ACHIEVEMENT_ID_CLASS_ACT";
	public const string achievement_hit_sixes_i = "YOUR_ACHIEVEMENT_ID_HIT_SIXES_I";
	public const string achievement_seasoned_iii = "YOUR_ACHIEVEMENT_ID_SEASONED_III";
	public const string achievement_hit_fours_iii = "YOUR_ACHIEVEMENT_ID_HIT_FOURS_III";
	public const string achievement_professional = "YOUR_ACHIEVEMENT_ID_PROFESSIONAL";
	/// <summary>
	/// Legends club is a separate id from the legend tier family.
	/// </summary>
	public const string achievement_legends_club = "YOUR_ACHIEVEMENT_ID_LEGENDS_CLUB";
	public const string achievement_seasoned_i = "YOUR_ACHIEVEMENT_ID_SEASONED_I";
	public const string achievement_professional_i = "YOUR_ACHIEVEMENT_ID_PROFESSIONAL_I";
	public const string achievement_legend_i = "YOUR_ACHIEVEMENT_ID_LEGEND_I";
	public const string achievement_master_i = "YOUR_ACHIEVEMENT_ID_MASTER_I";
	public const string achievement_no_10 = "YOUR_ACHIEVEMENT_ID_NO_10";
	public const string achievement_duck_out = "YOUR_ACHIEVEMENT_ID_DUCK_OUT";
	public const string achievement_champion = "YOUR_ACHIEVEMENT_ID_CHAMPION";
	public const string achievement_first_win = "YOUR_ACHIEVEMENT_ID_FIRST_WIN";
	public const string achievement_hit_sixes_ii = "YOUR_ACHIEVEMENT_ID_HIT_SIXES_II";
	public const string achievement_winner = "YOUR_ACHIEVEMENT_ID_WINNER";
	public const string achievement_champion_iii = "YOUR_ACHIEVEMENT_ID_CHAMPION_III";
	public const string achievement_promoted = "YOUR_ACHIEVEMENT_ID_PROMOTED";
	public const string achievement_champion_ii = "YOUR_ACHIEVEMENT_ID_CHAMPION_II";
	public const string achievement_seasoned_ii = "YOUR_ACHIEVEMENT_ID_SEASONED_II";
	public const string achievement_seasoned = "YOUR_ACHIEVEMENT_ID_SEASONED";
	public const string achievement_hit_sixes_iii = "YOUR_ACHIEVEMENT_ID_HIT_SIXES_III";
	public const string achievement_champion_i = "YOUR_ACHIEVEMENT_ID_CHAMPION_I";
	/// <summary>
	/// The young, seasoned and veteran captain ids are three unrelated constants, not a tier family
	/// with numbered levels.
	/// </summary>
	public const string achievement_seasoned_captain = "YOUR_ACHIEVEMENT_ID_SEASONED_CAPTAIN";
	public const string achievement_endorsed = "YOUR_ACHIEVEMENT_ID_ENDORSED";
	public const string achievement_professional_ii = "YOUR_ACHIEVEMENT_ID_PROFESSIONAL_II";
	public const string achievement_master_iii = "YOUR_ACHIEVEMENT_ID_MASTER_III";
	public const string achievement_master_ii = "YOUR_ACHIEVEMENT_ID_MASTER_II";
	public const string achievement_road_to_glory = "YOUR_ACHIEVEMENT_ID_ROAD_TO_GLORY";
	public const string achievement_young_captain = "YOUR_ACHIEVEMENT_ID_YOUNG_CAPTAIN";
	public const string achievement_patriot = "YOUR_ACHIEVEMENT_ID_PATRIOT";
	public const string achievement_domination = "YOUR_ACHIEVEMENT_ID_DOMINATION";
	public const string achievement_hit_fours_ii = "YOUR_ACHIEVEMENT_ID_HIT_FOURS_II";
}
