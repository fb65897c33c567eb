/// Represents the battery level of the GVR Controller.
public enum GvrControllerBatteryLevel {
  Error = -1,
  /// <summary>
  /// Unknown is 0; the levels from CriticalLow to Full rise from 1 to 5.
  /// </summary>
  Unknown = 0,
  CriticalLow,
  Low,
  Medium,
  AlmostFull,
  Full,
}
