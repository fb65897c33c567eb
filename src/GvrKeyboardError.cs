/// Errors reported by the keyboard.
public enum GvrKeyboardError {
  /// <summary>
  /// Values 0 to 3 equal the first four GvrKeyboardEvent values.
  /// </summary>
  UNKNOWN = 0,
  SERVICE_NOT_CONNECTED = 1,
  NO_LOCALES_FOUND = 2,
  SDK_LOAD_FAILED = 3
}
