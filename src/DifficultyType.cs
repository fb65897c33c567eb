[System.Serializable]
public enum DifficultyType
{
	/// <summary>
	/// An unset field of this type reads as ROOKIE, since ROOKIE is 0.
	/// </summary>
	ROOKIE = 0,	// Also default difficulty
	PROFESSIONAL
};
