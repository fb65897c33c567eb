/// <summary>
/// Interface for Arrayfyer and Debug purpose to sort the array
/// </summary>
public interface ISort
{
	int _SortPerameter
	{
		get;
	}
};

[System.Serializable]
public enum LevelIconName
{
	/// <summary>
	/// Values rise from ROOKIE at 0 to GODLIKE at 6.
	/// </summary>
	ROOKIE,
	SEASONED,
	PROFESSIONAL,
	CHAMPION,
	MASTER,
	LEGEND,
	GODLIKE
};
