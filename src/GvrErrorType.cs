/// Error codes reported by the controller API.
public enum GvrErrorType {
  /// <summary>
  /// Values are sparse; don't treat them as a continuous range.
  /// </summary>
  None = 0,
  ControllerCreateFailed = 2,
  NoFrameAavilable = 3,
  NoEventAvailable = 1000000,
  NoPropertyAvailable = 1000001,
}
