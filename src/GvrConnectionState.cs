/// Represents the controller's current connection state.
public enum GvrConnectionState {
  Error = -1,
  /// <summary>
  /// Disconnected is 0, so an unset state reads as Disconnected; Error is below it.
  /// </summary>
  Disconnected = 0,
  Scanning,
  Connecting,
  Connected,
}
