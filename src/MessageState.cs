/// <summary>
/// Message Box state.
/// </summary>
public enum MessageState
{
    /// <summary>
    /// OK is 0, so an unset MessageState reads as OK rather than as a yes or no answer.
    /// </summary>
    OK,
    YES,
    NO
}
