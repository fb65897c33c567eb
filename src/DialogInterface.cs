/// <summary>
/// All values are negative, so none of them equals 0, the default of an unset field.
/// </summary>
public enum DialogInterface
{
	Positive = -1,
	Negative = -2,
	/// <summary>
	/// Dialog button action neutral.<br/>
	/// Usually assigned to some other action that would be safe to share
	/// with other types of dialogs.
	/// </summary>
	Neutral = -3
}
