/// <summary>
/// Whether a timer counts down or counts up.
/// </summary>
public enum ETimerType
{
	COUNT_DOWN = 0,
	COUNT_UP
};
