/// When you receive a recenter event, it lets you specify how
/// you want Cardboard to handle the transition to the new device orientation.
///   Use "guideAccel" to increase the speed of the transition.
///   Use "suppressHudAndFade" to specify that the application should fade to
///     black (or some other solid color) when recentering.  This gives the user
///     a chance to re-adjust their orientation in a way that is consistent.
public struct GvrRecenterEvent {
  /// <summary>
  /// A default instance has event type 0, which has no name. Its flags are None, since None is also
  /// 0.
  /// </summary>
  public GvrRecenterEventType recenterEventType;
  public GvrRecenterFlags recenterFlags;
}
