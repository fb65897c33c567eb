/// Overrides for scroll inertia and deceleration.
public interface IGvrScrollSettings {
  /// <summary>
  /// Both members are read-only to callers of this interface.
  /// </summary>
  bool InertiaOverride { get; }
  float DecelerationRateOverride { get; }
}
