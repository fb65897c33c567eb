/// <summary>
/// How the player did in a quick-play match. It is passed as an int to
/// UIQuickPlayModeHud.UpdateQuickPlayModeProgression, which treats 0 as a good result, so
/// PERFORMANCE_GOOD must stay 0.
/// </summary>
public enum ModePerformanceResult
{
    PERFORMANCE_GOOD = 0,
    PERFORMANCE_POOR = 1
}
