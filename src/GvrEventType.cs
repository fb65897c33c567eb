/// Type of event.
public enum GvrEventType {
  /// <summary>
  /// No member is 0, so a default value matches no named type.
  /// </summary>
  Invalid = -1,

  /// Indicates the user has recentered the device to a new orientation.
  Recenter = 1,

  /// Indicates the user has exited the safe region.
  SafetyRegionExit = 2,

  /// Indicates the user has entered the safe region.
  SafetyRegionEnter = 3
}
